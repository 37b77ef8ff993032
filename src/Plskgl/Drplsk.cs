/*
 * Reads a delimited text file chosen by the user and turns each parsed line into a row of an
 * all-string DataTable. It then hands that table, together with the opener Plskgl, to Drplskmx. On
 * load the separator list is set to its first entry. The start-line box defaults to 2, and
 * TxtFile.Read receives the three input controls plus the expected field count.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace netbank.Plskgl
{
	/// <summary>
	/// 导入批量收款指令：读入导出格式的文本文件（首行为栏目名，其后每行
	/// 序号|付款人合同号|付款人账号|付款人名称|收缴方式|付款银行名称|付款银行行号|金额|用途|业务种类代码|业务种类代码1|备注），
	/// 按位置建成 Drplskmx 按列名读的表（金额在第 6 列，序号作编号放在最后）后交给它保存。
	/// </summary>
	public class Drplsk : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.ComboBox zdfgf;
		private System.Windows.Forms.TextBox drwj;
		private System.Windows.Forms.TextBox qsdrhh;
		private System.Windows.Forms.Button browse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private Plskgl opener;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Drplsk(Plskgl opener)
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
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(472, 112);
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
			this.ok.Location = new System.Drawing.Point(288, 120);
			this.ok.Name = "ok";
			this.ok.TabIndex = 1;
			this.ok.Text = "确定";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(384, 120);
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
			// Drplsk
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(472, 151);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Drplsk";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "导入批量收款指令";
			this.Load += new System.EventHandler(this.Drplsk_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Drplsk_Load(object sender, System.EventArgs e)
		{
			zdfgf.SelectedIndex=0;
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
			// The number 12 is the field count each line is expected to have. On a null result
			// nothing is imported and this dialog stays open.
			ArrayList rows=TxtFile.Read(drwj,zdfgf,qsdrhh,12);
			if(rows==null)
				return;
			DataTable dt=new DataTable("Drplsk");
			foreach(string name in new string[]{"合同编号","付款账号","付款单位","托收邮路","付款银行","银行行号","金额","用途","业务代码","业务代码1","备注","编号"})
			{
				dt.Columns.Add(name,typeof(string));
			}
			foreach(string[] zd in rows)
			{
				DataRow dr=dt.NewRow();
				// Fields 1 to 11 fill columns 0 to 10 in order, and field 0 goes to 编号 afterwards.
				// For example, the line "3|H01|..." puts "H01" in 合同编号 and "3" in 编号.
				for(int i=1;i<12;i++)
				{
					dr[i-1]=zd[i].Trim();
				}
				dr["编号"]=zd[0].Trim();
				dt.Rows.Add(dr);
			}
			// This dialog is hidden while Drplskmx runs modally and closed once it returns, so the
			// user goes straight back to the opener.
			this.Visible=false;
			new Drplskmx(dt,opener).ShowDialog();
			this.Close();
		}
	}
}
