/*
 * Edits the payment rows stored under one instruction title in the Payment table of an Access
 * database reached through OleDb. SelectData loads the rows into dataGrid1, renumbers them and
 * refreshes the parent Plzfgl grid and totals. fill copies the grid's current row into the detail
 * boxes, and EditModel switches between a read-only browse state and an edit state. The flag field
 * records whether the pending edit is an add (0), update (1) or insert (2). btOk_Click validates
 * the boxes, writes the row through DbHelper and re-queries, then offers to save a new account to
 * Company and records a new purpose in Use. Code that reads the hidden last two grid columns
 * depends on AutoId having run after each query.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;

namespace netbank
{
	public class Plzfmx : System.Windows.Forms.Form
	{
		public DataGrid dataGrid1;
		private System.Windows.Forms.ComboBox comboYt;		//comboYt文本框
		private System.Windows.Forms.Label label6;			//用途标签
		public System.Windows.Forms.TextBox txtHrdd;			//汇入地点文本框
		private System.Windows.Forms.Label labHrdd;			//汇入地点标签
		private System.Windows.Forms.RadioButton radioButton1;	//同城转账单选按钮
		private System.Windows.Forms.RadioButton radioButton2;	//异地汇款单选按钮
		public System.Windows.Forms.TextBox txtSkyh;			//收款银行文本框
		private System.Windows.Forms.CheckBox checkBox2;			//大额实时复选框
		private System.Windows.Forms.Label label3;			//收款银行标签
		private System.Windows.Forms.Button btDel;			//删除按钮
		private System.Windows.Forms.Button btUpdate;			//修改按钮
		private System.Windows.Forms.Button btAdd;			//增加按钮
		private System.Windows.Forms.TextBox txtBz;			//备注文本框
		private System.Windows.Forms.TextBox txtJe;			//金额文本框
		public System.Windows.Forms.TextBox txtSkdw;			//收款单位文本框
		public System.Windows.Forms.TextBox txtSkzh;			//收款账户文本框
		public System.Windows.Forms.CheckBox checkBox1;			//兴业账号复选框
		private System.Windows.Forms.Button btXz;				//选择按钮
		private System.Windows.Forms.Label label7;			//备注标签
		private System.Windows.Forms.Label label5;			//金额标签
		private System.Windows.Forms.Label label2;			//收款单位标签
		private System.Windows.Forms.Label label1;			//账户标签
		private System.Windows.Forms.Button btCancel;			//取消按钮
		private System.Windows.Forms.Button btOk;				//确定按钮
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label4;			//转账类型标签
		/// <summary>
		/// Result of the latest SelectData query; dt refers to its single table, and both are
		/// replaced on every re-query.
		/// </summary>
		public DataSet ds;
		public DataTable dt;
		/// <summary>
		/// Instruction title that filters every Payment query, insert and renumbering in this form;
		/// it is also used as the window caption when the parent's flag is 0.
		/// </summary>
		public string strZlbt;
		/// <summary>
		/// Parent form: its flag picks the startup mode in Plzfmx_Load, and its grid and totals are
		/// refreshed after each SelectData.
		/// </summary>
		private Plzfgl opener;
		private System.Windows.Forms.Button btFirst;
		private System.Windows.Forms.Button btNext;
		private System.Windows.Forms.Button btLast;
		private System.Windows.Forms.Button btPrv;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtZdbh;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label labZt;
		private System.Windows.Forms.Button btCr;
		public System.Windows.Forms.TextBox txtDzxx;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		public System.Windows.Forms.TextBox txtYhhh;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Kind of pending edit: 0 add, 1 update, 2 insert. getSxh, btOk_Click and
		/// dataGrid1_MouseUp branch on it, and it only matters while btOk is enabled.
		/// </summary>
		private int flag=0;

		public Plzfmx(string zlbt,Plzfgl opener)
		{
			strZlbt=zlbt;
			this.opener=opener;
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
			this.btXz = new System.Windows.Forms.Button();
			this.btFirst = new System.Windows.Forms.Button();
			this.btNext = new System.Windows.Forms.Button();
			this.btLast = new System.Windows.Forms.Button();
			this.btPrv = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.btAdd = new System.Windows.Forms.Button();
			this.btUpdate = new System.Windows.Forms.Button();
			this.btDel = new System.Windows.Forms.Button();
			this.comboYt = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.txtYhhh = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.txtHrdd = new System.Windows.Forms.TextBox();
			this.labHrdd = new System.Windows.Forms.Label();
			this.txtSkyh = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtBz = new System.Windows.Forms.TextBox();
			this.txtJe = new System.Windows.Forms.TextBox();
			this.txtSkdw = new System.Windows.Forms.TextBox();
			this.txtSkzh = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.txtZdbh = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtDzxx = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.labZt = new System.Windows.Forms.Label();
			this.btCr = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.AllowSorting = false;
			this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
			this.dataGrid1.CaptionBackColor = System.Drawing.SystemColors.Desktop;
			this.dataGrid1.CaptionFont = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(16, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(648, 232);
			this.dataGrid1.TabIndex = 1;
			this.dataGrid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseUp);
			// 
			// btXz
			// 
			this.btXz.Location = new System.Drawing.Point(238, 58);
			this.btXz.Name = "btXz";
			this.btXz.Size = new System.Drawing.Size(16, 17);
			this.btXz.TabIndex = 34;
			this.btXz.Text = "▼";
			this.btXz.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btXz.Click += new System.EventHandler(this.btXz_Click);
			// 
			// btFirst
			// 
			this.btFirst.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btFirst.Location = new System.Drawing.Point(584, 256);
			this.btFirst.Name = "btFirst";
			this.btFirst.Size = new System.Drawing.Size(80, 23);
			this.btFirst.TabIndex = 44;
			this.btFirst.Text = "第一条";
			this.btFirst.Click += new System.EventHandler(this.btFirst_Click);
			// 
			// btNext
			// 
			this.btNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btNext.Location = new System.Drawing.Point(584, 304);
			this.btNext.Name = "btNext";
			this.btNext.Size = new System.Drawing.Size(80, 23);
			this.btNext.TabIndex = 46;
			this.btNext.Text = "下一条";
			this.btNext.Click += new System.EventHandler(this.btNext_Click);
			// 
			// btLast
			// 
			this.btLast.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btLast.Location = new System.Drawing.Point(584, 328);
			this.btLast.Name = "btLast";
			this.btLast.Size = new System.Drawing.Size(80, 23);
			this.btLast.TabIndex = 47;
			this.btLast.Text = "最后一条";
			this.btLast.Click += new System.EventHandler(this.btLast_Click);
			// 
			// btPrv
			// 
			this.btPrv.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btPrv.Location = new System.Drawing.Point(584, 280);
			this.btPrv.Name = "btPrv";
			this.btPrv.Size = new System.Drawing.Size(80, 23);
			this.btPrv.TabIndex = 45;
			this.btPrv.Text = "上一条";
			this.btPrv.Click += new System.EventHandler(this.btPrv_Click);
			// 
			// btOk
			// 
			this.btOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btOk.Location = new System.Drawing.Point(448, 24);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(80, 23);
			this.btOk.TabIndex = 0;
			this.btOk.Text = "确定";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCancel.Location = new System.Drawing.Point(448, 56);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(80, 23);
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "取消";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btAdd
			// 
			this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btAdd.Location = new System.Drawing.Point(584, 408);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(80, 23);
			this.btAdd.TabIndex = 20;
			this.btAdd.Text = "增加";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btUpdate
			// 
			this.btUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btUpdate.Location = new System.Drawing.Point(584, 456);
			this.btUpdate.Name = "btUpdate";
			this.btUpdate.Size = new System.Drawing.Size(80, 23);
			this.btUpdate.TabIndex = 21;
			this.btUpdate.Text = "修改";
			this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
			// 
			// btDel
			// 
			this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDel.Location = new System.Drawing.Point(584, 480);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(80, 23);
			this.btDel.TabIndex = 22;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// comboYt
			// 
			this.comboYt.Location = new System.Drawing.Point(264, 24);
			this.comboYt.MaxLength = 30;
			this.comboYt.Name = "comboYt";
			this.comboYt.Size = new System.Drawing.Size(160, 20);
			this.comboYt.TabIndex = 43;
			this.comboYt.Leave += new System.EventHandler(this.comboYt_Leave);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(224, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 23);
			this.label6.TabIndex = 32;
			this.label6.Text = "用途：";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.txtYhhh);
			this.panel1.Controls.Add(this.label10);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.radioButton2);
			this.panel1.Controls.Add(this.radioButton1);
			this.panel1.Controls.Add(this.checkBox2);
			this.panel1.Controls.Add(this.txtHrdd);
			this.panel1.Controls.Add(this.labHrdd);
			this.panel1.Controls.Add(this.txtSkyh);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Location = new System.Drawing.Point(280, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(264, 136);
			this.panel1.TabIndex = 42;
			// 
			// txtYhhh
			// 
			this.txtYhhh.Location = new System.Drawing.Point(80, 72);
			this.txtYhhh.MaxLength = 12;
			this.txtYhhh.Name = "txtYhhh";
			this.txtYhhh.Size = new System.Drawing.Size(168, 21);
			this.txtYhhh.TabIndex = 18;
			this.txtYhhh.Text = "";
			this.txtYhhh.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtYhhh_KeyPress);
			this.txtYhhh.Leave += new System.EventHandler(this.txtYhhh_Leave);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 72);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 23);
			this.label10.TabIndex = 17;
			this.label10.Text = "银行行号：";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 16;
			this.label4.Text = "转账类型：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(176, 8);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(72, 24);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "异地汇款";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(80, 8);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(72, 24);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "同城转账";
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// checkBox2
			// 
			this.checkBox2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBox2.Location = new System.Drawing.Point(8, 104);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(88, 24);
			this.checkBox2.TabIndex = 15;
			this.checkBox2.Text = "大额实时： ";
			// 
			// txtHrdd
			// 
			this.txtHrdd.Location = new System.Drawing.Point(80, 104);
			this.txtHrdd.MaxLength = 30;
			this.txtHrdd.Name = "txtHrdd";
			this.txtHrdd.Size = new System.Drawing.Size(168, 21);
			this.txtHrdd.TabIndex = 14;
			this.txtHrdd.Text = "";
			this.txtHrdd.Visible = false;
			this.txtHrdd.DoubleClick += new System.EventHandler(this.txtHrdd_DoubleClick);
			// 
			// labHrdd
			// 
			this.labHrdd.Location = new System.Drawing.Point(8, 104);
			this.labHrdd.Name = "labHrdd";
			this.labHrdd.Size = new System.Drawing.Size(72, 23);
			this.labHrdd.TabIndex = 3;
			this.labHrdd.Text = "汇入地点：";
			this.labHrdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labHrdd.Visible = false;
			// 
			// txtSkyh
			// 
			this.txtSkyh.Location = new System.Drawing.Point(80, 40);
			this.txtSkyh.MaxLength = 50;
			this.txtSkyh.Name = "txtSkyh";
			this.txtSkyh.Size = new System.Drawing.Size(168, 21);
			this.txtSkyh.TabIndex = 13;
			this.txtSkyh.Text = "";
			this.txtSkyh.DoubleClick += new System.EventHandler(this.txtSkyh_DoubleClick);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "收款银行：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtBz
			// 
			this.txtBz.Location = new System.Drawing.Point(72, 56);
			this.txtBz.MaxLength = 50;
			this.txtBz.Name = "txtBz";
			this.txtBz.Size = new System.Drawing.Size(352, 21);
			this.txtBz.TabIndex = 39;
			this.txtBz.Text = "";
			this.txtBz.DoubleClick += new System.EventHandler(this.txtBz_DoubleClick);
			this.txtBz.Leave += new System.EventHandler(this.txtBz_Leave);
			// 
			// txtJe
			// 
			this.txtJe.Location = new System.Drawing.Point(72, 24);
			this.txtJe.MaxLength = 15;
			this.txtJe.Name = "txtJe";
			this.txtJe.Size = new System.Drawing.Size(144, 21);
			this.txtJe.TabIndex = 40;
			this.txtJe.Text = "";
			this.txtJe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtJe_KeyPress);
			this.txtJe.DoubleClick += new System.EventHandler(this.txtJe_DoubleClick);
			this.txtJe.Leave += new System.EventHandler(this.txtJe_Leave);
			this.txtJe.Enter += new System.EventHandler(this.txtJe_Enter);
			// 
			// txtSkdw
			// 
			this.txtSkdw.Location = new System.Drawing.Point(88, 88);
			this.txtSkdw.MaxLength = 50;
			this.txtSkdw.Name = "txtSkdw";
			this.txtSkdw.Size = new System.Drawing.Size(168, 21);
			this.txtSkdw.TabIndex = 37;
			this.txtSkdw.Text = "";
			this.txtSkdw.DoubleClick += new System.EventHandler(this.txtSkdw_DoubleClick);
			// 
			// txtSkzh
			// 
			this.txtSkzh.Location = new System.Drawing.Point(88, 56);
			this.txtSkzh.MaxLength = 30;
			this.txtSkzh.Name = "txtSkzh";
			this.txtSkzh.Size = new System.Drawing.Size(168, 21);
			this.txtSkzh.TabIndex = 35;
			this.txtSkzh.Text = "";
			this.txtSkzh.DoubleClick += new System.EventHandler(this.txtSkzh_DoubleClick);
			this.txtSkzh.Leave += new System.EventHandler(this.txtSkzh_Leave);
			// 
			// checkBox1
			// 
			this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBox1.Location = new System.Drawing.Point(168, 24);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(88, 24);
			this.checkBox1.TabIndex = 36;
			this.checkBox1.Text = "兴业账户：";
			this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 56);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 24);
			this.label7.TabIndex = 33;
			this.label7.Text = "备 注：";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 23);
			this.label5.TabIndex = 31;
			this.label5.Text = "金 额：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 30;
			this.label2.Text = "收款单位：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 23);
			this.label1.TabIndex = 29;
			this.label1.Text = "收款账号：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 23);
			this.label8.TabIndex = 48;
			this.label8.Text = "自定编号：";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtZdbh
			// 
			this.txtZdbh.Location = new System.Drawing.Point(88, 24);
			this.txtZdbh.MaxLength = 50;
			this.txtZdbh.Name = "txtZdbh";
			this.txtZdbh.Size = new System.Drawing.Size(72, 21);
			this.txtZdbh.TabIndex = 0;
			this.txtZdbh.Text = "";
			this.txtZdbh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtZdbh_KeyDown);
			this.txtZdbh.TextChanged += new System.EventHandler(this.txtZdbh_TextChanged);
			this.txtZdbh.DoubleClick += new System.EventHandler(this.txtZdbh_DoubleClick);
			this.txtZdbh.Leave += new System.EventHandler(this.txtZdbh_Leave);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtDzxx);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.btXz);
			this.groupBox1.Controls.Add(this.txtSkdw);
			this.groupBox1.Controls.Add(this.txtZdbh);
			this.groupBox1.Controls.Add(this.txtSkzh);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Location = new System.Drawing.Point(16, 248);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(552, 160);
			this.groupBox1.TabIndex = 50;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "收款人";
			// 
			// txtDzxx
			// 
			this.txtDzxx.Location = new System.Drawing.Point(88, 120);
			this.txtDzxx.MaxLength = 50;
			this.txtDzxx.Name = "txtDzxx";
			this.txtDzxx.Size = new System.Drawing.Size(168, 21);
			this.txtDzxx.TabIndex = 50;
			this.txtDzxx.Text = "";
			this.txtDzxx.DoubleClick += new System.EventHandler(this.txtDzxx_DoubleClick);
			this.txtDzxx.Leave += new System.EventHandler(this.txtDzxx_Leave);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 120);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 23);
			this.label9.TabIndex = 49;
			this.label9.Text = "电子信箱：";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtBz);
			this.groupBox2.Controls.Add(this.txtJe);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.comboYt);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.btCancel);
			this.groupBox2.Controls.Add(this.btOk);
			this.groupBox2.Location = new System.Drawing.Point(16, 416);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(552, 88);
			this.groupBox2.TabIndex = 51;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "款项及用途";
			// 
			// labZt
			// 
			this.labZt.BackColor = System.Drawing.SystemColors.Control;
			this.labZt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labZt.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.labZt.ForeColor = System.Drawing.Color.Maroon;
			this.labZt.Location = new System.Drawing.Point(584, 368);
			this.labZt.Name = "labZt";
			this.labZt.Size = new System.Drawing.Size(80, 23);
			this.labZt.TabIndex = 56;
			this.labZt.Text = "状态：查看";
			this.labZt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btCr
			// 
			this.btCr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCr.Location = new System.Drawing.Point(584, 432);
			this.btCr.Name = "btCr";
			this.btCr.Size = new System.Drawing.Size(80, 23);
			this.btCr.TabIndex = 57;
			this.btCr.Text = "插入";
			this.btCr.Click += new System.EventHandler(this.btCr_Click);
			// 
			// Plzfmx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(682, 512);
			this.Controls.Add(this.btCr);
			this.Controls.Add(this.labZt);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.btDel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btPrv);
			this.Controls.Add(this.btFirst);
			this.Controls.Add(this.btNext);
			this.Controls.Add(this.btAdd);
			this.Controls.Add(this.btUpdate);
			this.Controls.Add(this.btLast);
			this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Plzfmx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "生成批量支付指令";
			this.Load += new System.EventHandler(this.Plzfmx_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Plzfmx_Load(object sender, System.EventArgs e) 
		{
			// Order matters: tableStyle needs dt and the ID column from SelectData, and fill needs
			// the grid to be bound.
			SelectData();
			tableStyle();
			BindComboBox();
			EditModel(false);
			fill();
			// When the parent's flag is 0 the form opens in browse mode, titled with the
			// instruction title; otherwise it goes straight into add mode.
			if(opener.flag==0)
			{
				this.Text=strZlbt;
			}
			else
			{
				btAdd_Click(null,null);
			}
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private static string SqlText(string str)
		{
			// Doubles single quotes so the value can sit inside a quoted SQL literal, e.g. ab'c
			// becomes ab''c; null becomes an empty string.
			return str==null ? "" : str.Replace("'","''");
		}


		/// <summary>
		/// 查询该指令标题下的支付指令
		/// </summary>
		public void SelectData()
		{
			// Rows come back in 顺序号 order, so grid row positions follow the stored sequence; DbCr
			// and the row reselection after saves rely on this.
			string strSql="select 编号,兴业账号,收款账号,收款银行,收款单位,汇入地点,收款行行号,同城交易,金额,用途,大额实时,备注,电子信箱,顺序号 from Payment where 指令标题='"+SqlText(strZlbt)+"' order by 顺序号";
			ds=AccessDbHelper.ExecuteDataSet(strSql);		//执行查询
			dataGrid1.Enabled=true;							//激活dataGrid
			dataGrid1.DataSource=ds.Tables[0];				//绑定数据
			dt=ds.Tables[0];
			// AutoId must run before tableStyle and before any code that reads the last two grid
			// columns, because it appends the column those code paths rely on.
			AutoId();
			// The parent's own re-query would move its selection, so its current row index is
			// saved and restored around it.
			int tjCurRow=opener.dataGrid1.CurrentRowIndex;	//记录主窗口的当前行
			opener.SelectData();							//同步父窗口的Pzhz信息
			opener.ShowTotal();
			opener.dataGrid1.CurrentRowIndex=tjCurRow;		//恢复当前行
		}

		/// <summary>
		/// 向数据源表中添加一个顺序序列
		/// </summary>
		private void AutoId()
		{
			// After this the table has 15 columns: column 0 shows the 1-based row number in place
			// of 编号, column 13 is 顺序号, and the new column 14 holds the real 编号. Example: rows with
			// 编号 7, 9, 12 show 1, 2, 3 in column 0 and keep 7, 9, 12 in column 14.
			DataColumn col=new DataColumn("ID",typeof(int));	//创建一个序列
			ds.Tables[0].Columns.Add(col);					//添加序列
			int Rnum=ds.Tables[0].Rows.Count;				//获取行数
			int curInum=ds.Tables[0].Columns.Count;			//获取当前列数
			for(int i=0;i<Rnum;i++)							//行数
			{
				// The real key must be copied out before column 0 is overwritten.
				ds.Tables[0].Rows[i][curInum-1]=ds.Tables[0].Rows[i][0];	//将序号移动到最后一列
				ds.Tables[0].Rows[i][0]=(i+1);								//在序号列插入整顺序列
			}
		}

		/// <summary>
		/// dataGrid1表格样式
		/// </summary>
		private void tableStyle()
		{
			DataGridTableStyle style=new DataGridTableStyle();	//创建一个表格样式
			// The style applies to the bound table with this name, and it is added only once, at
			// load.
			style.MappingName=dt.TableName;							//绑定数据表
			style.AllowSorting=false;							//使表格不能自动排序

			dataGrid1.TableStyles.Add(style);									//添加表格样式
			GridColumnStylesCollection gcsc=dataGrid1.TableStyles[0].GridColumnStyles;	//定义一个gcsc集合来存放表格中所有的列
			// Widths are set by position: 0 row number, 1 兴业账号, 2 收款账号, 6 收款行行号, 9 用途, 11 备注. The
			// column order follows the select list in SelectData.
			gcsc[0].Width=50;
			gcsc[1].Width=60;
			gcsc[2].Width=150;
			gcsc[6].Width=60;
			gcsc[9].Width=60;
			gcsc[11].Width=150;
			// Width 0 hides 顺序号 and the real 编号 in columns 13 and 14, while DbUpdate, btDel_Click
			// and CurrentSxh can still read them through dataGrid1[row, col].
			gcsc[ds.Tables[0].Columns.Count-2].Width=0;	//设置datagrid表格不显示顺序号列
			gcsc[ds.Tables[0].Columns.Count-1].Width=0;	//设置datagrid表格不显示最后的ID列
			
			DataGridTextBoxColumn dgc;						//定义当前列

			for(int i=0;i<ds.Tables[0].Columns.Count;i++)				//处理所有的列
			{
				// The cast assumes every column got a text box style; NullText makes database
				// nulls show as blank.
				dgc=(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i];	//前提：逐列遍历绑定的数据方格表
				dgc.NullText="";								//定义当前列的空值处理方法
			}

			DataGridTextBoxColumn dgcJe=(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[8];	//定义一个表格列对象（金额列）
			// Column 8 is 金额; format c shows it with the current culture's currency symbol and two
			// decimals.
			dgcJe.Format="c";																//设置dataGrid1表格金额栏的样式为货币样式
		}

		/// <summary>
		/// 用途栏
		/// </summary>
		private void BindComboBox()
		{
			// Refills the purpose list from the Use table; Add_yt calls it again after adding a
			// new purpose.
			string strSql="select 用途 from Use ";//构建查询语句
			OleDbDataReader myReader=AccessDbHelper.ExecuteReader(strSql);
			comboYt.Items.Clear();//清空combo的项
			while(myReader.Read())
			{
				comboYt.Items.Add(myReader.GetString(0));//读取“用途”字段并将其逐条加入到comYt combo中
			}
			myReader.Close();
		}

		/// <summary>
		/// 编辑模式
		/// </summary>
		/// <param name="bl"></param>
		private void EditModel(bool bl)
		{
			// bl true is edit mode: navigation and record buttons are disabled, and among the
			// buttons only OK, cancel and the account picker are enabled. false is browse mode,
			// the reverse.
			btFirst.Enabled=!bl;														//“第一条”按钮
			btPrv.Enabled=!bl;															//“上一条”按钮
			btNext.Enabled=!bl;															//“下一条”按钮
			btLast.Enabled=!bl;															//“最后一条”按钮
			btAdd.Enabled=!bl;															//“增加”按钮
			btCr.Enabled=!bl;															//“插入”按钮
			btUpdate.Enabled=!bl;														//“修改”按钮
			btDel.Enabled=!bl;															//“刪除”按钮
			btOk.Enabled=bl;															//“确定“按钮
			btCancel.Enabled=bl;														//“取消”按钮
			btXz.Enabled=bl;															//“选择”按钮

			txtZdbh.ReadOnly=!bl;														//自动编号
			txtSkzh.ReadOnly=!bl;														//收款账户
			txtSkyh.ReadOnly=!bl;														//收款银行
			txtSkdw.ReadOnly=!bl;														//收款单位
			txtYhhh.ReadOnly=!bl;														//银行行号
			txtHrdd.ReadOnly=!bl;														//汇入地点
			txtDzxx.ReadOnly=!bl;														//电子信箱
			txtJe.ReadOnly=!bl;						 									//金额
			txtBz.ReadOnly=!bl;															//备注
			comboYt.Enabled=bl;															//用途

			// White backgrounds mark editable boxes; SystemColors.Info marks read-only ones in
			// browse mode, which also resets the status label.
			if(bl==true)
			{
				txtZdbh.BackColor=Color.White;
				txtSkzh.BackColor=Color.White;
				txtSkyh.BackColor=Color.White;
				txtSkdw.BackColor=Color.White;
				txtYhhh.BackColor=Color.White;
				txtDzxx.BackColor=Color.White;
				txtHrdd.BackColor=Color.White;
				txtJe.BackColor=Color.White;
				txtBz.BackColor=Color.White;
				comboYt.BackColor=Color.White;
			}
			else
			{
				labZt.Text="状态：查看";
				txtZdbh.BackColor=SystemColors.Info;
				txtSkzh.BackColor=SystemColors.Info;
				txtSkyh.BackColor=SystemColors.Info;
				txtSkdw.BackColor=SystemColors.Info;
				txtYhhh.BackColor=SystemColors.Info;
				txtHrdd.BackColor=SystemColors.Info;
				txtDzxx.BackColor=SystemColors.Info;
				txtJe.BackColor=SystemColors.Info;
				txtBz.BackColor=SystemColors.Info;
				comboYt.BackColor=SystemColors.Info;
			}
		}

		/// <summary>
		/// 清空详细资料
		/// </summary>
		private void clear()
		{
			// Focus goes to the custom-number box so the user can start by typing a code and
			// pressing Enter to pull an account from Company.
			txtZdbh.Focus();
			txtZdbh.Clear();
			txtSkzh.Clear();
			checkBox1.Checked=false;
			txtSkyh.Clear();
			txtSkdw.Clear();
			txtYhhh.Clear();
			txtHrdd.Clear();
			txtDzxx.Clear();
			// Checking radioButton1 fires its handler, which hides the remittance place box again.
			radioButton1.Checked=true;
			checkBox2.Checked=false;
			txtJe.Clear();
			comboYt.Text="";
			txtBz.Clear();
		}

		/// <summary>
		/// 将指定的记录填入到详细资料中
		/// </summary>
		private void fill()
		{
			// With no rows the binding has no current item, so the boxes are cleared instead.
			if(dt.Rows.Count==0)//如果已无行
			{
				clear();
				return;
			}
			try
			{
				// The current row is taken from the grid's binding manager, which tracks the same
				// position as dataGrid1.CurrentRowIndex.
				BindingManagerBase BMB=dataGrid1.BindingContext[dataGrid1.DataSource,dataGrid1.DataMember];//Datagrid和它的数据源不同步
				DataRow currentRow=((DataRowView)BMB.Current).Row;
				
				// Flag columns hold the string 是 for yes; any other value is treated as no.
				if(currentRow["兴业账号"].ToString()=="是")
				{
					checkBox1.Checked=true;
				}
				else
				{
					checkBox1.Checked=false;
				}
				txtSkzh.Text=currentRow["收款账号"].ToString();
				txtSkyh.Text=currentRow["收款银行"].ToString();
				txtSkdw.Text=currentRow["收款单位"].ToString();
				txtYhhh.Text=currentRow["收款行行号"].ToString();
				txtHrdd.Text=currentRow["汇入地点"].ToString();
				txtDzxx.Text=currentRow["电子信箱"].ToString();
				// Setting either radio button fires the CheckedChanged handlers, which show or
				// hide the remittance place and large real-time boxes to match.
				if(currentRow["同城交易"].ToString()=="是")
				{
					radioButton1.Checked=true;
				}
				else
				{
					radioButton2.Checked=true;
				}
				// Shown in currency format, e.g. 1234.5 becomes the currency symbol followed by
				// 1,234.50; isLegal later strips the first character before parsing.
				txtJe.Text=string.Format("{0:c}",decimal.Parse(currentRow["金额"].ToString()));
				comboYt.Text=currentRow["用途"].ToString();
				if(currentRow["大额实时"].ToString()=="是")
				{
					checkBox2.Checked=true;
				}
				else
				{
					checkBox2.Checked=false;
				}
				txtBz.Text=currentRow["备注"].ToString();
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

		/// <summary>
		/// 兴业账户选择框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// An account at this bank needs no bank name, bank number or remittance place, so the
			// panel holding them is hidden; DbHelper writes fixed values for them instead.
			panel1.Visible=!checkBox1.Checked;							//显示收款银行信息
		}

		/// <summary>
		/// “同城转账”单选按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			// The remittance place only applies to remote remittance, so it is shown only when
			// same-city is not checked.
			txtHrdd.Visible=!radioButton1.Checked;						//不显示
			labHrdd.Visible=!radioButton1.Checked;						//不显示
		}

		/// <summary>
		/// “异地汇款”单选按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// DbHelper always saves remote remittance with 大额实时 set to 是, so the checkbox is
			// hidden for it.
			checkBox2.Visible=!radioButton2.Checked;						//不显示
		}

		/// <summary>
		/// “增加”按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			EditModel(true);	//进入编辑模式
			// Add mode: getSxh will give the new row the current maximum 顺序号 plus one.
			flag=0;								//新增
			clear();	//清空详细资料格
			// After each saved add, btOk_Click stays in edit mode for the next entry, so the
			// cancel button ends the batch here.
			btCancel.Text="结束";
			labZt.Text="状态：增加";
		}

		/// <summary>
		/// “插入”按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btCr_Click(object sender, System.EventArgs e)
		{
			// Insert places the new row at the selected row's position, so a selection is
			// required.
			if(this.dataGrid1.CurrentRowIndex==-1)
			{
				MessageBox.Show("无位置可插入","提示");
				return;
			}
			EditModel(true);	//进入编辑模式
			// Insert mode: DbCr shifts the selected row and those after it down one 顺序号 and gives
			// the new row the freed number.
			flag=2;								//插入
			clear();	//清空详细资料格
			btCancel.Text="取消";
			labZt.Text="状态：插入";
		}


		/// <summary>
		/// “修改”按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)															//如果数据表里面没有行
			{
				MessageBox.Show("无记录可修改！","提示");
				return;
			}
			else
			{
				// Already editing: returning here keeps typed values from being overwritten by
				// fill when a detail box is double-clicked.
				if(btOk.Enabled==true)														//如果处于增加或者插入状态
				{
					return;
				}
				else	
				{
					EditModel(true);														//进入编辑模式
					// Reloads the boxes from the selected row so edits start from the stored
					// values.
					fill();
					txtZdbh.Focus();
					flag=1;																//更改state的值
					btCancel.Text="取消";
					labZt.Text="状态：修改";
				}
			}
		}

		/// <summary>
		/// 删除按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)																//如果数据表里面没有行
			{
				MessageBox.Show("无记录可删除！","提示");
				return;
			}
			else
			{
				DialogResult result=MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);//显示提示信息
				if(result==DialogResult.Yes)												//如果选择是的话
				{
					// The key sits in the hidden last column, since column 0 only holds the
					// display row number.
					int curRow=dataGrid1.CurrentRowIndex;								//获取当前表格行
					int curCol=ds.Tables[0].Columns.Count;									//获取列数
					string strSql="delete from Payment where 编号="+dataGrid1[curRow,curCol-1].ToString();	//构建删除语句（id隐藏列）

					AccessDbHelper.ExecuteNonQuery(strSql);									//执行语句
					// Re-querying renumbers the display column and refreshes the parent totals.
					SelectData();														//更新datagrid中的信息
					// Selection moves to the row above the deleted one, or stays at 0; e.g.
					// deleting row 3 selects row 2.
					if(curRow>0)														//若删除的不是一行数据中的第一行
					{
						curRow=curRow-1;												//当前表格行指向上一行
					}
					dataGrid1.CurrentRowIndex=curRow;										//将表格行选择移动到第curRow行
					fill();																//将第curRow行的信息填充到详细资料中
				}
			}
		}

		/// <summary>
		/// 向数据库执行增加与修改的数据传输
		/// </summary>
		/// <param name="strSql"></param>
		private bool DbHelper(string strSql)
		{
			string con=AccessDbHelper.strConn;			//连接字符串
			OleDbConnection myConn=new OleDbConnection(con);//创建连接对象
			OleDbCommand myComm=new OleDbCommand(strSql,myConn);//创建命令对象

			// OleDb binds these by position, not by name, so the add order must match the order of
			// the placeholders in the statements built by DbInsert and DbUpdate.
			myComm.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@skhhh",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@tcjy",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@je",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@yt",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@dess",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));
			myComm.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
			myComm.Parameters.Add(new OleDbParameter("@sxh",OleDbType.Char,50));
			// An account at this bank is saved with a fixed bank name, no remittance place or bank
			// number, same-city 是 and large real-time 否, whatever the hidden boxes hold.
			if(checkBox1.Checked)
			{
				myComm.Parameters["@xyzh"].Value="是";myComm.Parameters["@skyh"].Value="兴业银行";
				myComm.Parameters["@hrdd"].Value="";
				myComm.Parameters["@skhhh"].Value=DBNull.Value;
				myComm.Parameters["@tcjy"].Value="是";
				myComm.Parameters["@dess"].Value="否";
			}
			else
			{
				myComm.Parameters["@xyzh"].Value="否";myComm.Parameters["@skyh"].Value=txtSkyh.Text.Trim();
				myComm.Parameters["@skhhh"].Value=txtYhhh.Text.Trim();
				// Same-city saves no remittance place and takes 大额实时 from the checkbox; remote
				// saves the remittance place and always sets 大额实时 to 是.
				if(this.radioButton1.Checked==true)
				{
					myComm.Parameters["@tcjy"].Value="是";
					myComm.Parameters["@hrdd"].Value="";
					if(this.checkBox2.Checked==true)
					{
						myComm.Parameters["@dess"].Value="是";
					}
					else
					{
						myComm.Parameters["@dess"].Value="否";
					}
				}
				else if(this.radioButton2.Checked==true)
				{
					myComm.Parameters["@tcjy"].Value="否";
					myComm.Parameters["@hrdd"].Value=txtHrdd.Text;
					myComm.Parameters["@dess"].Value="是";
				}
			}
			myComm.Parameters["@skzh"].Value=txtSkzh.Text.Trim();myComm.Parameters["@skdw"].Value=txtSkdw.Text.Trim();
			myComm.Parameters["@je"].Value=txtJe.Text.Trim();myComm.Parameters["@yt"].Value=comboYt.Text.Trim();
			myComm.Parameters["@bz"].Value=txtBz.Text.Trim();myComm.Parameters["@dzxx"].Value=txtDzxx.Text.Trim();
			// getSxh reads flag and the grid; in DbCr it still sees the pre-shift 顺序号, because the
			// grid is re-queried only after this command runs.
			myComm.Parameters["@sxh"].Value=getSxh();
			try
			{
				// Failures are reported and returned as false; the connection is closed either
				// way.
				myConn.Open();
				myComm.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
			finally
			{
				myConn.Close();
			}
		}

		/// <summary>
		/// 将指令库中的指定数据传输到支付指令库中（插入）
		/// </summary>
		private bool DbInsert()
		{
			string strSql="insert into Payment(指令标题,兴业账号,收款账号,收款银行,收款单位,汇入地点,收款行行号,同城交易,金额,用途,大额实时,备注,电子信箱,顺序号)"
											+"values('"+SqlText(strZlbt)+"',@xyzh,@skzh,@skyh,@skdw,@hrdd,@skhhh,@tcjy,@je,@yt,@dess,@bz,@dzxx,@sxh)";
			// The grid is re-queried even when the insert fails. The last row is then selected,
			// which after a successful add is the new row, since it has the largest 顺序号.
			bool saved=DbHelper(strSql);
			SelectData();
			dataGrid1.CurrentRowIndex=dt.Rows.Count-1;
			return saved;
		}

		/// <summary>
		/// 数据修改
		/// </summary>
		private bool DbUpdate()
		{
			int curRow=dataGrid1.CurrentRowIndex;								//获取当前表格行
			int curCol=ds.Tables[0].Columns.Count;									//获取最大数据列数
			string strSql="update Payment set 兴业账号=@xyzh,收款账号=@skzh,收款银行=@skyh,收款单位=@skdw,汇入地点=@hrdd,收款行行号=@skhhh,同城交易=@tcjy,"
				+"金额=@je,用途=@yt,大额实时=@dess,备注=@bz,电子信箱=@dzxx,顺序号=@sxh where 编号="+dataGrid1[curRow,curCol-1].ToString();
			bool saved=DbHelper(strSql);
			SelectData();
			// SelectData rebinds the grid, so the previous row index is restored afterwards.
			dataGrid1.CurrentRowIndex=curRow;
			return saved;
		}


		/// <summary>
		/// 插入一记录
		/// </summary>
		private bool DbCr()
		{
			int curSxh=CurrentSxh();
			int maxSxh=getMaxSxh();

			// Counting down from the maximum moves each row into a number that is already vacated.
			// Example: with 顺序号 1 to 5 and row 3 selected, 5 becomes 6, 4 becomes 5 and 3 becomes
			// 4, leaving 3 free for the new row.
			for(int i=maxSxh;i>=curSxh;i--)
			{
				string strCsql="update Payment set 顺序号="+(i+1)+" where  指令标题='"+SqlText(strZlbt)+"' and 顺序号="+i+"";
				AccessDbHelper.ExecuteNonQuery(strCsql);
			}

			// Read before the re-query, this index is where the new row lands, since rows come
			// back in 顺序号 order.
			int curRow=dataGrid1.CurrentRowIndex;								//获取当前表格行

			string strSql="insert into Payment(指令标题,兴业账号,收款账号,收款银行,收款单位,汇入地点,收款行行号,同城交易,金额,用途,大额实时,备注,电子信箱,顺序号)"
				+"values('"+SqlText(strZlbt)+"',@xyzh,@skzh,@skyh,@skdw,@hrdd,@skhhh,@tcjy,@je,@yt,@dess,@bz,@dzxx,@sxh)";
			bool saved=DbHelper(strSql);
			SelectData();
			dataGrid1.CurrentRowIndex=curRow;	//选中被插入的行
			return saved;
		}

		/// <summary>
		/// 从数据源表的顺序号列获取当前最大顺序号
		/// </summary>
		/// <returns>int</returns>
		private int getMaxSxh()
		{
			// Stays 0 when the title has no rows, so the first added row gets 顺序号 1.
			int sxh=0;
			string strSql="select 顺序号 from Payment where 指令标题='"+SqlText(strZlbt)+"' order by 顺序号";
			OleDbDataReader myReader=AccessDbHelper.ExecuteReader(strSql);
			try
			{
				// Rows are read in ascending order, so the last value read is the maximum.
				while(myReader.Read())
				{
					sxh=myReader.GetInt32(0);
				}
				return sxh;
			}
			finally
			{
				myReader.Close();
			}
		}

		/// <summary>
		/// 获取当前数据流中当前行的顺序号
		/// </summary>
		/// <returns></returns>
		private int CurrentSxh()
		{
			int curRow=dataGrid1.CurrentRowIndex;								//获取当前表格行
			int curCol=ds.Tables[0].Columns.Count;								//获取最大数据列数
			// Column count minus 2 is 顺序号, just before the ID column appended by AutoId.
			int curSxh=Convert.ToInt32(dataGrid1[curRow,curCol-2]);					//获取当前行的顺序列

			return curSxh;
		}

		/// <summary>
		/// 返回要写入的顺序号：新增时为当前最大值＋1，否则为当前行的顺序号
		/// </summary>
		/// <returns></returns>
		private string getSxh()
		{
			int sxh=0;
			// Update and insert both reuse the selected row's number: update keeps its place, and
			// insert takes the slot DbCr has just freed.
			if(flag==0)
			{
				sxh=getMaxSxh()+1;
			}
			else
			{
				sxh=CurrentSxh();
			}
			return sxh.ToString();
		}

		/// <summary>
		/// 获取字符串字节数
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private int getStrLength(string str)
		{
			// Counts bytes in the system's default code page, so under a double-byte code page
			// such as GBK each Chinese character counts as 2; the limits in isLegal are byte
			// limits.
			return System.Text.Encoding.Default.GetByteCount(str);
		}

		/// <summary>
		/// 验证数据的合法性
		/// </summary>
		/// <returns></returns>
		private bool isLegal()
		{
			// Checks run in box order and stop at the first failure, which is reported and given
			// focus.
			if(txtSkzh.Text.Trim().Length==0)
			{
				MessageBox.Show("收款账号不能为空","提示");
				txtSkzh.Focus();
				return false;
			}
			if(getStrLength(txtSkzh.Text.Trim())>30)
			{
				MessageBox.Show("收款账号应不超过30个字节","提示");
				txtSkzh.Focus();
				return false;
			}
			// Bank name is only required when the account is not at this bank, because otherwise
			// DbHelper writes a fixed bank name.
			if(txtSkyh.Text.Trim().Length==0 && checkBox1.Checked==false)
			{
				MessageBox.Show("收款银行不能为空","提示");
				txtSkyh.Focus();
				return false;
			}
			if(getStrLength(txtSkyh.Text.Trim())>50 && checkBox1.Checked==false)
			{
				MessageBox.Show("收款银行应不超过50个字节","提示");
				txtSkyh.Focus();
				return false;
			}
			if(txtSkdw.Text.Trim().Length==0)
			{
				MessageBox.Show("收款单位不能为空","提示");
				txtSkdw.Focus();
				return false;
			}
			if(getStrLength(txtSkdw.Text.Trim())>50)
			{
				MessageBox.Show("收款单位应不超过50个字节","提示");
				txtSkdw.Focus();
				return false;
			}
			// Remittance place is only checked for remote remittance outside this bank, the only
			// case in which DbHelper saves it.
			if(txtHrdd.Text.Trim().Length==0 && checkBox1.Checked==false && radioButton2.Checked==true)
			{
				MessageBox.Show("汇入地点不能为空","提示");
				txtHrdd.Focus();
				return false;
			}
			if(getStrLength(txtHrdd.Text.Trim())>30 && checkBox1.Checked==false && radioButton2.Checked==true)
			{
				MessageBox.Show("汇入地点应不超过30个字节","提示");
				txtHrdd.Focus();
				return false;
			}
			if(txtJe.Text.Trim().Length==0)
			{
				MessageBox.Show("金额不能为空","提示");
				txtJe.Focus();
				return false;
			}
			decimal je;
			// Drops the first character, expecting the currency symbol that txtJe_Leave adds:
			// ￥1,234.50 becomes 1,234.50, which parses to 1234.50 because group separators are
			// accepted.
			if(!decimal.TryParse(txtJe.Text.Trim().Substring(1),out je))
			{
				MessageBox.Show("金额格式不对！","提示");
				txtJe.Focus();
				return false;
			}
			// Measures the parsed value without symbol or separators, e.g. 1234.50 is 7 bytes.
			if(getStrLength(je.ToString())>15)
			{
				MessageBox.Show("金额应不超过15个字节","提示");
				txtJe.Focus();
				return false;
			}
			if(comboYt.Text.Trim().Length==0)
			{
				MessageBox.Show("用途不能为空","提示");
				comboYt.Focus();
				return false;
			}
			if(getStrLength(comboYt.Text.Trim())>30)
			{
				MessageBox.Show("用途不超过30个字节","提示");
				comboYt.Focus();
				return false;
			}
			if(getStrLength(txtBz.Text.Trim())>50)
			{
				MessageBox.Show("备注不超过50个字节","提示");
				txtBz.Focus();
				return false;
			}
			if(getStrLength(txtDzxx.Text.Trim())>50)
			{
				MessageBox.Show("电子信箱不超过50个字节","提示");
				txtDzxx.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// “确认”按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			if(isLegal()==false)															//验证数据合法性
			{
				return;
			}
			// Checked before any write, so a mismatched account and unit never reach Payment.
			if(checkSkdw()==false)
			{
				return;
			}
			if(flag==0)
			{
				if(!DbInsert())																//插入数据
					return;
				// Company and Use are only updated after the payment row is saved; a failed save
				// returns before them.
				Add_wlzh();
				Add_yt();
				clear();   
				// Add mode stays open with cleared boxes so the next row can be typed straight
				// away.
				EditModel(true);															//若数据合法，使文本为可编辑状态
			}
			else if(flag==1)
			{
				if(!DbUpdate())																//更新数据
					return;
				Add_wlzh();
				Add_yt();
				// Update and insert return to browse mode showing the row that DbUpdate or DbCr
				// reselected.
				fill();																//重新绑定数据
				txtZdbh.Clear();
				EditModel(false);															//若数据合法，使文本为不可编辑状态
			}
			else
			{
				if(!DbCr())
					return;
				Add_wlzh();
				Add_yt();
				fill();
				txtZdbh.Clear();
				EditModel(false);//设置不可编辑状态
			}
		}

		/// <summary>
		/// 验证收款单位与往来账户
		/// </summary>
		/// <returns></returns>
		private bool checkSkdw()
		{
			string strSql="select 收款账号,收款单位 from Company where 收款账号='"+SqlText(txtSkzh.Text.Trim())+"'";//设置查询语句
			OleDbDataReader myReader=AccessDbHelper.ExecuteReader(strSql);//执行查询语句返回DataReader
			try
			{
				// Only the first matching Company row is compared. An unknown account returns
				// true, so new accounts can be entered and later offered to Add_wlzh.
				while(myReader.Read())
				{
					if(myReader.GetString(1)==txtSkdw.Text.Trim())
					{
						return true;
					}
					MessageBox.Show("输入的“收款单位”与“收款账号”不对应！","提示");
					txtSkdw.Focus();
					return false;
				}
				return true;
			}
			finally
			{
				myReader.Close();
			}
		}

		/// <summary>
		/// 判断往来账户是否已经存在
		/// </summary>
		/// <returns></returns>
		private bool isExist()
		{
			string strSql="select 收款账号 from Company where 收款账号='"+SqlText(txtSkzh.Text.Trim())+"'";//设置查询语句
			OleDbDataReader myReader=AccessDbHelper.ExecuteReader(strSql);//执行查询语句返回DataReader
			try
			{
				// Any matching row means the account exists.
				while(myReader.Read())
				{
						return true;
				}
				return false;
			}
			finally
			{
				myReader.Close();
			}
		}

		/// <summary>
		/// 添加往来账户
		/// </summary>
		private void Add_wlzh()
		{
			// New accounts are only saved if the user agrees; the fields follow the same bank and
			// remittance rules as DbHelper.
			if(isExist()==false)
			{
				DialogResult result=MessageBox.Show("你输入了一个新的“往来账户”，是否增加到往来账户表中？","提示",MessageBoxButtons.YesNo);//显示提示信息
				if(result==DialogResult.Yes)
				{
					string con=AccessDbHelper.strConn;//连接字符串
					string strSql="insert into Company(收款账号,收款银行,收款单位,汇入地点,兴业账号,电子信箱)values(@skzh,@skyh,@skdw,@hrdd,@xyzh,@dzxx)";
					OleDbConnection myConn=new OleDbConnection(con);	//创建连接对象
					OleDbCommand myComm=new OleDbCommand(strSql,myConn);//创建命令对象
					// Parameters are added in placeholder order because OleDb binds them by
					// position.
					myComm.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
					myComm.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
					myComm.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
					myComm.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
					myComm.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
					myComm.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
					if(checkBox1.Checked)
					{
						myComm.Parameters["@xyzh"].Value="是";myComm.Parameters["@skzh"].Value=txtSkzh.Text.Trim();
						myComm.Parameters["@skyh"].Value="兴业银行";myComm.Parameters["@skdw"].Value=txtSkdw.Text.Trim();
						myComm.Parameters["@hrdd"].Value="";
					}
					else
					{
						myComm.Parameters["@xyzh"].Value="否";myComm.Parameters["@skzh"].Value=txtSkzh.Text.Trim();myComm.Parameters["@skyh"].Value=txtSkyh.Text.Trim();
						myComm.Parameters["@skdw"].Value=txtSkdw.Text.Trim();
						if(radioButton1.Checked)
						{
							myComm.Parameters["@hrdd"].Value="";						
						}
						else
						{
							myComm.Parameters["@hrdd"].Value=txtHrdd.Text.Trim();
						}
					}
					myComm.Parameters["@dzxx"].Value=txtDzxx.Text.Trim();
					try
					{
						myConn.Open();
						myComm.ExecuteNonQuery();
					}
					catch(OleDbException e)
					{
						MessageBox.Show(e.Message);
					}
					finally
					{
						myConn.Close();
					}
				}
			}
		}

		/// <summary>
		/// 增加用途
		/// </summary>
		private void Add_yt()
		{
			// If the purpose is already in Use nothing changes; otherwise it is inserted and the
			// list is reloaded so it appears in the drop-down.
			string strSql="select * from Use where 用途='"+SqlText(this.comboYt.Text.Trim())+"'";
			OleDbDataReader myReader=AccessDbHelper.ExecuteReader(strSql);
			while(myReader.Read())//如果存在该项
			{
				return;
			}
			strSql="insert into Use(用途) values('"+SqlText(comboYt.Text.Trim())+"')";
			AccessDbHelper.ExecuteNonQuery(strSql);
			BindComboBox();//重新绑定

		}

		/// <summary>
		/// “取消”按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Discards the typed values by reloading the selected row; txtZdbh is cleared because
			// it is not a stored column.
			EditModel(false);													//进入非编辑模式
			fill();
			txtZdbh.Clear();
		}

		/// <summary>
		/// 往来账户选择按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btXz_Click(object sender, System.EventArgs e)
		{
			Wlzhxz wlzhxz=new Wlzhxz(this);
			this.txtSkzh.Focus();
			wlzhxz.ShowDialog();
		}

		/// <summary>
		/// “金额”文本框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtJe_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{		
			//过滤掉既不是数字又不是控制字符的键，同小数点
			if(!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar) && e.KeyChar.ToString()!=".")
			{
				e.Handled=true;
				return;
			}

			if(e.KeyChar.ToString()==".")
			{
				string strJe=txtJe.Text;
				for(int i=0;i<strJe.Length;i++)//判断是否已经输入小数点
				{
					if(strJe.Substring(i,1)==".")
					{	
						e.Handled=true;
						return;
					}
				}
			}
		}

		/// <summary>
		/// 在文本框获取输入焦点时处理文本
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtJe_Enter(object sender, System.EventArgs e)
		{
			if(txtJe.ReadOnly==true)							//如果不处于编辑状态
			{
				return;
			}
			string s=txtJe.Text;
			// Strips the leading currency symbol for editing, e.g. ￥1,234.50 becomes 1234.50; if
			// parsing fails the text is left as it is.
			if(s.Length>0 && s.Substring(0,1)=="￥")//如果金额是货币类型
			{
				try
				{	
					txtJe.Text=decimal.Parse(s.Substring(1)).ToString();//截取最左端的货币标志
				}
				catch
				{}
			}
		}

		/// <summary>
		/// “金额”文本框非编辑状态处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtJe_Leave(object sender, System.EventArgs e)
		{
			if(txtJe.ReadOnly==true)													//如果不处于编辑状态内
			{
				return;
			}

			string s=this.txtJe.Text;
				
			// Formats plain input as currency, e.g. 1234.5 becomes ￥1,234.50 when the culture's
			// symbol is ￥; the ￥ checks here and in txtJe_Enter assume that symbol.
			if(s.Length>0 && s.Substring(0,1)!="￥")									//如果文本框里面有内容的话,且数据类型不是货币类型
			{
				try
				{
					txtJe.Text=string.Format("{0:c}",decimal.Parse(s));
				}
				catch(Exception ex)
				{
					MessageBox.Show("\"金额\""+ex.Message);
					txtJe.Focus();
				}
			}
			comboYt.Focus();
		}

		/// <summary>
		/// dataGrid中的单击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGrid1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// During add or insert a grid click is ignored, so the typed values are not replaced
			// by fill.
			if(btOk.Enabled==true)
			{
				if(flag==0 || flag==2)
				{
					return;
				}
			}
			fill();
			// In browse mode both directions are re-enabled, because a click can land anywhere in
			// the list.
			if(btOk.Enabled==false)
			{
				btPrv.Enabled=true;
				btNext.Enabled=true;
			}
		}

		/// <summary>
		/// “第一条“按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btFirst_Click(object sender, System.EventArgs e)
		{
			dataGrid1.CurrentRowIndex=0;
			fill();
			btPrv.Enabled=false;
			btNext.Enabled=true;
		}

		/// <summary>
		/// “上一条”按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btPrv_Click(object sender, System.EventArgs e)
		{
			// At the top the index is pinned to 0 and 上一条 is disabled; otherwise it moves up one,
			// and fill shows the new row.
			if(dataGrid1.CurrentRowIndex<1)
			{
				dataGrid1.CurrentRowIndex=0;
				btPrv.Enabled=false;
			}
			else
			{
				dataGrid1.CurrentRowIndex-=1;
			}
			fill();
			btNext.Enabled=true;
		}

		/// <summary>
		///  “下一条”按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btNext_Click(object sender, System.EventArgs e)
		{
			// At the last row the index is pinned and 下一条 is disabled; otherwise it moves down
			// one.
			if(dataGrid1.CurrentRowIndex>=dt.Rows.Count-1)
			{
				dataGrid1.CurrentRowIndex=dt.Rows.Count-1;
				btNext.Enabled=false;
			}
			else
			{
				dataGrid1.CurrentRowIndex+=1;
			}
			fill();
			btPrv.Enabled=true;
		}

		/// <summary>
		/// “最后一条”按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btLast_Click(object sender, System.EventArgs e)
		{
			dataGrid1.CurrentRowIndex=dt.Rows.Count-1;
			fill();
			btNext.Enabled=false;
			btPrv.Enabled=true;
		}

		private void txtZdbh_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 根据自定编号查询往来账户信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtZdbh_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{	
			// Enter with a custom number looks up Company and copies the first match's account
			// details into the boxes; 兴业账号 是 ticks checkBox1, which hides the bank panel.
			if(txtZdbh.Text.Trim()=="")
			{
				return;
			}
			if(e.KeyCode==Keys.Enter)													//如果按下回车键的话
			{
				string strSql="select 收款账号,收款银行,收款单位,汇入地点,兴业账号,电子信箱 from Company where 自定编号='"+SqlText(txtZdbh.Text.Trim())+"'";
				OleDbDataReader myReader=AccessDbHelper.ExecuteReader(strSql);
				while(myReader.Read())
				{
					txtSkzh.Text=myReader.GetString(0);
					txtSkyh.Text=myReader.GetString(1);
					txtSkdw.Text=myReader.GetString(2);
					txtHrdd.Text=myReader.GetString(3);
					if(myReader.GetString(4)=="是")
					{
						checkBox1.Checked=true;
					}
					else
					{
						checkBox1.Checked=false;
					}
					txtDzxx.Text=myReader.GetString(5);
					return;
				}
				MessageBox.Show("不存在的自定编号","提示");

			}
		}
		
		private void txtZdbh_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a detail box starts an update; the other double-click handlers then
			// move focus back to the clicked box, because btUpdate_Click focuses txtZdbh.
			btUpdate_Click(null,null);
		}

		private void txtSkzh_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtSkzh.Focus();
		}

		private void txtSkdw_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtSkdw.Focus();
		}

		private void txtSkyh_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtSkyh.Focus();
		}

		private void txtHrdd_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtHrdd.Focus();
		}

		private void txtJe_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtJe.Focus();
		}

		private void txtBz_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtBz.Focus();
		}

		private void txtZdbh_Leave(object sender, System.EventArgs e)
		{
		}

		private void txtSkzh_Leave(object sender, System.EventArgs e)
		{
		}

		private void comboYt_Leave(object sender, System.EventArgs e)
		{
		}

		private void txtBz_Leave(object sender, System.EventArgs e)
		{
		}

		private void txtDzxx_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtDzxx.Focus();
		}

		private void txtYhhh_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//过滤掉既不是数字又不是控制字符的键
			if(!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
			{
				e.Handled=true;
				return;
			}
		}

		private void txtDzxx_Leave(object sender, System.EventArgs e)
		{
			TextBox txtNow=(TextBox)sender;
			if(txtNow.Text!=string.Empty)
			{
				if(txtNow.Text.IndexOf("@")<1 || txtNow.Text.IndexOf(".")<1)
				{
					MessageBox.Show("邮箱格式不正确","提示");
					txtNow.Focus();
				}
			}
		}

		private void txtYhhh_Leave(object sender, System.EventArgs e)
		{
			TextBox txtNow=(TextBox)sender;
			if(txtNow!=null)
			{
				if(txtNow.Text!=string.Empty )
				{
					// A non-empty bank number must be exactly 12 characters after trimming;
					// otherwise focus is sent back to the box.
					if(txtNow.Text.Trim().Length!=12)
					{
						MessageBox.Show("银行行号应为12位数字","提示");
						txtNow.Focus();
					}
				}
			}
		}

	}
}
