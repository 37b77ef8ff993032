/*
 * Manages salary instruction headers. It lists them from gzzlhz, creates or renames a header's
 * title and payer account in Salarys, and deletes a header together with its Salary detail rows.
 * It can also export the detail rows to comma-separated text files, either one numbered range or
 * split into several files. Load binds the account list, fills ds, styles the grid and enters
 * browse mode. After that, EditModel switches between browsing and editing, and flag decides
 * whether OK inserts or updates. Each change reloads ds through SelectData and copies the current
 * grid row into the edit fields with fillData.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace netbank
{
	/// <summary>
	/// Gzzlgl 的摘要说明。
	/// </summary>
	public class Gzzlgl : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button btCk;
		private System.Windows.Forms.Button btSc;
		private System.Windows.Forms.Button btDel;
		private System.Windows.Forms.Button btXg;
		private System.Windows.Forms.Button btDc;
		private System.Windows.Forms.Button btDr;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Holds the grid's table. Its first column is replaced by 1-based display numbers, and the
		/// original first-column values are moved to an appended ID column.
		/// </summary>
		public System.Data.DataSet ds;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label lbInputSetup;
		private System.Windows.Forms.Label lbStart;
		private System.Windows.Forms.NumericUpDown numStart;
		private System.Windows.Forms.Label lbEnd;
		private System.Windows.Forms.NumericUpDown numEnd;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radioMonofile;
		private System.Windows.Forms.RadioButton radioManyFile;
		private System.Windows.Forms.NumericUpDown numManyFile;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// 0 makes btOk insert a new header and 1 makes it update the selected one. btSc and btXg
		/// set it before editing starts.
		/// </summary>
		private int flag=0; 
		/// <summary>
		/// Set to 0 before viewing and to 1 when creating. It is public and is not read anywhere in
		/// this form.
		/// </summary>
		public int  fg=0;
		public Gzzlgl()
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.numManyFile = new System.Windows.Forms.NumericUpDown();
			this.radioManyFile = new System.Windows.Forms.RadioButton();
			this.radioMonofile = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.lbInputSetup = new System.Windows.Forms.Label();
			this.lbStart = new System.Windows.Forms.Label();
			this.numStart = new System.Windows.Forms.NumericUpDown();
			this.lbEnd = new System.Windows.Forms.Label();
			this.numEnd = new System.Windows.Forms.NumericUpDown();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btCancel = new System.Windows.Forms.Button();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btOk = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btXg = new System.Windows.Forms.Button();
			this.btDc = new System.Windows.Forms.Button();
			this.btDr = new System.Windows.Forms.Button();
			this.btCk = new System.Windows.Forms.Button();
			this.btSc = new System.Windows.Forms.Button();
			this.btDel = new System.Windows.Forms.Button();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.label4 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numManyFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numEnd)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.groupBox2);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.dataGrid1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(618, 519);
			this.panel1.TabIndex = 0;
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
			this.groupBox3.Location = new System.Drawing.Point(16, 376);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(584, 80);
			this.groupBox3.TabIndex = 11;
			this.groupBox3.TabStop = false;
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
			this.numManyFile.TabIndex = 12;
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
			this.radioManyFile.Location = new System.Drawing.Point(96, 40);
			this.radioManyFile.Name = "radioManyFile";
			this.radioManyFile.Size = new System.Drawing.Size(88, 32);
			this.radioManyFile.TabIndex = 11;
			this.radioManyFile.TabStop = true;
			this.radioManyFile.Text = "多文件导出";
			this.radioManyFile.CheckedChanged += new System.EventHandler(this.radioManyFile_CheckedChanged);
			// 
			// radioMonofile
			// 
			this.radioMonofile.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.radioMonofile.Location = new System.Drawing.Point(96, 8);
			this.radioMonofile.Name = "radioMonofile";
			this.radioMonofile.Size = new System.Drawing.Size(88, 32);
			this.radioMonofile.TabIndex = 10;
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
			this.label3.TabIndex = 9;
			this.label3.Text = "单个文件记录数：";
			// 
			// lbInputSetup
			// 
			this.lbInputSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lbInputSetup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.lbInputSetup.Location = new System.Drawing.Point(200, 16);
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
			this.numEnd.Location = new System.Drawing.Point(512, 16);
			this.numEnd.Maximum = new System.Decimal(new int[] {
																   10000,
																   0,
																   0,
																   0});
			this.numEnd.Name = "numEnd";
			this.numEnd.Size = new System.Drawing.Size(64, 21);
			this.numEnd.TabIndex = 7;
			this.numEnd.Value = new System.Decimal(new int[] {
																 101,
																 0,
																 0,
																 0});
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBox1);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.btCancel);
			this.groupBox2.Controls.Add(this.comboBox1);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.btOk);
			this.groupBox2.Location = new System.Drawing.Point(16, 328);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(584, 48);
			this.groupBox2.TabIndex = 9;
			this.groupBox2.TabStop = false;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(80, 16);
			this.textBox1.MaxLength = 50;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(112, 21);
			this.textBox1.TabIndex = 9;
			this.textBox1.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "指令标题：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btCancel
			// 
			this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCancel.Location = new System.Drawing.Point(512, 16);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(56, 23);
			this.btCancel.TabIndex = 12;
			this.btCancel.Text = "取消";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(264, 16);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(160, 20);
			this.comboBox1.TabIndex = 10;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(200, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 8;
			this.label2.Text = "付款账号：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btOk
			// 
			this.btOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btOk.Location = new System.Drawing.Point(440, 16);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(56, 23);
			this.btOk.TabIndex = 11;
			this.btOk.Text = "确定";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btXg);
			this.groupBox1.Controls.Add(this.btDc);
			this.groupBox1.Controls.Add(this.btDr);
			this.groupBox1.Controls.Add(this.btCk);
			this.groupBox1.Controls.Add(this.btSc);
			this.groupBox1.Controls.Add(this.btDel);
			this.groupBox1.Location = new System.Drawing.Point(16, 456);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(584, 48);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// btXg
			// 
			this.btXg.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btXg.Location = new System.Drawing.Point(152, 16);
			this.btXg.Name = "btXg";
			this.btXg.Size = new System.Drawing.Size(128, 23);
			this.btXg.TabIndex = 4;
			this.btXg.Text = "修改标题和付款账号";
			this.btXg.Click += new System.EventHandler(this.btXg_Click);
			// 
			// btDc
			// 
			this.btDc.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDc.Location = new System.Drawing.Point(424, 16);
			this.btDc.Name = "btDc";
			this.btDc.Size = new System.Drawing.Size(72, 23);
			this.btDc.TabIndex = 5;
			this.btDc.Text = "导出";
			this.btDc.Click += new System.EventHandler(this.btDc_Click);
			// 
			// btDr
			// 
			this.btDr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDr.Location = new System.Drawing.Point(496, 16);
			this.btDr.Name = "btDr";
			this.btDr.Size = new System.Drawing.Size(72, 23);
			this.btDr.TabIndex = 6;
			this.btDr.Text = "导入";
			this.btDr.Click += new System.EventHandler(this.btDr_Click);
			// 
			// btCk
			// 
			this.btCk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCk.Location = new System.Drawing.Point(80, 16);
			this.btCk.Name = "btCk";
			this.btCk.Size = new System.Drawing.Size(72, 23);
			this.btCk.TabIndex = 1;
			this.btCk.Text = "查看";
			this.btCk.Click += new System.EventHandler(this.btCk_Click);
			// 
			// btSc
			// 
			this.btSc.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btSc.Location = new System.Drawing.Point(8, 16);
			this.btSc.Name = "btSc";
			this.btSc.Size = new System.Drawing.Size(72, 23);
			this.btSc.TabIndex = 2;
			this.btSc.Text = "生成";
			this.btSc.Click += new System.EventHandler(this.btSc_Click);
			// 
			// btDel
			// 
			this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDel.Location = new System.Drawing.Point(280, 16);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(72, 23);
			this.btDel.TabIndex = 3;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// dataGrid1
			// 
			this.dataGrid1.AllowSorting = false;
			this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
			this.dataGrid1.CaptionBackColor = System.Drawing.SystemColors.Desktop;
			this.dataGrid1.CaptionFont = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
			this.dataGrid1.CaptionText = "工资指令管理";
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(16, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(586, 312);
			this.dataGrid1.TabIndex = 7;
			this.dataGrid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseUp);
			this.dataGrid1.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGrid1_Paint);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.OverwritePrompt = false;
			this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(312, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 16);
			this.label4.TabIndex = 13;
			this.label4.Text = "文件记录数:";
			// 
			// Gzzlgl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(618, 519);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Gzzlgl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "工资指令管理";
			this.Load += new System.EventHandler(this.Gzzlgl_Load);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numManyFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numEnd)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// tableStyle must run after SelectData, because it maps to ds.Tables[0] and hides the last
		/// column, which AutoId has just added.
		/// </summary>
		private void Gzzlgl_Load(object sender, System.EventArgs e)
		{
			BindComboBox();
			SelectData();
			tableStyle();
			EditModel(false);
		}
		//SQL 文本值中的单引号转义
		private static string Quote(string value)
		{
			if (value == null)
				return "";
			// Doubles each single quote so the text can sit inside a '...' SQL literal, for
			// example O'Neil becomes O''Neil. A null value becomes an empty string.
			return value.Replace("'", "''");
		}
		private void  BindComboBox()
		{	
			// The list is cleared and refilled from Drawee each time, and the reader is closed
			// once every row has been read.
			string strSql="select 付款账号 from Drawee ";
			OleDbDataReader reader = AccessDbHelper.ExecuteReader(strSql);
			this.comboBox1.Items.Clear();
			while (reader.Read())
			{
				this.comboBox1.Items.Add(reader.GetString(0));
			}
			reader.Close();
		}
		public void SelectData()
		{
			string strSql="select * from gzzlhz order by 编号";
			// Replaces ds on every call, so any earlier table, its ID column and its row positions
			// are discarded.
			this.ds=AccessDbHelper.ExecuteDataSet(strSql);
			this.dataGrid1.Enabled =true;
			this.dataGrid1.DataSource=this.ds.Tables[0];
			AutoId();
			fillData();
		}
		private void AutoId()
		{
			// Adds ID as the last column, so c-1 is its index. Example: rows whose first column
			// holds 7 and 9 end up showing 1 and 2, with 7 and 9 kept in ID.
			DataColumn myDataColumn =new DataColumn("ID",typeof(int));
			this.ds.Tables[0].Columns.Add(myDataColumn);
			int r=ds.Tables[0].Rows.Count;
			int c=ds.Tables[0].Columns.Count;
			for (int i=0;i<r;i++)
			{	
				ds.Tables[0].Rows[i][c-1]=ds.Tables[0].Rows[i][0];
				ds.Tables[0].Rows[i][0]=i+1;
			}
		}
		private void tableStyle()
		{
		
			DataGridTableStyle tableStyle =new DataGridTableStyle();
			// The style must carry the table's name to be applied. Once it is added to the grid
			// bound to that table, it gets one column style per column, which the following lines
			// index.
			tableStyle.MappingName=ds.Tables[0].TableName;
			tableStyle.AllowSorting=false;
			dataGrid1.TableStyles.Add(tableStyle);
			GridColumnStylesCollection cols=dataGrid1.TableStyles[0].GridColumnStyles;
			// Assumes at least five columns. The last column, ID, gets width 0 so it stays hidden.
			cols[0].Width=50;
			cols[1].Width=120;
			cols[2].Width=150;
			cols[3].Width=90;
			cols[4].Width=120;
			cols[ds.Tables[0].Columns.Count-1].Width=0;
		
			for (int i=0;i<ds.Tables[0].Columns.Count;i++)
			{
				DataGridTextBoxColumn tbcol =(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i];
				tbcol.NullText="";
			}
			// Column 4 is displayed with the currency format "c".
			DataGridTextBoxColumn tbcon =(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[4];

			tbcon.Format="c";
		}
        public void fillData()
        {
            // With no rows, the edit fields are cleared instead of being read from the grid.
            if (ds.Tables[0].Rows.Count == 0)
            {
                this.textBox1.Text = "";
                this.comboBox1.SelectedIndex = -1;

                return;
            }

            // Falls back to the first row when the grid has no current row, so the indexers below
            // get a valid row.
            if (this.dataGrid1.CurrentRowIndex < 0)
            {
                this.dataGrid1.CurrentRowIndex = 0;
            }

            int i = this.dataGrid1.CurrentRowIndex;
            // Column 1 holds the title and column 2 the payer account.
            this.textBox1.Text = this.dataGrid1[i, 1].ToString();
            this.comboBox1.Text = this.dataGrid1[i, 2].ToString();

        }
		private void EditModel(bool bl)
		{
			// With true, the browse buttons and the grid are disabled while the input fields, OK
			// and Cancel are enabled; false reverses this. Because the grid is locked, the
			// selected row cannot change during an edit, which Modify relies on.
			btCk.Enabled =!bl;
			btSc.Enabled=!bl;
			btXg.Enabled =!bl;
			btDel.Enabled =!bl;
			btDc.Enabled =!bl;
			btDr.Enabled =!bl;
			dataGrid1.Enabled =!bl;
			
			
			btOk.Enabled = bl;
			btCancel.Enabled =bl;
			textBox1.Enabled = bl;
			comboBox1.Enabled = bl;
			textBox1.BackColor =Color.White;
			comboBox1.BackColor =Color.White;

		}

		private void dataGrid1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
		private void btCk_Click(object sender, System.EventArgs e)
		{
			if (ds.Tables[0].Rows.Count ==0)
			{
				MessageBox.Show("无记录可查看！","提示");
				return ;
			}
			this.fg=0;
			ShowForm();
		}

		private void ShowForm()
		{
			// Opens Bjgzzl modally with the current row's title and this form.
			int i=this.dataGrid1.CurrentRowIndex;
			string gzbt=this.dataGrid1[i,1].ToString();
			Bjgzzl frm=new Bjgzzl(gzbt,this);
			frm.ShowDialog();
		}

		private void  btSc_Click(object sender, System.EventArgs e)
		{
         
		   // Starts a new header with empty fields. flag=0 makes OK insert it.
		   EditModel(true);
		   this.textBox1.Focus();
		   this.textBox1.Clear();
		   this.comboBox1.SelectedIndex=-1;
		   flag=0;
		   fg=1;
		}

		private void  btXg_Click(object sender, System.EventArgs e)
		{
			if (ds.Tables[0].Rows.Count ==0)
			{
				MessageBox.Show("无记录可修改！","提示");
				return ;
			}
			// Prefills the fields from the current row. flag=1 makes OK update that row.
			EditModel(true);
			fillData();
			this.textBox1.Focus();
			flag=1;
		}

		private void  btOk_Click(object sender, System.EventArgs e)
		{
			// Checks run in order: non-empty title, non-empty account, then an insert (with a
			// duplicate-title check) or an update.
			if (this.textBox1.Text.Trim().Length ==0)
			{
				MessageBox.Show("标题不能为空！","提示");
				this.textBox1.Focus();
				
				return ;
			}
			if (this.comboBox1.Text.Trim()=="" )
			{
				MessageBox.Show("请选择付款账号","提示");
				this.comboBox1.Focus();
				return;

			}
			if(flag==0)
			{
				if (isExist())
				{
					MessageBox.Show("该标题已经存在，请换个标题！","提示");
					this.textBox1.Focus();
					return;
				}
				Add();
			}
			else
				Modify();
		}
		private bool isExist()
		{
			// Counts Salarys rows that have the trimmed title; any count above zero means the
			// title is taken.
			string strSql="select count(*) from Salarys where 指令标题='"+Quote(this.textBox1.Text.Trim())+"'" ;
            object obj = AccessDbHelper.ExecuteScalar(strSql);
			if (Int32.Parse(obj.ToString()) >0 )
			{
				return true;
			}
			return false;
		}
		private void Add()
		{
			int i=dataGrid1.CurrentRowIndex;
			string strsql="insert into Salarys(指令标题,付款账号) "+
			"values('"+Quote(this.textBox1.Text.Trim())+"','"+Quote(this.comboBox1.Text.Trim())+"')";
           //执行插入
			int r=AccessDbHelper.ExecuteNonQuery(strsql);
			// A result of -1 stops here, so no account is offered, nothing is reloaded and edit
			// mode stays on.
			if (r==-1)
				return;
			//增加付款账号
			Add_fkzh();
			SelectData();
			// After reloading, the last row in 编号 order is selected, and the detail form is opened
			// for it.
			dataGrid1.CurrentRowIndex =this.ds.Tables[0].Rows.Count-1;
			EditModel(false);
			fillData();
            ShowForm();

		}
		//增加付款账号
		private void Add_fkzh()
		{
		
			// Only tests whether at least one matching row exists. If none does, the user is asked
			// whether to add the account to Drawee.
			string strSql="select 付款账号 from Drawee where 付款账号='"+Quote(this.comboBox1.Text.Trim())+"'" ;
			OleDbDataReader reader = AccessDbHelper.ExecuteReader(strSql);
			bool exists=reader.Read();
			reader.Close();
			if (exists)
			{
				return;
			}
			DialogResult dlg=MessageBox.Show("你输入了一个新的“付款账号”，是否增加到付款账号表中？","提示",
			MessageBoxButtons.YesNo,MessageBoxIcon.Information);
			if (dlg==DialogResult.Yes)
			{
			string strsql="insert into Drawee(付款账号)"+
			"values('"+Quote(this.comboBox1.Text.Trim())+"')";
			//执行插入
			AccessDbHelper.ExecuteNonQuery(strsql);
			
			}
		}
		private void Modify()
		{
			// i and the old title are read before SelectData reloads the grid. The old title is
			// the match key for both updates.
			int i=dataGrid1.CurrentRowIndex;
			string strsql="update Salarys set 指令标题='"+Quote(this.textBox1.Text.Trim())+"',"+
				"付款账号='"+Quote(this.comboBox1.Text.Trim())+"' where 指令标题='"+Quote(this.dataGrid1[i,1].ToString())+"'";
			string strSql="update Salary set 指令标题='"+Quote(this.textBox1.Text.Trim())+"' where 指令标题='"+Quote(this.dataGrid1[i,1].ToString())+"'";
			int r=AccessDbHelper.ExecuteNonQuery(strsql);
			// A -1 result is reported as a duplicate title. The Salary rows are then not renamed
			// and edit mode stays on.
			if (r==-1)
			{
				MessageBox.Show("该标题已经存在，请换个标题！","提示");
				this.textBox1.Focus();
				return;
			} 
			//增加付款账号
			Add_fkzh();
            // Renames the title on the detail rows only after the header update succeeded.
            AccessDbHelper.ExecuteNonQuery(strSql);
			SelectData();
			// Restores the same row position after the reload.
			dataGrid1.CurrentRowIndex =i;
			EditModel(false);
			fillData();
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			EditModel(false);
			fillData();
		}

		private void  btDel_Click(object sender, System.EventArgs e)
		{
			if (ds.Tables[0].Rows.Count ==0)
			{
				MessageBox.Show("无记录可删除！","提示");
				return ;
			}
			DialogResult dlg=MessageBox.Show("是否确定要删除该条记录，及其明细！","提示",
				MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
			if (dlg==DialogResult.Yes)
			{
				// Detail rows in Salary are deleted before the header in Salarys, both matched by
				// the current row's title.
				int i=dataGrid1.CurrentRowIndex;
				//删除工资表
				string strSql="delete from Salary where 指令标题='"+Quote(this.dataGrid1[i,1].ToString())+"'";
				//删除工资表
				string strsql="delete from Salarys where 指令标题='"+Quote(this.dataGrid1[i,1].ToString())+"'";
				
				 AccessDbHelper.ExecuteNonQuery(strSql);  
				 AccessDbHelper.ExecuteNonQuery(strsql);  
				
				SelectData();
				// Selects the row above the deleted one. When the first row was deleted, the index
				// is left to whatever the reload set.
				if(i>0)
                    dataGrid1.CurrentRowIndex = i - 1;
				fillData();
		
			}
		}

		private void btDc_Click(object sender, System.EventArgs e)
		{
			if(radioMonofile.Checked==true)
			{
				// The range is inclusive. Example: start 5, end 10 gives count 6 and skip 4, which
				// exports rows 5 to 10 in 顺序号 order. With start 0, count is end and skip is -1.
				decimal decCount=numEnd.Value-numStart.Value+1;
				if(numStart.Value==0)
					decCount=numEnd.Value-numStart.Value;
				decimal decSkip=numStart.Value-1;
			
				if (ds.Tables[0].Rows.Count ==0)
				{
					MessageBox.Show("无记录可导出！","提示");
					return ;
				}
				// Reached when start is greater than end, for example start 10 and end 5, which
				// gives -4.
				if(decCount<=0)
				{
					MessageBox.Show("开始序号不可大于结束序号！","提示");
					return;
				}
				
				int i=this.dataGrid1.CurrentRowIndex;
				saveFileDialog1.Filter="文本文件(*.txt)|*.txt";						
				saveFileDialog1.AddExtension=true;
				saveFileDialog1.FileName=this.dataGrid1[i,1].ToString();

				if(saveFileDialog1.ShowDialog()==DialogResult.OK)
				{
					string strFileName=saveFileDialog1.FileName;
                    // TOP takes count rows after excluding the 编号 values of the first skip rows in
                    // 顺序号 order.
                    string  strSql1="select TOP "+decCount + " 员工编号,姓名,卡号,金额,顺序号 from Salary where 指令标题='"+Quote(this.dataGrid1[this.dataGrid1.CurrentRowIndex,1].ToString())+"'"+
						                          " and NOT   编号   IN   (SELECT   TOP  " + decSkip +"   编号   FROM   Salary where 指令标题='"+Quote(this.dataGrid1[i,1].ToString())+"' order by 顺序号) order by 顺序号"; 
					// With nothing to skip, the plain TOP query is used instead of the NOT IN
					// form.
					if(decSkip<=0)
						strSql1="select TOP "+decCount+ " 员工编号,姓名,卡号,金额,顺序号 from Salary where 指令标题='"+Quote(this.dataGrid1[this.dataGrid1.CurrentRowIndex,1].ToString())+"' order by 顺序号";
					WriteTxt(strFileName,strSql1);
					MessageBox.Show(" 单文件导出成功！","提示");
				}
			}
			else
			{
			
				if (ds.Tables[0].Rows.Count ==0)
				{
					MessageBox.Show("无记录可导出！","提示");
					return ;
				}
				string strsql="select * from Salary where 指令标题='"+Quote(this.dataGrid1[this.dataGrid1.CurrentRowIndex,1].ToString())+"' order by 顺序号";
						
				DataSet myds=AccessDbHelper.ExecuteDataSet(strsql);
                DataTable myTable = myds.Tables[0];
				// An instruction with no detail rows is refused before any file dialog is shown.
				if(myTable.Rows.Count<=0)
				{
					MessageBox.Show("无记录可导出！","提示");
					return ;
				}
				int i=this.dataGrid1.CurrentRowIndex;
				if (numManyFile.Value<=0)
				{
					MessageBox.Show("系统无法完成导出！\n原因：单个文件记录数小于0\n系统无法理解你要干什么！请输入大于0的数据","提示");
					return ;
				}
				// Rounds up the number of files. Example: 250 rows at 100 per file gives 2, the
				// float is 2.5, so 3 files are written.
				int iManyCount =myTable.Rows.Count/(int)numManyFile.Value ;
				float f=myTable.Rows.Count/((float)numManyFile.Value) ;
				if(f>iManyCount)
				{
					iManyCount=iManyCount +1;
				}
				this.saveFileDialog1.Filter ="文本文件(*.txt)|*.txt";
				// The extension is added by hand, so files are named after the chosen name plus
				// the file number and ".txt", for example a chosen "abc" gives abc1.txt, abc2.txt,
				// abc3.txt.
				this.saveFileDialog1.AddExtension =false;
				this.saveFileDialog1.FileName=this.dataGrid1[i,1].ToString();
				if(saveFileDialog1.ShowDialog()==DialogResult.OK)
				{
					string strFileName=saveFileDialog1.FileName;
					for(int j=1;j<iManyCount+1;j++)
					{
						if(j==1)
						{
							saveFileDialog1.FileName=strFileName+j+".txt";
						}
						else
						{
							saveFileDialog1.FileName=strFileName+j+".txt";
						}

						string strNameTemp=saveFileDialog1.FileName;
						// Rows already written by earlier files. For file 3 at 100 per file, the
						// first 200 rows in 顺序号 order are skipped.
						decimal allAddCount=(numManyFile.Value *(j-1));
						if(j==1)
						{
							// The first file starts at the beginning, so no NOT IN exclusion is
							// needed.
							strsql="select TOP "+numManyFile.Value + " 员工编号,姓名,卡号,金额,顺序号 from Salary where 指令标题='"+Quote(this.dataGrid1[this.dataGrid1.CurrentRowIndex,1].ToString())+"' order by 顺序号";
						}
						else
						{
								strsql="select TOP "+numManyFile.Value + " 员工编号,姓名,卡号,金额,顺序号 from Salary where 指令标题='"+Quote(this.dataGrid1[this.dataGrid1.CurrentRowIndex,1].ToString())+"'"+
								" and NOT   编号   IN   (SELECT   TOP  " + allAddCount +"   编号   FROM   Salary where 指令标题='"+Quote(this.dataGrid1[i,1].ToString())+"' order by 顺序号) order by 顺序号";
						}
										
						WriteTxt(strNameTemp,strsql);
					}
				
					MessageBox.Show("多文件导出成功！","提示");
				}
			}

		}

		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// OverwritePrompt is off, so this handler asks instead. Answering No cancels and keeps
			// the dialog open.
			FileInfo fi=new FileInfo(saveFileDialog1.FileName);
			if(fi.Exists)
			{
				DialogResult dlg=MessageBox.Show(saveFileDialog1.FileName+"已经存在。\n是否替换它？","提示",
					MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
				if(dlg==DialogResult.No)
					e.Cancel=true;
			}
		}
		private void WriteTxt(string fileName,string strSql) //导出TXT
		{				
			DataSet ds =AccessDbHelper.ExecuteDataSet(strSql);
            DataTable dt = ds.Tables[0];
			// Overwrites any existing file and writes in the system's default ANSI encoding.
			StreamWriter sw =new  StreamWriter(fileName,false,System.Text.Encoding.Default,512);
		
			// The header names four fields, matching the first four selected columns.
			sw.WriteLine("员工编号,姓名,卡号,实发工资");
			int r=dt.Rows.Count ;
			int c=dt.Columns.Count ;

			for(int i=0;i<r;i++)
			{
				string	strRow=dt.Rows[i][0].ToString();
				// Skips the last column, 顺序号. Example: a row 员工编号, 姓名, 卡号, 金额, 顺序号 is written as
				// its first four values joined by commas.
				for(int j=1;j<c-1;j++)
				{
					strRow=strRow+","+dt.Rows[i][j];
				}
				sw.WriteLine(strRow);
			}
			sw.Flush();
			sw.Close();


		}
		private void btDr_Click(object sender, System.EventArgs e)
		{
			// Opens Drgzzl modally with this form.
			Drgzzl frm=new Drgzzl(this);
			frm.ShowDialog();
		}

		private void dataGrid1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Copies the row under the mouse into the edit fields.
			fillData();
		}

		private void radioMonofile_CheckedChanged(object sender, System.EventArgs e)
		{
            // Single-file export uses the start and end numbers. The per-file count is disabled.
            this.numStart.Enabled = true;
            this.numEnd.Enabled = true ;
            this.numManyFile.Enabled = false;
		}

		private void radioManyFile_CheckedChanged(object sender, System.EventArgs e)
		{
            // Multi-file export uses only the per-file record count. The range inputs are
            // disabled.
            this.numStart.Enabled = false;
             this.numEnd.Enabled = false;
            this.numManyFile.Enabled = true;
		}

	
	}

}
