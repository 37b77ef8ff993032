/*
 * Changes a user's password. The user is chosen from the YHXM names read from Login. The typed old
 * and new passwords both go through Encrypt.EncryptedPassword, and one parameterized update
 * replaces MM only where the stored value equals the encrypted old password.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace netbank
{
	/// <summary>
	/// 密码修改：核对所选用户（Login.YHXM）的原密码后，把新密码按 Encrypt.EncryptedPassword 存入 Login.MM。
	/// </summary>
	public class PassWordForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox yhxm;
		private System.Windows.Forms.TextBox ymm;
		private System.Windows.Forms.TextBox xmm;
		private System.Windows.Forms.TextBox qrmm;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PassWordForm()
		{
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.yhxm = new System.Windows.Forms.ComboBox();
			this.ymm = new System.Windows.Forms.TextBox();
			this.xmm = new System.Windows.Forms.TextBox();
			this.qrmm = new System.Windows.Forms.TextBox();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.qrmm);
			this.groupBox1.Controls.Add(this.xmm);
			this.groupBox1.Controls.Add(this.ymm);
			this.groupBox1.Controls.Add(this.yhxm);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(312, 152);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "用户名：";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 59);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "原密码：";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 91);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "新密码：";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 123);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "确认新密码：";
			// 
			// yhxm
			// 
			this.yhxm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.yhxm.Location = new System.Drawing.Point(112, 24);
			this.yhxm.Name = "yhxm";
			this.yhxm.Size = new System.Drawing.Size(176, 20);
			this.yhxm.TabIndex = 1;
			// 
			// ymm
			// 
			this.ymm.Location = new System.Drawing.Point(112, 56);
			this.ymm.Name = "ymm";
			this.ymm.PasswordChar = '*';
			this.ymm.Size = new System.Drawing.Size(176, 21);
			this.ymm.TabIndex = 3;
			this.ymm.Text = "";
			// 
			// xmm
			// 
			this.xmm.Location = new System.Drawing.Point(112, 88);
			this.xmm.Name = "xmm";
			this.xmm.PasswordChar = '*';
			this.xmm.Size = new System.Drawing.Size(176, 21);
			this.xmm.TabIndex = 5;
			this.xmm.Text = "";
			// 
			// qrmm
			// 
			this.qrmm.Location = new System.Drawing.Point(112, 120);
			this.qrmm.Name = "qrmm";
			this.qrmm.PasswordChar = '*';
			this.qrmm.Size = new System.Drawing.Size(176, 21);
			this.qrmm.TabIndex = 7;
			this.qrmm.Text = "";
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(144, 164);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(72, 24);
			this.ok.TabIndex = 8;
			this.ok.Text = "确定";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(224, 164);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(72, 24);
			this.cancel.TabIndex = 9;
			this.cancel.Text = "取消";
			// 
			// PassWordForm
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(312, 199);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PassWordForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "密码修改";
			this.Load += new System.EventHandler(this.PassWordForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void PassWordForm_Load(object sender, System.EventArgs e)
		{
			OleDbDataReader dr = AccessDbHelper.ExecuteReader("select YHXM from Login order by YHXM");
			while (dr.Read())
			{
				yhxm.Items.Add(dr.GetString(0));
			}
			dr.Close();
			// Preselects the first name when any exist, so yhxm.Text is not empty when ok is
			// pressed.
			if (yhxm.Items.Count > 0) yhxm.SelectedIndex = 0;
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			// The new and confirmation entries are compared as plain text before anything is
			// encrypted.
			if (xmm.Text != qrmm.Text)
			{
				MessageBox.Show("两次输入的新密码不一致！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				qrmm.Focus();
				return;
			}
			string oldPassword, newPassword;
			try
			{
				oldPassword = Encrypt.EncryptedPassword(ymm.Text);
				newPassword = Encrypt.EncryptedPassword(xmm.Text);
			}
			catch (OverflowException)
			{
				// An OverflowException from Encrypt.EncryptedPassword is reported to the user as a
				// message about allowed characters.
				MessageBox.Show("密码只能由字母、数字和符号组成！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			// OleDb parameters are positional, so they must follow the order of the ? marks: new
			// password, user name, old password.
			int n = AccessDbHelper.ExecuteNonQuery("update Login set MM=? where YHXM=? and MM=?",
				new OleDbParameter("@xmm",newPassword), new OleDbParameter("@yhxm",yhxm.Text), new OleDbParameter("@ymm",oldPassword));
			// Any affected-row count other than one, such as zero when the old password does not
			// match, is reported as a wrong old password.
			if (n != 1)
			{
				MessageBox.Show("原密码不正确！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				ymm.Focus();
				return;
			}
			MessageBox.Show("密码修改成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
			// Setting DialogResult closes a modally shown form and returns OK to the caller.
			this.DialogResult = DialogResult.OK;
		}
	}
}
