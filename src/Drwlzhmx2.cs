/*
 * Imports the rows of a DataTable supplied by the caller into the Company2 table of the Access
 * database. Save walks the rows in order and hands each to DbHelper. DbHelper uses lookups on
 * column 0 (自定编号) and column 1 (收款账号) to choose an update, an insert or a refusal, checks field
 * lengths and writes the row on its own connection. The first refused or failed row stops the
 * loop, and rows written before it stay written. The opener form is then told to reload and this
 * form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
namespace netbank
{
	public class Drwlzhmx2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label labZt;
		/// <summary>
		/// Rows to import, read by position: columns 0 to 8 feed the nine Company2 fields in the
		/// order DbHelper lists them.
		/// </summary>
		private System.Data.DataTable dt;
		private Cywlzh2 opener;
		private System.ComponentModel.Container components = null;
		public Drwlzhmx2(System.Data.DataTable dt, Cywlzh2 opener)
		{
			this.dt = dt;
			this.opener = opener;
			InitializeComponent();
		}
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
		private void InitializeComponent()
		{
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
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button1.Location = new System.Drawing.Point(120, 16);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 24);
			this.button1.TabIndex = 12;
			this.button1.Text = "保存";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button2.Location = new System.Drawing.Point(288, 16);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(88, 24);
			this.button2.TabIndex = 13;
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
			this.dataGrid1.Size = new System.Drawing.Size(490, 272);
			this.dataGrid1.TabIndex = 15;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.button1);
			this.groupBox1.Controls.Add(this.button2);
			this.groupBox1.Location = new System.Drawing.Point(16, 320);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(488, 48);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			// 
			// progressBar1
			// 
            this.progressBar1.Location = new System.Drawing.Point(16, 304);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(488, 16);
			this.progressBar1.TabIndex = 19;
			// 
			// labZt
			// 
			this.labZt.Location = new System.Drawing.Point(16, 288);
			this.labZt.Name = "labZt";
			this.labZt.Size = new System.Drawing.Size(152, 23);
			this.labZt.TabIndex = 20;
			this.labZt.Text = "状态：";
			// 
			// Drwlzhmx2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(522, 375);
            this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.labZt);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Drwlzhmx2";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "导入往来费用账号";
			this.Load += new System.EventHandler(this.Drwlzhmx2_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Drwlzhmx2_Load(object sender, System.EventArgs e)
		{
			dataGrid1.DataSource = dt;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.progressBar1.Minimum = 0;
			// Value becomes i+1 after each row, so the bar is full only after the last row. With
			// no rows the loop is skipped and the success message still shows.
			this.progressBar1.Maximum = dt.Rows.Count;
			bool bl = true;
			labZt.Text = "状态：正在导入...";
			this.button1.Enabled = false;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				bl = DbHelper(i);
				this.progressBar1.Value = i + 1;
				// There is no transaction, so stopping here leaves rows 0 to i-1 in the database.
				if(!bl)
				{
					MessageBox.Show("在导入第"+(i+1).ToString()+"条时出现异常，导入终止！","提示");
					break;
				}
			}
			labZt.Text = "状态：完成";
			this.button1.Enabled = true;
			if(bl)
			{
				MessageBox.Show("导入成功!","成功");
			}
			// Runs after failure as well as success.
			opener.SelectData();
			this.Close();
		}

		private OleDbDataReader ExecuteReader(string sql, params string[] values)
		{
			OleDbConnection conn = new OleDbConnection(AccessDbHelper.strConn);
			OleDbCommand cmd = new OleDbCommand(sql,conn);
			for(int k=0;k<values.Length;k++)
			{
				cmd.Parameters.Add(new OleDbParameter("@p"+k.ToString(),values[k]));
			}
			conn.Open();
			return cmd.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// Returns true on the first matching record. An empty column 0 gives false without a
		/// query, so such rows are treated as new.
		/// </summary>
		private bool checkZdbhExist(int i)
		{
			if(dt.Rows[i][0].ToString()=="")
			{
				return false;
			}
			string sql = "select 自定编号 from Company2 where 自定编号=?";
			OleDbDataReader odr = ExecuteReader(sql,dt.Rows[i][0].ToString());
			try
			{
				while(odr.Read())
				{
					return true;
				}
				return false;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
			finally
			{
				odr.Close();
			}
		}

		private bool checkSkzhExist(int i)
		{
			string sql = "select 收款账号 from Company2 where 收款账号=?";
			OleDbDataReader odr = ExecuteReader(sql,dt.Rows[i][1].ToString());
			try
			{
				while(odr.Read())
				{
					return true;
				}
				return false;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
			finally
			{
				odr.Close();
			}
		}

		/// <summary>
		/// True only if one record holds both keys. Values follow placeholder order, column 1 then
		/// column 0.
		/// </summary>
		private bool checkZdbh_SkzhExist(int i)
		{
			string sql = "select 收款账号 from Company2 where 收款账号=? and 自定编号=?";
			OleDbDataReader odr = ExecuteReader(sql,dt.Rows[i][1].ToString(),dt.Rows[i][0].ToString());
			try
			{
				while(odr.Read())
				{
					return true;
				}
				return false;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
			finally
			{
				odr.Close();
			}
		}

		/// <summary>
		/// Counts bytes in the system ANSI code page. Under a double-byte code page, 15 Chinese
		/// characters make 30 bytes and pass a 30-byte limit, while 16 make 32 and fail.
		/// </summary>
		private int getStrLength(string str)
		{
			return System.Text.Encoding.Default.GetByteCount(str);
		}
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
				MessageBox.Show("收款人应不超过50个字节","提示");
				return false;
			}
			if(getStrLength(dr[4].ToString())>30)
			{
				MessageBox.Show("汇入地点应不超过30个字节","提示");
				return false;
			}
			// Column 6 alone is measured in characters, not bytes.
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

		/// <summary>
		/// 导入一条记录
		/// </summary>
		/// <param name="i">第i行数据</param>
		/// <returns>导入成功返回真；否则返回假</returns>
		private bool DbHelper(int i)
		{
			string sConnection=AccessDbHelper.strConn;
			string sql;
			// Example: 自定编号 A01 absent and 收款账号 6222 present updates the 6222 record, setting its
			// 自定编号 to A01. An existing 自定编号 is accepted only when the same record also holds the
			// row's 收款账号.
			if(checkZdbhExist(i)==false&&checkSkzhExist(i)==true)   //自定编号不存在，收款账号存在
			{
				sql="update Company2 set 自定编号=@zdbh,收款账号=@skzh ,收款银行=@skyh ,收款单位=@skdw ,汇入地点=@hrdd ,兴业账号=@xyzh "+
					",账号分类=@zhfl ,备注=@bz,电子信箱=@dzxx where 收款账号=@skzh";
			}
			else if(checkZdbhExist(i)==false&&checkSkzhExist(i)==false)   //自定编号不存在，收款账号不存在
			{
				sql="insert into Company2(自定编号,收款账号,收款银行,收款单位,汇入地点,兴业账号,账号分类,备注,电子信箱)"+
					"values(@zdbh,@skzh,@skyh,@skdw,@hrdd,@xyzh,@zhfl,@bz,@dzxx)";
			}
			else if(checkZdbhExist(i)==true&&checkSkzhExist(i)==true)     //自定编号存在，收款账号存在
			{
				if(checkZdbh_SkzhExist(i)==true)
				{
					sql="update Company2 set 自定编号=@zdbh,收款账号=@skzh ,收款银行=@skyh ,收款单位=@skdw ,汇入地点=@hrdd ,兴业账号=@xyzh "+
						",账号分类=@zhfl ,备注=@bz,电子信箱=@dzxx where 收款账号=@skzh";
				}
				else
				{
					MessageBox.Show("第"+(i+1).ToString()+"条自定编号已经存在！","提示");
					return false;
				}
			}
			else                                                          //自定编号存在，收款账号不存在
			{
				MessageBox.Show("第"+(i+1).ToString()+"条自定编号已经存在！","提示");
				return false;
			}
			OleDbConnection myConnection = new OleDbConnection(sConnection);
			OleDbCommand myCommand = new OleDbCommand(sql,myConnection);
			// OleDb binds by position, so the order of these Adds must follow the placeholder
			// order of the chosen statement.
			myCommand.Parameters.Add(new OleDbParameter("@zdbh",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@skzh",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@skyh",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@skdw",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@hrdd",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@xyzh",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@zhfl",OleDbType.Char,50));
			myCommand.Parameters.Add(new OleDbParameter("@bz",OleDbType.Char,100));
			myCommand.Parameters.Add(new OleDbParameter("@dzxx",OleDbType.Char,50));

			DataRow dr = dt.Rows[i];
			myCommand.Parameters["@zdbh"].Value = dr[0];
			myCommand.Parameters["@skzh"].Value = dr[1];
			myCommand.Parameters["@skyh"].Value = dr[2];
			myCommand.Parameters["@skdw"].Value = dr[3];
			myCommand.Parameters["@hrdd"].Value = dr[4];
			myCommand.Parameters["@xyzh"].Value = dr[5];
			myCommand.Parameters["@zhfl"].Value = dr[6];
			myCommand.Parameters["@bz"].Value = dr[7];
			myCommand.Parameters["@dzxx"].Value = dr[8];
			// Runs after the lookups; a row failing it writes nothing.
			if(checkLength(dr)==false)
			{
				return false;
			}
			try
			{
				myConnection.Open();
				myCommand.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException e)
			{
				MessageBox.Show(e.Message);
				return false;
			}
			finally
			{
				myConnection.Close();
			}
		}
	}
}
