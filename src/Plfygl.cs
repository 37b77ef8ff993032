/*
 * Shows the batch fee summaries from table plfyhz in a read-only grid with total amount and record
 * count, and exports the selected summary's payment2 rows to pipe-delimited text files. Load runs
 * SelectData, tableStyle and ShowTotal in that order: tableStyle relies on the hidden ID column
 * that AutoId appends. Every action works on the grid's current row, using column 1 as the
 * instruction title that keys payment2 and column 2 as the paying account. Export writes either
 * one file for a start-to-end sequence range or several numbered files of a fixed record count.
 * Other dialogs receive this form and can call its public SelectData, ShowTotal and ShowForm.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;


namespace netbank
{
	/// <summary>
	/// Plfygl,批量费用管理窗体
	/// </summary>
	public class Plfygl : System.Windows.Forms.Form
	{
		public DataGrid dataGrid1;
		private Button btSc;
		private Button btDr;
		private Button btDc;
		private Button btXg;
		private Button btCk;
		private Button btDel;
		private SaveFileDialog saveFileDialog1;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private Label label1;
		private Label label2;
		private TextBox zjetj;
		private TextBox zbstj;
		private GroupBox groupBox3;
		private Label lbInputSetup;
		private Label lbStart;
		private NumericUpDown numStart;
		private Label lbEnd;
		private NumericUpDown numEnd;
		private Label label4;
		private NumericUpDown numManyFile;
		private RadioButton radioManyFile;
		private RadioButton radioMonofile;
		private Label label3;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only written by this code (reset to 0 before viewing); dialogs given this form can read
		/// it.
		/// </summary>
		public int flag =0;
		/// <summary>
		/// Rebuilt on every SelectData call; the other methods read its first table by column
		/// position, not by name.
		/// </summary>
		public DataSet ds;

		public Plfygl()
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
			this.zbstj = new System.Windows.Forms.TextBox();
			this.zjetj = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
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
			this.dataGrid1.Location = new System.Drawing.Point(16, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(592, 296);
			this.dataGrid1.TabIndex = 2;
			// 
			// btSc
			// 
			this.btSc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btSc.Location = new System.Drawing.Point(16, 11);
			this.btSc.Name = "btSc";
			this.btSc.Size = new System.Drawing.Size(72, 24);
			this.btSc.TabIndex = 8;
			this.btSc.Text = "生成";
			this.btSc.Click += new System.EventHandler(this.btSc_Click);
			// 
			// btCk
			// 
			this.btCk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btCk.Location = new System.Drawing.Point(88, 11);
			this.btCk.Name = "btCk";
			this.btCk.Size = new System.Drawing.Size(72, 24);
			this.btCk.TabIndex = 7;
			this.btCk.Text = "查看";
			this.btCk.Click += new System.EventHandler(this.btCk_Click);
			// 
			// btXg
			// 
			this.btXg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btXg.Location = new System.Drawing.Point(160, 11);
			this.btXg.Name = "btXg";
			this.btXg.Size = new System.Drawing.Size(128, 24);
			this.btXg.TabIndex = 10;
			this.btXg.Text = "修改标题和付款账号";
			this.btXg.Click += new System.EventHandler(this.btXg_Click);
			// 
			// btDel
			// 
			this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btDel.Location = new System.Drawing.Point(288, 11);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(72, 24);
			this.btDel.TabIndex = 9;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// btDc
			// 
			this.btDc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btDc.Location = new System.Drawing.Point(424, 11);
			this.btDc.Name = "btDc";
			this.btDc.Size = new System.Drawing.Size(72, 24);
			this.btDc.TabIndex = 11;
			this.btDc.Text = "导出";
			this.btDc.Click += new System.EventHandler(this.btDc_Click);
			// 
			// btDr
			// 
			this.btDr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btDr.Location = new System.Drawing.Point(496, 11);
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
			this.groupBox1.Controls.Add(this.btXg);
			this.groupBox1.Controls.Add(this.btDel);
			this.groupBox1.Controls.Add(this.btDc);
			this.groupBox1.Controls.Add(this.btDr);
			this.groupBox1.Controls.Add(this.btSc);
			this.groupBox1.Controls.Add(this.btCk);
			this.groupBox1.Location = new System.Drawing.Point(16, 424);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(592, 40);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.zbstj);
			this.groupBox2.Controls.Add(this.zjetj);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(16, 305);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(592, 40);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			// 
			// zbstj
			// 
			this.zbstj.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.zbstj.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.zbstj.Location = new System.Drawing.Point(392, 17);
			this.zbstj.Name = "zbstj";
			this.zbstj.ReadOnly = true;
			this.zbstj.Size = new System.Drawing.Size(176, 14);
			this.zbstj.TabIndex = 3;
			this.zbstj.Text = "";
			// 
			// zjetj
			// 
			this.zjetj.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.zjetj.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.zjetj.Location = new System.Drawing.Point(120, 17);
			this.zjetj.Name = "zjetj";
			this.zjetj.ReadOnly = true;
			this.zjetj.Size = new System.Drawing.Size(176, 14);
			this.zjetj.TabIndex = 2;
			this.zjetj.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(312, 14);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "总笔数统计：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(40, 14);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "总金额统计：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
			this.groupBox3.Location = new System.Drawing.Point(16, 344);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(592, 72);
			this.groupBox3.TabIndex = 12;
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
			this.label4.Location = new System.Drawing.Point(312, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 28;
			this.label4.Text = "文件记录数:";
			// 
			// numManyFile
			// 
			this.numManyFile.Location = new System.Drawing.Point(384, 40);
			this.numManyFile.Maximum = new System.Decimal(new int[] {
																		10000,
																		0,
																		0,
																		0});
			this.numManyFile.Name = "numManyFile";
			this.numManyFile.Size = new System.Drawing.Size(64, 21);
			this.numManyFile.TabIndex = 27;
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
			this.radioManyFile.Location = new System.Drawing.Point(120, 32);
			this.radioManyFile.Name = "radioManyFile";
			this.radioManyFile.Size = new System.Drawing.Size(88, 32);
			this.radioManyFile.TabIndex = 26;
			this.radioManyFile.TabStop = true;
			this.radioManyFile.Text = "多文件导出";
			this.radioManyFile.CheckedChanged += new System.EventHandler(this.radioManyFile_CheckedChanged);
			// 
			// radioMonofile
			// 
			this.radioMonofile.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.radioMonofile.Location = new System.Drawing.Point(120, 8);
			this.radioMonofile.Name = "radioMonofile";
			this.radioMonofile.Size = new System.Drawing.Size(88, 32);
			this.radioMonofile.TabIndex = 25;
			this.radioMonofile.Text = "单文件导出";
			this.radioMonofile.CheckedChanged += new System.EventHandler(this.radioMonofile_CheckedChanged);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.label3.Location = new System.Drawing.Point(208, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 16);
			this.label3.TabIndex = 24;
			this.label3.Text = "单个文件记录数：";
			// 
			// Plfygl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(626, 479);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Plfygl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "批量费用管理";
			this.Load += new System.EventHandler(this.Plfygl_Load);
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
		
		/// <summary>
		/// Reloads the summary list and rebinds the grid, so callers such as btDel_Click must call
		/// ShowTotal after it, because the totals read ds.
		/// </summary>
		public void SelectData()
		{
			string sqlString="select * from plfyhz order by 编号";
			ds = AccessDbHelper.ExecuteDataSet(sqlString);
			dataGrid1.DataSource=ds.Tables[0];
			AutoId();//自动编号
		}

		//自动编号,显示编号
		private void AutoId()
		{
			// Appended last, so it is the column that tableStyle hides with width 0.
			DataColumn col=new DataColumn("ID",typeof(int));
			ds.Tables[0].Columns.Add(col);
			int rcount=ds.Tables[0].Rows.Count;
			int colcounts=ds.Tables[0].Columns.Count;
			for(int i=0;i<rcount;i++)
			{
				// Moves the real 编号 into ID, then overwrites column 0 with the 1-based row
				// position: stored 编号 17 and 23 display as 1 and 2, with 17 and 23 kept in ID.
				ds.Tables[0].Rows[i][colcounts-1]=ds.Tables[0].Rows[i][0];
				ds.Tables[0].Rows[i][0]=i+1;//隐藏真实编号，以自动编号显示
			}
		}

		/// <summary>
		/// Assumes the table has at least five columns; the style maps to the table by its name,
		/// and the column indexes below follow the select * column order.
		/// </summary>
		private void tableStyle()
		{
			DataGridTableStyle dgts=new DataGridTableStyle();
			dgts.MappingName=ds.Tables[0].TableName;
			dgts.AllowSorting=false;
			this.dataGrid1.TableStyles.Add(dgts);
			GridColumnStylesCollection cols=this.dataGrid1.TableStyles[0].GridColumnStyles;
			cols[0].Width=50;//编号
			cols[1].Width=120;//指令标题
			cols[2].Width=150;//付款账号
			cols[3].Width=115;//金额合计
			cols[4].Width=100;//记录数
			cols[ds.Tables[0].Columns.Count-1].Width=0;//真实ID列,不可视
			
			for(int i=0;i<ds.Tables[0].Columns.Count;i++)
			{
				DataGridTextBoxColumn colstylT=(DataGridTextBoxColumn)(this.dataGrid1.TableStyles[0].GridColumnStyles[i]);
				colstylT.NullText="";
			}
			// Format "c" shows the amount column as currency in the current culture.
			DataGridTextBoxColumn colstyl3=(DataGridTextBoxColumn)(this.dataGrid1.TableStyles[0].GridColumnStyles[3]);
			colstyl3.Format="c";//3列显示为￥型

		}
		private void btCk_Click(object sender, System.EventArgs e)
		{
			if (ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可查看！","提示");
				return;
			}
			flag=0;
			ShowForm();
		}

		/// <summary>
		/// Reads the title from the current grid row and opens Plfymx modally with it and this
		/// form.
		/// </summary>
		public void ShowForm()
		{
			int xRow=this.dataGrid1.CurrentRowIndex;
			string v_指令标题 =this.dataGrid1[xRow,1].ToString();
			Plfymx f = new Plfymx(v_指令标题,this);
			f.ShowDialog();
		}

		private void btSc_Click(object sender, System.EventArgs e)
		{
			Scplfy f=new Scplfy(this);
			f.ShowDialog();
		}

		private void btXg_Click(object sender, System.EventArgs e)
		{
			if (ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可修改！","提示");
				return;
			}
			Xgfybt f=new Xgfybt(this);
			f.ShowDialog();
		}

		private void btDel_Click(object sender, System.EventArgs e)
		{
			if (ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可删除！","提示");
				return;
			}
			DialogResult r=MessageBox.Show("是否确定要删除该条记录，及其明细！","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(r==DialogResult.Yes)
			{
				int iRow=this.dataGrid1.CurrentRowIndex;
				// The title is embedded in a quoted SQL literal, so it goes through SqlText first;
				// rows in both Payment2 and Payments2 with that title are removed.
				string sqlString="delete from Payment2 where 指令标题='"+SqlText(this.dataGrid1[iRow,1].ToString())+"'";
				string sqlString2="delete from Payments2 where 指令标题='"+SqlText(this.dataGrid1[iRow,1].ToString())+"'";
				AccessDbHelper.ExecuteNonQuery(sqlString);
				AccessDbHelper.ExecuteNonQuery(sqlString2);
				SelectData();
				ShowTotal();
				// Keeps the selection near the removed row; row 0 stays where the reload leaves
				// it.
				if(iRow>0)
					this.dataGrid1.CurrentRowIndex=iRow-1;
			}
		}

		//SQL 文本中的单引号转义
		private static string SqlText(string value)
		{
			// Doubles each single quote so the text stays inside a '...' literal: a'b becomes
			// a''b; null is returned as is.
			return value == null ? value : value.Replace("'", "''");
		}

		private void btDc_Click(object sender, System.EventArgs e)
		{
			int xRow= this.dataGrid1.CurrentRowIndex;
			if(this.radioMonofile.Checked)
			{
				// Start 51, end 100 gives 50 rows and a skip of 50, so rows 51 to 100 of the title
				// in 顺序号 order are exported.
				decimal decCount=this.numEnd.Value-this.numStart.Value+1;//开始-结束序号查询行数设置,开始设置为0是首行标才能有正确结果
				if(this.numStart.Value==0)
				{
					decCount=this.numEnd.Value-this.numStart.Value;
				}
				// Start 1 gives skip 0 and start 0 gives skip -1; both take the plain TOP query
				// below instead of the NOT IN form.
				decimal decSkip=this.numStart.Value-1;//开始-结束序号查询行数设置
				if (ds.Tables[0].Rows.Count == 0)//无记录
				{
					MessageBox.Show("无记录可导出！","提示");
					return;
				}

				if (decCount <= 0)
				{
					MessageBox.Show("开始序号不可大于结束序号！","提示");
					return;
				}
				this.saveFileDialog1.Filter="文本文件(*.txt)|*.txt";
				this.saveFileDialog1.AddExtension=true;
				this.saveFileDialog1.FileName=this.dataGrid1[xRow,1].ToString();
				if (this.saveFileDialog1.ShowDialog()==DialogResult.OK)
				{				
					string fileName=this.saveFileDialog1.FileName;
					// Paging skips the first decSkip rows of this title in 顺序号 order with NOT IN
					// and takes the next decCount in the same order.
					string strSql="select TOP "+decCount+@" 兴业账号,收款账号,收款单位,收款银行,汇入地点,金额,用途,备注,大额实时,电子信箱,顺序号 from payment2 where 指令标题='"+SqlText(this.dataGrid1[xRow,1].ToString())+"'"+" and NOT   编号   IN   (SELECT   TOP  "+decSkip+"   编号   FROM   payment2 where 指令标题='"+SqlText(this.dataGrid1[xRow,1].ToString())+"' order by 顺序号) order by 顺序号";
					if (decSkip <= 0)
					{
						strSql="select TOP "+decCount+@" 兴业账号,收款账号,收款单位,收款银行,汇入地点,金额,用途,备注,大额实时,电子信箱,顺序号 from payment2 where 指令标题='"+SqlText(this.dataGrid1[xRow,1].ToString())+"' order by 顺序号";
					}
					// The paying account from the summary row becomes the first field of every
					// exported line.
					string fkzh =this.dataGrid1[xRow,2].ToString();
					this.WriteTxt(fileName,strSql,fkzh);
					MessageBox.Show(" 单文件导出成功！","提示");
				}
			}
			else//多文件
			{
				if (ds.Tables[0].Rows.Count == 0)//无记录
				{
					MessageBox.Show("无记录可导出！","提示");
					return;
				}
				// Only the row count is used here, to work out how many files to write.
				string strSql="select * from  payment2 where 指令标题='"+SqlText(this.dataGrid1[xRow,1].ToString())+"'";
				DataSet fillDs = AccessDbHelper.ExecuteDataSet(strSql);
				DataTable dt= fillDs.Tables[0];
				if (dt.Rows.Count <= 0)
				{
					MessageBox.Show("无记录可导出！","提示");
					return;
				}
				if (this.numManyFile.Value <= 0)
				{
					MessageBox.Show("系统无法完成导出！\n原因：单个文件记录数小于0\n系统无法理解你要干什么！请输入大于0的数据","提示");
					return;
				}
				// Ceiling division: 250 rows at 100 per file gives 2 by integer division, exact
				// 2.5, so 3 files.
				int fileCount =dt.Rows.Count/(int)this.numManyFile.Value;
				float exactCount =dt.Rows.Count/(float)this.numManyFile.Value;
				if(exactCount>fileCount)
					fileCount++;
				this.saveFileDialog1.Filter="文本文件(*.txt)|*.txt";
				this.saveFileDialog1.AddExtension=false;
				this.saveFileDialog1.FileName=this.dataGrid1[xRow,1].ToString();
				if (this.saveFileDialog1.ShowDialog()==DialogResult.OK)
				{				
					string fileName=this.saveFileDialog1.FileName;
					// File i takes the next numManyFile rows after skipping (i-1)*numManyFile in
					// 顺序号 order; for 250 rows and 100 per file, file 3 skips 200 and gets 50.
					for(int i=1;i<fileCount+1;i++)
					{
						// The chosen name gets the file number and .txt appended: a base name of X
						// yields X1.txt, X2.txt and so on.
						this.saveFileDialog1.FileName=fileName+i.ToString()+".txt";
						string fileName2=this.saveFileDialog1.FileName;
						decimal decTotal=this.numManyFile.Value*(i-1);
						if(i==1)
						{
							 strSql="select TOP "+this.numManyFile.Value+@" 兴业账号,收款账号,收款单位,收款银行,汇入地点,金额,用途,备注,大额实时,电子信箱,顺序号 from payment2 where 指令标题='"+SqlText(this.dataGrid1[xRow,1].ToString())+"' order by 顺序号";
						}
						else
						{
							strSql="select TOP "+this.numManyFile.Value+@" 兴业账号,收款账号,收款单位,收款银行,汇入地点,金额,用途,备注,大额实时,电子信箱,顺序号 from payment2 where 指令标题='"+SqlText(this.dataGrid1[xRow,1].ToString())+"'"+"and NOT   编号   IN   (SELECT   TOP  "+decTotal+"   编号   FROM  payment2 where 指令标题='"+SqlText(this.dataGrid1[xRow,1].ToString())+"' order by 顺序号) order by 顺序号";
						}
						string fkzh=this.dataGrid1[xRow,2].ToString();
						this.WriteTxt(fileName2,strSql,fkzh);
					}
					MessageBox.Show("多文件导出成功！","提示");	
				}
			}
		}

		/// <summary>
		/// OverwritePrompt is off, so this handler asks instead; setting Cancel keeps the save
		/// dialog open for another name.
		/// </summary>
		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			FileInfo objFileInfo =new FileInfo(saveFileDialog1.FileName);
			if (objFileInfo.Exists)
			{
				DialogResult r1=MessageBox.Show(saveFileDialog1.FileName+"已经存在。\n是否替换它？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
				if (r1==DialogResult.No)
				{
					e.Cancel=true;
				}
			}
		}

		/// <summary>
		/// Writes a header line of row count and amount sum, then one line per row, overwriting any
		/// existing file in the system default encoding.
		/// </summary>
		private void WriteTxt(string fileName,string strSql,string strFkzh)
		{
			DataSet fillDs = AccessDbHelper.ExecuteDataSet(strSql);
			DataTable dt= fillDs.Tables[0];
			StreamWriter sw = new StreamWriter(fileName,false,System.Text.Encoding.Default, 512);
			try
			{
				//计算金额
				double dtotal=0;
				for(int i=0;i<dt.Rows.Count;i++)
				{
					// Every 金额 value must convert to double.
					dtotal = dtotal+ Convert.ToDouble(dt.Rows[i]["金额"]);
				}
				sw.WriteLine(dt.Rows.Count.ToString()+"|"+dtotal);
				int iRows= dt.Rows.Count;
				int iCols = dt.Columns.Count;//1-10列数据
				for (int i = 0; i < iRows; i++)
				{
					string strLine=strFkzh;
					// Stops before the last selected column, so 顺序号 is used for ordering but not
					// written; each line has the account plus ten fields.
					for (int j = 0; j < iCols - 1; j++)
					{
						strLine = strLine+"|"+dt.Rows[i][j];
					}
					sw.WriteLine(strLine);
				}
				sw.Flush();
			}
			finally
			{
				sw.Close();
			}

		}

		private void btDr_Click(object sender, System.EventArgs e)
		{
			Drplfy f=new Drplfy(this);
			f.ShowDialog();
		}
		/// <summary>
		/// Sums column 3 of the summary table; the result fills the total amount box.
		/// </summary>
		private decimal GetTotalMoney()
		{
			decimal total=0;
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				// An empty amount cell is skipped; any other text must parse as a number or
				// Decimal.Parse throws.
				if (ds.Tables[0].Rows[i][3].ToString().Length!=0)
				{
					total = total + Decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
				}
			}
			return total;
		}
		private int GetTotalNumber()
		{
			int number=0;
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				// Unlike the amount, there is no empty check, so each row's column 4 must hold
				// integer text.
				number = number + Int32.Parse(ds.Tables[0].Rows[i][4].ToString());
			}
			return number;
		}
		public void ShowTotal()
		{
			this.zjetj.Text=this.GetTotalMoney().ToString();
			this.zbstj.Text=this.GetTotalNumber().ToString();
		}

		/// <summary>
		/// Single-file mode uses the start and end range; the per-file count box is disabled.
		/// </summary>
		private void radioMonofile_CheckedChanged(object sender, System.EventArgs e)
		{
			this.numStart.Enabled=true;
			this.numEnd.Enabled=true;
			this.numManyFile.Enabled=false;
		}

		private void radioManyFile_CheckedChanged(object sender, System.EventArgs e)
		{
			this.numStart.Enabled=false;
			this.numEnd.Enabled=false;
			this.numManyFile.Enabled=true;
		}

		/// <summary>
		/// The designer checks radioManyFile and disables numStart and numEnd, so the form starts
		/// in multi-file mode.
		/// </summary>
		private void Plfygl_Load(object sender, System.EventArgs e)
		{
			this.SelectData();
			this.tableStyle();
			this.ShowTotal();
		}


	}
}
