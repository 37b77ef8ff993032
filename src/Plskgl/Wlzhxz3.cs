/*
 * Loads Company3 into a read-only grid with the id column hidden. The OK button, a double-click or
 * Enter (the accept button) copies the current row into public controls of the Plskmx opener. That
 * covers the account, bank, unit and e-mail fields, and the 兴业账号 code is mapped to a combo box
 * text. Cancel closes the dialog without changing the opener.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace netbank.Plskgl
{
	/// <summary>
	/// 往来账户选择：从常用往来帐户 Company3 中选一个付款方，照自定编号回车的办法填入收款明细窗体。
	/// </summary>
	public class Wlzhxz3 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Data.DataSet ds;
		private Plskmx opener;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Wlzhxz3(Plskmx opener)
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
			this.dataGrid1.Size = new System.Drawing.Size(616, 280);
			this.dataGrid1.TabIndex = 0;
			this.dataGrid1.DoubleClick += new System.EventHandler(this.button1_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(464, 296);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 24);
			this.button1.TabIndex = 1;
			this.button1.Text = "确定";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(552, 296);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(72, 24);
			this.button2.TabIndex = 2;
			this.button2.Text = "取消";
			// 
			// Wlzhxz3
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.button2;
			this.ClientSize = new System.Drawing.Size(632, 331);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Wlzhxz3";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "往来账户选择";
			this.Load += new System.EventHandler(this.Wlzhxz3_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Wlzhxz3_Load(object sender, System.EventArgs e)
		{
			ds = AccessDbHelper.ExecuteDataSet("select 编号,自定编号,付款账号,付款银行,付款单位,汇出地点,兴业账号,账号分类,备注,电子信箱 from Company3 order by 编号");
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

		//把选中的往来账户填入明细窗体
		private void button1_Click(object sender, System.EventArgs e)
		{
			// With no rows there is nothing to copy, and indexing Rows would throw.
			if (ds.Tables[0].Rows.Count == 0)
			{
				MessageBox.Show("无往来账户可选择！","提示");
				return;
			}
			// Using the grid's row index as the table's row index is valid because AllowSorting is
			// false, so the grid keeps the table's order.
			DataRow dr = ds.Tables[0].Rows[dataGrid1.CurrentRowIndex];
			opener.txtFkzh.Text = dr["付款账号"].ToString();
			opener.txtFkyh.Text = dr["付款银行"].ToString();
			opener.txtFkdw.Text = dr["付款单位"].ToString();
			opener.txtDzxx.Text = dr["电子信箱"].ToString();
			// Codes "0", "1" and "2" map to their combo texts; for example, "1" gives "1-同城他行".
			// Any other value, including a null that becomes "", shows "非法输入".
			switch (dr["兴业账号"].ToString())
			{
				case "0":
					opener.comboXyzh.Text = "0-兴业账户";
					break;
				case "1":
					opener.comboXyzh.Text = "1-同城他行";
					break;
				case "2":
					opener.comboXyzh.Text = "2-异地他行";
					break;
				default:
					opener.comboXyzh.Text = "非法输入";
					break;
			}
			this.Close();
		}
	}
}
