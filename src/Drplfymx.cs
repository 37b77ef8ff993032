/*
 * Imports a table of payment rows as one batch under a title and payer account typed or picked on
 * the form. Saving first writes the batch header to Payments2, offers to add an unknown payer
 * account to Drawee, then inserts each grid row into Payment2 in order while the progress bar
 * advances. The first row that fails validation or insert stops the loop and deletes that title's
 * rows from both Payment2 and Payments2. Either way the opener form is refreshed and this form
 * closes.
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

	public class Drplfymx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Data.DataTable dt;
		private ProgressBar progressBar1;
		private Label labZt;
		private Plfygl opener;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The table must be stored before the form loads, because the Load handler binds it to the
		/// grid and sizes the progress bar from it; the opener is refreshed after an import.
		/// </summary>
		public Drplfymx(System.Data.DataTable dt,Plfygl opener)
		{
			this.dt=dt;
			this.opener=opener;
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


		private void InitializeComponent() {
         this.label1 = new System.Windows.Forms.Label();
         this.comboBox1 = new System.Windows.Forms.ComboBox();
         this.button1 = new System.Windows.Forms.Button();
         this.textBox1 = new System.Windows.Forms.TextBox();
         this.label2 = new System.Windows.Forms.Label();
         this.button2 = new System.Windows.Forms.Button();
         this.dataGrid1 = new System.Windows.Forms.DataGrid();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.progressBar1 = new System.Windows.Forms.ProgressBar();
         this.labZt = new System.Windows.Forms.Label();
         ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
         this.groupBox1.SuspendLayout();
         this.SuspendLayout();
         // 
         // label1
         // 
         this.label1.Location = new System.Drawing.Point(8,16);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(72,23);
         this.label1.TabIndex = 1;
         this.label1.Text = "指令标题：";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // comboBox1
         // 
         this.comboBox1.Location = new System.Drawing.Point(272,16);
         this.comboBox1.Name = "comboBox1";
         this.comboBox1.Size = new System.Drawing.Size(160,20);
         this.comboBox1.TabIndex = 4;
         // 
         // button1
         // 
         this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.button1.Location = new System.Drawing.Point(448,16);
         this.button1.Name = "button1";
         this.button1.Size = new System.Drawing.Size(56,24);
         this.button1.TabIndex = 5;
         this.button1.Text = "保存";
         this.button1.Click += new System.EventHandler(this.button1_Click);
         // 
         // textBox1
         // 
         this.textBox1.Location = new System.Drawing.Point(80,16);
         this.textBox1.Name = "textBox1";
         this.textBox1.Size = new System.Drawing.Size(120,21);
         this.textBox1.TabIndex = 2;
         this.textBox1.Text = "";
         // 
         // label2
         // 
         this.label2.Location = new System.Drawing.Point(200,16);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(72,23);
         this.label2.TabIndex = 3;
         this.label2.Text = "付款账号：";
         this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // button2
         // 
         this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
         this.button2.Location = new System.Drawing.Point(520,16);
         this.button2.Name = "button2";
         this.button2.Size = new System.Drawing.Size(56,24);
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
         this.dataGrid1.Location = new System.Drawing.Point(16,8);
         this.dataGrid1.Name = "dataGrid1";
         this.dataGrid1.ReadOnly = true;
         this.dataGrid1.Size = new System.Drawing.Size(584,311);
         this.dataGrid1.TabIndex = 8;
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.textBox1);
         this.groupBox1.Controls.Add(this.button2);
         this.groupBox1.Controls.Add(this.comboBox1);
         this.groupBox1.Controls.Add(this.label2);
         this.groupBox1.Controls.Add(this.label1);
         this.groupBox1.Controls.Add(this.button1);
         this.groupBox1.Location = new System.Drawing.Point(16,360);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(584,48);
         this.groupBox1.TabIndex = 10;
         this.groupBox1.TabStop = false;
         // 
         // progressBar1
         // 
         this.progressBar1.Location = new System.Drawing.Point(16,344);
         this.progressBar1.Name = "progressBar1";
         this.progressBar1.Size = new System.Drawing.Size(584,16);
         this.progressBar1.TabIndex = 21;
         // 
         // labZt
         // 
         this.labZt.Location = new System.Drawing.Point(16,328);
         this.labZt.Name = "labZt";
         this.labZt.Size = new System.Drawing.Size(152,23);
         this.labZt.TabIndex = 22;
         this.labZt.Text = "状态：";
         // 
         // Drplfymx
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(6,14);
         this.ClientSize = new System.Drawing.Size(618,415);
         this.Controls.Add(this.progressBar1);
         this.Controls.Add(this.labZt);
         this.Controls.Add(this.dataGrid1);
         this.Controls.Add(this.groupBox1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "Drplfymx";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
         this.Text = "导入批量费用指令";
         this.Load += new System.EventHandler(this.Drplfymx_Load);
         ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
         this.groupBox1.ResumeLayout(false);
         this.ResumeLayout(false);
      }

		private void Drplfymx_Load(object sender, System.EventArgs e)
		{
			dataGrid1.DataSource=this.dt;
			// This must run after DataSource is set, or tableStyle finds no generated column
			// styles.
			tableStyle();
			BindComboBox();
		}
		/// <summary>
		/// 绑定
		/// </summary>
		private void BindComboBox()
		{
			// Fills the payer account list from Drawee, so the user can pick an existing account
			// or type a new one.
			string strSql="select 付款账号 from Drawee ";
			OleDbDataReader odr=AccessDbHelper.ExecuteReader(strSql);
			comboBox1.Items.Clear();
			while(odr.Read())
			{
				comboBox1.Items.Add(odr.GetString(0));
			}
			odr.Close();
		}

		/// <summary>
		/// Column styles are read back by position, so the table needs at least seven columns, and
		/// this style must be the first one added to the grid.
		/// </summary>
		private void tableStyle()
		{
			DataGridTableStyle dgtsl=new DataGridTableStyle();
			dgtsl.MappingName=dt.TableName;
			dgtsl.AllowSorting =false;
			dataGrid1.TableStyles.Add(dgtsl);
			int i;
			DataGridTextBoxColumn tc;
			for(i=0;i<dt.Columns.Count;i++)
			{
				tc=(DataGridTextBoxColumn)(dataGrid1.TableStyles[0].GridColumnStyles[i]);
				tc.NullText="";
			}
			// The seventh column holds the amount and is shown in the currency format of the
			// current culture.
			DataGridTextBoxColumn tcsl=(DataGridTextBoxColumn)(dataGrid1.TableStyles[0].GridColumnStyles[6]);
			tcsl.Format = "c";
		}

		private string sqlText(string str)
		{
			return str.Replace("'","''");
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Checks run in this order so nothing is written unless the title is non-empty, not
			// yet used in Payments2, and a payer account is given.
			if(textBox1.Text.Trim().Length==0)
			{
				MessageBox.Show("标题不能为空！","提示");
				this.textBox1.Focus();
				return;
			}
			if(isExist())
			{
				MessageBox.Show("该标题已经存在，请换个标题！","提示");
				this.textBox1.Focus();
				return;
			}
			if(this.comboBox1.Text.Trim()=="")
			{
				MessageBox.Show("请选择付款账号","提示");
				this.comboBox1.Focus();
				return;
			}

			string strSql;
			int i;


			strSql="insert into Payments2(指令标题,付款账号) values('"
				+ sqlText(this.textBox1.Text.Trim())+"','"
				+ sqlText(this.comboBox1.Text.Trim())+"')";
			i=AccessDbHelper.ExecuteNonQuery(strSql);
			// A result of -1 ends the save before any row is imported.
			if(i==-1)
			{
				return;
			}
			// Runs after the header insert, so a newly typed payer account is only offered once
			// the batch header is saved.
			Add_fkzh();

			//导入
			this.labZt.Text="状态：正在导入...";
			this.button1.Enabled=false;
			this.progressBar1.Minimum =0;
			// Maximum equals the row count, and Value is set to i+1 after each row, so the bar is
			// full only when every row has been tried.
			this.progressBar1.Maximum=dt.Rows.Count;
			bool ok=true;
			for(i=0;i<dt.Rows.Count;i++)
			{
				ok=DbHelper(i);
				this.progressBar1.Value =i+1;
				if(!ok)
				{
					MessageBox.Show("在导入第"+(i+1).ToString()+"条时出现异常，导入终止！","提示");
					// Stops at the first bad row and takes back the batch, so the title can be
					// imported again.
					AccessDbHelper.ExecuteNonQuery("delete from Payment2 where 指令标题=?",new OleDbParameter("@zlbt",this.textBox1.Text.Trim()));
					AccessDbHelper.ExecuteNonQuery("delete from Payments2 where 指令标题=?",new OleDbParameter("@zlbt",this.textBox1.Text.Trim()));
					break;
				}
			}
			this.labZt.Text ="状态：完成";
			this.button1.Enabled=true;

			if(ok)
			{
				MessageBox.Show("导入成功!","成功");
			}
			// After both success and abort, the opener reloads its data and totals and selects its
			// last row.
			opener.SelectData();
			opener.ShowTotal();
			opener.dataGrid1.CurrentRowIndex=opener.ds.Tables[0].Rows.Count-1;
			this.Close();
		}

		private bool isExist()
		{
			string strSql;
			strSql="select 指令标题 from Payments2 where 指令标题='"+sqlText(this.textBox1.Text.Trim())+"'";
			OleDbDataReader odr=AccessDbHelper.ExecuteReader(strSql);
			try
			{
				if(odr.Read())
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

		/// <summary>
		/// Counts bytes in the system default encoding, not characters, so a character outside
		/// ASCII can take more than one byte of the limit under a multi-byte code page.
		/// </summary>
		private int getStrLength(string str)
		{
			return Encoding.Default.GetByteCount(str); 
		}

		/// <summary>
		/// Indexes follow the imported column order: 1 payee account, 2 payee, 3 payee bank, 4
		/// remit place, 6 amount, 7 purpose, 8 remark, 10 email. Columns 0, 5 and 9 are not checked
		/// here.
		/// </summary>
		private bool checkLength(DataRow dr)
		{
			if(getStrLength(dr[1].ToString())>30)
			{
				MessageBox.Show("收款账号应不超过30个字节","提示");
				return false;
			}
			if(getStrLength(dr[2].ToString())>50)
			{
				MessageBox.Show("收款人应不超过50个字节","提示");
				return false;
			}
			if(getStrLength(dr[3].ToString())>50)
			{
				MessageBox.Show("收款银行应不超过50个字节","提示");
				return false;
			}
			if(getStrLength(dr[4].ToString())>30)
			{
				MessageBox.Show("汇入地点应不超过30个字节","提示");
				return false;
			}
			System.Convert.ToDecimal(dr[6]).ToString(".00");
			// The length limit is applied to the amount as it appears in the row, not to the
			// formatted value sent to the database.
			if(getStrLength(dr[6].ToString())>15)
			{
				MessageBox.Show("金额应不超过15个字节","提示");
				return false;
			}
			if(getStrLength(dr[7].ToString())>30)
			{
				MessageBox.Show("用途应不超过30个字节","提示");
				return false;
			}
			if(getStrLength(dr[8].ToString())>50)
			{
				MessageBox.Show("备注应不超过50个字节","提示");
				return false;
			}
			if(getStrLength(dr[10].ToString())>50)
			{
				MessageBox.Show("电子信箱应不超过50个字节","提示");
				return false;
			}
			return true;
		}

		//导入一条
		private bool DbHelper(int i) 
		{
			string connectionString= AccessDbHelper.strConn;
			string sql="insert into Payment2(指令标题,兴业账号,收款账号,收款单位,收款银行,汇入地点,同城交易,金额,用途,备注,大额实时,电子信箱,顺序号)"
				+"values(@zlbt,@xyzh,@skzh,@skdw,@skyh,@hrdd,@tcjy,@je,@yt,@bz,@dess,@dzxx,@sxh)";
			OleDbConnection objConn=new OleDbConnection(connectionString);
			OleDbCommand objCommand=new OleDbCommand(sql,objConn);
			// OleDb binds parameters by position, so the order of these Add calls must match the
			// order of placeholders in the insert statement, whatever their names.
			objCommand.Parameters.Add(new OleDbParameter("@zlbt",OleDbType.VarWChar,255));
			objCommand.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@tcjy",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@je",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@yt",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));
			objCommand.Parameters.Add(new OleDbParameter("@dess",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
			objCommand.Parameters.Add(new OleDbParameter("@sxh",OleDbType.Char,50));
			objCommand.Parameters["@zlbt"].Value=this.textBox1.Text.Trim();
			DataRow drr=dt.Rows[i];
			objCommand.Parameters["@xyzh"].Value=drr[0];
			objCommand.Parameters["@skzh"].Value=drr[1];
			objCommand.Parameters["@skdw"].Value=drr[2];
			objCommand.Parameters["@skyh"].Value=drr[3];
			objCommand.Parameters["@hrdd"].Value=drr[4];
			objCommand.Parameters["@tcjy"].Value=drr[5];
			try
			{
				decimal je=System.Convert.ToDecimal(drr[6]);
				string str=je.ToString();
				int lda=str.LastIndexOf(".");
				// Accepts at most two decimal places: "100" has no point (lda = -1) and becomes
				// "100.00"; "12.5" gives lda = 2, 2+3 >= 4, and becomes "12.50"; "12.345" gives
				// 2+3 < 6 and is rejected.
				if(lda+3>=str.Length || lda==-1)
				{
					objCommand.Parameters["@je"].Value=je.ToString(".00");
				}
				else
				{
					MessageBox.Show("金额格式不\t对！","错误");
					return false;
				}
			}
			catch
			{
				MessageBox.Show("金额格式不对！","错误");
				return false;
			}

			objCommand.Parameters["@yt"].Value=drr[7];
			objCommand.Parameters["@bz"].Value=drr[8];
			objCommand.Parameters["@dess"].Value=drr[9];
			objCommand.Parameters["@dzxx"].Value=drr[10];
			// The sequence number is the row's 1-based position in the imported table.
			objCommand.Parameters["@sxh"].Value=(i+1).ToString();
			// Runs after the amount check, so a row with a bad amount is reported for that reason
			// first.
			if(!checkLength(drr))
			{
				return false;
			}
			try
			{
				objConn.Open();
				objCommand.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException ole)
			{
				MessageBox.Show(ole.Message);
				return false;
			}
			finally
			{
				objConn.Close();
			}
		}

		/// <summary>
		/// 如果付款账号是个新增的，则提示是否增加到表中
		/// </summary>
		private void Add_fkzh()
		{
			string strSql;
			strSql="select 付款账号 from Drawee where 付款账号='"+sqlText(this.comboBox1.Text.Trim())+"'";
			OleDbDataReader odr=AccessDbHelper.ExecuteReader(strSql);
			// The reader is closed before any dialog or insert, so it is not left open while the
			// user answers.
			bool exists=odr.Read();
			odr.Close();
			if(exists)
			{
				return ;//存在，返回
			}

			// Only asked when the account is not yet in Drawee; answering No still keeps the
			// imported batch.
			DialogResult dr=MessageBox.Show("你输入了一个新的“付款账号”，是否增加到付款账号表中？","提示",
				MessageBoxButtons.YesNo,MessageBoxIcon.Information);

			if(dr==DialogResult.Yes)
			{
				string strSql1;
				strSql1="insert into Drawee(付款账号) values('"+
					sqlText(this.comboBox1.Text.Trim())+"')";
				AccessDbHelper.ExecuteNonQuery(strSql1);
				return ;
			}
			else
			{
				return;
			}

		}
	}
}
