/*
 * Lists, adds, edits and deletes the account categories in table CompanyType3 through a DataGrid
 * dialog. On load, the select text is kept in strSql. SelectData then fills ds through
 * AccessDbHelper and binds its first table, tableStyle hides the id column, and EditModel(false)
 * locks the grid. Add, Edit and double-click enter edit mode. Save commits the cell edit,
 * validates with Check, writes ds back with the same select text and reloads. Discard rejects
 * pending changes, while Delete runs its own statement at once and reloads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;

namespace netbank.Plskgl
{
	public class Skzhfl : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button btFq;
		private System.Windows.Forms.Button btSave;
		private System.Windows.Forms.Button btBj;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btDel;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Replaced by every SelectData call, so any row references taken earlier point into the
		/// old set.
		/// </summary>
		private System.Data.DataSet ds; 
		/// <summary>
		/// Used both to load the grid and by UpdateDataSet to write ds back.
		/// </summary>
		private string strSql;
		/// <summary>
		/// Column style of the category name column, whose edit box txt_Trim trims.
		/// </summary>
		private System.Windows.Forms.DataGridTextBoxColumn dgtbc1;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Skzhfl()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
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
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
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
			this.dataGrid1.PreferredColumnWidth = 250;
			this.dataGrid1.Size = new System.Drawing.Size(312, 175);
			this.dataGrid1.TabIndex = 5;
			this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
			// 
			// btAdd
			// 
			this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btAdd.Location = new System.Drawing.Point(16, 16);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(56, 24);
			this.btAdd.TabIndex = 10;
			this.btAdd.Text = "增加";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btBj
			// 
			this.btBj.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btBj.Location = new System.Drawing.Point(72, 16);
			this.btBj.Name = "btBj";
			this.btBj.Size = new System.Drawing.Size(56, 24);
			this.btBj.TabIndex = 3;
			this.btBj.Text = "修改";
			this.btBj.Click += new System.EventHandler(this.btBj_Click);
			// 
			// btDel
			// 
			this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btDel.Location = new System.Drawing.Point(128, 16);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(56, 24);
			this.btDel.TabIndex = 11;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// btSave
			// 
			this.btSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btSave.Location = new System.Drawing.Point(184, 16);
			this.btSave.Name = "btSave";
			this.btSave.Size = new System.Drawing.Size(56, 24);
			this.btSave.TabIndex = 4;
			this.btSave.Text = "保存";
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			// 
			// btFq
			// 
			this.btFq.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btFq.Location = new System.Drawing.Point(240, 16);
			this.btFq.Name = "btFq";
			this.btFq.Size = new System.Drawing.Size(56, 24);
			this.btFq.TabIndex = 5;
			this.btFq.Text = "放弃";
			this.btFq.Click += new System.EventHandler(this.btFq_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btDel);
			this.groupBox1.Controls.Add(this.btFq);
			this.groupBox1.Controls.Add(this.btAdd);
			this.groupBox1.Controls.Add(this.btBj);
			this.groupBox1.Controls.Add(this.btSave);
			this.groupBox1.Location = new System.Drawing.Point(16, 184);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 48);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			// 
			// Skzhfl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 239);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Skzhfl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "收款账号分类";
			this.Load += new System.EventHandler(this.Skzhfl_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Skzhfl_Load(object sender, System.EventArgs e)
		{
			strSql="select type_id,type as 账号分类 from CompanyType3";
			SelectData();
			tableStyle();
			EditModel(false);
		}

		private void SelectData()
		{
			ds=AccessDbHelper.ExecuteDataSet(strSql);
			this.dataGrid1.DataSource=ds.Tables[0];
			// Rows can only be removed through btDel, not by deleting them in the grid.
			ds.Tables[0].DefaultView.AllowDelete=false;
		}

		private void tableStyle()
		{
			System.Windows.Forms.DataGridTableStyle tableGridStyle=new DataGridTableStyle();
			// The style applies only when MappingName equals the bound table's name; the code then
			// expects generated column styles at indexes 0 and 1.
			tableGridStyle.MappingName=ds.Tables[0].TableName;
			this.dataGrid1.TableStyles.Add(tableGridStyle);
			System.Windows.Forms.GridColumnStylesCollection gridcolStyles=this.dataGrid1.TableStyles[0].GridColumnStyles;
			// Width 0 hides type_id while keeping it readable as dataGrid1[row,0] for deletion.
			gridcolStyles[0].Width=0;
			gridcolStyles[1].Width=255;
			for (int i=0;i< ds.Tables[0].Columns.Count;i++)
			{
				System.Windows.Forms.DataGridTextBoxColumn dtc=(System.Windows.Forms.DataGridTextBoxColumn)this.dataGrid1.TableStyles[0].GridColumnStyles[i];
				dtc.NullText="";
				// Double-clicking inside a cell's edit box also runs dataGrid1_DoubleClick.
				dtc.TextBox.DoubleClick+=new EventHandler(dataGrid1_DoubleClick);
			}
			this.dgtbc1=(System.Windows.Forms.DataGridTextBoxColumn)this.dataGrid1.TableStyles[0].GridColumnStyles[1];
			// Trimming on leave keeps surrounding spaces out of Check's length and duplicate
			// tests.
			this.dgtbc1.TextBox.Leave+=new EventHandler(txt_Trim);
		}

		private void txt_Trim(object sender, System.EventArgs e)
		{
			this.dgtbc1.TextBox.Text=this.dgtbc1.TextBox.Text.Trim();
		}

		/// <summary>
		/// True enables Save, Discard and editing and disables Add, Edit and Delete; false reverses
		/// all of these.
		/// </summary>
		private void EditModel(bool bl)
		{
			this.btAdd.Enabled=!bl;
			this.btBj.Enabled=!bl;
			this.btDel.Enabled=!bl;
			this.btSave.Enabled=bl;
			this.btFq.Enabled=bl;
			this.dataGrid1.ReadOnly=!bl;
		}
		
		/// <summary>
		/// A row equal to Rows.Count addresses the grid's empty new-row line, which is how btAdd
		/// starts a record.
		/// </summary>
		private void GetFocus(int row,int col)
		{
			this.dataGrid1.Focus();
			System.Windows.Forms.DataGridCell dgc=new DataGridCell(row,col);
			this.dataGrid1.CurrentCell=dgc;
			System.Windows.Forms.DataGridTextBoxColumn dgtbc=(System.Windows.Forms.DataGridTextBoxColumn)this.dataGrid1.TableStyles[0].GridColumnStyles[col];
			dgtbc.TextBox.Focus();
		}

		private void btAdd_Click(object sender, System.EventArgs e)
		{
			EditModel(true);
			GetFocus(ds.Tables[0].Rows.Count,1);
		}

		private void btBj_Click(object sender, System.EventArgs e)
		{
			EditModel(true);
			// The row must be read before GetFocus moves the current cell.
			int row=this.dataGrid1.CurrentRowIndex;

			GetFocus(ds.Tables[0].Rows.Count,1);
			GetFocus(row,1);
		}

		private void btSave_Click(object sender, System.EventArgs e)
		{		
			// Commits the value still in the edit box so Check and UpdateDataSet see it.
			Common.EndCellEdit(this.dataGrid1);
			//录入检查
			if(!Check())
			{
				return;
			}

			AccessDbHelper.UpdateDataSet(strSql,ds);
			SelectData();
			EditModel(false);
		}

		/// <summary>
		/// Each row is tested against every later row, e.g. with 3 rows the pairs (0,1), (0,2) and
		/// (1,2); the first failure shows a message, focuses the cell and stops. An 11-character
		/// name fails the length test.
		/// </summary>
		private bool Check()
		{
			int count=ds.Tables[0].Rows.Count;
			for(int i=0;i<count;i++)
			{				
				if(this.dataGrid1[i,1].ToString().Length>10)
				{
					MessageBox.Show("账号分类应不超过10个字符","提示");
					GetFocus(i,1);
					return false;
				}
				for(int j=i+1;j<count;j++)
				{
					if(this.dataGrid1[i,1].ToString()==this.dataGrid1[j,1].ToString())
					{
						MessageBox.Show("账号分类='"+this.dataGrid1[i,1].ToString()+"'已经存在！","提示");
						GetFocus(j,1);
						return false;
					}
				}

			}

			return true;

		}


		private void btFq_Click(object sender, System.EventArgs e)
		{
			// Reverts every add and edit made since the last load.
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
			DialogResult dr=MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(dr==DialogResult.Yes)
			{
				int row=this.dataGrid1.CurrentRowIndex;
				// Deletes by type_id, so a row whose name differs only in letter case stays.
				string strSql="delete from CompanyType3 where type_id=?";
				AccessDbHelper.ExecuteNonQuery(strSql,new OleDbParameter("@type_id",this.dataGrid1[row,0]));
				// Delete is only enabled outside edit mode, so reloading here discards no pending
				// edits.
				SelectData();
				// Selects the row above the deleted one, e.g. deleting row 3 selects row 2; row 0
				// stays 0.
				if(row>0) row--;
				this.dataGrid1.CurrentRowIndex=row;
			}
		}

		private void dataGrid1_DoubleClick(object sender, System.EventArgs e)
		{
			System.Drawing.Point point = this.dataGrid1.PointToClient(Control.MousePosition); 
			DataGrid.HitTestInfo hittest = this.dataGrid1.HitTest(point);      

			//判断是否有效区域
			if (hittest.Type == DataGrid.HitTestType.Cell)
			{
				EditModel(true);
				// Same new-row step as btBj before moving to the clicked cell.
				GetFocus(ds.Tables[0].Rows.Count,1);

				this.dataGrid1.CurrentCell = new DataGridCell(hittest.Row, hittest.Column);
			}        
		}
	}
}
