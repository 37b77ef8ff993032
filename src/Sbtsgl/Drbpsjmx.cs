/*
 * Shows rows to import in a read-only grid and, on confirmation, writes them one by one into the
 * Quotation table through an OLE DB connection built from AccessDbHelper.strConn. For each row,
 * DbHelper runs existence lookups through ExistRecord. Their results decide whether the row
 * updates a record keyed by 报盘序号, updates a record keyed by 结算月 plus 单位编号, is inserted, or is
 * refused. ok_Click stops at the first refused or failing row and moves the progress bar once per
 * row. When the loop ends, whether or not it finished, it calls the opener's SelectData and
 * closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace netbank.Sbtsgl
{
	/// <summary>
	/// Drbpsjmx 的摘要说明。
	/// </summary>
	public class Drbpsjmx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Data.DataSet ds;
		/// <summary>
		/// Rows to import; DbHelper and TableStyle read its columns by position 0 to 8, so the
		/// table needs at least nine columns in the Quotation column order.
		/// </summary>
		private System.Data.DataTable dt;
		/// <summary>
		/// Form that opened this dialog; its SelectData is called once the import loop ends.
		/// </summary>
		private Bpzlcl opener;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The fields are set before InitializeComponent, and ds is read from opener.ds, so a null
		/// opener fails here with a NullReferenceException.
		/// </summary>
		public Drbpsjmx(DataTable dt,Bpzlcl opener)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.dt=dt;
			this.opener=opener;
			ds=opener.ds;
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cancel = new System.Windows.Forms.Button();
			this.ok = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.progressBar1);
			this.groupBox1.Controls.Add(this.dataGrid1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(658, 336);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// progressBar1
			// 
			this.progressBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.progressBar1.Location = new System.Drawing.Point(3, 315);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(652, 16);
			this.progressBar1.TabIndex = 1;
			// 
			// dataGrid1
			// 
			this.dataGrid1.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Top;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(3, 17);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(652, 298);
			this.dataGrid1.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.cancel);
			this.groupBox2.Controls.Add(this.ok);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 336);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(658, 45);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// cancel
			// 
			this.cancel.Location = new System.Drawing.Point(568, 14);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 1;
			this.cancel.Text = "取消";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(472, 14);
			this.ok.Name = "ok";
			this.ok.TabIndex = 0;
			this.ok.Text = "确定";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// Drbpsjmx
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(658, 383);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Drbpsjmx";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "导入明细";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Drbpsjmx_Load);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Drbpsjmx_Load(object sender, System.EventArgs e)
		{
			// Binding must come before TableStyle, which looks up the grid's column styles for dt
			// by index.
			dataGrid1.DataSource=this.dt;
			TableStyle();
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			progressBar1.Minimum=0;
			// Value is set to i+1 after each row, so the bar is full only when every row was
			// processed; with 3 rows and the second refused, the bar stops at 2 of 3 and the
			// message names 第2条.
			progressBar1.Maximum=dt.Rows.Count;
			this.ok.Enabled=false;
			bool flag=true;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				// Each row is written over its own connection with no shared transaction, so rows
				// written before a failure stay in the table.
				flag= DbHelper(i);
				progressBar1.Value=i+1;
				if(!flag)
				{
					MessageBox.Show("在导入第"+(i+1).ToString()+"条时出现异常，导入终止！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					break;
				}
			}
			this.ok.Enabled=true;
			// flag is false only when the loop broke on a failing row; with zero rows it stays
			// true and the success message still shows.
			if(flag)
			{
				MessageBox.Show("导入成功！","成功",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			// Runs whether or not every row was imported, so the opener reloads whatever rows were
			// written.
			opener.SelectData();
			this.Close();
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// If row i's 报盘序号 exists, it is updated by that key only when its 单位编号 exists and the pair
		/// 结算月 + 单位编号 exists; otherwise it is refused with a message. If the 报盘序号 is new, it
		/// updates the record matched by that pair when the pair exists and is inserted otherwise.
		/// Returns false on refusal or on an OleDbException.
		/// </summary>
		private bool DbHelper(int i)
		{
			string cnStr=AccessDbHelper.strConn;
			string sql;
			if(ExistBPXH(i))
			{
				if(ExistDWBH(i))
				{
					if(ExistMONTH_DWBH(i))
					{
						sql="update Quotation set 报盘序号=@bpxh ,结算月=@month ,单位编号=@dwbh ,单位名称=@dwmc ,单位开户行=@dwkhh ,单位开户户名=@dwkhhm ,单位账号=@dwzh ,收缴方式=@sjfs,应缴金额=@yjje where 报盘序号=@bpxh";
					}
					else
					{
						MessageBox.Show("第"+(i+1).ToString()+"条报盘序号已存在！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
						return false;
					}
				}
				else
				{
					MessageBox.Show("第"+(i+1).ToString()+"条报盘序号已存在！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			else
			{
				if(ExistDWBH(i))
				{
					if(ExistMONTH_DWBH(i))
					{
						sql="update Quotation set 报盘序号=@bpxh ,结算月=@month ,单位编号=@dwbh ,单位名称=@dwmc ,单位开户行=@dwkhh ,单位开户户名=@dwkhhm ,单位账号=@dwzh ,收缴方式=@sjfs,应缴金额=@yjje where 结算月=@month and 单位编号=@dwbh";
					}
					else
					{
						sql="insert into Quotation(报盘序号,结算月,单位编号,单位名称,单位开户行,单位开户户名,单位账号,收缴方式,应缴金额)"+
							"values(@bpxh,@month,@dwbh,@dwmc,@dwkhh,@dwkhhm,@dwzh,@sjfs,@yjje)";
					}
				}
				else
				{
					sql="insert into Quotation(报盘序号,结算月,单位编号,单位名称,单位开户行,单位开户户名,单位账号,收缴方式,应缴金额)"+
						"values(@bpxh,@month,@dwbh,@dwmc,@dwkhh,@dwkhhm,@dwzh,@sjfs,@yjje)";
				}
			}
			OleDbConnection cn=new OleDbConnection(cnStr);
			OleDbCommand com=new OleDbCommand(sql,cn);

			// OLE DB binds parameters by position rather than by name, so this order must match
			// the order of the placeholders in the insert statements.
			com.Parameters.Add(new OleDbParameter("@bpxh",OleDbType.Char,50));
			com.Parameters.Add(new OleDbParameter("@month",OleDbType.Char,50));
			com.Parameters.Add(new OleDbParameter("@dwbh",OleDbType.Char,50));
			com.Parameters.Add(new OleDbParameter("@dwmc",OleDbType.Char,50));
			com.Parameters.Add(new OleDbParameter("@dwkhh",OleDbType.Char,50));
			com.Parameters.Add(new OleDbParameter("@dwkhhm",OleDbType.Char,50));
			com.Parameters.Add(new OleDbParameter("@dwzh",OleDbType.Char,50));
			com.Parameters.Add(new OleDbParameter("@sjfs",OleDbType.Char,50));
			com.Parameters.Add(new OleDbParameter("@yjje",OleDbType.Char,50));
			DataRow dr=dt.Rows[i];
			// Cells are mapped by column position 0 to 8 onto the nine Quotation columns listed
			// above.
			com.Parameters["@bpxh"].Value=dr[0];
			com.Parameters["@month"].Value=dr[1];
			com.Parameters["@dwbh"].Value=dr[2];
			com.Parameters["@dwmc"].Value=dr[3];
			com.Parameters["@dwkhh"].Value=dr[4];
			com.Parameters["@dwkhhm"].Value=dr[5];
			com.Parameters["@dwzh"].Value=dr[6];
			com.Parameters["@sjfs"].Value=dr[7];
			com.Parameters["@yjje"].Value=dr[8];

			try
			{
				cn.Open();
				com.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException e1)
			{
				MessageBox.Show(e1.Message);
				return false;
			}
			finally
			{
				// Runs on success and on failure, so each row's connection is closed before the
				// next row opens its own.
				cn.Close();
			}
		}

		/// <summary>
		/// Reports whether the query returns at least one row. The generated names do not matter,
		/// because values bind by position to the ? markers and must be passed in marker order. An
		/// exception from opening or reading is not caught here and reaches the caller, but finally
		/// still closes the connection.
		/// </summary>
		private bool ExistRecord(string sql,params string[] values)
		{
			OleDbConnection cn=new OleDbConnection(AccessDbHelper.strConn);
			OleDbCommand com=new OleDbCommand(sql,cn);
			for(int j=0;j<values.Length;j++)
			{
				OleDbParameter p=new OleDbParameter("@p"+j.ToString(),OleDbType.VarWChar);
				p.Value=values[j];
				com.Parameters.Add(p);
			}
			try
			{
				cn.Open();
				OleDbDataReader odr=com.ExecuteReader();
				bool found=odr.Read();
				odr.Close();
				return found;
			}
			finally
			{
				cn.Close();
			}
		}

		private bool ExistBPXH(int i)
		{
			// An empty 报盘序号 counts as absent without querying, which sends the row down the branch
			// for new serial numbers.
			if(dt.Rows[i][0].ToString()=="")
				return false;
			string sql="select 报盘序号 from Quotation where 报盘序号=?";
			return ExistRecord(sql,dt.Rows[i][0].ToString());
		}

		private bool ExistMONTH(int i)
		{
			if(dt.Rows[i][1].ToString()=="")
				return false;
			string sql="select 结算月 from Quotation where 结算月=?";
			return ExistRecord(sql,dt.Rows[i][1].ToString());
		}
		
		private bool ExistDWBH(int i)
		{
			if(dt.Rows[i][2].ToString()=="")
				return false;
			string sql="select 单位编号 from Quotation where 单位编号=?";
			return ExistRecord(sql,dt.Rows[i][2].ToString());
		}

		private bool ExistMONTH_DWBH(int i)
		{
			// Only the month is tested for empty; an empty 单位编号 is still queried along with the
			// month.
			if(dt.Rows[i][1].ToString()=="")
				return false;
			string sql="select 结算月 from Quotation where 结算月=? and 单位编号=?";
			return ExistRecord(sql,dt.Rows[i][1].ToString(),dt.Rows[i][2].ToString());
		}

		private void TableStyle()
		{
			DataGridTableStyle ts1=new DataGridTableStyle();
			// The style applies only when MappingName equals dt.TableName. Sorting is turned off,
			// so the grid keeps the row order in which ok_Click imports.
			ts1.MappingName=this.dt.TableName;
			ts1.AllowSorting=false;
			this.dataGrid1.TableStyles.Add(ts1);
			GridColumnStylesCollection cols=this.dataGrid1.TableStyles[0].GridColumnStyles;
			// Column 7 keeps its default width.
			cols[0].Width=60;
			cols[1].Width=80;
			cols[2].Width=120;
			cols[3].Width=150;
			cols[4].Width=150;
			cols[5].Width=150;
			cols[6].Width=150;
			cols[8].Width=100;

			for(int i=0;i<dt.Columns.Count;i++)
			{
				DataGridTextBoxColumn c;
				c=(DataGridTextBoxColumn)this.dataGrid1.TableStyles[0].GridColumnStyles[i];
				// Cells holding DBNull show as blank instead of the grid's default null text.
				c.NullText="";
			}

			DataGridTextBoxColumn c1;
			c1=(DataGridTextBoxColumn)this.dataGrid1.TableStyles[0].GridColumnStyles[8];
			// "c" is the .NET currency format string, applied to index 8, the column DbHelper
			// writes to 应缴金额.
			c1.Format="c";
			
		}

		private int getStrLength(string str)
		{
			// Counts bytes in the system default ANSI encoding, so under a double-byte code page
			// such as GBK each Chinese character counts as two and 单位 gives 4.
			return System.Text.Encoding.Default.GetByteCount(str);
		}

		private bool checkLength(DataRow dr)
		{
			// Stops at the first field over its limit and shows a message. The limits count bytes
			// through getStrLength, except column 6, which counts characters; columns 0, 5 and 8
			// are not checked.
			if(getStrLength(dr[1].ToString())>30)
			{
				MessageBox.Show("收款账号应不超过30个字节","提示");
				return false;
			}
			if(getStrLength(dr[2].ToString())>30)
			{
				MessageBox.Show("收款银行应不超过30个字节","提示");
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
			
			return true;
		}
	}
}
