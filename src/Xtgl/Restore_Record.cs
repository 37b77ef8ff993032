/*
 * Runs the whole import from the Shown event on the UI thread, with DoEvents letting the label and
 * bar repaint between steps. It refuses the application's own database file as a source. It then
 * lists the tables common to both files through DB_Restore and hands each one, with the bar, to
 * Insert_Data.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;

namespace netbank.Xtgl
{
	/// <summary>
	/// 备份数据导入：把所选备份库与当前数据库共有的每张表的记录（Login 除外）追加到当前数据库，
	/// 进度条显示每张表的进度。
	/// </summary>
	public class Restore_Record : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private string fileName;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Restore_Record(string fileName)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.fileName = fileName;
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
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(360, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "正在导入备份数据，请稍候……";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(16, 40);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(360, 20);
			this.progressBar1.TabIndex = 1;
			// 
			// Restore_Record
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(392, 77);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Restore_Record";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "备份数据导入";
			this.Shown += new System.EventHandler(this.Restore_Record_Shown);
			this.ResumeLayout(false);

		}
		#endregion

		private void Restore_Record_Shown(object sender, System.EventArgs e)
		{
			Application.DoEvents();
			string aim = Application.StartupPath + "\\VelsaLia.mdb";
			// Both paths are made absolute before a case-sensitive compare, so a relative name for
			// the same file still matches, but a spelling that differs only in letter case does
			// not.
			if (Path.GetFullPath(fileName.Replace('\\','/')) == Path.GetFullPath(aim.Replace('\\','/')))
			{
				MessageBox.Show("不能导入正在使用的数据库！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				this.Close();
				return;
			}
			string failed = "";
			try
			{
				using (DB_Restore restore = new DB_Restore(fileName, aim))
				{
					ArrayList tables = restore.Get_Compared_List(restore.Get_Table_List(restore.Source_Connection),
						restore.Get_Table_List(restore.Aim_Connection));
					foreach (string table in tables)
					{
						label1.Text = "正在导入：" + table;
						progressBar1.Value = progressBar1.Minimum;
						Application.DoEvents();
						// A failure in one table is caught here so the other tables still run; its
						// name is added to failed after a space.
						try
						{
							restore.Insert_Data(table, progressBar1);
						}
						catch (Exception)
						{
							failed += " " + table;
						}
					}
				}
			}
			catch (OleDbException)
			{
				MessageBox.Show("数据库文件不合法，导入失败！","提示",MessageBoxButtons.OK,MessageBoxIcon.Error);
				this.Close();
				return;
			}
			if (failed.Length > 0)
			{
				MessageBox.Show("以下数据表导入失败：" + failed,"提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
			MessageBox.Show("备份数据导入完成！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
			this.Close();
		}
	}
}
