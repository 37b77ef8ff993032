using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using System.Text;
namespace netbank
{
	/// <summary>
	/// Scplzfmx 的摘要说明。
	/// </summary>
	public class Scplzfmx : System.Windows.Forms.Form
	{
		private string strZlbt;
		private netbank.Plzfmx opener;
		private DataSet ds;
		private DataTable dt;
		private DataRow dr;
		private DataGrid dg;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		public System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.Panel panel1;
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
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
		public System.Windows.Forms.TextBox txtSkzh;
		public System.Windows.Forms.TextBox txtSkdw;
		public System.Windows.Forms.TextBox txtSkyh;
		public System.Windows.Forms.TextBox txtHrdd;
		private System.Windows.Forms.TextBox txtJe;
		private System.Windows.Forms.TextBox txtBz;
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ComboBox comboYt;
		private int rowNum=0;
		private int flag=0;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labHrdd;
		private System.Windows.Forms.Button btXz;

		public Scplzfmx(netbank.Plzfmx pzm)
		{
			opener=pzm;
			strZlbt=pzm.strZlbt;
			dg=pzm.dataGrid1;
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
			this.labHrdd = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.btXz = new System.Windows.Forms.Button();
			this.txtSkzh = new System.Windows.Forms.TextBox();
			this.labTitle = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.txtSkdw = new System.Windows.Forms.TextBox();
			this.txtSkyh = new System.Windows.Forms.TextBox();
			this.txtHrdd = new System.Windows.Forms.TextBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.txtJe = new System.Windows.Forms.TextBox();
			this.txtBz = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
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
			this.panel2 = new System.Windows.Forms.Panel();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.comboYt = new System.Windows.Forms.ComboBox();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(40, 72);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "收款账号：";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(40, 128);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "收款单位：";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "收款银行：";
			// 
			// labHrdd
			// 
			this.labHrdd.Location = new System.Drawing.Point(8, 72);
			this.labHrdd.Name = "labHrdd";
			this.labHrdd.Size = new System.Drawing.Size(96, 23);
			this.labHrdd.TabIndex = 3;
			this.labHrdd.Text = "汇入地点：";
			this.labHrdd.Visible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(40, 160);
			this.label5.Name = "label5";
			this.label5.TabIndex = 4;
			this.label5.Text = "金额：";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(224, 160);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 23);
			this.label6.TabIndex = 5;
			this.label6.Text = "用途：";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(40, 184);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 24);
			this.label7.TabIndex = 6;
			this.label7.Text = "备注：";
			// 
			// btXz
			// 
			this.btXz.Location = new System.Drawing.Point(40, 32);
			this.btXz.Name = "btXz";
			this.btXz.Size = new System.Drawing.Size(128, 23);
			this.btXz.TabIndex = 7;
			this.btXz.Text = "从往来账户中选择";
			this.btXz.Click += new System.EventHandler(this.btXz_Click);
			// 
			// txtSkzh
			// 
			this.txtSkzh.Location = new System.Drawing.Point(112, 64);
			this.txtSkzh.Name = "txtSkzh";
			this.txtSkzh.Size = new System.Drawing.Size(136, 21);
			this.txtSkzh.TabIndex = 8;
			this.txtSkzh.Text = "";
			// 
			// labTitle
			// 
			this.labTitle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.labTitle.Location = new System.Drawing.Point(184, 8);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(184, 23);
			this.labTitle.TabIndex = 9;
			this.labTitle.Text = "生成批量支付指令";
			// 
			// checkBox1
			// 
			this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBox1.Location = new System.Drawing.Point(24, 96);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 10;
			this.checkBox1.Text = "是否兴业账户";
			this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(8, 8);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(72, 24);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "同城转账";
			this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(88, 8);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(72, 24);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "异地汇款";
			this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
			// 
			// txtSkdw
			// 
			this.txtSkdw.Location = new System.Drawing.Point(112, 120);
			this.txtSkdw.Name = "txtSkdw";
			this.txtSkdw.Size = new System.Drawing.Size(136, 21);
			this.txtSkdw.TabIndex = 12;
			this.txtSkdw.Text = "";
			// 
			// txtSkyh
			// 
			this.txtSkyh.Location = new System.Drawing.Point(80, 32);
			this.txtSkyh.Name = "txtSkyh";
			this.txtSkyh.Size = new System.Drawing.Size(152, 21);
			this.txtSkyh.TabIndex = 13;
			this.txtSkyh.Text = "";
			// 
			// txtHrdd
			// 
			this.txtHrdd.Location = new System.Drawing.Point(80, 64);
			this.txtHrdd.Name = "txtHrdd";
			this.txtHrdd.Size = new System.Drawing.Size(152, 21);
			this.txtHrdd.TabIndex = 14;
			this.txtHrdd.Text = "";
			this.txtHrdd.Visible = false;
			// 
			// checkBox2
			// 
			this.checkBox2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBox2.Location = new System.Drawing.Point(-8, 64);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(88, 24);
			this.checkBox2.TabIndex = 15;
			this.checkBox2.Text = "大额实时  ";
			this.checkBox2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtJe
			// 
			this.txtJe.Location = new System.Drawing.Point(112, 152);
			this.txtJe.Name = "txtJe";
			this.txtJe.Size = new System.Drawing.Size(88, 21);
			this.txtJe.TabIndex = 16;
			this.txtJe.Text = "";
			// 
			// txtBz
			// 
			this.txtBz.Location = new System.Drawing.Point(112, 184);
			this.txtBz.Name = "txtBz";
			this.txtBz.Size = new System.Drawing.Size(360, 21);
			this.txtBz.TabIndex = 18;
			this.txtBz.Text = "";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.labTotal);
			this.panel1.Controls.Add(this.txtPos);
			this.panel1.Controls.Add(this.btFirst);
			this.panel1.Controls.Add(this.btDel);
			this.panel1.Controls.Add(this.btUpdate);
			this.panel1.Controls.Add(this.btAdd);
			this.panel1.Controls.Add(this.btNext);
			this.panel1.Controls.Add(this.btLast);
			this.panel1.Controls.Add(this.label10);
			this.panel1.Controls.Add(this.btPrv);
			this.panel1.Location = new System.Drawing.Point(32, 208);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(456, 64);
			this.panel1.TabIndex = 25;
			// 
			// labTotal
			// 
			this.labTotal.AutoSize = true;
			this.labTotal.Location = new System.Drawing.Point(360, 40);
			this.labTotal.Name = "labTotal";
			this.labTotal.Size = new System.Drawing.Size(17, 17);
			this.labTotal.TabIndex = 26;
			this.labTotal.Text = "条";
			this.labTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtPos
			// 
			this.txtPos.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPos.Location = new System.Drawing.Point(312, 40);
			this.txtPos.Name = "txtPos";
			this.txtPos.Size = new System.Drawing.Size(48, 14);
			this.txtPos.TabIndex = 25;
			this.txtPos.Text = "";
			this.txtPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtPos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPos_KeyDown);
			// 
			// btFirst
			// 
			this.btFirst.Location = new System.Drawing.Point(16, 8);
			this.btFirst.Name = "btFirst";
			this.btFirst.Size = new System.Drawing.Size(56, 23);
			this.btFirst.TabIndex = 16;
			this.btFirst.Text = "第一条";
			this.btFirst.Click += new System.EventHandler(this.btFirst_Click);
			// 
			// btDel
			// 
			this.btDel.Location = new System.Drawing.Point(360, 8);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(56, 23);
			this.btDel.TabIndex = 22;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// btUpdate
			// 
			this.btUpdate.Location = new System.Drawing.Point(304, 8);
			this.btUpdate.Name = "btUpdate";
			this.btUpdate.Size = new System.Drawing.Size(56, 23);
			this.btUpdate.TabIndex = 21;
			this.btUpdate.Text = "修改";
			this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
			// 
			// btAdd
			// 
			this.btAdd.Location = new System.Drawing.Point(248, 8);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(56, 23);
			this.btAdd.TabIndex = 20;
			this.btAdd.Text = "增加";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// btNext
			// 
			this.btNext.Location = new System.Drawing.Point(128, 8);
			this.btNext.Name = "btNext";
			this.btNext.Size = new System.Drawing.Size(56, 23);
			this.btNext.TabIndex = 18;
			this.btNext.Text = "下一条";
			this.btNext.Click += new System.EventHandler(this.btNext_Click);
			// 
			// btLast
			// 
			this.btLast.Location = new System.Drawing.Point(184, 8);
			this.btLast.Name = "btLast";
			this.btLast.Size = new System.Drawing.Size(64, 23);
			this.btLast.TabIndex = 19;
			this.btLast.Text = "最后一条";
			this.btLast.Click += new System.EventHandler(this.btLast_Click);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(296, 40);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(16, 16);
			this.label10.TabIndex = 24;
			this.label10.Text = "第";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btPrv
			// 
			this.btPrv.Location = new System.Drawing.Point(72, 8);
			this.btPrv.Name = "btPrv";
			this.btPrv.Size = new System.Drawing.Size(56, 23);
			this.btPrv.TabIndex = 17;
			this.btPrv.Text = "上一条";
			this.btPrv.Click += new System.EventHandler(this.btPrv_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btCancel);
			this.panel2.Controls.Add(this.btOk);
			this.panel2.Location = new System.Drawing.Point(88, 224);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(360, 72);
			this.panel2.TabIndex = 26;
			this.panel2.Visible = false;
			// 
			// btCancel
			// 
			this.btCancel.Location = new System.Drawing.Point(200, 0);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "取消";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btOk
			// 
			this.btOk.Location = new System.Drawing.Point(96, 0);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "确定";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.txtHrdd);
			this.panel3.Controls.Add(this.labHrdd);
			this.panel3.Controls.Add(this.radioButton1);
			this.panel3.Controls.Add(this.radioButton2);
			this.panel3.Controls.Add(this.txtSkyh);
			this.panel3.Controls.Add(this.checkBox2);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Location = new System.Drawing.Point(248, 56);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(256, 88);
			this.panel3.TabIndex = 27;
			// 
			// comboYt
			// 
			this.comboYt.Location = new System.Drawing.Point(272, 152);
			this.comboYt.Name = "comboYt";
			this.comboYt.Size = new System.Drawing.Size(120, 20);
			this.comboYt.TabIndex = 28;
			// 
			// Scplzfmx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(498, 279);
			this.Controls.Add(this.comboYt);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.txtBz);
			this.Controls.Add(this.txtJe);
			this.Controls.Add(this.txtSkdw);
			this.Controls.Add(this.txtSkzh);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.labTitle);
			this.Controls.Add(this.btXz);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Scplzfmx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "生成批量支付指令";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Scplzfmx_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// panel3 holds the bank, transfer type and real-time controls, which apply only to
			// accounts at other banks.
			panel3.Visible=!checkBox1.Checked;	
		}

		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			txtHrdd.Visible=!radioButton1.Checked;
			labHrdd.Visible=!radioButton1.Checked;
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			checkBox2.Visible=!radioButton2.Checked;
		}

		private void btXz_Click(object sender, System.EventArgs e)
		{
		}

		private void Scplzfmx_Load(object sender, System.EventArgs e)
		{
			labTitle.Text=strZlbt+"指令";
			BindComboBox();
			// Opens on the row that is current in the parent grid, read before the reload resets
			// it and set back afterwards.
			rowNum=dg.CurrentRowIndex;
			RefreshDataSet();
			dg.CurrentRowIndex=rowNum;
			fill(rowNum);
			SetReadOnly(true);
		}
		private void BindComboBox()
		{
			// The list is only a suggestion; comboYt still accepts free text, and isLegal checks
			// only that it is not empty.
			string strSql="select 用途 from Use ";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strSql);
			comboYt.Items.Clear();
			while(dr.Read())
			{
				comboYt.Items.Add(dr.GetString(0));
			}
			dr.Close();
		}
		private void ShowPosition(int m)
		{
			txtPos.Text=(m+1).ToString();
			labTotal.Text="条，共有"+dt.Rows.Count.ToString()+"条";
		}
		private void fill(int m)
		{
			// With no rows, the fields are cleared and the position reads 1 of 0; dt.Rows[m] would
			// otherwise throw.
			if(dt.Rows.Count==0)
			{
				checkBox1.Checked=false;
				txtSkzh.Text="";
				txtSkyh.Text="";
				txtSkdw.Text="";
				txtHrdd.Text="";
				radioButton1.Checked=true;
				txtJe.Text="";
				comboYt.SelectedIndex=-1;
				checkBox2.Checked=false;
				txtBz.Text="";
				ShowPosition(m);
				return;
			}
			try
			{
				dr=dt.Rows[m];
				// Moves the parent form's grid along with this dialog so the two show the same
				// record.
				dg.CurrentRowIndex=m;
				// The yes/no columns hold the text "是"; any other value, including null, reads as
				// unchecked or as remote.
				if(dr[1].ToString()=="是")
				{checkBox1.Checked=true;}
				else
				{checkBox1.Checked=false;}
				txtSkzh.Text=dr[2].ToString();
				txtSkyh.Text=dr[3].ToString();
				txtSkdw.Text=dr[4].ToString();
				txtHrdd.Text=dr[5].ToString();
				if(dr[6].ToString()=="是")
				{radioButton1.Checked=true;}
				else
				{radioButton2.Checked=true;}
				txtJe.Text=dr[7].ToString();
				comboYt.Text=dr[8].ToString();
				if(dr[9].ToString()=="是")
				{checkBox2.Checked=true;}
				else
				{checkBox2.Checked=false;}
				txtBz.Text=dr[10].ToString();
				ShowPosition(m);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}
		private void btFirst_Click(object sender, System.EventArgs e)
		{
			rowNum=0;
			fill(rowNum);
			btPrv.Enabled=false;
			btNext.Enabled=true;
		}
		
		private void btPrv_Click(object sender, System.EventArgs e)
		{
			// At the first row the index stays at 0 and Previous is disabled, instead of going to
			// -1.
			if(rowNum<1)
			{
				rowNum=0;
				btPrv.Enabled=false;
			}
			else
			{
				--rowNum;
			}
			fill(rowNum);
			btNext.Enabled=true;
		}

		private void btNext_Click(object sender, System.EventArgs e)
		{
			// On an empty table this sets rowNum to -1, and fill then takes its empty branch.
			if(rowNum >=dt.Rows.Count-1)
			{
				rowNum=dt.Rows.Count-1;
				btNext.Enabled=false;
			}
			else
			{
				++rowNum;
			}
			fill(rowNum);
			btPrv.Enabled=true;
		}

		private void btLast_Click(object sender, System.EventArgs e)
		{
			rowNum=dt.Rows.Count-1;
			fill(rowNum);
			btNext.Enabled=false;
			btPrv.Enabled=true;
		}

		private void SetReadOnly(bool bl)
		{
			btXz.Enabled=!bl;
			txtSkzh.ReadOnly=bl;
			txtSkyh.ReadOnly=bl;
			txtSkdw.ReadOnly=bl;
			txtHrdd.ReadOnly=bl;
			txtJe.ReadOnly=bl;
			txtBz.ReadOnly=bl;
		}
		//	增加
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			panel1.Visible=false;
			panel2.Visible=true;
			// flag selects what OK does: 0 inserts a new row, 1 updates the row at rowNum.
			flag=0;//增加
			checkBox1.Checked=false;
			txtSkzh.Text="";
			txtSkyh.Text="";
			txtSkdw.Text="";
			txtHrdd.Text="";
			radioButton1.Checked=true;
			txtJe.Text="";
			comboYt.SelectedIndex=-1;
			checkBox2.Checked=false;
			txtBz.Text="";
			SetReadOnly(false);
		}
		//	修改
		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可修改！");
				return;
			}
			panel1.Visible=false;
			panel2.Visible=true;
			flag=1;//修改
			SetReadOnly(false);
		}
		//	删除
		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可删删除！");
				return;
			}
			DialogResult dr=MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(dr==DialogResult.Yes)
			{
				// The key is read from the current table before the refresh, because the refresh
				// replaces dt and the row index would then refer to a different record.
				string strSql="delete from Payment where 编号="+dt.Rows[rowNum][0].ToString();
				AccessDbHelper.ExecuteNonQuery(strSql);
				this.RefreshDataSet();
				// Steps back one row after a delete so that deleting the last row does not leave
				// rowNum past the end. When the first row is deleted, it stays at 0 and the next
				// record is shown.
				if(rowNum>=1)
				{--rowNum;}
				fill(rowNum);
			}
		}
		private void RefreshDataSet()
		{
			// Rows are loaded only for the current instruction title, so paging, add and delete
			// all work inside that one batch; the title's quotes are doubled so it can sit inside
			// the literal.
			string strSql="select 编号,兴业账号,收款账号,收款银行,收款单位,汇入地点,同城交易,金额,用途,大额实时,备注 from Payment where 指令标题='"+strZlbt.Replace("'","''")+"'";
			ds=AccessDbHelper.ExecuteDataSet(strSql);
			dg.DataSource=ds.Tables[0];
			dt=ds.Tables[0];
		}
		private bool DbHelper(string strSql)
		{
			string strTemp=Application.StartupPath;
			string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+strTemp+"\\VelsaLia.mdb;"; 
			OleDbConnection conn=new OleDbConnection(connString);
			OleDbCommand cmd=new OleDbCommand(strSql,conn);
			// Jet's OleDb provider binds parameters by position, not by name, so these Add calls
			// must follow the order of the placeholders in the insert and update statements.
			// Reordering either side silently shifts values into the wrong columns.
			cmd.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@tcjy",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@je",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@yt",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@dess",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));
			// For an account at the title's own bank, the bank name, remittance place, same-city
			// flag and real-time flag are fixed regardless of what the hidden panel3 controls
			// still hold.
			if(checkBox1.Checked)
			{
				cmd.Parameters["@xyzh"].Value="是";
				cmd.Parameters["@skyh"].Value="兴业银行";
				cmd.Parameters["@hrdd"].Value="";
				cmd.Parameters["@tcjy"].Value="是";
				cmd.Parameters["@dess"].Value="否";
			}
			else
			{
				cmd.Parameters["@xyzh"].Value="否";
				cmd.Parameters["@skyh"].Value=txtSkyh.Text.Trim();
				if(radioButton1.Checked)
				{
					cmd.Parameters["@tcjy"].Value="是";
					cmd.Parameters["@hrdd"].Value="";
					if(checkBox2.Checked)
					{cmd.Parameters["@dess"].Value="是";}
					else
					{cmd.Parameters["@dess"].Value="否";}
				}
				else if(radioButton2.Checked)
				{
					cmd.Parameters["@tcjy"].Value="否";
					cmd.Parameters["@hrdd"].Value=txtHrdd.Text;
					// Remote remittance always stores the real-time flag as "是", whatever
					// checkBox2 shows; checkBox2 is hidden in this mode.
					cmd.Parameters["@dess"].Value="是";
				}
			}
			cmd.Parameters["@skzh"].Value=txtSkzh.Text.Trim();
			cmd.Parameters["@skdw"].Value=txtSkdw.Text.Trim();
			cmd.Parameters["@je"].Value=txtJe.Text.Trim();
			cmd.Parameters["@yt"].Value=comboYt.Text.Trim();
			cmd.Parameters["@bz"].Value=txtBz.Text.Trim();
			try
			{
				conn.Open();
				cmd.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException e)
			{
				MessageBox.Show(e.Message); 
				return false;
			}
			finally
			{
				conn.Close();
			}
		}
		private bool DbInsert()
		{
			// The title goes into the SQL as a quoted literal and is not one of the positional
			// parameters, so the ten parameters line up with the ten value placeholders after it.
			string strSql="insert into Payment(指令标题,兴业账号,收款账号,收款银行,收款单位,汇入地点,同城交易,金额,用途,大额实时,备注)values('"+strZlbt.Replace("'","''")+"',@xyzh,@skzh,@skyh,@skdw,@hrdd,@tcjy,@je,@yt,@dess,@bz)";
			return DbHelper(strSql);
		}
		private bool DbUpdate()
		{
			// The row is chosen by the 编号 in the rowNum row of the loaded table, so rowNum must
			// still point at the row that was shown when editing began.
			string strSql="update Payment set 兴业账号=@xyzh,收款账号=@skzh,收款银行=@skyh,收款单位=@skdw,汇入地点=@hrdd,同城交易=@tcjy,金额=@je,用途=@yt,大额实时=@dess,备注=@bz  where 编号="+dt.Rows[rowNum][0].ToString();
			return DbHelper(strSql);
		}	
		//	合法性检查
		private bool isLegal()
		{
			if(txtSkzh.Text.Length==0)
			{
				MessageBox.Show("收款账号不能为空","提示");
				txtSkzh.Focus();
				return false;
			}
			// Bank and place are not required for an account at the title's own bank, because
			// DbHelper fixes those values.
			if(txtSkyh.Text.Length==0 && !checkBox1.Checked)
			{
				MessageBox.Show("收款银行不能为空","提示");
				txtSkyh.Focus();
				return false;
			}
			if(txtSkdw.Text.Length==0)
			{
				MessageBox.Show("收款单位不能为空","提示");
				txtSkdw.Focus();
				return false;
			}
			if(txtHrdd.Text.Trim().Length==0 && !checkBox1.Checked && radioButton2.Checked)
			{
				MessageBox.Show("汇入地点不能为空","提示");
				txtHrdd.Focus();
				return false;
			}
			if(txtJe.Text.Length==0)
			{
				MessageBox.Show("金额不能为空","提示");
				txtJe.Focus();
				return false;
			}
			if(comboYt.Text.Length==0)
			{
				MessageBox.Show("用途不能为空","提示");
				comboYt.Focus();
				return false;
			}

			return true;
		}

		private void btOk_Click(object sender, System.EventArgs e)
		{
			if(isLegal())
			{
				//新增
				if(flag==0)
				{
					if(!this.DbInsert())
						return;
					this.RefreshDataSet();
					rowNum=dt.Rows.Count-1;
					btPrv.Enabled=true;
				}
				//修改
				else
				{
					if(!this.DbUpdate())
						return;
					this.RefreshDataSet();
				}
				fill(rowNum);
				// After an insert, rowNum is the last row, on the assumption that the reloaded
				// query returns the new record last.
				dr=dt.Rows[rowNum];
				panel1.Visible=true;
				panel2.Visible=false;
				SetReadOnly(true);
				// The parent grid is reloaded before its current row is set; setting the index
				// first would point into the old data source.
				opener.SelectData();    //刷新父窗体Plzfmx的DataSet数据集
				opener.dataGrid1.CurrentRowIndex=rowNum;
				// Runs after the payment is saved, so declining here or a failed insert into
				// Company leaves the payment line in place.
				Add_wlzh();		//往来账户操作
			}
		}
		//检查账号是否已存在
		private bool isExist()
		{
			string strSql="select 收款账号 from Company where 收款账号='"+txtSkzh.Text.Trim().Replace("'","''")+"'";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strSql);
			try
			{
				// Any row at all means the account is already in Company; the reader is not read past
				// the first row.
				while(dr.Read())
				{return true;}
				return false;
			}
			finally
			{
				dr.Close();
			}
		}
		//	往来账户操作
		private void Add_wlzh()
		{
			if(!isExist())
			{
				DialogResult dr=MessageBox.Show("你输入了一个新的“往来账户”，是否增加到账号分类中","提示",MessageBoxButtons.YesNo);
				if(dr==DialogResult.Yes)
				{
					string strTemp=Application.StartupPath;
					string connString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+strTemp+"\\VelsaLia.mdb;"; 
					string sql="insert into Company(收款账号,收款银行,收款单位,汇入地点,兴业账号)values(@skzh,@skyh,@skdw,@hrdd,@xyzh)"; 
					OleDbConnection conn=new OleDbConnection(connString);
					OleDbCommand cmd=new OleDbCommand(sql,conn); 
					cmd.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
					if(checkBox1.Checked)
					{
						cmd.Parameters["@xyzh"].Value="是";
						cmd.Parameters["@skzh"].Value=txtSkzh.Text.Trim();
						cmd.Parameters["@skyh"].Value="兴业银行";
						cmd.Parameters["@skdw"].Value=txtSkdw.Text.Trim();
						cmd.Parameters["@hrdd"].Value="";
					}
					else
					{
						cmd.Parameters["@xyzh"].Value="否";
						cmd.Parameters["@skzh"].Value=txtSkzh.Text.Trim();
						cmd.Parameters["@skyh"].Value=txtSkyh.Text.Trim();
						cmd.Parameters["@skdw"].Value=txtSkdw.Text.Trim();
						if(radioButton1.Checked)
						{cmd.Parameters["@hrdd"].Value="";}
						else
						{cmd.Parameters["@hrdd"].Value=txtHrdd.Text.Trim();}
					}
					try
					{
						conn.Open();
						cmd.ExecuteNonQuery();
					}
					catch(OleDbException e)
					{
						MessageBox.Show(e.Message); 
					}
					finally
					{
						conn.Close();
					}
				}				
			}
		}
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			fill(rowNum);
			panel1.Visible=true;
			panel2.Visible=false;
			SetReadOnly(true);
		}

		private void txtPos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Key value 13 is Enter. The typed position is clamped to 1..Count; for example, 0
			// becomes 1 and 99 with 5 rows becomes 5. A non-number restores the previous position.
			if(e.KeyCode==Keys.Enter)
			{
				try
				{
					int i=int.Parse(txtPos.Text);
					if(i<=0)
					{i=1;}
					if(i>dt.Rows.Count)
					{
						i=dt.Rows.Count;
					}
					rowNum=i-1;
					fill(rowNum);
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message);
					txtPos.Text=(rowNum+1).ToString();
				}
			}
		}

	}
}
