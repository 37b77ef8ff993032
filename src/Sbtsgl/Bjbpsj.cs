/*
 * A dialog that lets the user browse, add, edit and delete rows of the Quotation table in an
 * Access database through OleDb, one record at a time in text boxes. It borrows the DataSet and
 * DataGrid from the opening Bpzlcl form, and keeps them in step by reloading the table after every
 * write and handing the new DataSet back to the opener. The field flag chooses between insert (0)
 * and update (1) when saving. The field rowNum is the current row index shared by navigation,
 * Fill, delete and update. Every save first checks required fields and byte-length limits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Text;

namespace netbank.Sbtsgl
{
	/// <summary>
	/// 编辑报盘数据
	/// </summary>
	public class Bjbpsj : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Button add;
		private System.Windows.Forms.Button edit;
		private System.Windows.Forms.Button delete;
		private System.Windows.Forms.Button save;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Button first;
		private System.Windows.Forms.Button last;
		private System.Windows.Forms.Button previous;
		private System.Windows.Forms.Button next;
		/// <summary>
		/// Current Quotation table. RefreshDataSet replaces it, so never keep a DataRow from it
		/// across a write.
		/// </summary>
		DataTable dt;
		DataSet ds;
		System.Windows.Forms.DataGrid dataGrid;
		Bpzlcl opener;
		private System.Windows.Forms.TextBox month;
		private System.Windows.Forms.ComboBox sjfs;
		private System.Windows.Forms.TextBox bpxh;
		private System.Windows.Forms.TextBox dwbh;
		private System.Windows.Forms.TextBox dwmc;
		private System.Windows.Forms.TextBox dwkhh;
		private System.Windows.Forms.TextBox dwkhhm;
		private System.Windows.Forms.TextBox dwzh;
		private System.Windows.Forms.TextBox yjje;
		/// <summary>
		/// 0 means Save inserts a new row, 1 means it updates the row at rowNum; set by add_Click
		/// and edit_Click.
		/// </summary>
		int flag=0;
		/// <summary>
		/// Index into dt of the displayed record; also used as the grid's CurrentRowIndex.
		/// </summary>
		int rowNum=0;
		private System.Windows.Forms.TextBox pos;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label total;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// ds and dataGrid are taken from the opener before the controls exist; dt is only assigned
		/// later in Bjbpsj_Load, so nothing may use dt before the form loads.
		/// </summary>
		public Bjbpsj(Bpzlcl opener)
		{
			this.opener=opener;
			ds=opener.ds;
			dataGrid=opener.dataGrid1;
			//
			// Windows 窗口设计器支持所必需的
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
			this.month = new System.Windows.Forms.TextBox();
			this.yjje = new System.Windows.Forms.TextBox();
			this.dwzh = new System.Windows.Forms.TextBox();
			this.dwkhhm = new System.Windows.Forms.TextBox();
			this.dwkhh = new System.Windows.Forms.TextBox();
			this.dwmc = new System.Windows.Forms.TextBox();
			this.dwbh = new System.Windows.Forms.TextBox();
			this.bpxh = new System.Windows.Forms.TextBox();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.sjfs = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.total = new System.Windows.Forms.Label();
			this.pos = new System.Windows.Forms.TextBox();
			this.next = new System.Windows.Forms.Button();
			this.previous = new System.Windows.Forms.Button();
			this.last = new System.Windows.Forms.Button();
			this.first = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.save = new System.Windows.Forms.Button();
			this.delete = new System.Windows.Forms.Button();
			this.edit = new System.Windows.Forms.Button();
			this.add = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.month);
			this.groupBox1.Controls.Add(this.yjje);
			this.groupBox1.Controls.Add(this.dwzh);
			this.groupBox1.Controls.Add(this.dwkhhm);
			this.groupBox1.Controls.Add(this.dwkhh);
			this.groupBox1.Controls.Add(this.dwmc);
			this.groupBox1.Controls.Add(this.dwbh);
			this.groupBox1.Controls.Add(this.bpxh);
			this.groupBox1.Controls.Add(this.dateTimePicker1);
			this.groupBox1.Controls.Add(this.sjfs);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(522, 176);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// month
			// 
			this.month.Location = new System.Drawing.Point(88, 48);
			this.month.MaxLength = 7;
			this.month.Name = "month";
			this.month.ReadOnly = true;
			this.month.Size = new System.Drawing.Size(136, 21);
			this.month.TabIndex = 18;
			this.month.Text = "";
			// 
			// yjje
			// 
			this.yjje.Location = new System.Drawing.Point(360, 112);
			this.yjje.Name = "yjje";
			this.yjje.Size = new System.Drawing.Size(136, 21);
			this.yjje.TabIndex = 17;
			this.yjje.Text = "";
			// 
			// dwzh
			// 
			this.dwzh.Location = new System.Drawing.Point(360, 48);
			this.dwzh.Name = "dwzh";
			this.dwzh.Size = new System.Drawing.Size(136, 21);
			this.dwzh.TabIndex = 16;
			this.dwzh.Text = "";
			// 
			// dwkhhm
			// 
			this.dwkhhm.Location = new System.Drawing.Point(360, 16);
			this.dwkhhm.Name = "dwkhhm";
			this.dwkhhm.Size = new System.Drawing.Size(136, 21);
			this.dwkhhm.TabIndex = 15;
			this.dwkhhm.Text = "";
			// 
			// dwkhh
			// 
			this.dwkhh.Location = new System.Drawing.Point(88, 144);
			this.dwkhh.Name = "dwkhh";
			this.dwkhh.Size = new System.Drawing.Size(136, 21);
			this.dwkhh.TabIndex = 14;
			this.dwkhh.Text = "";
			// 
			// dwmc
			// 
			this.dwmc.Location = new System.Drawing.Point(88, 112);
			this.dwmc.Name = "dwmc";
			this.dwmc.Size = new System.Drawing.Size(136, 21);
			this.dwmc.TabIndex = 13;
			this.dwmc.Text = "";
			// 
			// dwbh
			// 
			this.dwbh.Location = new System.Drawing.Point(88, 80);
			this.dwbh.Name = "dwbh";
			this.dwbh.Size = new System.Drawing.Size(136, 21);
			this.dwbh.TabIndex = 12;
			this.dwbh.Text = "";
			// 
			// bpxh
			// 
			this.bpxh.Location = new System.Drawing.Point(88, 16);
			this.bpxh.Name = "bpxh";
			this.bpxh.Size = new System.Drawing.Size(136, 21);
			this.bpxh.TabIndex = 11;
			this.bpxh.Text = "";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.CustomFormat = "yyyy-M";
			this.dateTimePicker1.Location = new System.Drawing.Point(88, 48);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(152, 21);
			this.dateTimePicker1.TabIndex = 10;
			this.dateTimePicker1.Click += new System.EventHandler(this.dateTimePicker1_Click);
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
			// 
			// sjfs
			// 
			this.sjfs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sjfs.Items.AddRange(new object[] {
														"银行托收",
														"转帐",
														"自缴"});
			this.sjfs.Location = new System.Drawing.Point(360, 80);
			this.sjfs.Name = "sjfs";
			this.sjfs.Size = new System.Drawing.Size(152, 20);
			this.sjfs.TabIndex = 9;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(288, 112);
			this.label9.Name = "label9";
			this.label9.TabIndex = 8;
			this.label9.Text = "应缴金额：";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(288, 80);
			this.label8.Name = "label8";
			this.label8.TabIndex = 7;
			this.label8.Text = "收缴方式：";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(288, 48);
			this.label7.Name = "label7";
			this.label7.TabIndex = 6;
			this.label7.Text = "单位账号：";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(264, 16);
			this.label6.Name = "label6";
			this.label6.TabIndex = 5;
			this.label6.Text = "单位开户户名：";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 144);
			this.label5.Name = "label5";
			this.label5.TabIndex = 4;
			this.label5.Text = "单位开户行：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(20, 112);
			this.label4.Name = "label4";
			this.label4.TabIndex = 3;
			this.label4.Text = "单位名称：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(20, 80);
			this.label3.Name = "label3";
			this.label3.TabIndex = 2;
			this.label3.Text = "单位编号：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 48);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "结算月：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "报盘序号：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.total);
			this.groupBox2.Controls.Add(this.pos);
			this.groupBox2.Controls.Add(this.next);
			this.groupBox2.Controls.Add(this.previous);
			this.groupBox2.Controls.Add(this.last);
			this.groupBox2.Controls.Add(this.first);
			this.groupBox2.Controls.Add(this.cancel);
			this.groupBox2.Controls.Add(this.save);
			this.groupBox2.Controls.Add(this.delete);
			this.groupBox2.Controls.Add(this.edit);
			this.groupBox2.Controls.Add(this.add);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 176);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(522, 88);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// total
			// 
			this.total.Location = new System.Drawing.Point(443, 51);
			this.total.Name = "total";
			this.total.Size = new System.Drawing.Size(77, 23);
			this.total.TabIndex = 11;
			this.total.Text = "条";
			this.total.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pos
			// 
			this.pos.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.pos.Location = new System.Drawing.Point(414, 54);
			this.pos.Name = "pos";
			this.pos.Size = new System.Drawing.Size(34, 14);
			this.pos.TabIndex = 9;
			this.pos.Text = "";
			// 
			// next
			// 
			this.next.Location = new System.Drawing.Point(304, 48);
			this.next.Name = "next";
			this.next.TabIndex = 8;
			this.next.Text = "下一条";
			this.next.Click += new System.EventHandler(this.next_Click);
			// 
			// previous
			// 
			this.previous.Location = new System.Drawing.Point(208, 48);
			this.previous.Name = "previous";
			this.previous.TabIndex = 7;
			this.previous.Text = "上一条";
			this.previous.Click += new System.EventHandler(this.previous_Click);
			// 
			// last
			// 
			this.last.Location = new System.Drawing.Point(112, 48);
			this.last.Name = "last";
			this.last.TabIndex = 6;
			this.last.Text = "尾记录";
			this.last.Click += new System.EventHandler(this.last_Click);
			// 
			// first
			// 
			this.first.Location = new System.Drawing.Point(16, 48);
			this.first.Name = "first";
			this.first.TabIndex = 5;
			this.first.Text = "首记录";
			this.first.Click += new System.EventHandler(this.first_Click);
			// 
			// cancel
			// 
			this.cancel.Location = new System.Drawing.Point(400, 16);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 4;
			this.cancel.Text = "取消";
			this.cancel.Click += new System.EventHandler(this.cancel_Click);
			// 
			// save
			// 
			this.save.Location = new System.Drawing.Point(304, 16);
			this.save.Name = "save";
			this.save.TabIndex = 3;
			this.save.Text = "保存";
			this.save.Click += new System.EventHandler(this.save_Click);
			// 
			// delete
			// 
			this.delete.Location = new System.Drawing.Point(208, 16);
			this.delete.Name = "delete";
			this.delete.TabIndex = 2;
			this.delete.Text = "删除";
			this.delete.Click += new System.EventHandler(this.delete_Click);
			// 
			// edit
			// 
			this.edit.Location = new System.Drawing.Point(112, 16);
			this.edit.Name = "edit";
			this.edit.TabIndex = 1;
			this.edit.Text = "修改";
			this.edit.Click += new System.EventHandler(this.edit_Click);
			// 
			// add
			// 
			this.add.Location = new System.Drawing.Point(16, 16);
			this.add.Name = "add";
			this.add.TabIndex = 0;
			this.add.Text = "增加";
			this.add.Click += new System.EventHandler(this.add_Click);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(400, 51);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 23);
			this.label10.TabIndex = 10;
			this.label10.Text = "第";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Bjbpsj
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(522, 271);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Bjbpsj";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "编辑报盘数据";
			this.TopMost = true;
			this.Click += new System.EventHandler(this.Bjbpsj_Click);
			this.Load += new System.EventHandler(this.Bjbpsj_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Bjbpsj_Load(object sender, System.EventArgs e)
		{
			//月份初始值为系统时间
			month.Text=dateTimePicker1.Value.Year.ToString()+"-"+dateTimePicker1.Value.Month.ToString();
			month.BackColor=SystemColors.Info;
			dt=ds.Tables[0];
			// Starts on whatever row the opener's grid has selected, then shows it read-only.
			rowNum=dataGrid.CurrentRowIndex;
			Fill(rowNum);
			EditModel(false);
		}

		/// <summary>
		/// Enters add mode with blank fields. After each successful save the form stays in add
		/// mode, so several rows can be entered in a row; the button labelled 结束 closes the form.
		/// </summary>
		private void add_Click(object sender, System.EventArgs e)
		{
			flag=0;
			EditModel(true);
			Clear();
			bpxh.Focus();
			cancel.Text="结束";
		}

		private void edit_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可修改！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			flag=1;
			// edit is disabled while editing, so this mostly guards a repeat click; flag is still
			// set to 1 first.
			if(save.Enabled) return;
			EditModel(true);
			bpxh.Focus();
			cancel.Text="取消";
		}

		private void delete_Click(object sender, System.EventArgs e)
		{
			if(dt.Rows.Count==0)
			{
				MessageBox.Show("无记录可删删除！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			DialogResult dr=MessageBox.Show("确定要删除该条记录吗？","警告",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if(dr==DialogResult.Yes)
			{
				// Column 0 of dt is the 编号 key, as loaded by RefreshDataSet.
				string strSql="delete from Quotation where 编号="+dt.Rows[rowNum][0].ToString();
				AccessDbHelper.ExecuteNonQuery(strSql);
				RefreshDataSet();
				// Stays on the same index, which now shows the following row, except at the last
				// row, where it steps back one. If the table is now empty, Fill blanks the fields.
				if(rowNum>=1)rowNum--;
				Fill(rowNum);
			}
		}

		/// <summary>
		/// Checks fields in screen order and stops at the first failure, focusing the offending
		/// box. Only 应缴金额 and 单位开户户名 may be empty.
		/// </summary>
		private void save_Click(object sender, System.EventArgs e)
		{
			//　错误检查
			if(bpxh.Text.Trim().Length==0)
			{
				MessageBox.Show("报盘序号不可为空！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				bpxh.Focus();
				return;
			}
			// 报盘序号 is limited by character count, while the other limits go through GetStrLength
			// and count bytes.
			if(bpxh.Text.Trim().Length>2)
			{
				MessageBox.Show("报盘序号不可超过2个字符！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				bpxh.Focus();
				return;
			}
			if(month.Text.Trim().Length==0)
			{
				MessageBox.Show("结算月不可为空！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				month.Focus();
				return;
			}
			if(dwbh.Text.Trim().Length==0)
			{
				MessageBox.Show("单位编号不可为空！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				dwbh.Focus();
				return;
			}
			if(GetStrLength(dwbh.Text.Trim())>12)
			{
				MessageBox.Show("单位编号不可超过12个字符！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				dwbh.Focus();
				return;
			}
			if(dwmc.Text.Trim().Length==0)
			{
				MessageBox.Show("单位名称不可为空！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				dwmc.Focus();
				return;
			}
			if(GetStrLength(dwmc.Text.Trim())>60)
			{
				MessageBox.Show("单位名称不可超过60个字符！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				dwmc.Focus();
				return;
			}
			if(dwkhh.Text.Trim().Length==0)
			{
				MessageBox.Show("单位开户行不可为空！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				dwkhh.Focus();
				return;
			}
			if(GetStrLength(dwkhh.Text.Trim())>50)
			{
				MessageBox.Show("单位开户行不可超过50个字符！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				dwkhh.Focus();
				return;
			}
			if(GetStrLength(dwkhhm.Text.Trim())>50)
			{
				MessageBox.Show("单位开户户名不可超过50个字符！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				dwkhhm.Focus();
				return;
			}
			if(dwzh.Text.Trim().Length==0)
			{
				MessageBox.Show("单位账号不可为空！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				dwzh.Focus();
				return;
			}
			if(GetStrLength(dwzh.Text.Trim())>40)
			{
				MessageBox.Show("单位账号不可超过40个字符！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				dwzh.Focus();
				return;
			}
			if(sjfs.Text.Trim().Length==0)
			{
				MessageBox.Show("请选择收缴方式！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			if(GetStrLength(yjje.Text.Trim())>13)
			{
				MessageBox.Show("对不起！您所输入的金额位数不可超过13个字符！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				yjje.Focus();
				return;
			}
			// On insert, a duplicate 报盘序号 or a database error leaves the entered values in place
			// for correction.
			if(flag==0)
			{
				if(ExistBPXH())return;
				if(!DbInsert())return;
				RefreshDataSet();
				// The new row is assumed to load last, so the position points at the end of the
				// reloaded table.
				rowNum=dt.Rows.Count-1;
				Clear();
			}
			else
			{
				// On edit, the duplicate check is skipped when 报盘序号 is unchanged; otherwise the
				// row's own value would count as a clash.
				if(bpxh.Text.Trim()!=dt.Rows[rowNum][1].ToString() && ExistBPXH())return;
				if(!DbUpdate())return;
				RefreshDataSet();
				EditModel(false);
				Fill(rowNum);
			}
			// Makes the opener reload its own view, then reselects the same index in its grid.
			opener.SelectData();
			opener.dataGrid1.CurrentRowIndex=rowNum;
		}

		private void first_Click(object sender, System.EventArgs e)
		{
			rowNum=0;
			Fill(rowNum);
			previous.Enabled=false;
			next.Enabled=true;
		}

		private void last_Click(object sender, System.EventArgs e)
		{
			rowNum=dt.Rows.Count-1;
			Fill(rowNum);
			next.Enabled=false;
			previous.Enabled=true;
		}

		/// <summary>
		/// Decrements rowNum, but not below 0, and disables previous once row 0 is reached. next is
		/// always re-enabled because moving back leaves a row ahead.
		/// </summary>
		private void previous_Click(object sender, System.EventArgs e)
		{
			if(rowNum<1)
			{
				rowNum=0;
				previous.Enabled=false;
			}
			else
			{
				rowNum--;
				if(rowNum==0)previous.Enabled=false;
			}
			Fill(rowNum);
			next.Enabled=true;
		}

		/// <summary>
		/// Mirror of previous_Click: clamps at the last index and disables next there.
		/// </summary>
		private void next_Click(object sender, System.EventArgs e)
		{
			if(rowNum>=dt.Rows.Count-1)
			{
				rowNum=dt.Rows.Count-1;
				next.Enabled=false;
			}
			else
			{
				rowNum++;
				if(rowNum==dt.Rows.Count-1)	next.Enabled=false;
			}
			Fill(rowNum);
			previous.Enabled=true;
		}

		/// <summary>
		/// Closes the form in both modes; unsaved edits are dropped without a prompt.
		/// </summary>
		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// true unlocks the entry fields and allows only Save and Cancel; false locks the fields
		/// and re-enables the record buttons. Background colours follow the mode: white for
		/// editable, the Info colour for read-only.
		/// </summary>
		private void EditModel(bool val)
		{
			add.Enabled=!val;
			edit.Enabled=!val;
			delete.Enabled=!val;
			first.Enabled=!val;
			last.Enabled=!val;
			previous.Enabled=!val;
			next.Enabled=!val;
			save.Enabled=val;
			cancel.Enabled=val;          
			bpxh.ReadOnly=!val;
			dwbh.ReadOnly=!val;          
			dwmc.ReadOnly=!val;
			dwkhh.ReadOnly=!val;
			dwzh.ReadOnly=!val;
			sjfs.Enabled=val;
			yjje.ReadOnly=!val;
			if(val)
			{
				bpxh.BackColor=Color.White;
				month.BackColor=Color.White;
				dwbh.BackColor=Color.White;
				dwmc.BackColor=Color.White;
				dwkhh.BackColor=Color.White;
				dwkhhm.BackColor=Color.White;
				dwzh.BackColor=Color.White;
				sjfs.BackColor=Color.White;
				yjje.BackColor=Color.White;
			}
			else
			{
				bpxh.BackColor=SystemColors.Info;
				month.BackColor=SystemColors.Info;
				dwbh.BackColor=SystemColors.Info;
				dwmc.BackColor=SystemColors.Info;
				dwkhh.BackColor=SystemColors.Info;
				dwkhhm.BackColor=SystemColors.Info;
				dwzh.BackColor=SystemColors.Info;
				sjfs.BackColor=SystemColors.Info;
				yjje.BackColor=SystemColors.Info;
			}
		}

		/// <summary>
		/// The settlement month is not blanked but reset from the date picker, because month is
		/// read-only and only the picker sets it.
		/// </summary>
		private void Clear()
		{
			bpxh.Clear();
			//结算月取日期选择框当前的月份
			month.Text=dateTimePicker1.Value.Year.ToString()+"-"+dateTimePicker1.Value.Month.ToString();
			dwbh.Clear();
			dwmc.Clear();
			dwkhh.Clear();
			dwkhhm.Clear();
			dwzh.Clear();
			sjfs.SelectedIndex=-1;
			yjje.Clear();
		}
		/// <summary>
		/// 返回字符串所占字节数
		/// </summary>
		/// <param name="str">字符串</param>
		/// <returns></returns>
		private int GetStrLength(string str)
		{
			// Counts bytes in the system ANSI code page rather than characters. On a double-byte
			// code page, six Chinese characters give 12 bytes and already reach the 单位编号 limit of
			// 12.
			return Encoding.Default.GetByteCount(str);
		}

		private bool ExistBPXH()
		{
			// An empty number counts as existing, so it blocks saving.
			if(bpxh.Text.Trim()=="") return true;
			string strSql="select 报盘序号 from Quotation where 报盘序号=@bpxh";
			OleDbConnection connection=new OleDbConnection(AccessDbHelper.strConn);
			OleDbCommand cmd=new OleDbCommand(strSql,connection);
			cmd.Parameters.Add(new OleDbParameter("@bpxh",OleDbType.Char,50));
			cmd.Parameters["@bpxh"].Value=bpxh.Text.Trim();
			try
			{
				connection.Open();
				OleDbDataReader reader=cmd.ExecuteReader();
				// Any returned row means the number is taken; the message is shown and the method
				// returns true at once.
				while(reader.Read())
				{
					MessageBox.Show("该报盘序号已存在！请更换报盘序号！","警告",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					bpxh.Focus();
					return true;
				}
			}
			finally
			{
				connection.Close();
			}
			return false;
		}

		/// <summary>
		/// Runs the given INSERT or UPDATE text with the nine field values. OleDb binds parameters
		/// by position, not by name, so the Add calls must stay in the same order as the
		/// placeholders in DbInsert and DbUpdate.
		/// </summary>
		private bool DbHelper(string strSql)
		{
			string strCon=AccessDbHelper.strConn;
			OleDbConnection connection=new OleDbConnection(strCon);
			OleDbCommand cmd=new OleDbCommand(strSql,connection);
			cmd.Parameters.Add(new OleDbParameter("@bpxh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@month",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@dwbh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@dwmc",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@dwkhh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@dwkhhm",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@dwzh",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@sjfs",OleDbType.Char,50));
			cmd.Parameters.Add(new OleDbParameter("@yjje",OleDbType.Char,50));
			cmd.Parameters["@bpxh"].Value=bpxh.Text.Trim();
			cmd.Parameters["@month"].Value=month.Text.Trim();
			cmd.Parameters["@dwbh"].Value=dwbh.Text.Trim();
			cmd.Parameters["@dwmc"].Value=dwmc.Text.Trim();
			cmd.Parameters["@dwkhh"].Value=dwkhh.Text.Trim();
			cmd.Parameters["@dwkhhm"].Value=dwkhhm.Text.Trim();
			cmd.Parameters["@dwzh"].Value=dwzh.Text.Trim();
			cmd.Parameters["@sjfs"].Value=sjfs.Text.Trim();
			cmd.Parameters["@yjje"].Value=yjje.Text.Trim();
			try
			{
				connection.Open();
				cmd.ExecuteNonQuery();
				return true;
			}
			catch(OleDbException ex)
			{
				// Database errors are shown and reported to the caller, which then keeps the
				// entered values.
				MessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				connection.Close();
			}
		}

		private bool DbInsert()
		{
			// Placeholder order here matches the parameter order added in DbHelper.
			string strSql="insert into Quotation(报盘序号,结算月,单位编号,单位名称,单位开户行,单位开户户名,单位账号,收缴方式,应缴金额)"+
			"values(@bpxh,@month,@dwbh,@dwmc,@dwkhh,@dwkhhm,@dwzh,@sjfs,@yjje)";
			return DbHelper(strSql);
			
		}

		private bool DbUpdate()
		{
			// The key comes from the row at rowNum, so rowNum must still point at the edited row
			// when this runs.
			string strSql="update Quotation "+
				"set 报盘序号=@bpxh "+
				",结算月=@month "+
				",单位编号=@dwbh "+
				",单位名称=@dwmc "+
				",单位开户行=@dwkhh "+
				",单位开户户名=@dwkhhm "+
				",单位账号=@dwzh "+
				",收缴方式=@sjfs"+
				",应缴金额=@yjje "+
				"where 编号="+dt.Rows[rowNum][0].ToString();
			return DbHelper(strSql);
		}

		/// <summary>
		/// Reloads the whole table, with 编号 as column 0 so the indexes used by Fill and the key
		/// lookups stay valid. The new DataSet is rebound to the grid and shared back with the
		/// opener.
		/// </summary>
		private void RefreshDataSet()
		{
			string strSql="select 编号,报盘序号,结算月,单位编号,单位名称,单位开户行,单位开户户名,单位账号,收缴方式,应缴金额 from Quotation";
			ds=AccessDbHelper.ExecuteDataSet(strSql);
			dataGrid.DataSource=ds.Tables[0];
			dt=ds.Tables[0];
			opener.ds=ds;
		}
		//显示记录位置及记录总数
		private void ShowPosition(int m)
		{
			// Converts to a 1-based position: m = 0 with 5 rows shows "1" and "条 共有5条" next to the
			// "第" label.
			int n=m+1;
			pos.Text=n.ToString();
			total.Text="条 共有"+dt.Rows.Count.ToString()+"条";
		}
		//把记录集填入各Text窗口
		private void Fill(int m)
		{
			// With no rows the fields are blanked and the position still shows m + 1 with a total
			// of 0.
			if(dt.Rows.Count==0)
			{
				bpxh.Text="";
				month.Text="";
				dwbh.Text="";
				dwmc.Text="";
				dwkhh.Text="";
				dwkhhm.Text="";
				dwzh.Text="";
				sjfs.Text="";
				yjje.Text="";
				ShowPosition(m);
				return;
			}
			try
			{
				DataRow row=dt.Rows[m];
				// Moves the grid selection with the form so both show the same record. An
				// out-of-range m is caught below and only reported.
				dataGrid.CurrentRowIndex=m;
				bpxh.Text=row[1].ToString();
				month.Text=row[2].ToString();
				dwbh.Text=row[3].ToString();
				dwmc.Text=row[4].ToString();
				dwkhh.Text=row[5].ToString();
				dwkhhm.Text=row[6].ToString();
				dwzh.Text=row[7].ToString();
				sjfs.Text=row[8].ToString();
				yjje.Text=row[9].ToString();
				ShowPosition(m);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
		private void SelectData()
		{
			string strSql="select 报盘序号,结算月,单位编号,单位名称,单位开户行,单位开户户名,单位账号,收缴方式,应缴金额 from Quotation order by 报盘序号";
			ds=AccessDbHelper.ExecuteDataSet(strSql);
			dt=ds.Tables[0];
			int pos=opener.dataGrid1.CurrentRowIndex;
			
			opener.dataGrid1.CurrentRowIndex=pos;

		}

		private void Bjbpsj_Click(object sender, System.EventArgs e)
		{
		}

		private void dateTimePicker1_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The month is built without zero padding, so month 3 gives "-3", not "-03".
		/// </summary>
		private void dateTimePicker1_ValueChanged(object sender, System.EventArgs e)
		{
			month.Text=dateTimePicker1.Value.Year.ToString()+"-"+dateTimePicker1.Value.Month.ToString();
		}
	}
}
