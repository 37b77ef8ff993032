/*
 * Edits the Salary rows that share one instruction title, shown in a read-only grid with a panel
 * of text boxes below it. SelectData reloads those rows into ds and dt, ordered by 顺序号, and
 * refreshes the opener's grid. Every add, modify, insert and delete is followed by SelectData, so
 * the grid, dt and the text boxes stay in step. EditModel switches between browsing and editing,
 * and flag records which write btOk_Click performs. The hidden 顺序号 column fixes the display order:
 * an add takes the maximum plus one, and an insert first shifts every number at or above the
 * current row up by one.
 */
namespace netbank
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.OleDb;

	public class Bjgzzl : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btDel;
		private System.Windows.Forms.Button btUpdate;
		private System.Windows.Forms.Button btAdd;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.TextBox txtJe;
		public System.Windows.Forms.TextBox txtKh;
		public System.Windows.Forms.TextBox txtXm;
		public System.Windows.Forms.TextBox txtYgbh;
		private System.Windows.Forms.Button btXz;
		private System.Windows.Forms.Button btFirst;
		private System.Windows.Forms.Button btNext;
		private System.Windows.Forms.Button btLast;
		private System.Windows.Forms.Button btPrv;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labZt;
		private System.Windows.Forms.Button btCr;
		/// <summary>
		/// Instruction title; every query, insert and shift in this form is limited to rows whose
		/// 指令标题 equals it.
		/// </summary>
		private string strZlbt;
		/// <summary>
		/// Parent list form: SelectData refreshes its grid, and its fg decides on load whether this
		/// form opens for viewing or goes straight into adding.
		/// </summary>
		private Gzzlgl opener;
		//指令列表:salary
		private System.Data.DataTable dt;//用来缓存表salary
		private System.Data.DataSet ds;
		private int flag = 0;//flag=0---增加，flag=1---修改，flag=2---插入
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Both fields are set before InitializeComponent, and Bjgzzl_Load reads them, so they are
		/// in place before any query runs.
		/// </summary>
		public Bjgzzl(string zlbt,Gzzlgl gzzlgl)
		{
			strZlbt = zlbt;
			opener = gzzlgl;
			InitializeComponent();
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.btFirst = new System.Windows.Forms.Button();
			this.btNext = new System.Windows.Forms.Button();
			this.btLast = new System.Windows.Forms.Button();
			this.btPrv = new System.Windows.Forms.Button();
			this.btXz = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.btDel = new System.Windows.Forms.Button();
			this.btUpdate = new System.Windows.Forms.Button();
			this.btAdd = new System.Windows.Forms.Button();
			this.txtJe = new System.Windows.Forms.TextBox();
			this.txtKh = new System.Windows.Forms.TextBox();
			this.txtXm = new System.Windows.Forms.TextBox();
			this.txtYgbh = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btCr = new System.Windows.Forms.Button();
			this.labZt = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.AllowSorting = false;
			this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
			this.dataGrid1.CaptionBackColor = System.Drawing.SystemColors.Desktop;
			this.dataGrid1.CaptionFont = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(16, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.PreferredColumnWidth = 120;
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(560, 264);
			this.dataGrid1.TabIndex = 8;
			this.dataGrid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGrid1_MouseUp);
			// 
			// btFirst
			// 
			this.btFirst.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btFirst.Location = new System.Drawing.Point(8, 280);
			this.btFirst.Name = "btFirst";
			this.btFirst.Size = new System.Drawing.Size(72, 23);
			this.btFirst.TabIndex = 48;
			this.btFirst.Text = "第一条";
			this.btFirst.Click += new System.EventHandler(this.btFirst_Click);
			// 
			// btNext
			// 
			this.btNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btNext.Location = new System.Drawing.Point(8, 336);
			this.btNext.Name = "btNext";
			this.btNext.Size = new System.Drawing.Size(72, 23);
			this.btNext.TabIndex = 50;
			this.btNext.Text = "下一条";
			this.btNext.Click += new System.EventHandler(this.btNext_Click);
			// 
			// btLast
			// 
			this.btLast.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btLast.Location = new System.Drawing.Point(8, 360);
			this.btLast.Name = "btLast";
			this.btLast.Size = new System.Drawing.Size(72, 23);
			this.btLast.TabIndex = 51;
			this.btLast.Text = "最后一条";
			this.btLast.Click += new System.EventHandler(this.btLast_Click);
			// 
			// btPrv
			// 
			this.btPrv.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btPrv.Location = new System.Drawing.Point(8, 304);
			this.btPrv.Name = "btPrv";
			this.btPrv.Size = new System.Drawing.Size(72, 23);
			this.btPrv.TabIndex = 49;
			this.btPrv.Text = "上一条";
			this.btPrv.Click += new System.EventHandler(this.btPrv_Click);
			// 
			// btXz
			// 
			this.btXz.Location = new System.Drawing.Point(222, 18);
			this.btXz.Name = "btXz";
			this.btXz.Size = new System.Drawing.Size(16, 17);
			this.btXz.TabIndex = 34;
			this.btXz.Text = "▼";
			this.btXz.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btXz.Click += new System.EventHandler(this.btXz_Click);
			// 
			// btCancel
			// 
			this.btCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCancel.Location = new System.Drawing.Point(504, 280);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(72, 23);
			this.btCancel.TabIndex = 31;
			this.btCancel.Text = "取消";
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btOk
			// 
			this.btOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btOk.Location = new System.Drawing.Point(432, 280);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(72, 23);
			this.btOk.TabIndex = 30;
			this.btOk.Text = "确定";
			this.btOk.Click += new System.EventHandler(this.btOk_Click);
			// 
			// btDel
			// 
			this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btDel.Location = new System.Drawing.Point(288, 280);
			this.btDel.Name = "btDel";
			this.btDel.Size = new System.Drawing.Size(64, 23);
			this.btDel.TabIndex = 29;
			this.btDel.Text = "删除";
			this.btDel.Click += new System.EventHandler(this.btDel_Click);
			// 
			// btUpdate
			// 
			this.btUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btUpdate.Location = new System.Drawing.Point(224, 280);
			this.btUpdate.Name = "btUpdate";
			this.btUpdate.Size = new System.Drawing.Size(64, 23);
			this.btUpdate.TabIndex = 28;
			this.btUpdate.Text = "修改";
			this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
			// 
			// btAdd
			// 
			this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btAdd.Location = new System.Drawing.Point(96, 280);
			this.btAdd.Name = "btAdd";
			this.btAdd.Size = new System.Drawing.Size(64, 23);
			this.btAdd.TabIndex = 27;
			this.btAdd.Text = "增加";
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// txtJe
			// 
			this.txtJe.Location = new System.Drawing.Point(304, 48);
			this.txtJe.MaxLength = 50;
			this.txtJe.Name = "txtJe";
			this.txtJe.Size = new System.Drawing.Size(160, 21);
			this.txtJe.TabIndex = 8;
			this.txtJe.Text = "";
			this.txtJe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtJe_KeyPress);
			this.txtJe.DoubleClick += new System.EventHandler(this.txtJe_DoubleClick);
			this.txtJe.Leave += new System.EventHandler(this.txtJe_Leave);
			this.txtJe.Enter += new System.EventHandler(this.txtJe_Enter);
			// 
			// txtKh
			// 
			this.txtKh.Location = new System.Drawing.Point(80, 48);
			this.txtKh.MaxLength = 50;
			this.txtKh.Name = "txtKh";
			this.txtKh.Size = new System.Drawing.Size(160, 21);
			this.txtKh.TabIndex = 7;
			this.txtKh.Text = "";
			this.txtKh.DoubleClick += new System.EventHandler(this.txtKh_DoubleClick);
			// 
			// txtXm
			// 
			this.txtXm.Location = new System.Drawing.Point(304, 16);
			this.txtXm.MaxLength = 50;
			this.txtXm.Name = "txtXm";
			this.txtXm.Size = new System.Drawing.Size(160, 21);
			this.txtXm.TabIndex = 6;
			this.txtXm.Text = "";
			this.txtXm.DoubleClick += new System.EventHandler(this.txtXm_DoubleClick);
			// 
			// txtYgbh
			// 
			this.txtYgbh.Location = new System.Drawing.Point(80, 16);
			this.txtYgbh.MaxLength = 50;
			this.txtYgbh.Name = "txtYgbh";
			this.txtYgbh.Size = new System.Drawing.Size(160, 21);
			this.txtYgbh.TabIndex = 5;
			this.txtYgbh.Text = "";
			this.txtYgbh.DoubleClick += new System.EventHandler(this.txtYgbh_DoubleClick);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "卡    号：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(256, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 23);
			this.label4.TabIndex = 3;
			this.label4.Text = "金额：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(256, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "姓名：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "员工编号：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btXz);
			this.groupBox1.Controls.Add(this.txtYgbh);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.txtKh);
			this.groupBox1.Controls.Add(this.txtJe);
			this.groupBox1.Controls.Add(this.txtXm);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(96, 304);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(480, 80);
			this.groupBox1.TabIndex = 52;
			this.groupBox1.TabStop = false;
			// 
			// btCr
			// 
			this.btCr.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btCr.Location = new System.Drawing.Point(160, 280);
			this.btCr.Name = "btCr";
			this.btCr.Size = new System.Drawing.Size(64, 23);
			this.btCr.TabIndex = 57;
			this.btCr.Text = "插入";
			this.btCr.Click += new System.EventHandler(this.btCr_Click);
			// 
			// labZt
			// 
			this.labZt.BackColor = System.Drawing.SystemColors.Control;
			this.labZt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labZt.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
			this.labZt.ForeColor = System.Drawing.Color.Maroon;
			this.labZt.Location = new System.Drawing.Point(352, 280);
			this.labZt.Name = "labZt";
			this.labZt.Size = new System.Drawing.Size(80, 23);
			this.labZt.TabIndex = 56;
			this.labZt.Text = "状态：查看";
			this.labZt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Bjgzzl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(594, 399);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.dataGrid1);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.btOk);
			this.Controls.Add(this.labZt);
			this.Controls.Add(this.btAdd);
			this.Controls.Add(this.btUpdate);
			this.Controls.Add(this.btDel);
			this.Controls.Add(this.btCr);
			this.Controls.Add(this.btPrv);
			this.Controls.Add(this.btLast);
			this.Controls.Add(this.btNext);
			this.Controls.Add(this.btFirst);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Bjgzzl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "生成工资指令";
			this.Load += new System.EventHandler(this.Bjgzzl_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		//加载窗体时
		private void Bjgzzl_Load(object sender, System.EventArgs e)
		{
			// The order matters: tableStyle maps onto dt.TableName, so SelectData must run first,
			// and fill then copies the current row into the boxes.
			SelectData();		
			tableStyle();
			EditModel(false);
			fill();	
			if(opener.fg==0)//由"编辑"打开
			{
				this.Text=strZlbt;
			}
			else
			{		
				btAdd_Click(null,null);//执行增加记录								
			}
		}
		//指令标题，单引号已转义，用于拼接SQL
		private string zlbtSql()
		{
			// A null title becomes an empty string, and each quote is doubled, so a title a'b is
			// sent as 'a''b'.
			return strZlbt==null ? "" : strZlbt.Replace("'","''");
		}
		//查询工资指令
		private void SelectData()
		{
			string strSql="select 编号,员工编号,姓名,"
				+"卡号,金额,顺序号 from Salary "
				+"where 指令标题='"+zlbtSql()+"'order by 顺序号";
			ds=AccessDbHelper.ExecuteDataSet(strSql);
			dataGrid1.Enabled=true;
			dataGrid1.DataSource=ds.Tables[0];			
			dt=ds.Tables[0];
			
			int curRowIndex=opener.dataGrid1.CurrentRowIndex;
			opener.SelectData();//对Gzzlgl中的生成工资指令刷新
			opener.dataGrid1.CurrentRowIndex=curRowIndex;//刷新后，不改变位置
		}
		//表格显示风格
		private void tableStyle()
		{
			DataGridTableStyle ts = new DataGridTableStyle();			
			// The indexing below expects one column style per selected column, in the order 编号,
			// 员工编号, 姓名, 卡号, 金额, 顺序号.
			ts.MappingName = dt.TableName;
			ts.AllowSorting=false;//不能排序
			dataGrid1.TableStyles.Add(ts);				
			
			GridColumnStylesCollection cols = dataGrid1.TableStyles[0].GridColumnStyles;						
			// Column 0 is the 编号 key; it stays in the grid at zero width because Modify and btDel
			// read it from there.
			cols[0].Width=0;
			cols[1].Width=110;
			cols[2].Width=110;
			cols[3].Width=160;
			cols[4].Width=124;
			cols[ds.Tables[0].Columns.Count-1].Width=0;//隐藏顺序号
			for(int i=0;i<ds.Tables[0].Columns.Count;i++)
			{
				DataGridTextBoxColumn cs = (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i];
				cs.NullText = "" ;
			}
			DataGridTextBoxColumn dtc4=(DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[4];
			dtc4.Format="c";			
		}
		//编辑(启用/禁用)
		private void EditModel(bool bl)
		{
			//"编辑"模式下，"其他"按钮禁用
			btFirst.Enabled=!bl;
			btPrv.Enabled=!bl;
			btNext.Enabled=!bl;
			btLast.Enabled=!bl;		
			btAdd.Enabled=!bl;
			btCr.Enabled=!bl;
			btUpdate.Enabled=!bl;
			btDel.Enabled=!bl;
			// OK, Cancel and the picker button work only while editing, which is why other
			// handlers test btOk.Enabled to tell the modes apart.
			btOk.Enabled=bl;
			btCancel.Enabled=bl;
			btXz.Enabled=bl;
			txtYgbh.ReadOnly=!bl;
			txtXm.ReadOnly=!bl;
			txtKh.ReadOnly=!bl;
			txtJe.ReadOnly=!bl;
			if(bl)//编辑
			{
				txtYgbh.BackColor=Color.White;
				txtXm.BackColor=Color.White;
				txtKh.BackColor=Color.White;
				txtJe.BackColor=Color.White;
			}
			else//查看/浏览
			{
				labZt.Text="状态：查看";
				txtYgbh.BackColor=SystemColors.Info;
				txtXm.BackColor=SystemColors.Info;
				txtKh.BackColor=SystemColors.Info;
				txtJe.BackColor=SystemColors.Info;
			}
		}
		private void fill()
		{//填充
			// With no rows there is no current row to read, so the boxes are emptied instead.
			if(dt.Rows.Count==0)
			{
				txtYgbh.Clear();
				txtXm.Clear();
				txtKh.Clear();
				txtJe.Clear();
				return;
			}
			try
			{
				//当没有选择任何行时,默认第一行
				if(dataGrid1.CurrentRowIndex<0)
				{
					dataGrid1.CurrentRowIndex=0;
				}
				int row=dataGrid1.CurrentRowIndex;
				txtYgbh.Text=dataGrid1[row,1].ToString();
				txtXm.Text=dataGrid1[row,2].ToString();
				txtKh.Text=dataGrid1[row,3].ToString();
				// The amount is formatted as currency so that isLegal, which strips the first
				// character, can parse it. A value that fails to parse leaves the amount box
				// empty, so no other row's amount stays in it.
				txtJe.Text=string.Format("{0:c}",decimal.Parse(dataGrid1[row,4].ToString()));			
			}
			catch
			{txtJe.Text="";}
		}	
		//*****增加****//
		private void btAdd_Click(object sender, System.EventArgs e)
		{			
			EditModel(true);//允许编辑		
			flag=0;//增加
			clear();	
			// After each add the form stays in edit mode for the next entry, so the cancel button
			// reads 结束 here and 取消 in the other modes.
			btCancel.Text="结束";
			labZt.Text="状态：增加";
		}
		private void clear()
		{
			txtYgbh.Focus();
			txtYgbh.Clear();
			txtXm.Clear();
			txtKh.Clear();
			txtJe.Clear();
		}
		//*****插入***//
		private void btCr_Click(object sender, System.EventArgs e)
		{		
			// Insert places the new row at the current row's position, so it needs an existing
			// row.
			if(dt.Rows.Count==0)//空列表
			{
				MessageBox.Show("无位置可插入！","提示");
				return;
			}
			EditModel(true);//允许编辑
			flag=2;//插入
			clear();
			
			btCancel.Text="取消";
			labZt.Text="状态：插入";
		}	
		//***修改***//
		private void btUpdate_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可修改！","提示");
				return;
			}
			// Already editing: returning here keeps the mode and whatever has been typed.
			if(btOk.Enabled)
			{
				return;
			}		
			EditModel(true);//允许编辑
			txtYgbh.Focus();	
			// Reloads the current row so that edits start from the stored values, not from text
			// left over from an add.
			fill();
			flag=1;//修改
			btCancel.Text="取消";
			labZt.Text="状态：修改";
		}
		//增加/修改:使用参数化SQL语句
		private void DbHelper(string strSql)
		{			
			string strConn=AccessDbHelper.strConn;
			OleDbConnection conn=new OleDbConnection(strConn);
			OleDbCommand comm=new OleDbCommand(strSql,conn);
			
			// OleDb binds parameters by position, not by name, so these five must be added in the
			// order the placeholders appear in both the insert and the update statements.
			comm.Parameters.Add(new OleDbParameter("@ygbh",OleDbType.Char,50));
			comm.Parameters.Add(new OleDbParameter("@xm",OleDbType.Char,50));
			comm.Parameters.Add(new OleDbParameter("@kh",OleDbType.Char,50));	
			comm.Parameters.Add(new OleDbParameter("@je",OleDbType.Char,50));
			comm.Parameters.Add(new OleDbParameter("@sxh",OleDbType.Char,50));	
						
			comm.Parameters["@ygbh"].Value=txtYgbh.Text.Trim();
			comm.Parameters["@xm"].Value=txtXm.Text.Trim();
			comm.Parameters["@kh"].Value=txtKh.Text.Trim();
			comm.Parameters["@je"].Value=txtJe.Text.Trim();
			// getSxh reads flag and the grid's current row, so it must run before SelectData
			// reloads the grid.
			comm.Parameters["@sxh"].Value=getSxh();//顺序号，隐藏
			try
			{
				conn.Open();//打开数据库连接
				
				comm.ExecuteNonQuery();//执行SQL语句
			}
			catch(OleDbException e)
			{
				// A database error is shown and swallowed; callers still call SelectData
				// afterwards.
				MessageBox.Show(e.Message);
			}
			finally
			{
				conn.Close();//关闭连接
			} 
		}
		//增加
		private void Add()
		{
			string strSql="insert into Salary"
				+"(指令标题,员工编号,姓名,卡号,金额,顺序号) "
				+ "values('"+zlbtSql()+"',@ygbh,@xm,@kh,@je,@sxh)";
			DbHelper(strSql);
			SelectData();	
			//定位到新增加的记录		
			dataGrid1.CurrentRowIndex=dt.Rows.Count-1;
		}
		//修改
		private void Modify()
		{
			int row=dataGrid1.CurrentRowIndex;//当前行

			// The row is found by its 编号 key; 顺序号 is written back with its current value from
			// CurrentSxh, so the row keeps its place.
			string strSql="update Salary set "
				+"员工编号=@ygbh,"
				+"姓名=@xm,"
				+"卡号=@kh,"
				+"金额=@je,"
				+"顺序号=@sxh "				
				+"where 编号="+dataGrid1[row,0];			
			DbHelper(strSql);
			SelectData();		
			//重新定位修改的记录
			dataGrid1.CurrentRowIndex=row;
		}
		//插入
		private void DbCr()
		{
			int currentSxh=CurrentSxh();
			// Shifting runs from the highest number down so that each row moves once. With current
			// 2 and maximum 5 the updates are 5→6, 4→5, 3→4 and 2→3, which leaves 2 free for the
			// new row. Gaps left by deletions do no harm, because an update on a missing number
			// changes nothing.
			int maxSxh=getMaxSxh();			
			//更新自1-->2,...5-->6
			for(int i=maxSxh;i>=currentSxh;i--)
			{
				string strSql="update Salary set 顺序号="+(i+1);
				strSql+=" where  指令标题='"+zlbtSql()+"' and 顺序号="+i;
				AccessDbHelper.ExecuteNonQuery(strSql);
			}		
			
			int curRow=dataGrid1.CurrentRowIndex;//当前行
			//往db中增加数据
			string strSql2="insert into Salary"
				+"(指令标题,员工编号,姓名,卡号,金额,顺序号) "
				+ "values('"+zlbtSql()+"',@ygbh,@xm,@kh,@je,@sxh)";			
			// getSxh still reads the old 顺序号 from the grid, which has not been reloaded yet, so
			// the new row takes the number that was just freed.
			DbHelper(strSql2);
			//from Datatable refresh
			SelectData();
			
			// The new row now occupies the old index in the ordered list, so keeping curRow
			// selects it.
			dataGrid1.CurrentRowIndex=curRow;
		}
		private int getMaxSxh()
		{//获取顺序号的最大值			
			// With no rows the result stays 0, so the first row added gets 顺序号 1.
			int sxh=0;
			string strSql="select 顺序号 from Salary "
				+"where 指令标题='"+zlbtSql()+"' order by 顺序号";
			OleDbDataReader dr=AccessDbHelper.ExecuteReader(strSql);
			// Rows arrive in ascending order, so the last value read is the maximum.
			while(dr.Read())
			{
				sxh=dr.GetInt32(0);
			}
			dr.Close();
			return sxh;
		}
		private int CurrentSxh()
		{
			int row=dataGrid1.CurrentRowIndex;//当前行
			int n=ds.Tables[0].Columns.Count;
			// 顺序号 is the last selected column, so it sits at index Columns.Count-1.
			int sxh=Convert.ToInt32(dataGrid1[row,n-1]);
			return sxh;
			
		}
		private string getSxh()
		{//获取设置的顺序号
			int sxh=0;
			// An add uses the maximum plus one; a modify keeps the row's own number, and an insert
			// takes the number DbCr has just freed.
			if(flag==0)//增加
			{
				sxh=getMaxSxh()+1;//当前最大值+1
			}
			else
			{
				sxh=CurrentSxh();//当前顺序号
			}
			return sxh.ToString();
		}
		private void btOk_Click(object sender, System.EventArgs e)
		{
			if(!isLegal())
			{
				return;
			}
			if(flag==0)//新增
			{									
				// After an add the boxes are emptied and edit mode stays on for the next row;
				// modify and insert return to browsing.
				Add();
				clear();
				EditModel(true);
			}
			else if(flag==1)//修改
			{
				Modify();
				fill();
				EditModel(false);
			}
			else//flag=2，插入
			{				
				DbCr();
				fill();
				EditModel(false);
			}
		}
		private bool isLegal()
		{
			if(txtYgbh.Text.Trim().Length==0)
			{
				MessageBox.Show("员工编号不能为空","提示");
				txtYgbh.Focus();
				return false;
			}
			if(txtXm.Text.Trim().Length==0)
			{
				MessageBox.Show("姓名不能为空","提示");
				txtXm.Focus();
				return false;
			}
			if(txtKh.Text.Trim().Length==0)
			{
				MessageBox.Show("卡号不能为空","提示");
				txtKh.Focus();
				return false;
			}
			if(txtJe.Text.Trim().Length==0)
			{
				MessageBox.Show("金额不能为空","提示");
				txtJe.Focus();
				return false;
			}
			try
			{
				string str=txtJe.Text;
				// Substring(1) drops the first character, the currency symbol that fill and
				// txtJe_Leave put in front of the amount; if parsing fails, the exception message
				// is shown.
				decimal je=decimal.Parse(str.Substring(1));//去掉￥字符
				//对金额的限制
				if(je<0)
				{
					MessageBox.Show("金额应该>=0。","提示");
					txtJe.Focus();
					return false;
				}
			}
			catch(Exception ee)
			{
				MessageBox.Show(ee.Message);
				txtJe.Focus();
				return false;
			}
			return true;
		}
		//***取消***//
		private void btCancel_Click(object sender, System.EventArgs e)
		{		
			EditModel(false);
			fill();
		}

		//***删除*****//
		private void btDel_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)//空列表
			{
				MessageBox.Show("无记录可删除！","提示");
				return;
			}
			DialogResult dr=MessageBox.Show("确定要删除该条记录吗？","提示"
				,MessageBoxButtons.YesNo
				,MessageBoxIcon.Exclamation);
			if(dr==DialogResult.Yes)
			{
				int row=dataGrid1.CurrentRowIndex;
				string strSql="delete from Salary where 编号="+dataGrid1[row,0];
				
				AccessDbHelper.ExecuteNonQuery(strSql);
				SelectData();
				
				// After the reload the selection moves to the row before the deleted one. Deleting
				// row 0 keeps index 0, which now holds the former second row.
				if(row>=1)
				{
					row--;//删除第1行之外的行
				}
				dataGrid1.CurrentRowIndex=row;
				fill();					
			}
		}
		private void txtJe_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only digits, control keys such as backspace, and a decimal point get through.
			if (!char.IsDigit(e.KeyChar)&& !char.IsControl(e.KeyChar))
			{
				if (e.KeyChar.ToString() != ".")
				{
					e.Handled=true;
				}		
			}				
			// A second decimal point is rejected when the text already holds one.
			if(e.KeyChar.ToString()==".")
			{
				string str=txtJe.Text;
				for(int i=0;i<str.Length;i++)
				{
					if(str.Substring(i,1)==".")
					{
						e.Handled=true;
						return;
					}
				}
			}			
		}
	
		private void txtJe_Enter(object sender, System.EventArgs e)
		{
			// Browsing leaves the formatted text as it is. While editing, the symbol is removed so
			// the bare number can be typed over, so ￥12.50 becomes 12.50.
			if(txtJe.ReadOnly)
			{
				return;
			}	
			string str=txtJe.Text;//￥
			if(str.Length>0 && str.Substring(0,1)=="￥")
			{
				try
				{
					txtJe.Text=decimal.Parse(str.Substring(1)).ToString();//去掉￥字符
				}
				catch{}
			}
		}
		private void txtJe_Leave(object sender, System.EventArgs e)
		{
			
			if(txtJe.ReadOnly)
			{
				return;
			}
			string str=txtJe.Text;
			// Text that already starts with ￥ is left alone; bad input keeps focus in the box
			// after the message.
			if(str.Length>0 && str.Substring(0,1)!="￥")
			{
				try
				{
					txtJe.Text=string.Format("{0:c}",decimal.Parse(str));//显示￥字符
				}
				catch(Exception ee)
				{
					MessageBox.Show("\"金额\""+ee.Message);
					txtJe.Focus();
				}	
			}
		}
	
		private void btXz_Click(object sender, System.EventArgs e)
		{
			// The dialog gets this form; txtYgbh, txtXm and txtKh are public, so code holding the
			// form can write into them.
			Cygzzhxz frm=new Cygzzhxz(this);
			txtYgbh.Focus();
			frm.ShowDialog();
			
		}
		private void dataGrid1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// In add or insert mode a click must not load a row over the typed values. In modify
			// mode it loads the clicked row, and Modify then writes to whichever row is current.
			if(btOk.Enabled)
			{
				if(flag==0 || flag==2)//增加,不能单击行,否则替换txtBox中的信息
				{
					return;
				}
			}
			
			fill();//填充
			
			if(btOk.Enabled==false)
			{
				btPrv.Enabled=true;
				btNext.Enabled=true;
			}
		}

		private void btFirst_Click(object sender, System.EventArgs e)
		{
			dataGrid1.CurrentRowIndex=0;
			fill();
			btPrv.Enabled=false;
			btNext.Enabled=true;
		}

		private void btPrv_Click(object sender, System.EventArgs e)
		{
			// Index 0 cannot go lower, so the previous button is disabled there.
			if(dataGrid1.CurrentRowIndex<1)
			{
				dataGrid1.CurrentRowIndex=0;
				btPrv.Enabled=false;
			}
			else
			{
				dataGrid1.CurrentRowIndex--;
			}
			fill();			
			btNext.Enabled=true;

		}

		private void btNext_Click(object sender, System.EventArgs e)
		{
			// At the last row, the next button is disabled.
			if(dataGrid1.CurrentRowIndex>=dt.Rows.Count-1)
			{
				dataGrid1.CurrentRowIndex=dt.Rows.Count-1;
				btNext.Enabled=false;
			}
			else
			{
				dataGrid1.CurrentRowIndex++;
			}
			fill();
			btPrv.Enabled=true;
		}

		private void btLast_Click(object sender, System.EventArgs e)
		{
			dataGrid1.CurrentRowIndex=dt.Rows.Count-1;
			fill();
			btNext.Enabled=false;
			btPrv.Enabled=true;
		}

		private void txtYgbh_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);			
		}

		private void txtXm_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-clicking a box enters modify mode as the 修改 button does, then moves focus
			// back to the clicked box, since btUpdate_Click focuses txtYgbh.
			btUpdate_Click(null,null);			
			txtXm.Focus();
		}

		private void txtKh_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtKh.Focus();
		}

		private void txtJe_DoubleClick(object sender, System.EventArgs e)
		{
			btUpdate_Click(null,null);
			txtJe.Focus();
		}
		
	}
}
