/*
 * Reads a delimited file of bills for one settlement account and one bill kind, and rearranges
 * each row into the column order Drpjwjmx saves. Load fills the account list and defaults the
 * separator and the kind. ok_Click checks that an account is chosen and reads 9 or 18 fields per
 * row through TxtFile.Read. It rejects the whole file at the first row of the wrong kind, then
 * hides this form, shows Drpjwjmx modally with this form passed along, and closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace netbank.Eptgl
{
	/// <summary>
	/// 导入票据文件：读入 Bjpjwj 导出格式的文本文件，按所选票据种类（银行承兑汇票 9 项、商业承兑汇票 18 项）建表，
	/// 连同托管模式、票据种类（Drpjwjmx 读 tgmd、pjzl）和结算账号交给 Drpjwjmx 保存。
	/// </summary>
	public class Drpjwj : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labzdfgf;
		private System.Windows.Forms.ComboBox zdfgf;
		private System.Windows.Forms.Label labdrwj;
		private System.Windows.Forms.TextBox drwj;
		private System.Windows.Forms.Label labqsdrhh;
		private System.Windows.Forms.TextBox qsdrhh;
		private System.Windows.Forms.Label labtgmd;
		public System.Windows.Forms.TextBox tgmd;
		private System.Windows.Forms.Label labpjzl;
		public System.Windows.Forms.ComboBox pjzl;
		private System.Windows.Forms.Label labjszh;
		private System.Windows.Forms.ComboBox jszh;
		private System.Windows.Forms.Button browse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private Bjpjwj hand;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Drpjwj(Bjpjwj hand)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.hand = hand;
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
			this.labzdfgf = new System.Windows.Forms.Label();
			this.zdfgf = new System.Windows.Forms.ComboBox();
			this.labdrwj = new System.Windows.Forms.Label();
			this.drwj = new System.Windows.Forms.TextBox();
			this.labqsdrhh = new System.Windows.Forms.Label();
			this.qsdrhh = new System.Windows.Forms.TextBox();
			this.labtgmd = new System.Windows.Forms.Label();
			this.tgmd = new System.Windows.Forms.TextBox();
			this.labpjzl = new System.Windows.Forms.Label();
			this.pjzl = new System.Windows.Forms.ComboBox();
			this.labjszh = new System.Windows.Forms.Label();
			this.jszh = new System.Windows.Forms.ComboBox();
			this.browse = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labzdfgf);
			this.groupBox1.Controls.Add(this.zdfgf);
			this.groupBox1.Controls.Add(this.labdrwj);
			this.groupBox1.Controls.Add(this.drwj);
			this.groupBox1.Controls.Add(this.labqsdrhh);
			this.groupBox1.Controls.Add(this.qsdrhh);
			this.groupBox1.Controls.Add(this.labtgmd);
			this.groupBox1.Controls.Add(this.tgmd);
			this.groupBox1.Controls.Add(this.labpjzl);
			this.groupBox1.Controls.Add(this.pjzl);
			this.groupBox1.Controls.Add(this.labjszh);
			this.groupBox1.Controls.Add(this.jszh);
			this.groupBox1.Controls.Add(this.browse);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(472, 200);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// labzdfgf
			// 
			this.labzdfgf.Location = new System.Drawing.Point(8, 16);
			this.labzdfgf.Name = "labzdfgf";
			this.labzdfgf.Size = new System.Drawing.Size(88, 20);
			this.labzdfgf.TabIndex = 0;
			this.labzdfgf.Text = "字段分隔符：";
			this.labzdfgf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zdfgf
			// 
			this.zdfgf.Location = new System.Drawing.Point(96, 16);
			this.zdfgf.Name = "zdfgf";
			this.zdfgf.Size = new System.Drawing.Size(200, 21);
			this.zdfgf.TabIndex = 1;
			this.zdfgf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.zdfgf.Items.AddRange(new object[] {"|", ",", "<Tab>"});
			// 
			// labdrwj
			// 
			this.labdrwj.Location = new System.Drawing.Point(8, 46);
			this.labdrwj.Name = "labdrwj";
			this.labdrwj.Size = new System.Drawing.Size(88, 20);
			this.labdrwj.TabIndex = 2;
			this.labdrwj.Text = "导入文件：";
			this.labdrwj.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// drwj
			// 
			this.drwj.Location = new System.Drawing.Point(96, 46);
			this.drwj.Name = "drwj";
			this.drwj.Size = new System.Drawing.Size(280, 21);
			this.drwj.TabIndex = 3;
			// 
			// labqsdrhh
			// 
			this.labqsdrhh.Location = new System.Drawing.Point(8, 76);
			this.labqsdrhh.Name = "labqsdrhh";
			this.labqsdrhh.Size = new System.Drawing.Size(88, 20);
			this.labqsdrhh.TabIndex = 4;
			this.labqsdrhh.Text = "起始导入行号：";
			this.labqsdrhh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// qsdrhh
			// 
			this.qsdrhh.Location = new System.Drawing.Point(96, 76);
			this.qsdrhh.Name = "qsdrhh";
			this.qsdrhh.Size = new System.Drawing.Size(200, 21);
			this.qsdrhh.TabIndex = 5;
			this.qsdrhh.Text = "1";
			// 
			// labtgmd
			// 
			this.labtgmd.Location = new System.Drawing.Point(8, 106);
			this.labtgmd.Name = "labtgmd";
			this.labtgmd.Size = new System.Drawing.Size(88, 20);
			this.labtgmd.TabIndex = 6;
			this.labtgmd.Text = "托管模式：";
			this.labtgmd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tgmd
			// 
			this.tgmd.Location = new System.Drawing.Point(96, 106);
			this.tgmd.Name = "tgmd";
			this.tgmd.Size = new System.Drawing.Size(200, 21);
			this.tgmd.TabIndex = 7;
			// 
			// labpjzl
			// 
			this.labpjzl.Location = new System.Drawing.Point(8, 136);
			this.labpjzl.Name = "labpjzl";
			this.labpjzl.Size = new System.Drawing.Size(88, 20);
			this.labpjzl.TabIndex = 8;
			this.labpjzl.Text = "票据种类：";
			this.labpjzl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pjzl
			// 
			this.pjzl.Location = new System.Drawing.Point(96, 136);
			this.pjzl.Name = "pjzl";
			this.pjzl.Size = new System.Drawing.Size(200, 21);
			this.pjzl.TabIndex = 9;
			this.pjzl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.pjzl.Items.AddRange(new object[] {"银行承兑汇票", "商业承兑汇票"});
			// 
			// labjszh
			// 
			this.labjszh.Location = new System.Drawing.Point(8, 166);
			this.labjszh.Name = "labjszh";
			this.labjszh.Size = new System.Drawing.Size(88, 20);
			this.labjszh.TabIndex = 10;
			this.labjszh.Text = "结算账号：";
			this.labjszh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// jszh
			// 
			this.jszh.Location = new System.Drawing.Point(96, 166);
			this.jszh.Name = "jszh";
			this.jszh.Size = new System.Drawing.Size(200, 21);
			this.jszh.TabIndex = 11;
			// 
			// browse
			// 
			this.browse.Location = new System.Drawing.Point(384, 45);
			this.browse.Name = "browse";
			this.browse.TabIndex = 20;
			this.browse.Text = "浏览";
			this.browse.Click += new System.EventHandler(this.browse_Click);
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(288, 208);
			this.ok.Name = "ok";
			this.ok.TabIndex = 1;
			this.ok.Text = "确定";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(384, 208);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 2;
			this.cancel.Text = "取消";
			// 
			// Drpjwj
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(472, 240);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Drpjwj";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "导入票据文件";
			this.Load += new System.EventHandler(this.Drpjwj_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Drpjwj_Load(object sender, System.EventArgs e)
		{
			Fkzhgl.BindComboBox(jszh);
			zdfgf.SelectedIndex = 0;
			pjzl.SelectedIndex = 0;
		}

		private void browse_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Filter = "文本文件(*.txt)|*.txt";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				drwj.Text = openFileDialog1.FileName;
			}
		}


		//导出格式的每行：票号|票据种类(0 银行承兑，1 商业承兑)|出票日|到期日|金额|出票人全称|收款人全称|其余各项；
		//按 Drpjwjmx 的列序建表：结算账号、票号、金额、出票人全称、收款人全称、其余各项、出票日、到期日
		private void ok_Click(object sender, System.EventArgs e)
		{
			// Checked before the file is read, because the account fills column 0 of every row.
			if (jszh.Text.Trim().Length == 0)
			{
				MessageBox.Show("请选择结算账号！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				jszh.Focus();
				return;
			}
			// The field count follows the kind: index 0 (银行承兑汇票) reads 9 fields and index 1 reads
			// 18. The same n sizes the table and bounds the copy loop below.
			int n = pjzl.SelectedIndex == 0 ? 9 : 18;
			ArrayList rows = TxtFile.Read(drwj, zdfgf, qsdrhh, n);
			if (rows == null)
				return;
			DataTable dt = new DataTable("Drpjwj");
			string[] names = n == 9 ? new string[] { "结算账号", "票号", "金额", "出票人全称", "收款人全称", "承兑行全称", "承兑行行号", "出票日", "到期日" }
				: new string[] { "结算账号", "票号", "金额", "出票人全称", "收款人全称", "承兑人全称", "承兑人账号", "开户行全称", "开户行行号", "保证人全称",
					"保证人账号", "保证人开户行名", "保证人开户行号", "保贴行行名", "保贴行行号", "被保证人全称", "出票日", "到期日" };
			foreach (string name in names)
			{
				dt.Columns.Add(name, typeof(string));
			}
			foreach (string[] zd in rows)
			{
				// Field 1 must equal the selected index as text, "0" or "1". The first mismatch
				// shows that bill's number and returns before Drpjwjmx opens, so no row of the
				// file is imported.
				if (zd[1].Trim() != pjzl.SelectedIndex.ToString())
				{
					MessageBox.Show("票号" + zd[0] + "的票据种类与所选票据种类不符！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return;
				}
				DataRow dr = dt.NewRow();
				dr[0] = jszh.Text.Trim();
				dr[1] = zd[0].Trim();
				dr[2] = zd[4].Trim();
				dr[3] = zd[5].Trim();
				dr[4] = zd[6].Trim();
				// Fields 7 to n-1 shift down two places into the kind's own columns, and the two
				// dates go last. For n=9, zd[7] and zd[8] land in dr[5] and dr[6] (承兑行全称, 承兑行行号),
				// and zd[2] and zd[3] fill dr[7] and dr[8].
				for (int i = 7; i < n; i++)
				{
					dr[i - 2] = zd[i].Trim();
				}
				dr[n - 2] = zd[2].Trim();
				dr[n - 1] = zd[3].Trim();
				dt.Rows.Add(dr);
			}
			this.Visible = false;
			new Drpjwjmx(dt, hand, this).ShowDialog();
			this.Close();
		}

	}
}
