/*
 * A dialog that previews an in-memory table of rows and, on save, inserts each row into the
 * Company table through OLE DB. The constructor stores the table and the parent form, and Load
 * binds the grid to the table. The save handler walks the rows in order and calls DbHelper for
 * each one. DbHelper rejects a row whose custom number already exists, fills nine parameters from
 * columns 0–8 by position, checks field lengths, then runs the insert on its own connection. The
 * loop stops at the first failed row, and the parent is then refreshed and the dialog closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
namespace netbank
{
	public class Drwlzhmx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// The parent's SelectData is called after every save attempt, whether it succeeded or
		/// failed.
		/// </summary>
		private netbank.Cywlzh opener;//父窗口
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label labZt;
		/// <summary>
		/// Rows are read by column index 0–8, so the column order must match the insert's field
		/// list.
		/// </summary>
		private System.Data.DataTable dt;//EXCEL的数据表
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		public Drwlzhmx(DataTable dt,Cywlzh opener)
		{
			this.dt=dt;
			this.opener=opener;
			//
			// Windows 窗体设计器支持所必需的
			//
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.button2 = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.labZt = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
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
			this.dataGrid1.Size = new System.Drawing.Size(490, 272);
			this.dataGrid1.TabIndex = 14;
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button2.Location = new System.Drawing.Point(280, 16);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(88, 24);
			this.button2.TabIndex = 13;
			this.button2.Text = "放弃";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button1.Location = new System.Drawing.Point(112, 16);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 24);
			this.button1.TabIndex = 12;
			this.button1.Text = "保存";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Location = new System.Drawing.Point(16, 320);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(488, 48);
			this.groupBox1.TabIndex = 16;
			this.groupBox1.TabStop = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(16, 304);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(488, 16);
			this.progressBar1.TabIndex = 17;
			// 
			// labZt
			// 
			this.labZt.Location = new System.Drawing.Point(16, 288);
			this.labZt.Name = "labZt";
			this.labZt.Size = new System.Drawing.Size(152, 23);
			this.labZt.TabIndex = 18;
			this.labZt.Text = "状态：";
			// 
			// Drwlzhmx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(522, 375);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.labZt);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Drwlzhmx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "导入往来支付账号";
			this.Load += new System.EventHandler(this.Drwlzhmx_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Drwlzhmx_Load(object sender, System.EventArgs e)
		{
			dataGrid1.DataSource=dt;	
		}
		//保存
		private void button1_Click(object sender, System.EventArgs e)
		{
			progressBar1.Minimum=0;
			// Value is set to i+1, so the bar reaches Maximum on the last row. On an empty table
			// the loop never runs, flag stays true and the success message still shows.
			progressBar1.Maximum=dt.Rows.Count;
			labZt.Text="状态：正在导入...";
			button1.Enabled=false;
			bool flag=true;//表示成功
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Each row commits separately, so rows before a failing one stay inserted.
				flag=DbHelper(i);
				progressBar1.Value=i+1;
				if(!flag)
				{
					MessageBox.Show("在导入第"+(i+1)+"条时出现异常，导入终止！","提示");
					break;
				}
			}
			labZt.Text="状态：完成";
			button1.Enabled=true;
			if(flag)
				MessageBox.Show("导入成功!","成功");
			opener.SelectData();	
			Close();
		}
		//检测自定编号在数据库的表中是否已经存在，如果存在，返回true，否则返回false
		private bool checkZdbhExist(int i)
		{
			// A blank custom number counts as absent, so the row goes on to be inserted without a
			// lookup.
			if(dt.Rows[i][0].ToString()=="")
				return false;
			else
			{
				// Doubling quotes keeps a value such as O'Neil inside the literal as 'O''Neil'.
				string strSql="select 自定编号 from Company where 自定编号='"+dt.Rows[i][0].ToString().Trim().Replace("'","''")+"'";
				OleDbDataReader myReader=AccessDbHelper.ExecuteReader(strSql);
				try
				{	
					// The loop returns on its first pass, so it only tests whether any row
					// matched. A read error is treated as no match.
					while(myReader.Read())
					{
						return true;
					}
					return false;
				}
				catch(Exception e)
				{
					Console.WriteLine(e.StackTrace);
					return false;
				}
				finally
				{
					// Runs on every path, including the early returns inside the loop.
					myReader.Close();
				}
			}
		}
		//检测收款账号在数据库的表中是否已经存在，如果存在，返回true，否则返回false
		private bool checkSkzhExist(int i)
		{
			string strSql="select 收款账号 from Company where 收款账号='"+dt.Rows[i][1].ToString().Replace("'","''")+"'";
			OleDbDataReader myReader=AccessDbHelper.ExecuteReader(strSql);
			try
			{	
				while(myReader.Read())
				{
					return true;
				}
				return false;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.StackTrace);
				return false;
			}
			finally
			{
				myReader.Close();
			}
		}

		//检测自定编号、收款账号在数据库的表中是否已经存在 ,如果存在，返回true，否则返回false
		private bool checkZdbh_SkzhExist(int i)
		{
			string strSql="select 收款账号 from Company where 收款账号='"+dt.Rows[i][1].ToString().Replace("'","''")+"' and 自定编号='"+dt.Rows[i][0].ToString().Replace("'","''")+"'";
			OleDbDataReader myReader=AccessDbHelper.ExecuteReader(strSql);
			try
			{	
				while(myReader.Read())
				{
					return true;
				}
				return false;
			}
			catch(Exception e)
			{
				Console.WriteLine(e.StackTrace);
				return false;
			}
			finally
			{
				myReader.Close();
			}
		}
		//获取一个字符串的字节数
		private int getStrLength(string str)
		{
			// Counts bytes in the system ANSI code page. Where a Chinese character takes two
			// bytes, 15 of them give 30 and pass the 30-byte limit, while 16 give 32 and fail.
			return System.Text.Encoding.Default.GetByteCount(str);
		}
		//对数据表中的每一行数据进行处理，如果某项数据超过了数据库表中数据项的长度，提示用户修改
		private bool checkLength(DataRow dr)
		{
			if(getStrLength(dr[1].ToString())>30)
			{
				MessageBox.Show("收款账号应不超过30个字节","提示");
				return false;
			}
			if(getStrLength(dr[2].ToString())>50)
			{
				MessageBox.Show("收款银行应不超过50个字节","提示");
				return false;
			}
			if(getStrLength(dr[3].ToString())>50)
			{
				MessageBox.Show("收款单位应不超过50个字节","提示");
				return false;
			}
			if(getStrLength(dr[4].ToString())>30)
			{
				MessageBox.Show("汇入地点应不超过30个字节","提示");
				return false;
			}
			
			// This check counts characters, not bytes, so ten double-byte characters still pass.
			if(dr[6].ToString().Length>10)
			{
				MessageBox.Show("账号分类应不超过10个字符","提示");
				return false;
			}
			if(getStrLength(dr[7].ToString())>50)
			{
				MessageBox.Show("备注应不超过50个字节","提示");
				return false;
			}
			if(getStrLength(dr[8].ToString())>50)
			{
				MessageBox.Show("电子信箱应不超过50个字节","提示"); 
				return false;
			}
      return true;
		}

    //将数据导入数据库当中
		private bool DbHelper(int i)
		{		
			string strConn=AccessDbHelper.strConn;
			string insertSql;
			// A duplicate custom number ends the import before any connection is opened.
			if(!checkZdbhExist(i))
			{
				insertSql="insert into Company(自定编号,收款账号,收款银行,收款单位,汇入地点,兴业账号,账号分类,备注,电子信箱)values(@zdbh,@skzh,@skyh,@skdw,@hrdd,@xyzh,@zhfl,@bz,@dzxx)";

			}
			else
			{
				MessageBox.Show("第"+(i+1)+"条自定编号已经存在！","提示");
				return false;
			}

			OleDbConnection myConn=new OleDbConnection(strConn);//连接数据源
			OleDbCommand myCommand=new OleDbCommand(insertSql,myConn);//建立数据库命令
			
			//设定参数
			
			myCommand.Parameters.Add(new OleDbParameter("@zdbh",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@zhfl",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));
			myCommand.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));
			
			
			DataRow dr=dt.Rows[i];
			myCommand.Parameters["@zdbh"].Value=dr[0];
			myCommand.Parameters["@skzh"].Value=dr[1];
			myCommand.Parameters["@skyh"].Value=dr[2];
			myCommand.Parameters["@skdw"].Value=dr[3];
			myCommand.Parameters["@hrdd"].Value=dr[4];
			myCommand.Parameters["@xyzh"].Value=dr[5];
			myCommand.Parameters["@zhfl"].Value=dr[6];
			myCommand.Parameters["@bz"].Value=dr[7];
			myCommand.Parameters["@dzxx"].Value=dr[8];
			
			
			// Runs after the parameters are filled but before the connection opens. checkLength
			// shows its own message, and the caller then reports the row number.
			if(!checkLength(dr))
				return false;
			try
			{
				myConn.Open();
				myCommand.ExecuteNonQuery();//执行SQL语句
				return true;
			}
			catch(OleDbException DBException)
			{	
				MessageBox.Show(DBException.Message); 
				return false;
			}
			finally
			{
				myConn.Close();		
			}			
		}

		/// <summary>
		/// The button's DialogResult is set to Cancel, so when the form is shown with ShowDialog a
		/// click closes it without code here.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
