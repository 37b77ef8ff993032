/*
 * Edits the account categories stored in CompanyType2. EditModel switches the form between
 * browsing, where Add, Edit and Delete are enabled and the grid is read-only, and editing, where
 * only Save and Cancel are enabled. Save commits the open cell, validates, writes the DataSet back
 * through AccessDbHelper and reloads. Cancel rejects pending changes, and Delete removes one row
 * by SQL and reloads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
namespace netbank
{
	public class Fyzhfl : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button btFq;
		private System.Windows.Forms.Button btSave;
		private System.Windows.Forms.Button btBj;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btDel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Data.DataSet ds;
		/// <summary>
		/// Select text shared by loading and saving.
		/// </summary>
		private string strSql;
		private System.Windows.Forms.DataGridTextBoxColumn dgtbc1;
		private System.ComponentModel.Container components = null;
		public Fyzhfl()
		{
			InitializeComponent();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.btAdd = new System.Windows.Forms.Button();
			this.btBj = new System.Windows.Forms.Button();
			this.btDel = new System.Windows.Forms.Button();
			this.btSave = new System.Windows.Forms.Button();
			this.btFq = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(16, 8);
			this.dataGrid1.Name = "dataGrid1";
			dataGrid1.PreferredColumnWidth = 250;
			this.dataGrid1.Size = new System.Drawing.Size(312, 167);
			this.dataGrid1.TabIndex = 7;
			this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
			// 
			// btAdd
			// 
			this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btAdd.Location = new System.Drawing.Point(16, 16);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(56, 24);
			this.btAdd.TabIndex = 12;
			this.btAdd.Text = "增加";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btBj
			// 
			this.btBj.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btBj.Location = new System.Drawing.Point(72, 16);
			this.btBj.Name = "btBj";
			this.btBj.Size = new System.Drawing.Size(56, 24);
			this.btBj.TabIndex = 3;
			this.btBj.Text = "修改";
			this.btBj.Click += new System.EventHandler(this.btBj_Click);
			// 
			// btDel
			// 
			this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDel.Location = new System.Drawing.Point(128, 16);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(56, 24);
			this.btDel.TabIndex = 13;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// btSave
			// 
			this.btSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btSave.Location = new System.Drawing.Point(184, 16);
			this.btSave.Name = "btSave";
			this.btSave.Size = new System.Drawing.Size(56, 24);
			this.btSave.TabIndex = 4;
			this.btSave.Text = "保存";
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			// 
			// btFq
			// 
			this.btFq.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btFq.Location = new System.Drawing.Point(240, 16);
			this.btFq.Name = "btFq";
			this.btFq.Size = new System.Drawing.Size(56, 24);
			this.btFq.TabIndex = 5;
			this.btFq.Text = "放弃";
			this.btFq.Click += new System.EventHandler(this.btFq_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btAdd);
			this.groupBox1.Controls.Add(this.btFq);
			this.groupBox1.Controls.Add(this.btBj);
			this.groupBox1.Controls.Add(this.btDel);
			this.groupBox1.Controls.Add(this.btSave);
			this.groupBox1.Location = new System.Drawing.Point(16, 176);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 48);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// Fyzhfl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 231);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Fyzhfl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "费用账号分类";
			this.Load += new System.EventHandler(this.Fyzhfl_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Fyzhfl_Load(object sender, System.EventArgs e)
		{
			strSql = "select type_id,type as 账号分类 from CompanyType2";
			SelectData();
			tableStyle();
			EditModel(false);
		}

		///<summary>
		///查询并填充数据到网格
		///</summary>
		private void SelectData()
		{
			ds =  AccessDbHelper.ExecuteDataSet(strSql);
			dataGrid1.DataSource = ds.Tables[0];
			// Grid-side deletes are blocked; rows are removed only through btDel.
			ds.Tables[0].DefaultView.AllowDelete = false;
		}

		///<summary>
		///table风格
		///</summary>
		private void tableStyle()
		{
			DataGridTableStyle tableStyle=new DataGridTableStyle();
			// Matched to the bound table by name, so SelectData must run first; the grid then
			// supplies the column styles indexed below.
			tableStyle.MappingName=ds.Tables[0].TableName;
			dataGrid1.TableStyles.Add(tableStyle);
			GridColumnStylesCollection columnStyles = dataGrid1.TableStyles[0].GridColumnStyles;
			columnStyles[0].Width=0;   //隐藏第1列ID
			columnStyles[1].Width=255;
			for(int i=0;i<ds.Tables[0].Columns.Count;i++)
			{
				DataGridTextBoxColumn dgtb=(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i];
				//该属性是一个用于替代空值的字符串
				dgtb.NullText="";
				// Double-clicks inside an active cell editor reach the same handler as those on
				// the grid.
				dgtb.TextBox.DoubleClick +=new EventHandler(this.dataGrid1_DoubleClick);
			}
			dgtbc1 = (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[1];
			dgtbc1.TextBox.Leave +=new EventHandler(this.txt_Trim);
		}

		/// <summary>
		/// Runs when the category editor loses focus, so values compared in Check carry no outer
		/// spaces from that edit.
		/// </summary>
		private void txt_Trim(object sender, System.EventArgs e) 
		{
			string s = dgtbc1.TextBox.Text.Trim();
			dgtbc1.TextBox.Text = s;
		}

		///<summary>
		///更改编辑状态
		///</summary>
		private void EditModel(bool bl)
		{
			btAdd.Enabled=!bl;
			btBj.Enabled=!bl;
			btDel.Enabled=!bl;
			btSave.Enabled=bl;
			btFq.Enabled=bl;
			dataGrid1.ReadOnly=!bl;
		}

		private void btAdd_Click(object sender, System.EventArgs e)
		{
			EditModel(true);
			// Row index Rows.Count is the empty append row, so the cursor lands where a new
			// category is typed.
			GetFocus(ds.Tables[0].Rows.Count,1);
		}

		///<summary>
		///在网格得到焦点
		///</summary>
		private void GetFocus(int row,int col)
		{
			dataGrid1.Focus();
			dataGrid1.CurrentCell = new DataGridCell(row,col);
			DataGridTextBoxColumn dataGridTextBoxColumn=(DataGridTextBoxColumn)(dataGrid1.TableStyles[0].GridColumnStyles[col]);
			dataGridTextBoxColumn.TextBox.Focus();
		}

		private void btBj_Click(object sender, System.EventArgs e)
		{
			EditModel(true);
			int index=dataGrid1.CurrentRowIndex;
			GetFocus(ds.Tables[0].Rows.Count,1);   //以下2条是网格重新得到焦点，使当前单元格的文本框为可编辑状态
			GetFocus(index,1);
		}

		private void btSave_Click(object sender, System.EventArgs e)
		{
			// Commits the cell still being edited so Check and the update see its text.
			Common.EndCellEdit(dataGrid1);
			if(!Check())   //数据验证
			{
				return;
			}
			AccessDbHelper.UpdateDataSet(strSql,ds);
			SelectData();
			EditModel(false);
		}
	
		///<summary>
		///验证输入
		///</summary>
		private bool Check()
		{
			int n=ds.Tables[0].Rows.Count;
			for(int i=0;i<n;i++)
			{
				if(dataGrid1[i,1].ToString().Length>10)
				{
					MessageBox.Show("账号分类应不超过10个字符","提示");
					GetFocus(i,1);
					return false;
				}
				// Each pair is compared once, case-sensitively. For A, B, A the match is found at
				// i=0, k=2 and focus moves to row 2.
				for(int k=i+1;k<n;k++)
				{
					if(dataGrid1[i,1].ToString()==dataGrid1[k,1].ToString())
					{
						MessageBox.Show("账号分类='"+dataGrid1[k,1].ToString()+"'已经存在！");
						GetFocus(k,1);
						return false;
					}
				}
			}
			return true;
		}

		private void btFq_Click(object sender, System.EventArgs e)
		{
			// Restores rows to their last loaded values and drops added rows.
			ds.Tables[0].RejectChanges();
			EditModel(false);
		}

		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count==0)
			{
				MessageBox.Show("无记录可删除！","提示");
				return;
			}
			DialogResult dr = MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
			if(dr==DialogResult.Yes)
			{
				int index=dataGrid1.CurrentRowIndex;
				// Deletes by type_id, so a row whose text differs only in letter case stays.
				string sql = "delete from CompanyType2 where type_id=?";
				OleDbConnection conn = new OleDbConnection(AccessDbHelper.strConn);
				OleDbCommand cmd = new OleDbCommand(sql,conn);
				// Grid column 0 is the hidden type_id of the selected row.
				cmd.Parameters.Add(new OleDbParameter("@type_id",dataGrid1[index,0]));
				try
				{
					conn.Open();
					cmd.ExecuteNonQuery();
				}
				catch(OleDbException ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					conn.Close();
				}
				// Reloads even after a failed delete, then selects the row above: deleting row 3
				// selects row 2, and row 0 stays 0.
				SelectData();
				if(index>0)
					index--;
				dataGrid1.CurrentRowIndex=index;
			}
		}

		private void dataGrid1_DoubleClick(object sender, System.EventArgs e)
		{
			Point pt=dataGrid1.PointToClient(Control.MousePosition);
			DataGrid.HitTestInfo info = dataGrid1.HitTest(pt);
			// Only cell hits enter editing. Jumping to the append row and back to the clicked cell
			// puts its editor into edit state, as in btBj.
			if(info.Type == DataGrid.HitTestType.Cell)
			{
				EditModel(true);
				GetFocus(ds.Tables[0].Rows.Count,1);
				dataGrid1.CurrentCell = new DataGridCell(info.Row,info.Column);
			}
		}
	}
}
