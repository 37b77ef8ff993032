/*
 * Collects a title, trust mode, bill kind and settlement account for a new bill file. It rejects
 * empty fields and any trimmed title that already has a row in EBillInfo or EBillImport. It then
 * hides itself and shows Lrpjwjxx modally with those values and the owning Bjpjwj. Once that
 * dialog returns, the title is written to EBillImport if either table now holds it, and the owner
 * is refreshed before this form closes.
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
	/// 生成票据文件：输入文件标题、托管模式、票据种类和结算账号，标题未用过的，以增加方式打开票据录入窗体 Lrpjwjxx。
	/// </summary>
	public class Scpjwj : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labwjbt;
		private System.Windows.Forms.TextBox wjbt;
		private System.Windows.Forms.Label labtgmd;
		public System.Windows.Forms.TextBox tgmd;
		private System.Windows.Forms.Label labpjzl;
		public System.Windows.Forms.ComboBox pjzl;
		private System.Windows.Forms.Label labjszh;
		private System.Windows.Forms.ComboBox jszh;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private Bjpjwj hand;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Scpjwj(Bjpjwj hand)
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
			this.labwjbt = new System.Windows.Forms.Label();
			this.wjbt = new System.Windows.Forms.TextBox();
			this.labtgmd = new System.Windows.Forms.Label();
			this.tgmd = new System.Windows.Forms.TextBox();
			this.labpjzl = new System.Windows.Forms.Label();
			this.pjzl = new System.Windows.Forms.ComboBox();
			this.labjszh = new System.Windows.Forms.Label();
			this.jszh = new System.Windows.Forms.ComboBox();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labwjbt);
			this.groupBox1.Controls.Add(this.wjbt);
			this.groupBox1.Controls.Add(this.labtgmd);
			this.groupBox1.Controls.Add(this.tgmd);
			this.groupBox1.Controls.Add(this.labpjzl);
			this.groupBox1.Controls.Add(this.pjzl);
			this.groupBox1.Controls.Add(this.labjszh);
			this.groupBox1.Controls.Add(this.jszh);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(472, 140);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// labwjbt
			// 
			this.labwjbt.Location = new System.Drawing.Point(8, 16);
			this.labwjbt.Name = "labwjbt";
			this.labwjbt.Size = new System.Drawing.Size(88, 20);
			this.labwjbt.TabIndex = 0;
			this.labwjbt.Text = "文件标题：";
			this.labwjbt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// wjbt
			// 
			this.wjbt.Location = new System.Drawing.Point(96, 16);
			this.wjbt.Name = "wjbt";
			this.wjbt.Size = new System.Drawing.Size(200, 21);
			this.wjbt.TabIndex = 1;
			this.wjbt.MaxLength = 100;
			// 
			// labtgmd
			// 
			this.labtgmd.Location = new System.Drawing.Point(8, 46);
			this.labtgmd.Name = "labtgmd";
			this.labtgmd.Size = new System.Drawing.Size(88, 20);
			this.labtgmd.TabIndex = 2;
			this.labtgmd.Text = "托管模式：";
			this.labtgmd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tgmd
			// 
			this.tgmd.Location = new System.Drawing.Point(96, 46);
			this.tgmd.Name = "tgmd";
			this.tgmd.Size = new System.Drawing.Size(200, 21);
			this.tgmd.TabIndex = 3;
			// 
			// labpjzl
			// 
			this.labpjzl.Location = new System.Drawing.Point(8, 76);
			this.labpjzl.Name = "labpjzl";
			this.labpjzl.Size = new System.Drawing.Size(88, 20);
			this.labpjzl.TabIndex = 4;
			this.labpjzl.Text = "票据种类：";
			this.labpjzl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pjzl
			// 
			this.pjzl.Location = new System.Drawing.Point(96, 76);
			this.pjzl.Name = "pjzl";
			this.pjzl.Size = new System.Drawing.Size(200, 21);
			this.pjzl.TabIndex = 5;
			this.pjzl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.pjzl.Items.AddRange(new object[] {"银行承兑汇票", "商业承兑汇票"});
			// 
			// labjszh
			// 
			this.labjszh.Location = new System.Drawing.Point(8, 106);
			this.labjszh.Name = "labjszh";
			this.labjszh.Size = new System.Drawing.Size(88, 20);
			this.labjszh.TabIndex = 6;
			this.labjszh.Text = "结算账号：";
			this.labjszh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// jszh
			// 
			this.jszh.Location = new System.Drawing.Point(96, 106);
			this.jszh.Name = "jszh";
			this.jszh.Size = new System.Drawing.Size(200, 21);
			this.jszh.TabIndex = 7;
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(288, 148);
			this.ok.Name = "ok";
			this.ok.TabIndex = 1;
			this.ok.Text = "确定";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(384, 148);
			this.cancel.Name = "cancel";
			this.cancel.TabIndex = 2;
			this.cancel.Text = "取消";
			// 
			// Scpjwj
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(472, 180);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Scpjwj";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "生成票据文件";
			this.Load += new System.EventHandler(this.Scpjwj_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Scpjwj_Load(object sender, System.EventArgs e)
		{
			Fkzhgl.BindComboBox(jszh);
			// Preselects the first of the two bill kinds so the kind check in CheckHeader passes
			// unless the user changes it.
			pjzl.SelectedIndex = 0;
		}


		//文件标题是否已被票据文件或导入记录用过
		internal static bool ExistWJBT(string wjbt)
		{
			// Each query gets its own parameter object; OleDb binds "?" placeholders by position,
			// so the parameter names are only labels.
			OleDbParameter p1 = new OleDbParameter("@wjbt", wjbt), p2 = new OleDbParameter("@wjbt2", wjbt);
			// The || short-circuits, so EBillImport is counted only when EBillInfo has no row with
			// this title.
			return Convert.ToInt32(AccessDbHelper.ExecuteScalar("select count(*) from EBillInfo where FILE_NAME=?", p1)) > 0
				|| Convert.ToInt32(AccessDbHelper.ExecuteScalar("select count(*) from EBillImport where FILE_NAME=?", p2)) > 0;
		}

		private bool CheckHeader()
		{
			// Checks title, then kind, then account; the first empty one gets a warning and focus,
			// and false stops the OK handler.
			if (wjbt.Text.Trim().Length == 0)
			{
				MessageBox.Show("请输入文件标题！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				wjbt.Focus();
				return false;
			}
			if (pjzl.SelectedIndex < 0)
			{
				MessageBox.Show("请选择票据种类！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				pjzl.Focus();
				return false;
			}
			if (jszh.Text.Trim().Length == 0)
			{
				MessageBox.Show("请选择结算账号！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				jszh.Focus();
				return false;
			}
			return true;
		}

		//新文件还没有票据，以增加方式打开票据录入窗体，录入的第一张票据即生成该文件
		private void ok_Click(object sender, System.EventArgs e)
		{
			if (!CheckHeader())
				return;
			// The trimmed title is what gets checked, and the same trimmed value is passed on to
			// the entry form and the insert.
			if (ExistWJBT(wjbt.Text.Trim()))
			{
				MessageBox.Show("该标题已经存在，请重新输入！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				wjbt.Focus();
				return;
			}
			hand.flag = 1;
			// The form is hidden rather than closed so wjbt can still be read after ShowDialog
			// returns.
			this.Visible = false;
			new Lrpjwjxx(wjbt.Text.Trim(), tgmd.Text.Trim(), pjzl.Text, jszh.Text.Trim(), hand).ShowDialog();
			//录入了票据即生成了该文件，与导入一样在EBillImport中记下它的标题，导入不能再用
			if (ExistWJBT(wjbt.Text.Trim()))
				AccessDbHelper.ExecuteNonQuery("insert into EBillImport(FILE_NAME) values(?)", new OleDbParameter("@wjbt", wjbt.Text.Trim()));
			hand.SelectData();
			this.Close();
		}

	}
}
