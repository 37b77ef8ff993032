/*
 * Lets a user browse, add, modify and delete rows of the Company2 payee table one record at a
 * time, alongside the opener's data grid. It borrows the opener's DataSet and grid, starts at the
 * grid's current row, and fill copies that row into the text boxes while keeping the grid
 * selection in step. EditModel switches between view mode and an edit mode entered by add, modify
 * or double-clicking a field, and flag tells btOk_Click whether to insert or update. Each save
 * validates input, checks for duplicates with parameterized queries, writes through DbHelper, then
 * reloads the table with RefreshDataSet, which also hands the new DataSet to the opener. Account
 * categories come from CompanyType2, and a new one typed during a save can be added there.
 */
namespace netbank
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.OleDb;
	using System.Text;

	public class Wlzhgl2 : System.Windows.Forms.Form
	{
		
		private System.Windows.Forms.Label labTotal;
		private System.Windows.Forms.TextBox txtPos;
		private System.Windows.Forms.Button btFirst;
		private System.Windows.Forms.Button btDel;
		private System.Windows.Forms.Button btUpdate;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btNext;
		private System.Windows.Forms.Button btLast;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button btPrv;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.TextBox txtBz;
		private System.Windows.Forms.TextBox txtHrdd;
		private System.Windows.Forms.TextBox txtSkyh;
		private System.Windows.Forms.TextBox txtSkdw;
		private System.Windows.Forms.TextBox txtSkzh;
		private System.Windows.Forms.TextBox txtZdbh;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label labZt;

		/// <summary>
		/// The owning form; its DataSet, grid and SelectData are read and written here, so the two
		/// forms share one view of the table.
		/// </summary>
		private Cywlzh2 opener;
		private DataSet ds;
		private DataTable dt;
		private DataGrid dg;
		private TextBox txtDzxx;
		private Label label9;
		/// <summary>
		/// Index into dt of the record on screen; fill also copies it into the grid's
		/// CurrentRowIndex.
		/// </summary>
		private int rowNum=0;
		/// <summary>
		/// 0 means the pending save is an insert (set by the add button), 1 means an update of the
		/// row at rowNum.
		/// </summary>
		private int flag=0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Wlzhgl2(Cywlzh2 opener)
		{
			//
			// Required for Windows Form Designer support
			//
			this.opener=opener;
			// These are taken before InitializeComponent because the Load handler reads
			// ds.Tables[0] and the grid's current row.
			this.ds=opener.ds;
			this.dg=opener.dataGrid1;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labTotal = new System.Windows.Forms.Label();
			this.txtPos = new System.Windows.Forms.TextBox();
			this.btFirst = new System.Windows.Forms.Button();
			this.btDel = new System.Windows.Forms.Button();
			this.btUpdate = new System.Windows.Forms.Button();
			this.btAdd = new System.Windows.Forms.Button();
			this.btNext = new System.Windows.Forms.Button();
			this.btLast = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.btPrv = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.txtBz = new System.Windows.Forms.TextBox();
			this.txtHrdd = new System.Windows.Forms.TextBox();
			this.txtSkyh = new System.Windows.Forms.TextBox();
			this.txtSkdw = new System.Windows.Forms.TextBox();
			this.txtSkzh = new System.Windows.Forms.TextBox();
			this.txtZdbh = new System.Windows.Forms.TextBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtDzxx = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.labZt = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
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
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(256, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(16, 16);
			this.label10.TabIndex = 24;
			this.label10.Text = "第";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// txtBz
			// 
			this.txtBz.Location = new System.Drawing.Point(96, 184);
			this.txtBz.MaxLength = 50;
			this.txtBz.Name = "txtBz";
			this.txtBz.Size = new System.Drawing.Size(304, 21);
			this.txtBz.TabIndex = 41;
			this.txtBz.Text = "";
			this.txtBz.DoubleClick += new System.EventHandler(this.txtBz_DoubleClick);
			// 
			// txtHrdd
			// 
			this.txtHrdd.Location = new System.Drawing.Point(96, 152);
			this.txtHrdd.MaxLength = 30;
			this.txtHrdd.Name = "txtHrdd";
			this.txtHrdd.Size = new System.Drawing.Size(304, 21);
			this.txtHrdd.TabIndex = 39;
			this.txtHrdd.Text = "";
			this.txtHrdd.DoubleClick += new System.EventHandler(this.txtHrdd_DoubleClick);
			// 
			// txtSkyh
			// 
			this.txtSkyh.Location = new System.Drawing.Point(96, 120);
			this.txtSkyh.MaxLength = 50;
			this.txtSkyh.Name = "txtSkyh";
			this.txtSkyh.Size = new System.Drawing.Size(304, 21);
			this.txtSkyh.TabIndex = 38;
			this.txtSkyh.Text = "";
			this.txtSkyh.DoubleClick += new System.EventHandler(this.txtSkyh_DoubleClick);
			// 
			// txtSkdw
			// 
			this.txtSkdw.Location = new System.Drawing.Point(96, 88);
			this.txtSkdw.MaxLength = 50;
			this.txtSkdw.Name = "txtSkdw";
			this.txtSkdw.Size = new System.Drawing.Size(304, 21);
			this.txtSkdw.TabIndex = 37;
			this.txtSkdw.Text = "";
			this.txtSkdw.DoubleClick += new System.EventHandler(this.txtSkdw_DoubleClick);
			// 
			// txtSkzh
			// 
			this.txtSkzh.Location = new System.Drawing.Point(248, 24);
			this.txtSkzh.MaxLength = 30;
			this.txtSkzh.Name = "txtSkzh";
			this.txtSkzh.Size = new System.Drawing.Size(152, 21);
			this.txtSkzh.TabIndex = 35;
			this.txtSkzh.Text = "";
			this.txtSkzh.DoubleClick += new System.EventHandler(this.txtSkzh_DoubleClick);
			// 
			// txtZdbh
			// 
			this.txtZdbh.Location = new System.Drawing.Point(96, 24);
			this.txtZdbh.MaxLength = 50;
			this.txtZdbh.Name = "txtZdbh";
			this.txtZdbh.Size = new System.Drawing.Size(72, 21);
			this.txtZdbh.TabIndex = 34;
			this.txtZdbh.Text = "";
			this.txtZdbh.DoubleClick += new System.EventHandler(this.txtZdbh_DoubleClick);
			// 
			// comboBox2
			// 
			this.comboBox2.Location = new System.Drawing.Point(248, 56);
			this.comboBox2.MaxLength = 10;
			this.comboBox2.Name = "comboBox2";
			this.comboBox2.Size = new System.Drawing.Size(152, 20);
			this.comboBox2.TabIndex = 40;
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.comboBox1.Items.AddRange(new object[] {
															   "是",
															   "否"});
			this.comboBox1.Location = new System.Drawing.Point(96, 56);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(72, 20);
			this.comboBox1.TabIndex = 36;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(24, 184);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 23);
			this.label8.TabIndex = 33;
			this.label8.Text = "备    注：";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(176, 56);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 23);
			this.label7.TabIndex = 32;
			this.label7.Text = "账户分类：";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(24, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 23);
			this.label6.TabIndex = 31;
			this.label6.Text = "汇入地点：";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 23);
			this.label5.TabIndex = 30;
			this.label5.Text = "收款银行：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 23);
			this.label4.TabIndex = 29;
			this.label4.Text = "收 款 人：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 23);
			this.label3.TabIndex = 28;
			this.label3.Text = "兴业账户：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(176, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 27;
			this.label2.Text = "收款账号：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 26;
			this.label1.Text = "自定编号：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtDzxx);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.txtHrdd);
			this.groupBox1.Controls.Add(this.txtSkyh);
			this.groupBox1.Controls.Add(this.txtSkdw);
			this.groupBox1.Controls.Add(this.txtSkzh);
			this.groupBox1.Controls.Add(this.txtZdbh);
			this.groupBox1.Controls.Add(this.comboBox2);
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.txtBz);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Location = new System.Drawing.Point(16, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(424, 248);
			this.groupBox1.TabIndex = 42;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "账户信息";
			// 
			// txtDzxx
			// 
			this.txtDzxx.Location = new System.Drawing.Point(96, 216);
			this.txtDzxx.MaxLength = 30;
			this.txtDzxx.Name = "txtDzxx";
			this.txtDzxx.Size = new System.Drawing.Size(304, 21);
			this.txtDzxx.TabIndex = 43;
			this.txtDzxx.Text = "";
			this.txtDzxx.DoubleClick += new System.EventHandler(this.txtDzxx_DoubleClick);
			this.txtDzxx.Leave += new System.EventHandler(this.txtDzxx_Leave);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(24, 216);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 23);
			this.label9.TabIndex = 42;
			this.label9.Text = "电子信箱：";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.labZt);
			this.groupBox2.Controls.Add(this.btCancel);
			this.groupBox2.Controls.Add(this.btOk);
			this.groupBox2.Controls.Add(this.btDel);
			this.groupBox2.Controls.Add(this.btUpdate);
			this.groupBox2.Controls.Add(this.btAdd);
			this.groupBox2.Location = new System.Drawing.Point(16, 256);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(424, 48);
			this.groupBox2.TabIndex = 43;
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
			this.labZt.TabIndex = 55;
			this.labZt.Text = "状态：查看";
			this.labZt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btNext);
			this.groupBox3.Controls.Add(this.btLast);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.btPrv);
			this.groupBox3.Controls.Add(this.labTotal);
			this.groupBox3.Controls.Add(this.txtPos);
			this.groupBox3.Controls.Add(this.btFirst);
			this.groupBox3.Location = new System.Drawing.Point(16, 304);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(424, 48);
			this.groupBox3.TabIndex = 44;
			this.groupBox3.TabStop = false;
			// 
			// Wlzhgl2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(458, 360);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Wlzhgl2";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "常用往来费用账户";
			this.Load += new System.EventHandler(this.Wlzhgl2_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		
		private void Wlzhgl2_Load(object sender, System.EventArgs e)
		{
			// The category list is filled before fill runs, so a stored category can be shown in
			// comboBox2.
			BindComboBox();
			dt=ds.Tables[0];
			// The dialog opens on whichever row is selected in the opener's grid.
			rowNum=this.dg.CurrentRowIndex;
			fill(rowNum);
			EditModel(false);
		}
		//comboBox2
		private void BindComboBox()
		{
			// Items are cleared before reading, so calling this again after a new category is
			// inserted reloads the list instead of appending to it.
			string strsql="select type from CompanyType2 ";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strsql);
			comboBox2.Items.Clear();
			while(dr.Read())
			{			
				comboBox2.Items.Add(dr.GetString(0));
			}
			dr.Close();
		}
		
		private void ShowPosition(int m)
		{
			int rowPos;		//行数
			// Positions are shown 1-based: m = 0 displays "1", and with 12 rows the label reads
			// "条，共有12条".
			rowPos=m+1;
			this.txtPos.Text=rowPos.ToString();
			this.labTotal.Text="条，共有"+dt.Rows.Count.ToString()+"条";
		}
		
		private void fill(int m)
		{
			//如果表中没有记录			
			if(dt.Rows.Count==0)
			{
				this.txtSkzh.Text="";
				this.txtSkyh.Text="";
				this.txtSkdw.Text="";
				this.txtHrdd.Text="";
				this.comboBox1.Text="";
				this.comboBox2.Text="";
				this.txtBz.Text="";
				this.txtDzxx.Text="";
				this.txtZdbh.Text="";
				ShowPosition(m);
				return;
			}
			//如果表中有记录
			try
			{
				//当前记录
				DataRow drow=dt.Rows[m];
				dg.CurrentRowIndex=m;
				// Column indexes follow the select list in RefreshDataSet: 0 is the key column 编号,
				// 1 to 9 are the displayed fields.
				this.txtZdbh.Text=drow[1].ToString();//自定编号
				this.txtSkzh.Text=drow[2].ToString();//收款账号
				this.txtSkyh.Text=drow[3].ToString();//收款银行
				this.txtSkdw.Text=drow[4].ToString();//收款单位
				this.txtHrdd.Text=drow[5].ToString();//汇入地点
				this.comboBox1.Text=drow[6].ToString();//兴业账号
				this.comboBox2.Text=drow[7].ToString();//账号分类
				this.txtBz.Text=drow[8].ToString();//备注
				this.txtDzxx.Text=drow[9].ToString();//电子信箱
				ShowPosition(m);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		// “第一条”按钮事件
		private void btFirst_Click(object sender, System.EventArgs e)
		{
			rowNum=0;
			fill(rowNum);
			this.btPrv.Enabled=false;
			this.btNext.Enabled=true;
		}

		// “上一条”按钮事件
		private void btPrv_Click(object sender, System.EventArgs e)
		{
			// Prev is disabled only on a click made at row 0: from rowNum 1 a click moves to 0 and
			// leaves Prev enabled, the next click stays at 0 and disables it.
			if(rowNum<1)
			{
				rowNum=0;
				this.btPrv.Enabled=false;
			}
			else
			{
				rowNum--;
			}
			fill(rowNum);
			this.btNext.Enabled=true;
		}

		// “下一条”按钮事件
		private void btNext_Click(object sender, System.EventArgs e)
		{
			// With an empty table Count - 1 is -1, so rowNum becomes -1 and fill takes its empty
			// branch.
			if(rowNum>=dt.Rows.Count-1)
			{
				rowNum=dt.Rows.Count-1;
				this.btNext.Enabled=false;
			}
			else
			{
				rowNum++;
			}
			fill(rowNum);
			this.btPrv.Enabled=true;
		}

		// “最后一条”按钮事件
		private void btLast_Click(object sender, System.EventArgs e)
		{
			rowNum=dt.Rows.Count-1;
			fill(rowNum);
			this.btNext.Enabled=false;
			this.btPrv.Enabled=true;
		}

		// 增加、修改模式下屏蔽按钮
		private void EditModel(bool bl)
		{
			// true is edit mode: navigation and add/modify/delete are off, OK and Cancel on,
			// fields writable; false is view mode. The status label is reset only for view mode,
			// so callers set the edit-mode text themselves.
			this.btAdd.Enabled=!bl;
			this.btUpdate.Enabled=!bl;
			this.btDel.Enabled=!bl;
			this.btFirst.Enabled=!bl;
			this.btPrv.Enabled=!bl;
			this.btNext.Enabled=!bl;
			this.btLast.Enabled=!bl;
			this.btOk.Enabled=bl;
			this.btCancel.Enabled=bl;
			this.txtPos.Enabled=!bl;
			
			this.txtSkzh.ReadOnly=!bl;
			this.txtSkyh.ReadOnly=!bl;
			this.txtSkdw.ReadOnly=!bl;
			this.txtHrdd.ReadOnly=!bl;
			this.txtBz.ReadOnly=!bl;
			this.txtDzxx.ReadOnly=!bl;
			this.txtZdbh.ReadOnly=!bl;
			this.comboBox1.Enabled=bl;
			this.comboBox2.Enabled=bl;
			
			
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
		/// comboBox1 is not reset, so a new record keeps the previous yes/no choice.
		/// </summary>
		private void clear()
		{
			this.txtSkzh.Clear();
			this.txtSkyh.Clear();
			this.txtSkdw.Clear();
			this.txtHrdd.Clear();
			this.comboBox2.SelectedIndex=-1;
			this.txtBz.Clear();
			this.txtDzxx.Clear();
			this.txtZdbh.Clear();
		}

		// "增加"按钮事件
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			flag=0;
			EditModel(true);
			clear();
			txtZdbh.Focus();
			// Add mode stays open after each successful save for the next entry, so Cancel is
			// relabelled as an end button here and set back in the modify handler.
			btCancel.Text="结束";
			labZt.Text="状态：增加";

		}

		// "修改"按钮事件
		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可修改！","提示");
				return;
			}
			// When the form is already in add or edit mode, nothing changes; the pending save and
			// the buttons and status label stay as they are.
			if(this.btOk.Enabled)
				return;
			flag=1;
			EditModel(true);
			// Focus goes to the custom-number box; the double-click handlers move it back to the
			// field that was clicked.
			txtZdbh.Focus();
			btCancel.Text="取消";
			labZt.Text="状态：修改";
		}
		
		// 计算文本长度
		private int getStrLength(string str)
		{
			// Counts bytes in the system's default encoding, not characters: under a code page
			// that stores a Chinese character in two bytes, 15 such characters count as 30, while
			// "abc" counts 3.
			return Encoding.Default.GetByteCount(str);
		}
		//点击确定按钮把记录保存到数据库里
		//如果自定编号和收款账号重复，将返回；
		private void btOk_Click(object sender, System.EventArgs e)
		{
			//imput checking
			if(this.txtSkzh.Text.Trim().Length==0)
			{
				// Checks run in order and stop at the first failure, so only one message is shown
				// per click.
				MessageBox.Show("收款账号不能为空","提示");
				this.txtSkzh.Focus();
				return;
			
			}
			if(this.comboBox1.Text.Trim().Length==0)
			{
				MessageBox.Show("请选择是否兴业银行帐户","提示");
				this.comboBox1.Focus();
				return;
			
			}
			if(this.txtSkdw.Text.Trim().Length==0)
			{
				MessageBox.Show("收款人不能为空","提示");
				this.txtSkdw.Focus();
				return;
			
			}
			if(getStrLength(this.txtSkzh.Text.Trim())>30)
			{
				MessageBox.Show("收款账号应不超过30个字节","提示");
				return;
			}
			// This check counts characters rather than bytes, unlike the others.
			if(this.comboBox2.Text.Trim().Length>10)
			{
				MessageBox.Show("账户分类应不超过10个字符","提示");
				return;
			}
			if(getStrLength(this.txtSkdw.Text.Trim())>50)
			{
				MessageBox.Show("收款人应不超过50个字节","提示");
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
			//input checking finished 

			if(flag==0)
			{
				// The new row's order in the reloaded table is not controlled here; rowNum is
				// simply set to the last index afterwards.
				if(!checkZdbh()) return;
				if(!checkSkzh()) return;
				if(!DbInsert()) return;
				RefreshDataSet();
				rowNum=dt.Rows.Count-1;
				Add_zhfl();
				// The form stays in add mode with emptied fields after the insert.
				clear();
			}
			else
			{
				// Duplicates are checked only when a key differs from the stored row, so saving a
				// record unchanged does not collide with itself.
				if(this.txtZdbh.Text.Trim()!=dt.Rows[rowNum][1].ToString())
				{
					if(!checkZdbh()) return;
				}
				if(this.txtSkzh.Text.Trim()!=dt.Rows[rowNum][2].ToString())
				{
					if(!checkSkzh()) return;
				}
				// DbUpdate reads the key from dt before RefreshDataSet replaces dt, so rowNum
				// still indexes the old table here.
				if(!DbUpdate()) return;
				RefreshDataSet();
				EditModel(false);
				Add_zhfl();
				fill(rowNum);
			}
			
			// Both add and modify end by having the opener re-query and select rowNum in its grid.
			opener.SelectData();
			opener.dataGrid1.CurrentRowIndex=rowNum;
			
		}
		//check 自定编号 is the same as database or not
		private bool checkZdbh()
		{
			// A blank custom number skips the duplicate check; the account number has no such
			// skip, but btOk_Click already rejects a blank one.
			if(this.txtZdbh.Text.Trim()=="")
				return true;
			string strsql="select 自定编号 from Company2 where 自定编号=@val";
			if(RecordExists(strsql,this.txtZdbh.Text.Trim()))
			{
				MessageBox.Show("该自定编号已存在，请换个自定编号！","提示");
				this.txtZdbh.Focus();
				return false;
			}
			return true;
		}
		
		private bool checkSkzh()
		{
			//checking 收款账号 is the same as database, 
			string strsql="select 收款账号 from Company2 where 收款账号=@val";
			if(RecordExists(strsql,this.txtSkzh.Text.Trim()))
			{
				MessageBox.Show("该收款账号已存在！","提示");
				this.txtSkzh.Focus();
				return false;
			}
			return true;
		}
		private void Add_zhfl()
		{
			// An empty category is never offered for insertion.
			if(this.comboBox2.Text.Trim()=="")
				return;
			
			//添加账号分类， add account type;
			string strsql="select type from CompanyType2 where type=@val";
			if(RecordExists(strsql,this.comboBox2.Text.Trim()))
			{
				return;
			}
			// Only a category not yet in CompanyType2 leads to this prompt; BindComboBox then
			// reloads the list.
			DialogResult result=MessageBox.Show("你输入了一个新的“账号分类”，是否增加到账号分类中","提示",MessageBoxButtons.YesNo);
			if(result==DialogResult.Yes)
			{
				string NewStrsql="insert into CompanyType2(type) values(@val)";
				ExecuteWithValue(NewStrsql,this.comboBox2.Text);
				BindComboBox();
			}
		}
		// 带参数查询是否存在记录
		private bool RecordExists(string strSql,string val)
		{
			// Each call opens and closes its own connection; the finally closes it even when the
			// query throws, and the exception goes to the caller since nothing is caught.
			OleDbConnection conn=new OleDbConnection(AccessDbHelper.strConn);
			OleDbCommand sqlComm=new OleDbCommand(strSql,conn);
			sqlComm.Parameters.Add(new OleDbParameter("@val",OleDbType.VarChar,50));
			sqlComm.Parameters["@val"].Value=val;
			try
			{
				conn.Open();
				OleDbDataReader dr=sqlComm.ExecuteReader();
				// Read returns true when at least one matching row exists; the row's content is
				// not inspected.
				bool found=dr.Read();
				dr.Close();
				return found;
			}
			finally
			{
				conn.Close();
			}
		}
		// 带参数执行语句
		private void ExecuteWithValue(string strSql,string val)
		{
			OleDbConnection conn=new OleDbConnection(AccessDbHelper.strConn);
			OleDbCommand sqlComm=new OleDbCommand(strSql,conn);
			sqlComm.Parameters.Add(new OleDbParameter("@val",OleDbType.VarChar,50));
			sqlComm.Parameters["@val"].Value=val;
			try
			{
				conn.Open();
				sqlComm.ExecuteNonQuery();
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
		//Refresh Data
		private void RefreshDataSet()
		{
			string strsql="select 编号,自定编号,收款账号,收款银行,收款单位 as 收款人,汇入地点,兴业账号,账号分类,备注,电子信箱 from Company2";
			// The new DataSet also replaces the opener's and becomes the grid's source, keeping
			// both forms and the fill indexes on one table.
			ds=AccessDbHelper.ExecuteDataSet(strsql);
			this.opener.ds=ds;
			dg.DataSource=ds.Tables[0];
			dt=ds.Tables[0];
		}
		
		private bool DbHelper(string strSql)
		{
			string connstr=AccessDbHelper.strConn;
			OleDbConnection conn=new OleDbConnection(connstr);
			OleDbCommand sqlComm=new OleDbCommand(strSql,conn);
			// The OLE DB provider binds parameters by position, not name, so this Add order must
			// match the placeholder order in both the insert and update statements.
			sqlComm.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
			sqlComm.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
			sqlComm.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
			sqlComm.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
			sqlComm.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			sqlComm.Parameters.Add(new OleDbParameter("@zhfl",OleDbType.Char,50));
			sqlComm.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));
			sqlComm.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
			sqlComm.Parameters.Add(new OleDbParameter("@zdbh",OleDbType.Char,50));
			sqlComm.Parameters["@skzh"].Value=this.txtSkzh.Text.Trim();
			sqlComm.Parameters["@skyh"].Value=this.txtSkyh.Text.Trim();
			sqlComm.Parameters["@skdw"].Value=this.txtSkdw.Text.Trim();
			sqlComm.Parameters["@hrdd"].Value=this.txtHrdd.Text.Trim();
			sqlComm.Parameters["@xyzh"].Value=this.comboBox1.Text.Trim();
			sqlComm.Parameters["@zhfl"].Value=this.comboBox2.Text.Trim();
			sqlComm.Parameters["@bz"].Value=this.txtBz.Text.Trim();
			sqlComm.Parameters["@dzxx"].Value=this.txtDzxx.Text.Trim();
			sqlComm.Parameters["@zdbh"].Value=this.txtZdbh.Text.Trim();
			try
			{
				conn.Open();
				sqlComm.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException ex)
			{
				MessageBox.Show(ex.Message);
				// Returning false makes btOk_Click stop before the reload, leaving the form in
				// edit mode with the user's input intact.
				return false;
			}
			finally
			{
				conn.Close();
			}
		}
		//Insert
		private bool DbInsert()
		{
			string sqlstr="insert into Company2(收款账号,收款银行,收款单位,汇入地点,兴业账号,账号分类,备注,电子信箱,自定编号)values(@skzh,@skyh,@skdw,@hrdd,@xyzh,@zhfl,@bz,@dzxx,@zdbh)";
			return DbHelper(sqlstr);
		}

		//Update
        private bool DbUpdate()
		{
			// The target row is picked by the key in column 0 of the current row.
			string sqlStr="update Company2 set 收款账号=@skzh ,收款银行=@skyh ,收款单位=@skdw ,汇入地点=@hrdd ,兴业账号=@xyzh ,账号分类=@zhfl ,备注=@bz ,电子信箱=@dzxx,自定编号=@zdbh where 编号="+dt.Rows[rowNum][0].ToString();
			return DbHelper(sqlStr);
		}
		// "取消"按钮事件
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Reverting redisplays the stored row over any edits; in add mode this returns to the
			// record at rowNum.
			fill(rowNum);
			EditModel(false);
		}
		// "删除"按钮事件
		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可删删除！","提示");
				return;
			}
			DialogResult result=MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation);
			if(result==DialogResult.OK|result==DialogResult.Yes)
			{
				string sqlStr="delete from Company2 where 编号="+dt.Rows[rowNum][0].ToString();
				AccessDbHelper.ExecuteNonQuery(sqlStr);
				RefreshDataSet();
				// After a reload the view steps back one row unless it was the first: deleting
				// rowNum 2 of 5 shows rowNum 1, and deleting the only row leaves an empty table
				// that fill blanks.
				if(rowNum>=1)
					rowNum--;
				fill(rowNum);
			}
		}

		//确定
		private void txtPos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				// KeyPress lets only digits and control keys through; an empty box or a number too
				// large for int is ignored.
				int p;
				if(!int.TryParse(this.txtPos.Text,out p))
					return;
				// The typed position is clamped to 1..Count: 0 becomes 1, and 99 with 5 rows
				// becomes 5. With an empty table p ends as 0, so rowNum is -1 and fill blanks the
				// form.
				if(p<=0)
					p=1;
				else
					if(p>dt.Rows.Count)
					p=dt.Rows.Count;
				rowNum=p-1;
				fill(rowNum);
			}

		}

		//只接受数字
		private void txtPos_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(!(char.IsDigit(e.KeyChar))&&!(char.IsControl(e.KeyChar)))
			{
				e.Handled=true;
			}
		}
		//Double_Click
		private void txtZdbh_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a field enters modify mode; if the form is already editing,
			// btUpdate_Click returns early and only focus changes.
			btUpdate_Click(null,null);
		}

		//Double Click
		private void txtSkzh_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			// btUpdate_Click moved focus to the custom-number box, so it is sent back to the
			// clicked field.
			this.txtSkzh.Focus();
		}

		//DoubleClick
		private void txtSkdw_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			this.txtSkdw.Focus();
		}

		//DoubleClick
		private void txtSkyh_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			this.txtSkyh.Focus();
		}
		
		//DoubleClick
		private void txtHrdd_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			this.txtHrdd.Focus();
		}

		//DoubleClcik
		private void txtBz_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			this.txtBz.Focus();
		}

		//DoubleClcik
		private void txtDzxx_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			this.txtDzxx.Focus();
		}

		//check mail address
		private void txtDzxx_Leave(object sender, System.EventArgs e)
		{
			TextBox txtDz=(TextBox)sender;
			
			if(txtDz.Text!=string.Empty)
			{
				if(txtDz.Text.IndexOf("@")<1||txtDz.Text.IndexOf(".")<1)
				{
					MessageBox.Show("邮箱格式不正确","提示");
					// Focus is sent back so the user cannot leave the box while the address fails;
					// an empty box is allowed.
					txtDz.Focus();
				}
			}
		}
	}
}
