/*
 * Lists the Payment3 rows that belong to one instruction title in a read-only grid, shows the
 * current row in the edit controls, and writes added, changed, inserted and deleted rows back
 * through OleDb. On load the form reloads the rows, renumbers them, styles the grid, fills the
 * purpose list, switches to view mode and copies the current row into the controls. The add,
 * insert and modify buttons set flag to 0, 2 or 1 and unlock the controls. The OK button then
 * validates the input and runs the matching write, which may also add the account to Company3 and
 * the purpose to Use3. Every reload also refreshes the opener's grid and totals. Grid positions
 * stay tied to table rows: the second-to-last column holds 顺序号 and the last holds the row's
 * original 编号.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
namespace netbank.Plskgl
{
	public class Plskmx : System.Windows.Forms.Form
	{
		public System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.ComboBox comboYt;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btDel;
		private System.Windows.Forms.Button btUpdate;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.TextBox txtBz;
		private System.Windows.Forms.TextBox txtJe;
		private System.Windows.Forms.Button btXz;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Rebuilt by every SelectData call; after AutoId its first table has one extra trailing
		/// "ID" column.
		/// </summary>
		public System.Data.DataSet ds;
		/// <summary>
		/// Always the same table as ds.Tables[0]; row counts for navigation and empty checks come
		/// from here.
		/// </summary>
		public System.Data.DataTable dt;
		public string strZlbt; //指令标题
        /// <summary>
        /// Parent form whose grid and totals are refreshed after each reload, and whose flag
        /// decides the start mode on load.
        /// </summary>
        private Plskgl opener;
		private System.Windows.Forms.Button btFirst;
		private System.Windows.Forms.Button btNext;
		private System.Windows.Forms.Button btLast;
		private System.Windows.Forms.Button btPrv;
		

		
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		//显示方式 0=新增，1=修改，2=插入
		private int flag=0;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label labZt;
		private System.Windows.Forms.Button btCr;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		public System.Windows.Forms.TextBox txtFkdw;
		public System.Windows.Forms.TextBox txtFkzh;
		public System.Windows.Forms.TextBox txtDzxx;
		public System.Windows.Forms.TextBox txtDwdz;
        public System.Windows.Forms.TextBox txtFkyh;
        private System.Windows.Forms.TextBox txtZdbh;
        private System.Windows.Forms.TextBox txtHtbh;
        public System.Windows.Forms.ComboBox comboXyzh;
        private System.Windows.Forms.Label label12;
        public System.Windows.Forms.ComboBox comboTsyl;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        public System.Windows.Forms.TextBox txtYwdm;
        public System.Windows.Forms.TextBox txtYwdm1;
        public System.Windows.Forms.TextBox txtYhhh;
        private System.Windows.Forms.Label label11;

		
        /// <summary>
        /// strZlbt is stored before InitializeComponent, and the Load handler uses it as the filter
        /// for every query.
        /// </summary>
        public Plskmx(string zlbt, Plskgl opener)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			strZlbt=zlbt;
            this.opener = opener;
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
        #region 窗体设计器生成的代码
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
            this.label11 = new System.Windows.Forms.Label();
            this.txtYhhh = new System.Windows.Forms.TextBox();
            this.txtFkyh = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtBz = new System.Windows.Forms.TextBox();
            this.txtJe = new System.Windows.Forms.TextBox();
            this.txtFkdw = new System.Windows.Forms.TextBox();
            this.txtFkzh = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtYwdm1 = new System.Windows.Forms.TextBox();
            this.txtYwdm = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.comboTsyl = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboXyzh = new System.Windows.Forms.ComboBox();
            this.txtHtbh = new System.Windows.Forms.TextBox();
            this.txtZdbh = new System.Windows.Forms.TextBox();
            this.txtDwdz = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtDzxx = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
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
            this.dataGrid1.Size = new System.Drawing.Size(648, 192);
            this.dataGrid1.TabIndex = 1;
            this.dataGrid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseUp);
            // 
            // btXz
            // 
            this.btXz.Location = new System.Drawing.Point(512, 92);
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
            this.btFirst.Location = new System.Drawing.Point(584, 216);
            this.btFirst.Name = "btFirst";
            this.btFirst.Size = new System.Drawing.Size(80, 23);
            this.btFirst.TabIndex = 44;
            this.btFirst.Text = "第一条";
            this.btFirst.Click += new System.EventHandler(this.btFirst_Click);
            // 
            // btNext
            // 
            this.btNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btNext.Location = new System.Drawing.Point(584, 264);
            this.btNext.Name = "btNext";
            this.btNext.Size = new System.Drawing.Size(80, 23);
            this.btNext.TabIndex = 46;
            this.btNext.Text = "下一条";
            this.btNext.Click += new System.EventHandler(this.btNext_Click);
            // 
            // btLast
            // 
            this.btLast.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btLast.Location = new System.Drawing.Point(584, 288);
            this.btLast.Name = "btLast";
            this.btLast.Size = new System.Drawing.Size(80, 23);
            this.btLast.TabIndex = 47;
            this.btLast.Text = "最后一条";
            this.btLast.Click += new System.EventHandler(this.btLast_Click);
            // 
            // btPrv
            // 
            this.btPrv.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btPrv.Location = new System.Drawing.Point(584, 240);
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
            this.btAdd.Location = new System.Drawing.Point(584, 424);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(80, 23);
            this.btAdd.TabIndex = 20;
            this.btAdd.Text = "增加";
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btUpdate
            // 
            this.btUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btUpdate.Location = new System.Drawing.Point(584, 472);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Size = new System.Drawing.Size(80, 23);
            this.btUpdate.TabIndex = 21;
            this.btUpdate.Text = "修改";
            this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
            // 
            // btDel
            // 
            this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btDel.Location = new System.Drawing.Point(584, 496);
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
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.txtYhhh);
            this.panel1.Controls.Add(this.txtFkyh);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Location = new System.Drawing.Point(280, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(264, 72);
            this.panel1.TabIndex = 42;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 40);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(72, 23);
            this.label11.TabIndex = 15;
            this.label11.Text = "银行行号：";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtYhhh
            // 
            this.txtYhhh.Location = new System.Drawing.Point(80, 39);
            this.txtYhhh.MaxLength = 12;
            this.txtYhhh.Name = "txtYhhh";
            this.txtYhhh.Size = new System.Drawing.Size(168, 21);
            this.txtYhhh.TabIndex = 14;
            this.txtYhhh.Text = "";
            this.txtYhhh.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtYhhh_KeyPress_1);
            this.txtYhhh.Leave += new System.EventHandler(this.txtYhhh_Leave);
            // 
            // txtFkyh
            // 
            this.txtFkyh.Location = new System.Drawing.Point(80, 8);
            this.txtFkyh.MaxLength = 50;
            this.txtFkyh.Name = "txtFkyh";
            this.txtFkyh.Size = new System.Drawing.Size(168, 21);
            this.txtFkyh.TabIndex = 13;
            this.txtFkyh.Text = "";
            this.txtFkyh.DoubleClick += new System.EventHandler(this.txtFkyh_DoubleClick);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 2;
            this.label3.Text = "付款银行：";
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
            // txtFkdw
            // 
            this.txtFkdw.Location = new System.Drawing.Point(88, 90);
            this.txtFkdw.MaxLength = 50;
            this.txtFkdw.Name = "txtFkdw";
            this.txtFkdw.Size = new System.Drawing.Size(168, 21);
            this.txtFkdw.TabIndex = 15;
            this.txtFkdw.Text = "";
            this.txtFkdw.DoubleClick += new System.EventHandler(this.txtFkdw_DoubleClick);
            // 
            // txtFkzh
            // 
            this.txtFkzh.Location = new System.Drawing.Point(360, 90);
            this.txtFkzh.MaxLength = 30;
            this.txtFkzh.Name = "txtFkzh";
            this.txtFkzh.Size = new System.Drawing.Size(168, 21);
            this.txtFkzh.TabIndex = 35;
            this.txtFkzh.Text = "";
            this.txtFkzh.DoubleClick += new System.EventHandler(this.txtFkzh_DoubleClick);
            this.txtFkzh.Leave += new System.EventHandler(this.txtFkzh_Leave);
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
            this.label2.Location = new System.Drawing.Point(16, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 23);
            this.label2.TabIndex = 30;
            this.label2.Text = "付款单位：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(288, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 23);
            this.label1.TabIndex = 29;
            this.label1.Text = "付款账号：";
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtYwdm1);
            this.groupBox1.Controls.Add(this.txtYwdm);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.comboTsyl);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.comboXyzh);
            this.groupBox1.Controls.Add(this.txtHtbh);
            this.groupBox1.Controls.Add(this.txtZdbh);
            this.groupBox1.Controls.Add(this.txtDwdz);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.txtDzxx);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btXz);
            this.groupBox1.Controls.Add(this.txtFkdw);
            this.groupBox1.Controls.Add(this.txtFkzh);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Location = new System.Drawing.Point(16, 208);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(552, 224);
            this.groupBox1.TabIndex = 50;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "收款人";
            // 
            // txtYwdm1
            // 
            this.txtYwdm1.Location = new System.Drawing.Point(360, 189);
            this.txtYwdm1.MaxLength = 50;
            this.txtYwdm1.Name = "txtYwdm1";
            this.txtYwdm1.Size = new System.Drawing.Size(168, 21);
            this.txtYwdm1.TabIndex = 66;
            this.txtYwdm1.Text = "";
            // 
            // txtYwdm
            // 
            this.txtYwdm.Location = new System.Drawing.Point(88, 189);
            this.txtYwdm.MaxLength = 50;
            this.txtYwdm.Name = "txtYwdm";
            this.txtYwdm.Size = new System.Drawing.Size(168, 21);
            this.txtYwdm.TabIndex = 65;
            this.txtYwdm.Text = "";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(288, 189);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(80, 23);
            this.label15.TabIndex = 64;
            this.label15.Text = "业务代码1：";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(16, 189);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(80, 23);
            this.label14.TabIndex = 63;
            this.label14.Text = "业务代码：";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboTsyl
            // 
            this.comboTsyl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTsyl.Items.AddRange(new object[] {
            "0-系统内",
            "1-小额批量"});
            this.comboTsyl.Location = new System.Drawing.Point(360, 123);
            this.comboTsyl.Name = "comboTsyl";
            this.comboTsyl.Size = new System.Drawing.Size(168, 20);
            this.comboTsyl.TabIndex = 60;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(288, 124);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(80, 23);
            this.label12.TabIndex = 59;
            this.label12.Text = "托收邮路：";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboXyzh
            // 
            this.comboXyzh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboXyzh.Items.AddRange(new object[] {
            "0-兴业账户",
            "1-同城他行",
            "2-异地他行"});
            this.comboXyzh.Location = new System.Drawing.Point(160, 24);
            this.comboXyzh.Name = "comboXyzh";
            this.comboXyzh.Size = new System.Drawing.Size(96, 20);
            this.comboXyzh.TabIndex = 56;
            this.comboXyzh.SelectedIndexChanged += new System.EventHandler(this.comboXyzh_SelectedIndexChanged);
            // 
            // txtHtbh
            // 
            this.txtHtbh.Location = new System.Drawing.Point(88, 57);
            this.txtHtbh.Name = "txtHtbh";
            this.txtHtbh.Size = new System.Drawing.Size(168, 21);
            this.txtHtbh.TabIndex = 55;
            this.txtHtbh.Text = "";
            this.txtHtbh.DoubleClick += new System.EventHandler(this.txtHtbh_DoubleClick);
            // 
            // txtZdbh
            // 
            this.txtZdbh.Location = new System.Drawing.Point(88, 24);
            this.txtZdbh.Name = "txtZdbh";
            this.txtZdbh.Size = new System.Drawing.Size(64, 21);
            this.txtZdbh.TabIndex = 12;
            this.txtZdbh.Text = "";
            this.txtZdbh.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtZdbh_KeyDown);
            this.txtZdbh.TextChanged += new System.EventHandler(this.txtZdbh_TextChanged);
            this.txtZdbh.DoubleClick += new System.EventHandler(this.txtZdbh_DoubleClick);
            this.txtZdbh.Leave += new System.EventHandler(this.txtZdbh_Leave);
            // 
            // txtDwdz
            // 
            this.txtDwdz.Location = new System.Drawing.Point(88, 156);
            this.txtDwdz.MaxLength = 50;
            this.txtDwdz.Name = "txtDwdz";
            this.txtDwdz.Size = new System.Drawing.Size(440, 21);
            this.txtDwdz.TabIndex = 54;
            this.txtDwdz.Text = "";
            this.txtDwdz.DoubleClick += new System.EventHandler(this.txtDwdz_DoubleClick);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(16, 156);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 23);
            this.label10.TabIndex = 53;
            this.label10.Text = "单位地址：";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDzxx
            // 
            this.txtDzxx.Location = new System.Drawing.Point(88, 123);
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
            this.label9.Location = new System.Drawing.Point(16, 123);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 23);
            this.label9.TabIndex = 51;
            this.label9.Text = "电子信箱：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(16, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 23);
            this.label4.TabIndex = 49;
            this.label4.Text = "合同编号：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.groupBox2.Location = new System.Drawing.Point(16, 440);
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
            this.labZt.Location = new System.Drawing.Point(584, 354);
            this.labZt.Name = "labZt";
            this.labZt.Size = new System.Drawing.Size(80, 23);
            this.labZt.TabIndex = 56;
            this.labZt.Text = "状态：查看";
            this.labZt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btCr
            // 
            this.btCr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btCr.Location = new System.Drawing.Point(584, 448);
            this.btCr.Name = "btCr";
            this.btCr.Size = new System.Drawing.Size(80, 23);
            this.btCr.TabIndex = 57;
            this.btCr.Text = "插入";
            this.btCr.Click += new System.EventHandler(this.btCr_Click);
            // 
            // Plskmx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(682, 535);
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
            this.Name = "Plskmx";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "生成批量支付指令";
            this.Load += new System.EventHandler(this.Plskmx_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

      
		/// <summary>
		/// Order matters here: tableStyle needs dt from SelectData, and fill needs the bound grid
		/// and the purpose items.
		/// </summary>
		private void Plskmx_Load(object sender, System.EventArgs e)
		{
			SelectData();
			tableStyle();	
		    BindComboBox();
			EditModel(false);
			fill();
			// When the opener's flag is 0 the window only takes the title as its caption; any
			// other value opens the form straight into add mode.
			if(opener.flag == 0)
			{
                this.Text = strZlbt;
			}
			else
			{
				btAdd_Click(null,null);
			}


		}

		//创建带参数的命令
		private OleDbCommand CreateCommand(string strSql, params object[] values)
		{
			// OleDb binds parameters by position, not by name, so values[i] must follow the order
			// of the placeholders in strSql; the generated names @p0, @p1 … only label them.
			OleDbCommand cmd=new OleDbCommand(strSql,new OleDbConnection(AccessDbHelper.strConn));
			for(int i=0;i<values.Length;i++)
				cmd.Parameters.Add(new OleDbParameter("@p"+i,values[i]));
			return cmd;
		}

		//带参数查询，读取器关闭时关闭连接
		private OleDbDataReader ExecuteReader(string strSql, params object[] values)
		{
			OleDbCommand cmd=CreateCommand(strSql,values);
			cmd.Connection.Open();
			// The connection stays open while the reader is used and closes only when the caller
			// closes the reader.
			return cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}

		//带参数执行
		private void ExecuteNonQuery(string strSql, params object[] values)
		{
			OleDbCommand cmd=CreateCommand(strSql,values);
			try
			{
				cmd.Connection.Open();
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

		//带参数填充数据集
		private DataSet ExecuteDataSet(string strSql, params object[] values)
		{
			DataSet result=new DataSet();
			// The adapter opens the closed connection for the fill and closes it again afterwards.
			new OleDbDataAdapter(CreateCommand(strSql,values)).Fill(result);
			return result;
		}
		
		//查询数据
		public void SelectData()
		{
			// Column order is relied on by index elsewhere: 金额 is column 9 and 兴业账号 column 6, and
			// 顺序号 ends up second to last once AutoId appends ID.
			string data="select 编号,合同编号,付款账号,付款单位,单位地址,托收邮路,兴业账号,付款银行,付款银行行号,金额,用途,业务代码,业务代码1,备注,电子信箱,顺序号 "+
						"from Payment3 where 指令标题=@zlbt order by 顺序号";
			ds=ExecuteDataSet(data,strZlbt);
            dataGrid1.Enabled=true;
			dataGrid1.DataSource=ds.Tables[0];
			// AutoId must run after the grid is bound to this table, so that the renumbered values
			// appear in it.
			dt=ds.Tables[0];
			//自动编号
			AutoId();

			//更新主窗口
			// The opener's row position is read before its reload and written back after ShowTotal,
			// so the main window keeps its selection.
			int idx=opener.dataGrid1.CurrentRowIndex;
			opener.SelectData();
			opener.ShowTotal();
			opener.dataGrid1.CurrentRowIndex=idx;

		}
		//自动编号
		private void AutoId()
		{
			//增加一新列记录以前的ID
			DataColumn dcID=new DataColumn("ID",typeof(int));
			// The new column comes last, so later code finds the original key with Columns.Count-1
			// and 顺序号 with Columns.Count-2.
			ds.Tables[0].Columns.Add(dcID);

			int Count=ds.Tables[0].Rows.Count;	//统计记录数
			int Cols=ds.Tables[0].Columns.Count;	//统计总列数
			for(int i=0;i<Count;i++)
			{
				// Example: rows whose 编号 are 7, 12 and 30 show 1, 2 and 3 in column 0, and 7, 12
				// and 30 move to the ID column. Deletes and updates use that ID column.
				ds.Tables[0].Rows[i][Cols-1]=ds.Tables[0].Rows[i][0];	//把原ID放到最后
				ds.Tables[0].Rows[i][0]=i+1;							//序号 从1开始
			}
		}
		//设置表格风格
		private void tableStyle()
		{
            DataGridTableStyle myGrid=new DataGridTableStyle();
			// The style maps to dt's table name, so it applies to the bound table; the column
			// styles are read right after Add, and the indexes below match the select list.
			myGrid.MappingName=dt.TableName;
            myGrid.AllowSorting = false;
			dataGrid1.TableStyles.Add(myGrid);

			// Index 5 (托收邮路), 7 (付款银行), 8 and 11–14 keep their default width.
			GridColumnStylesCollection myCol=dataGrid1.TableStyles[0].GridColumnStyles;
			myCol[0].Width=50;			//序号
			myCol[1].Width=80;			//合同编号	
			myCol[2].Width=120;			//付款账号
			myCol[3].Width=150;			//付款单位
			myCol[4].Width=200;		    //单位地址
			myCol[6].Width=120;			//兴业账号
			myCol[9].Width=120;			//金额
			myCol[10].Width=120;			//用途
			
			//隐藏不显示的列 顺序号，编号
			myCol[ds.Tables[0].Columns.Count-2].Width=0;
			myCol[ds.Tables[0].Columns.Count-1].Width=0;

			//设置空行的显示为
			for (int i=0;i<ds.Tables[0].Columns.Count ;i++)
			{
				DataGridTextBoxColumn txtCol=(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i]; 
				txtCol.NullText="";
			}

            //设置显示时，金额的格式要求是　c
            DataGridTextBoxColumn jeColumn = (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[9];
            // "c" uses the current culture's currency format, the same format that txtJe_Leave and
            // fill put into the amount box.
            jeColumn.Format = "c";
		}

		//绑定下拉列表
		private void BindComboBox()
		{	
			string strSql="select 用途 from Use3 ";
			// Items are cleared and refilled from every Use3 row, so calling this again after
			// Add_yt shows a newly added purpose.
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strSql);
			comboYt.Items.Clear();
			while(dr.Read())
			{
				comboYt.Items.Add(dr.GetString(0));
			}
		}

		//设置编辑方式
		private void EditModel(bool bl)
		{		
			// bl true is edit mode: navigation and record buttons lock, OK, Cancel and the account
			// picker unlock, and the input fields become writable with a white background. bl
			// false reverses all of this, shows the Info background and sets the status label back
			// to view.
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
            txtHtbh.ReadOnly = !bl;
			txtFkzh.ReadOnly=!bl;
			txtFkyh.ReadOnly=!bl;
            txtYhhh.ReadOnly = !bl;
            comboTsyl.Enabled = bl;
			txtFkdw.ReadOnly=!bl;
			txtDwdz.ReadOnly=!bl;
			txtDzxx.ReadOnly=!bl;
			txtJe.ReadOnly=!bl;
			txtBz.ReadOnly=!bl;
            txtYwdm.ReadOnly = !bl;
            txtYwdm1.ReadOnly = !bl;
            comboYt.Enabled = bl;
            comboXyzh.Enabled = bl;

			// Only the false branch resets labZt; in edit mode the calling handler sets the status
			// text itself.
			if(bl)
			{
                txtZdbh.BackColor = Color.White;
                txtHtbh.BackColor = Color.White;
				txtFkzh.BackColor=Color.White;
                txtFkyh.BackColor = Color.White;
                txtYhhh.BackColor = Color.White;
				txtFkdw.BackColor=Color.White;
				txtDwdz.BackColor=Color.White;
				txtDzxx.BackColor=Color.White;
                txtYwdm.BackColor = Color.White;
                txtYwdm1.BackColor = Color.White;
				txtJe.BackColor=Color.White;
				txtBz.BackColor=Color.White;
                comboYt.BackColor = Color.White;
                comboXyzh.BackColor = Color.White;
                comboTsyl.BackColor = Color.White;
			}
			else
			{
				labZt.Text="状态：查看";
                txtZdbh.BackColor = SystemColors.Info;
                txtHtbh.BackColor = SystemColors.Info;
				txtFkzh.BackColor=SystemColors.Info;
                txtFkyh.BackColor = SystemColors.Info;
                txtYhhh.BackColor = SystemColors.Info;
				txtFkdw.BackColor=SystemColors.Info;
				txtDwdz.BackColor=SystemColors.Info;
				txtDzxx.BackColor=SystemColors.Info;
                txtYwdm.BackColor = SystemColors.Info;
                txtYwdm1.BackColor = SystemColors.Info;
				txtJe.BackColor=SystemColors.Info;
				txtBz.BackColor=SystemColors.Info;
                comboYt.BackColor = SystemColors.Info;
                comboXyzh.BackColor = SystemColors.Info;
                comboTsyl.BackColor = SystemColors.Info;
			}
		}
		//清楚显示
		private void clear()
		{
            // The purpose text is cleared and the collection route is reset to its first item, so
            // a new record starts with route 0 unless the user changes it.
            txtZdbh.Focus();
            txtZdbh.Clear();
            txtHtbh.Clear();
			txtFkzh.Clear();
            comboXyzh.Text = "";
            txtFkyh.Clear();
            txtYhhh.Clear();
			txtFkdw.Clear();
			txtDwdz.Clear();
			txtDzxx.Clear();
			txtJe.Clear();
            txtYwdm.Clear();
            txtYwdm1.Clear();
            comboYt.Text = "";
            comboTsyl.SelectedIndex = 0;
			txtBz.Clear();
					
		}

		//与datagrid绑定
		private void fill()
		{
			// With no rows there is nothing to copy, so the controls are emptied instead.
			if(dt.Rows.Count==0)
			{
				clear();
				return ;
			}
			try
			{
				// The current row is taken from the grid's binding manager, so it follows
				// whichever row the grid has selected.
				BindingManagerBase bindManager = dataGrid1.BindingContext[dataGrid1.DataSource,dataGrid1.DataMember];
				DataRow dr = ((DataRowView)bindManager.Current).Row;

                // Stored account type "0" or "是" selects the first option, "1" and "2" select the
                // other two, and anything else puts a marker text in the combo.
                switch (dr["兴业账号"].ToString().Trim()) 
                {
                    case "0":
                    case "是":
                        comboXyzh.Text = "0-兴业账户";
                        break;
                    case "1":
                        comboXyzh.Text = "1-同城他行";
                        break;
                    case "2":
                        comboXyzh.Text = "2-异地他行";
                        break;
                    default:
                        comboXyzh.Text = "非法输入";
                        break;
                }

                txtHtbh.Text = dr["合同编号"].ToString();
				txtFkzh.Text = dr["付款账号"].ToString();
				txtFkdw.Text = dr["付款单位"].ToString();
				txtDwdz.Text = dr["单位地址"].ToString();
				txtFkyh.Text = dr["付款银行"].ToString();
                txtYhhh.Text = dr["付款银行行号"].ToString();
				txtDzxx.Text   = dr["电子信箱"].ToString();
				// The stored amount is parsed and shown in currency format; a value that does not
				// parse goes to the catch below and ends the copy for this row.
				txtJe.Text   = string.Format("{0:c}",decimal.Parse(dr["金额"].ToString()));			
				comboYt.Text = dr["用途"].ToString();
                // Example: "1" selects index 1; a numeric value of 2 or more leaves the previous
                // selection as it is; a non-numeric value clears the selection to -1.
                if (Common.Is_Number(dr["托收邮路"].ToString().Trim())) 
                {
                    if (Convert.ToInt32(dr["托收邮路"].ToString().Trim()) < 2)
                        comboTsyl.SelectedIndex = Convert.ToInt32(dr["托收邮路"].ToString().Trim());
                }
                else
                    comboTsyl.SelectedIndex = -1;
				
				txtYwdm.Text=dr["业务代码"].ToString();
				txtYwdm1.Text=dr["业务代码1"].ToString();
				txtBz.Text  = dr["备注"].ToString();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		//增加记录
		private void btAdd_Click(object sender, System.EventArgs e)
		{	
			// flag 0 makes OK append a new row at the end. The cancel button reads "结束" because
			// after each save the form stays in add mode for the next entry.
			EditModel(true);
			flag=0;
			clear();
			btCancel.Text="结束";
			labZt.Text="状态：增加";
		
		}
		//插入记录
		private void btCr_Click(object sender, System.EventArgs e)
		{
			// Insert needs a selected row, because the new row takes that row's 顺序号 and the rows
			// from there on are shifted.
			if(dataGrid1.CurrentRowIndex==-1)
			{
				MessageBox.Show("无位置可插入","提示");
				return ;
			}
			EditModel(true);
			flag=2;
			clear();
			btCancel.Text="取消";
			labZt.Text="状态：插入";
		}

		//修改记录
		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可修改！","提示");
				return ;
			}
			// Ignored while a form is already being edited, so the double-click shortcuts below
			// cannot restart an edit that is in progress.
			if(btOk.Enabled)
				return ;
			EditModel(true);
		    fill();
			txtZdbh.Focus();
			flag=1;	
			btCancel.Text="取消";
			labZt.Text="状态：修改";
		}

		//删除记录
		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可删除！","提示");
				return ;
			}
			//确认是否删除
			DialogResult dlgResult;
			dlgResult = MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(dlgResult == DialogResult.Yes)
			{
				//找到当前行
				int row=dataGrid1.CurrentRowIndex;
				//最后一列存储原id
				int CntCol=ds.Tables[0].Columns.Count;
				// The row is found through its hidden original 编号 in the last column, not through
				// the displayed number.
				string strSql="delete from Payment3 where 编号="+dataGrid1[row,CntCol-1].ToString();
				
				AccessDbHelper.ExecuteNonQuery(strSql);
			
				SelectData();
				// Example: deleting row 3 of 5 selects row 2 afterwards; deleting row 0 keeps
				// index 0, and fill clears the controls once the table is empty.
				if(row>0)
					row--;
				dataGrid1.CurrentRowIndex=row;
				fill();
			}
		
		}

		private bool DbHelper(string strSql)
		{
			string strCon=AccessDbHelper.strConn;
			OleDbConnection conn=new OleDbConnection(strCon);

			
			OleDbCommand cmd=new OleDbCommand(strSql,conn);
			// Parameters bind by position, so @zlbt is added only when the SQL has it (the
			// insert), and the other fifteen are added in the order both the insert and the update
			// use.
			if(strSql.IndexOf("@zlbt")>=0)
				cmd.Parameters.Add(new OleDbParameter("@zlbt",strZlbt));
			cmd.Parameters.Add(new OleDbParameter("@htbh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@fkzh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@fkdw",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@dwdz",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@tsyl",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@fkyh",OleDbType.Char,50));
            cmd.Parameters.Add(new OleDbParameter("@fkyhhh", OleDbType.Char, 50));
            cmd.Parameters.Add(new OleDbParameter("@je", OleDbType.Char, 50));			
			cmd.Parameters.Add(new OleDbParameter("@yt",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@ywdm",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@ywdm1",OleDbType.Char,50));
            cmd.Parameters.Add(new OleDbParameter("@bz", OleDbType.Char, 100));
			cmd.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@sxh",OleDbType.Char,50));

            // The first character of the account-type text decides: for type 0 the bank name is
            // fixed and the bank number is stored as null; other types take both from the text
            // boxes.
            if (comboXyzh.Text.Trim().Substring(0, 1) == "0")
            {
                cmd.Parameters["@xyzh"].Value = "0";
                cmd.Parameters["@fkyh"].Value = "兴业银行";
                cmd.Parameters["@fkyhhh"].Value = DBNull.Value; 
            }
            else 
            {
                cmd.Parameters["@xyzh"].Value =comboXyzh.Text.Trim().Substring(0,1);
                cmd.Parameters["@fkyh"].Value = txtFkyh.Text.Trim();
                cmd.Parameters["@fkyhhh"].Value = txtYhhh.Text.Trim();
            }
			cmd.Parameters["@htbh"].Value=txtHtbh.Text.Trim();
			cmd.Parameters["@fkzh"].Value =txtFkzh.Text.Trim();
			cmd.Parameters["@fkdw"].Value=txtFkdw.Text.Trim();
			cmd.Parameters["@dwdz"].Value=txtDwdz.Text.Trim();
			// Stores the route's index as text, for example "1" for the second item, or "-1" when
			// nothing is selected.
			cmd.Parameters["@tsyl"].Value =comboTsyl.SelectedIndex.ToString();
			cmd.Parameters["@je"].Value =txtJe.Text.Trim();
			cmd.Parameters["@yt"].Value =comboYt.Text.Trim();
			cmd.Parameters["@bz"].Value=txtBz.Text.Trim();
			cmd.Parameters["@ywdm"].Value=txtYwdm.Text.Trim();
			cmd.Parameters["@ywdm1"].Value=txtYwdm1.Text.Trim();
			cmd.Parameters["@dzxx"].Value=txtDzxx.Text.Trim();


			// getSxh reads flag and the grid's current row, so it has to run before any reload
			// moves the selection.
			cmd.Parameters["@sxh"].Value=getSxh();
			try
			{
				conn.Open();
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
				conn.Close();
			}

		}

		private bool DbInsert()
		{
			string strSql="insert into Payment3(指令标题,合同编号,付款账号,付款单位,单位地址,托收邮路,兴业账号,付款银行,付款银行行号,金额,用途,业务代码,业务代码1,备注,电子信箱,顺序号)"+
                          "values(@zlbt,@htbh,@fkzh,@fkdw,@dwdz,@tsyl,@xyzh,@fkyh,@fkyhhh,@je,@yt,@ywdm,@ywdm1,@bz,@dzxx,@sxh)";
			bool saved=DbHelper(strSql);
			SelectData();
			// New rows get the highest 顺序号 and the query orders by it, so the appended row is
			// selected as the last one.
			dataGrid1.CurrentRowIndex=dt.Rows.Count-1;
			return saved;
		}

		private bool DbUpdate()
		{
			//找到它的ID列
			int row=dataGrid1.CurrentRowIndex;
			// The hidden ID column gives the key, and because flag is 1 getSxh returns the row's
			// own 顺序号, so the order stays the same.
			int Cntcol=ds.Tables[0].Columns.Count;
			string strSql="update Payment3 set 合同编号=@htbh,付款账号=@fkzh,付款单位=@fkdw,单位地址=@dwdz,托收邮路=@tsyl,兴业账号=@xyzh,"+
				          "付款银行=@fkyh,付款银行行号=@fkyhhh,金额=@je,用途=@yt,业务代码=@ywdm,业务代码1=@ywdm1,备注=@bz,电子信箱=@dzxx,顺序号=@sxh where 编号="+dataGrid1[row,Cntcol-1].ToString();
			bool saved=DbHelper(strSql);
			SelectData();
			dataGrid1.CurrentRowIndex=row;
			return saved;
		}

		private bool DbCr()
		{
			//从插入点开始顺序号全部加1
			string strUp;
			// Each row from the selected one to the end gets its 顺序号 replaced by
			// Common.Number_Char_Operation(value,1,0). Rows before the insertion point are left as
			// they are.
			for(int i=dataGrid1.CurrentRowIndex;i<((DataTable)dataGrid1.DataSource).Rows.Count;i++)
			{
				//顺序号＋１
				strUp="update Payment3 set 顺序号='"+Common.Number_Char_Operation(dataGrid1[i,((DataTable)dataGrid1.DataSource).Columns.Count-2].ToString(),1,0)+"' where 编号="+dataGrid1[i,((DataTable)dataGrid1.DataSource).Columns.Count-1].ToString();
				AccessDbHelper.ExecuteNonQuery(strUp);
			}
			//在顺序号做插入点
			int row=dataGrid1.CurrentRowIndex;
			string strSql="insert into Payment3(指令标题,合同编号,付款账号,付款单位,单位地址,托收邮路,兴业账号,付款银行,付款银行行号,金额,用途,业务代码,业务代码1,备注,电子信箱,顺序号)"+
						"values(@zlbt,@htbh,@fkzh,@fkdw,@dwdz,@tsyl,@xyzh,@fkyh,@fkyhhh,@je,@yt,@ywdm,@ywdm1,@bz,@dzxx,@sxh)";
			// The grid has not been reloaded yet, so CurrentSxh still returns the selected row's
			// old 顺序号, which the new row takes in front of the shifted rows.
			bool saved=DbHelper(strSql);

			SelectData();
			dataGrid1.CurrentRowIndex=row;
			return saved;
		}

		//在数据表中找到最大顺序号
		private string getMaxSxh()
		{
			string strMax=string.Empty;
			string strSql="select 顺序号 from Payment3 where 指令标题=@zlbt order by 顺序号";

			OleDbDataReader dr=ExecuteReader(strSql,strZlbt);
			try
			{
				// Rows come back in 顺序号 order, and each read overwrites strMax, so the value of
				// the last row read is kept.
				while(dr.Read())
				{
					strMax=dr.GetString(0);					
				}
				// With no rows for this title, "0" is the base that getSxh passes on for the first
				// record.
				if(strMax==string.Empty)
					return "0";
				return strMax;
			}
			finally
			{
				dr.Close();
			}
		}
		//返回当前行顺序号
		private string CurrentSxh()
		{
			int row=dataGrid1.CurrentRowIndex;
			int Cols=ds.Tables[0].Columns.Count;
			// The second-to-last column holds 顺序号, because AutoId appended ID after it.
			return dataGrid1[row,Cols-2].ToString();
		}
		//获得顺序号
		private string getSxh()
		{
			string strSxh=string.Empty;
			// Only add (flag 0) creates a new number from the stored maximum. Modify and insert
			// both reuse the current row's value, and DbCr has already shifted the rows for
			// insert.
			if(flag==0)
				strSxh=Common.Number_Char_Operation(getMaxSxh(),1,0);
			else
				strSxh=CurrentSxh();
			return strSxh;
		}

		//计算汉字占两个字节，需要用此方法
		private int getStrLength(string str)
		{
			// Counts bytes in the system's default ANSI code page, so with a double-byte code page
			// a Chinese character counts 2: for example "付款" counts 4 where Length gives 2.
			return  System.Text.Encoding.Default.GetByteCount(str);			
		}

		//数据录入检错
		private bool isLegal()
		{
            //选择账户类型
            if (comboXyzh.Text == string.Empty)
            {
                MessageBox.Show("请选择账户类型", "提示");
                comboXyzh.Focus();
                return false;
            }

			//付款账号和付款单位是必填项，自定编号可不填
            if (txtFkzh.Text.Trim().Length == 0 && txtHtbh.Text.Trim().Length == 0)
            {
                MessageBox.Show("合同编号和付款账号不能同时为空", "提示");
                txtHtbh.Focus();
                return false;
            }
            else 
            {
                // Reached once at least one of the contract number and the account is filled; the
                // account itself is still required, and an empty account stops here.
                if (txtFkzh.Text == string.Empty)
                {
                    MessageBox.Show("付款账号不能为空", "提示");
                    txtFkzh.Focus();
                    return false;
                }
                if (getStrLength(txtFkzh.Text.Trim()) > 30)
                {
                    MessageBox.Show("付款账号应不超过30个字节", "提示");
                    txtFkzh.Focus();
                    return false;
                }
            }
            

			//付款账银行不超过50个字符
            if (txtFkyh.Text.Trim().Length == 0 && comboXyzh.Text.Trim().Substring(0,1)!="0") 
            {
                MessageBox.Show("付款银行不能为空", "提示");
                txtFkyh.Focus();
                return false;                    
            }
			// The bank-name checks apply only when the account type does not start with "0"; for
			// type 0 DbHelper writes the fixed bank name instead.
			if(getStrLength(txtFkyh.Text.Trim())>50 && comboXyzh.Text.Trim().Substring(0,1)!="0")
			{
				MessageBox.Show("付款银行应不超过50个字节","提示");
				txtFkyh.Focus();
				return false;
			}
			//付款单位不超过50个字符
			if(txtFkdw.Text.Trim().Length==0)
			{
				MessageBox.Show("付款单位不能为空","提示");
				txtFkdw.Focus();
				return false;
			}
			if(getStrLength(txtFkdw.Text.Trim())>50)
			{
				MessageBox.Show("付款单位应不超过50个字节","提示");
				txtFkdw.Focus();
				return false;
			}
			//单位地址不超过100个字节
			if(getStrLength(txtDwdz.Text.Trim())>100)
			{
				MessageBox.Show("单位地址应不超过100个字节","提示");
				txtDwdz.Focus();
				return false;
			}	
			//金额不能为空，应小于15个字符
			if(txtJe.Text.Trim().Length==0)
			{
				MessageBox.Show("金额不能为空","提示");
				txtJe.Focus();
				return false;
			}	
			//得到的金额不含文字符号
			decimal je;
			// The first character is dropped on the assumption that the box holds the
			// currency-formatted text from txtJe_Leave; for example "￥1,234.50" parses as 1234.50.
			if(!decimal.TryParse(txtJe.Text.Trim().Substring(1),out je))
			{
				MessageBox.Show("金额格式不对！","提示");
				txtJe.Focus();
				return false;
			}
			// The length is taken from the parsed value, so a value such as 1234.5 counts as
			// "1234.5", 6 bytes, without currency symbol or separators.
			if(getStrLength(je.ToString())>15)
			{
				MessageBox.Show("金额应不超过15个字节","提示");
				txtJe.Focus();
				return false;
			}
			//用途不能为空，业务类型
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
			return true;
		}
		//确定修改
		private void btOk_Click(object sender, System.EventArgs e)
		{
			// Validation and the account/unit match must both pass before flag chooses insert,
			// update or insert-at-position.
			if(isLegal()==false)
				return ;
			if(!checkSkdw())
                return; 

			if(flag== 0) 
			{
				if(!DbInsert())
					return;
				//增加往来账户
				Add_wlzh();
				//增加用途
				Add_yt();
				// After an add the controls are cleared and edit mode stays on, so entries can
				// follow one after another until the user presses "结束".
				clear();
				EditModel(true);
			}
			else if(flag==1) 
			{
				if(!DbUpdate())
					return;
				//增加往来账户
				Add_wlzh();
				//增加用途
				Add_yt();
				// Update and insert copy the reloaded current row back into the controls and
				// return to view mode.
				fill();
				txtZdbh.Clear();
				EditModel(false);
			}
            else 
			{
				if(!DbCr())
					return;
				//增加往来账户
				Add_wlzh();
				//增加用途
				Add_yt();
				fill();
				txtZdbh.Clear();
				EditModel(false);
			}
		}

		/// <summary>
		/// 检查输入的付款账号和付款单位是否相符
		/// </summary>
		private bool checkSkdw()
		{
			// Only the first Company3 row with this account is compared. A different unit name
			// rejects the input, and an account that is not there passes.
			string strSql="select 付款账号,付款单位 from Company3 where 付款账号=@fkzh";
			OleDbDataReader dr=ExecuteReader(strSql,txtFkzh.Text.Trim());
            while (dr.Read())
            {
                if (dr.GetString(1) == txtFkdw.Text.Trim())
                {
                    return true;
                }
                else
                {
                    MessageBox.Show("输入的“付款单位”与“付款账号”不对应！", "提示");
                    txtFkdw.Focus();
                    return false;
                }
            }
            return true;
		}
		/// <summary>
		/// 判断是否已存在此付款账户
		/// </summary>
		/// <returns></returns>
		private bool isExist()
		{				
			// Any matching row counts; the first row read returns true at once.
			string strSql="select 付款账号 from Company3 where 付款账号=@fkzh";
			OleDbDataReader dr=ExecuteReader(strSql,txtFkzh.Text.Trim());
			while(dr.Read())
			{	
                return true;
			}
			return false;		
		}
		//增加用户账号
		private void Add_wlzh()
		{
			//找不到数据就增加，否则提示
			bool blExist=isExist();
			// Known accounts are skipped silently; only a new one prompts for adding it to
			// Company3.
			if(blExist==true)
				return ;

			DialogResult dlgResult;
			dlgResult = MessageBox.Show("你输入了一个新的“往来账户”，是否增加到往来账户表中？", "提示", MessageBoxButtons.YesNo);
			if(dlgResult == DialogResult.Yes)
			{
				string strCon=AccessDbHelper.strConn;
				string strSql="insert into Company3(付款账号,付款银行,付款单位,汇出地点,兴业账号,电子信箱) "+
						"values(@skzh,@skyh,@skdw,@hrdd,@xyzh,@dzxx)";
				OleDbConnection conn=new OleDbConnection(strCon);

				
				OleDbCommand cmd=new OleDbCommand(strSql,conn);
                // These bind by position, so the six Add calls must follow the order of the VALUES
                // list.
                cmd.Parameters.Add(new OleDbParameter("@skzh", OleDbType.Char, 50));
                cmd.Parameters.Add(new OleDbParameter("@skyh", OleDbType.Char, 50));
                cmd.Parameters.Add(new OleDbParameter("@skdw", OleDbType.Char, 50));
                cmd.Parameters.Add(new OleDbParameter("@hcdd", OleDbType.Char, 50));
                cmd.Parameters.Add(new OleDbParameter("@xyzh", OleDbType.Char, 50));
                cmd.Parameters.Add(new OleDbParameter("@dzxx", OleDbType.Char, 50));
                if (comboXyzh.Text.Trim().Substring(0, 1) == "0")
                {
                    cmd.Parameters["@xyzh"].Value = "0";
                    cmd.Parameters["@skzh"].Value = txtFkzh.Text.Trim();
                    cmd.Parameters["@skyh"].Value = "兴业银行";
                    cmd.Parameters["@skdw"].Value = txtFkdw.Text.Trim();
                    // The location column is always written as an empty string; only the bank name
                    // differs between the two branches.
                    cmd.Parameters["@hcdd"].Value = "";
                }
                else 
                {
                    cmd.Parameters["@xyzh"].Value = comboXyzh.Text.Trim().Substring(0,1);
                    cmd.Parameters["@skzh"].Value = txtFkzh.Text.Trim();
                    cmd.Parameters["@skyh"].Value = txtFkyh.Text.Trim();
                    cmd.Parameters["@skdw"].Value = txtFkdw.Text.Trim();
                    cmd.Parameters["@hcdd"].Value = "";
                }
                cmd.Parameters["@dzxx"].Value = txtDzxx.Text.Trim();
				try
				{
					conn.Open();
					cmd.ExecuteNonQuery();
				}
				catch(OleDbException ex)
				{
					MessageBox.Show(ex.Message);
				}
				finally
				{
					conn.Close();
				}
			}
		}

		/// <summary>
		/// 添加用途
		/// </summary>
		private void Add_yt()
		{
			// A purpose that already exists returns on the first row read; otherwise it is added
			// and the list is rebuilt.
			string strSql="select * from Use3 where 用途=@yt";
			OleDbDataReader dr=ExecuteReader(strSql,comboYt.Text.Trim());
			while(dr.Read())
			{
				return ;
			}
			string strIns="insert into Use3(用途) values(@yt)";
			// This helper opens and closes its own connection in a finally block.
			ExecuteNonQuery(strIns,comboYt.Text.Trim());
			//重新绑定
			BindComboBox();
		}
		//取消
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves edit mode and shows the current row again, which undoes unsaved edits in the
			// controls.
			EditModel(false);
			fill();
			txtZdbh.Clear();
		}
		//选择往来账户信息
		private void btXz_Click(object sender, System.EventArgs e)
		{
			// Focus moves to the account box before the modal picker opens, and the picker gets
			// this form as its argument.
			Wlzhxz3 f=new Wlzhxz3(this);
			txtFkzh.Focus();
			f.ShowDialog();
		}

		//数额框只能输入数字
		private void txtJe_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{		
			// Digits, control keys such as Backspace, and "." pass; every other key is swallowed.
			if(!(char.IsDigit(e.KeyChar)||char.IsControl(e.KeyChar)))
				if(e.KeyChar.ToString()!=".")
				{
					e.Handled=true;
					return ;
				}

			// A second "." is blocked when the box already holds one, for example when typing "."
			// after "12.5".
			if(e.KeyChar.ToString()==".")
			{
				//输入的“.”不能超过一个
				string str=txtJe.Text;
				for(int i=0;i<str.Length;i++)
				{
					if(str.Substring(i,1)==".")
					{
						e.Handled=true;
						return ;				
					}
				}
			}			
		}

		//获得焦点，数额框写成数值
		private void txtJe_Enter(object sender, System.EventArgs e)
		{
			if(txtJe.ReadOnly)
				return ;
			string str=txtJe.Text;
			// Example: "￥1,234.50" becomes "1234.50" for editing; text that does not parse is left
			// as it is.
			if(str.Length>0 && str.Substring(0,1)=="￥")
			{
				try
				{
					//显示还原不带￥的形式		
					txtJe.Text=decimal.Parse(str.Substring(1)).ToString();
				}
				catch
				{}
					
			}
		}

		//失去焦点 写成带价格式		￥＃，＃＃＃.##
		private void txtJe_Leave(object sender, System.EventArgs e)
		{
			if(txtJe.ReadOnly)
				return ;
			string str=txtJe.Text;
			// Plain numbers are formatted on leaving, for example "1234.5" becomes the culture's
			// currency text; text that already starts with ￥ is kept. A parse error shows the
			// message and returns focus here.
			if(str.Length>0 && str.Substring(0,1)!="￥")
			{
				try
				{
					//显示为带货币符号的格式
					
					txtJe.Text=string.Format("{0:c}",decimal.Parse(str));
				}
				catch(Exception ex)
				{
					MessageBox.Show("\"金额\""+ex.Message);
					txtJe.Focus();
				}
			}
            // Runs on every leave in edit mode, including after the error above, and moves focus
            // to the purpose box.
            comboYt.Focus();
			
		}

        private void dataGrid1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // While adding or inserting, a grid click must not overwrite the half-filled controls;
            // in modify or view mode the clicked row is copied in.
            if (btOk.Enabled)//新插入或增加
            {

                if (flag == 0 || flag == 2)
                    return;
            }
            fill();
            if (btOk.Enabled == false)
            {
                btPrv.Enabled = true;
                btNext.Enabled = true;
            }
        }

		//第一条记录
		private void btFirst_Click(object sender, System.EventArgs e)
		{
			// fill has to follow each move, because the controls are not data-bound and only fill
			// copies the new current row into them.
			dataGrid1.CurrentRowIndex=0;
			
			fill();
            btPrv.Enabled = false;
            btNext.Enabled = true; 
		}

		//上一条记录记录
		private void btPrv_Click(object sender, System.EventArgs e)
		{
			// At the first row the index stays at 0 and the previous button is disabled instead of
			// moving.
			if( dataGrid1.CurrentRowIndex < 1)
			{
				dataGrid1.CurrentRowIndex = 0;
                btPrv.Enabled = false;
			}
			else
			{
				dataGrid1.CurrentRowIndex -=1;
			}
			fill();
            btNext.Enabled = true;
		}

		//下一条记录
		private void btNext_Click(object sender, System.EventArgs e)
		{
			// At the last row (Count-1) the index stays there and next is disabled; Count-1 is
			// also the index of the last row.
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
            btPrv.Enabled = true;
		}

		//最后一条记录
		private void btLast_Click(object sender, System.EventArgs e)
		{
			// For an empty table this sets -1, and fill then only clears the controls.
			dataGrid1.CurrentRowIndex=dt.Rows.Count-1;

			fill();
            btNext.Enabled = false;
            btPrv.Enabled = true;
		}

        private void txtZdbh_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtZdbh_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            //当输入后按回车的时候，显示该自定编号的账户信息       
            if (txtZdbh.Text.Trim() == "")
                return;
            // Enter looks up Company3 by 自定编号 and fills the account, bank, unit, mailbox and
            // account type from the first match, then returns.
            if (e.KeyCode == Keys.Enter)
            {
                string strsql = "select 付款账号,付款银行,付款单位,汇出地点,兴业账号,电子信箱 from Company3 where 自定编号=@zdbh";
                OleDbDataReader dr = ExecuteReader(strsql, txtZdbh.Text.Trim());
                while (dr.Read())
                {
                    txtFkzh.Text = dr.GetString(0);
                    txtFkyh.Text = dr.GetString(1);
                    txtFkdw.Text = dr.GetString(2);
                    txtDzxx.Text = dr.GetString(5);
                    switch (dr.GetString(4))
                    {
                        case "0":
                            comboXyzh.Text = "0-兴业账户";
                            break;
                        case "1":
                            comboXyzh.Text = "1-同城他行";
                            break;
                        case "2":
                            comboXyzh.Text = "2-异地他行";
                            break;
                        default:
                            comboXyzh.Text = "非法输入";
                            break;
                    }
                    return;
                }
                // Reached only when the lookup returned no row.
                MessageBox.Show("不存在的自定编号", "提示");
            }
        }

        private void txtZdbh_DoubleClick(object sender, EventArgs e)
        {
            // A double-click enters modify mode through btUpdate_Click; the other field handlers
            // below do the same and then focus their own field.
            btUpdate_Click(null, null);
        }

        private void txtFkzh_DoubleClick(object sender, EventArgs e)
        {
            btUpdate_Click(null, null);
            txtFkzh.Focus();
        }

        private void txtFkdw_DoubleClick(object sender, EventArgs e)
        {
            btUpdate_Click(null, null);
            txtFkdw.Focus();
        }

        private void txtFkyh_DoubleClick(object sender, EventArgs e)
        {
            btUpdate_Click(null, null);
            txtFkyh.Focus();
        }

        private void txtJe_DoubleClick(object sender, EventArgs e)
        {
            btUpdate_Click(null, null);
            txtJe.Focus();
        }

        private void txtBz_DoubleClick(object sender, EventArgs e)
        {
            btUpdate_Click(null, null);
            txtBz.Focus();
        }

        private void txtZdbh_Leave(object sender, EventArgs e)
        {
        }

        private void txtFkzh_Leave(object sender, EventArgs e)
        {
        }

        private void comboYt_Leave(object sender, EventArgs e)
        {
        }

        private void txtBz_Leave(object sender, EventArgs e)
        {

        }

        private void txtHtbh_DoubleClick(object sender, EventArgs e)
        {
            btUpdate_Click(null, null);
            txtHtbh.Focus();
        }

        private void txtDzxx_DoubleClick(object sender, EventArgs e)
        {
            btUpdate_Click(null, null);
            txtDzxx.Focus();
        }

        private void txtDwdz_DoubleClick(object sender, EventArgs e)
        {
            btUpdate_Click(null, null);
            txtDwdz.Focus();
        }

        private void comboXyzh_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Account type 0 hides the bank name and bank number panel, which DbHelper fills
            // itself for that type.
            if (comboXyzh.Text.Trim().StartsWith("0"))
            {
                panel1.Visible = false;
            }
            else 
            {
                panel1.Visible = true;
            }
        }

        private void txtYhhh_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar));
        }

        private void txtDzxx_Leave(object sender, System.EventArgs e)
        {
            TextBox txtEmail = (TextBox)sender;
            if (txtEmail.Text != string.Empty)
            {
                if (txtEmail.Text.IndexOf("@") < 1 || txtEmail.Text.IndexOf(".") < 1)
                {
                    MessageBox.Show("邮箱格式不正确", "提示");
                    txtEmail.Focus();
                }
            }

        }

        private void txtYhhh_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys are accepted; together with MaxLength 12 and the leave
            // check this keeps the bank number to 12 digits.
            e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
        }

        private void txtYhhh_Leave(object sender, EventArgs e)
        {
            TextBox txtYhhh = (TextBox)sender;
            if (txtYhhh != null)
            {
                if (txtYhhh.Text != string.Empty)
                {
                    // An empty bank number is allowed; a non-empty one must have exactly 12
                    // characters after trimming.
                    if (txtYhhh.Text.Trim().Length != 12)
                    {
                        MessageBox.Show("银行行号应为12位数字", "提示");
                        txtYhhh.Focus();
                    }
                }
            }
        }

        

        
	}
}
