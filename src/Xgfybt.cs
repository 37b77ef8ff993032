/*
 * Load copies the title (grid column 1) and account (column 2) of the opener's current dataGrid1
 * row into the boxes, and keeps the old title and the row position. The OK click checks the input
 * and saves through AccessDbHelper. It then has the opener reload and total, and reselects the
 * row. The old title is the key that finds every row to change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace netbank
{
	/// <summary>
	/// 修改批量费用的指令标题和付款账号：改 Payments2 中选中的一条，标题改了时也改它在 Payment2 中的明细。
	/// </summary>
	public class Xgfybt : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private Plfygl opener;
		private string oldZlbt;
		private int index;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Xgfybt(Plfygl opener)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.opener = opener;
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBox1);
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 88);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "指令标题：";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "付款账号：";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(88, 21);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(264, 21);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "";
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(88, 53);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(264, 20);
			this.comboBox1.TabIndex = 3;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(200, 100);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 24);
			this.button1.TabIndex = 1;
			this.button1.Text = "确定";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(280, 100);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(72, 24);
			this.button2.TabIndex = 2;
			this.button2.Text = "取消";
			// 
			// Xgfybt
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(368, 135);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Xgfybt";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "修改标题和付款账号";
			this.Load += new System.EventHandler(this.Xgfybt_Load);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Xgfybt_Load(object sender, System.EventArgs e)
		{
			Fkzhgl.BindComboBox(comboBox1);
			// Saved before any reload, so the click handler can put the selection back afterwards.
			index = opener.dataGrid1.CurrentRowIndex;
			oldZlbt = opener.dataGrid1[index, 1].ToString();
			textBox1.Text = oldZlbt;
			comboBox1.Text = opener.dataGrid1[index, 2].ToString();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			string zlbt = textBox1.Text.Trim();
			if (zlbt.Length == 0)
			{
				MessageBox.Show("标题不能为空！","提示");
				textBox1.Focus();
				return;
			}
			if (comboBox1.Text.Trim() == "")
			{
				MessageBox.Show("请选择付款账号","提示");
				comboBox1.Focus();
				return;
			}
			// The count runs only when the title changed, because an unchanged title would always
			// count its own row. Example: old "A", new "B", and one row titled "B" exists; the
			// count is 1 and the save is refused, which keeps titles unique in Payments2.
			if (zlbt != oldZlbt && Convert.ToInt32(AccessDbHelper.ExecuteScalar("select count(*) from Payments2 where 指令标题=?", new OleDbParameter("@zlbt", zlbt))) > 0)
			{
				MessageBox.Show("该标题已经存在，请换个标题！","提示");
				textBox1.Focus();
				return;
			}
			int r = AccessDbHelper.ExecuteNonQuery("update Payments2 set 指令标题=?,付款账号=? where 指令标题=?",
				new OleDbParameter("@zlbt", zlbt), new OleDbParameter("@fkzh", comboBox1.Text.Trim()), new OleDbParameter("@old", oldZlbt));
			// The detail rows are renamed only after this update, and not when the helper gives
			// -1; a result of 0 still goes on.
			if (r == -1)
				return;
			//明细与批量费用只靠指令标题相连，标题改了明细也要跟着改
			if (zlbt != oldZlbt)
			{
				AccessDbHelper.ExecuteNonQuery("update Payment2 set 指令标题=? where 指令标题=?",
					new OleDbParameter("@zlbt", zlbt), new OleDbParameter("@old", oldZlbt));
			}
			Fkzhgl.Add_fkzh(comboBox1.Text);
			opener.SelectData();
			opener.ShowTotal();
			// This is a position, not a key: if the reload orders the rows differently, another
			// row gets selected.
			opener.dataGrid1.CurrentRowIndex = index;
			this.Close();
		}
	}
}
