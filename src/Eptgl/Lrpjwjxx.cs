/*
 * Edits the bills stored in EBillInfo for one file title and bill kind, through a read-only grid
 * and a panel of text boxes. Load builds three parallel arrays from the kind: boxes, database
 * columns and length limits. SelectData, Fill, Check and btOk_Click all index these arrays
 * together, so they must keep the same order. Add and update share btOk_Click, with flag telling
 * insert (0) from update (1). EditModel switches between browsing and editing, and every save or
 * delete requeries both this grid and hand's list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace netbank.Eptgl
{
	/// <summary>
	/// 录入票据文件信息：一个票据文件（文件标题加票据种类）的各张票据，银行承兑汇票 9 项、商业承兑汇票 18 项，
	/// 可浏览、增加、修改、删除，检查与导入时相同（票号不重复、长度、金额、日期）。hand.flag 为 0 时浏览，否则以增加方式打开。
	/// </summary>
	public class Lrpjwjxx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labPh;
		private System.Windows.Forms.TextBox txtPh;
		private System.Windows.Forms.Label labJe;
		private System.Windows.Forms.TextBox txtJe;
		private System.Windows.Forms.Label labCprqc;
		private System.Windows.Forms.TextBox txtCprqc;
		private System.Windows.Forms.Label labSkrqc;
		private System.Windows.Forms.TextBox txtSkrqc;
		private System.Windows.Forms.Label labCpr;
		private System.Windows.Forms.TextBox txtCpr;
		private System.Windows.Forms.Label labDqr;
		private System.Windows.Forms.TextBox txtDqr;
		private System.Windows.Forms.Label labCdhqc;
		private System.Windows.Forms.TextBox txtCdhqc;
		private System.Windows.Forms.Label labCdhhh;
		private System.Windows.Forms.TextBox txtCdhhh;
		private System.Windows.Forms.Label labCdrqc;
		private System.Windows.Forms.TextBox txtCdrqc;
		private System.Windows.Forms.Label labCdrzh;
		private System.Windows.Forms.TextBox txtCdrzh;
		private System.Windows.Forms.Label labKhhqc;
		private System.Windows.Forms.TextBox txtKhhqc;
		private System.Windows.Forms.Label labKhhhh;
		private System.Windows.Forms.TextBox txtKhhhh;
		private System.Windows.Forms.Label labBzrqc;
		private System.Windows.Forms.TextBox txtBzrqc;
		private System.Windows.Forms.Label labBzrzh;
		private System.Windows.Forms.TextBox txtBzrzh;
		private System.Windows.Forms.Label labBzrkhhm;
		private System.Windows.Forms.TextBox txtBzrkhhm;
		private System.Windows.Forms.Label labBzrkhhh;
		private System.Windows.Forms.TextBox txtBzrkhhh;
		private System.Windows.Forms.Label labBthhm;
		private System.Windows.Forms.TextBox txtBthhm;
		private System.Windows.Forms.Label labBthhh;
		private System.Windows.Forms.TextBox txtBthhh;
		private System.Windows.Forms.Label labBbzrqc;
		private System.Windows.Forms.TextBox txtBbzrqc;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btUpdate;
		private System.Windows.Forms.Button btDel;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Data.DataSet ds;
		private Bjpjwj hand;
		private string fileName;
		private string trustMode;
		private string billKind;
		private string accNum;
		/// <summary>
		/// 0 while adding and 1 while updating. Read by Check and btOk_Click.
		/// </summary>
		private int flag;
		private TextBox[] boxes;
		private string[] columns;
		/// <summary>
		/// For each box, a positive value is a maximum byte count. 0 marks the two dates, which
		/// have no limit but must not be empty.
		/// </summary>
		private int[] limits;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Lrpjwjxx(string fileName, string trustMode, string billKind, string accNum, Bjpjwj hand)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.fileName = fileName;
			this.trustMode = trustMode;
			this.billKind = billKind;
			this.accNum = accNum;
			this.hand = hand;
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
			this.labPh = new System.Windows.Forms.Label();
			this.txtPh = new System.Windows.Forms.TextBox();
			this.labJe = new System.Windows.Forms.Label();
			this.txtJe = new System.Windows.Forms.TextBox();
			this.labCprqc = new System.Windows.Forms.Label();
			this.txtCprqc = new System.Windows.Forms.TextBox();
			this.labSkrqc = new System.Windows.Forms.Label();
			this.txtSkrqc = new System.Windows.Forms.TextBox();
			this.labCpr = new System.Windows.Forms.Label();
			this.txtCpr = new System.Windows.Forms.TextBox();
			this.labDqr = new System.Windows.Forms.Label();
			this.txtDqr = new System.Windows.Forms.TextBox();
			this.labCdhqc = new System.Windows.Forms.Label();
			this.txtCdhqc = new System.Windows.Forms.TextBox();
			this.labCdhhh = new System.Windows.Forms.Label();
			this.txtCdhhh = new System.Windows.Forms.TextBox();
			this.labCdrqc = new System.Windows.Forms.Label();
			this.txtCdrqc = new System.Windows.Forms.TextBox();
			this.labCdrzh = new System.Windows.Forms.Label();
			this.txtCdrzh = new System.Windows.Forms.TextBox();
			this.labKhhqc = new System.Windows.Forms.Label();
			this.txtKhhqc = new System.Windows.Forms.TextBox();
			this.labKhhhh = new System.Windows.Forms.Label();
			this.txtKhhhh = new System.Windows.Forms.TextBox();
			this.labBzrqc = new System.Windows.Forms.Label();
			this.txtBzrqc = new System.Windows.Forms.TextBox();
			this.labBzrzh = new System.Windows.Forms.Label();
			this.txtBzrzh = new System.Windows.Forms.TextBox();
			this.labBzrkhhm = new System.Windows.Forms.Label();
			this.txtBzrkhhm = new System.Windows.Forms.TextBox();
			this.labBzrkhhh = new System.Windows.Forms.Label();
			this.txtBzrkhhh = new System.Windows.Forms.TextBox();
			this.labBthhm = new System.Windows.Forms.Label();
			this.txtBthhm = new System.Windows.Forms.TextBox();
			this.labBthhh = new System.Windows.Forms.Label();
			this.txtBthhh = new System.Windows.Forms.TextBox();
			this.labBbzrqc = new System.Windows.Forms.Label();
			this.txtBbzrqc = new System.Windows.Forms.TextBox();
			this.btAdd = new System.Windows.Forms.Button();
			this.btUpdate = new System.Windows.Forms.Button();
			this.btDel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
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
			this.dataGrid1.Size = new System.Drawing.Size(632, 160);
			this.dataGrid1.TabIndex = 0;
			this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labPh);
			this.groupBox1.Controls.Add(this.txtPh);
			this.groupBox1.Controls.Add(this.labJe);
			this.groupBox1.Controls.Add(this.txtJe);
			this.groupBox1.Controls.Add(this.labCprqc);
			this.groupBox1.Controls.Add(this.txtCprqc);
			this.groupBox1.Controls.Add(this.labSkrqc);
			this.groupBox1.Controls.Add(this.txtSkrqc);
			this.groupBox1.Controls.Add(this.labCpr);
			this.groupBox1.Controls.Add(this.txtCpr);
			this.groupBox1.Controls.Add(this.labDqr);
			this.groupBox1.Controls.Add(this.txtDqr);
			this.groupBox1.Controls.Add(this.labCdhqc);
			this.groupBox1.Controls.Add(this.txtCdhqc);
			this.groupBox1.Controls.Add(this.labCdhhh);
			this.groupBox1.Controls.Add(this.txtCdhhh);
			this.groupBox1.Controls.Add(this.labCdrqc);
			this.groupBox1.Controls.Add(this.txtCdrqc);
			this.groupBox1.Controls.Add(this.labCdrzh);
			this.groupBox1.Controls.Add(this.txtCdrzh);
			this.groupBox1.Controls.Add(this.labKhhqc);
			this.groupBox1.Controls.Add(this.txtKhhqc);
			this.groupBox1.Controls.Add(this.labKhhhh);
			this.groupBox1.Controls.Add(this.txtKhhhh);
			this.groupBox1.Controls.Add(this.labBzrqc);
			this.groupBox1.Controls.Add(this.txtBzrqc);
			this.groupBox1.Controls.Add(this.labBzrzh);
			this.groupBox1.Controls.Add(this.txtBzrzh);
			this.groupBox1.Controls.Add(this.labBzrkhhm);
			this.groupBox1.Controls.Add(this.txtBzrkhhm);
			this.groupBox1.Controls.Add(this.labBzrkhhh);
			this.groupBox1.Controls.Add(this.txtBzrkhhh);
			this.groupBox1.Controls.Add(this.labBthhm);
			this.groupBox1.Controls.Add(this.txtBthhm);
			this.groupBox1.Controls.Add(this.labBthhh);
			this.groupBox1.Controls.Add(this.txtBthhh);
			this.groupBox1.Controls.Add(this.labBbzrqc);
			this.groupBox1.Controls.Add(this.txtBbzrqc);
			this.groupBox1.Location = new System.Drawing.Point(8, 172);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(632, 272);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "票据信息";
			// 
			// labPh
			// 
			this.labPh.Location = new System.Drawing.Point(8, 19);
			this.labPh.Name = "labPh";
			this.labPh.Size = new System.Drawing.Size(100, 16);
			this.labPh.TabIndex = 0;
			this.labPh.Text = "票号：";
			// 
			// txtPh
			// 
			this.txtPh.Location = new System.Drawing.Point(108, 16);
			this.txtPh.Name = "txtPh";
			this.txtPh.Size = new System.Drawing.Size(200, 21);
			this.txtPh.TabIndex = 1;
			this.txtPh.Text = "";
			// 
			// labJe
			// 
			this.labJe.Location = new System.Drawing.Point(328, 19);
			this.labJe.Name = "labJe";
			this.labJe.Size = new System.Drawing.Size(100, 16);
			this.labJe.TabIndex = 2;
			this.labJe.Text = "金额：";
			// 
			// txtJe
			// 
			this.txtJe.Location = new System.Drawing.Point(428, 16);
			this.txtJe.Name = "txtJe";
			this.txtJe.Size = new System.Drawing.Size(200, 21);
			this.txtJe.TabIndex = 3;
			this.txtJe.Text = "";
			// 
			// labCprqc
			// 
			this.labCprqc.Location = new System.Drawing.Point(8, 47);
			this.labCprqc.Name = "labCprqc";
			this.labCprqc.Size = new System.Drawing.Size(100, 16);
			this.labCprqc.TabIndex = 4;
			this.labCprqc.Text = "出票人全称：";
			// 
			// txtCprqc
			// 
			this.txtCprqc.Location = new System.Drawing.Point(108, 44);
			this.txtCprqc.Name = "txtCprqc";
			this.txtCprqc.Size = new System.Drawing.Size(200, 21);
			this.txtCprqc.TabIndex = 5;
			this.txtCprqc.Text = "";
			// 
			// labSkrqc
			// 
			this.labSkrqc.Location = new System.Drawing.Point(328, 47);
			this.labSkrqc.Name = "labSkrqc";
			this.labSkrqc.Size = new System.Drawing.Size(100, 16);
			this.labSkrqc.TabIndex = 6;
			this.labSkrqc.Text = "收款人全称：";
			// 
			// txtSkrqc
			// 
			this.txtSkrqc.Location = new System.Drawing.Point(428, 44);
			this.txtSkrqc.Name = "txtSkrqc";
			this.txtSkrqc.Size = new System.Drawing.Size(200, 21);
			this.txtSkrqc.TabIndex = 7;
			this.txtSkrqc.Text = "";
			// 
			// labCpr
			// 
			this.labCpr.Location = new System.Drawing.Point(8, 75);
			this.labCpr.Name = "labCpr";
			this.labCpr.Size = new System.Drawing.Size(100, 16);
			this.labCpr.TabIndex = 8;
			this.labCpr.Text = "出票日：";
			// 
			// txtCpr
			// 
			this.txtCpr.Location = new System.Drawing.Point(108, 72);
			this.txtCpr.Name = "txtCpr";
			this.txtCpr.Size = new System.Drawing.Size(200, 21);
			this.txtCpr.TabIndex = 9;
			this.txtCpr.Text = "";
			// 
			// labDqr
			// 
			this.labDqr.Location = new System.Drawing.Point(328, 75);
			this.labDqr.Name = "labDqr";
			this.labDqr.Size = new System.Drawing.Size(100, 16);
			this.labDqr.TabIndex = 10;
			this.labDqr.Text = "到期日：";
			// 
			// txtDqr
			// 
			this.txtDqr.Location = new System.Drawing.Point(428, 72);
			this.txtDqr.Name = "txtDqr";
			this.txtDqr.Size = new System.Drawing.Size(200, 21);
			this.txtDqr.TabIndex = 11;
			this.txtDqr.Text = "";
			// 
			// labCdhqc
			// 
			this.labCdhqc.Location = new System.Drawing.Point(8, 103);
			this.labCdhqc.Name = "labCdhqc";
			this.labCdhqc.Size = new System.Drawing.Size(100, 16);
			this.labCdhqc.TabIndex = 12;
			this.labCdhqc.Text = "承兑行全称：";
			// 
			// txtCdhqc
			// 
			this.txtCdhqc.Location = new System.Drawing.Point(108, 100);
			this.txtCdhqc.Name = "txtCdhqc";
			this.txtCdhqc.Size = new System.Drawing.Size(200, 21);
			this.txtCdhqc.TabIndex = 13;
			this.txtCdhqc.Text = "";
			// 
			// labCdhhh
			// 
			this.labCdhhh.Location = new System.Drawing.Point(328, 103);
			this.labCdhhh.Name = "labCdhhh";
			this.labCdhhh.Size = new System.Drawing.Size(100, 16);
			this.labCdhhh.TabIndex = 14;
			this.labCdhhh.Text = "承兑行行号：";
			// 
			// txtCdhhh
			// 
			this.txtCdhhh.Location = new System.Drawing.Point(428, 100);
			this.txtCdhhh.Name = "txtCdhhh";
			this.txtCdhhh.Size = new System.Drawing.Size(200, 21);
			this.txtCdhhh.TabIndex = 15;
			this.txtCdhhh.Text = "";
			// 
			// labCdrqc
			// 
			this.labCdrqc.Location = new System.Drawing.Point(8, 103);
			this.labCdrqc.Name = "labCdrqc";
			this.labCdrqc.Size = new System.Drawing.Size(100, 16);
			this.labCdrqc.TabIndex = 16;
			this.labCdrqc.Text = "承兑人全称：";
			// 
			// txtCdrqc
			// 
			this.txtCdrqc.Location = new System.Drawing.Point(108, 100);
			this.txtCdrqc.Name = "txtCdrqc";
			this.txtCdrqc.Size = new System.Drawing.Size(200, 21);
			this.txtCdrqc.TabIndex = 17;
			this.txtCdrqc.Text = "";
			// 
			// labCdrzh
			// 
			this.labCdrzh.Location = new System.Drawing.Point(328, 103);
			this.labCdrzh.Name = "labCdrzh";
			this.labCdrzh.Size = new System.Drawing.Size(100, 16);
			this.labCdrzh.TabIndex = 18;
			this.labCdrzh.Text = "承兑人账号：";
			// 
			// txtCdrzh
			// 
			this.txtCdrzh.Location = new System.Drawing.Point(428, 100);
			this.txtCdrzh.Name = "txtCdrzh";
			this.txtCdrzh.Size = new System.Drawing.Size(200, 21);
			this.txtCdrzh.TabIndex = 19;
			this.txtCdrzh.Text = "";
			// 
			// labKhhqc
			// 
			this.labKhhqc.Location = new System.Drawing.Point(8, 131);
			this.labKhhqc.Name = "labKhhqc";
			this.labKhhqc.Size = new System.Drawing.Size(100, 16);
			this.labKhhqc.TabIndex = 20;
			this.labKhhqc.Text = "开户行全称：";
			// 
			// txtKhhqc
			// 
			this.txtKhhqc.Location = new System.Drawing.Point(108, 128);
			this.txtKhhqc.Name = "txtKhhqc";
			this.txtKhhqc.Size = new System.Drawing.Size(200, 21);
			this.txtKhhqc.TabIndex = 21;
			this.txtKhhqc.Text = "";
			// 
			// labKhhhh
			// 
			this.labKhhhh.Location = new System.Drawing.Point(328, 131);
			this.labKhhhh.Name = "labKhhhh";
			this.labKhhhh.Size = new System.Drawing.Size(100, 16);
			this.labKhhhh.TabIndex = 22;
			this.labKhhhh.Text = "开户行行号：";
			// 
			// txtKhhhh
			// 
			this.txtKhhhh.Location = new System.Drawing.Point(428, 128);
			this.txtKhhhh.Name = "txtKhhhh";
			this.txtKhhhh.Size = new System.Drawing.Size(200, 21);
			this.txtKhhhh.TabIndex = 23;
			this.txtKhhhh.Text = "";
			// 
			// labBzrqc
			// 
			this.labBzrqc.Location = new System.Drawing.Point(8, 159);
			this.labBzrqc.Name = "labBzrqc";
			this.labBzrqc.Size = new System.Drawing.Size(100, 16);
			this.labBzrqc.TabIndex = 24;
			this.labBzrqc.Text = "保证人全称：";
			// 
			// txtBzrqc
			// 
			this.txtBzrqc.Location = new System.Drawing.Point(108, 156);
			this.txtBzrqc.Name = "txtBzrqc";
			this.txtBzrqc.Size = new System.Drawing.Size(200, 21);
			this.txtBzrqc.TabIndex = 25;
			this.txtBzrqc.Text = "";
			// 
			// labBzrzh
			// 
			this.labBzrzh.Location = new System.Drawing.Point(328, 159);
			this.labBzrzh.Name = "labBzrzh";
			this.labBzrzh.Size = new System.Drawing.Size(100, 16);
			this.labBzrzh.TabIndex = 26;
			this.labBzrzh.Text = "保证人账号：";
			// 
			// txtBzrzh
			// 
			this.txtBzrzh.Location = new System.Drawing.Point(428, 156);
			this.txtBzrzh.Name = "txtBzrzh";
			this.txtBzrzh.Size = new System.Drawing.Size(200, 21);
			this.txtBzrzh.TabIndex = 27;
			this.txtBzrzh.Text = "";
			// 
			// labBzrkhhm
			// 
			this.labBzrkhhm.Location = new System.Drawing.Point(8, 187);
			this.labBzrkhhm.Name = "labBzrkhhm";
			this.labBzrkhhm.Size = new System.Drawing.Size(100, 16);
			this.labBzrkhhm.TabIndex = 28;
			this.labBzrkhhm.Text = "保证人开户行名：";
			// 
			// txtBzrkhhm
			// 
			this.txtBzrkhhm.Location = new System.Drawing.Point(108, 184);
			this.txtBzrkhhm.Name = "txtBzrkhhm";
			this.txtBzrkhhm.Size = new System.Drawing.Size(200, 21);
			this.txtBzrkhhm.TabIndex = 29;
			this.txtBzrkhhm.Text = "";
			// 
			// labBzrkhhh
			// 
			this.labBzrkhhh.Location = new System.Drawing.Point(328, 187);
			this.labBzrkhhh.Name = "labBzrkhhh";
			this.labBzrkhhh.Size = new System.Drawing.Size(100, 16);
			this.labBzrkhhh.TabIndex = 30;
			this.labBzrkhhh.Text = "保证人开户行号：";
			// 
			// txtBzrkhhh
			// 
			this.txtBzrkhhh.Location = new System.Drawing.Point(428, 184);
			this.txtBzrkhhh.Name = "txtBzrkhhh";
			this.txtBzrkhhh.Size = new System.Drawing.Size(200, 21);
			this.txtBzrkhhh.TabIndex = 31;
			this.txtBzrkhhh.Text = "";
			// 
			// labBthhm
			// 
			this.labBthhm.Location = new System.Drawing.Point(8, 215);
			this.labBthhm.Name = "labBthhm";
			this.labBthhm.Size = new System.Drawing.Size(100, 16);
			this.labBthhm.TabIndex = 32;
			this.labBthhm.Text = "保贴行行名：";
			// 
			// txtBthhm
			// 
			this.txtBthhm.Location = new System.Drawing.Point(108, 212);
			this.txtBthhm.Name = "txtBthhm";
			this.txtBthhm.Size = new System.Drawing.Size(200, 21);
			this.txtBthhm.TabIndex = 33;
			this.txtBthhm.Text = "";
			// 
			// labBthhh
			// 
			this.labBthhh.Location = new System.Drawing.Point(328, 215);
			this.labBthhh.Name = "labBthhh";
			this.labBthhh.Size = new System.Drawing.Size(100, 16);
			this.labBthhh.TabIndex = 34;
			this.labBthhh.Text = "保贴行行号：";
			// 
			// txtBthhh
			// 
			this.txtBthhh.Location = new System.Drawing.Point(428, 212);
			this.txtBthhh.Name = "txtBthhh";
			this.txtBthhh.Size = new System.Drawing.Size(200, 21);
			this.txtBthhh.TabIndex = 35;
			this.txtBthhh.Text = "";
			// 
			// labBbzrqc
			// 
			this.labBbzrqc.Location = new System.Drawing.Point(8, 243);
			this.labBbzrqc.Name = "labBbzrqc";
			this.labBbzrqc.Size = new System.Drawing.Size(100, 16);
			this.labBbzrqc.TabIndex = 36;
			this.labBbzrqc.Text = "被保证人全称：";
			// 
			// txtBbzrqc
			// 
			this.txtBbzrqc.Location = new System.Drawing.Point(108, 240);
			this.txtBbzrqc.Name = "txtBbzrqc";
			this.txtBbzrqc.Size = new System.Drawing.Size(200, 21);
			this.txtBbzrqc.TabIndex = 37;
			this.txtBbzrqc.Text = "";
			// 
			// btAdd
			// 
			this.btAdd.Location = new System.Drawing.Point(232, 452);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(72, 24);
			this.btAdd.TabIndex = 2;
			this.btAdd.Text = "增加";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btUpdate
			// 
			this.btUpdate.Location = new System.Drawing.Point(312, 452);
			this.btUpdate.Name = "btUpdate";
			this.btUpdate.Size = new System.Drawing.Size(72, 24);
			this.btUpdate.TabIndex = 3;
			this.btUpdate.Text = "修改";
			this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
			// 
			// btDel
			// 
			this.btDel.Location = new System.Drawing.Point(392, 452);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(72, 24);
			this.btDel.TabIndex = 4;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// btOk
			// 
			this.btOk.Location = new System.Drawing.Point(472, 452);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(72, 24);
			this.btOk.TabIndex = 5;
			this.btOk.Text = "确定";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Location = new System.Drawing.Point(552, 452);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(72, 24);
			this.btCancel.TabIndex = 6;
			this.btCancel.Text = "取消";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// Lrpjwjxx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(648, 485);
			this.Controls.Add(this.btAdd);
			this.Controls.Add(this.btUpdate);
			this.Controls.Add(this.btDel);
			this.Controls.Add(this.btOk);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Lrpjwjxx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "录入票据文件信息";
			this.Load += new System.EventHandler(this.Lrpjwjxx_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//按票据种类取各项：票号、金额、出票人全称、收款人全称、该种类自有的各项、出票日、到期日，与导入时的列序相同
		private void Lrpjwjxx_Load(object sender, System.EventArgs e)
		{
			TextBox[] yh = new TextBox[] { txtCdhqc, txtCdhhh };
			TextBox[] sh = new TextBox[] { txtCdrqc, txtCdrzh, txtKhhqc, txtKhhhh, txtBzrqc, txtBzrzh, txtBzrkhhm, txtBzrkhhh, txtBthhm, txtBthhh, txtBbzrqc };
			bool isYh = billKind == "银行承兑汇票";
			// Hides the other kind's boxes and their labels. Each label is found by swapping the
			// box name's "txt" prefix for "lab", so txtCdhqc pairs with labCdhqc.
			foreach (TextBox box in isYh ? sh : yh)
			{
				box.Visible = false;
				groupBox1.Controls["lab" + box.Name.Substring(3)].Visible = false;
			}
			TextBox[] own = isYh ? yh : sh;
			// Six shared boxes plus the kind's own: 2+6=8 for bank acceptance and 11+6=17 for
			// commercial, matching the lengths of columns and limits.
			boxes = new TextBox[own.Length + 6];
			new TextBox[] { txtPh, txtJe, txtCprqc, txtSkrqc }.CopyTo(boxes, 0);
			own.CopyTo(boxes, 4);
			boxes[boxes.Length - 2] = txtCpr;
			boxes[boxes.Length - 1] = txtDqr;
			columns = isYh ? new string[] { "BILL_ID", "BILL_AMOUNT", "NEW_NAME", "TO_ACCT_NAME", "TRUST_BANK_NAME", "TRUST_BANK", "NEW_DATE", "END_DATE" }
				: new string[] { "BILL_ID", "BILL_AMOUNT", "NEW_NAME", "TO_ACCT_NAME", "TRUSTER_ACCT_NAME", "TRUSTER_ACCT_ID", "TRUSTER_OPEN_NAME", "TRUSTER_OPEN_BANK",
					"ENSURER_ACCT_NAME", "ENSURER_ACCT_ID", "ENSURER_OPEN_NAME", "ENSURER_OPEN_BANK", "DISCOUNTER_BANK_NAME", "DISCOUNTER_BANK", "BEENSURER_NAME", "NEW_DATE", "END_DATE" };
			limits = isYh ? new int[] { 12, 20, 60, 60, 60, 30, 0, 0 } : new int[] { 12, 20, 60, 60, 60, 30, 60, 30, 60, 30, 60, 30, 60, 30, 30, 0, 0 };
			SelectData();
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = ds.Tables[0].TableName;
			ts.AllowSorting = false;
			dataGrid1.TableStyles.Add(ts);
			// Column 0 is the ID, kept for update and delete but hidden by zero width. Column 2 is
			// BILL_AMOUNT, shown as currency.
			ts.GridColumnStyles[0].Width = 0;
			for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
			{
				((DataGridTextBoxColumn)ts.GridColumnStyles[i]).NullText = "";
			}
			((DataGridTextBoxColumn)ts.GridColumnStyles[2]).Format = "c";
			// Starts in browse mode so Fill shows the first row. A nonzero hand.flag then switches
			// straight to adding.
			EditModel(false);
			Fill();
			if (hand.flag == 0)
			{
				this.Text = fileName;
			}
			else
			{
				btAdd_Click(null, null);
			}
		}

		private static string Label(TextBox box)
		{
			// Returns the label text without its trailing full-width colon. It serves both as the
			// SQL column alias and in messages.
			return box.Parent.Controls["lab" + box.Name.Substring(3)].Text.TrimEnd('：');
		}

		//查询该票据文件的各张票据
		private void SelectData()
		{
			string sql = "select ID";
			for (int i = 0; i < columns.Length; i++)
			{
				// Each column is aliased to its box's label, so the grid headers show those
				// labels. ID stays first, which is why Fill reads index i+1.
				sql += "," + columns[i] + " as " + Label(boxes[i]);
			}
			// OleDb binds the ? markers by position, so the parameters must be added in the order
			// FILE_NAME, BILL_KIND.
			OleDbCommand cmd = new OleDbCommand(sql + " from EBillInfo where FILE_NAME=? and BILL_KIND=? order by ORDER_ID", new OleDbConnection(AccessDbHelper.strConn));
			cmd.Parameters.Add(new OleDbParameter("@wjbt", fileName));
			cmd.Parameters.Add(new OleDbParameter("@pjzl", billKind));
			ds = new DataSet();
			new OleDbDataAdapter(cmd).Fill(ds);
			dataGrid1.DataSource = ds.Tables[0];
		}

		//把当前行显示到各项
		private void Fill()
		{
			int row = dataGrid1.CurrentRowIndex;
			for (int i = 0; i < boxes.Length; i++)
			{
				// With no rows or no current row, every box is blank. DBNull prints as empty text,
				// and dates are cut to yyyy-MM-dd.
				object value = ds.Tables[0].Rows.Count == 0 || row < 0 ? "" : ds.Tables[0].Rows[row][i + 1];
				boxes[i].Text = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : value.ToString();
			}
		}

		private void EditModel(bool bl)
		{
			btAdd.Enabled = !bl;
			btUpdate.Enabled = !bl;
			btDel.Enabled = !bl;
			btOk.Enabled = bl;
			btCancel.Enabled = bl;
			// The grid is disabled while editing so the current row, which update and Check rely
			// on, cannot move.
			dataGrid1.Enabled = !bl;
			foreach (TextBox box in boxes)
			{
				box.ReadOnly = !bl;
				box.BackColor = bl ? Color.White : SystemColors.Info;
			}
		}

		private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// boxes is null until Load builds it. While btOk is enabled, the boxes hold unsaved
			// input that Fill would overwrite.
			if (boxes != null && !btOk.Enabled)
			{
				Fill();
			}
		}

		private void btAdd_Click(object sender, System.EventArgs e)
		{
			// Add mode clears every box. flag stays 0 across consecutive saves until update is
			// chosen.
			flag = 0;
			EditModel(true);
			foreach (TextBox box in boxes)
			{
				box.Clear();
			}
			txtPh.Focus();
		}

		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if (ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可修改！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			flag = 1;
			EditModel(true);
			txtPh.Focus();
		}

		private void btDel_Click(object sender, System.EventArgs e)
		{
			if (ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无记录可删除！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if (MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				// Deletes by the hidden ID of the current grid row, then requeries this grid and
				// hand before refreshing the boxes.
				AccessDbHelper.ExecuteNonQuery("delete from EBillInfo where ID=?", new OleDbParameter("@id", ds.Tables[0].Rows[dataGrid1.CurrentRowIndex][0]));
				SelectData();
				hand.SelectData();
				Fill();
			}
		}

		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves edit mode and reloads the current row, discarding any unsaved input.
			EditModel(false);
			Fill();
		}

		//与导入时相同的检查：票号不重复、长度（按字节）、金额至多两位小数、日期不为空
		private bool Check()
		{
			string ph = txtPh.Text.Trim();
			// Adding always checks the number with Drpjwjmx.ExistPH. Updating checks only when the
			// number differs from the current row's, so an unchanged record does not clash with
			// itself.
			if ((flag == 0 || ph != ds.Tables[0].Rows[dataGrid1.CurrentRowIndex][1].ToString()) && Drpjwjmx.ExistPH(ph))
			{
				MessageBox.Show(" 票据号码:" + ph + "已经存在！\t","异常",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			decimal je;
			// Allows at most two decimals. "12.3" passes, while "12.345" rounds to 12.34, differs
			// from itself and is refused.
			if (!decimal.TryParse(txtJe.Text.Trim(), out je) || decimal.Round(je, 2) != je)
			{
				MessageBox.Show(" 金额格式有误！\t","错误",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			for (int i = 0; i < boxes.Length; i++)
			{
				// The amount is measured as it will be stored: 1234.5 becomes "1234.50", 7 bytes
				// against a limit of 20. Other boxes are counted in bytes of the system default
				// encoding, so one wide character can count as more than one.
				string value = i == 1 ? je.ToString(".00") : boxes[i].Text.Trim();
				if (limits[i] > 0 && System.Text.Encoding.Default.GetByteCount(value) > limits[i])
				{
					MessageBox.Show(Label(boxes[i]) + "不能超过" + limits[i] + "个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
				if (limits[i] == 0 && value.Length == 0)
				{
					MessageBox.Show(Label(boxes[i]) + "不能为空","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			return true;
		}

		private void btOk_Click(object sender, System.EventArgs e)
		{
			if (!Check())
				return;
			System.Collections.ArrayList values = new System.Collections.ArrayList();
			string sql;
			if (flag == 0)
			{
				OleDbParameter[] key = new OleDbParameter[] { new OleDbParameter("@wjbt", fileName), new OleDbParameter("@pjzl", billKind) };
				// A new bill takes IF_REPLY from an existing bill of the same file and kind, or 否
				// when the lookup gives null.
				object reply = AccessDbHelper.ExecuteScalar("select IF_REPLY from EBillInfo where FILE_NAME=? and BILL_KIND=?", key);
				object max = AccessDbHelper.ExecuteScalar("select max(ORDER_ID) from EBillInfo where FILE_NAME=? and BILL_KIND=?",
					new OleDbParameter("@wjbt", fileName), new OleDbParameter("@pjzl", billKind));
				// ORDER_ID continues after the largest in the file. An empty file, where max is
				// null or DBNull, starts at 1. These six values fill the first six ? markers.
				values.AddRange(new object[] { fileName, trustMode, billKind, reply == null ? "否" : reply, accNum, max == null || max == DBNull.Value ? 1 : Convert.ToInt32(max) + 1 });
				// One marker is added per column, so a bank acceptance insert has 6+8=14 markers,
				// matching the entries values will hold.
				sql = "insert into EBillInfo(FILE_NAME,TRUST_MODE,BILL_KIND,IF_REPLY,ACCT_ID,ORDER_ID," + string.Join(",", columns) + ") values(?,?,?,?,?,?";
				for (int i = 0; i < columns.Length; i++)
				{
					sql += ",?";
				}
				sql += ")";
			}
			else
			{
				// Builds "BILL_ID=?,BILL_AMOUNT=?,…,END_DATE=? where ID=?", so values must end
				// with the row ID after the box values.
				sql = "update EBillInfo set " + string.Join("=?,", columns) + "=? where ID=?";
			}
			for (int i = 0; i < boxes.Length; i++)
			{
				// Box values follow the order of columns. Check already parsed the same text, so
				// Parse succeeds here, and the amount is stored as text with two decimals.
				values.Add(i == 1 ? decimal.Parse(txtJe.Text.Trim()).ToString(".00") : boxes[i].Text.Trim());
			}
			if (flag == 1)
			{
				values.Add(ds.Tables[0].Rows[dataGrid1.CurrentRowIndex][0]);
			}
			OleDbParameter[] parameters = new OleDbParameter[values.Count];
			for (int i = 0; i < values.Count; i++)
			{
				parameters[i] = new OleDbParameter("@p" + i, values[i]);
			}
			// The helper's -1 is taken as failure. The form stays in edit mode and keeps the input
			// for correction.
			if (AccessDbHelper.ExecuteNonQuery(sql, parameters) == -1)
			{
				MessageBox.Show("保存失败，请检查日期和金额！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// Requerying rebinds the grid, so the row index is saved first and restored after an
			// update.
			int row = dataGrid1.CurrentRowIndex;
			SelectData();
			hand.SelectData();
			if (flag == 0)
			{
				//增加后仍处于增加状态，可接着录入下一张
				foreach (TextBox box in boxes)
				{
					box.Clear();
				}
			}
			else
			{
				dataGrid1.CurrentRowIndex = row;
				EditModel(false);
				Fill();
			}
		}
	}
}
