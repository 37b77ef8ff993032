/*
 * Shows batch-collection summary rows from skzlhz in a read-only grid with total amount and total
 * count, and exports the detail rows in payment3 for the selected title to pipe-delimited text
 * files. On load, SelectData fills the shared DataSet ds and binds it, AutoId renumbers the rows,
 * tableStyle formats the columns and ShowTotal sums them. The child dialogs opened by the buttons
 * are handed this form, whose ds, flag, grid and refresh methods are public. Export builds TOP/NOT
 * IN paging queries and passes each one to WriteTxt, which runs it and writes the file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;

namespace netbank.Plskgl
{
	/// <summary>
	/// Plskgl 的摘要说明。
	/// </summary>
	public class Plskgl : System.Windows.Forms.Form
	{
		public System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button btSc;
		private System.Windows.Forms.Button btDr;
		private System.Windows.Forms.Button btDc;
		private System.Windows.Forms.Button btXg;
		private System.Windows.Forms.Button btCk;
		private System.Windows.Forms.Button btDel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label_zjetj;
		private System.Windows.Forms.Label label_zbstj;
		private System.Windows.Forms.TextBox zjetj;
		private System.Windows.Forms.TextBox zbstj;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label lbInputSetup;
		private System.Windows.Forms.Label lbStart;
		private System.Windows.Forms.NumericUpDown numStart;
		private System.Windows.Forms.Label lbEnd;
		private System.Windows.Forms.NumericUpDown numEnd;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown numManyFile;
		private System.Windows.Forms.RadioButton radioManyFile;
		private System.Windows.Forms.RadioButton radioMonofile;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Tables[0] holds the summary rows plus the appended ID column, and the code reads its
		/// columns by position: 1 is the title, 2 the amount, 3 the count.
		/// </summary>
		public System.Data.DataSet ds;		
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// ShowForm reads this: 0 takes the title from the current grid row, and any other value
		/// uses the title argument instead.
		/// </summary>
		public int flag=0;
			
		public Plskgl()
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
			this.btSc = new System.Windows.Forms.Button();
			this.btCk = new System.Windows.Forms.Button();
			this.btXg = new System.Windows.Forms.Button();
			this.btDel = new System.Windows.Forms.Button();
			this.btDc = new System.Windows.Forms.Button();
			this.btDr = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.zjetj = new System.Windows.Forms.TextBox();
			this.zbstj = new System.Windows.Forms.TextBox();
			this.label_zbstj = new System.Windows.Forms.Label();
			this.label_zjetj = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lbInputSetup = new System.Windows.Forms.Label();
			this.lbStart = new System.Windows.Forms.Label();
			this.numStart = new System.Windows.Forms.NumericUpDown();
			this.lbEnd = new System.Windows.Forms.Label();
			this.numEnd = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.numManyFile = new System.Windows.Forms.NumericUpDown();
			this.radioManyFile = new System.Windows.Forms.RadioButton();
			this.radioMonofile = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numManyFile)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(16, 10);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(592, 324);
			this.dataGrid1.TabIndex = 0;
			// 
			// btSc
			// 
			this.btSc.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btSc.Location = new System.Drawing.Point(16, 14);
			this.btSc.Name = "btSc";
			this.btSc.Size = new System.Drawing.Size(72, 24);
			this.btSc.TabIndex = 8;
			this.btSc.Text = "生成";
			this.btSc.Click += new System.EventHandler(this.btSc_Click);
			// 
			// btCk
			// 
			this.btCk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCk.Location = new System.Drawing.Point(88, 14);
			this.btCk.Name = "btCk";
			this.btCk.Size = new System.Drawing.Size(72, 24);
			this.btCk.TabIndex = 7;
			this.btCk.Text = "查看";
			this.btCk.Click += new System.EventHandler(this.btCk_Click);
			// 
			// btXg
			// 
			this.btXg.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btXg.Location = new System.Drawing.Point(160, 14);
			this.btXg.Name = "btXg";
			this.btXg.Size = new System.Drawing.Size(96, 24);
			this.btXg.TabIndex = 10;
			this.btXg.Text = "修改标题";
			this.btXg.Click += new System.EventHandler(this.btXg_Click);
			// 
			// btDel
			// 
			this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDel.Location = new System.Drawing.Point(256, 14);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(72, 24);
			this.btDel.TabIndex = 9;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// btDc
			// 
			this.btDc.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDc.Location = new System.Drawing.Point(432, 14);
			this.btDc.Name = "btDc";
			this.btDc.Size = new System.Drawing.Size(72, 24);
			this.btDc.TabIndex = 11;
			this.btDc.Text = "导出";
			this.btDc.Click += new System.EventHandler(this.btDc_Click);
			// 
			// btDr
			// 
			this.btDr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDr.Location = new System.Drawing.Point(504, 14);
			this.btDr.Name = "btDr";
			this.btDr.Size = new System.Drawing.Size(72, 24);
			this.btDr.TabIndex = 12;
			this.btDr.Text = "导入";
			this.btDr.Click += new System.EventHandler(this.btDr_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.OverwritePrompt = false;
			this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btDc);
			this.groupBox1.Controls.Add(this.btDr);
			this.groupBox1.Controls.Add(this.btSc);
			this.groupBox1.Controls.Add(this.btCk);
			this.groupBox1.Controls.Add(this.btXg);
			this.groupBox1.Controls.Add(this.btDel);
			this.groupBox1.Location = new System.Drawing.Point(16, 472);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(592, 46);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.zjetj);
			this.groupBox2.Controls.Add(this.zbstj);
			this.groupBox2.Controls.Add(this.label_zbstj);
			this.groupBox2.Controls.Add(this.label_zjetj);
			this.groupBox2.Location = new System.Drawing.Point(16, 337);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(592, 42);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			// 
			// zjetj
			// 
			this.zjetj.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.zjetj.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.zjetj.Location = new System.Drawing.Point(120, 18);
			this.zjetj.Name = "zjetj";
			this.zjetj.ReadOnly = true;
			this.zjetj.Size = new System.Drawing.Size(192, 14);
			this.zjetj.TabIndex = 2;
			this.zjetj.Text = "";
			// 
			// zbstj
			// 
			this.zbstj.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.zbstj.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.zbstj.Location = new System.Drawing.Point(392, 18);
			this.zbstj.Name = "zbstj";
			this.zbstj.ReadOnly = true;
			this.zbstj.Size = new System.Drawing.Size(192, 14);
			this.zbstj.TabIndex = 3;
			this.zbstj.Text = "";
			// 
			// label_zbstj
			// 
			this.label_zbstj.Location = new System.Drawing.Point(312, 14);
			this.label_zbstj.Name = "label_zbstj";
			this.label_zbstj.TabIndex = 1;
			this.label_zbstj.Text = "总笔数统计：";
			this.label_zbstj.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label_zjetj
			// 
			this.label_zjetj.Location = new System.Drawing.Point(40, 14);
			this.label_zjetj.Name = "label_zjetj";
			this.label_zjetj.TabIndex = 0;
			this.label_zjetj.Text = "总金额统计：";
			this.label_zjetj.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.numManyFile);
			this.groupBox3.Controls.Add(this.radioManyFile);
			this.groupBox3.Controls.Add(this.radioMonofile);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.lbInputSetup);
			this.groupBox3.Controls.Add(this.lbStart);
			this.groupBox3.Controls.Add(this.numStart);
			this.groupBox3.Controls.Add(this.lbEnd);
			this.groupBox3.Controls.Add(this.numEnd);
			this.groupBox3.Location = new System.Drawing.Point(16, 384);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(592, 80);
			this.groupBox3.TabIndex = 11;
			this.groupBox3.TabStop = false;
			// 
			// lbInputSetup
			// 
			this.lbInputSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lbInputSetup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lbInputSetup.Location = new System.Drawing.Point(208, 16);
			this.lbInputSetup.Name = "lbInputSetup";
			this.lbInputSetup.Size = new System.Drawing.Size(104, 16);
			this.lbInputSetup.TabIndex = 4;
			this.lbInputSetup.Text = "导出数量设置 ：";
			// 
			// lbStart
			// 
			this.lbStart.Location = new System.Drawing.Point(320, 16);
			this.lbStart.Name = "lbStart";
			this.lbStart.Size = new System.Drawing.Size(56, 16);
			this.lbStart.TabIndex = 8;
			this.lbStart.Text = "开始序号:";
			// 
			// numStart
			// 
			this.numStart.Enabled = false;
			this.numStart.Location = new System.Drawing.Point(384, 16);
			this.numStart.Maximum = new System.Decimal(new int[] {
																	 10000,
																	 0,
																	 0,
																	 0});
			this.numStart.Name = "numStart";
			this.numStart.Size = new System.Drawing.Size(64, 21);
			this.numStart.TabIndex = 5;
			this.numStart.Value = new System.Decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			// 
			// lbEnd
			// 
			this.lbEnd.Location = new System.Drawing.Point(456, 16);
			this.lbEnd.Name = "lbEnd";
			this.lbEnd.Size = new System.Drawing.Size(56, 16);
			this.lbEnd.TabIndex = 6;
			this.lbEnd.Text = "结束序号:";
			// 
			// numEnd
			// 
			this.numEnd.Enabled = false;
			this.numEnd.Location = new System.Drawing.Point(520, 16);
			this.numEnd.Maximum = new System.Decimal(new int[] {
																   10000,
																   0,
																   0,
																   0});
			this.numEnd.Name = "numEnd";
			this.numEnd.Size = new System.Drawing.Size(64, 21);
			this.numEnd.TabIndex = 7;
			this.numEnd.Value = new System.Decimal(new int[] {
																 100,
																 0,
																 0,
																 0});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(312, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 23;
			this.label4.Text = "文件记录数:";
			// 
			// numManyFile
			// 
			this.numManyFile.Location = new System.Drawing.Point(384, 48);
			this.numManyFile.Maximum = new System.Decimal(new int[] {
																		10000,
																		0,
																		0,
																		0});
			this.numManyFile.Name = "numManyFile";
			this.numManyFile.Size = new System.Drawing.Size(64, 21);
			this.numManyFile.TabIndex = 22;
			this.numManyFile.Value = new System.Decimal(new int[] {
																	  100,
																	  0,
																	  0,
																	  0});
			// 
			// radioManyFile
			// 
			this.radioManyFile.Checked = true;
			this.radioManyFile.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.radioManyFile.Location = new System.Drawing.Point(112, 40);
			this.radioManyFile.Name = "radioManyFile";
			this.radioManyFile.Size = new System.Drawing.Size(88, 32);
			this.radioManyFile.TabIndex = 21;
			this.radioManyFile.TabStop = true;
			this.radioManyFile.Text = "多文件导出";
			this.radioManyFile.CheckedChanged += new System.EventHandler(this.radioManyFile_CheckedChanged);
			// 
			// radioMonofile
			// 
			this.radioMonofile.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.radioMonofile.Location = new System.Drawing.Point(112, 8);
			this.radioMonofile.Name = "radioMonofile";
			this.radioMonofile.Size = new System.Drawing.Size(88, 32);
			this.radioMonofile.TabIndex = 20;
			this.radioMonofile.Text = "单文件导出";
			this.radioMonofile.CheckedChanged += new System.EventHandler(this.radioMonofile_CheckedChanged);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.label3.Location = new System.Drawing.Point(200, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 16);
			this.label3.TabIndex = 19;
			this.label3.Text = "单个文件记录数：";
			// 
			// Plskgl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(626, 527);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Plskgl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "批量收款管理";
			this.Load += new System.EventHandler(this.Plskgl_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numManyFile)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	
		private void Plskgl_Load(object sender, System.EventArgs e)
		{
			// Order matters: tableStyle needs the table name and the appended ID column that
			// SelectData creates, and ShowTotal reads the loaded rows.
			SelectData();
			tableStyle();
			ShowTotal();
		}
        
		//查询
		public void SelectData()        
		{		
			string strSql="select 编号,指令标题,总金额,总笔数 from skzlhz order by 编号";	
			ds=	AccessDbHelper.ExecuteDataSet(strSql);	
			dataGrid1.DataSource=ds.Tables[0];	
			AutoId();
		}

		//增加一列存储自动编号
		private void AutoId()
		{
			DataColumn myDataColumn;
			
			// The appended ID column becomes the last column; tableStyle hides it by index, so
			// nothing may be added after it.
			myDataColumn=new DataColumn("ID",System.Type.GetType("System.Int32"));
			ds.Tables[0].Columns.Add(myDataColumn);
			int rowCount=ds.Tables[0].Rows.Count;
			int columnCount=ds.Tables[0].Columns.Count;
			for (int i=0;i<rowCount;i++)
				
			{
				// Moves the stored 编号 into ID and overwrites column 0 with a 1-based position,
				// e.g. rows with 编号 7 and 12 show 1 and 2 and keep 7 and 12 in ID; only the
				// in-memory table changes.
				ds.Tables[0].Rows[i][columnCount-1]=ds.Tables[0].Rows[i][0];
				ds.Tables[0].Rows[i][0]=i+1;
			}
		}

		//样式
		private void tableStyle()
		{			
			DataGridTableStyle table1=new DataGridTableStyle();
			// The style's column styles are indexed by position below, so the style has to map to
			// the bound table's name.
			table1.MappingName=ds.Tables[0].TableName;
            
			table1.AllowSorting=false;		
			this.dataGrid1.TableStyles.Add(table1);

			DataGridTableStyle yangshi=dataGrid1.TableStyles[0];
			GridColumnStylesCollection gcStyle=yangshi.GridColumnStyles;
			
			
			gcStyle[0].Width=50;
			gcStyle[1].Width=200;
			gcStyle[2].Width=160;
			gcStyle[3].Width=120;
			// A width of 0 hides the last column, the appended ID.
			gcStyle[ds.Tables[0].Columns.Count-1].Width=0;
            
			for(int i=0;i<ds.Tables[0].Columns.Count;i++)
			{
				// Each column style is cast to DataGridTextBoxColumn so that null cells can be
				// shown as empty text.
				DataGridTextBoxColumn conlum=(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i];
				conlum.NullText="";			
			}
			
			DataGridTextBoxColumn  jeColumn=(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[2];
			// "c" shows the amount column as currency in the current culture.
			jeColumn.Format="c";
			
		}

		//查看
		private void btCk_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count==0)
			{
				MessageBox.Show("无记录可查看！","提示");
				return;
			}
			flag=0;
			ShowForm("");
		}

		public void ShowForm(string title)
		{
			string biaoti;
			if(flag==0)
			{
				int curRowIndex=dataGrid1.CurrentRowIndex;
				// Column 1 of the current grid row is the title passed to the detail dialog.
				biaoti=dataGrid1[curRowIndex,1].ToString();
			}
			else
			{
				biaoti=title;
			}

			Plskmx f=new Plskmx(biaoti,this);
			f.ShowDialog();
		}

		//生成
		private void btSc_Click(object sender, System.EventArgs e)
		{
			Scplsk f=new Scplsk(this);
			f.ShowDialog();
		}

		private void btXg_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count==0)
			{
				MessageBox.Show("F！","提示");
				return;
			}
			Xgskbt f=new Xgskbt(this);
			f.ShowDialog();
		}

		//流水删除
		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count==0)
			{
				MessageBox.Show("无记录可删除！","提示");
				return;
			}

			DialogResult dr=MessageBox.Show("是否确定要删除该条记录，及其明细！","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning );			
			if(dr==DialogResult.Yes) 
			{				
				int curRowIndex=dataGrid1.CurrentRowIndex;
				
				// Rows are matched by title text, so every Payment3 row with that title is
				// deleted; EscapeSql doubles any quotes first.
				string sql="delete from Payment3 where 指令标题='"+EscapeSql(dataGrid1[curRowIndex,1].ToString())+"'";
				AccessDbHelper.ExecuteNonQuery(sql);
			
				// Reloads and re-totals, then moves the selection to the row above the deleted one
				// when there is one.
				SelectData();
				ShowTotal();
				if(curRowIndex>0)
				{
					dataGrid1.CurrentRowIndex=curRowIndex-1;
				}
			}		
		}

		//SQL字符串转义
		private static string EscapeSql(string value)
		{
			if(value==null)
			{
				return value;
			}
			// Doubles single quotes for an SQL string literal, e.g. O'Neil becomes O''Neil; null
			// is returned unchanged.
			return value.Replace("'","''");
		}

		//导出
		private void btDc_Click(object sender, System.EventArgs e)
		{			
			int k=dataGrid1.CurrentRowIndex;
			if(radioMonofile.Checked)
			{
				// Derives the row count from the inclusive range: start 5 and end 10 give num 6
				// and num1 4, so rows 5 to 10 are taken; start 0 and end 100 give num 100 and num1
				// -1.
				decimal num=numEnd.Value-numStart.Value+1;
				if(numStart.Value==0)
				{
					num=numEnd.Value-numStart.Value;
				}
				decimal num1=numStart.Value-1;	

				if(ds.Tables[0].Rows.Count==0)
				{
					MessageBox.Show("无记录可导出！","提示");
					return;
				}

				// num is 0 or less when the start is greater than the end, or when both are 0.
				if(num <= 0)
				{
					MessageBox.Show("开始序号不可大于结束序号！","提示");			
					return;
				}
					saveFileDialog1.Filter="文本文件(*.txt)|*.txt";
					saveFileDialog1.AddExtension=true;
				
					saveFileDialog1.FileName=dataGrid1[k,1].ToString();
					if(saveFileDialog1.ShowDialog()==DialogResult.OK)
					{
						string fileName=saveFileDialog1.FileName;
						string title=EscapeSql(dataGrid1[k,1].ToString());
				
						// The subquery skips the first num1 编号 values for this title, and the
						// outer TOP takes the next num rows.
						string	strSql="select TOP "+num+" 顺序号 as 序号,合同编号 as 付款人合同号,付款账号 as 付款人账号,付款单位 as 付款人名称,托收邮路 as 收缴方式,付款银行 as 付款银行名称,付款银行行号,金额,用途,业务代码 as 业务种类代码,业务代码1 as 业务种类代码1,备注 from payment3 where 指令标题='"+title+"' and NOT   编号   IN   (SELECT   TOP  "+num1+"   编号   FROM   payment3 where 指令标题='"+title+"') ";
						// With nothing to skip, the NOT IN clause is dropped and the first num
						// rows are taken.
						if(num1 <= 0)
						{
							strSql="select TOP "+num+" 顺序号 as 序号,合同编号 as 付款人合同号,付款账号 as 付款人账号,付款单位 as 付款人名称,托收邮路 as 收缴方式,付款银行 as 付款银行名称,付款银行行号,金额,用途,业务代码 as 业务种类代码,业务代码1 as 业务种类代码1,备注 from payment3 where 指令标题='"+title+"'";
						}
						WriteTxt(fileName,strSql);
						MessageBox.Show(" 单文件导出成功！","提示");
					}

			}
			else
			{
				if(ds.Tables[0].Rows.Count==0)
				{
					MessageBox.Show("无记录可导出！","提示");
					return;
				}

				string title=EscapeSql(dataGrid1[k,1].ToString());
				string strSql="select * from  payment3 where 指令标题='"+title+"'";
				DataSet ds2=	AccessDbHelper.ExecuteDataSet(strSql);
				DataTable tab1=ds2.Tables[0];
				if(tab1.Rows.Count<=0)
				{
					MessageBox.Show("无记录可导出！","提示");
					return;
				}
				
				// This check also keeps the division below from dividing by zero.
				if(numManyFile.Value<=0)
				{
					MessageBox.Show("系统无法完成导出！\n原因：单个文件记录数小于0\n系统无法理解你要干什么！请输入大于0的数据","提示");			
					return;
				}
				// Rounds up to a whole number of files: 250 rows at 100 per file gives n 2 and nn
				// 2.5, so n becomes 3.
				int n=tab1.Rows.Count/(int)numManyFile.Value;
				float nn=(float)tab1.Rows.Count/(float)numManyFile.Value;
				if(nn>n)
				{
					n=n+1;
				}

				saveFileDialog1.Filter="文本文件(*.txt)|*.txt";
				// AddExtension is false because the loop appends its own index and ".txt".
				saveFileDialog1.AddExtension=false;

				saveFileDialog1.FileName=dataGrid1[k,1].ToString();
				if(saveFileDialog1.ShowDialog()==DialogResult.OK)
				{
					string fileName=saveFileDialog1.FileName;
					decimal num;
					for(int j=1;j<n+1;j++)
					{
						saveFileDialog1.FileName=fileName+j.ToString()+".txt";
						string  fileName1=saveFileDialog1.FileName;

						// num is the number of rows to skip, e.g. 200 for file 3 at 100 rows per
						// file; file 1 uses the query without NOT IN.
						num=numManyFile.Value*(j-1);
						if(j==1)
						{
							strSql="select TOP "+numManyFile.Value+" 顺序号 as 序号,合同编号 as 付款人合同号,付款账号 as 付款人账号,付款单位 as 付款人名称,托收邮路 as 收缴方式,付款银行 as 付款银行名称,付款银行行号,金额,用途,业务代码 as 业务种类代码,业务代码1 as 业务种类代码1,备注 from payment3 where 指令标题='"+title+"'";
						}
						else
						{
							strSql="select TOP "+numManyFile.Value+"  顺序号 as 序号,合同编号 as 付款人合同号,付款账号 as 付款人账号,付款单位 as 付款人名称,托收邮路 as 收缴方式,付款银行 as 付款银行名称,付款银行行号,金额,用途,业务代码 as 业务种类代码,业务代码1 as 业务种类代码1,备注 from payment3 where 指令标题='"+title+"'and NOT   编号   IN   (SELECT   TOP  "+num+"   编号   FROM   payment3 where 指令标题='"+title+"') ";
						}

						WriteTxt(fileName1,strSql);
					}
					MessageBox.Show("多文件导出成功！","提示");
				}			
			}
		}
		
		//另存为
		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// OverwritePrompt is off, so this handler asks about an existing file itself;
			// answering No cancels and leaves the dialog open.
			FileInfo fInfo=new FileInfo (saveFileDialog1.FileName);  
			if (fInfo.Exists)  
			{  
				DialogResult result=MessageBox.Show(saveFileDialog1.FileName+"已经存在。\n是否替换它？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);  
				if(result==DialogResult.No)
				{  
					e.Cancel=true;   
				}  
			}			
		}	
		
		//写TXT
		private void WriteTxt(string fileName,string strSql)
		{
			DataSet ds=AccessDbHelper.ExecuteDataSet(strSql);
			DataTable dt=ds.Tables[0];

			// Overwrites the file, writing in the system's default ANSI code page.
			StreamWriter sw=new  StreamWriter(fileName,false,Encoding.Default,512);
		
			int count=dt.Rows.Count;
			int countInt=dt.Columns.Count;

			string str=string.Empty;
			for(int i=0;i<countInt;i++)
			{
				// The header joins the trimmed column names, which are the aliases from the query,
				// with "|", and Remove then drops the trailing pipe.
				str=str+dt.Columns[i].ColumnName.Trim()+"|";
			}
			sw.WriteLine(str.Remove(str.Length-1,1));
			
			for(int i=0;i<count;i++)
			{
				string strInfo=dt.Rows[i][0].ToString();
				for(int j=1;j<countInt;j++)
				{
					// Each value is written with ToString and joined with "|", and the values are
					// not quoted.
					strInfo=strInfo+"|"+dt.Rows[i][j].ToString();
				}
				sw.WriteLine(strInfo);
			}
			sw.Flush();
			sw.Close();
		}

	
		private void btDr_Click(object sender, System.EventArgs e)
		{
			Drplsk f=new Drplsk(this);
			f.ShowDialog();
		}


		//计算总金额
		decimal GetTotalMoney()
		{
			decimal zje=0;
			
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Empty amounts are skipped; the others are parsed with decimal.Parse in the
				// current culture.
				if(ds.Tables[0].Rows[i][2].ToString().Length !=0)
				{
					zje=zje+decimal.Parse(ds.Tables[0].Rows[i][2].ToString());
				}
			}
			return zje;
		}

		//计算总笔数
		int GetTotalNumber()
		{
			int zbs=0;		
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Sums column 3, the per-title count.
				zbs=zbs+int.Parse(ds.Tables[0].Rows[i][3].ToString());
			}
			return zbs;
		}


		//显示总计情况
		public void ShowTotal()
		{
			zjetj.Text=GetTotalMoney().ToString();
			zbstj.Text=GetTotalNumber().ToString();	
		}

		//单文件导出情况
		private void radioMonofile_CheckedChanged(object sender, System.EventArgs e)
		{
			// The designer starts with multi-file mode checked and the range inputs disabled, so
			// these two handlers enable only the inputs that the chosen mode uses.
			numStart.Enabled=true;
			numEnd.Enabled=true;
			numManyFile.Enabled=false;
		}

		//多文件导出情况
		private void radioManyFile_CheckedChanged(object sender, System.EventArgs e)
		{
			numStart.Enabled=false;
			numEnd.Enabled=false;
			numManyFile.Enabled=true;
		}
	}
}
