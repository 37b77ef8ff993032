/*
 * Browses, adds, edits and deletes the Payment2 rows that share one instruction title taken from
 * the opening Plfymx form, showing one row at a time in the form's fields. On load it reloads
 * those rows into a DataSet bound to the opener's own grid and fills the fields from the selected
 * row; rowNum is the shared cursor that navigation, fill, delete and update all read. Add and
 * Update swap the navigation panel for an OK/Cancel panel and unlock the text boxes, and flag
 * tells OK whether to insert or update. After a successful save OK reloads the rows, asks the
 * opener to refresh, and offers to copy a payee whose account number is not yet in Company2.
 */
namespace netbank
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.Data; 

	public class Scplfymx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboYt;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Panel panel3;
		public System.Windows.Forms.TextBox txtHrdd;
		private System.Windows.Forms.Label labHrdd;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		public System.Windows.Forms.TextBox txtSkyh;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.Label label3;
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
		private System.Windows.Forms.TextBox txtBz;
		private System.Windows.Forms.TextBox txtJe;
		public System.Windows.Forms.TextBox txtSkdw;
		public System.Windows.Forms.TextBox txtSkzh;
		public System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.Button btXz;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
		/// <summary>
		/// Instruction title copied from the opener; it filters rows in RefreshDataSet, fills the
		/// title column on insert and forms the caption on load.
		/// </summary>
		private string strZlbt;
		private Plfymx opener;
		/// <summary>
		/// dt is replaced on every RefreshDataSet, so any row index held across a reload refers to
		/// the new table.
		/// </summary>
		private System.Data.DataSet ds;
		private System.Data.DataTable dt;
		private System.Data.DataRow dr;
		/// <summary>
		/// The opener's own grid, not a copy: setting its DataSource or CurrentRowIndex here
		/// changes what the opener shows.
		/// </summary>
		private System.Windows.Forms.DataGrid dg;


		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Zero-based index into dt of the row on display; it becomes -1 when the table is empty
		/// and Last is clicked or a position is typed.
		/// </summary>
		private int rowNum = 0;
		/// <summary>
		/// 0 makes OK insert, 1 makes OK update; set by btAdd_Click and btUpdate_Click.
		/// </summary>
		private int flag = 0;

		/// <summary>
		/// Reads the title and grid from pfm before InitializeComponent, so pfm must not be null.
		/// </summary>
		public Scplfymx(Plfymx pfm)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			opener = pfm;
			strZlbt=pfm.strZlbt;
			dg=pfm.dataGrid1;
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
			this.comboYt = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.txtHrdd = new System.Windows.Forms.TextBox();
			this.labHrdd = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.txtSkyh = new System.Windows.Forms.TextBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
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
			this.txtBz = new System.Windows.Forms.TextBox();
			this.txtJe = new System.Windows.Forms.TextBox();
			this.txtSkdw = new System.Windows.Forms.TextBox();
			this.txtSkzh = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.labTitle = new System.Windows.Forms.Label();
			this.btXz = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboYt
			// 
			this.comboYt.Location = new System.Drawing.Point(288, 160);
			this.comboYt.Name = "comboYt";
			this.comboYt.Size = new System.Drawing.Size(120, 20);
			this.comboYt.TabIndex = 44;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(240, 168);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 23);
			this.label6.TabIndex = 32;
			this.label6.Text = "用途：";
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
			this.panel3.Location = new System.Drawing.Point(264, 64);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(256, 88);
			this.panel3.TabIndex = 43;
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
			// labHrdd
			// 
			this.labHrdd.Location = new System.Drawing.Point(8, 72);
			this.labHrdd.Name = "labHrdd";
			this.labHrdd.Size = new System.Drawing.Size(96, 23);
			this.labHrdd.TabIndex = 3;
			this.labHrdd.Text = "汇入地点：";
			this.labHrdd.Visible = false;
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
			// txtSkyh
			// 
			this.txtSkyh.Location = new System.Drawing.Point(80, 32);
			this.txtSkyh.Name = "txtSkyh";
			this.txtSkyh.Size = new System.Drawing.Size(152, 21);
			this.txtSkyh.TabIndex = 13;
			this.txtSkyh.Text = "";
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
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 23);
			this.label3.TabIndex = 2;
			this.label3.Text = "收款银行：";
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
			this.panel1.Location = new System.Drawing.Point(48, 216);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(456, 64);
			this.panel1.TabIndex = 41;
			// 
			// labTotal
			// 
			this.labTotal.AutoSize = true;
			this.labTotal.Location = new System.Drawing.Point(360, 40);
			this.labTotal.Name = "labTotal";
			this.labTotal.Size = new System.Drawing.Size(17, 17);
			this.labTotal.TabIndex = 26;
			this.labTotal.Text = "条";
			this.labTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
			// txtBz
			// 
			this.txtBz.Location = new System.Drawing.Point(128, 192);
			this.txtBz.Name = "txtBz";
			this.txtBz.Size = new System.Drawing.Size(360, 21);
			this.txtBz.TabIndex = 40;
			this.txtBz.Text = "";
			// 
			// txtJe
			// 
			this.txtJe.Location = new System.Drawing.Point(128, 160);
			this.txtJe.Name = "txtJe";
			this.txtJe.Size = new System.Drawing.Size(88, 21);
			this.txtJe.TabIndex = 39;
			this.txtJe.Text = "";
			// 
			// txtSkdw
			// 
			this.txtSkdw.Location = new System.Drawing.Point(128, 128);
			this.txtSkdw.Name = "txtSkdw";
			this.txtSkdw.Size = new System.Drawing.Size(136, 21);
			this.txtSkdw.TabIndex = 38;
			this.txtSkdw.Text = "";
			// 
			// txtSkzh
			// 
			this.txtSkzh.Location = new System.Drawing.Point(128, 72);
			this.txtSkzh.Name = "txtSkzh";
			this.txtSkzh.Size = new System.Drawing.Size(136, 21);
			this.txtSkzh.TabIndex = 35;
			this.txtSkzh.Text = "";
			// 
			// checkBox1
			// 
			this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBox1.Location = new System.Drawing.Point(40, 104);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 37;
			this.checkBox1.Text = "是否兴业账户";
			this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// labTitle
			// 
			this.labTitle.Font = new System.Drawing.Font("宋体", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.labTitle.Location = new System.Drawing.Point(200, 16);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(184, 23);
			this.labTitle.TabIndex = 36;
			this.labTitle.Text = "生成批量费用指令";
			// 
			// btXz
			// 
			this.btXz.Location = new System.Drawing.Point(56, 40);
			this.btXz.Name = "btXz";
			this.btXz.Size = new System.Drawing.Size(128, 23);
			this.btXz.TabIndex = 34;
			this.btXz.Text = "从往来账户中选择";
			this.btXz.Click += new System.EventHandler(this.btXz_Click);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(56, 192);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 24);
			this.label7.TabIndex = 33;
			this.label7.Text = "备注：";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(56, 168);
			this.label5.Name = "label5";
			this.label5.TabIndex = 31;
			this.label5.Text = "金额：";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(56, 136);
			this.label2.Name = "label2";
			this.label2.TabIndex = 30;
			this.label2.Text = "收款单位：";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(56, 80);
			this.label1.Name = "label1";
			this.label1.TabIndex = 29;
			this.label1.Text = "收款账号：";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btCancel);
			this.panel2.Controls.Add(this.btOk);
			this.panel2.Location = new System.Drawing.Point(104, 232);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(360, 72);
			this.panel2.TabIndex = 42;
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
			// Scplfymx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(536, 285);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.comboYt);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.panel3);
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
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Scplfymx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "生成批量费用指令";
			this.Load += new System.EventHandler(this.Scplfymx_Load);
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Hides the bank, transfer-type and large-value controls when ticked, matching DbHelper,
		/// which then writes fixed values for those columns.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			panel3.Visible=!checkBox1.Checked;
		}

		/// <summary>
		/// The remittance place is shown only for radioButton2, the only case in which DbHelper
		/// stores it and isLegal requires it.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{ 
			txtHrdd.Visible=!radioButton1.Checked;
			labHrdd.Visible=!radioButton1.Checked;
		}

		private void radioButton2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Hidden for radioButton2 because DbHelper always stores 是 for the large-value column
			// in that case.
			checkBox2.Visible=!radioButton2.Checked;
		}

		private void btXz_Click(object sender, System.EventArgs e)
		{
		}

		private void Scplfymx_Load(object sender, System.EventArgs e)
		{
			labTitle.Text=strZlbt+"指令";
			BindComboBox();
			// Start on the row the opener's grid has selected, so the dialog opens on the line the
			// user was looking at. It is read before the reload resets it and set back afterwards.
			rowNum=dg.CurrentRowIndex;
			RefreshDataSet();
			dg.CurrentRowIndex=rowNum;
			fill(rowNum);

			// Start in browse mode; only Add or Update unlock the fields.
			SetReadOnly(true);
		}

		private void BindComboBox()
		{
			string strSql="select 用途 from Use2 ";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strSql);
			comboYt.Items.Clear();
			while(dr.Read())
			{
				// GetString expects each 用途 value to be a non-null string.
				comboYt.Items.Add(dr.GetString(0));
			}
			dr.Close();
		}

		/// <summary>
		/// Shows m one-based: with m=2 and five rows the box reads 3 and the label 条，共有5条.
		/// </summary>
		private void ShowPosition(int m)
		{
			int p=m+1;
			txtPos.Text=p.ToString();
 			labTotal.Text="条，共有"+dt.Rows.Count.ToString()+"条";
		}
		/// <summary>
		/// Copies row m into the controls by column position in RefreshDataSet's select list (0 is
		/// 编号 through 10 备注). Setting checkBox1 and the radio buttons fires their CheckedChanged
		/// handlers, so panel visibility follows the row.
		/// </summary>
		private void fill(int m)
		{	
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
				// With no rows, position m+1 is shown, e.g. 0 when m is -1.
				ShowPosition(m);
			}
			else
			{
				try
				{
					dr=dt.Rows[m];
					dg.CurrentRowIndex=m;
					// Only the exact text 是 counts as yes; any other value, including empty, is
					// treated as no.
					if(dr[1].ToString()=="是")
					{
						checkBox1.Checked=true;
					}
					else
					{
						checkBox1.Checked=false;
					}
					txtSkzh.Text=dr[2].ToString();
					txtSkyh.Text=dr[3].ToString();
					txtSkdw.Text=dr[4].ToString();
					txtHrdd.Text=dr[5].ToString();
					if(dr[6].ToString()=="是")
					{
						radioButton1.Checked=true;
					}
					else
					{
						// A row whose 同城交易 is not 是 selects the second transfer type.
						radioButton2.Checked=true;
					}
					txtJe.Text=dr[7].ToString();
					comboYt.Text=dr[8].ToString();
					if(dr[9].ToString()=="是")
					{
						checkBox2.Checked=true;
					}
					else
					{
						checkBox2.Checked=false;
					}
					txtBz.Text=dr[10].ToString();
				
					ShowPosition(m);
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message);
				}
			}							
		}

		/// <summary>
		/// Enable and disable the navigation buttons only in these handlers; fill never changes
		/// them.
		/// </summary>
		private void btFirst_Click(object sender, System.EventArgs e)
		{
			rowNum=0;
			fill(rowNum);
			btPrv.Enabled=false;
			btNext.Enabled=true;
		}

		private void btPrv_Click(object sender, System.EventArgs e)
		{
			// At row 0 a click stays on row 0 and disables Prev; moving from row 1 to 0 leaves it
			// enabled until the next click.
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

		private void btNext_Click(object sender, System.EventArgs e)
		{
			// Mirrors Prev: with three rows, a click at rowNum 2 stays on 2 and disables Next.
			if(rowNum>=(dt.Rows.Count-1))
			{
				rowNum=dt.Rows.Count-1;
				btNext.Enabled=false;
			}
			else
			{
				rowNum++;
			}
			fill(rowNum);
			btPrv.Enabled=true;
		}

		private void btLast_Click(object sender, System.EventArgs e)
		{
			// On an empty table this gives -1, which fill's empty branch handles.
			rowNum=dt.Rows.Count-1;
			fill(rowNum);
			btNext.Enabled=false;
			btPrv.Enabled=true;
		}				
		/// <summary>
		/// comboYt, the check boxes and the radio buttons are not covered, so they stay editable in
		/// browse mode.
		/// </summary>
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

		private void btAdd_Click(object sender, System.EventArgs e)
		{
			panel1.Visible=false;
			panel2.Visible=true;
			flag=0;

			checkBox1.Checked=false;
			txtSkzh.Text="";
			txtSkyh.Text="";
			txtSkdw.Text="";
			txtHrdd.Text="";
			// Also fires radioButton1's handler, hiding the remittance place fields.
			radioButton1.Checked=true;
			txtJe.Text="";
			comboYt.SelectedIndex=-1;
			checkBox2.Checked=false;
			txtBz.Text="";

			SetReadOnly(false);
		}

		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可修改！");
				return;
			}
			panel1.Visible=false;
			panel2.Visible=true;
			// The displayed values stay in the fields for editing; DbUpdate later targets the row
			// at rowNum.
			flag=1;

			SetReadOnly(false);
		}

		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可删删除！");
				return;
			}
			DialogResult result=MessageBox.Show("确定要删除该条记录吗？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(result==DialogResult.Yes)
			{
				// Deletes by the 编号 in column 0, then reloads and steps back one row unless
				// already at 0: deleting row 3 of 4 shows the new row 2.
				string strSqlDel="delete from Payment2 where 编号="+dt.Rows[rowNum][0].ToString();
				AccessDbHelper.ExecuteNonQuery(strSqlDel);
				RefreshDataSet();
				if(rowNum>=1)
				{
					rowNum--;
				}
				fill(rowNum);
			}	
		}

		/// <summary>
		/// Doubles single quotes so text can sit inside a quoted SQL literal, and turns null into
		/// an empty string: O'Neil becomes O''Neil.
		/// </summary>
		private static string EscapeSql(string s)
		{
			return s==null?"":s.Replace("'","''");
		}

		private void RefreshDataSet()
		{
			// fill's column indexes depend on the order of this select list.
			string strSql="select 编号,兴业账号,收款账号,收款银行,收款单位,汇入地点,同城交易,金额,用途,大额实时,备注 from Payment2 where 指令标题='"+EscapeSql(strZlbt)+"'";
			ds=AccessDbHelper.ExecuteDataSet(strSql);
			dg.DataSource=ds.Tables[0];
			dt=ds.Tables[0];
		}

		/// <summary>
		/// Runs the insert or update built by DbInsert or DbUpdate with ten parameters. OLE DB
		/// binds them by position, not by name, so the Add order here must match the placeholder
		/// order in both SQL strings. Returns false after showing the message on an OleDbException;
		/// the connection is closed in finally either way.
		/// </summary>
		private bool DbHelper(string strSql)
		{
			string strPath=Application.StartupPath;
			string strCon="Provider=Microsoft.Jet.OLEDB.4.0;"+"Data Source="+strPath+"\\VelsaLia.mdb;";
			OleDbConnection conn=new OleDbConnection(strCon);
			OleDbCommand cmd=new OleDbCommand(strSql,conn);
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
			// Three cases: a ticked checkBox1 stores a fixed bank, no place, same-city yes and
			// large-value no; radioButton1 stores the typed bank, no place and large-value from
			// checkBox2; radioButton2 stores the typed place and large-value yes.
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
					{
						cmd.Parameters["@dess"].Value="是";
					}
					else
					{
						cmd.Parameters["@dess"].Value="否";
					}
				}
				else
					if(radioButton2.Checked)
				{
					cmd.Parameters["@tcjy"].Value="否";
					cmd.Parameters["@hrdd"].Value=txtHrdd.Text;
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
			// The title is inlined as an escaped literal ahead of the ten parameter placeholders.
			string strSql="insert into Payment2(指令标题,兴业账号,收款账号,收款银行,收款单位,汇入地点,同城交易,金额,用途,大额实时,备注)" 
						+"values('"+EscapeSql(strZlbt)+"',@xyzh,@skzh,@skyh,@skdw,@hrdd,@tcjy,@je,@yt,@dess,@bz)";
			return DbHelper(strSql);
		}
		private bool DbUpdate()
		{			
			// Targets the 编号 of row rowNum, so rowNum must still be the row shown when Update was
			// clicked.
			string strSql="update Payment2 set 兴业账号=@xyzh,收款账号=@skzh,收款银行=@skyh,收款单位=@skdw,"
				          +"汇入地点=@hrdd,同城交易=@tcjy,金额=@je,用途=@yt,大额实时=@dess,备注=@bz  where 编号="+dt.Rows[rowNum][0].ToString();			
			return DbHelper(strSql);
		}

		/// <summary>
		/// Checks fields in order and stops at the first empty one, focusing it. The bank is
		/// required only when checkBox1 is unticked, the place only when radioButton2 is also
		/// selected.
		/// </summary>
		private bool isLegal()
		{
			if(txtSkzh.Text.Length==0)
			{
				MessageBox.Show("收款账号不能为空","提示");
				txtSkzh.Focus();
				return false;
			}
			if(txtSkyh.Text.Length==0 && checkBox1.Checked==false)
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
			if(txtHrdd.Text.Trim().Length==0 && checkBox1.Checked==false && radioButton2.Checked==true)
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
				if(flag==0)
				{
					if(!DbInsert())
						return;
					RefreshDataSet();
					// A new row is taken to be the last one in the reloaded table.
					rowNum=dt.Rows.Count-1;
					btPrv.Enabled=true;
				}
				else
					if(flag==1)
				{
					if(!DbUpdate())
						return;
					RefreshDataSet();
				}
				fill(rowNum);
				dr=dt.Rows[rowNum];
				panel1.Visible=true;
				panel2.Visible=false;
				SetReadOnly(true);
				// The opener reloads its own data, then its grid is moved back to the saved row.
				opener.SelectData();
				opener.dataGrid1.CurrentRowIndex=rowNum;
				Add_wlzh();
			}
		}
		/// <summary>
		/// Returns true when Company2 has at least one row with the trimmed account number; the
		/// finally block closes the reader even on the early return.
		/// </summary>
		private bool isExist()
		{
			string strSql="select 收款账号 from Company2 where 收款账号='"+EscapeSql(txtSkzh.Text.Trim())+"'";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strSql);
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
			// Offers to add the payee only when its account number is not yet in Company2.
			if(isExist()==false)
			{
				DialogResult dr=MessageBox.Show("你输入了一个新的“往来账户”，是否增加到账号分类中","提示",MessageBoxButtons.YesNo);
				if(dr==DialogResult.Yes)
				{
					string strPath=Application.StartupPath;
					string strCon="Provider=Microsoft.Jet.OLEDB.4.0;"+"Data Source="+strPath+"\\VelsaLia.mdb;";
					string strSqlIns="insert into Company2(收款账号,收款银行,收款单位,汇入地点,兴业账号)values(@skzh,@skyh,@skdw,@hrdd,@xyzh)";
					OleDbConnection conn=new OleDbConnection(strCon);
					OleDbCommand cmd=new OleDbCommand(strSqlIns,conn);
					cmd.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
					cmd.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
					// Uses the same rules as DbHelper: a fixed bank and no place when checkBox1 is
					// ticked, and the place only for radioButton2.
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
						{
							cmd.Parameters["@hrdd"].Value="";
						}
						else
						{
							cmd.Parameters["@hrdd"].Value=txtHrdd.Text.Trim();
						}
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
		/// <summary>
		/// Redisplays row rowNum from dt and discards edits; after Add, the cleared fields are
		/// refilled with the row shown before.
		/// </summary>
		private void btCancel_Click(object sender, System.EventArgs e)
		{
			fill(rowNum);
			panel1.Visible=true;
			panel2.Visible=false;
			SetReadOnly(true);
		}

		/// <summary>
		/// Enter jumps to the typed one-based position, clamped to 1 to the row count: 9 with five
		/// rows gives rowNum 4. On an empty table the clamp gives 0, so rowNum becomes -1.
		/// </summary>
		private void txtPos_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				try
				{
					int index=int.Parse(txtPos.Text);
					if(index<=0)
					{
						index=1;
					}				
					if(index>dt.Rows.Count)
					{
						index=dt.Rows.Count;
					}
					rowNum=index-1;
					fill(rowNum);
				}
				catch(Exception e2)
				{
					MessageBox.Show(e2.Message);
					int p=rowNum+1;
					txtPos.Text=p.ToString();
				}
			}
		}		
	}
}
