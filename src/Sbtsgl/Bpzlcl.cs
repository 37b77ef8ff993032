/*
 * Shows table Quotation in a read-only grid with the id column hidden. From here the user can
 * edit, import collection data or import a report file. Each child dialog receives this form;
 * SelectData is public so those dialogs can reload the list. The report import reads the chosen
 * file with TxtFile.Read, expecting 9 fields per line, and copies the fields by position into a
 * string table. It then opens Drbpsjmx with that table.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace netbank.Sbtsgl
{
	/// <summary>
	/// 报盘指令处理：报盘数据 Quotation 的列表。“编辑”打开 Bjbpsj 增加、修改、删除；“导入托收”打开 Dwjedr，
	/// 按结算账号导入报盘文件中银行托收的各行；“导入报盘”读入整个报盘文件，每行
	/// 报盘序号|结算月|单位编号|单位名称|单位开户行|单位开户户名|单位账号|收缴方式|应缴金额，交给 Drbpsjmx 保存。
	/// 第 0 列是 Quotation 的编号，Bjbpsj 靠它。
	/// </summary>
	public class Bpzlcl : System.Windows.Forms.Form
	{
		public System.Windows.Forms.DataGrid dataGrid1;
		public System.Data.DataSet ds;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox zdfgf;
		private System.Windows.Forms.TextBox drwj;
		private System.Windows.Forms.TextBox qsdrhh;
		private System.Windows.Forms.Button browse;
		private System.Windows.Forms.Button btDr;
		private System.Windows.Forms.Button btBj;
		private System.Windows.Forms.Button btTs;
		private System.Windows.Forms.Button btClose;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Bpzlcl()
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.zdfgf = new System.Windows.Forms.ComboBox();
			this.drwj = new System.Windows.Forms.TextBox();
			this.qsdrhh = new System.Windows.Forms.TextBox();
			this.browse = new System.Windows.Forms.Button();
			this.btDr = new System.Windows.Forms.Button();
			this.btBj = new System.Windows.Forms.Button();
			this.btTs = new System.Windows.Forms.Button();
			this.btClose = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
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
			this.dataGrid1.Location = new System.Drawing.Point(8, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(616, 264);
			this.dataGrid1.TabIndex = 0;
			this.dataGrid1.DoubleClick += new System.EventHandler(this.btBj_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btDr);
			this.groupBox1.Controls.Add(this.browse);
			this.groupBox1.Controls.Add(this.qsdrhh);
			this.groupBox1.Controls.Add(this.drwj);
			this.groupBox1.Controls.Add(this.zdfgf);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 280);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(616, 80);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "导入报盘文件";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "导入文件：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// drwj
			// 
			this.drwj.Location = new System.Drawing.Point(80, 20);
			this.drwj.Name = "drwj";
			this.drwj.Size = new System.Drawing.Size(440, 21);
			this.drwj.TabIndex = 1;
			this.drwj.Text = "";
			// 
			// browse
			// 
			this.browse.Location = new System.Drawing.Point(528, 19);
			this.browse.Name = "browse";
			this.browse.Size = new System.Drawing.Size(72, 23);
			this.browse.TabIndex = 2;
			this.browse.Text = "浏览";
			this.browse.Click += new System.EventHandler(this.browse_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "字段分隔符：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zdfgf
			// 
			this.zdfgf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zdfgf.Items.AddRange(new object[] {
														"|",
														",",
														"<Tab>"});
			this.zdfgf.Location = new System.Drawing.Point(88, 50);
			this.zdfgf.Name = "zdfgf";
			this.zdfgf.Size = new System.Drawing.Size(80, 20);
			this.zdfgf.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(192, 50);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "起始导入行号：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// qsdrhh
			// 
			this.qsdrhh.Location = new System.Drawing.Point(288, 50);
			this.qsdrhh.Name = "qsdrhh";
			this.qsdrhh.Size = new System.Drawing.Size(48, 21);
			this.qsdrhh.TabIndex = 6;
			this.qsdrhh.Text = "1";
			// 
			// btDr
			// 
			this.btDr.Location = new System.Drawing.Point(528, 49);
			this.btDr.Name = "btDr";
			this.btDr.Size = new System.Drawing.Size(72, 23);
			this.btDr.TabIndex = 7;
			this.btDr.Text = "导入报盘";
			this.btDr.Click += new System.EventHandler(this.btDr_Click);
			// 
			// btBj
			// 
			this.btBj.Location = new System.Drawing.Point(464, 368);
			this.btBj.Name = "btBj";
			this.btBj.Size = new System.Drawing.Size(72, 24);
			this.btBj.TabIndex = 2;
			this.btBj.Text = "编辑";
			this.btBj.Click += new System.EventHandler(this.btBj_Click);
			// 
			// btTs
			// 
			this.btTs.Location = new System.Drawing.Point(376, 368);
			this.btTs.Name = "btTs";
			this.btTs.Size = new System.Drawing.Size(72, 24);
			this.btTs.TabIndex = 4;
			this.btTs.Text = "导入托收";
			this.btTs.Click += new System.EventHandler(this.btTs_Click);
			// 
			// btClose
			// 
			this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btClose.Location = new System.Drawing.Point(552, 368);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(72, 24);
			this.btClose.TabIndex = 3;
			this.btClose.Text = "关闭";
			// 
			// Bpzlcl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btClose;
			this.ClientSize = new System.Drawing.Size(632, 401);
			this.Controls.Add(this.btClose);
			this.Controls.Add(this.btTs);
			this.Controls.Add(this.btBj);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Bpzlcl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "报盘指令处理";
			this.Load += new System.EventHandler(this.Bpzlcl_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Bpzlcl_Load(object sender, System.EventArgs e)
		{
			// The list is a DropDownList, so nothing is selected until this line picks the first
			// separator, "|".
			zdfgf.SelectedIndex = 0;
			SelectData();
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = ds.Tables[0].TableName;
			ts.AllowSorting = false;
			dataGrid1.TableStyles.Add(ts);
			ts.GridColumnStyles[0].Width = 0;
			for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
			{
				((DataGridTextBoxColumn)ts.GridColumnStyles[i]).NullText = "";
			}
		}

		public void SelectData()
		{
			// With no ORDER BY clause, the row order is whatever the database returns.
			ds = AccessDbHelper.ExecuteDataSet("select 编号,报盘序号,结算月,单位编号,单位名称,单位开户行,单位开户户名,单位账号,收缴方式,应缴金额 from Quotation");
			dataGrid1.DataSource = ds.Tables[0];
		}

		private void btBj_Click(object sender, System.EventArgs e)
		{
			new Bjbpsj(this).ShowDialog();
		}

		private void btTs_Click(object sender, System.EventArgs e)
		{
			new Dwjedr(this).ShowDialog();
		}

		private void browse_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter = "文本文件(*.txt)|*.txt";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				drwj.Text = openFileDialog1.FileName;
			}
		}

		private void btDr_Click(object sender, System.EventArgs e)
		{
			// The number 9 is the field count each line is expected to have. The start line
			// defaults to 1 here. A null result means no import takes place.
			ArrayList rows = TxtFile.Read(drwj, zdfgf, qsdrhh, 9);
			if (rows == null)
				return;
			DataTable dt = new DataTable("Quotation");
			foreach (string name in new string[] { "报盘序号", "结算月", "单位编号", "单位名称", "单位开户行", "单位开户户名", "单位账号", "收缴方式", "应缴金额" })
			{
				dt.Columns.Add(name, typeof(string));
			}
			foreach (string[] zd in rows)
			{
				DataRow dr = dt.NewRow();
				// Field i goes to column i, so field 8 fills 应缴金额. Each parsed row must therefore
				// have at least dt.Columns.Count fields.
				for (int i = 0; i < dt.Columns.Count; i++)
				{
					dr[i] = zd[i].Trim();
				}
				dt.Rows.Add(dr);
			}
			// This form stays open while Drbpsjmx runs modally, and the list is not reloaded here
			// after that dialog returns.
			new Drbpsjmx(dt, this).ShowDialog();
		}
	}
}
