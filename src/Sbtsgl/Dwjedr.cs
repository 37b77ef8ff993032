/*
 * Collects import settings (field separator, text file, first line number and settlement account)
 * and turns the file into a table for the Dwjedrmx dialog. On OK, ok_Click validates the inputs.
 * ReadTxt then splits each line from the start line into the 50-column buffer dt, keeping four
 * fields of rows marked 银行托收 or 1. newDataTable copies those fields, trimmed, plus the chosen
 * account into a five-column table. The Load handler creates dt and fills the account list from
 * the Drawee table, so ok_Click relies on Load having run.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;

namespace netbank.Sbtsgl
{
	/// <summary>
	/// Dwjedr 的摘要说明。
	/// </summary>
	public class Dwjedr : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.ComboBox zdfgf;
		private System.Windows.Forms.TextBox drwj;
		private System.Windows.Forms.TextBox qsdrhh;
		private System.Windows.Forms.ComboBox jszh;
		private System.Windows.Forms.Button browse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Passed on to Dwjedrmx together with the built table.
		/// </summary>
		private Bpzlcl opener;
		/// <summary>
		/// Buffer of 50 string columns named 0 to 49, created on Load and refilled by ReadTxt; only
		/// columns 0 to 3 receive values.
		/// </summary>
		private System.Data.DataTable dt;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Dwjedr(Bpzlcl opener)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.opener=opener;
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.jszh = new System.Windows.Forms.ComboBox();
			this.qsdrhh = new System.Windows.Forms.TextBox();
			this.drwj = new System.Windows.Forms.TextBox();
			this.zdfgf = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.browse = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.browse);
			this.groupBox1.Controls.Add(this.jszh);
			this.groupBox1.Controls.Add(this.qsdrhh);
			this.groupBox1.Controls.Add(this.drwj);
			this.groupBox1.Controls.Add(this.zdfgf);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(472, 144);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// jszh
			// 
			this.jszh.Location = new System.Drawing.Point(96, 112);
			this.jszh.Name = "jszh";
			this.jszh.Size = new System.Drawing.Size(168, 20);
			this.jszh.TabIndex = 7;
			// 
			// qsdrhh
			// 
			this.qsdrhh.Location = new System.Drawing.Point(96, 80);
			this.qsdrhh.Name = "qsdrhh";
			this.qsdrhh.TabIndex = 6;
			this.qsdrhh.Text = "1";
			// 
			// drwj
			// 
			this.drwj.Location = new System.Drawing.Point(96, 48);
			this.drwj.Name = "drwj";
			this.drwj.Size = new System.Drawing.Size(280, 21);
			this.drwj.TabIndex = 5;
			this.drwj.Text = "";
			// 
			// zdfgf
			// 
			this.zdfgf.Items.AddRange(new object[] {
														"|",
														",",
														"<Tab>"});
			this.zdfgf.Location = new System.Drawing.Point(96, 16);
			this.zdfgf.Name = "zdfgf";
			this.zdfgf.Size = new System.Drawing.Size(80, 20);
			this.zdfgf.TabIndex = 4;
			this.zdfgf.Text = "|";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(32, 112);
			this.label4.Name = "label4";
			this.label4.TabIndex = 3;
			this.label4.Text = "结算账号：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.TabIndex = 2;
			this.label3.Text = "起始导入行号：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 48);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "导入文件：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "字段分隔符：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(288, 152);
			this.ok.Name = "ok";
			this.ok.TabIndex = 1;
			this.ok.Text = "确定";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.Location = new System.Drawing.Point(384, 152);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 2;
			this.cancel.Text = "取消";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// browse
			// 
			this.browse.Location = new System.Drawing.Point(384, 48);
			this.browse.Name = "browse";
			this.browse.TabIndex = 8;
			this.browse.Text = "浏览";
			this.browse.Click += new System.EventHandler(this.browse_Click);
			// 
			// Dwjedr
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(472, 183);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Dwjedr";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "报盘数据导入";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Dwjedr_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Dwjedr_Load(object sender, System.EventArgs e)
		{
			// Cells that ReadTxt does not fill, columns 4 to 49, stay DBNull.
			dt=new System.Data.DataTable();
			for(int i=0;i<50;i++)
			{
				dt.Columns.Add(i.ToString(),typeof(string));
			}
			BindComboBox();
		}

		private void browse_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter="Text files(*.txt)|*.txt|Excel数据文件(*.csv,*.xls)|*.csv;*.xls";
			if(openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				this.drwj.Text=openFileDialog1.FileName;
			}
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			if(this.drwj.Text.Trim().Length==0)
			{
				MessageBox.Show("请选择导入文件！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.drwj.Focus();
				return;
			}
			if(this.jszh.Text.Trim().Length==0)
			{
				MessageBox.Show("请选择结算账号！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.jszh.Focus();
				return;
			}
			FileInfo fi=new FileInfo(this.drwj.Text);
			if(!fi.Exists)
			{
				MessageBox.Show("文件不存在！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.drwj.Focus();
				return;
			}
			int i;
			if(this.qsdrhh.Text.Trim().Length==0)
			{
				i=1;
			}
			else
			{
				// int.Parse throws on non-numeric text, and this runs before the try below, so it
				// is not caught in this method; values below 1 become 1.
				i=int.Parse(this.qsdrhh.Text);
			}
			if(i<1)
			{
				i=1;
			}
			//分析文件格式
			string s=fi.Extension.ToLower();
			// .txt and .csv files are read as text with the chosen separator; an .xls file cannot
			// be read here and is refused.
			if(s==".txt"||s==".csv")
			{
				ReadTxt(this.drwj.Text,i);
			}
			else
			{
				MessageBox.Show("只能导入文本文件(*.txt,*.csv)！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			
			try
			{
				DataTable dtb=newDataTable();
				Dwjedrmx dwjmx=new Dwjedrmx(dtb,opener);
				// The form is hidden while the detail dialog runs modally and closed after it
				// returns.
				this.Visible=false;
				dwjmx.ShowDialog();
				this.Close();
			}
			catch(System.Exception e1)
			{
				// An error from building the table or the next dialog is shown, and this form is
				// not closed.
				MessageBox.Show(e1.Message);
			}
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void BindComboBox()
		{
			// Each 付款账号 in Drawee becomes a choice; the combo box is editable, so a typed account
			// is accepted too.
			string sql="select 付款账号 from Drawee ";
			OleDbDataReader odr=AccessDbHelper.ExecuteReader(sql);
			jszh.Items.Clear();
			while(odr.Read())
			{
				jszh.Items.Add(odr.GetString(0));
			}
		}

		/// <summary>
		/// The separator follows the selected list index; a separator typed into the box that is
		/// not in the list is used as typed.
		/// </summary>
		private string[] strSplit(string str)
		{
			string split=null;
			switch(zdfgf.SelectedIndex)
			{
				case 0: split="|";break;
				case 1: split=",";break;
				case 2: split="\t";break;
				default: split=zdfgf.Text;break;
			}
			// Each character of the separator splits on its own, so a typed "||" splits at every
			// bar and leaves empty fields between them.
			char [] c=split.ToCharArray();
			return str.Split(c);
		}

		private void ReadTxt(string fileName,int k)
		{
			ArrayList list=new ArrayList();
			// The whole file is read into memory with the system default ANSI encoding; byte order
			// marks are not used to detect the encoding.
			using(StreamReader sr=new StreamReader(fileName,System.Text.Encoding.Default,false,512))
			{
				while(sr.Peek()!=-1)
				{
					list.Add(sr.ReadLine());
				}
				sr.Close();
			}
			int t=list.Count;
			string[] arr=new string[t];
			// Cleared so that a second OK click does not add to the rows from an earlier read.
			dt.Rows.Clear();
			// k is the 1-based start line: with k=3, parsing begins at list[2], the third line; a
			// k beyond the line count leaves dt empty.
			for(int i=k-1;i<t;i++)
			{
				arr[i]=(string)list[i];
				// Blank lines are skipped and are not treated as errors.
				if(arr[i].Length==0)
					continue;
				string[] zd=strSplit(arr[i]);
				if(zd.Length<9)
				{
					// A short line ends reading, but rows kept so far stay in dt and ok_Click
					// still opens the next dialog with them.
					MessageBox.Show("第"+(i+1).ToString()+"行数据格式不对，请检查字段分隔符！","提示");
					break;
				}
				string[] row=new string[4];
				// Only rows whose eighth field is 银行托收 or 1 are kept. Fields 0, 1, 2 and 8 are
				// copied; a line with fewer than nine fields has stopped the read above.
				if(zd[7].Trim().Equals("银行托收")||zd[7].Trim().Equals("1"))
				{
					row[0]=zd[0];
					row[1]=zd[1];
					row[2]=zd[2];
					row[3]=zd[8];
					try
					{
						dt.Rows.Add(row);
					}
					catch(System.Exception e)
					{
						MessageBox.Show(e.Message);
						// A failed add ends reading and keeps the earlier rows.
						break;
					}
				}
			}
			return ;
		}
		/// <summary>
		/// Each buffered row's four values are trimmed, and the trimmed account text is appended,
		/// the same for every row: " 001 ","05","A1","100" with account "X" becomes 001, 05, A1,
		/// 100, X.
		/// </summary>
		private DataTable newDataTable()
		{
			DataTable dtb=new DataTable();
			dtb.Columns.Add("报盘序号",typeof(string));
			dtb.Columns.Add("结算月",typeof(string));
			dtb.Columns.Add("单位编号",typeof(string));
			dtb.Columns.Add("应缴金额",typeof(string));
			dtb.Columns.Add("结算账号",typeof(string));
			for(int j=0;j<dt.Rows.Count;j++)
			{
				DataRow dr=dt.Rows[j];
				string[] row=new string[5];
				row[0]=dr[0].ToString().Trim();
				row[1]=dr[1].ToString().Trim();
				row[2]=dr[2].ToString().Trim();
				row[3]=dr[3].ToString().Trim();
				row[4]=this.jszh.Text.Trim();
				dtb.Rows.Add(row);
			}
			return dtb;
		}
	}
}
