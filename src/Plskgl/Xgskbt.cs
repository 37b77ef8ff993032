/*
 * Renames a batch of collection instructions. On load the old title is read from column 1 of the
 * opener's current grid row. On OK, a blank title is refused. A changed title that already exists
 * in Payment3 is also refused; otherwise every row carrying the old title is updated, and the
 * opener reloads its data and totals and returns to the same row position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace netbank.Plskgl
{
	/// <summary>
	/// 修改批量收款的指令标题：把选中批量在 Payment3 中的各条明细改用新标题。
	/// </summary>
	public class Xgskbt : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private Plskgl opener;
		private string oldZlbt;
		private int index;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Xgskbt(Plskgl opener)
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
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.textBox1);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 56);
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
			// 
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(88, 21);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(264, 21);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "";
			// 
			// 
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(200, 68);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 24);
			this.button1.TabIndex = 1;
			this.button1.Text = "确定";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(280, 68);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(72, 24);
			this.button2.TabIndex = 2;
			this.button2.Text = "取消";
			// 
			// Xgskbt
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(368, 103);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Xgskbt";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "修改收款标题";
			this.groupBox1.ResumeLayout(false);
			this.Load += new System.EventHandler(this.Xgskbt_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void Xgskbt_Load(object sender, System.EventArgs e)
		{
			// The row index is saved so the selection can be put back after SelectData rebinds the
			// opener's grid.
			index = opener.dataGrid1.CurrentRowIndex;
			oldZlbt = opener.dataGrid1[index, 1].ToString();
			textBox1.Text = oldZlbt;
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
			// An unchanged title skips the duplicate check, which would otherwise find the batch's
			// own rows and refuse the title.
			if (zlbt != oldZlbt)
			{
				if (Convert.ToInt32(AccessDbHelper.ExecuteScalar("select count(*) from Payment3 where 指令标题=?", new OleDbParameter("@zlbt", zlbt))) > 0)
				{
					MessageBox.Show("该标题已经存在，请换个标题！","提示");
					textBox1.Focus();
					return;
				}
				// OleDb parameters are positional, so the new title must come first to fill SET
				// and the old title second to fill WHERE. For example, renaming A to B runs "set
				// 指令标题=B where 指令标题=A".
				AccessDbHelper.ExecuteNonQuery("update Payment3 set 指令标题=? where 指令标题=?",
					new OleDbParameter("@zlbt", zlbt), new OleDbParameter("@old", oldZlbt));
				opener.SelectData();
				opener.ShowTotal();
				// This moves the cursor back to the same row position in the reloaded grid.
				opener.dataGrid1.CurrentRowIndex = index;
			}
			this.Close();
		}
	}
}
