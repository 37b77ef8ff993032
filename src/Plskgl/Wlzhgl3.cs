/*
 * Edits the Company3 payment-account table one record at a time, working on the DataSet and grid
 * it borrows from the Cywlzh3 form that opens it. On load it fills the category list from
 * CompanyType3, starts at the grid's current row and shows the record read-only; the navigation
 * buttons move rowNum and call fill to copy that DataTable row into the controls. Add and modify
 * turn EditModel on and set flag, and btOk validates, writes through DbInsert or DbUpdate, then
 * reloads the whole table with RefreshDataSet and hands the new DataSet back to the opener. Each
 * reload is followed by a new rowNum, a fill, or both, since rowNum must index the current dt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Text;

namespace netbank.Plskgl
{
	public class  Wlzhgl3 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtZdbh;
		private System.Windows.Forms.TextBox txtSkzh;
		private System.Windows.Forms.ComboBox comboBox1;//是否兴业银行帐户标志
		private System.Windows.Forms.TextBox txtSkyh;
		private System.Windows.Forms.TextBox txtHrdd;//汇出地点
		private System.Windows.Forms.ComboBox comboBox2;//账户分类
		private System.Windows.Forms.TextBox txtBz;
		private System.Windows.Forms.Button btPrv;
		private System.Windows.Forms.Button btNext;
		private System.Windows.Forms.Button btDel;
		private System.Windows.Forms.Button btLast;
		private System.Windows.Forms.Button btFirst;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.TextBox txtSkdw;
		private System.Windows.Forms.Button btUpdate;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtPos;
		private System.Windows.Forms.Label labTotal;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labZt;
		/// <summary>
		/// The owning list form: its ds and dataGrid1 are used here, and it is told to reload after
		/// each save.
		/// </summary>
		private Cywlzh3 opener;
		private System.Data.DataSet ds;
		private System.Data.DataTable dt;
		private System.Windows.Forms.DataGrid dg;
		private System.Windows.Forms.TextBox txtDzxx;
		private System.Windows.Forms.Label label9;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
  
		
		/// <summary>
		/// Index into dt of the record on screen; btLast on an empty table sets it to -1, which
		/// fill handles through its empty branch.
		/// </summary>
		int rowNum=0;
		/// <summary>
		/// Read only by btOk to choose between DbInsert and DbUpdate.
		/// </summary>
		int flag=0;//标志位，0为增加，1为修改
		
		//初始化
		public Wlzhgl3(Cywlzh3 opener)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.opener=opener;
			// ds and dg come from the opener before the layout is built; dg is the opener's grid,
			// not a control on this form, and fill moves its selection.
			this.ds=opener.ds;
			this.dg=opener.dataGrid1;
			InitializeComponent();
		}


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
		/// Designer layout; besides placement it wires the DoubleClick, Leave, KeyDown and KeyPress
		/// handlers that link the fields to editing and jumping.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.txtZdbh = new System.Windows.Forms.TextBox();
			this.txtSkzh = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.txtSkdw = new System.Windows.Forms.TextBox();
			this.txtSkyh = new System.Windows.Forms.TextBox();
			this.txtHrdd = new System.Windows.Forms.TextBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.txtBz = new System.Windows.Forms.TextBox();
			this.btPrv = new System.Windows.Forms.Button();
			this.btNext = new System.Windows.Forms.Button();
			this.btDel = new System.Windows.Forms.Button();
			this.btLast = new System.Windows.Forms.Button();
			this.btFirst = new System.Windows.Forms.Button();
			this.btAdd = new System.Windows.Forms.Button();
			this.btUpdate = new System.Windows.Forms.Button();
			this.labTotal = new System.Windows.Forms.Label();
			this.txtPos = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.labZt = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtDzxx = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "自定编号：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(176, 24);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "付款账号：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "兴业账户：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "付款单位：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 120);
			this.label5.Name = "label5";
			this.label5.TabIndex = 4;
			this.label5.Text = "付款银行：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(24, 152);
			this.label6.Name = "label6";
			this.label6.TabIndex = 5;
			this.label6.Text = "汇出地点：";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(176, 56);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 23);
			this.label7.TabIndex = 6;
			this.label7.Text = "账户分类：";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(48, 184);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(48, 23);
			this.label8.TabIndex = 7;
			this.label8.Text = "备注：";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtZdbh
			// 
			this.txtZdbh.Location = new System.Drawing.Point(96, 24);
			this.txtZdbh.MaxLength = 50;
			this.txtZdbh.Name = "txtZdbh";
			this.txtZdbh.Size = new System.Drawing.Size(72, 21);
			this.txtZdbh.TabIndex = 8;
			this.txtZdbh.Text = "";
			this.txtZdbh.DoubleClick += new System.EventHandler(this.txtZdbh_DoubleClick);
			// 
			// txtSkzh
			// 
			this.txtSkzh.Location = new System.Drawing.Point(248, 24);
			this.txtSkzh.MaxLength = 30;
			this.txtSkzh.Name = "txtSkzh";
			this.txtSkzh.Size = new System.Drawing.Size(152, 21);
			this.txtSkzh.TabIndex = 9;
			this.txtSkzh.Text = "";
			this.txtSkzh.DoubleClick += new System.EventHandler(this.txtSkzh_DoubleClick);
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {
														   "0-兴业账户",
														   "1-同城他行",
														   "2-异地他行"});
			this.comboBox1.Location = new System.Drawing.Point(96, 56);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(72, 20);
			this.comboBox1.TabIndex = 10;
			// 
			// txtSkdw
			// 
			this.txtSkdw.Location = new System.Drawing.Point(96, 88);
			this.txtSkdw.MaxLength = 50;
			this.txtSkdw.Name = "txtSkdw";
			this.txtSkdw.Size = new System.Drawing.Size(304, 21);
			this.txtSkdw.TabIndex = 11;
			this.txtSkdw.Text = "";
			this.txtSkdw.DoubleClick += new System.EventHandler(this.txtSkdw_DoubleClick);
			// 
			// txtSkyh
			// 
			this.txtSkyh.Location = new System.Drawing.Point(96, 120);
			this.txtSkyh.MaxLength = 50;
			this.txtSkyh.Name = "txtSkyh";
			this.txtSkyh.Size = new System.Drawing.Size(304, 21);
			this.txtSkyh.TabIndex = 12;
			this.txtSkyh.Text = "";
			this.txtSkyh.DoubleClick += new System.EventHandler(this.txtSkyh_DoubleClick);
			// 
			// txtHrdd
			// 
			this.txtHrdd.Location = new System.Drawing.Point(96, 152);
			this.txtHrdd.MaxLength = 30;
			this.txtHrdd.Name = "txtHrdd";
			this.txtHrdd.Size = new System.Drawing.Size(304, 21);
			this.txtHrdd.TabIndex = 13;
			this.txtHrdd.Text = "";
			this.txtHrdd.DoubleClick += new System.EventHandler(this.txtHrdd_DoubleClick);
			// 
			// comboBox2
			// 
			this.comboBox2.Location = new System.Drawing.Point(248, 56);
			this.comboBox2.MaxLength = 10;
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(152, 20);
			this.comboBox2.TabIndex = 14;
			// 
			// txtBz
			// 
			this.txtBz.Location = new System.Drawing.Point(96, 184);
			this.txtBz.MaxLength = 50;
			this.txtBz.Name = "txtBz";
			this.txtBz.Size = new System.Drawing.Size(304, 21);
			this.txtBz.TabIndex = 15;
			this.txtBz.Text = "";
			this.txtBz.DoubleClick += new System.EventHandler(this.txtBz_DoubleClick);
			// 
			// btPrv
			// 
			this.btPrv.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btPrv.Location = new System.Drawing.Point(72, 16);
			this.btPrv.Name = "btPrv";
			this.btPrv.Size = new System.Drawing.Size(56, 23);
			this.btPrv.TabIndex = 17;
			this.btPrv.Text = "上一条";
			this.btPrv.Click += new System.EventHandler(this.btPrv_Click);
			// 
			// btNext
			// 
			this.btNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btNext.Location = new System.Drawing.Point(128, 16);
			this.btNext.Name = "btNext";
			this.btNext.Size = new System.Drawing.Size(56, 23);
			this.btNext.TabIndex = 18;
			this.btNext.Text = "下一条";
			this.btNext.Click += new System.EventHandler(this.btNext_Click);
			// 
			// btDel
			// 
			this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDel.Location = new System.Drawing.Point(128, 16);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(56, 23);
			this.btDel.TabIndex = 22;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// btLast
			// 
			this.btLast.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btLast.Location = new System.Drawing.Point(184, 16);
			this.btLast.Name = "btLast";
			this.btLast.Size = new System.Drawing.Size(64, 23);
			this.btLast.TabIndex = 19;
			this.btLast.Text = "最后一条";
			this.btLast.Click += new System.EventHandler(this.btLast_Click);
			// 
			// btFirst
			// 
			this.btFirst.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btFirst.Location = new System.Drawing.Point(16, 16);
			this.btFirst.Name = "btFirst";
			this.btFirst.Size = new System.Drawing.Size(56, 23);
			this.btFirst.TabIndex = 16;
			this.btFirst.Text = "第一条";
			this.btFirst.Click += new System.EventHandler(this.btFirst_Click);
			// 
			// btAdd
			// 
			this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btAdd.Location = new System.Drawing.Point(16, 16);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(56, 23);
			this.btAdd.TabIndex = 20;
			this.btAdd.Text = "增加";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btUpdate
			// 
			this.btUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btUpdate.Location = new System.Drawing.Point(72, 16);
			this.btUpdate.Name = "btUpdate";
			this.btUpdate.Size = new System.Drawing.Size(56, 23);
			this.btUpdate.TabIndex = 21;
			this.btUpdate.Text = "修改";
			this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
			// 
			// labTotal
			// 
			this.labTotal.AutoSize = true;
			this.labTotal.Location = new System.Drawing.Point(320, 24);
			this.labTotal.Name = "labTotal";
			this.labTotal.Size = new System.Drawing.Size(17, 17);
			this.labTotal.TabIndex = 26;
			this.labTotal.Text = "条";
			this.labTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPos
			// 
			this.txtPos.BackColor = System.Drawing.Color.White;
			this.txtPos.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPos.Location = new System.Drawing.Point(272, 24);
			this.txtPos.Name = "txtPos";
			this.txtPos.Size = new System.Drawing.Size(48, 14);
			this.txtPos.TabIndex = 25;
			this.txtPos.Text = "";
			this.txtPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtPos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPos_KeyDown);
			this.txtPos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPos_KeyPress);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(256, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(16, 16);
			this.label10.TabIndex = 24;
			this.label10.Text = "第";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btCancel
			// 
			this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCancel.Location = new System.Drawing.Point(352, 16);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(56, 23);
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "取消";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btOk
			// 
			this.btOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btOk.Location = new System.Drawing.Point(288, 16);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(56, 23);
			this.btOk.TabIndex = 0;
			this.btOk.Text = "确定";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.labZt);
			this.groupBox2.Controls.Add(this.btAdd);
			this.groupBox2.Controls.Add(this.btUpdate);
			this.groupBox2.Controls.Add(this.btCancel);
			this.groupBox2.Controls.Add(this.btOk);
			this.groupBox2.Controls.Add(this.btDel);
			this.groupBox2.Location = new System.Drawing.Point(16, 256);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(424, 48);
			this.groupBox2.TabIndex = 27;
			this.groupBox2.TabStop = false;
			// 
			// labZt
			// 
			this.labZt.BackColor = System.Drawing.SystemColors.Control;
			this.labZt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labZt.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.labZt.ForeColor = System.Drawing.Color.Maroon;
			this.labZt.Location = new System.Drawing.Point(192, 16);
			this.labZt.Name = "labZt";
			this.labZt.Size = new System.Drawing.Size(80, 23);
			this.labZt.TabIndex = 56;
			this.labZt.Text = "状态：查看";
			this.labZt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btNext);
			this.groupBox3.Controls.Add(this.btFirst);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.labTotal);
			this.groupBox3.Controls.Add(this.btLast);
			this.groupBox3.Controls.Add(this.btPrv);
			this.groupBox3.Controls.Add(this.txtPos);
			this.groupBox3.Location = new System.Drawing.Point(16, 304);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(424, 48);
			this.groupBox3.TabIndex = 28;
			this.groupBox3.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtDzxx);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.txtZdbh);
			this.groupBox1.Controls.Add(this.txtSkzh);
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.txtSkdw);
			this.groupBox1.Controls.Add(this.txtSkyh);
			this.groupBox1.Controls.Add(this.txtHrdd);
			this.groupBox1.Controls.Add(this.comboBox2);
			this.groupBox1.Controls.Add(this.txtBz);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Location = new System.Drawing.Point(16, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(424, 248);
			this.groupBox1.TabIndex = 29;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "账户信息";
			// 
			// txtDzxx
			// 
			this.txtDzxx.Location = new System.Drawing.Point(96, 216);
			this.txtDzxx.MaxLength = 50;
			this.txtDzxx.Name = "txtDzxx";
			this.txtDzxx.Size = new System.Drawing.Size(304, 21);
			this.txtDzxx.TabIndex = 17;
			this.txtDzxx.Text = "";
			this.txtDzxx.DoubleClick += new System.EventHandler(this.txtDzxx_DoubleClick);
			this.txtDzxx.Leave += new System.EventHandler(this.txtDzxx_Leave);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(24, 216);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 23);
			this.label9.TabIndex = 16;
			this.label9.Text = "电子信箱：";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Wlzhgl3
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(458, 360);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Wlzhgl3";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "常用往来支付账户";
			this.Load += new System.EventHandler(this.Wlzhgl3_Load);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 载入窗体
		private void Wlzhgl3_Load(object sender, System.EventArgs e)
		{
			BindComboBox();
			// dt must be set before fill runs; the starting record is whatever row the opener's
			// grid has selected.
			dt=ds.Tables[0];
			rowNum=dg.CurrentRowIndex;
			fill(rowNum);
			EditModel(false);
		}
		private void BindComboBox()
		{
			// Replaces comboBox2's items with every type in CompanyType3; Add_zhfl calls it again
			// after inserting a new type.
			string strSql="select type from CompanyType3 ";
			OleDbDataReader reader=AccessDbHelper.ExecuteReader(strSql);
			comboBox2.Items.Clear();
			while(reader.Read())
			{
				comboBox2.Items.Add(reader.GetString(0));
			}
			reader.Close();
		}
		private void ShowPosition(int m)
		{
			int nPos=m+1;
			txtPos.Text=nPos.ToString();
			// Position is shown 1-based: m=2 in a 7-row table shows 3 and "条 共有7条".
			labTotal.Text="条 共有"+dt.Rows.Count.ToString()+"条";
		}
		#endregion

		#region 填充控件
		//将datagrid的某一行显示在控件中
		private void fill(int m)
		{
			// With no rows the fields are blanked instead of indexing dt.
			if(dt.Rows.Count==0)
			{
				txtSkzh.Text="";
				txtSkyh.Text="";
				txtSkdw.Text="";
				txtHrdd.Text="";
				comboBox1.Text="";
				comboBox2.Text="";
				txtBz.Text="";
				txtZdbh.Text="";
				txtDzxx.Text="";
				ShowPosition(m);
				return;
			}
			try
			{
				// Column indices follow the select list in RefreshDataSet: 0 is the key 编号, 1 to 9
				// the fields. A bad index throws and is reported in the message box.
				DataRow dr=dt.Rows[m];
				dg.CurrentRowIndex=m;
				txtZdbh.Text=dr[1].ToString();//自定编号
				txtSkzh.Text=dr[2].ToString();//付款账号
				txtSkyh.Text=dr[3].ToString();//付款银行
				txtSkdw.Text=dr[4].ToString();//付款单位
				txtHrdd.Text=dr[5].ToString();//汇出地点
				// Column 6 holds a one-digit code matching the leading digit of the comboBox1
				// items, which DbHelper writes back with Substring(0,1).
				switch(dr[6].ToString().Trim())
				{
					case("0"):
						comboBox1.Text="0-兴业账户";
						break;
					case("1"):
						comboBox1.Text="1-同城他行";
						break;
					case("2"):
						comboBox1.Text="2-异地他行";
						break;
					default:
						comboBox1.Text="非法输入";
						break;
				}
				comboBox2.Text=dr[7].ToString();//账户分类
				txtBz.Text=dr[8].ToString();//备注
				txtDzxx.Text=dr[9].ToString();//电子信箱
				ShowPosition(m);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		#endregion 

		#region 记录浏览
		//转到第一条
		private void btFirst_Click(object sender, System.EventArgs e)
		{
			rowNum=0;
			fill(rowNum);
			btPrv.Enabled=false;
			btNext.Enabled=true;
		}

		//转到上一条
		private void btPrv_Click(object sender, System.EventArgs e)
		{
			// At the first row the index stays at 0 and Previous is disabled.
			if(rowNum<1)
			{
				rowNum=0;
				btPrv.Enabled=false;
			}
			else
			{
				rowNum--;
			}
			fill(rowNum);
			btNext.Enabled=true;
		}
		//转到下一条
		private void btNext_Click(object sender, System.EventArgs e)
		{
			// At or past the last row the index clamps to Count-1 and Next is disabled.
			if(rowNum>= dt.Rows.Count-1)
			{
				rowNum= dt.Rows.Count-1;
				btNext.Enabled=false;
			}
			else
			{
				rowNum++;
			}
			fill(rowNum);
			btPrv.Enabled=true;
		}
		//转到最后一条
		private void btLast_Click(object sender, System.EventArgs e)
		{
			// On an empty table this gives -1.
			rowNum= dt.Rows.Count-1;
			fill(rowNum);
			btNext.Enabled=false;
			btPrv.Enabled=true;
		}
		#endregion
		
		#region 增加和修改按钮操作
		//初始化界面,
		private void EditModel(bool bl)
		{
			//增加、修改、删除、最后一条、下一条、上一条、第一条
			btAdd.Enabled= !bl;
			// true is edit mode: navigation, add, modify and delete are off and only 确定 and 取消
			// work; false is view mode with read-only fields in the Info colour.
			btUpdate.Enabled= !bl;
			btDel.Enabled= !bl;
			btFirst.Enabled=!bl;
			btPrv.Enabled=!bl;
			btNext.Enabled=!bl;
			btLast.Enabled=!bl;
			btOk.Enabled=bl;
			btCancel.Enabled=bl;
			// Jumping is blocked while editing because DbUpdate locates the record through rowNum.
			txtPos.Enabled=!bl;

			//文本框
			txtSkzh.ReadOnly=!bl;
			txtSkyh.ReadOnly=!bl;
			txtSkdw.ReadOnly=!bl;
			txtHrdd.ReadOnly=!bl;
			txtBz.ReadOnly=!bl;
			txtDzxx.ReadOnly=!bl;
			txtZdbh.ReadOnly=!bl;
			comboBox1.Enabled=bl;//兴业账户
			comboBox2.Enabled=bl;//账户分类
			
			//文本框颜色			
			if(bl==true)
			{
				txtSkzh.BackColor=Color.White;
				txtSkyh.BackColor=Color.White;
				txtSkdw.BackColor=Color.White;
				txtHrdd.BackColor=Color.White;
				txtBz.BackColor=Color.White;
				txtDzxx.BackColor=Color.White;
				txtZdbh.BackColor=Color.White;
				comboBox1.BackColor=Color.White;
				comboBox2.BackColor=Color.White;
			}
			else
			{
				// Only view mode resets the status label; callers entering edit mode set their own
				// text.
				labZt.Text="状态：查看";
				txtSkzh.BackColor=SystemColors.Info;
				txtSkyh.BackColor=SystemColors.Info;
				txtSkdw.BackColor=SystemColors.Info;
				txtHrdd.BackColor=SystemColors.Info;
				txtBz.BackColor=SystemColors.Info;
				txtDzxx.BackColor=SystemColors.Info;
				txtZdbh.BackColor=SystemColors.Info;
				comboBox1.BackColor=SystemColors.Info;
				comboBox2.BackColor=SystemColors.Info;
			}
		}

		private void clear()
		{
			txtSkzh.Clear();
			txtSkyh.Clear();
			txtSkdw.Clear();
			txtHrdd.Clear();
			// comboBox1 is not reset, so the previous record's 兴业 flag carries into a new entry.
			comboBox2.SelectedIndex=-1;
			txtBz.Clear();
			txtDzxx.Clear();
			txtZdbh.Clear();
		}
		//增加,首先建立一个控件都为空的画面
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			// After a successful add btOk keeps the form in this mode with empty fields for the
			// next entry, which is why the cancel button reads 结束 here.
			flag=0;
			EditModel(true);
			clear();
			txtZdbh.Focus();
			btCancel.Text="结束";
			labZt.Text="状态：增加";
		}
		//修改
		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可修改！","提示");
				return;
			}
			// Already in edit mode, so a double-click on a field does not reset the mode, the
			// button text or the pending save (an add stays an add).
			if(btOk.Enabled==true)
			{
				return;
			}
			else
			{
				flag=1;
				EditModel(true);
				txtZdbh.Focus();
				btCancel.Text="取消";
				labZt.Text="状态：修改";
			}
		}
		//求字符串长度的方法
		private int getStrLength(string str)
		{
			// Counts bytes in the system default encoding, so with a double-byte code page 15
			// Chinese characters count as 30 and fail the 30-byte account limit.
			int strLen=System.Text.Encoding.Default.GetByteCount(str);
			return strLen;
		}

		//确认操作
		private void btOk_Click(object sender, System.EventArgs e)
		{
			// Checks run in order and the first failure shows its message and returns, leaving the
			// entered data in place.
			if(txtSkzh.Text.Trim().Length==0)
			{
				MessageBox.Show("收款账号不能为空","提示");
				txtSkzh.Focus();
				return;
			}

			if(comboBox1.Text.Trim().Length==0)
			{
				MessageBox.Show("请选择是否兴业银行帐户","提示");
				comboBox1.Focus();
				return;
			}

			if(txtSkdw.Text.Trim().Length==0)
			{
				MessageBox.Show("付款单位不能为空","提示");
				txtSkdw.Focus();
				return;
			}
			if(getStrLength(txtSkzh.Text.Trim())>30)
			{
				MessageBox.Show("付款账号应不超过30个字节","提示");
				return;
			}
			// This one counts characters, not bytes.
			if(comboBox2.Text.Trim().Length>10)
			{
				MessageBox.Show("账户分类应不超过10个字符","提示");
				return;
			}
			if(getStrLength(txtSkdw.Text.Trim())>50)
			{
				MessageBox.Show("付款单位应不超过50个字节","提示");
				return;
			}
			if(getStrLength(txtSkyh.Text.Trim())>50)
			{
				MessageBox.Show("付款银行应不超过50个字节","提示");
				return;
			}
			if(getStrLength(txtHrdd.Text.Trim())>30)
			{
				MessageBox.Show("汇出地点应不超过30个字节","提示");
				return;
			}
			if(getStrLength(txtBz.Text.Trim())>50)
			{
				MessageBox.Show("备注应不超过50个字节","提示");
				return;
			}

			if(getStrLength(txtDzxx.Text.Trim())>50)
			{
				MessageBox.Show("电子信箱应不超过50个字节","提示");
				return;
			}
			
			if(flag==0)
			{//增加记录
				// A new 自定编号 must not already exist in Company3.
				if(!checkZdbh())
				{
					return;
				}
				// DbHelper shows a database error and returns false; the entered data then stays.
				if(!DbInsert())
				{
					return;
				}
				RefreshDataSet();
				// Points at the last row of the reloaded table.
				rowNum=dt.Rows.Count-1;
				Add_zhfl();
				clear();
			}
			else
			{//修改当前记录
				// The uniqueness check runs only when the trimmed number differs from the stored
				// one, so saving an unchanged number does not collide with its own record.
				if(txtZdbh.Text.Trim()!= dt.Rows[rowNum][1].ToString())//如果修改了自定编号，则执行检查函数
				{
					if(!checkZdbh())
					{
						return;
					}
				}
				if(!DbUpdate())
				{
					return;
				}
				RefreshDataSet();
				EditModel(false);
				Add_zhfl();
				fill(rowNum);
			}
			// The opener reloads its own view and its grid is moved back to rowNum.
			opener.SelectData();
			opener.dataGrid1.CurrentRowIndex=rowNum;
		}

		//按参数查询是否存在记录
		private bool RecordExists(string strSql,string value)
		{
			// Opens its own connection per call; returns true when the single-parameter query
			// yields at least one row.
			using(OleDbConnection conn=new OleDbConnection(AccessDbHelper.strConn))
			{
				OleDbCommand cmd=new OleDbCommand(strSql,conn);
				cmd.Parameters.Add(new OleDbParameter("@value",value));
				conn.Open();
				using(OleDbDataReader reader=cmd.ExecuteReader())
				{
					return reader.Read();
				}
			}
		}

		//自定编号的检测
		private bool checkZdbh()
		{
			// An empty 自定编号 skips the check, so any number of records may leave it blank.
			if(txtZdbh.Text.Trim()=="")
			{
				return true;
			}
			string strSql="select 自定编号 from Company3 where 自定编号=?";
			if(RecordExists(strSql,txtZdbh.Text.Trim()))
			{
				MessageBox.Show("该自定编号已存在，请换个自定编号！","提示");
				txtZdbh.Focus();
				return false;
			}
			return true;
		}

		//收款账号的检测
		private bool checkSkzh()
		{
			string strSql="select 付款账号 from Company3 where 付款账号=?";
			if(RecordExists(strSql,txtSkzh.Text.Trim()))
			{
				MessageBox.Show("该付款账号已存在！","提示");
				txtSkzh.Focus();
				return false;
			}
			return true;
		}
		//增加新的账户分类
		private void Add_zhfl()
		{
			// Empty or already known categories need nothing; otherwise the user is asked before
			// CompanyType3 gets a new type.
			if(comboBox2.Text.Trim()=="")
			{
				return;
			}
			string strSql1="select type from CompanyType3 where type=?";
			if(RecordExists(strSql1,comboBox2.Text.Trim()))
			{
				return;
			}
			DialogResult dlgRs=MessageBox.Show("你输入了一个新的“账号分类”，是否增加到账号分类中","提示",MessageBoxButtons.YesNo);
			if(dlgRs==DialogResult.Yes)
			{
				string strSql="insert into CompanyType3(type) values(?)";
				using(OleDbConnection conn=new OleDbConnection(AccessDbHelper.strConn))
				{
					OleDbCommand cmd=new OleDbCommand(strSql,conn);
					cmd.Parameters.Add(new OleDbParameter("@type",comboBox2.Text));
					conn.Open();
					cmd.ExecuteNonQuery();
				}
				BindComboBox();
			}
		}
		
		//重载数据集
		private void RefreshDataSet()
		{
			// This column order fixes the indices used by fill, btOk, DbUpdate and btDel.
			string strSql="select 编号,自定编号,付款账号,付款银行,付款单位,汇出地点,兴业账号,账号分类,备注,电子信箱 from Company3";
			ds=AccessDbHelper.ExecuteDataSet(strSql);
			dg.DataSource=ds.Tables[0];
			opener.ds=this.ds;
			dt=ds.Tables[0];
		}

		//插入记录
		private bool DbInsert()
		{
			string strSql="insert into Company3(付款账号,付款银行,付款单位,汇出地点,兴业账号,账号分类,备注,电子信箱,自定编号)values(@skzh,@skyh,@skdw,@hrdd,@xyzh,@zhfl,@bz,@dzxx,@zdbh)";
			return DbHelper(strSql);
		}
		//修改记录
		private bool DbUpdate()
		{
			// The key comes from dt at rowNum, so this must run before RefreshDataSet replaces dt.
			string strSql="update Company3 set 付款账号=@skzh ,付款银行=@skyh ,付款单位=@skdw ,汇出地点=@hrdd ,兴业账号=@xyzh ,账号分类=@zhfl ,备注=@bz ,电子信箱=@dzxx,自定编号=@zdbh where 编号="+dt.Rows[rowNum][0].ToString();
			return DbHelper(strSql);
		}
		//插入和修改记录的方法
		private bool DbHelper(string strSql)
		{
			string strConn=AccessDbHelper.strConn;
			OleDbConnection myConnection=new OleDbConnection(strConn);
			OleDbCommand odc=new OleDbCommand(strSql,myConnection);

			// OleDb binds parameters by position, not name, so this add order must match the
			// placeholder order in both the insert and the update statement.
			odc.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
			odc.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
			odc.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
			odc.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
			odc.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			odc.Parameters.Add(new OleDbParameter("@zhfl",OleDbType.Char,50));
			odc.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));
			odc.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
			odc.Parameters.Add(new OleDbParameter("@zdbh",OleDbType.Char,50));

			odc.Parameters["@skzh"].Value=txtSkzh.Text.Trim();
			odc.Parameters["@skyh"].Value=txtSkyh.Text.Trim();
			odc.Parameters["@skdw"].Value=txtSkdw.Text.Trim();
			odc.Parameters["@hrdd"].Value=txtHrdd.Text.Trim();
			// Keeps only the leading digit of the selected item, e.g. "1-同城他行" stores "1".
			odc.Parameters["@xyzh"].Value=comboBox1.Text.Trim().Substring(0,1);
			odc.Parameters["@zhfl"].Value=comboBox2.Text.Trim();
			odc.Parameters["@bz"].Value=txtBz.Text.Trim();
			odc.Parameters["@dzxx"].Value=txtDzxx.Text.Trim();
			odc.Parameters["@zdbh"].Value=txtZdbh.Text.Trim();
			try
			{
				myConnection.Open();
				odc.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException e)
			{
				// Only OleDbException becomes false; other exceptions propagate to btOk.
				MessageBox.Show(e.Message);
				return false;
			}
			finally
			{
				myConnection.Close();
			}
		}
		#endregion

		//放弃新增和“修改”操作，取消刚才操作
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Reloads the unchanged values from dt, discarding edits; after add mode this shows
			// the record that was current before it.
			fill(rowNum);//值不变
			EditModel(false);
		}

		//删除记录
		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可删删除！","提示");
				return;
			}
			DialogResult result=MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(result==DialogResult.Yes)
			{
				// Deletes by the key of the shown row, then reloads.
				string strSql="delete from Company3 where 编号="+dt.Rows[rowNum][0].ToString();
				AccessDbHelper.ExecuteNonQuery(strSql);

				RefreshDataSet();

				// Steps back one row so the index stays valid when the last row was deleted; at
				// row 0 it stays put and shows the next record, or the empty view if none remain.
				if(rowNum>=1)
				{						
					rowNum--;
				}
				fill(rowNum);
			}
		}
		//按下回车键定位
		private void txtPos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				int nPos;
				//获取文本框中的内容,存储于nPos中
				if(!Int32.TryParse(txtPos.Text,out nPos))
				{
					return;
				}
				//容错控制
				//如果比1还小，就等于1
				if(nPos<=0)
				{
					nPos=1;
				}
				//如果比最大记录数还大的话，就等于最大记录数
				else if(nPos>dt.Rows.Count)
				{
					nPos=dt.Rows.Count;
				}
				// Clamped to 1..Count: with 5 rows, entering 9 gives nPos 5 and rowNum 4.
				rowNum=nPos-1;
				fill(rowNum);
			}
		}
		//文本框的键盘录入控制
		private void txtPos_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Drops non-digit typed characters but lets control keys such as backspace through;
			// TryParse in KeyDown still guards pasted text.
			if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
			{
				e.Handled=true;
			}

		}

		//双击开始修改
		private void txtZdbh_DoubleClick(object sender, System.EventArgs e)
		{
			// No refocus needed, as btUpdate_Click already focuses txtZdbh.
			btUpdate_Click(null,null);//开始修改
		}

		private void txtSkzh_DoubleClick(object sender, System.EventArgs e)
		{
			// btUpdate_Click moves focus to txtZdbh, so focus is put back on the field that was
			// double-clicked.
			btUpdate_Click(null,null);//开始修改
			txtSkzh.Focus();
		}

		private void txtSkdw_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);//开始修改
			txtSkdw.Focus();
		}

		private void txtSkyh_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);//开始修改
			txtSkyh.Focus();
		}

		private void txtHrdd_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);//开始修改
			txtHrdd.Focus();
		}

		private void txtBz_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);//开始修改
			txtBz.Focus();
		}

		private void txtDzxx_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtDzxx.Focus();
		}

		private void txtDzxx_Leave(object sender, System.EventArgs e)
		{
			TextBox txt=(TextBox)sender;
			if(txt.Text!=string.Empty)
			{
				if(txt.Text.IndexOf("@") <1||txt.Text.IndexOf(".")<1)
				{
					MessageBox.Show("邮箱格式不正确","提示");
					txt.Focus();
				}
			}
		}


	}
}
