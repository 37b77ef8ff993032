/*
 * Batch-payment management dialog: it loads the summary table zfzlhz into a grid, renumbers the
 * rows and shows the total amount and record count. Its buttons open the Scplzf, Plzfmx, Xgzfbt
 * and Drplzf dialogs, passing this form to each, and can delete the selected title's rows from
 * Payment and Payments. Export reads the selected title's rows from payment, either as one row
 * range into a single text file or split into numbered files of a set size. The shared ds must be
 * filled by SelectData before tableStyle, ShowTotal or any button handler reads ds.Tables[0].
 */
using System.IO;
using System.Drawing;
using System;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;

namespace netbank
{

	public class Plzfgl : System.Windows.Forms.Form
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
		/// Summary rows shown in dataGrid1. SelectData replaces it on each call, and every count,
		/// total and export check reads ds.Tables[0].
		/// </summary>
		public System.Data.DataSet ds;


		private System.ComponentModel.Container components=null;
        public int flag = 0;


        public Plzfgl()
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
		
		/// <summary>
		/// Lays out the grid, then the totals group, the export settings group and the button row.
		/// OverwritePrompt is off because saveFileDialog1_FileOk asks before replacing a file. The
		/// many-file radio starts checked, with the start and end boxes disabled to match.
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
            this.label4 = new System.Windows.Forms.Label();
            this.numManyFile = new System.Windows.Forms.NumericUpDown();
            this.radioManyFile = new System.Windows.Forms.RadioButton();
            this.radioMonofile = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.lbInputSetup = new System.Windows.Forms.Label();
            this.lbStart = new System.Windows.Forms.Label();
            this.numStart = new System.Windows.Forms.NumericUpDown();
            this.lbEnd = new System.Windows.Forms.Label();
            this.numEnd = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numManyFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEnd)).BeginInit();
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
            this.btXg.Size = new System.Drawing.Size(128, 24);
            this.btXg.TabIndex = 10;
            this.btXg.Text = "修改标题和付款账号";
            this.btXg.Click += new System.EventHandler(this.btXg_Click);
            // 
            // btDel
            // 
            this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btDel.Location = new System.Drawing.Point(288, 14);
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
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(312, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 16);
            this.label4.TabIndex = 18;
            this.label4.Text = "文件记录数:";
            // 
            // numManyFile
            // 
            this.numManyFile.Location = new System.Drawing.Point(384, 48);
            this.numManyFile.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numManyFile.Name = "numManyFile";
            this.numManyFile.Size = new System.Drawing.Size(64, 21);
            this.numManyFile.TabIndex = 17;
            this.numManyFile.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // radioManyFile
            // 
            this.radioManyFile.Checked = true;
            this.radioManyFile.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioManyFile.Location = new System.Drawing.Point(112, 40);
            this.radioManyFile.Name = "radioManyFile";
            this.radioManyFile.Size = new System.Drawing.Size(88, 32);
            this.radioManyFile.TabIndex = 16;
            this.radioManyFile.TabStop = true;
            this.radioManyFile.Text = "多文件导出";
            this.radioManyFile.CheckedChanged += new System.EventHandler(this.radioManyFile_CheckedChanged);
            // 
            // radioMonofile
            // 
            this.radioMonofile.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioMonofile.Location = new System.Drawing.Point(112, 8);
            this.radioMonofile.Name = "radioMonofile";
            this.radioMonofile.Size = new System.Drawing.Size(88, 32);
            this.radioMonofile.TabIndex = 15;
            this.radioMonofile.Text = "单文件导出";
            this.radioMonofile.CheckedChanged += new System.EventHandler(this.radioMonofile_CheckedChanged);
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(200, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(104, 16);
            this.label3.TabIndex = 14;
            this.label3.Text = "单个文件记录数：";
            // 
            // lbInputSetup
            // 
            this.lbInputSetup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbInputSetup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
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
            this.numStart.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numStart.Name = "numStart";
            this.numStart.Size = new System.Drawing.Size(64, 21);
            this.numStart.TabIndex = 5;
            this.numStart.Value = new decimal(new int[] {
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
            this.numEnd.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numEnd.Name = "numEnd";
            this.numEnd.Size = new System.Drawing.Size(64, 21);
            this.numEnd.TabIndex = 7;
            this.numEnd.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // Plzfgl
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(626, 535);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dataGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Plzfgl";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量支付管理";
            this.Load += new System.EventHandler(this.Plzfgl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numManyFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numEnd)).EndInit();
            this.ResumeLayout(false);

        }
		
		private void Plzfgl_Load(object sender, System.EventArgs e)
		{
            // The data must be loaded before tableStyle, which maps the style to ds.Tables[0] and
            // indexes its columns.
            this.SelectData();
            this.tableStyle();
            this.ShowTotal();
		}


        /// <summary>
        /// Replaces ds with a fresh query ordered by 编号 and rebinds the grid, so AutoId runs once
        /// on each newly loaded table.
        /// </summary>
        public void SelectData()
        {
            string sql = "select * from zfzlhz order by 编号";
            ds = AccessDbHelper.ExecuteDataSet(sql);
            dataGrid1.DataSource = ds.Tables[0];
            AutoId();
        }

        /// <summary>
        /// Appends an int "ID" column, copies each row's first-column value into it, then
        /// overwrites the first column with the 1-based row position. Rows whose first column holds
        /// 7, 9 and 12 end up showing 1, 2, 3 in front, with 7, 9 and 12 kept in the last column.
        /// </summary>
        private void AutoId()
        {
            DataColumn id = new DataColumn("ID", typeof(int));
            ds.Tables[0].Columns.Add(id);
            int rowCount = ds.Tables[0].Rows.Count;
            int columnCount = ds.Tables[0].Columns.Count;
            
            for (int i = 0; i < rowCount; i++)
            {
                ds.Tables[0].Rows[i][columnCount - 1] = ds.Tables[0].Rows[i][0];
                ds.Tables[0].Rows[i][0] = i + 1;
            }
        }

        /// <summary>
        /// Maps a style to the loaded table by name and sizes its columns. It needs at least five
        /// columns plus the appended ID column, and sorting is turned off.
        /// </summary>
        private void tableStyle()
        {
            DataGridTableStyle ts1 = new DataGridTableStyle();
            ts1.MappingName = ds.Tables[0].TableName;
            ts1.AllowSorting = false;

            dataGrid1.TableStyles.Add(ts1);
            GridColumnStylesCollection columnStyle = dataGrid1.TableStyles[0].GridColumnStyles;
            columnStyle[0].Width = 50;
            columnStyle[1].Width = 120;
            columnStyle[2].Width = 150;
            columnStyle[3].Width = 115;
            columnStyle[4].Width = 100;
            // Width 0 hides the trailing ID column, which holds each row's original first-column
            // value.
            columnStyle[ds.Tables[0].Columns.Count - 1].Width = 0;
            for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
            {
                DataGridTextBoxColumn column =
                (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i];
                // Shows empty cells instead of the grid's default null text.
                column.NullText = "";
            }
            DataGridTextBoxColumn TextCol =
                (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[3];
            // Column 3 is the amount that GetTotalMoney sums, so it is shown in currency format.
            TextCol.Format = "c";
        }

		private void btCk_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count==0)
			{
				MessageBox.Show("无记录可查看！","提示");
				return;
			}
            flag = 0;
			ShowForm();
		}

        /// <summary>
        /// Passes the title in column 1 of the current row, together with this form, to the detail
        /// dialog.
        /// </summary>
        public void ShowForm()
        {
            int index = dataGrid1.CurrentRowIndex;
            string reftitle = dataGrid1[index, 1].ToString();
            Plzfmx f = new Plzfmx(reftitle, this);
            f.ShowDialog();
        }

		private void btSc_Click(object sender, System.EventArgs e)
		{
			Scplzf f=new Scplzf(this);
			f.ShowDialog();
		}

        private void btXg_Click(object sender, System.EventArgs e)
        {
            if (ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("F！", "提示");
                return;
            }
            Xgzfbt f = new Xgzfbt(this);
            f.ShowDialog();
        }

		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(ds.Tables[0].Rows.Count==0)
			{
				MessageBox.Show("无记录可删除！","提示");
				return;
			}

			// The title in column 1 of the current row is the key for both deletes, which remove
			// its rows from Payment and then from Payments.
			DialogResult result = MessageBox.Show("是否确定要删除该条记录，及其明细！", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (result == DialogResult.Yes)
			{
				int index = dataGrid1.CurrentRowIndex;
				string strsql1 = "delete from Payment where 指令标题='" + SqlText(dataGrid1[index, 1].ToString()) + "'";
				string strsql2 = "delete from Payments where 指令标题='" + SqlText(dataGrid1[index, 1].ToString()) + "'";
				AccessDbHelper.ExecuteNonQuery(strsql1);
				AccessDbHelper.ExecuteNonQuery(strsql2);
				// Reloads the data and recounts so the grid and totals reflect the deleted title.
				SelectData();
				ShowTotal();
				// Moves the selection to the row above the deleted one. When row 0 was deleted,
				// the grid's own current row is left as it is.
				if (index > 0)
				{
					dataGrid1.CurrentRowIndex = index - 1;
				}
			}
		}

		/// <summary>
		/// Both modes use the title in column 1 and the paying account in column 2 of the current
		/// grid row.
		/// </summary>
		private void btDc_Click(object sender, System.EventArgs e)
		{
			int index = dataGrid1.CurrentRowIndex;		
			if(radioMonofile.Checked)
			{
				// Row count is inclusive: start 5 and end 20 give 16 rows with 4 skipped. A start
				// of 0 counts end rows and gives SkipNum -1.
				decimal LineCount = numEnd.Value-numStart.Value+1;
				if(numStart.Value == 0)
				{
					LineCount = numEnd.Value-numStart.Value;
				}
				decimal SkipNum = numStart.Value-1;
				if(ds.Tables[0].Rows.Count==0)
				{
					MessageBox.Show("无记录可导出！","提示");
					return;
				}
				if(LineCount <=0)
				{
					MessageBox.Show("开始序号不可大于结束序号！","提示");
					return;
				}
				saveFileDialog1.Filter = "文本文件(*.txt)|*.txt";
				saveFileDialog1.AddExtension=true;
				saveFileDialog1.FileName = dataGrid1[index,1].ToString();
				if(saveFileDialog1.ShowDialog()==DialogResult.OK)
				{
					string filename = saveFileDialog1.FileName;
					// Skips the first SkipNum rows of this title by 顺序号, then takes the next
					// LineCount rows.
					string strsql = "select TOP "+LineCount+" 兴业账号,收款账号,收款单位,收款银行,汇入地点,金额,用途,备注,大额实时,电子信箱,顺序号 from payment where 指令标题='"+SqlText(dataGrid1[index,1].ToString())+"' and NOT   编号   IN   (SELECT   TOP  "+SkipNum+"   编号   FROM   payment where 指令标题='"+SqlText(dataGrid1[index,1].ToString())+"' order by 顺序号) order by 顺序号";
					// With a start of 0 or 1 there is nothing to skip, so the plain TOP query is
					// used instead of the NOT IN form.
					if (SkipNum <= 0) 
					{
						strsql = "select TOP "+LineCount+" 兴业账号,收款账号,收款单位,收款银行,汇入地点,金额,用途,备注,大额实时,电子信箱,顺序号 from payment where 指令标题='"+SqlText(dataGrid1[index,1].ToString())+"' order by 顺序号";
					}
					string FkAccount = dataGrid1[index,2].ToString();
					WriteTxt(filename,strsql,FkAccount);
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
				// This query only checks that the title has payment rows; the per-file queries
				// fetch the rows that are written.
				string sqlsave="select * from payment where 指令标题='"+SqlText(dataGrid1[index,1].ToString())+"'";
				DataSet ds1=AccessDbHelper.ExecuteDataSet(sqlsave);
				DataTable dt=ds1.Tables[0];
				if(dt.Rows.Count<=0)
				{
					MessageBox.Show("无记录可导出！" , "提示");
					return;
				}
				if(numManyFile.Value <=0)
				{
					MessageBox.Show("系统无法完成导出！\n原因：单个文件记录数小于0\n系统无法理解你要干什么！请输入大于0的数据","提示");
					return;
				}
				// Rounds the file count up: 250 rows at 100 per file give 2, then 2.5 > 2 raises
				// it to 3.
				int fileCount = dt.Rows.Count/(int)numManyFile.Value;
				float exactCount =dt.Rows.Count/(float)numManyFile.Value;
				if(exactCount>fileCount)
				{
					fileCount++;
				}
				saveFileDialog1.Filter = "文本文件(*.txt)|*.txt";
				// The chosen name is used as a base, so no extension is added here; each file gets
				// its number and ".txt" in the loop.
				saveFileDialog1.AddExtension=false;
				saveFileDialog1.FileName = dataGrid1[index,1].ToString();
				if(saveFileDialog1.ShowDialog()==DialogResult.OK)
				{
					string filename =saveFileDialog1.FileName;
					for(int i=1;i<fileCount+1;i++)
					{
						// With base "pay", the files are pay1.txt, pay2.txt and so on. FileOk has
						// already checked only the base name chosen in the dialog.
						saveFileDialog1.FileName = filename+i+".txt";
						string filename1 = saveFileDialog1.FileName;
						// File i skips the first (i-1) batches: with 100 per file, file 3 skips
						// 200 rows.
						decimal _skipnum = numManyFile.Value*(i-1);
						string strsql ;
						if(i==1)
						{
							strsql = "select TOP "+numManyFile.Value+" 兴业账号,收款账号,收款单位,收款银行,汇入地点,金额,用途,备注,大额实时,电子信箱,顺序号 from payment where 指令标题='"+SqlText(dataGrid1[index,1].ToString())+"' order by 顺序号";
						}
						else
						{
							strsql = "select TOP "+numManyFile.Value+" 兴业账号,收款账号,收款单位,收款银行,汇入地点,金额,用途,备注,大额实时,电子信箱,顺序号 from payment where 指令标题='"+SqlText(dataGrid1[index,1].ToString())+"' and NOT   编号   IN   (SELECT   TOP  "+_skipnum+"   编号   FROM   payment where 指令标题='"+SqlText(dataGrid1[index,1].ToString())+"' order by 顺序号) order by 顺序号";
						}
						string FkAccount = dataGrid1[index,2].ToString();
						WriteTxt(filename1,strsql,FkAccount);
					}
					MessageBox.Show("多文件导出成功！","提示");
				}
			}
		}

		/// <summary>
		/// Doubles single quotes so a title can sit inside a quoted SQL string literal.
		/// </summary>
		private static string SqlText(string text)
		{
			return text.Replace("'", "''");
		}

		/// <summary>
		/// Runs when the user confirms a name. If the file exists and the user answers No, the
		/// dialog stays open for another choice.
		/// </summary>
		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			FileInfo fi=new FileInfo(saveFileDialog1.FileName);
			if (fi.Exists) 
			{
				DialogResult result = MessageBox.Show(
					saveFileDialog1.FileName + "已经存在。\n是否替换它？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
				if (result == DialogResult.No)
				{
					e.Cancel=true;
					return;
				}
			}
		}


		/// <summary>
		/// Runs the query and writes the result, replacing any existing file, in the system default
		/// encoding. The writer is closed even if a conversion throws partway through.
		/// </summary>
		private void WriteTxt(string fileName,string strSql,string strFkzh)
		{
			DataSet ds=AccessDbHelper.ExecuteDataSet(strSql);
			DataTable dt=ds.Tables[0];
			//创建一个StreamWriter的实例
			StreamWriter sw = new StreamWriter(fileName,false,System.Text.Encoding.Default,512); 	//创建一个与指定的文件相关联的StreamWriter类的实例
			try
			{
				double  totalmoney = 0;
				for(int i=0;i<dt.Rows.Count;i++)
				{
					totalmoney = totalmoney+Convert.ToDouble(dt.Rows[i]["金额"]);
				}
				// Header line is row count and summed 金额, e.g. two rows of 10 and 20.5 give
				// "2|30.5".
				sw.WriteLine(dt.Rows.Count+"|"+totalmoney);
				int rownum =dt.Rows.Count;
				int colmnnum =dt.Columns.Count;
				for(int j=0;j<rownum;j++)
				{
					string str=strFkzh;
					// Each line starts with the paying account, followed by every selected column
					// except the last one, 顺序号, which only orders the rows.
					for(int i=0;i<colmnnum-1;i++)
					{
						str=str+"|"+dt.Rows[j][i];
					}
					sw.WriteLine(str);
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
			Drplzf f=new Drplzf(this);
			f.ShowDialog();
		}

		/// <summary>
		/// 返回总金额
		/// </summary>
		/// <returns></returns>
		private decimal GetTotalMoney()
		{
			decimal sum = 0;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Rows with an empty amount are skipped so decimal.Parse does not throw.
				if(ds.Tables[0].Rows[i][3].ToString().Length !=0)
				{
					sum = sum + decimal.Parse(ds.Tables[0].Rows[i][3].ToString());
				}
			}
			return sum;
		}
		/// <summary>
		/// 返回总记录数
		/// </summary>
		/// <returns></returns>
		private int GetTotalNumber()
		{
			int sum = 0;
			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				sum = sum + int.Parse(ds.Tables[0].Rows[i][4].ToString());
			}
			return sum;
		}

		/// <summary>
		/// Refreshes the two read-only total boxes from the current ds. Callers reload data first,
		/// as Plzfgl_Load and btDel_Click do.
		/// </summary>
		public void ShowTotal()
		{
			zjetj.Text = GetTotalMoney().ToString();
			zbstj.Text = GetTotalNumber().ToString();
		}

		/// <summary>
		/// Single-file export uses the start and end range, so the per-file count is disabled.
		/// </summary>
		private void radioMonofile_CheckedChanged(object sender, System.EventArgs e)
		{
			numStart.Enabled = true;
			numEnd.Enabled = true;
			numManyFile.Enabled = false;
		}

		/// <summary>
		/// Multi-file export uses only the per-file count, so the range boxes are disabled.
		/// </summary>
		private void radioManyFile_CheckedChanged(object sender, System.EventArgs e)
		{
			numStart.Enabled = false;
			numEnd.Enabled = false;
			numManyFile.Enabled = true;
		}

       
	}
}
