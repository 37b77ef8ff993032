/*
 * Lists Employee sorted by employee number in a read-only grid with the key column hidden. OK or a
 * double-click copies 员工编号, 姓名 and 卡号 from the current row into the opener's three text boxes,
 * then closes. Cancel closes and changes nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace netbank
{
	/// <summary>
	/// 常用工资帐户选择：从 Employee 中选一个员工，填入工资明细窗体的员工编号、姓名和卡号。
	/// </summary>
	public class Cygzzhxz : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Data.DataSet ds;
		/// <summary>
		/// The form that receives the selection; its text boxes are written directly, so it must be
		/// passed in non-null.
		/// </summary>
		private Bjgzzl opener;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Cygzzhxz(Bjgzzl opener)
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
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
			this.dataGrid1.CaptionVisible = false;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(8, 8);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(392, 280);
			this.dataGrid1.TabIndex = 0;
			this.dataGrid1.DoubleClick += new System.EventHandler(this.button1_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(240, 296);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 24);
			this.button1.TabIndex = 1;
			this.button1.Text = "确定";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(328, 296);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(72, 24);
			this.button2.TabIndex = 2;
			this.button2.Text = "取消";
			// 
			// Cygzzhxz
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(408, 331);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Cygzzhxz";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "常用工资帐户选择";
			this.Load += new System.EventHandler(this.Cygzzhxz_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Cygzzhxz_Load(object sender, System.EventArgs e)
		{
			ds = AccessDbHelper.ExecuteDataSet("select 编号,员工编号,姓名,卡号 from Employee order by 员工编号");
			dataGrid1.DataSource = ds.Tables[0];
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = ds.Tables[0].TableName;
			ts.AllowSorting = false;
			dataGrid1.TableStyles.Add(ts);
			ts.GridColumnStyles[0].Width = 0;
			for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
			{
				((DataGridTextBoxColumn)ts.GridColumnStyles[i]).NullText = "";
			}
		}

		//把选中的工资帐户填入明细窗体
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无工资帐户可选择！","提示");
				return;
			}
			// The grid's current row index is used directly as the DataTable row index.
			DataRow dr = ds.Tables[0].Rows[dataGrid1.CurrentRowIndex];
			opener.txtYgbh.Text = dr["员工编号"].ToString();
			opener.txtXm.Text = dr["姓名"].ToString();
			opener.txtKh.Text = dr["卡号"].ToString();
			this.Close();
		}
	}
}
