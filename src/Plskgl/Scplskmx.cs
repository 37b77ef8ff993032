/*
 * A dialog for viewing, adding, editing and deleting the Payment rows that belong to one
 * instruction title, shown one record at a time. The title and the data grid both come from the
 * opening Plskmx form. Both that grid and this form's fields follow one shared zero-based index,
 * rowNum. Load fills the purpose list, queries the rows and shows the grid's current row
 * read-only. Add and Edit swap the navigation panel for an OK/Cancel panel and unlock the text
 * fields. OK validates the input, writes it with a parameterized command, re-queries, tells the
 * opener to reload, and may offer to save the payee into Company.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;

namespace netbank.Plskgl
{
	/// <summary>
	/// Scplskmx 的摘要说明。
	/// </summary>
	public class Scplskmx : System.Windows.Forms.Form
	{
		/// <summary>
		/// Instruction title copied from the opener; it filters every Payment query and is written
		/// as 指令标题 on insert.
		/// </summary>
		private string strZlbt;
		private netbank.Plskgl.Plskmx opener;
		private System.Data.DataSet ds;
		private System.Data.DataTable dt;
		private System.Data.DataRow dr;		
		/// <summary>
		/// The opener's grid, not a control of this form; RefreshDataSet rebinds it.
		/// </summary>
		private DataGrid dg;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label5;
		private Label label6;
		private Label label7;
		public CheckBox checkBox1;
		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private CheckBox checkBox2;
		private Panel panel1;
		private Label labTotal;
		private TextBox txtPos;
		private Button btFirst;
		private Button btDel;
		private Button btUpdate;
		private Button btAdd;
		private Button btNext;
		private Button btLast;
		private Label label10;
		private Button btPrv;
		private Panel panel2;
		private Button btCancel;
		private Button btOk;
		public TextBox txtSkzh;
		public TextBox txtSkdw;
		public TextBox txtSkyh;
		public TextBox txtHrdd;
		private TextBox txtJe;
		private TextBox txtBz;
		private Label labTitle;
		private Panel panel3;
		private ComboBox comboYt;
		private Label labHrdd;
		private Button btXz;		
		/// <summary>
		/// Zero-based index into dt and dg, kept in step by fill.
		/// </summary>
		int rowNum =0;		//当前记录行
		/// <summary>
		/// 0 makes OK insert a new row, 1 makes it update the row at rowNum; set by btAdd_Click and
		/// btUpdate_Click.
		/// </summary>
		int flag = 0;		//插入或者修改

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The title and grid are read from pzm here because Scplskmx_Load needs both.
		/// </summary>
		public Scplskmx(netbank.Plskgl.Plskmx pzm)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			opener = pzm;
			strZlbt = pzm.strZlbt;
			dg = pzm.dataGrid1;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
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
			// Scplskmx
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
			this.Name = "Scplskmx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "生成批量收款指令";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Scplskmx_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		//是否是兴业账户
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Hiding panel3 hides the bank, transfer-type and large-real-time inputs; DbHelper
			// writes fixed values for those fields in this case.
			panel3.Visible = !checkBox1.Checked;
		}
		
		//同城还是异地
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			// Both radio buttons sit in panel3, so checking radioButton2 unchecks this one and
			// shows the remittance-place field.
			txtHrdd.Visible = !radioButton1.Checked;
			labHrdd.Visible = !radioButton1.Checked;
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// In remittance mode the large-real-time box is hidden because DbHelper always writes
			// 是 for it then.
			checkBox2.Visible = !radioButton2.Checked;
		}

		private void btXz_Click(object sender, System.EventArgs e)
		{
		}

		private void Scplskmx_Load(object sender, System.EventArgs e)
		{
			labTitle.Text  = strZlbt + "指令";
			// RefreshDataSet rebinds dg and resets its current row, so rowNum is read before it
			// and set back afterwards.
			BindComboBox();
			rowNum = dg.CurrentRowIndex;
			RefreshDataSet();
			dg.CurrentRowIndex = rowNum;
			fill(rowNum);
			SetReadOnly(true);
		}
	
		//用途的COMBOBOX
		private void BindComboBox()
		{
			// Each row's first column becomes one list entry; fill later sets comboYt.Text, so a
			// stored purpose missing from the list still displays.
			string SqlStr = "select 用途 from Use ";
			OleDbDataReader odr = AccessDbHelper.ExecuteReader(SqlStr);
			comboYt.Items.Clear();
			while(odr.Read())
			{			
				comboYt.Items.Add(odr.GetString(0));
			}
			odr.Close();
		}

	
		//记录位置
		private void ShowPosition(int m)
		{
			// Shown position is one-based: m=0 displays "1" followed by "条，共有N条".
			int n = m+1;
			txtPos.Text = n.ToString();
			labTotal.Text = "条，共有" + dt.Rows.Count.ToString() +"条";			
		}
	
		//填充
		private void fill(int m)
		{
			// With no rows, every field is cleared and the total shows 0.
			if(dt.Rows.Count == 0)
			{
				checkBox1.Checked = false;
				txtSkzh.Text = "";
				txtSkyh.Text = "";
				txtSkdw.Text = "";
				txtHrdd.Text = "";
				radioButton1.Checked = true;
				txtJe.Text = "";
				comboYt.SelectedIndex = -1;
				checkBox2.Checked = false;
				txtBz.Text = "";
				ShowPosition(m);
				return;
			}
			try
			{
				// Indexes follow the column list in RefreshDataSet: 0 is 编号, 1 is 兴业账号, and so on
				// up to 10, 备注.
				dr = dt.Rows[m];
				dg.CurrentRowIndex = m;
				// Yes/no columns hold text; only the exact value 是 counts as yes.
				if(dr[1].ToString() == "是")
				{
					checkBox1.Checked = true;
				}
				else
				{
					checkBox1.Checked = false;
				}
				txtSkzh.Text = dr[2].ToString();
				txtSkyh.Text = dr[3].ToString();
				txtSkdw.Text = dr[4].ToString();
				txtHrdd.Text = dr[5].ToString();
				if(dr[6].ToString() == "是")
				{
					radioButton1.Checked = true;
				}
				else
				{
					radioButton2.Checked =true;
				}
				txtJe.Text = dr[7].ToString();
				comboYt.Text = dr[8].ToString();
				if(dr[9].ToString() == "是")
				{
					checkBox2.Checked = true;
				}
				else
				{
					checkBox2.Checked = false;
				}
				txtBz.Text = dr[10].ToString();
				ShowPosition(m);
			}
			catch(Exception ex)
			{
                // An index outside dt is reported in a message box rather than thrown.
                MessageBox.Show(ex.Message);
			}		
		}
		

		private void btFirst_Click(object sender, System.EventArgs e)
		{
			rowNum = 0;
			fill(rowNum);
			btPrv.Enabled=false;
			btNext.Enabled = true;
		}

		/// <summary>
		/// From row 1, one click moves to row 0; a further click keeps row 0 and disables Prev.
		/// Moving back always leaves a next row, so Next is re-enabled.
		/// </summary>
		private void btPrv_Click(object sender, System.EventArgs e)
		{
			if(rowNum < 1)
			{
				rowNum = 0;
				btPrv.Enabled = false;
			}
			else
			{
				rowNum--;
			}		
			fill(rowNum);
			btNext.Enabled = true;
		}

		
		private void btNext_Click(object sender, System.EventArgs e)
		{
			// With 3 rows and rowNum 2, the index stays at 2 and Next is disabled.
			if(rowNum >= dt.Rows.Count-1)
			{
				rowNum = dt.Rows.Count-1;
				btNext.Enabled = false;
			}
			else
			{
				rowNum ++;				
			}
			fill(rowNum);
			btPrv.Enabled = true;
		}

		private void btLast_Click(object sender, System.EventArgs e)
		{
			// With no rows this gives -1, and fill then takes its empty branch.
			rowNum=dt.Rows.Count-1;
			fill(rowNum);
			btNext.Enabled=false;
			btPrv.Enabled = true;
		}

		//设置是否ReadOnly
		private void SetReadOnly(bool bl)
		{
			// Only the text boxes and btXz change; the check boxes, radio buttons and purpose
			// combo stay editable.
			btXz.Enabled = !bl;
			txtSkzh.ReadOnly = bl;
			txtSkyh.ReadOnly = bl;
			txtSkdw.ReadOnly = bl;
			txtHrdd.ReadOnly = bl;
			txtJe.ReadOnly = bl;
			txtBz.ReadOnly = bl;
		}
		
		//增加
		private void btAdd_Click(object sender, System.EventArgs e)
		{
			// Hiding the navigation panel stops rowNum from changing while a new record is typed.
			panel1.Visible = false;
			panel2.Visible = true;
			flag = 0;			//增加时
			checkBox1.Checked = false;
			txtSkzh.Text   = "";
			txtSkyh.Text   = "";
			txtSkdw.Text   = "";
			txtHrdd.Text   = "";;
			radioButton1.Checked = true;
			txtJe.Text     = "";;
			comboYt.SelectedIndex = -1;
			checkBox2.Checked  = false;
			txtBz.Text      = "";
			SetReadOnly(false);
		}

		//修改
		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count == 0)
			{
				MessageBox.Show("无记录可修改！");
				return;
			}
			// The fields already show the current row, so editing only unlocks them.
			panel1.Visible = false;
			panel2.Visible = true;
			flag =1;		//修改时
			
			SetReadOnly(false);
		}

		//删除
		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count == 0)
			{
				MessageBox.Show("无记录可删删除！");
				return;
			}
			DialogResult dlgr = MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(dlgr == DialogResult.Yes)
			{
				// Deletes by the 编号 of the current row. After the re-query the index steps back
				// one, so deleting row 4 of 5 shows the new last row, 3.
				string Sql = "delete from Payment where 编号=" + dt.Rows[rowNum][0].ToString();
				AccessDbHelper.ExecuteNonQuery(Sql);
				RefreshDataSet();
				if(rowNum >= 1)
				{
					rowNum--;
				}
				fill(rowNum);
			}
		}

		//刷新数据
		private void RefreshDataSet()
		{
			// Single quotes in the title are doubled, so O'x is sent as O''x. This column order
			// defines the indexes used by fill and the id read from column 0.
			string str1 = "select 编号,兴业账号,收款账号,收款银行,收款单位,汇入地点,同城交易,金额,用途,大额实时,备注 from Payment where 指令标题='" + strZlbt.Replace("'", "''") + "'";
			ds = AccessDbHelper.ExecuteDataSet(str1);
			dg.DataSource = ds.Tables[0];
			dt = ds.Tables[0];
		}
	
		//插入、修改时数据库连接
		private bool DbHelper(string strSql)
		{                       			            
			// Opens its own connection to the database file in the application's startup folder,
			// closed in finally.
			string sPath = Application.StartupPath ;
			string sConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sPath + "\\VelsaLia.mdb;";

			OleDbConnection cnn = new OleDbConnection(sConnectionString);
			OleDbCommand odb = new OleDbCommand(strSql,cnn);
			// OleDb binds parameters by position, not by name, so this Add order must match the
			// order the placeholders appear in both DbInsert's and DbUpdate's SQL. Every value
			// goes as Char, so the amount is stored as the typed text.
			odb.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			odb.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
			odb.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
			odb.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
			odb.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
			odb.Parameters.Add(new OleDbParameter("@tcjy",OleDbType.Char,50));
			odb.Parameters.Add(new OleDbParameter("@je",OleDbType.Char,50));
			odb.Parameters.Add(new OleDbParameter("@yt",OleDbType.Char,50));
			odb.Parameters.Add(new OleDbParameter("@dess",OleDbType.Char,50));
			odb.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));

			// For an own-bank account the hidden inputs are ignored: fixed bank name, empty place,
			// same-city yes, large-real-time no.
			if(checkBox1.Checked)
			{
				odb.Parameters["@xyzh"].Value = "是";
				odb.Parameters["@skyh"].Value = "兴业银行";
				odb.Parameters["@hrdd"].Value ="";
				odb.Parameters["@tcjy"].Value ="是";
				odb.Parameters["@dess"].Value ="否";
			}
			else
			{
				odb.Parameters["@xyzh"].Value = "否";				
				odb.Parameters["@skyh"].Value = txtSkyh.Text.Trim();
				if(radioButton1.Checked)
				{
					odb.Parameters["@tcjy"].Value ="是";
					odb.Parameters["@hrdd"].Value ="";
					if(checkBox2.Checked)
					{
						odb.Parameters["@dess"].Value ="是";
					}
					else
					{
						odb.Parameters["@dess"].Value ="否";
					}
				}
				else if(radioButton2.Checked)
				{					
					odb.Parameters["@tcjy"].Value ="否";
					odb.Parameters["@hrdd"].Value =txtHrdd.Text;
					odb.Parameters["@dess"].Value = "是";									
				}			
			}
			odb.Parameters["@skzh"].Value = txtSkzh.Text.Trim();			
			odb.Parameters["@skdw"].Value =txtSkdw.Text.Trim();			
			odb.Parameters["@je"].Value = txtJe.Text.Trim();
			odb.Parameters["@yt"].Value = comboYt.Text.Trim();
			odb.Parameters["@bz"].Value =txtBz.Text.Trim();
			try
			{
				cnn.Open();
				odb.ExecuteNonQuery();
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
		
		//插入记录
		private bool DbInsert()
		{
			// The title is embedded as a literal ahead of the placeholders, so it does not shift
			// their positions.
			string strSql = "insert into Payment(指令标题,兴业账号,收款账号,收款银行,收款单位,汇入地点,同城交易,金额,用途,大额实时,备注)values('"+strZlbt.Replace("'", "''")+"',@xyzh,@skzh,@skyh,@skdw,@hrdd,@tcjy,@je,@yt,@dess,@bz)";
			return DbHelper(strSql);
		}		

		//修改记录
		private bool DbUpdate()
		{
			// Uses the 编号 of the row at rowNum, read before btOk_Click re-queries.
			string strSql = "update Payment set 兴业账号=@xyzh,收款账号=@skzh,收款银行=@skyh,收款单位=@skdw,汇入地点=@hrdd,同城交易=@tcjy,金额=@je,用途=@yt,大额实时=@dess,备注=@bz  where 编号=" +dt.Rows[rowNum][0].ToString();
		    return DbHelper(strSql); 
		}
		
		//合法性验证
		private bool isLegal()
		{
			// Checks run in order; the first failure shows a message, focuses that field and
			// returns false. Only the remittance place is trimmed, and the amount is only checked
			// for being non-empty.
			if(txtSkzh.Text.Length == 0)
			{
				MessageBox.Show("收款账号不能为空","提示");
				txtSkzh.Focus();
				return false;
			}
			if(txtSkyh.Text.Length == 0 && !checkBox1.Checked)
			{
				MessageBox.Show("收款银行不能为空","提示");
				txtSkyh.Focus();
				return false;
			}
			if(txtSkdw.Text.Length == 0)
			{
				MessageBox.Show("收款单位不能为空","提示");
				txtSkdw.Focus();
				return false;
			}
			if(txtHrdd.Text.Trim().Length == 0 && !checkBox1.Checked && radioButton2.Checked)
			{
				MessageBox.Show("汇入地点不能为空","提示");
				txtHrdd.Focus();
				return false;
			}
			if(txtJe.Text.Length == 0)
			{
				MessageBox.Show("金额不能为空","提示");
				txtJe.Focus();
				return false;
			}
			if(comboYt.Text.Length == 0)
			{
				MessageBox.Show("用途不能为空","提示");
				comboYt.Focus();
				return false;
			}
			
			return true;
		}

		//插入或修改后确定
		private void btOk_Click(object sender, System.EventArgs e)
		{
			if(isLegal())
			{
				// After an insert the form moves to the last row of the refreshed table.
				if(flag == 0)		
				{
					if(!DbInsert())
						return;
					RefreshDataSet();
					rowNum =dt.Rows.Count-1;
					btPrv.Enabled = true;
				}
				else				
				{
					if(!DbUpdate())
						return;
					RefreshDataSet();					
				}
				fill(rowNum);
				dr = dt.Rows[rowNum];
				panel1.Visible = true;
				panel2.Visible = false;
				SetReadOnly(true);
				// The opener reloads, then its grid index is set back to rowNum. The payee check
				// runs last, only after the save succeeded.
				opener.SelectData();
				opener.dataGrid1.CurrentRowIndex = rowNum;			
				Add_wlzh();											//往来账户检查增加
			}			
		}

		//检查该账号是否存在		
		private bool isExist()
		{
			string SqlStr = "select 收款账号 from Company where 收款账号='"+txtSkzh.Text.Trim().Replace("'", "''")+"'";
			OleDbDataReader odr = AccessDbHelper.ExecuteReader(SqlStr);
			try
			{
				// The first row found returns true; finally closes the reader even on that early
				// return.
				while(odr.Read())
				{
					return true;				
				}
				return false;
			}
			finally
			{
				odr.Close();
			}
		}
		
		//往来账户增加
		private void Add_wlzh()
		{
			// Offered only when the account number is absent from Company and the user answers
			// Yes.
			if(!isExist())
			{
				DialogResult dlgr = MessageBox.Show("你输入了一个新的“往来账户”，是否增加到账号分类中","提示",MessageBoxButtons.YesNo);
				if(dlgr == DialogResult.Yes)
				{
					string sPath = Application.StartupPath ;
					string sConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sPath + "\\VelsaLia.mdb;";					                
					string strSql = "insert into Company(收款账号,收款银行,收款单位,汇入地点,兴业账号)values(@skzh,@skyh,@skdw,@hrdd,@xyzh)";
					OleDbConnection cnn = new OleDbConnection(sConnectionString);
					OleDbCommand odb = new OleDbCommand(strSql,cnn);
					// Add order matches the column order in strSql because binding is positional.
					odb.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
					odb.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
					odb.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
					odb.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
					odb.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
					if(checkBox1.Checked)
					{
						odb.Parameters["@xyzh"].Value = "是";
						odb.Parameters["@skzh"].Value = txtSkzh.Text.Trim();
						odb.Parameters["@skyh"].Value = "兴业银行";
						odb.Parameters["@skdw"].Value = txtSkdw.Text.Trim();
						odb.Parameters["@hrdd"].Value = "";
					}
					else
					{
						odb.Parameters["@xyzh"].Value = "否";
						odb.Parameters["@skzh"].Value = txtSkzh.Text.Trim();
						odb.Parameters["@skyh"].Value = txtSkyh.Text.Trim();
						odb.Parameters["@skdw"].Value = txtSkdw.Text.Trim();
						if(radioButton1.Checked)
						{
							odb.Parameters["@hrdd"].Value = "";
						}
						else
						{
							odb.Parameters["@hrdd"].Value = txtHrdd.Text.Trim();;
						}
					}
					try
					{
						cnn.Open();
						odb.ExecuteNonQuery();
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

		//取消
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			// Refilling from rowNum discards the edits; after an aborted add it redisplays the row
			// that was current before.
			fill(rowNum);
			panel1.Visible = true;
			panel2.Visible = false;
			SetReadOnly(true);

		}

		//检查输入一个整数,回车确认		
		private void txtPos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only Enter acts. With 5 rows, "9" clamps to row 5 (rowNum 4) and "0" to row 1.
			// Non-numeric text throws; the catch shows the message and restores the box to
			// rowNum+1.
			if(e.KeyCode == Keys.Enter)
			{
				try
				{
					int n;
					n = int.Parse(txtPos.Text);
					if(n<=0) n = 1;
					if(n>dt.Rows.Count)  n = dt.Rows.Count;
					rowNum = n-1;
					fill(rowNum);
				}
				catch (Exception ex)
				{
                    MessageBox.Show(ex.Message);
					int n3;
					n3 = rowNum+1;
					txtPos.Text = n3.ToString();
				}
			}
		}

	}
}
