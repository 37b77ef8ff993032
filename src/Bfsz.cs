/*
 * Edits the backup settings in Bak.ini through the Win32 private-profile functions. On load it
 * reads Path and Checked into the text box and check box. If the file or a key is missing, it uses
 * the BackUp folder under the program directory and 1. Browse seeds the folder picker with the
 * current text. OK normalises and validates the path, writes both keys, and closes the dialog with
 * DialogResult.OK. Cancel closes through the button's own DialogResult and writes nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace netbank
{
	/// <summary>
	/// 备份设置：程序目录下 Bak.ini 的 [Bak] 节，备份文件夹 Path 和退出时是否提示备份 Checked（1 或 0）。
	/// lastFileName 由主窗体的数据库备份写入，这里不动它。
	/// </summary>
	public class Bfsz : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox bflj;
		private System.Windows.Forms.Button browse;
		private System.Windows.Forms.CheckBox tcts;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		/// <summary>
		/// Built once per instance from the startup folder, so Load and OK always read and write
		/// the same file.
		/// </summary>
		private string iniPath = Application.StartupPath + @"\Bak.ini";
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Returns nDefault when the section or key is absent, which is how a missing Checked falls
		/// back to 1.
		/// </summary>
		[DllImport("kernel32")]
		//读取ini文件
		private static extern int GetPrivateProfileInt(string lpApplicationName,string lpKeyName,
			int nDefault,string lpFileName);
		[DllImport("kernel32")]
		//读取ini文件
		private static extern bool GetPrivateProfileString(string lpApplicationName,string lpKeyName,
			string lpDefault,StringBuilder lpReturnedString,int nSize,string lpFileName);
		[DllImport("kernel32")]
		//写ini文件
		private static extern bool WritePrivateProfileString(string lpApplicationgName,string lpKeyName,
			string lpString,string lpFileName);

		public Bfsz()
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
			this.bflj = new System.Windows.Forms.TextBox();
			this.browse = new System.Windows.Forms.Button();
			this.tcts = new System.Windows.Forms.CheckBox();
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tcts);
			this.groupBox1.Controls.Add(this.browse);
			this.groupBox1.Controls.Add(this.bflj);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(432, 96);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "备份路径：";
			// 
			// bflj
			// 
			this.bflj.Location = new System.Drawing.Point(88, 24);
			this.bflj.Name = "bflj";
			this.bflj.Size = new System.Drawing.Size(256, 21);
			this.bflj.TabIndex = 1;
			this.bflj.Text = "";
			// 
			// browse
			// 
			this.browse.Location = new System.Drawing.Point(352, 23);
			this.browse.Name = "browse";
			this.browse.Size = new System.Drawing.Size(64, 23);
			this.browse.TabIndex = 2;
			this.browse.Text = "浏览";
			this.browse.Click += new System.EventHandler(this.browse_Click);
			// 
			// tcts
			// 
			this.tcts.Location = new System.Drawing.Point(88, 60);
			this.tcts.Name = "tcts";
			this.tcts.Size = new System.Drawing.Size(200, 20);
			this.tcts.TabIndex = 3;
			this.tcts.Text = "退出系统时提示备份数据库";
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(264, 108);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(72, 24);
			this.ok.TabIndex = 4;
			this.ok.Text = "确定";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(344, 108);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(72, 24);
			this.cancel.TabIndex = 5;
			this.cancel.Text = "取消";
			// 
			// Bfsz
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(432, 143);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Bfsz";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "备份设置";
			this.Load += new System.EventHandler(this.Bfsz_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//读取备份设置，缺省值与主窗体相同
		private void Bfsz_Load(object sender, System.EventArgs e)
		{
			string path = Application.StartupPath + @"\BackUp";
			int i = 1;
			if (File.Exists(iniPath))
			{
				StringBuilder temp = new StringBuilder(256);
				// The buffer holds 256 characters, so a longer stored path comes back cut short;
				// an absent key copies the default path into the buffer.
				GetPrivateProfileString("Bak","Path",path,temp,temp.Capacity,iniPath);
				path = temp.ToString();
				i = GetPrivateProfileInt("Bak","Checked",1,iniPath);
			}
			bflj.Text = path;
			tcts.Checked = i == 1;
		}

		private void browse_Click(object sender, System.EventArgs e)
		{
			folderBrowserDialog1.SelectedPath = bflj.Text;
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				bflj.Text = folderBrowserDialog1.SelectedPath;
			}
		}

		//保存备份设置；路径不带结尾的“\”，主窗体才能接着编备份序号
		private void ok_Click(object sender, System.EventArgs e)
		{
			// Surrounding spaces and every trailing slash or backslash are removed, for example "
			// D:\Bak\\ " becomes "D:\Bak", and "D:\" becomes "D:".
			string path = bflj.Text.Trim().TrimEnd('\\','/');
			if (path.Length == 0)
			{
				MessageBox.Show("请选择备份路径！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return;
			}
			WritePrivateProfileString("Bak","Path",path,iniPath);
			WritePrivateProfileString("Bak","Checked",tcts.Checked ? "1" : "0",iniPath);
			// Setting DialogResult closes the modal dialog; the empty-path branch returns before
			// this, so the dialog stays open.
			this.DialogResult = DialogResult.OK;
		}
	}
}
