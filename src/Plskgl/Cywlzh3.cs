/*
 * Shows the saved counterparty accounts from table Company3 in a read-only grid. The edit button
 * and a double-click on the grid both open Wlzhgl3 as a modal dialog, passing this form to it.
 * SelectData is public so another form can reload ds and rebind the grid. The load handler must
 * call SelectData before building the table style, because the style maps to the name of ds's
 * first table.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace netbank.Plskgl
{
	/// <summary>
	/// 常用往来帐户（收款）：Company3 的列表。“查看/编辑”打开 Wlzhgl3 浏览、增加、修改、删除。
	/// 第 0 列是 Company3 的编号，Wlzhgl3 靠它。
	/// </summary>
	public class Cywlzh3 : System.Windows.Forms.Form
	{
		public System.Windows.Forms.DataGrid dataGrid1;
		public System.Data.DataSet ds;
		private System.Windows.Forms.Button btBj;
		private System.Windows.Forms.Button btClose;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Cywlzh3()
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
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.btBj = new System.Windows.Forms.Button();
			this.btClose = new System.Windows.Forms.Button();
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
			this.dataGrid1.Size = new System.Drawing.Size(616, 264);
			this.dataGrid1.TabIndex = 0;
			this.dataGrid1.DoubleClick += new System.EventHandler(this.btBj_Click);
			// 
			// btBj
			// 
			this.btBj.Location = new System.Drawing.Point(464, 280);
			this.btBj.Name = "btBj";
			this.btBj.Size = new System.Drawing.Size(72, 24);
			this.btBj.TabIndex = 2;
			this.btBj.Text = "查看/编辑";
			this.btBj.Click += new System.EventHandler(this.btBj_Click);
			// 
			// btClose
			// 
			this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btClose.Location = new System.Drawing.Point(552, 280);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(72, 24);
			this.btClose.TabIndex = 3;
			this.btClose.Text = "关闭";
			// 
			// Cywlzh3
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btClose;
			this.ClientSize = new System.Drawing.Size(632, 313);
			this.Controls.Add(this.btClose);
			this.Controls.Add(this.btBj);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Cywlzh3";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "常用往来帐户";
			this.Load += new System.EventHandler(this.Cywlzh3_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Cywlzh3_Load(object sender, System.EventArgs e)
		{
			SelectData();
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = ds.Tables[0].TableName;
			ts.AllowSorting = false;
			dataGrid1.TableStyles.Add(ts);
			// Column styles exist only after the style is added to a grid already bound to a table
			// with a matching name. Setting width 0 hides the id column while keeping it in each
			// row.
			ts.GridColumnStyles[0].Width = 0;
			// An empty NullText makes database nulls show as blank cells instead of the grid's
			// default "(null)".
			for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
			{
				((DataGridTextBoxColumn)ts.GridColumnStyles[i]).NullText = "";
			}
		}

		public void SelectData()
		{
			// Ordering by 编号 keeps the row order the same across reloads.
			ds = AccessDbHelper.ExecuteDataSet("select 编号,自定编号,付款账号,付款银行,付款单位,汇出地点,兴业账号,账号分类,备注,电子信箱 from Company3 order by 编号");
			dataGrid1.DataSource = ds.Tables[0];
		}

		private void btBj_Click(object sender, System.EventArgs e)
		{
			new Wlzhgl3(this).ShowDialog();
		}
	}
}
