/*
 * Shows and edits rows of the Company table through a DataSet and DataGrid it shares with the
 * opener form Cywlzh. Load starts on the grid's current row. The navigation buttons move rowNum
 * and call fill, which copies one row into the fields and moves the opener's grid to the same row.
 * Add and Update set flag and switch to edit mode through EditModel. btOk validates the fields,
 * writes through positional OleDb parameters, reloads the table with RefreshDataSet, which
 * replaces the DataSet on both forms, and asks the opener to reselect. Account categories come
 * from the CompanyType table and can be extended on save.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace netbank
{
	/// <summary>
	/// Wlzhgl 的摘要说明。
	/// </summary>
	public class Wlzhgl : System.Windows.Forms.Form
	{
		//定义变量
	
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
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TextBox txtSkyh;
		private System.Windows.Forms.TextBox txtHrdd;
		private System.Windows.Forms.ComboBox comboBox2;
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
		/// Form that created this dialog; its ds and dataGrid1 are shared, and RefreshDataSet
		/// writes each reloaded DataSet back to opener.ds.
		/// </summary>
		private Cywlzh opener;
		private System.Data.DataSet ds;
		/// <summary>
		/// Must be ds.Tables[0]; it has to be reassigned whenever ds is replaced, as RefreshDataSet
		/// does.
		/// </summary>
		private System.Data.DataTable dt;
		private DataGrid dg;		
		/// <summary>
		/// Zero-based index into dt.Rows; txtPos shows rowNum+1, and it becomes -1 when the
		/// last-row logic runs on an empty table.
		/// </summary>
		private int rowNum=0;//要显示的当前行数
		/// <summary>
		/// Set to 0 by btAdd_Click so btOk inserts, and to 1 by btUpdate_Click so btOk updates the
		/// row at rowNum.
		/// </summary>
		private int flag=0;//增加或修改操作
		private TextBox txtDzxx;
		private Label label9;		
		private System.ComponentModel.Container components = null;
	
		/// <summary>
		/// ds and dg are borrowed before the controls are built; dt stays null until Load, so
		/// nothing may call fill before then.
		/// </summary>
		public Wlzhgl(Cywlzh opener)
		{	
			this.opener=opener;
			this.ds=opener.ds;
			this.dg=opener.dataGrid1;			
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
			this.label2.Text = "收款账号：";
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
			this.label4.Text = "收款单位：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 120);
			this.label5.Name = "label5";
			this.label5.TabIndex = 4;
			this.label5.Text = "收款银行：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(24, 152);
			this.label6.Name = "label6";
			this.label6.TabIndex = 5;
			this.label6.Text = "汇入地点：";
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
														   "是",
														   "否"});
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
			// Wlzhgl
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
			this.Name = "Wlzhgl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "常用往来支付账户";
			this.Load += new System.EventHandler(this.Wlzhgl_Load);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		//************公用程序*****************
		
		private void Wlzhgl_Load(object sender, System.EventArgs e)
		{
			BindComboBox();
			// dt must be bound before fill, which reads dt.Rows.Count.
			this.dt=this.ds.Tables[0];           
			// Opens on the record selected in the opener's grid.
			this.rowNum=dg.CurrentRowIndex;
			fill(rowNum);
			EditModel(false);
		}
		/// <summary>
		/// 账户分类绑定
		/// </summary>
		private void BindComboBox()
		{
			string strsql="select type from CompanyType ";			
			// The category list is rebuilt on every call, so a category inserted by Add_zhfl
			// appears after it calls this method again.
			OleDbDataReader attDr=AccessDbHelper.ExecuteReader(strsql);
			comboBox2.Items.Clear();
			while(attDr.Read())
			{
				comboBox2.Items.Add(attDr.GetString(0));
			}
			attDr.Close();
		}
		
		/// <summary>
		/// 显示当前行
		/// </summary>
		/// <param name="m"></param>
		private void ShowPosition(int m)
		{
			// Display is one-based: rowNum 0 shows "1", and rowNum -1 on an empty table shows "0".
			int n=m+1;
			txtPos.Text=n.ToString();
			labTotal.Text="条 共有"+dt.Rows.Count+"条";
		}

		/// <summary>
		/// 显示某一条记录
		/// </summary>
		private void fill(int m)
		{
			// With no rows, all fields are blanked but the position and a total of 0 are still
			// shown.
			if(dt.Rows.Count==0)
			{
				//数据集中没有记录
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
				// An index outside the table throws here; the catch shows the message and the
				// fields keep their previous values.
				System.Data.DataRow row=dt.Rows[m];
				// Keeps the opener's grid on the same record as this dialog.
				dg.CurrentRowIndex=m;
				//行号绑定
				txtZdbh.Text=row[1].ToString();
				txtSkzh.Text=row[2].ToString();
				txtSkyh.Text=row[3].ToString();
				txtSkdw.Text=row[4].ToString();
				txtHrdd.Text=row[5].ToString();
				comboBox1.Text=row[6].ToString();
				comboBox2.Text=row[7].ToString();
				txtBz.Text=row[8].ToString();
				txtDzxx.Text=row[9].ToString();
				ShowPosition(m);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}			
		}

		private void btFirst_Click(object sender, System.EventArgs e)
		{
			this.rowNum=0;
			fill(this.rowNum);
			btPrv.Enabled=false;
			btNext.Enabled=true;
		}

		private void btPrv_Click(object sender, System.EventArgs e)
		{
			// At the first row the index stays 0 and Previous is disabled; otherwise it steps back
			// one.
			if(rowNum<1)
			{
				rowNum=0;
				btPrv.Enabled=false;
			}
			else
				rowNum--;
			fill(rowNum);
			btNext.Enabled=true;
		}

		private void btNext_Click(object sender, System.EventArgs e)
		{				
			// At or past the last row the index is clamped to Count-1. With 0 rows this gives -1,
			// and fill then shows the empty state with position "0".
			if(rowNum>=dt.Rows.Count-1)
			{
				rowNum=dt.Rows.Count-1;
				btNext.Enabled=false;
			}
			else
				rowNum++;
			fill(rowNum);
			btPrv.Enabled=true;
		}

		private void btLast_Click(object sender, System.EventArgs e)
		{
			// On an empty table this also sets rowNum to -1, handled by fill's empty branch.
			rowNum=dt.Rows.Count-1;
			fill(rowNum);
			btNext.Enabled=false;
			btPrv.Enabled=true;
		}

		/// <summary>
		/// 添加时清空textbox
		/// </summary>
		private void clear()
		{
			txtSkzh.Clear();
			txtSkyh.Clear();
			txtSkdw.Clear();
			txtHrdd.Clear();
			// Clears the category selection; comboBox1 is not reset, so its previous choice
			// carries into the new record.
			comboBox2.SelectedIndex=-1;
			txtBz.Clear();
			txtDzxx.Clear();
			txtZdbh.Clear();
		}
		/// <summary>
		/// 编辑模式
		/// </summary>
		/// <param name="bl"></param>
		private void EditModel(bool bl)
		{
				// true gives edit mode: navigation, add, update and delete off, Ok and Cancel on,
				// fields writable with a white background. false gives view mode with an Info
				// background.
				btAdd.Enabled=!bl;
				btUpdate.Enabled=!bl;
				btDel.Enabled=!bl;
				btFirst.Enabled=!bl;
				btPrv.Enabled=!bl;
				btNext.Enabled=!bl;
				btLast.Enabled=!bl;
				btOk.Enabled=bl;
				btCancel.Enabled=bl;
				txtPos.Enabled=!bl;
				txtSkzh.ReadOnly=!bl;
				txtSkyh.ReadOnly=!bl;
				txtSkdw.ReadOnly=!bl;
				txtHrdd.ReadOnly=!bl;				
				txtBz.ReadOnly=!bl;
				txtDzxx.ReadOnly=!bl;
				txtZdbh.ReadOnly=!bl;				
				comboBox1.Enabled=bl;
				comboBox2.Enabled=bl;
			if(bl)
			{				
				this.txtSkzh.BackColor=Color.White;
				this.txtSkyh.BackColor=Color.White;
				this.txtSkdw.BackColor=Color.White;
				this.txtHrdd.BackColor=Color.White;				
				this.txtBz.BackColor=Color.White;
				this.txtDzxx.BackColor=Color.White;
				this.txtZdbh.BackColor=Color.White;
				this.comboBox1.BackColor=Color.White;
				this.comboBox2.BackColor=Color.White;
			}
			else
			{
				// The status text is reset only here; edit-mode status text is set by btAdd_Click
				// and btUpdate_Click.
				this.labZt.Text="状态：查看";
				this.txtSkzh.BackColor=SystemColors.Info;
				this.txtSkyh.BackColor=SystemColors.Info;
				this.txtSkdw.BackColor=SystemColors.Info;
				this.txtHrdd.BackColor=SystemColors.Info;				
				this.txtBz.BackColor=SystemColors.Info;
				this.txtDzxx.BackColor=SystemColors.Info;
				this.txtZdbh.BackColor=SystemColors.Info;
				this.comboBox1.BackColor=SystemColors.Info;
				this.comboBox2.BackColor=SystemColors.Info;
			}
		}
		
		/// <summary>
		/// 增加记录
		/// </summary>		
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			flag=0;			
			EditModel(true);
			clear();
			txtZdbh.Focus();			
			// The Cancel caption is changed here and restored only by btUpdate_Click.
			btCancel.Text="结束";
			labZt.Text="状态：增加";
		}
		/// <summary>
		/// 修改记录
		/// </summary>

		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			// Update needs an existing row, because btOk later reads dt.Rows[rowNum].
			if(this.dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可修改！","提示");
				return;
			}
			// A repeat call while already editing (adding or modifying) changes nothing.
			if(btOk.Enabled)//已经进入编辑状态
			{
				return;
			}
			// btOk will update the row at rowNum, keyed by its 编号 value.
			flag=1;
			EditModel(true);
			txtZdbh.Focus();			
			btCancel.Text="取消";		
			labZt.Text="状态：修改";	
			
			}
		/// <summary>
		/// 返回字符串m字节数
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private int getStrLength(string str)
		{
			// Counts bytes in the default ANSI encoding, so multibyte characters count more than
			// one. With two bytes per character, 16 characters are 32 bytes and fail a 30-byte
			// limit.
			return System.Text.Encoding.Default.GetByteCount(str);
		}
		/// <summary>
		/// 保存记录
		/// </summary>
		private void btOk_Click(object sender, System.EventArgs e)
		{
			//检查收款账号是否为空
			if(txtSkzh.Text.Trim().Length==0)
			{
				MessageBox.Show("收款账号不能为空","提示");
				txtSkzh.Focus();
				return;
			}
			//检查是否为兴业银行帐户字段是否为空
			if(comboBox1.Text.Trim().Length==0)
			{
				MessageBox.Show("请选择是否兴业银行帐户","提示");
				comboBox1.Focus();
				return;
			}
			//检查收款单位字段是否为空
			if(txtSkdw.Text.Trim().Length==0)
			{
				MessageBox.Show("收款单位不能为空","提示");
				txtSkdw.Focus();
				return;
			}
			// MaxLength on the text boxes limits characters, so these byte checks catch multibyte
			// text that fits MaxLength but exceeds the byte limit.
			if(getStrLength(this.txtSkzh.Text.Trim())>30)
			{
				MessageBox.Show("收款账号应不超过30个字节","提示");
				return;
			}
			// This field alone is measured in characters, not bytes.
			if(this.comboBox2.Text.Trim().Length>10)
			{
				MessageBox.Show("账户分类应不超过10个字符","提示");
				return;
			}	
			if(getStrLength(this.txtSkdw.Text.Trim())>50)
			{
				MessageBox.Show("收款单位应不超过50个字节","提示");
				return;
			}	
			if(getStrLength(this.txtSkyh.Text.Trim())>50)
			{
				MessageBox.Show("收款银行应不超过50个字节","提示");
				return;
			}	
			if(getStrLength(this.txtHrdd.Text.Trim())>30)
			{
				MessageBox.Show("汇入地点应不超过30个字节","提示");
				return;
			}	
			if(getStrLength(this.txtBz.Text.Trim())>50)
			{
				MessageBox.Show("备注应不超过50个字节","提示");
				return;
			}	
			if(getStrLength(this.txtDzxx.Text.Trim())>50)
			{
				MessageBox.Show("电子信箱应不超过50个字节","提示");
				return;
			}
			if(flag==0)
			{
				// Insert path: a non-empty 自定编号 must not exist yet. An empty one is accepted by
				// checkZdbh.
				if(!checkZdbh())					
					return;
				
				DbInsert();
				RefreshDataSet();
				// rowNum points at the last row of the reloaded table.
				rowNum=dt.Rows.Count-1;
				Add_zhfl();
				// No EditModel(false) here, so the dialog stays in edit mode with blank fields for
				// the next entry.
				clear();	
			}
			else
			{				
				// The duplicate check runs only when the number differs from the stored value, so
				// saving an unchanged number does not match its own row.
				if(txtZdbh.Text.Trim()!=dt.Rows[rowNum][1].ToString())
					if(!checkZdbh())					
						return;
				// Order matters: write, reload, leave edit mode, offer the new category, then
				// redisplay rowNum from the reloaded table.
				DbUpdate();
				RefreshDataSet();
				EditModel(false);
				Add_zhfl();
				fill(rowNum);
			}
			// The opener reloads its own data first, then its grid cursor is moved to rowNum.
			opener.SelectData();
			opener.dataGrid1.CurrentRowIndex=this.rowNum;
		}
		/// <summary>
		/// 补充账号分类
		/// </summary>
		private void Add_zhfl()
		{
			// A blank category is skipped. If the lookup returns any row, the category exists and
			// the method returns, with the reader still closed by finally.
			if(this.comboBox2.Text.Trim()=="")
				return;
			string strsql="select type from CompanyType where type=?";
			OleDbDataReader attDr=ExecuteReader(strsql,this.comboBox2.Text.Trim());			
			try
			{
				while(attDr.Read())
				{				
					return;//已存在
				}
			}
			finally
			{
				attDr.Close();
			}
			DialogResult dr=MessageBox.Show("你输入了一个新的“账号分类”，是否增加到账号分类中","提示",MessageBoxButtons.YesNo);
			if(dr==DialogResult.Yes)
			{
				string sql="insert into CompanyType(type) values(?)";
				ExecuteNonQuery(sql,this.comboBox2.Text);
				this.BindComboBox();
			}
		}

		/// <summary>
		/// Returns true for an empty number or no match. On a match it shows a message, focuses the
		/// box and returns false.
		/// </summary>
		private bool checkZdbh()
		{
			if(this.txtZdbh.Text.Trim()=="")
				return true;
			string strsql="select 自定编号 from Company where 自定编号=?";
			OleDbDataReader attDr=ExecuteReader(strsql,this.txtZdbh.Text.Trim());			
			try
			{
				while(attDr.Read())
				{				
					MessageBox.Show("该自定编号已存在，请换个自定编号！","提示");
					txtZdbh.Focus();
					return false;
				}
				return true;
			}
			finally
			{
				attDr.Close();
			}
		}
		/// <summary>
		/// Same lookup pattern as checkZdbh but on the 收款账号 column, with no shortcut for empty
		/// input.
		/// </summary>
		private bool checkSkzh()
		{
			string strsql="select 收款账号 from Company where 收款账号=?";
			OleDbDataReader attDr=ExecuteReader(strsql,this.txtSkzh.Text.Trim());			
			try
			{
				while(attDr.Read())
				{				
					MessageBox.Show("该收款账号已存在！","提示");
					txtSkzh.Focus();
					return false;				
				}
				return true;
			}
			finally
			{
				attDr.Close();
			}
		}
		/// <summary>
		/// 带一个参数的查询命令
		/// </summary>
		private OleDbCommand CreateCommand(string strSql,string val)
		{
			// Each call opens a new connection. The single parameter fills the lone ? placeholder
			// by position, sized as Char 50.
			OleDbConnection myCon=new OleDbConnection(AccessDbHelper.strConn);
			OleDbCommand myCom=new OleDbCommand(strSql,myCon);
			OleDbParameter pval=new OleDbParameter("@val",OleDbType.Char,50);
			pval.Value=val;
			myCom.Parameters.Add(pval);
			return myCom;
		}

		private OleDbDataReader ExecuteReader(string strSql,string val)
		{
			OleDbCommand myCom=CreateCommand(strSql,val);
			myCom.Connection.Open();
			// CloseConnection ties the connection to the reader, so the callers' reader.Close in
			// finally also closes the connection.
			return myCom.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
		}

		private void ExecuteNonQuery(string strSql,string val)
		{
			OleDbCommand myCom=CreateCommand(strSql,val);
			try
			{
				myCom.Connection.Open();
				myCom.ExecuteNonQuery();
			}
			finally
			{
				myCom.Connection.Close();
			}
		}
		/// <summary>
		/// 刷新数据集
		/// </summary>
		private void RefreshDataSet()
		{
			// This column order defines the indexes used by fill, DbUpdate and btDel_Click.
			string strsql="select 编号,自定编号,收款账号,收款银行,收款单位,汇入地点,兴业账号,账号分类,备注,电子信箱 from Company";
			this.ds=AccessDbHelper.ExecuteDataSet(strsql);
			this.dg.DataSource=this.ds.Tables[0];
			// A new DataSet replaces the old one on the grid and the opener, and dt is rebound so
			// later reads see the fresh rows.
			this.opener.ds=ds;
			this.dt=this.ds.Tables[0];
		}
		/// <summary>
		/// Access数据库插入数据
		/// </summary>
		private void DbInsert()
		{
			// OleDb binds parameters by position, not by name. DbHelper's Add order (skzh, skyh,
			// skdw, hrdd, xyzh, zhfl, bz, dzxx, zdbh) must match the column order here and in
			// DbUpdate.
			string strsql="insert into Company(收款账号,收款银行,收款单位,汇入地点,兴业账号,账号分类,备注,电子信箱,自定编号)"
				+"values(@skzh,@skyh,@skdw,@hrdd,@xyzh,@zhfl,@bz,@dzxx,@zdbh)";
			this.DbHelper(strsql);
		}

		private void DbUpdate()
		{
			string strsql="update Company set "
				+"收款账号=@skzh ,收款银行=@skyh ,收款单位=@skdw ,汇入地点=@hrdd ,兴业账号=@xyzh ,账号分类=@zhfl ,备注=@bz,电子信箱=@dzxx ,自定编号=@zdbh "
				+"where 编号="+dt.Rows[rowNum][0];		
			this.DbHelper(strsql);
		}
           
		/// <summary>
		/// Builds the nine field parameters from the trimmed control values. An OleDbException is
		/// shown in a message box and not rethrown, so btOk goes on to RefreshDataSet either way.
		/// </summary>
		private void DbHelper(string strSql)
		{
			string strCon=AccessDbHelper.strConn;
			OleDbConnection myCon=new OleDbConnection(strCon);
			OleDbCommand myCom=new OleDbCommand(strSql,myCon);
			OleDbParameter pskzh=new OleDbParameter("@skzh",OleDbType.Char,50);
			OleDbParameter pskyh=new OleDbParameter("@skyh",OleDbType.Char,50);
			OleDbParameter pskdw=new OleDbParameter("@skdw",OleDbType.Char,50);
			OleDbParameter phrdd=new OleDbParameter("@hrdd",OleDbType.Char,50);
			OleDbParameter pxyzh=new OleDbParameter("@xyzh",OleDbType.Char,50);
			OleDbParameter pzhfl=new OleDbParameter("@zhfl",OleDbType.Char,50);
			OleDbParameter pbz=new OleDbParameter("@bz",OleDbType.Char,100);
			OleDbParameter pdzxx=new OleDbParameter("@dzxx",OleDbType.Char,50);
			OleDbParameter pzdbh=new OleDbParameter("@zdbh",OleDbType.Char,50);
			pskzh.Value=txtSkzh.Text.Trim();
			pskyh.Value=txtSkyh.Text.Trim();
			pskdw.Value=txtSkdw.Text.Trim();
			phrdd.Value=txtHrdd.Text.Trim();
			pxyzh.Value=comboBox1.Text.Trim();
			pzhfl.Value=comboBox2.Text.Trim();
			pbz.Value=txtBz.Text.Trim();
			pdzxx.Value=txtDzxx.Text.Trim();
			pzdbh.Value=txtZdbh.Text.Trim();
			myCom.Parameters.Add(pskzh);
			myCom.Parameters.Add(pskyh);
			myCom.Parameters.Add(pskdw);
			myCom.Parameters.Add(phrdd);
			myCom.Parameters.Add(pxyzh);
			myCom.Parameters.Add(pzhfl);
			
			myCom.Parameters.Add(pbz);
			myCom.Parameters.Add(pdzxx);
			myCom.Parameters.Add(pzdbh);
			try
			{
					myCon.Open();
					myCom.ExecuteNonQuery();
			}
			catch(OleDbException e)
			{
				 MessageBox.Show(e.Message);
			}
			finally
			{			
				myCon.Close();
			}
		}
		
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Discards edits by redisplaying rowNum from dt. After an insert, this is the newly
			// added last row.
			fill(rowNum);
			EditModel(false);
		}

		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(this.dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可删删除！","提示");
				return;
			}
			DialogResult dr=MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(dr==DialogResult.Yes)
			{
				// Deletes by the 编号 of the current row, then reloads the table.
				string sql1="delete from Company where 编号="+dt.Rows[rowNum][0];						
				AccessDbHelper.ExecuteNonQuery(sql1);
				this.RefreshDataSet();				
				// Stepping back keeps the index valid when the last row is removed: deleting index
				// 4 of 5 shows index 3. Index 0 stays 0, and an emptied table falls to fill's
				// empty branch.
				if(this.rowNum>=1)
				{
					this.rowNum=this.rowNum-1;
				}
				this.fill(this.rowNum);
			} 
		}
		private void txtPos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter jumps to the typed position, and unparsable text is ignored. The value is
			// clamped, so 0 becomes 1 and 99 with 5 rows becomes 5, then rowNum is 4. With 0 rows,
			// rowNum becomes -1.
			if(e.KeyCode==Keys.Enter)
			{
				int nPos;
				if(!int.TryParse(txtPos.Text,out nPos))
					return;
				if(nPos<=0)
					nPos=1;
				else if(nPos>dt.Rows.Count)
					nPos=dt.Rows.Count;
				rowNum=nPos-1;	
				fill(rowNum);
			}
		}

		private void txtPos_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits and control keys such as Backspace get through; KeyDown still uses
			// TryParse for text that arrives any other way.
			if(!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
			{
				e.Handled=true;
			}
		}
		#region 双击修改数据
		/// <summary>
		/// Double-click enters modify mode through btUpdate_Click. Its btOk.Enabled guard means a
		/// double-click while already editing changes nothing.
		/// </summary>
		private void txtZdbh_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
		}

		private void txtSkzh_DoubleClick(object sender, System.EventArgs e)
		{
			// Puts the caret back on the clicked field after btUpdate_Click focused txtZdbh.
			btUpdate_Click(null,null);
			this.txtSkzh.Focus();
		}

		private void txtSkdw_DoubleClick(object sender, System.EventArgs e)
		{	
			btUpdate_Click(null,null);
			this.txtSkdw.Focus();
		}

		private void txtSkyh_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			this.txtSkyh.Focus();
		}

		private void txtHrdd_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			this.txtHrdd.Focus();
		}   		

		private void txtBz_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			this.txtBz.Focus();
		}

		private void txtDzxx_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			this.txtDzxx.Focus();
		}
		#endregion
		/// <summary>
		/// 对E-mail进行校验
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtDzxx_Leave(object sender, System.EventArgs e)
		{
			TextBox tep=(TextBox)sender;
			if(tep.Text!=string.Empty)
			{ 
				if(tep.Text.IndexOf("@")<1 || tep.Text.IndexOf(".")<1)
				{
					MessageBox.Show("邮箱格式不正确","提示");
					tep.Focus();
				}
			}
		}
	}
}
