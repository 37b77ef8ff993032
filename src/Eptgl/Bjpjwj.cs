/*
 * Lists the rows of the VEBillInfoHz view in a read-only grid and offers buttons to create, edit,
 * view, delete, edit the header of, export and import them. SelectData reloads the public ds field
 * and rebinds the grid, and Load calls it before TableStyle, which needs the loaded table. The
 * child dialogs are given this form as an argument. Handlers that act on a row read the grid's
 * current row by column position, and most first refuse to run when the table is empty.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Data;
using System.Text;

namespace netbank.Eptgl
{
	public class Bjpjwj : System.Windows.Forms.Form
	{
		public System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button make;
		private System.Windows.Forms.Button edit;
		private System.Windows.Forms.Button delete;
		private System.Windows.Forms.Button editFile;
		private System.Windows.Forms.Button view;
		private System.Windows.Forms.Button export;
		private System.Windows.Forms.Button import;
		/// <summary>
		/// YH and SH are the two bill-kind strings. YH picks the export column list, and
		/// NameToValue turns either one into a code.
		/// </summary>
		private static string YH="银行承兑汇票";
		private static string SH="商业承兑汇票";
		/// <summary>
		/// Holds the last result of SelectData. Every row-based handler checks
		/// ds.Tables[0].Rows.Count, so ds must be loaded before a button is used, which Load does.
		/// </summary>
		public DataSet ds = null;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// view_Click and the double-click handler reset this to 0 before ShowForm; edit_Click
		/// leaves it unchanged.
		/// </summary>
		public int flag=0;

		public Bjpjwj()
		{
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.import = new System.Windows.Forms.Button();
			this.export = new System.Windows.Forms.Button();
			this.view = new System.Windows.Forms.Button();
			this.editFile = new System.Windows.Forms.Button();
			this.delete = new System.Windows.Forms.Button();
			this.edit = new System.Windows.Forms.Button();
			this.make = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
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
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(592, 328);
			this.dataGrid1.TabIndex = 0;
			this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.import);
			this.groupBox1.Controls.Add(this.export);
			this.groupBox1.Controls.Add(this.view);
			this.groupBox1.Controls.Add(this.editFile);
			this.groupBox1.Controls.Add(this.delete);
			this.groupBox1.Controls.Add(this.edit);
			this.groupBox1.Controls.Add(this.make);
			this.groupBox1.Location = new System.Drawing.Point(16, 344);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(592, 48);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// import
			// 
			this.import.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.import.Location = new System.Drawing.Point(504, 16);
			this.import.Name = "import";
			this.import.TabIndex = 6;
			this.import.Text = "导入";
			this.import.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.import.Click += new System.EventHandler(this.import_Click);
			// 
			// export
			// 
			this.export.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.export.Location = new System.Drawing.Point(432, 16);
			this.export.Name = "export";
			this.export.TabIndex = 5;
			this.export.Text = "导出";
			this.export.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.export.Click += new System.EventHandler(this.export_Click);
			// 
			// view
			// 
			this.view.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.view.Location = new System.Drawing.Point(335, 16);
			this.view.Name = "view";
			this.view.TabIndex = 4;
			this.view.Text = "查看";
			this.view.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.view.Click += new System.EventHandler(this.view_Click);
			// 
			// editFile
			// 
			this.editFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.editFile.Location = new System.Drawing.Point(248, 16);
			this.editFile.Name = "editFile";
			this.editFile.Size = new System.Drawing.Size(88, 23);
			this.editFile.TabIndex = 3;
			this.editFile.Text = "修改头文件";
			this.editFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.editFile.Click += new System.EventHandler(this.editFile_Click);
			// 
			// delete
			// 
			this.delete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.delete.Location = new System.Drawing.Point(152, 16);
			this.delete.Name = "delete";
			this.delete.TabIndex = 2;
			this.delete.Text = "删除";
			this.delete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.delete.Click += new System.EventHandler(this.delete_Click);
			// 
			// edit
			// 
			this.edit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.edit.Location = new System.Drawing.Point(80, 16);
			this.edit.Name = "edit";
			this.edit.TabIndex = 1;
			this.edit.Text = "修改";
			this.edit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.edit.Click += new System.EventHandler(this.edit_Click);
			// 
			// make
			// 
			this.make.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.make.Location = new System.Drawing.Point(8, 16);
			this.make.Name = "make";
			this.make.TabIndex = 0;
			this.make.Text = "生成";
			this.make.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.make.Click += new System.EventHandler(this.make_Click);
			// 
			// Bjpjwj
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(626, 399);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Bjpjwj";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "编辑托管文件";
			this.Load += new System.EventHandler(this.Bjpjwj_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	
		private void Bjpjwj_Load(object sender, System.EventArgs e)
		{
			// Order matters: TableStyle reads ds.Tables[0].TableName for its mapping and counts
			// its columns, so the data must already be loaded.
			SelectData();
			TableStyle();
		}

		private void make_Click(object sender, System.EventArgs e)
		{
			Scpjwj scpjwj = new Scpjwj(this);
			scpjwj.ShowDialog();
		}

		private void edit_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可修改！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			ShowForm();
		}

		private void delete_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可删除！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			DialogResult result = MessageBox.Show("是否确定要删除该记录及其明细？","警告",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(result==DialogResult.Yes)
			{
				// Index is captured before SelectData reloads the grid. Afterwards the selection
				// moves up one row, so deleting row 3 selects row 2, while deleting row 0 leaves
				// the grid's own position.
				int Index = dataGrid1.CurrentRowIndex;
				// Removes every EBillInfo record that shares the file name (column 1) and the bill
				// kind (column 3). That is the summary row together with all of its detail rows.
				string cmdText = "delete from EBillInfo where FILE_NAME = '"+Quote(dataGrid1[Index,1].ToString())+"' and BILL_KIND = '"+Quote(dataGrid1[Index,3].ToString())+"'";
				AccessDbHelper.ExecuteNonQuery(cmdText);
				SelectData();
				if(Index>0)
				{
					dataGrid1.CurrentRowIndex = Index-1;
				}
			}
		}

		private void editFile_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无任何头文件可修改 ！","警告",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				return;
			}
			Xgtwj xgtwj = new Xgtwj(this);
			xgtwj.ShowDialog();
		}

		private void view_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可查看 ！\t","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			flag =0;
			ShowForm();
		}
		private void export_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可导出！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			int Index = dataGrid1.CurrentRowIndex;
			saveFileDialog1.Filter="文本文件(*.txt)|*.txt";
			// The suggested save name is the row's file name from column 1.
			saveFileDialog1.FileName = dataGrid1[Index,1].ToString();
			string cmdText;
			// The YH kind exports nine columns; any other kind exports the eighteen-column layout
			// with truster, ensurer and discounter fields. Both lists are ordered by ORDER_ID.
			if(dataGrid1[Index,3].ToString().Equals(YH))
			{
				cmdText = "select BILL_ID,BILL_KIND,NEW_DATE,END_DATE,BILL_AMOUNT,NEW_NAME,TO_ACCT_NAME,TRUST_BANK_NAME,TRUST_BANK from EBillInfo where FILE_NAME = '" + Quote(dataGrid1[Index,1].ToString()) + "' and BILL_KIND = '" + Quote(dataGrid1[Index,3].ToString())+"' order by ORDER_ID ";	
			}
			else
			{
				cmdText = "select BILL_ID,BILL_KIND,NEW_DATE,END_DATE,BILL_AMOUNT,NEW_NAME,TO_ACCT_NAME,TRUSTER_ACCT_NAME,TRUSTER_ACCT_ID,TRUSTER_OPEN_NAME,TRUSTER_OPEN_BANK,ENSURER_ACCT_NAME,ENSURER_ACCT_ID,ENSURER_OPEN_NAME,ENSURER_OPEN_BANK,DISCOUNTER_BANK_NAME,DISCOUNTER_BANK,BEENSURER_NAME from EBillInfo where FILE_NAME = '" + Quote(dataGrid1[Index,1].ToString()) + "' and BILL_KIND = '" + Quote(dataGrid1[Index,3].ToString())+"' order by ORDER_ID ";	
			}
			
			// Cancelling the dialog writes nothing and shows no message.
			if(saveFileDialog1.ShowDialog()==DialogResult.OK)
			{
				string fileName = saveFileDialog1.FileName;
				bool result = Export(fileName,cmdText);
				if(result)
				{
					MessageBox.Show(" 导出成功 ！\t ","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show(" 导出失败 ！\t ","提示",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		private void import_Click(object sender, System.EventArgs e)
		{
			Drpjwj drpjwj = new Drpjwj(this);
			drpjwj.ShowDialog();
		}

		public void SelectData()
		{
			string cmdText = "select * from VEBillInfoHz ";
			ds = AccessDbHelper.ExecuteDataSet(cmdText);
			dataGrid1.DataSource=ds.Tables[0];
		}

		private void TableStyle()
		{	          
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			tableStyle.MappingName=ds.Tables[0].TableName;
			// Sorting is turned off for this table style.
			tableStyle.AllowSorting=false; 
			dataGrid1.TableStyles.Add(tableStyle);
			
			// Column indexes follow the column order of VEBillInfoHz: 1 file name, 2 trust mode, 3 bill
			// kind, 5 amount, 6 account. Reordering the view breaks the widths here and every
			// dataGrid1[Index,n] lookup in this form.
			DataGridColumnStyle cs = dataGrid1.TableStyles[0].GridColumnStyles[1];  
			cs.Width=120;
			cs = dataGrid1.TableStyles[0].GridColumnStyles[2];
			// A width of 0 hides the trust-mode column (2) and the account column (6). ShowForm
			// still reads both values from the grid.
			cs.Width=0;
			cs = dataGrid1.TableStyles[0].GridColumnStyles[3];
			cs.Width=130;
			cs = dataGrid1.TableStyles[0].GridColumnStyles[5];
			cs.Width=150;
			cs = dataGrid1.TableStyles[0].GridColumnStyles[6];
			cs.Width=0;

			// Setting NullText to an empty string shows database nulls as blank cells in every
			// column.
			for( int i = 0; i < ds.Tables[0].Columns.Count; i ++ )      
			{     
				DataGridTextBoxColumn cs1 = (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i];     
				cs1.NullText="";     
			}
			DataGridTextBoxColumn cs2 = (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[5];
			// The "c" format shows column 5, the amount, as currency in the current culture.
			cs2.Format="c";
		}
		
		public void ShowForm()
		{
			// Reads four cell values from the current row and opens Lrpjwjxx modally. Callers
			// check for an empty table before calling this.
			int Index = dataGrid1.CurrentRowIndex;
			string fileName = dataGrid1[Index,1].ToString();
			string trustMode= dataGrid1[Index,2].ToString();
			string billKind = dataGrid1[Index,3].ToString();
			string accNum = dataGrid1[Index,6].ToString();
			Lrpjwjxx lrpjwjxx = new Lrpjwjxx(fileName,trustMode,billKind,accNum,this);
			lrpjwjxx.ShowDialog();
		}

		private void dataGrid1_DoubleClick(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可查看！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			flag=0;
			ShowForm();
		}
       
		private bool Export(string fileName,string sql)
		{
			StreamWriter bankWriter=null;
			try
			{
				// This local ds shadows the field, so exporting never changes the grid's data.
				DataSet ds = AccessDbHelper.ExecuteDataSet(sql);
				DataTable dataTable = ds.Tables[0];
				// The false argument overwrites any existing file. Encoding.Default writes text in
				// the system's ANSI code page.
				bankWriter= new StreamWriter(fileName,false,System.Text.Encoding.Default,512);
				int rows = dataTable.Rows.Count;
				int cols = dataTable.Columns.Count;
				string line = null;
				for(int i=0; i<rows; i++)
				{
					for(int j=0; j<cols; j++)
					{
						// Each row becomes one pipe-delimited line: the first value as is, then
						// "|" before every later value. For example, ID A1 of kind YH with amount
						// 100 gives A1|0|100 for those fields.
						if(j==0)
						{
							line=dataTable.Rows[i][0].ToString();
						}
						else if(dataTable.Rows[i][j].ToString().Trim().Equals(YH) || dataTable.Rows[i][j].ToString().Trim().Equals(SH))
						{
							line = line + "|" + NameToValue(dataTable.Rows[i][j].ToString().Trim());
						}
						else if(dataTable.Rows[i][j].GetType().ToString().Equals("System.DateTime"))
						{
							// Dates go through a ToString and Parse round trip and are written as
							// yyyy-MM-dd.
							line = line + "|" + System.DateTime.Parse(dataTable.Rows[i][j].ToString()).ToString("yyyy-MM-dd");
						}
						else
						{
							line = line + "|" + dataTable.Rows[i][j].ToString();
						}
					}
					bankWriter.WriteLine(line);
				}
				bankWriter.Flush();
				bankWriter.Close();
				return true;
			}
			catch(Exception e)
			{
				// If writing fails, the partly written file is closed and left in place. Returning
				// false makes export_Click also report the failure.
				if(bankWriter!=null)
					bankWriter.Close();
				MessageBox.Show(e.Message);
				return false;
			}
		}
		
		/// <summary>
		/// Maps YH to "0" and SH to "1"; any other name yields an empty string.
		/// </summary>
		private string NameToValue(string name)
		{
			string value = "";
			if(name.Equals(YH))
			{
				value = "0";
			}
			else if(name.Equals(SH))
			{
				value = "1";
			}
			return value;
		}

		private static string Quote(string value)
		{
			// Doubles single quotes so the value stays inside the SQL string literal, for example
			// a'b becomes a''b. A null value is returned unchanged.
			return value == null ? value : value.Replace("'", "''");
		}
	}
}
