/*
 * Imports a DataTable of batch payment rows into the Access database under a new instruction
 * title. On load the table is bound to a read-only grid and the payer-account combo is filled from
 * Drawee. Saving checks the title and payer account, inserts one Payments header row, may add the
 * account to Drawee, then inserts each row into Payment through DbHelper while advancing the
 * progress bar. The first failed row stops the import and deletes everything stored under that
 * title. The opener's list is then refreshed and the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.Text;

namespace netbank
{
	public class Drplzfmx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.DataGrid dataGrid1;
		/// <summary>
		/// Source rows. DbHelper and checkLength read cells by position 0 to 10, and position 6
		/// holds the amount.
		/// </summary>
		private System.Data.DataTable dt;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label labZt;
        /// <summary>
        /// Owning list form. After an import its SelectData and ShowTotal are called and its grid
        /// row is moved.
        /// </summary>
        private Plzfgl opener;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Drplzfmx(DataTable dt,Plzfgl opener)
		{
			// Stored before InitializeComponent so that the Load handler can bind dt to the grid.
			this.dt=dt;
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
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
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "指令标题：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(72, 16);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(128, 21);
			this.textBox1.TabIndex = 2;
			this.textBox1.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(208, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "付款账号：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(280, 16);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(160, 20);
			this.comboBox1.TabIndex = 4;
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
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
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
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
			// Drplzfmx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(610, 415);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.labZt);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Drplzfmx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "导入批量支付指令";
			this.Load += new System.EventHandler(this.Drplzfmx_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Drplzfmx_Load(object sender, System.EventArgs e)
		{
			 this.dataGrid1.DataSource =this.dt; 
			 tableStyle();
			 BindComboBox();
		}
		/// <summary>
		/// Clears the items first, so calling this again does not duplicate accounts.
		/// </summary>
		private void BindComboBox()
		{
			string sql="select 付款账号 from Drawee ";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(sql);
			comboBox1.Items.Clear();
			while(dr.Read())
			{
				comboBox1.Items.Add(dr.GetString(0));
			}
			dr.Close();
		}

		/// <summary>
		/// Adding a style whose MappingName matches dt.TableName lets the grid fill
		/// GridColumnStyles with one text column per table column. The loop and the column-6 lookup
		/// rely on that, so the table needs at least 7 columns.
		/// </summary>
		private void tableStyle()
		{
			DataGridTableStyle ts=new DataGridTableStyle();
			ts.MappingName=this.dt.TableName;
			ts.AllowSorting=false;
			this.dataGrid1.TableStyles.Add(ts);

			int i;
			DataGridTextBoxColumn tcol;
			for(i=0;i<this.dt.Columns.Count;i++)
			{
				tcol=(DataGridTextBoxColumn)(this.dataGrid1.TableStyles[0].GridColumnStyles[i]);
				// Shows DBNull cells as blank instead of the grid's default null text.
				tcol.NullText="";
			}

			DataGridTextBoxColumn tcol2=(DataGridTextBoxColumn)(this.dataGrid1.TableStyles[0].GridColumnStyles[6]);
			tcol2.Format="c";
		}

		/// <summary>
		/// Runs the checks in order: non-empty title, title not yet in Payments, payer account
		/// chosen. Each failure refocuses the offending control and stops the save before any
		/// write.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if( this.textBox1.Text.Trim().Length==0)
			{
				MessageBox.Show("标题不能为空！","提示");
				this.textBox1.Focus();
				return ;
			}

			if(isExist())
			{
				MessageBox.Show("该标题已经存在，请换个标题！","提示");
				this.textBox1.Focus();
				return ;
			}

			if (comboBox1.Text.Trim()=="")
			{
				MessageBox.Show("请选择付款账号","提示");
				comboBox1.Focus();
				return;
			}

		    //在批量支付指令表里插入一条记录
			string sql="insert into Payments(指令标题,付款账号) values('"+ textBox1.Text.Trim().Replace("'","''")+"','"+comboBox1.Text.Trim().Replace("'","''")+"')";
			// A result of -1 is treated as a failed insert, so neither Drawee nor Payment is
			// touched.
			int rows =  AccessDbHelper.ExecuteNonQuery(sql);
			if(rows==-1)//插入失败，返回
				return;
            Add_fkzh();

			this.labZt.Text="状态：正在导入...";
			button1.Enabled=false;
			progressBar1.Minimum=0;
			// Value is set to i+1 after each row, so with 12 rows the bar reaches its maximum of
			// 12 on the last one.
			progressBar1.Maximum=dt.Rows.Count;
			bool ok=true;
			//开始导入
			for(int i=0;i<dt.Rows.Count;i++)
			{
				ok=this.DbHelper(i);
				progressBar1.Value=i+1;
				if(ok==false)
				{
					MessageBox.Show("在导入第"+(i+1).ToString()+"条时出现异常，导入终止！","提示");
					//撤销本次导入，该标题可重新导入
					AccessDbHelper.ExecuteNonQuery("delete from Payment where 指令标题=?",new OleDbParameter("@zlbt",textBox1.Text.Trim()));
					AccessDbHelper.ExecuteNonQuery("delete from Payments where 指令标题=?",new OleDbParameter("@zlbt",textBox1.Text.Trim()));
					break;
				}
			}
			// Shown even after an aborted import; only ok decides whether the success message
			// appears.
			labZt.Text="状态：完成";
			if(ok==true)
			{
				MessageBox.Show("导入成功!","成功");
			}
			button1.Enabled=true;
			opener.SelectData();
			opener.ShowTotal();
			//选择显示导入的第一行内容
			opener.dataGrid1.CurrentRowIndex=opener.ds.Tables[0].Rows.Count-1;
			this.Close();

		}

		/// <summary>
		/// Matches the trimmed title exactly, with single quotes doubled. The finally block closes
		/// the reader on both return paths.
		/// </summary>
		private bool isExist()
		{
			string sql="select 指令标题 from Payments where 指令标题='"+ textBox1.Text.Trim().Replace("'","''")+"'";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(sql);
			try
			{
				if( dr.Read())
					return true;
				return false;
			}
			finally
			{
				dr.Close();
			}
		}

		//获取字符串长度（1个中文字符占2个字节）
		private int  getStrLength(string str)
		{
			// Counts bytes in the system ANSI code page, so "ab" gives 2.
			return Encoding.Default.GetByteCount(str);
		}

		/// <summary>
		/// Tests the text columns in a fixed order and reports only the first field that is over
		/// its byte limit. Columns 5 and 9 are not checked.
		/// </summary>
		private bool checkLength(DataRow dr)
		{
			if(getStrLength(dr[1].ToString())>30)
			{
				System.Windows.Forms.MessageBox.Show("收款账号应不超过30个字节","提示");
				return false;
			}
			else if(getStrLength(dr[2].ToString())>50)
			{
				System.Windows.Forms.MessageBox.Show("收款单位应不超过50个字节","提示");
				return false;
			}
			else if(getStrLength(dr[3].ToString())>50)
			{
				System.Windows.Forms.MessageBox.Show("收款银行应不超过50个字节","提示");
				return false;
			}
			else if(getStrLength(dr[4].ToString())>30)
			{
				System.Windows.Forms.MessageBox.Show("汇入地点应不超过30个字节","提示");
				return false;
			}

			Convert.ToDecimal(dr[6]).ToString(".00");
			// Measures the cell's own text rather than the ".00" form bound in DbHelper. For
			// example, 1234.5 counts as "1234.5", 6 bytes.
			if(getStrLength(dr[6].ToString())>15)
			{
				MessageBox.Show("金额应不超过15个字节","提示");
				return false;
			}
			else if(getStrLength(dr[7].ToString())>30)
			{
				MessageBox.Show("用途应不超过30个字节","提示");
				return false;
			}
			else if(getStrLength(dr[8].ToString())>50)
			{
				System.Windows.Forms.MessageBox.Show("备注应不超过50个字节","提示");
				return false;
			}

			else if(getStrLength(dr[10].ToString())>50)
			{
				System.Windows.Forms.MessageBox.Show("电子信箱应不超过50个字节","提示");
				return false;
			}
			return true;
		}

		//导入到数据库
		private bool DbHelper(int i)
		{
			// Opens a fresh connection for each row. OleDb binds parameters by the order they are
			// added, so the Add calls must follow the VALUES list.
			string strConn = AccessDbHelper.strConn;
			string strSql= "insert into Payment(指令标题,兴业账号,收款账号,收款单位,收款银行,汇入地点,同城交易," +
				"金额,用途,备注,大额实时,电子信箱,顺序号)values(@zlbt,@xyzh,@skzh,@skdw,@skyh,@hrdd," +
				"@tcjy,@je,@yt,@bz,@dess,@dzxx,@sxh)";
			OleDbConnection accessConn = new OleDbConnection(strConn);
			OleDbCommand accessCmd = new OleDbCommand(strSql,accessConn);
			accessCmd.Parameters.Add(new OleDbParameter("@zlbt", OleDbType.VarChar,255));
			accessCmd.Parameters.Add(new OleDbParameter("@xyzh", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@skzh", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@skdw", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@skyh", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@hrdd", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@tcjy", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@je", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@yt", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@bz", OleDbType.VarChar,100));
			accessCmd.Parameters.Add(new OleDbParameter("@dess", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@dzxx", OleDbType.VarChar,50));
			accessCmd.Parameters.Add(new OleDbParameter("@sxh", OleDbType.VarChar,50));

			System.Data.DataRow dr=dt.Rows[i];
			accessCmd.Parameters["@zlbt"].Value=this.textBox1.Text.Trim();
			accessCmd.Parameters["@xyzh"].Value=dr[0];
			accessCmd.Parameters["@skzh"].Value=dr[1];
			accessCmd.Parameters["@skdw"].Value=dr[2];
			accessCmd.Parameters["@skyh"].Value=dr[3];
			accessCmd.Parameters["@hrdd"].Value=dr[4];
			accessCmd.Parameters["@tcjy"].Value=dr[5];
            try
            {
                decimal decNumber=Convert.ToDecimal(dr[6]);
                string strNum=decNumber.ToString();
                // Accepts an amount with no decimal point or at most two decimals. "12.3" has its
                // point at 2 and length 4; 5>=4 passes and it is stored as "12.30". "12.345" gives
                // 5>=6, which fails. A value that does not convert lands in the catch with the
                // same message.
                int point= strNum.LastIndexOf(".");
                if(point+3>=strNum.Length || point==-1)
                {
                    accessCmd.Parameters["@je"].Value=decNumber.ToString(".00");
                }
                else
                {
                    MessageBox.Show("金额格式不对！","错误");
                    return false;
                }
                   
            }
            catch
            {
                MessageBox.Show("金额格式不对！","错误");
                return false;

            }

			accessCmd.Parameters["@yt"].Value=dr[7];
			accessCmd.Parameters["@bz"].Value=dr[8];
			accessCmd.Parameters["@dess"].Value=dr[9];
			accessCmd.Parameters["@dzxx"].Value=dr[10];
			// The sequence number is the row's 1-based position in dt.
			accessCmd.Parameters["@sxh"].Value=(i+1).ToString();

			//检查长度是否合乎要求
			if(!checkLength(dr))
				return false;
			try
			{
				accessConn.Open();
				accessCmd.ExecuteNonQuery();
				return true;
			}
			catch (OleDbException exc)
			{
				MessageBox.Show(exc.Message);
				return false;
			}
			finally
			{
				accessConn.Close();
			}

		}

		/// <summary>
		/// Called after the Payments header is inserted. Declining the prompt still lets the import
		/// continue with an account that is not in Drawee.
		/// </summary>
		private void Add_fkzh()
		{
			//首先判断“付款账号”是否存在与 付款账号表中，如果存在，则直接返回，否则插入到
			//付款账号表中
			string sql="select 付款账号 from Drawee where 付款账号='"+ comboBox1.Text.Trim().Replace("'","''")+"'";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(sql);
			bool exists=dr.Read();
			dr.Close();
			if(exists)
				return ;
			DialogResult r = MessageBox.Show("你输入了一个新的“付款账号”，是否增加到付款账号表中？", "提示",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (r == DialogResult.Yes)
			{
				sql="insert into Drawee(付款账号) values('"+ comboBox1.Text.Trim().Replace("'","''")+"')";
				AccessDbHelper.ExecuteNonQuery(sql);
			}
		}
	}
}
