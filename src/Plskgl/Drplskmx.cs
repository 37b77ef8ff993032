/*
 * Shows imported payment-collection rows in a read-only grid and, on save, writes them into
 * Payment3 under a title the user types. The constructor stores the row table and the opening
 * Plskgl form; Load binds and styles the grid and shows the row count and the amount total.
 * button1_Click rejects an empty or already used title, then calls DbHelper once per row. DbHelper
 * checks the amount and the field byte lengths before inserting. When a row fails, every row
 * carrying the title is deleted again, and the opener is refreshed before the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Text;
namespace netbank.Plskgl
{
	public class Drplskmx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.DataGrid dataGrid1;
		/// <summary>
		/// Imported rows. tableStyle needs its TableName and at least seven columns; DbHelper and
		/// Get_Sum_Je read its columns by name.
		/// </summary>
		private DataTable dt;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label labZt;
		private System.Windows.Forms.Label labtj;
		/// <summary>
		/// Form that is refreshed after saving; its dataGrid1 and ds are used directly.
		/// </summary>
		private Plskgl opener;
		private System.ComponentModel.Container components = null;

		public Drplskmx(DataTable dt,Plskgl opener)
		{
			// 
			// Windows 窗体设计器支持所必需的
			//
			this.dt = dt;
			// Both fields are set before InitializeComponent, so they already hold values when the
			// Load handler reads dt.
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.labZt = new System.Windows.Forms.Label();
			this.labtj = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "指令标题：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(72, 16);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(360, 21);
			this.textBox1.TabIndex = 2;
			this.textBox1.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(208, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "收款账号：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label2.Visible = false;
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(280, 16);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(160, 20);
			this.comboBox1.TabIndex = 4;
			this.comboBox1.Visible = false;
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Location = new System.Drawing.Point(448, 16);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(56, 24);
			this.button1.TabIndex = 5;
			this.button1.Text = "保存";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button2.Location = new System.Drawing.Point(512, 16);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(56, 24);
			this.button2.TabIndex = 6;
			this.button2.Text = "放弃";
			// 
			// dataGrid1
			// 
			this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
			this.dataGrid1.CaptionBackColor = System.Drawing.SystemColors.Desktop;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(16, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(576, 311);
			this.dataGrid1.TabIndex = 7;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Location = new System.Drawing.Point(16, 360);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(576, 48);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(16, 344);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(576, 16);
			this.progressBar1.TabIndex = 19;
			// 
			// labZt
			// 
			this.labZt.Location = new System.Drawing.Point(16, 328);
			this.labZt.Name = "labZt";
			this.labZt.Size = new System.Drawing.Size(152, 23);
			this.labZt.TabIndex = 20;
			this.labZt.Text = "状态：";
			// 
			// labtj
			// 
			this.labtj.Location = new System.Drawing.Point(232, 328);
			this.labtj.Name = "labtj";
			this.labtj.Size = new System.Drawing.Size(360, 16);
			this.labtj.TabIndex = 21;
			this.labtj.Text = "统计：";
			// 
			// Drplskmx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(610, 415);
			this.Controls.Add(this.labtj);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.labZt);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Drplskmx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "导入批量收款指令";
			this.Load += new System.EventHandler(this.Drplskmx_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Drplskmx_Load(object sender, System.EventArgs e)
		{
			dataGrid1.DataSource = dt;
			tableStyle();
			// The totals line is filled only when there is more than one row, so a single row
			// keeps the default label. A FormatException from Get_Sum_Je is not caught here.
			if(dt.Rows.Count > 1)
			{
				labtj.Text = "导入总笔数："+dt.Rows.Count +"   导入总金额：" + Get_Sum_Je(dt);

			}
		}
		private void BindComboBox()
		{
			string strSql="select 付款账号 from Drawee ";
			// Reads the first column of each Drawee row as a string into the combo box, then
			// closes the reader.
			OleDbDataReader dr = AccessDbHelper.ExecuteReader(strSql);
			comboBox1.Items.Clear();
			while(dr.Read())
			{
				comboBox1.Items.Add(dr.GetString(0));
			}
			dr.Close();
		}
		private void tableStyle()
		{
			// This local named dt hides the field, so the data table is reached as this.dt.
			DataGridTableStyle dt = new DataGridTableStyle();
			// The grid applies a table style only when MappingName equals the bound table's name.
			// Adding the style then creates one column style per column, and the loop indexes
			// those styles.
			dt.MappingName = this.dt.TableName;
			dt.AllowSorting = false;
			dataGrid1.TableStyles.Add(dt);
			for(int i = 0;i<this.dt.Columns.Count ;i++)
			{
				DataGridTextBoxColumn sty = (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i];
				// Shows DBNull cells as blank text instead of the grid's default null text.
				sty.NullText = "";
			}
			// The seventh column gets the currency format "c", which affects only numeric values.
			DataGridTextBoxColumn sty2 =(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[6];
			sty2.Format = "c";
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			if(textBox1.Text.Trim().Length == 0)
			{
				MessageBox.Show("标题不能为空！","提示");
				textBox1.Focus();
				return;
			}
			// A unique title lets the rollback delete below remove only the rows of this run.
			if(isExist())
			{
				MessageBox.Show("该标题已经存在，请换个标题！","提示");
				textBox1.Focus();
				return;
			}

			labZt.Text = "状态：正在导入...";
			button1.Enabled = false;
            progressBar1.Minimum = 0;
            // Value is set to i+1 after each row, so with 5 rows the bar steps through 1 to 5 and
            // is full after the last row.
            progressBar1.Maximum = dt.Rows.Count;
			bool isSuccess = true;//记录导入数据是否成功

			// Rows are inserted one by one, each on its own connection. The loop stops at the first
			// row that returns false, and the rows before it are deleted again.
			for(int i = 0;i<dt.Rows.Count;i++)
			{
				isSuccess=DbHelper(i);
                progressBar1.Value = i + 1;

				if(!isSuccess)
				{
					MessageBox.Show("在导入第"+(i+1)+"条时出现异常，导入终止！","提示");
					//撤销本次导入，该标题可重新导入
					AccessDbHelper.ExecuteNonQuery("delete from Payment3 where 指令标题=?",new OleDbParameter("@zlbt",textBox1.Text.Trim()));
					break;
				}
			}
			// Set even after a failed row, since the loop only breaks.
			labZt.Text = "状态：完成";
			if(isSuccess)
			{
				MessageBox.Show("导入成功!","成功");
			}
			button1.Enabled = true;
			opener.SelectData();
			opener.ShowTotal();
            // Selects the last row of the opener's refreshed data.
            opener.dataGrid1.CurrentRowIndex = opener.ds.Tables[0].Rows.Count - 1;
            Close();
		}
		private bool isExist()
		{
			string strSql="select 指令标题 from Payment3 where 指令标题=?";
			using(OleDbConnection conn = new OleDbConnection(AccessDbHelper.strConn))
			{
				OleDbCommand dbcom = new OleDbCommand(strSql,conn);
				dbcom.Parameters.AddWithValue("@zlbt",textBox1.Text.Trim());
				conn.Open();
				OleDbDataReader dr = dbcom.ExecuteReader();
				// True when any Payment3 row already has the trimmed title.
				if(dr.Read())
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		private int getStrLength(string str)
		{
			// Counts bytes in the system ANSI code page, so on a double-byte code page 25 Chinese
			// characters count as 50 bytes.
			return Encoding.Default.GetByteCount(str);
		}
		private bool checkLength(DataRow dr)
		{
			// Stops at the first field over its limit and shows its message. The limit is 50 bytes
			// except for the amount (15) and purpose (30).
			if(getStrLength(dr["合同编号"].ToString()) >50)
			{
				MessageBox.Show("合同编号应不超过50个字节","提示");
				return false;
			}
			if(getStrLength(dr["付款账号"].ToString())>50)
			{
				MessageBox.Show("付款账号50个字节","提示");
				return false;
			}
			if(getStrLength(dr["付款单位"].ToString())>50)
			{
				MessageBox.Show("付款单位应不超过50个字节","提示");
				return false;
			}
			if(getStrLength(dr["付款银行"].ToString())>50)
			{
				MessageBox.Show("付款银行应不超过50个字节","提示");
				return false;
			}
			Convert.ToDecimal(dr["金额"]).ToString(".00");
			// Length is measured on the raw cell text, not on the two-decimal form that is stored.
			if(getStrLength(dr["金额"].ToString())>15)
			{
				MessageBox.Show("金额应不超过15个字节","提示");
				return false;
			}
			if(getStrLength(dr["用途"].ToString())>30)
			{
				MessageBox.Show("用途应不超过30个字节","提示");
				return false;
			}
			if(getStrLength(dr["备注"].ToString())>50)
			{
				MessageBox.Show("备注应不超过50个字节","提示");
				return false;
			}
			return true;
		}
		/// <summary>
		/// 结果集中第i条，写入数据库是否成功的标志。
		/// </summary>
		private bool DbHelper(int i)
		{
			string strConn = AccessDbHelper.strConn;
			string sql = "insert into Payment3(指令标题,合同编号,付款账号,付款单位,单位地址,托收邮路,兴业账号,付款银行,付款银行行号,金额,用途,业务代码,业务代码1,备注,电子信箱,顺序号)" +
				"values(@zlbt,@htbh,@fkzh,@fkdw,@dwdz,@tsyl,@xyzh,@fkyh,@fkyhhh,@je,@yt,@ywdm,@ywdm1,@bz,@dzxx,@sxh)";
			OleDbConnection conn = new OleDbConnection(strConn);
			OleDbCommand dbcom = new OleDbCommand(sql,conn);
			// OleDb binds parameters by position, so the order of these Add calls must match the
			// column list in the SQL.
			dbcom.Parameters.AddWithValue("@zlbt",textBox1.Text.Trim());
			dbcom.Parameters.Add(new OleDbParameter("@htbh",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@fkzh",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@fkdw",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@dwdz",OleDbType.Char,100));
			dbcom.Parameters.Add(new OleDbParameter("@tsyl",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@fkyh",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@fkyhhh",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@je",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@yt",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@ywdm",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@ywdm1",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));
			dbcom.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
			dbcom.Parameters.Add(new OleDbParameter("@sxh",OleDbType.Char,50));
			DataRow dr = dt.Rows[i];
			dbcom.Parameters["@htbh"].Value = dr["合同编号"];
			dbcom.Parameters["@fkzh"].Value = dr["付款账号"];
			dbcom.Parameters["@fkdw"].Value = dr["付款单位"];
			dbcom.Parameters["@dwdz"].Value = System.DBNull.Value;
			dbcom.Parameters["@tsyl"].Value = dr["托收邮路"];
			// xyzh is "0" when the bank name contains the substring, otherwise null.
			if(dr["付款银行"].ToString().IndexOf("兴业",0)>=0)
			{
				dbcom.Parameters["@xyzh"].Value = "0";
			}
			else
			{
				dbcom.Parameters["@xyzh"].Value = System.DBNull.Value;
			}
			dbcom.Parameters["@fkyh"].Value = dr["付款银行"];
			dbcom.Parameters["@fkyhhh"].Value= dr["银行行号"];
			try
			{
				decimal je= Convert.ToDecimal(dr["金额"]);
				string strJe = je.ToString();
				int index = strJe.LastIndexOf(".");
				// Allows at most two decimal places. "12.345" has its point at index 2 and 5 < 6,
				// so it is rejected. "12.3" gives 5 < 4, false, and is stored as "12.30". "12" has
				// no point (-1) and is stored as "12.00".
				if(index+3 < strJe.Length &&index != -1)
				{
					MessageBox.Show("金额格式不对！","错误");
					return false;
				}
				else
				{
					dbcom.Parameters["@je"].Value = je.ToString(".00");
				}
			}
			catch
			{
				MessageBox.Show("金额格式不对！","错误");
				return false;
			}
			dbcom.Parameters["@yt"].Value = dr["用途"];
			dbcom.Parameters["@ywdm"].Value = dr["业务代码"];
			dbcom.Parameters["@ywdm1"].Value = dr["业务代码1"];
			dbcom.Parameters["@bz"].Value = dr["备注"];
			dbcom.Parameters["@dzxx"].Value = System.DBNull.Value;
			dbcom.Parameters["@sxh"].Value =dr["编号"].ToString();

			// Runs before the connection opens, so an over-long row returns false and nothing is
			// inserted.
			if(!checkLength(dr))
			{
				return false;
			}
			try
			{
				conn.Open();
				dbcom.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException e)
			{
				MessageBox.Show(e.Message);
				return false;

			}
			finally
			{
				// Closes the connection on both the success and the exception path.
				conn.Close();
			}
		}
		private void Add_fkzh()
		{
			string strSql="select 付款账号 from Drawee where 付款账号=?";
			using(OleDbConnection conn = new OleDbConnection(AccessDbHelper.strConn))
			{
				OleDbCommand dbcom = new OleDbCommand(strSql,conn);
				dbcom.Parameters.AddWithValue("@fkzh",comboBox1.Text.Trim());
				conn.Open();
				OleDbDataReader dr = dbcom.ExecuteReader();
				if(dr.Read())
				{
					return;
				}
				else
				{
					// The reader must be closed before the same open connection can run the insert
					// below.
					dr.Close();
					DialogResult dr1= MessageBox.Show("你输入了一个新的“付款账号”，是否增加到付款账号表中？","提示",MessageBoxButtons.YesNo,MessageBoxIcon.Information);
					if(dr1 == DialogResult.Yes)
					{
						string strSql2="insert into Drawee(付款账号) values(?)";
						OleDbCommand dbcom2 = new OleDbCommand(strSql2,conn);
						dbcom2.Parameters.AddWithValue("@fkzh",comboBox1.Text.Trim());
						dbcom2.ExecuteNonQuery();
					}
				}
			}
		}
		private decimal Get_Sum_Je(DataTable dt)
		{
			decimal totalMoney = 0;
			try
			{
				for(int i = 0;i<dt.Rows.Count;i++)
				{
					// Skips empty amounts. For example "100", "" and "20.5" sum to 120.5, while
					// any other unparsable text ends the sum with a FormatException.
					if(dt.Rows[i]["金额"].ToString() != string.Empty)
					{
						totalMoney +=  decimal.Parse(dt.Rows[i]["金额"].ToString());
					}
				}
			}
			catch(FormatException)
			{
				throw new FormatException("要导入的金额数据有错误！");
			}
			return totalMoney;
		}

	}
}
