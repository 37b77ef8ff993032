/*
 * Shows an imported table of bill rows in a read-only grid and, on save, inserts each row into
 * EBillInfo over OleDb, then records the file title in EBillImport. The caller passes the table,
 * the form to return to (opener) and the form whose tgmd and pjzl text boxes supply the trust mode
 * and bill kind (hand). save_Click checks that the title is non-empty and unused, then calls
 * YhDbHelper or ShDbHelper once per row, chosen by the bill kind text. Each helper checks
 * bill-number uniqueness, amount precision and byte lengths before its insert. The first failing
 * row stops the loop, and the title is recorded only when every row succeeded.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;

namespace netbank.Eptgl
{
	/// <summary>
	/// Drpjwjmx 的摘要说明。
	/// </summary>
	public class Drpjwjmx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button save;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.TextBox wjbt;
		private System.Windows.Forms.CheckBox hf;
		/// <summary>
		/// Rows to import. The grid binds to this table on Load, and the insert helpers read it by
		/// column index, so its column order must match the layout each helper expects.
		/// </summary>
		private System.Data.DataTable dt;
        /// <summary>
        /// Refreshed, given a selected row and made visible again when this form closes, whether by
        /// save or by cancel.
        /// </summary>
        private Bjpjwj opener;
        /// <summary>
        /// Supplies the tgmd and pjzl text at save time. The pjzl text decides which insert helper
        /// runs for every row.
        /// </summary>
        private Drpjwj hand;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only stores references. Nothing touches the database until save is clicked.
		/// </summary>
		public Drpjwjmx(System.Data.DataTable dt,Bjpjwj opener,Drpjwj hand)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.dt = dt;
            this.opener = opener;
            this.hand = hand;
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; base.Dispose runs in
			// both cases.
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.hf = new System.Windows.Forms.CheckBox();
            this.wjbt = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.save = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.dataGrid1);
            this.groupBox1.Location = new System.Drawing.Point(8, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(616, 312);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(3, 287);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(610, 22);
            this.progressBar1.TabIndex = 1;
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
            this.dataGrid1.CaptionVisible = false;
            this.dataGrid1.DataMember = "";
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.Location = new System.Drawing.Point(3, 17);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.ReadOnly = true;
            this.dataGrid1.Size = new System.Drawing.Size(610, 269);
            this.dataGrid1.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.hf);
            this.groupBox2.Controls.Add(this.wjbt);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(8, 312);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(616, 42);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // hf
            // 
            this.hf.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.hf.Location = new System.Drawing.Point(392, 12);
            this.hf.Name = "hf";
            this.hf.Size = new System.Drawing.Size(112, 24);
            this.hf.TabIndex = 2;
            this.hf.Text = "是否查询回复：";
            this.hf.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // wjbt
            // 
            this.wjbt.Location = new System.Drawing.Point(72, 14);
            this.wjbt.Name = "wjbt";
            this.wjbt.Size = new System.Drawing.Size(232, 21);
            this.wjbt.TabIndex = 1;
            this.wjbt.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 14);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "文件标题：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // save
            // 
            this.save.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.save.Location = new System.Drawing.Point(454, 360);
            this.save.Name = "save";
            this.save.TabIndex = 2;
            this.save.Text = "保存";
            this.save.Click += new System.EventHandler(this.save_Click);
            // 
            // cancel
            // 
            this.cancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cancel.Location = new System.Drawing.Point(550, 360);
            this.cancel.Name = "cancel";
            this.cancel.TabIndex = 3;
            this.cancel.Text = "放弃";
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 391);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Size = new System.Drawing.Size(632, 16);
            this.statusBar1.TabIndex = 4;
            // 
            // Drpjwjmx
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(632, 407);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.save);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Drpjwjmx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导入票据文件信息明细";
            this.Load += new System.EventHandler(this.Drpjwjmx_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region 窗体加载
		//gb_Eptgl_Drpj_K_Load
		private void Drpjwjmx_Load(object sender, System.EventArgs e)
		{
			// The DataSource must be set before TableStyle runs, because TableStyle relies on the
			// grid generating column styles for the bound table.
			dataGrid1.DataSource = dt;
			TableStyle();
		}
		#endregion
		#region 保存
		//gb_Eptgl_Drpj_K_bSave_Click
		//0、做一系列的条件检查
		//1、循环"数据表"，插入表EBillInfo票据文件信息明细记录；
		//2、全部导入成功后，插入表EBillImport票据文件记录。
		private void save_Click(object sender, System.EventArgs e)
		{
			#region 条件检查
			// Whitespace alone counts as empty, and the trimmed text is what gets stored.
			if(wjbt.Text.Trim().Length==0)
			{
				MessageBox.Show("请输入文件标题！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				wjbt.Focus();
				return;
			}
			// Titles must be unique in EBillImport. A query error inside ExistWJBT reports false,
			// so the save then continues.
			if(ExistWJBT())
			{
				MessageBox.Show("该标题已经存在，请重新输入！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				wjbt.Focus();
				return;
			}
			#endregion
			#region 保存前准备
			// These four values are read once and stored unchanged on every detail row of this
			// import.
			String strWJBT = wjbt.Text.Trim();
			String strTGMD = hand.tgmd.Text.Trim();
			String strPJZL = hand.pjzl.Text.Trim();
			// The checkbox is stored as the literal text "是" or "否", not as a boolean.
			String strHF;
			if(hf.Checked)  {strHF = "是";}
			else            {strHF = "否";}

			statusBar1.Text="  状态：正在导入票据文件,请稍候...";
			// Locks the title, the checkbox and save during the import. Cancel stays enabled.
			ClickModel(true);
			progressBar1.Minimum=0;
			// With Maximum equal to the row count, setting Value to i + 1 fills the bar on the
			// last row. With zero rows the loop never runs, Verify stays true, and success is
			// shown and the title recorded for an empty file.
			progressBar1.Maximum=dt.Rows.Count;
			#endregion
			bool Verify = true;//验证当前明细是否成功

			// Each row uses its own command and connection with no enclosing transaction. When row
			// 3 fails, rows 1 and 2 remain in EBillInfo.
			for(int i=0;i<dt.Rows.Count;i++) 
			{
				//插入表EBillInfo票据文件信息明细记录
                if (strPJZL.Equals("银行承兑汇票"))
                {
                    // An exact, case-sensitive comparison. Any other bill kind text, including an
                    // empty one, goes to ShDbHelper.
                    Verify = YhDbHelper(i, strWJBT, strTGMD, strPJZL, strHF);
                }
                else
			    {
                    Verify = ShDbHelper(i, strWJBT, strTGMD, strPJZL, strHF);
			    }
                progressBar1.Value = i + 1;
				// Breaking leaves Verify false, which skips AddWJBT below.
				if(!Verify)
				{
					MessageBox.Show(" 在导入第"+(i+1)+"条时出现异常,导入将被终止 \t","失败",MessageBoxButtons.OK,MessageBoxIcon.Error);
					break;
				}
			}
			statusBar1.Text="  状态：票据文件导入完成 ";
			if(Verify)
			{
				MessageBox.Show(" 导入成功 ！\t","成功",MessageBoxButtons.OK,MessageBoxIcon.Information);
				// The title is written only after every detail row succeeded, so after a partial
				// import the same title passes ExistWJBT again.
				AddWJBT();
			}
			ClickModel(false);
			// SelectData runs first so the row index refers to the refreshed data set; the last
			// row is selected.
			opener.SelectData();
			opener.dataGrid1.CurrentRowIndex=opener.ds.Tables[0].Rows.Count-1;
			this.Close();
			opener.Visible=true;
		}
		#endregion
		#region 放弃
		//gb_Eptgl_Drpj_K_bExten_Click
		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
			opener.Visible=true;
		}
		#endregion
		#region 表格样式
		//gb_Eptgl_Drpj_K_TableStyle
		private void TableStyle()
		{
			// MappingName must equal the bound table's name, or the grid ignores this style.
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = dt.TableName;
			ts.AllowSorting = false;
			dataGrid1.TableStyles.Add(ts);
			
			// The code relies on the grid filling this collection with one generated style per
			// column once the style is added.
			GridColumnStylesCollection cs = dataGrid1.TableStyles[0].GridColumnStyles;
			// Width 0 hides the first column while keeping it in the table.
			cs[0].Width = 0;							//"序号"
			
			int i;
			DataGridTextBoxColumn tb;
			// The casts assume every generated column is a text-box column. NullText "" shows
			// DBNull cells as blank.
			for(i = 0;i<dt.Columns.Count;i++)
			{
				tb=( DataGridTextBoxColumn ) dataGrid1.TableStyles[0].GridColumnStyles[i];
				tb.NullText="";
			}
			// The fourth grid column gets currency format "c", which follows the current culture.
			DataGridTextBoxColumn tbcf = ( DataGridTextBoxColumn ) dataGrid1.TableStyles[0].GridColumnStyles[3];//"票面金额"
			tbcf.Format="c";
		}
		#endregion
		#region 文件标题在导入票据文件表中是否已经存在
		//gb_Eptgl_Drpj_K_ExistWJBT
		private bool ExistWJBT()
		{
            // Single quotes in the title are doubled before the title is placed in the literal.
            string strSql = "select FILE_NAME from EBillImport where FILE_NAME = '" + SqlText(wjbt.Text.Trim()) + "'order by INDEX_NUM";
			OleDbDataReader myOleDbDataReader = AccessDbHelper.ExecuteReader(strSql);
			try
			{
				// The first row read means a match. No rows means false.
				while(myOleDbDataReader.Read())
				{
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				// The error is only written to the console, and the title is treated as unused.
				Console.WriteLine(ex.Message);
				return false;
			}
			finally
			{
				// Runs on every return path, including the early return inside the loop.
				myOleDbDataReader.Close();
			}
		}
		#endregion
        #region 插入导入票据文件记录
        private void AddWJBT()
        {
            string strSql = "insert into EBillImport(FILE_NAME) values('" + SqlText(wjbt.Text.Trim()) + "')";
            AccessDbHelper.ExecuteNonQuery(strSql);
        }
        #endregion
		#region 将数据插入导入票据文件信息明细表 直银行承兑汇票
		//gb_Eptgl_Drpj_K_YhDbHelper
		private bool YhDbHelper(int i,String strWJBT,String strTGMD,String strPJZL,String strHF)
		{
			// The four import-wide values are embedded as escaped literals. The ten row values
			// travel as parameters.
			string strConn=AccessDbHelper.strConn;
			//Ole数据库操作
			#region String strSql = "";
			String strSql = "Insert into EBillInfo(FILE_NAME,TRUST_MODE,BILL_KIND,IF_REPLY,ACCT_ID,BILL_ID,BILL_AMOUNT,NEW_NAME,TO_ACCT_NAME,TRUST_BANK_NAME,TRUST_BANK,NEW_DATE,END_DATE,ORDER_ID) values('"
							   +SqlText(strWJBT)+"','"
							   +SqlText(strTGMD)+"','"
							   +SqlText(strPJZL)+"','"
							   +SqlText(strHF)+"',"
							   +"@jszh,@ph,@je,@cprqc,@skrqc,@cdhqc,@cdhhh,@cpr,@dqr,@sxh)";
			#endregion
			OleDbConnection myOleDbConnection=new OleDbConnection(strConn);
			OleDbCommand myOleDbCommand = new OleDbCommand(strSql, myOleDbConnection);	//创建对象
			#region 声明参数及参数类型
			// OleDb binds parameters by position, not by name, so the Add order must match the
			// placeholder order in the VALUES list.
			myOleDbCommand.Parameters.Add("@jszh",	 OleDbType.Char, 30);//Access string据类型映射为OleDbType.Char
			myOleDbCommand.Parameters.Add("@ph",     OleDbType.Char, 12);
			myOleDbCommand.Parameters.Add("@je",	 OleDbType.Char, 50);//Access decimal据类型映射为OleDbType.Char
			myOleDbCommand.Parameters.Add("@cprqc",  OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@skrqc",  OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@cdhqc",  OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@cdhhh",	 OleDbType.Char, 30);
			myOleDbCommand.Parameters.Add("@cpr",	 OleDbType.Char, 28);//28
			myOleDbCommand.Parameters.Add("@dqr",	 OleDbType.Char, 28);//28
			myOleDbCommand.Parameters.Add("@sxh",    OleDbType.Char, 50);
			#endregion
			#region 对参数赋值
			DataRow dr=dt.Rows[i];
			myOleDbCommand.Parameters["@jszh"].Value  = dr[0];
			myOleDbCommand.Parameters["@ph"].Value    = dr[1];
			// The duplicate check comes before the amount and length checks. One existing bill
			// number rejects the row and so stops the whole import.
			if(ExistPH(dr[1].ToString()))
			{
				MessageBox.Show(" 票据号码:"+dr[1].ToString()+"已经存在！\t","异常",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			try 
			{
				// An amount may have at most two decimals. For 12.5, position is 2 and 2 + 3 >= 4,
				// so ".00" gives "12.50". For 12.345, 5 >= 6 fails and the row is rejected. For
				// 100 there is no dot, so "100.00". A non-numeric value throws and is caught
				// below.
				Decimal d=Convert.ToDecimal(dr[2]);
				String str=d.ToString();
				int position = str.LastIndexOf(".");
				if(position+3>=str.Length||position==-1)
				{
					// The custom format ".00" has no integer placeholder, so 0.5 becomes ".50".
					myOleDbCommand.Parameters["@je"].Value  = d.ToString(".00");
				}
				else
				{
					MessageBox.Show(" 金额格式有误！\t","错误",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			catch {MessageBox.Show(" 金额格式有误！\t","错误",MessageBoxButtons.OK,MessageBoxIcon.Warning);return false;}
			myOleDbCommand.Parameters["@cprqc"].Value = dr[3];
			myOleDbCommand.Parameters["@skrqc"].Value = dr[4];
			myOleDbCommand.Parameters["@cdhqc"].Value = dr[5];
			myOleDbCommand.Parameters["@cdhhh"].Value = dr[6];
			myOleDbCommand.Parameters["@cpr"].Value   = dr[7];
			myOleDbCommand.Parameters["@dqr"].Value   = dr[8];
			// ORDER_ID is the 1-based position of the row in dt.
			myOleDbCommand.Parameters["@sxh"].Value   = (i+1).ToString();

			#endregion
			// Lengths are checked after the parameters are filled but before a connection opens,
			// so a rejected row opens none.
			if(!YhCheckLength(dr)){return false;}
			#region 执行插入操作
			try
			{
				// A connection is opened and closed for each row; finally closes it even when the
				// insert throws.
				myOleDbConnection.Open();
				myOleDbCommand.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException ex)
			{
				// Only OleDbException is caught here. Any other exception propagates to
				// save_Click.
				MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				myOleDbConnection.Close();
			}
			#endregion
		}
		#endregion
		#region 将数据插入导入票据文件信息明细表  商业汇票
		//gb_Eptgl_Drpj_K_ShDbHelper
		private bool ShDbHelper(int i,String strWJBT,String strTGMD,String strPJZL,String strHF)
		{
			// Follows the same steps as YhDbHelper, with nineteen row placeholders fed from dt
			// columns 0 to 17 in order, plus the order id.
			string strConn=AccessDbHelper.strConn;
			//Ole数据库操作
			#region String strSql = "";
			String strSql = "Insert into EBillInfo(FILE_NAME,TRUST_MODE,BILL_KIND,IF_REPLY,ACCT_ID,BILL_ID,BILL_AMOUNT,NEW_NAME,TO_ACCT_NAME,TRUSTER_ACCT_NAME,TRUSTER_ACCT_ID,TRUSTER_OPEN_NAME,TRUSTER_OPEN_BANK,ENSURER_ACCT_NAME,ENSURER_ACCT_ID,ENSURER_OPEN_NAME,ENSURER_OPEN_BANK,DISCOUNTER_BANK_NAME,DISCOUNTER_BANK,BEENSURER_NAME,NEW_DATE,END_DATE,ORDER_ID) values('"
							   +SqlText(strWJBT)+"','"
							   +SqlText(strTGMD)+"','"
							   +SqlText(strPJZL)+"','"
							   +SqlText(strHF)+"',"
								+"@jszh,@ph,@je,@cprqc,@skrqc,@cdrqc,@cdrzh,@khhqc,@khhhh,@bzrqc,@bzrzh,@bzrkhhm,@bzrkhhh,@bthhm,@bthhh,@bbzrqc,@cpr,@dqr,@sxh)";
			#endregion
			OleDbConnection myOleDbConnection=new OleDbConnection(strConn);
			OleDbCommand myOleDbCommand = new OleDbCommand(strSql, myOleDbConnection);	//创建对象
			#region 声明参数及参数类型
			// As in YhDbHelper, the position in this list must match the placeholder order.
			myOleDbCommand.Parameters.Add("@jszh",	 OleDbType.Char, 30);//Access string据类型映射为OleDbType.Char
			myOleDbCommand.Parameters.Add("@ph",     OleDbType.Char, 12);
			myOleDbCommand.Parameters.Add("@je",	 OleDbType.Char, 50);//Access decimal据类型映射为OleDbType.Char
			myOleDbCommand.Parameters.Add("@cprqc",  OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@skrqc",  OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@cdrqc",  OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@cdrzh",	 OleDbType.Char, 30);
			myOleDbCommand.Parameters.Add("@khhqc",	 OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@khhhh",	 OleDbType.Char, 30);
			myOleDbCommand.Parameters.Add("@bzrqc",	 OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@bzrzh",	 OleDbType.Char, 30);
			myOleDbCommand.Parameters.Add("@bzrkhhm",OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@bzrkhhh",OleDbType.Char, 30);
			myOleDbCommand.Parameters.Add("@bthhm",  OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@bthhh",  OleDbType.Char, 30);
			myOleDbCommand.Parameters.Add("@bbzrqc", OleDbType.Char, 60);
			myOleDbCommand.Parameters.Add("@cpr",	 OleDbType.Char, 28);//28
			myOleDbCommand.Parameters.Add("@dqr",	 OleDbType.Char, 28);//28
			myOleDbCommand.Parameters.Add("@sxh",    OleDbType.Char, 50);
			#endregion
			#region 对参数赋值
			DataRow dr=dt.Rows[i];
			myOleDbCommand.Parameters["@jszh"].Value  = dr[0];
			myOleDbCommand.Parameters["@ph"].Value    = dr[1];
			// Same duplicate rule as the bank acceptance path: any existing bill number ends the
			// import.
			if(ExistPH(dr[1].ToString()))
			{
				MessageBox.Show(" 票据号码:"+dr[1].ToString()+"已经存在！\t","异常",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			try 
			{
				// Same two-decimal rule and ".00" formatting as in YhDbHelper.
				Decimal d=Convert.ToDecimal(dr[2]);
				String str=d.ToString();
				int position = str.LastIndexOf(".");
				if(position+3>=str.Length||position==-1)
				{
					myOleDbCommand.Parameters["@je"].Value  = d.ToString(".00");
				}
				else
				{
					MessageBox.Show(" 金额格式有误！\t","错误",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			catch {MessageBox.Show(" 金额格式有误！\t","错误",MessageBoxButtons.OK,MessageBoxIcon.Warning);return false;}
			myOleDbCommand.Parameters["@cprqc"].Value = dr[3];
			myOleDbCommand.Parameters["@skrqc"].Value = dr[4];
			myOleDbCommand.Parameters["@cdrqc"].Value = dr[5];
			myOleDbCommand.Parameters["@cdrzh"].Value = dr[6];
			myOleDbCommand.Parameters["@khhqc"].Value = dr[7];
			myOleDbCommand.Parameters["@khhhh"].Value = dr[8];
			myOleDbCommand.Parameters["@bzrqc"].Value = dr[9];
			myOleDbCommand.Parameters["@bzrzh"].Value = dr[10];
			myOleDbCommand.Parameters["@bzrkhhm"].Value=dr[11];
			myOleDbCommand.Parameters["@bzrkhhh"].Value=dr[12];
			myOleDbCommand.Parameters["@bthhm"].Value = dr[13];
			myOleDbCommand.Parameters["@bthhh"].Value = dr[14];
			myOleDbCommand.Parameters["@bbzrqc"].Value= dr[15];
			myOleDbCommand.Parameters["@cpr"].Value   = dr[16];
			myOleDbCommand.Parameters["@dqr"].Value   = dr[17];
			myOleDbCommand.Parameters["@sxh"].Value   = (i+1).ToString();
			#endregion
			// Unlike the parameter sizes, this check sets the limit for column 15 at 30 bytes.
			if(!ShCheckLength(dr)){return false;}
			#region 执行插入操作
			try
			{
				myOleDbConnection.Open();
				myOleDbCommand.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				myOleDbConnection.Close();
			}
			#endregion
		}
		#endregion
		#region 票据号码是否存在
		//gb_Eptgl_Drpj_K_bSave_Click
		public static bool ExistPH(String BILL_ID)
		{
            // Any row with the same BILL_ID means the number exists. Quotes are doubled by
            // SqlText.
            string strSql = "select BILL_ID from EBillInfo where BILL_ID = '" + SqlText(BILL_ID) + "' order by BILL_ID desc ";
			OleDbDataReader myOleDbDataReader = AccessDbHelper.ExecuteReader(strSql);
			try
			{
				while(myOleDbDataReader.Read())
				{
					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				// Unlike ExistWJBT, a query error is shown to the user. It still returns false, so
				// the row goes on as if the number were new.
				MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				myOleDbDataReader.Close();
			}
		}
		#endregion
		#region SQL文本转义
		/// <summary>
		/// Doubles each single quote so a value stays inside a quoted SQL literal, for example a'b
		/// becomes a''b. A null input is returned as null.
		/// </summary>
		private static String SqlText(String str)
		{
			if(str==null){return str;}
			return str.Replace("'","''");
		}
		#endregion
		#region 点击控制
		//gb_Eptgl_Drpj_K_ClickModel
		private void ClickModel(bool bl)//true	false
		{
			// true locks input for the import and tints the title box; false restores it.
			wjbt.ReadOnly=bl;
			hf.Enabled=!bl;
			save.Enabled=!bl;
			if(!bl)
			{
				wjbt.BackColor=Color.White;
			}
			else
			{
				wjbt.BackColor=SystemColors.Info;
			}
		}
		#endregion
		#region 当插入值时，验证字符长度
		//gb_Eptgl_bq_DrMx_High
		private bool High(String str,int lengthValue)
		{		
			// Lengths are measured in bytes of Encoding.Default, not in characters, so a character
			// that takes several bytes in the default code page uses up more of the limit. A
			// result of true means too long: 12 single-byte characters pass a limit of 12, and 13
			// fail.
			int byteCount = System.Text.Encoding.Default.GetByteCount (str);
			if(byteCount > lengthValue) 
			{
				return true;
			}
			return false;
		}
		#endregion

		#region 当插入值时，验证银行承兑数据长度
		//gb_Eptgl_bq_DrMx_CheckLength
		private bool YhCheckLength(DataRow dr)
		{
			// The checks stop at the first failing field, each with its own message, and the
			// caller then aborts the import.
			if(High(dr[0].ToString(),30))	//类型：Char	结算账号
			{
				MessageBox.Show("结算账号不能超过30个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}

			if(High(dr[1].ToString(),12))	//类型：Char 12
			{
				MessageBox.Show("票号不能超过12个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
	
			// The amount is converted again in the same format as the parameter. The caller's
			// conversion already succeeded, so this cannot throw for the same row.
			String je=Convert.ToDecimal(dr[2]).ToString(".00");
			if(High(je,20))	//类型：Char
			{
				MessageBox.Show("金额不能超过20个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}

			if(High(dr[3].ToString(),60))	//类型：Char	出票人全称
			{
				MessageBox.Show("出票人全称不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}

			if(High(dr[4].ToString(),60))	//收款人全称
			{
				MessageBox.Show("收款人全称不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
	
			if(High(dr[5].ToString(),60))	//类型：Char	承兑行全称
			{
				MessageBox.Show("承兑行全称不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}

			if(High(dr[6].ToString(),30))	//承兑行行号
			{
				MessageBox.Show("承兑行行号不能超过30个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			// The dates are only checked for being empty. A DBNull cell also fails, since
			// DBNull.ToString returns an empty string.
			if(dr[7].ToString().Length==0)
			{
				MessageBox.Show("出票日不能为空","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			if(dr[8].ToString().Length==0)
			{
				MessageBox.Show("到期日不能为空","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
		#endregion

		#region 当插入值时，验证商业汇票数据长度
		//gb_Eptgl_bq_DrMx_CheckLength
		private bool ShCheckLength(DataRow dr)
		{		
			// The first five checks match YhCheckLength. Columns 5 to 15 then follow the
			// commercial layout, and columns 16 and 17 are the dates that must not be empty.
			if(High(dr[0].ToString(),30))	//类型：Char	结算账号
			{
				MessageBox.Show("结算账号不能超过30个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}

			if(High(dr[1].ToString(),12))	//类型：Char 12
			{
				MessageBox.Show("票号不能超过12个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
	
			String je=Convert.ToDecimal(dr[2]).ToString(".00");
			if(High(je,20))	//类型：Char
			{
				MessageBox.Show("金额不能超过20个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}

			if(High(dr[3].ToString(),60))	//类型：Char	出票人全称
			{
				MessageBox.Show("出票人全称不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}

			if(High(dr[4].ToString(),60))	//收款人全称
			{
				MessageBox.Show("收款人全称不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
	
			if(High(dr[5].ToString(),60))	//类型：Char	承兑人全称
			{
				MessageBox.Show("承兑人全称不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}

			if(High(dr[6].ToString(),30))	//承兑人账号
			{
				MessageBox.Show("承兑人账号不能超过30个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			
			if(High(dr[7].ToString(),60))	//开户行全称
			{
				MessageBox.Show("开户行全称不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			
			if(High(dr[8].ToString(),30))	//开户行账号
			{
				MessageBox.Show("开户行账号不能超过30个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			
			if(High(dr[9].ToString(),60))	//保证人全称
			{
				MessageBox.Show("保证人全称不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			
			if(High(dr[10].ToString(),30))	//保证人账号
			{
				MessageBox.Show("保证人账号不能超过30个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			
			if(High(dr[11].ToString(),60))	//保证人开户行名
			{
				MessageBox.Show("保证人开户行名不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			
			if(High(dr[12].ToString(),30))	//保证人开户账号
			{
				MessageBox.Show("保证人开户账号不能超过30个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			
			if(High(dr[13].ToString(),60))	//保贴行行名
			{
				MessageBox.Show("保贴行行名不能超过60个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
	
			if(High(dr[14].ToString(),30))	//保贴行行号
			{
				MessageBox.Show("保贴行行号不能超过30个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}

			if(High(dr[15].ToString(),30))	//被保证人全称
			{
				MessageBox.Show("被保证人全称不能超过30个字符","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			if(dr[16].ToString().Length==0)
			{
				MessageBox.Show("出票日不能为空","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;	
			}
			if(dr[17].ToString().Length==0)
			{
				MessageBox.Show("到期日不能为空","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
		#endregion
	}
}
