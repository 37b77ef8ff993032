/*
 * Imports a salary instruction from a delimited text file into Salarys, one header row per title,
 * and into Salary, one row per employee. ok_Click reads the file through TxtFile.Read with four
 * fields per line. It checks that the title is non-empty and unused and that an account is chosen,
 * inserts the header, then passes each line to DbHelper with its 1-based sequence number. The
 * first failing line ends the loop and removes everything stored under the title. Once the header
 * is inserted, the opening Gzzlgl form is reloaded, its last row is selected and the dialog
 * closes, whether or not the import succeeded.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Globalization;

namespace netbank
{
	/// <summary>
	/// 导入工资指令：读入导出格式的文本文件（首行为栏目名，其后每行 员工编号,姓名,卡号,实发工资），
	/// 以新的指令标题和付款账号存入 Salarys，各行按文件顺序（顺序号 1..n）存入 Salary，遇到第一条错误即停止。
	/// </summary>
	public class Drgzzl : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.ComboBox zdfgf;
		private System.Windows.Forms.TextBox drwj;
		private System.Windows.Forms.TextBox qsdrhh;
		private System.Windows.Forms.Button browse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Owning list form. ok_Click reloads it and refreshes its details after the import.
		/// </summary>
		private Gzzlgl opener;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Drgzzl(Gzzlgl opener)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.qsdrhh = new System.Windows.Forms.TextBox();
			this.drwj = new System.Windows.Forms.TextBox();
			this.zdfgf = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.browse = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.browse);
			this.groupBox1.Controls.Add(this.qsdrhh);
			this.groupBox1.Controls.Add(this.drwj);
			this.groupBox1.Controls.Add(this.zdfgf);
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(472, 176);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// qsdrhh
			// 
			this.qsdrhh.Location = new System.Drawing.Point(96, 80);
			this.qsdrhh.Name = "qsdrhh";
			this.qsdrhh.TabIndex = 6;
			this.qsdrhh.Text = "2";
			// 
			// drwj
			// 
			this.drwj.Location = new System.Drawing.Point(96, 48);
			this.drwj.Name = "drwj";
			this.drwj.Size = new System.Drawing.Size(280, 21);
			this.drwj.TabIndex = 5;
			this.drwj.Text = "";
			// 
			// zdfgf
			// 
			this.zdfgf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zdfgf.Items.AddRange(new object[] {
														"|",
														",",
														"<Tab>"});
			this.zdfgf.Location = new System.Drawing.Point(96, 16);
			this.zdfgf.Name = "zdfgf";
			this.zdfgf.Size = new System.Drawing.Size(80, 20);
			this.zdfgf.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 80);
			this.label3.Name = "label3";
			this.label3.TabIndex = 2;
			this.label3.Text = "起始导入行号：";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(20, 112);
			this.label4.Name = "label4";
			this.label4.TabIndex = 9;
			this.label4.Text = "指令标题：";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(96, 112);
			this.textBox1.MaxLength = 50;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(280, 21);
			this.textBox1.TabIndex = 10;
			this.textBox1.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(20, 144);
			this.label5.Name = "label5";
			this.label5.TabIndex = 11;
			this.label5.Text = "付款账号：";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(96, 144);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(280, 20);
			this.comboBox1.TabIndex = 12;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 48);
			this.label2.Name = "label2";
			this.label2.TabIndex = 1;
			this.label2.Text = "导入文件：";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(20, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "字段分隔符：";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(288, 184);
			this.ok.Name = "ok";
			this.ok.TabIndex = 1;
			this.ok.Text = "确定";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(384, 184);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 2;
			this.cancel.Text = "取消";
			// 
			// browse
			// 
			this.browse.Location = new System.Drawing.Point(384, 48);
			this.browse.Name = "browse";
			this.browse.TabIndex = 8;
			this.browse.Text = "浏览";
			this.browse.Click += new System.EventHandler(this.browse_Click);
			// 
			// Drgzzl
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(472, 215);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Drgzzl";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "导入工资指令";
			this.Load += new System.EventHandler(this.Drgzzl_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Drgzzl_Load(object sender, System.EventArgs e)
		{
			// Index 1 selects the comma separator.
			zdfgf.SelectedIndex=1;
			Fkzhgl.BindComboBox(comboBox1);
		}

		private void browse_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter="文本文件(*.txt)|*.txt";
			if(openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				this.drwj.Text=openFileDialog1.FileName;
			}
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			// 4 is the number of fields each line must have. A null result ends the click with no
			// further checks.
			ArrayList rows=TxtFile.Read(drwj,zdfgf,qsdrhh,4);
			if(rows==null)
				return;
			string zlbt=textBox1.Text.Trim();
			if(zlbt.Length==0)
			{
				MessageBox.Show("标题不能为空！","提示");
				textBox1.Focus();
				return;
			}
			// A title links an instruction across Salarys and Salary, so a title that already
			// exists is refused.
			if(Convert.ToInt32(AccessDbHelper.ExecuteScalar("select count(*) from Salarys where 指令标题=?",new OleDbParameter("@zlbt",zlbt)))>0)
			{
				MessageBox.Show("该标题已经存在，请换个标题！","提示");
				textBox1.Focus();
				return;
			}
			if(comboBox1.Text.Trim()=="")
			{
				MessageBox.Show("请选择付款账号","提示");
				comboBox1.Focus();
				return;
			}
			// If the header insert returns -1, the click ends with nothing imported and the opener
			// is not refreshed.
			if(AccessDbHelper.ExecuteNonQuery("insert into Salarys(指令标题,付款账号) values(?,?)",
				new OleDbParameter("@zlbt",zlbt),new OleDbParameter("@fkzh",comboBox1.Text.Trim()))==-1)
				return;
			Fkzhgl.Add_fkzh(comboBox1.Text);
			bool ok=true;
			// ok is part of the loop condition, so the first failure stops any further lines from
			// being read. i + 1 becomes the sequence number, so the third line gets 3.
			for(int i=0;i<rows.Count && ok;i++)
			{
				ok=DbHelper(zlbt,(string[])rows[i],i+1);
				if(!ok)
				{
					MessageBox.Show("在导入第"+(i+1)+"条时出现异常，导入终止！","提示");
					//撤销本次导入，该标题可重新导入
					AccessDbHelper.ExecuteNonQuery("delete from Salary where 指令标题=?",new OleDbParameter("@zlbt",zlbt));
					AccessDbHelper.ExecuteNonQuery("delete from Salarys where 指令标题=?",new OleDbParameter("@zlbt",zlbt));
				}
			}
			if(ok)
			{
				MessageBox.Show("导入成功!","成功");
			}
			// Runs after a success and after a rolled-back failure alike, so the opener always
			// shows the current table.
			opener.SelectData();
			opener.dataGrid1.CurrentRowIndex=opener.ds.Tables[0].Rows.Count-1;
			opener.fillData();
			this.Close();
		}

		//一行工资：员工编号,姓名,卡号,金额
		private bool DbHelper(string zlbt,string[] zd,int sxh)
		{
			// The first three fields must be non-empty after trimming. The message names the first
			// empty one.
			string[] names=new string[]{"员工编号","姓名","卡号"};
			for(int i=0;i<3;i++)
			{
				if(zd[i].Trim().Length==0)
				{
					MessageBox.Show(names[i]+"不能为空","提示");
					return false;
				}
			}
			decimal je;
			// NumberStyles.Number with the current culture accepts group separators and a sign, so
			// "1,234.50" parses to 1234.50 in a culture that uses those symbols. Negative amounts
			// are refused.
			if(!decimal.TryParse(zd[3].Trim(),NumberStyles.Number,CultureInfo.CurrentCulture,out je) || je<0)
			{
				MessageBox.Show("金额格式不对！","错误");
				return false;
			}
			// Any result other than -1 counts as success. Every text field is stored trimmed.
			return AccessDbHelper.ExecuteNonQuery("insert into Salary(指令标题,员工编号,姓名,卡号,金额,顺序号) values(?,?,?,?,?,?)",
				new OleDbParameter("@zlbt",zlbt),new OleDbParameter("@ygbh",zd[0].Trim()),new OleDbParameter("@xm",zd[1].Trim()),
				new OleDbParameter("@kh",zd[2].Trim()),new OleDbParameter("@je",je),new OleDbParameter("@sxh",sxh))!=-1;
		}
	}
}
