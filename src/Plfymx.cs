/*
 * A dialog for keeping the payment lines (table Payment2) of one instruction, chosen by its title,
 * in sequence-number order: it browses, adds, edits, inserts and deletes lines. SelectData reloads
 * the grid after every database change and also refreshes the opening Plfygl window. The field
 * flag decides what btOk_Click does in edit mode: 0 adds, 1 updates and 2 inserts. DbHelper builds
 * one parameter set from the entry fields and uses it for both the INSERT and the UPDATE SQL.
 * After a save, Add_wlzh can copy an unknown payee account into Company2.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace netbank
{
	public class Plfymx : System.Windows.Forms.Form
	{
		public System.Windows.Forms.DataGrid dataGrid1;
		
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btUpdate;
		private System.Windows.Forms.Button btDel;

		private System.Windows.Forms.ComboBox comboYt;
		private System.Windows.Forms.Label label6;

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.CheckBox checkBox2;
		public System.Windows.Forms.TextBox txtHrdd;
		private System.Windows.Forms.Label labHrdd;
		public System.Windows.Forms.TextBox txtSkyh;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtBz;
		private System.Windows.Forms.TextBox txtJe;
		public System.Windows.Forms.TextBox txtSkzh;
		public System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button btXz;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btFirst;
		private System.Windows.Forms.Button btNext;
		private System.Windows.Forms.Button btLast;
		private System.Windows.Forms.Button btPrv;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox txtZdbh;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label labZt;
		private System.Windows.Forms.TextBox txtYt;
		private System.Windows.Forms.Button btCr;
        public System.Data.DataSet ds;
		/// <summary>
		/// Same table as ds.Tables[0]; after AutoId its last column holds the database 编号 and the
		/// one before it holds 顺序号.
		/// </summary>
		public System.Data.DataTable dt;
	
		/// <summary>
		/// Pending edit action for btOk_Click and getSxh: 0 adds, 1 updates the current row, 2
		/// inserts before the current row.
		/// </summary>
		private int flag=0;
		/// <summary>
		/// Instruction title; every query on Payment2 is filtered by it.
		/// </summary>
		public string strZlbt;
		/// <summary>
		/// Parent window; SelectData refreshes its grid and totals, and Load reads its flag to
		/// choose browse or add mode.
		/// </summary>
		private netbank.Plfygl opener;
		private System.Windows.Forms.Label label9;
		public System.Windows.Forms.TextBox txtDzxx;
		public System.Windows.Forms.TextBox txtSkdw;
		private System.Windows.Forms.Label label10;
		public System.Windows.Forms.TextBox txtYhhh;
		private System.ComponentModel.Container components = null;

		public Plfymx(string zlbt,Plfygl opener)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.strZlbt=zlbt;
			// Both fields are set here because Plfymx_Load reads them.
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
			this.txtSkzh = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtSkdw = new System.Windows.Forms.TextBox();
			this.txtDzxx = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.txtZdbh = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.txtYt = new System.Windows.Forms.TextBox();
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
			this.dataGrid1.TabIndex = 3;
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
			this.btFirst.TabIndex = 48;
			this.btFirst.Text = "第一条";
			this.btFirst.Click += new System.EventHandler(this.btFirst_Click);
			// 
			// btNext
			// 
			this.btNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btNext.Location = new System.Drawing.Point(584, 304);
			this.btNext.Name = "btNext";
			this.btNext.Size = new System.Drawing.Size(80, 23);
			this.btNext.TabIndex = 50;
			this.btNext.Text = "下一条";
			this.btNext.Click += new System.EventHandler(this.btNext_Click);
			// 
			// btLast
			// 
			this.btLast.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btLast.Location = new System.Drawing.Point(584, 328);
			this.btLast.Name = "btLast";
			this.btLast.Size = new System.Drawing.Size(80, 23);
			this.btLast.TabIndex = 51;
			this.btLast.Text = "最后一条";
			this.btLast.Click += new System.EventHandler(this.btLast_Click);
			// 
			// btPrv
			// 
			this.btPrv.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btPrv.Location = new System.Drawing.Point(584, 280);
			this.btPrv.Name = "btPrv";
			this.btPrv.Size = new System.Drawing.Size(80, 23);
			this.btPrv.TabIndex = 49;
			this.btPrv.Text = "上一条";
			this.btPrv.Click += new System.EventHandler(this.btPrv_Click);
			// 
			// btOk
			// 
			this.btOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btOk.Location = new System.Drawing.Point(384, 56);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(64, 23);
			this.btOk.TabIndex = 0;
			this.btOk.Text = "确定";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCancel.Location = new System.Drawing.Point(464, 56);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(64, 23);
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "取消";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btAdd
			// 
			this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btAdd.Location = new System.Drawing.Point(584, 400);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(80, 23);
			this.btAdd.TabIndex = 20;
			this.btAdd.Text = "增加";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btUpdate
			// 
			this.btUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btUpdate.Location = new System.Drawing.Point(584, 448);
			this.btUpdate.Name = "btUpdate";
			this.btUpdate.Size = new System.Drawing.Size(80, 23);
			this.btUpdate.TabIndex = 21;
			this.btUpdate.Text = "修改";
			this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
			// 
			// btDel
			// 
			this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDel.Location = new System.Drawing.Point(584, 472);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(80, 23);
			this.btDel.TabIndex = 22;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// comboYt
			// 
			this.comboYt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboYt.Items.AddRange(new object[] {
															 "工资、奖金收入",
															 "差旅费",
															 "劳务收入",
															 "投资本金和收益",
															 "个人债权或产权转让收益",
															 "个人贷款转存",
															 "证券交易结算资金",
															 "期货保证金",
															 "继承、赠与款项",
															 "保险理赔",
															 "保费退还",
															 "纳税退还",
															 "农、副、矿产品销售收入",
															 "备用金",
															 "其他合法用途"});
			this.comboYt.Location = new System.Drawing.Point(216, 24);
			this.comboYt.Name = "comboYt";
			this.comboYt.Size = new System.Drawing.Size(160, 20);
			this.comboYt.TabIndex = 43;
			this.comboYt.SelectedIndexChanged += new System.EventHandler(this.comboYt_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(176, 24);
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
			this.panel1.Size = new System.Drawing.Size(264, 128);
			this.panel1.TabIndex = 42;
			// 
			// txtYhhh
			// 
			this.txtYhhh.Location = new System.Drawing.Point(80, 72);
			this.txtYhhh.MaxLength = 12;
			this.txtYhhh.Name = "txtYhhh";
			this.txtYhhh.Size = new System.Drawing.Size(176, 21);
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
			this.radioButton2.Location = new System.Drawing.Point(168, 8);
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
			this.txtHrdd.Size = new System.Drawing.Size(176, 21);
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
			this.txtSkyh.Size = new System.Drawing.Size(176, 21);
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
			this.txtBz.Location = new System.Drawing.Point(65, 56);
			this.txtBz.MaxLength = 50;
			this.txtBz.Name = "txtBz";
			this.txtBz.Size = new System.Drawing.Size(311, 21);
			this.txtBz.TabIndex = 39;
			this.txtBz.Text = "";
			this.txtBz.DoubleClick += new System.EventHandler(this.txtBz_DoubleClick);
			// 
			// txtJe
			// 
			this.txtJe.Location = new System.Drawing.Point(64, 24);
			this.txtJe.MaxLength = 20;
			this.txtJe.Name = "txtJe";
			this.txtJe.Size = new System.Drawing.Size(104, 21);
			this.txtJe.TabIndex = 51;
			this.txtJe.Text = "";
			this.txtJe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtJe_KeyPress);
			this.txtJe.DoubleClick += new System.EventHandler(this.txtJe_DoubleClick);
			this.txtJe.Leave += new System.EventHandler(this.txtJe_Leave);
			this.txtJe.Enter += new System.EventHandler(this.txtJe_Enter);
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
			this.label5.Size = new System.Drawing.Size(56, 23);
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
			this.label2.Text = "收 款 人：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 29;
			this.label1.Text = "收款账号：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtSkdw);
			this.groupBox1.Controls.Add(this.txtDzxx);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.txtZdbh);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.btXz);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtSkzh);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.panel1);
			this.groupBox1.Location = new System.Drawing.Point(16, 248);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(552, 152);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "收款人";
			// 
			// txtSkdw
			// 
			this.txtSkdw.Location = new System.Drawing.Point(88, 88);
			this.txtSkdw.Name = "txtSkdw";
			this.txtSkdw.Size = new System.Drawing.Size(168, 21);
			this.txtSkdw.TabIndex = 53;
			this.txtSkdw.Text = "";
			this.txtSkdw.DoubleClick += new System.EventHandler(this.txtSkdw_DoubleClick);
			// 
			// txtDzxx
			// 
			this.txtDzxx.Location = new System.Drawing.Point(88, 120);
			this.txtDzxx.MaxLength = 50;
			this.txtDzxx.Name = "txtDzxx";
			this.txtDzxx.Size = new System.Drawing.Size(168, 21);
			this.txtDzxx.TabIndex = 52;
			this.txtDzxx.Text = "";
			this.txtDzxx.DoubleClick += new System.EventHandler(this.txtDzxx_DoubleClick);
			this.txtDzxx.Leave += new System.EventHandler(this.txtDzxx_Leave);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 120);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(80, 23);
			this.label9.TabIndex = 51;
			this.label9.Text = "电子信箱：";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtZdbh
			// 
			this.txtZdbh.Location = new System.Drawing.Point(88, 24);
			this.txtZdbh.MaxLength = 50;
			this.txtZdbh.Name = "txtZdbh";
			this.txtZdbh.Size = new System.Drawing.Size(72, 21);
			this.txtZdbh.TabIndex = 38;
			this.txtZdbh.Text = "";
			this.txtZdbh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtZdbh_KeyDown);
			this.txtZdbh.TextChanged += new System.EventHandler(this.txtZdbh_TextChanged);
			this.txtZdbh.DoubleClick += new System.EventHandler(this.txtZdbh_DoubleClick);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 23);
			this.label8.TabIndex = 50;
			this.label8.Text = "自定编号：";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtYt);
			this.groupBox2.Controls.Add(this.txtBz);
			this.groupBox2.Controls.Add(this.txtJe);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.comboYt);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.btOk);
			this.groupBox2.Controls.Add(this.btCancel);
			this.groupBox2.Location = new System.Drawing.Point(16, 408);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(552, 88);
			this.groupBox2.TabIndex = 52;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "款项及用途";
			// 
			// txtYt
			// 
			this.txtYt.Location = new System.Drawing.Point(384, 24);
			this.txtYt.MaxLength = 30;
			this.txtYt.Name = "txtYt";
			this.txtYt.Size = new System.Drawing.Size(152, 21);
			this.txtYt.TabIndex = 52;
			this.txtYt.Text = "";
			this.txtYt.Visible = false;
			this.txtYt.DoubleClick += new System.EventHandler(this.txtYt_DoubleClick);
			// 
			// labZt
			// 
			this.labZt.BackColor = System.Drawing.SystemColors.Control;
			this.labZt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labZt.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.labZt.ForeColor = System.Drawing.Color.Maroon;
			this.labZt.Location = new System.Drawing.Point(584, 364);
			this.labZt.Name = "labZt";
			this.labZt.Size = new System.Drawing.Size(80, 23);
			this.labZt.TabIndex = 56;
			this.labZt.Text = "状态：查看";
			this.labZt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btCr
			// 
			this.btCr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCr.Location = new System.Drawing.Point(584, 424);
			this.btCr.Name = "btCr";
			this.btCr.Size = new System.Drawing.Size(80, 23);
			this.btCr.TabIndex = 57;
			this.btCr.Text = "插入";
			this.btCr.Click += new System.EventHandler(this.btCr_Click);
			// 
			// Plfymx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(682, 504);
			this.Controls.Add(this.labZt);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.btCr);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btFirst);
			this.Controls.Add(this.btPrv);
			this.Controls.Add(this.btNext);
			this.Controls.Add(this.btLast);
			this.Controls.Add(this.btAdd);
			this.Controls.Add(this.btUpdate);
			this.Controls.Add(this.btDel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Plfymx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "生成批量费用指令";
			this.Load += new System.EventHandler(this.Plfymx_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		////////////////////////
		#region  窗体方法
		private void Plfymx_Load(object sender, System.EventArgs e)
		{
            // SelectData must run first because tableStyle and fill read dt and the grid it binds.
            SelectData();
			tableStyle();
			EditModel(false);
			fill();

            if (opener.flag == 0)//浏览
            {
                this.Text = strZlbt;
            }
            else//增加
            {
                // With a nonzero opener flag the dialog opens straight into add mode.
                btAdd_Click(null, null);
            }
		}
		public void SelectData()
		{
			// The title is escaped with sqlStr because it is spliced into the SQL text. The column
			// order here fixes the grid indices used in tableStyle, CurrentSxh and the delete and
			// update keys.
			string strSql="select 编号,兴业账号,收款账号,收款银行,收款单位 as 收款人,收款行行号,"+
				"汇入地点,同城交易,金额,用途,大额实时,备注,电子信箱,顺序号 from Payment2"+
				" where 指令标题='"+sqlStr(strZlbt)+"' order by 顺序号";
            // Any failure in the query or in the refresh of the opener is not caught here.
            ds = AccessDbHelper.ExecuteDataSet(strSql);
            dataGrid1.Enabled = true;
            dataGrid1.DataSource = ds.Tables[0];
            dt = ds.Tables[0];
            AutoId();
            // The opener's reload would reset its selected row, so its index is saved and put back
            // afterwards.
            int rowIndex = opener.dataGrid1.CurrentRowIndex;
            opener.SelectData();
            opener.ShowTotal();
            opener.dataGrid1.CurrentRowIndex = rowIndex;
		}
		/// <summary>
		/// 对数据集加ID标识，以免数据库编号冲突
		/// </summary>
		private void AutoId()
		{
			// The new ID column goes last, so it takes index Columns.Count-1, which the delete and
			// update code reads.
			DataColumn column=new DataColumn("ID",typeof(int));
			ds.Tables[0].Columns.Add(column);
			int rowl=ds.Tables[0].Rows.Count;
			int coll=ds.Tables[0].Columns.Count;
			for(int i=0;i<rowl;i++)
			{
				// Moves the database 编号 into ID, then overwrites column 0 with a 1-based row
				// number. For example, database ids 17, 42 show as 1, 2 while ID keeps 17, 42.
				ds.Tables[0].Rows[i][coll-1]=ds.Tables[0].Rows[i][0];
				ds.Tables[0].Rows[i][0]=(i+1);
			}
		}

		private void tableStyle()
		{
			DataGridTableStyle ts1=new DataGridTableStyle();
			ts1.MappingName=dt.TableName;//映射到相关表 
			ts1.AllowSorting =false;
			dataGrid1.TableStyles.Add(ts1);
			
			GridColumnStylesCollection columnStyle=dataGrid1.TableStyles[0].GridColumnStyles;

			columnStyle[0].Width=50;//序号
			columnStyle[1].Width=60;//兴业账号
			columnStyle[2].Width=150;//帐号
			columnStyle[6].Width=60;//汇入地点
			columnStyle[9].Width=60;//用途
			columnStyle[11].Width=150;//备注
			// With 15 columns after AutoId, index 13 is 顺序号 and index 14 is ID; width 0 hides both
			// in the grid.
			columnStyle[ds.Tables[0].Columns.Count-2].Width=0;//顺序
			columnStyle[ds.Tables[0].Columns.Count-1].Width=0;//id

			for(int i=0;i<ds.Tables[0].Columns.Count;i++)
			{
				DataGridTextBoxColumn cs=(DataGridTextBoxColumn)this.dataGrid1.TableStyles[0].GridColumnStyles[i];
				cs.NullText="";//如果列下没有数据则返回为“”，而不是NULL
			}
			// Column 8 is 金额 (column 7 is 同城交易), shown in currency format.
			DataGridTextBoxColumn txtCol=(DataGridTextBoxColumn)this.dataGrid1.TableStyles[0].GridColumnStyles[8];
			txtCol.Format="c";
		}
		/// <summary>
		/// 增加编辑型状态转换
		/// </summary>
		/// <param name="bl">指定是否进入增编状态</param>
		private void EditModel(bool bl)
		{
			// When bl is true, navigation, add, insert, update and delete turn off and only OK and
			// Cancel stay on; when it is false, the reverse holds.
			btFirst.Enabled=!bl;
			btPrv.Enabled=!bl;
			btNext.Enabled=!bl;
			btLast.Enabled=!bl;
			btAdd.Enabled=!bl;
			btCr.Enabled=!bl;

			btUpdate.Enabled=!bl;
			btDel.Enabled=!bl;
			btOk.Enabled=bl;
			btCancel.Enabled=bl;

			btXz.Enabled=bl;
			txtZdbh.ReadOnly=!bl;
			txtSkzh.ReadOnly=!bl;
			txtSkyh.ReadOnly=!bl;
			txtSkdw.ReadOnly=!bl;
			txtHrdd.ReadOnly=!bl;
			txtYhhh.ReadOnly=!bl;
			txtJe.ReadOnly=!bl;
			txtBz.ReadOnly=!bl;
			txtDzxx.ReadOnly=!bl;

			comboYt.Enabled =bl;
			txtYt.ReadOnly=!bl;
			
			// Only the false branch resets the status label; the callers that enter edit mode set
			// their own status text.
			if(bl)
			{
				txtZdbh.BackColor=Color.White;
				txtSkzh.BackColor=Color.White;
				txtSkyh.BackColor=Color.White;
				txtSkdw.BackColor=Color.White;
				txtYhhh.BackColor=Color.White;
				txtHrdd.BackColor=Color.White;
				txtJe.BackColor=Color.White;
				txtBz.BackColor=Color.White;
				txtDzxx.BackColor=Color.White;
				comboYt.BackColor=Color.White;
				txtYt.BackColor=Color.White;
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
				txtJe.BackColor=SystemColors.Info;
				txtBz.BackColor=SystemColors.Info;
				txtDzxx.BackColor=SystemColors.Info;
				comboYt.BackColor=SystemColors.Info;
				txtYt.BackColor=SystemColors.Info;
			}
		}
		private void clear()//清空textbox
		{
			// Resetting radioButton1 and the combo index also fires their change handlers, which
			// hide 汇入地点 and the custom 用途 box.
			txtZdbh.Focus();
			txtZdbh.Clear();
			txtSkzh.Clear();
			checkBox1.Checked=false;
			txtSkyh.Clear();
			txtSkdw.Clear();
			txtYhhh.Clear();
			txtHrdd.Clear();
			txtDzxx.Clear();
			radioButton1.Checked=true;
			checkBox2.Checked=false;
			txtJe.Clear();
			comboYt.SelectedIndex=-1;
			txtBz.Clear();
			txtYt.Text="";
		}
		private void fill()//填充textbox
		{
			// With no rows there is nothing to show, so the fields are only emptied.
			if(dt.Rows.Count==0)
			{
				clear();
				return;
			}
			try
			{
				BindingManagerBase bm;
				// Reads the row under the grid's binding position, which follows CurrentRowIndex.
				bm=dataGrid1.BindingContext[dataGrid1.DataSource,dataGrid1.DataMember];
				DataRow dr1=((DataRowView)bm.Current).Row;
				if(dr1["兴业账号"].ToString()=="是")
				{
					this.checkBox1.Checked=true;
				}
				else
				{
					this.checkBox1.Checked=false;
				}
				txtSkzh.Text=dr1["收款账号"].ToString();
				txtSkyh.Text=dr1["收款银行"].ToString();
				txtSkdw.Text=dr1["收款人"].ToString();
				txtYhhh.Text=dr1["收款行行号"].ToString();
				txtHrdd.Text=dr1["汇入地点"].ToString();
				txtDzxx.Text=dr1["电子信箱"].ToString();
				if(dr1["同城交易"].ToString()=="是")
				{
					radioButton1.Checked=true;
				}
				else
				{
					radioButton2.Checked=true;
				}
				// Example: a stored 1234.5 is shown as 1234.5 in the current culture's currency
				// format; txtJe_Enter and isLegal expect that leading symbol.
				txtJe.Text=String.Format("{0:c}",decimal.Parse(dr1["金额"].ToString(),System.Globalization.NumberStyles.Any));

				// This local hides the form's flag field; it only records whether the stored 用途
				// matched a list item.
				bool flag=false;
				// The loop stops before the last item, so only the first 14 entries can match
				// directly.
				for(int i=0;i<this.comboYt.Items.Count-1;i++)
				{
					if(dr1["用途"].ToString()==comboYt.Items[i].ToString())
					{
						flag=true;
						break;
					}
				}
				if(flag)
				{
					comboYt.Text=dr1["用途"].ToString();
				}
				else
				{
					// Unmatched text, for example 房租, selects the last item; its change handler
					// shows txtYt, which then receives the text.
					comboYt.SelectedIndex=comboYt.Items.Count-1;
					txtYt.Text=dr1["用途"].ToString();
				}
				if(dr1["大额实时"].ToString()=="是")
				{
					this.checkBox2.Checked=true;
				}
				else
				{
					this.checkBox2.Checked=false;
				}
				txtBz.Text=dr1["备注"].ToString();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// A 兴业 account hides the bank panel; DbHelper then fills those columns with fixed
			// values.
			panel1.Visible=!this.checkBox1.Checked;
		}

		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			// 汇入地点 is only asked for in the 异地汇款 case.
			txtHrdd.Visible=!this.radioButton1.Checked;
			labHrdd.Visible=!this.radioButton1.Checked;
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// checkBox2 is hidden for 异地汇款, and DbHelper then always stores 大额实时 as 是.
			checkBox2.Visible=!this.radioButton2.Checked;
		}

		#endregion
		////////////////////////
		#region  增、修、插、删按钮点击
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			EditModel(true);
			this.flag=0;
			clear();
			btCancel.Text="结束";
            labZt.Text = "状态：增加";
		}
		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可修改！","提示");
				return;
			}
			// In any edit mode the call does nothing, so the double-click handlers cannot
			// interrupt an add or insert in progress.
			if(btOk.Enabled)
			{
				return;
			}
			else
			{
				EditModel(true);
				fill();
				txtZdbh.Focus();
				this.flag=1;
				btCancel.Text="取消";
                labZt.Text = "状态：修改";
			}
		}
		private void btCr_Click(object sender, System.EventArgs e)
		{
			// An insert goes before the selected row, so a row must be selected.
			if(dataGrid1.CurrentRowIndex ==-1)
			{
				MessageBox.Show("无位置可插入","提示");
				return;
			}
			EditModel(true);
			this.flag=2;
			clear();
			btCancel.Text="取消";
            labZt.Text = "状态：插入";
		}
		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可删除！","提示");
				return;
			}
			DialogResult result=MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(result==DialogResult.Yes)
			{
				int rowindex=dataGrid1.CurrentRowIndex;
				int num=ds.Tables[0].Columns.Count;
				// Column num-1 is the ID column that AutoId filled with the database 编号; column 0
				// only holds the display number.
				string strSql="delete from Payment2 where 编号="+dataGrid1[rowindex,num-1].ToString();
				AccessDbHelper.ExecuteNonQuery(strSql);
				SelectData();
				// After the reload the selection moves to the row above the deleted one, or stays
				// on row 0.
				if(rowindex>0)
					rowindex--;
				dataGrid1.CurrentRowIndex=rowindex;
				fill();
			}
		}
		#region  数据集的增、修、插
		/// <summary>
		/// Runs one INSERT or UPDATE whose placeholders appear in the same order as the parameters
		/// below. OLE DB binds parameters by position, so a reordering here or in the SQL text
		/// would put values in the wrong columns. Returns false after showing the OleDbException
		/// message, and the connection is closed in every case.
		/// </summary>
		private bool DbHelper(string strSql)
		{
			string conn=AccessDbHelper.strConn;
			OleDbConnection cnn=new OleDbConnection(conn);
			OleDbCommand cmd=new OleDbCommand(strSql,cnn);
			
			cmd.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@skhhh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@tcjy",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@je",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@yt",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@dess",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));
			cmd.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@sxh",OleDbType.Char,50));
			// For 兴业 accounts the bank, route and 大额实时 values are fixed and the typed panel fields
			// are ignored.
			if(checkBox1.Checked)
			{
				cmd.Parameters["@xyzh"].Value="是";
				cmd.Parameters["@skyh"].Value="兴业银行";
				cmd.Parameters["@skhhh"].Value=System.DBNull.Value;
				cmd.Parameters["@hrdd"].Value="";
				cmd.Parameters["@tcjy"].Value="是";
				cmd.Parameters["@dess"].Value="否";
			}
			else
			{
				cmd.Parameters["@xyzh"].Value="否";
				cmd.Parameters["@skyh"].Value=this.txtSkyh.Text.Trim();
				cmd.Parameters["@skhhh"].Value=this.txtYhhh.Text.Trim();
				if(radioButton1.Checked)//同城转账
				{
					cmd.Parameters["@tcjy"].Value="是";
					cmd.Parameters["@hrdd"].Value="";
					if(checkBox2.Checked)
					{
						cmd.Parameters["@dess"].Value="是";
					}
					else
					{
						cmd.Parameters["@dess"].Value="否";	
					}
				}
				else if(radioButton2.Checked)//异地汇款
				{
					cmd.Parameters["@tcjy"].Value="否";
					cmd.Parameters["@hrdd"].Value=this.txtHrdd.Text;
					cmd.Parameters["@dess"].Value="是";
				}
			}
			cmd.Parameters["@skzh"].Value=this.txtSkzh.Text.Trim();
			cmd.Parameters["@skdw"].Value=this.txtSkdw.Text.Trim();
			cmd.Parameters["@je"].Value=this.txtJe.Text.Trim();
			// txtYt is visible only when the last list item is selected, so custom 用途 text wins
			// over the combo text.
			if(txtYt.Visible)
				cmd.Parameters["@yt"].Value=this.txtYt.Text.Trim();
			else//使用列表而不是手动输入
				cmd.Parameters["@yt"].Value=this.comboYt.Text.Trim();//不能用Value
			cmd.Parameters["@bz"].Value=this.txtBz.Text.Trim();
			cmd.Parameters["@Dzxx"].Value=this.txtDzxx.Text.Trim();
			// getSxh reads the grid, which has not yet been reloaded when DbCr calls this, so an
			// insert gets the selected row's old sequence number.
			cmd.Parameters["@sxh"].Value=getSxh();
			
			try
			{
				cnn.Open();
				cmd.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				cnn.Close();
			}
		}
		private bool DbInsert()
		{
			string strSql="insert into Payment2(指令标题,兴业账号,收款账号,收款银行,"+
				"收款单位,收款行行号,汇入地点,同城交易,金额,用途,大额实时,备注,电子信箱,顺序号)"+
				"values('"+sqlStr(strZlbt)+"',@xyzh,@skzh,@skyh,@skdw,@skhhh,@hrdd,@tcjy,"+
				"@je,@yt,@dess,@bz,@dzxx,@sxh)";
			bool saved=DbHelper(strSql);
            // The reload and the move to the last row happen even if the insert failed.
            SelectData(); dataGrid1.CurrentRowIndex = dt.Rows.Count - 1;
			return saved;
		}
		private bool DbUpdate()
        {
			// The target row is fixed by the hidden ID column of the selected grid row, and the
			// row index is restored after the reload.
			int rowindex=dataGrid1.CurrentRowIndex;
			int num=ds.Tables[0].Columns.Count;
			string strSql="update Payment2 set 兴业账号=@xyzh,收款账号=@skzh,收款银行"+
				"=@skyh,收款单位=@skdw,收款行行号=@skhhh,汇入地点=@hrdd,同城交易=@tcjy,"+
				"金额=@je,用途=@yt,大额实时=@dess,备注=@bz,电子信箱=@dzxx,顺序号=@sxh"+
				" where 编号="+dataGrid1[rowindex,num-1].ToString();
			bool saved=DbHelper(strSql);
			SelectData();
			dataGrid1.CurrentRowIndex=rowindex;
			return saved;
		}
		private bool DbCr()
		{
			int curSxh=CurrentSxh();

			int maxnum=getMaxSxh();
			// Shifting runs from the highest number down so that a row is never moved onto a
			// number that has not yet been moved. Example: numbers 1, 2, 3 with the current row at
			// 2 become 1, 3, 4, and the new row then takes 2. An ascending loop would move 2 to 3
			// and then both rows from 3 to 4.
			for(int i=maxnum;i>=curSxh;i--)
			{
				string strSql="update Payment2 set 顺序号="+(i+1).ToString()+" where "+
					" 指令标题='"+sqlStr(strZlbt)+"' and 顺序号="+i.ToString();
				AccessDbHelper.ExecuteNonQuery(strSql);
			}
			int rowindex=dataGrid1.CurrentRowIndex;
			//insert
			string strSql1="insert into Payment2(指令标题,兴业账号,"+
				"收款账号,收款银行,收款单位,收款行行号,汇入地点,"+
				"同城交易,金额,用途,大额实时,备注,电子信箱,顺序号)"+
				"values('"+sqlStr(strZlbt)+"',@xyzh,@skzh,"+
				"@skyh,@skdw,@skhhh,@hrdd,@tcjy,@je,"+
				"@yt,@dess,@bz,@dzxx,@sxh)";
			bool saved=DbHelper(strSql1);
			SelectData();
			dataGrid1.CurrentRowIndex=rowindex;
			return saved;
		}
		/// <summary>
		/// 获得本指令下的最大顺序
		/// </summary>
		/// <returns></returns>
		private int getMaxSxh()
		{
			// Stays 0 when the instruction has no lines, so the first added line gets 1.
			int num=0;
			string strSql="select 顺序号 from Payment2 where 指令标题='"+sqlStr(strZlbt)+"' order by 顺序号";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strSql);
			try
			{
				while(dr.Read())
				{
					// Rows come in ascending order, so the last one read is the maximum; GetInt32
					// expects an integer 顺序号 column.
					num=dr.GetInt32(0);
				}
				return num;
			}
			finally
			{
				dr.Close();
			}
		}
		/// <summary>
		/// 获得当前顺序，以便在那一行插入
		/// </summary>
		/// <returns></returns>
		private int CurrentSxh()
		{
			int rowindex=dataGrid1.CurrentRowIndex;
			int num=ds.Tables[0].Columns.Count;
			// Column num-2 is 顺序号, the second to last after AutoId added ID.
			int currenum=Convert.ToInt32(dataGrid1[rowindex,num-2]);//当前指令顺序
			return currenum;
		}
		/// <summary>
		/// 获得指令顺序=(增加：最大顺序+1，插入：本指令+1)
		/// </summary>
		/// <returns></returns>
		private string getSxh()
		{
			int currenum=0;
			// An add goes after the current maximum; an update keeps the row's number and an
			// insert takes the selected row's number.
			if(flag==0)
			{
				currenum=getMaxSxh()+1;
			}
			else
			{
				currenum=CurrentSxh();
			}			
			return currenum.ToString();
		}
		#endregion
		private int getStrLength(string str)
		{
			// Counts bytes in the system's default ANSI encoding, so under a two-byte code page
			// 兴业银行 counts as 8 bytes rather than 4 characters.
			return System.Text.Encoding.Default.GetByteCount(str);
		}
		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string sqlStr(string str)
		{
			if(str==null)
				return str;
			// Doubling single quotes keeps a value like O'Brien inside its SQL string literal;
			// null passes through unchanged.
			return str.Replace("'","''");
		}
		#region  数据合法性
		/// <summary>
		/// Checks the fields in screen order, shows the first problem, focuses that field and
		/// returns false. The byte limits follow getStrLength, so they are tighter than the
		/// character MaxLength for non-ASCII text.
		/// </summary>
		private bool isLegal()//数据合法性
		{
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
			if(txtSkyh.Text.Trim().Length==0 && !checkBox1.Checked)	//判断收款人银行
			{
				MessageBox.Show("收款银行不能为空","提示");
				txtSkyh.Focus();
				return false;
			}
			if (getStrLength(txtSkyh.Text.Trim())>50 && !checkBox1.Checked)
			{
				MessageBox.Show("收款银行应不超过50个字节","提示");
				txtSkyh.Focus();
				return false;
			}
			if(txtSkdw.Text.Trim().Length==0)
			{
				MessageBox.Show("收款人不能为空","提示");
				txtSkdw.Focus();
				return false;
			}
			if(getStrLength(txtSkdw.Text.Trim())>50)
			{
				MessageBox.Show("收款人应不超过50个字节","提示");
				txtSkdw.Focus();
				return false;
			}			
			if(txtHrdd.Text.Trim().Length==0 && !checkBox1.Checked && radioButton2.Checked)
			{
				MessageBox.Show("汇入地点不能为空","提示");
				txtHrdd.Focus();
				return false;
			}
			if(getStrLength(txtHrdd.Text.Trim())>30 && !checkBox1.Checked && radioButton2.Checked)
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
			// Substring(1) drops the currency symbol that txtJe_Leave adds, for example 1,234.50
			// is left; if the symbol is missing, the first digit is dropped instead.
			if(!decimal.TryParse(txtJe.Text.Trim().Substring(1),out je))
			{
				MessageBox.Show("金额格式不对！","提示");
				txtJe.Focus();
				return false;
			}
			if(getStrLength(je.ToString())>15)
			{
				MessageBox.Show("金额应不超过15个字节","提示");
				txtJe.Focus();
				return false;
			}
			// Checks the combo first, then the custom text when the last item is selected.
			if(this.comboYt.Text.Trim().Length==0)
			{
				MessageBox.Show("用途不能为空","提示");
				comboYt.Focus();
				return false;
			}
			if(this.txtYt.Visible)
			{
				if(this.txtYt.Text.Trim()=="")
				{
					MessageBox.Show("用途不能为空","提示");
					txtYt.Focus();
					return false;
				}
			}
			if(this.txtYt.Visible)
			{
				if(getStrLength(txtYt.Text.Trim())>30)
				{
					MessageBox.Show("用途不超过30个字节","提示");
					comboYt.Focus();
					return false;
				}
			}
			if(getStrLength(this.txtBz.Text.Trim())>50)
			{
				MessageBox.Show("备注不超过50个字节","提示");
				txtBz.Focus();
				return false;
			}
			if(getStrLength(this.txtDzxx.Text.Trim())>50)
			{
				MessageBox.Show("电子信箱不超过50个字节","提示");
				txtBz.Focus();
				return false;	
			}
			return true;
		}
		#endregion		
		private void btOk_Click(object sender, System.EventArgs e)
		{
			if(!isLegal())
			{
				return ;
			}
			// A known account with a different payee stops the save; an unknown account passes and
			// is offered to Add_wlzh later.
			if(!checkSkdw())
				return ;
			// Add stays in edit mode with cleared fields so that several lines can be entered in a
			// row; update and insert go back to browse mode.
			if(flag==0)//增加
			{
				if(!DbInsert())
					return;
				Add_wlzh();//在往来账户中增加新记录
				this.EditModel(true);
				this.clear();
			}
			else if(flag==1)//修改
			{
				if(!DbUpdate())
					return;
				Add_wlzh();//在往来账户中增加新记录
				fill();
				txtZdbh.Clear();
				EditModel(false);
			}
			else//插入
			{
				if(!DbCr())
					return;
				Add_wlzh();//在往来账户中增加新记录
				fill();
				txtZdbh.Clear();
				EditModel(false);
			}
		}
		/// <summary>
		/// 检验收款账户与收款人是否相对应
		/// </summary>
		private bool checkSkdw()
		{
			string strsql="select 收款账号,收款单位 from Company2 where 收款"+
				"账号='"+sqlStr(txtSkzh.Text.Trim())+"'";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strsql);
			try
			{
				// Only the first matching Company2 row is compared; no row at all counts as a
				// match.
				while(dr.Read())
				{
					if (dr.GetString(1) == txtSkdw.Text.Trim())
					{
						return true;
					}
					else
					{
						MessageBox.Show("输入的“收款人”与“收款账号”不对应！", "提示");
						txtSkdw.Focus();
						return false;
					}
				}
				return true;
			}
			finally
			{
				dr.Close();
			}
		}
		/// <summary>
		/// 检验收款账户是否存在
		/// </summary>
		private bool isExist()
		{
			string strsql="select 收款账号 from Company2 where 收款"+
				"账号='"+sqlStr(txtSkzh.Text.Trim())+"'";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strsql);
			try
			{
				while(dr.Read())
				{
					return true;
				}
				return false;
			}
			finally
			{
				dr.Close();
			}
		}
		private void Add_wlzh()
		{
			// Offers to store a new payee only when its account is not yet in Company2; a failure
			// here is only shown and does not undo the saved payment line.
			if(!isExist())
			{
				DialogResult result=MessageBox.Show("你输入了一个新的“往来账户”，是"+
					"否增加到是否增加到往来账户表中？","提示",MessageBoxButtons.YesNo);
				if(result==DialogResult.Yes)
				{
                    string conn = AccessDbHelper.strConn;
					string strSql="insert into Company2(收款账号,收款银行,收款单位,"+
						"汇入地点,兴业账号,电子信箱)values(@skzh,@skyh,@skdw,@hrdd,@xyzh,@dzxx)";
					OleDbConnection cnn=new OleDbConnection(conn);
					OleDbCommand cmd=new OleDbCommand(strSql,cnn);
		
					cmd.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
					// Uses the same 兴业 rules as DbHelper: fixed bank name and an empty 汇入地点.
					if(checkBox1.Checked)
					{
						cmd.Parameters["@xyzh"].Value="是";
						cmd.Parameters["@skzh"].Value=this.txtSkzh.Text.Trim();
						cmd.Parameters["@skyh"].Value="兴业银行";
						cmd.Parameters["@skdw"].Value=this.txtSkdw.Text.Trim();
						cmd.Parameters["@hrdd"].Value="";
					}
					else
					{
						cmd.Parameters["@xyzh"].Value="否";
						cmd.Parameters["@skzh"].Value=this.txtSkzh.Text.Trim();
						cmd.Parameters["@skyh"].Value=this.txtSkyh.Text.Trim();
						cmd.Parameters["@skdw"].Value=this.txtSkdw.Text.Trim();
						if(radioButton1.Checked)//同城转账
						{
							cmd.Parameters["@hrdd"].Value="";
						}
						else//异地汇款
						{
							cmd.Parameters["@hrdd"].Value=this.txtHrdd.Text.Trim();
						}
					}
					cmd.Parameters["@dzxx"].Value=this.txtDzxx.Text.Trim();//电子信箱
			
					try
					{
						cnn.Open();
						cmd.ExecuteNonQuery();
					}
					catch(OleDbException ex)
					{
						MessageBox.Show(ex.Message);
					}
					finally
					{
						cnn.Close();
					}
				}
			}
		}
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Returning to browse mode refills the fields from the selected row; txtZdbh is
			// cleared because fill does not set it.
			EditModel(false);
			fill();
			txtZdbh.Clear();
		}
		private void btXz_Click(object sender, System.EventArgs e)
		{
			// The picker gets this form so it can write into the public payee text boxes.
			netbank.Wlzhxz2 wlzhxz=new Wlzhxz2(this);
            txtSkzh.Focus();
            wlzhxz.ShowDialog();
		}
		#endregion
		private void txtJe_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Lets digits and control keys through, and a dot only while the text has none yet.
			if(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar))
				;
			else if(e.KeyChar.ToString()==".")
			{
				int length=this.txtJe.Text.Length;
				for(int i=0;i<length;i++)
				{
					string str=this.txtJe.Text.Substring(i,1);
					if(str==".")
					{
						e.Handled=true;
						return;
					}					
				}
			}
			else
			{
				e.Handled=true;
			}
		}

		private void txtJe_Enter(object sender, System.EventArgs e)
		{
			if(this.txtJe.ReadOnly)
				return ;
			string str=this.txtJe.Text;
			if(str.Length>0)
			{
				// Removes the currency symbol on entry so the plain number can be edited; if the
				// parse fails, the text is left as it is.
				if(str.Substring(0,1)=="￥")
				{
					try
					{
						this.txtJe.Text=decimal.Parse(str.Substring(1)).ToString();
					}
					catch{}				
				}
			}
		}

		private void txtJe_Leave(object sender, System.EventArgs e)
		{
			if(this.txtJe.ReadOnly)
				return ;
			string str=this.txtJe.Text;
			if(str.Length>0)
			{
				// Adds the currency format on exit; text that does not parse shows an error and
				// keeps the focus in the box.
				if(str.Substring(0,1)!="￥")
				{
					try
					{
						this.txtJe.Text=String.Format("{0:c}",decimal.Parse(str));
					}
					catch(Exception ex)
					{
						MessageBox.Show("\"金额\"" + ex.Message);
						this.txtJe.Focus();
					}
				}
			}
		}

		private void dataGrid1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// During add or insert a grid click must not overwrite the typed entry; during update
			// it loads the clicked row.
			if(btOk.Enabled)
			{
				if(flag==0 || flag==2)
				{
					return;
				}
			}
			this.fill();
			if(!btOk.Enabled)
			{
				btPrv.Enabled=true;
				btNext.Enabled=true;
			}
		}		

		private void btFirst_Click(object sender, System.EventArgs e)
		{
			this.dataGrid1.CurrentRowIndex=0;
			fill();
			this.btPrv.Enabled=false;
			this.btNext.Enabled=true;
		}

		private void btPrv_Click(object sender, System.EventArgs e)
		{
			// Below row 1 the selection stays at 0 and Previous turns off; every move turns Next
			// back on.
			if(dataGrid1.CurrentRowIndex<1)
			{
				dataGrid1.CurrentRowIndex=0;
				this.btPrv.Enabled=false;
			}
			else
			{
				dataGrid1.CurrentRowIndex-=1;
			}
			fill();
			this.btNext.Enabled=true;
		}

		private void btNext_Click(object sender, System.EventArgs e)
		{
			// At the last row the selection stays put and Next turns off.
			if(dataGrid1.CurrentRowIndex>=dt.Rows.Count-1)
			{
				dataGrid1.CurrentRowIndex=dt.Rows.Count-1;
				this.btNext.Enabled=false;
			}
			else
			{
				dataGrid1.CurrentRowIndex+=1;
			}
			fill();
			this.btPrv.Enabled=true;
		}

		private void btLast_Click(object sender, System.EventArgs e)
		{
			this.dataGrid1.CurrentRowIndex=dt.Rows.Count-1;
			fill();
			this.btNext.Enabled=false;
			this.btPrv.Enabled=true;
		}

		private void txtZdbh_TextChanged(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// ENTER事件，查询信息
		/// </summary>
		private void txtZdbh_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter looks up Company2 by 自定编号 and copies the first match into the payee fields;
			// the transfer-type buttons are not changed.
			if(txtZdbh.Text.Trim()=="")
				{
					return;
				}
			if(e.KeyCode==Keys.Enter)
			{
				string strsql="select 收款账号,收款银行,收款单位,汇入地点,兴业账号,电子"+
					"信箱 from Company2 where 自定编号='"+sqlStr(txtZdbh.Text.Trim())+"'";
				OleDbDataReader dr=AccessDbHelper.ExecuteReader(strsql);				
				while(dr.Read())
				{
					txtSkzh.Text=dr.GetString(0);
					txtSkyh.Text=dr.GetString(1);
					txtSkdw.Text=dr.GetString(2);
					txtHrdd.Text=dr.GetString(3);
					// Column 5 is 电子信箱 and column 4 is the 兴业 flag, in the order of the select
					// list.
					txtDzxx.Text=dr.GetString(5);
					if(dr.GetString(4)=="是")
					{
						checkBox1.Checked=true;
					}
					else
					{
						checkBox1.Checked=false;
					}
					return;
				}
				MessageBox.Show("不存在的自定编号","提示");
			}
		}

		private void txtZdbh_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a field starts update mode on the selected row; btUpdate_Click does
			// nothing if an edit is already open.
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

        private void txtYt_DoubleClick(object sender, System.EventArgs e)
        {
            btUpdate_Click(null, null);
            txtYt.Focus();
        }

        private void comboYt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The last item is the free-text choice, which shows txtYt for typed input.
            if (comboYt.SelectedIndex == comboYt.Items.Count - 1)
                this.txtYt.Visible = true;
            else
                txtYt.Visible = false;
        }

        private void txtDzxx_DoubleClick(object sender, System.EventArgs e)
        {
            btUpdate_Click(null, null);
            txtDzxx.Focus();
        }

        private void txtYhhh_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)//只能输入数字
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private void txtDzxx_Leave(object sender, System.EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb.Text != string.Empty)
            {
                if (tb.Text.IndexOf("@") < 1 || tb.Text.IndexOf(".") < 1)
                {
                    MessageBox.Show("邮箱格式不正确", "提示");
                    tb.Focus();
                }
            }
        }

        private void txtYhhh_Leave(object sender, System.EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb != null)
            {
                if (tb.Text != string.Empty)
                {
                    // Keypress and MaxLength already restrict the box to at most 12 digits, so
                    // this catches shorter entries, such as 11 digits.
                    if (tb.Text.Trim().Length != 12)
                    {
                        MessageBox.Show("银行行号应为12位数字", "提示");
                        tb.Focus();
                    }
                }
            }
        }
	}
}
