/*
 * Shows the imported rows in a read-only grid, and on 确定 writes them to Quotation one at a time in
 * table order. ok_Click drives the loop and calls DbHelper once per row. DbHelper uses Exist to
 * count matching records, then picks an update by 报盘序号, an update by 结算月 and 单位编号, or an insert.
 * Afterwards the opener reloads its data and the dialog closes, whether or not every row was
 * saved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace netbank.Sbtsgl
{
	/// <summary>
	/// 报盘托收数据导入：显示 Dwjedr 读出的银行托收各行（报盘序号、结算月、单位编号、应缴金额、结算账号），
	/// “确定”后按 Drbpsjmx 的规则逐行存入 Quotation：报盘序号已有的，只有同一结算月和单位编号的记录才更新，
	/// 否则拒绝；报盘序号是新的，已有同一结算月和单位编号的记录就更新它，否则增加一条。遇到第一条失败即停止。
	/// </summary>
	public class Dwjedrmx : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button ok;
		private System.Windows.Forms.Button cancel;
		private Bpzlcl opener;
		private System.Data.DataTable dt;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// dt must give, by position, 报盘序号, 结算月, 单位编号, 应缴金额 and 结算账号 in columns 0 to 4, because
		/// DbHelper reads them by index.
		/// </summary>
		public Dwjedrmx(DataTable dt, Bpzlcl opener)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			this.dt = dt;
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
			this.ok = new System.Windows.Forms.Button();
			this.cancel = new System.Windows.Forms.Button();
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
			this.dataGrid1.Size = new System.Drawing.Size(480, 280);
			this.dataGrid1.TabIndex = 0;
			// 
			// ok
			// 
			this.ok.Location = new System.Drawing.Point(328, 296);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(72, 24);
			this.ok.TabIndex = 1;
			this.ok.Text = "确定";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Location = new System.Drawing.Point(416, 296);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(72, 24);
			this.cancel.TabIndex = 2;
			this.cancel.Text = "取消";
			// 
			// Dwjedrmx
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(496, 331);
			this.Controls.Add(this.cancel);
			this.Controls.Add(this.ok);
			this.Controls.Add(this.dataGrid1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Dwjedrmx";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "报盘托收数据导入";
			this.Load += new System.EventHandler(this.Dwjedrmx_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void Dwjedrmx_Load(object sender, System.EventArgs e)
		{
			dataGrid1.DataSource = dt;
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			// Disabled for the length of the loop so a second click cannot start another pass over
			// the same rows.
			ok.Enabled = false;
			bool flag = true;
			// flag is part of the loop condition, so the first row that fails ends the loop and
			// later rows are not tried.
			for (int i = 0; i < dt.Rows.Count && flag; i++)
			{
				flag = DbHelper(i);
				if (!flag)
				{
					MessageBox.Show("在导入第" + (i + 1).ToString() + "条时出现异常，导入终止！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
			ok.Enabled = true;
			if (flag)
			{
				MessageBox.Show("导入成功！","成功",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			// Runs after both success and failure, so the opener shows whatever rows were written
			// before any stop.
			opener.SelectData();
			this.Close();
		}

		private static bool Exist(string sql, params string[] values)
		{
			OleDbParameter[] parameters = new OleDbParameter[values.Length];
			for (int j = 0; j < values.Length; j++)
			{
				parameters[j] = new OleDbParameter("@p" + j.ToString(), values[j]);
			}
			return Convert.ToInt32(AccessDbHelper.ExecuteScalar(sql, parameters)) > 0;
		}

		private bool DbHelper(int i)
		{
			DataRow dr = dt.Rows[i];
			string bpxh = dr[0].ToString(), month = dr[1].ToString(), dwbh = dr[2].ToString();
			// False without a query when either value is empty, because && stops at the first
			// false test.
			bool monthDwbh = month != "" && dwbh != "" && Exist("select count(*) from Quotation where 结算月=? and 单位编号=?", month, dwbh);
			string sql;
			OleDbParameter[] key;
			// Example: 报盘序号 "A1" is already in Quotation but no record has this 结算月 and 单位编号, so
			// the row is refused. If such a record exists anywhere, every record with "A1" is
			// overwritten.
			if (bpxh != "" && Exist("select count(*) from Quotation where 报盘序号=?", bpxh))
			{
				if (!monthDwbh)
				{
					MessageBox.Show("第" + (i + 1).ToString() + "条报盘序号已存在！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
				sql = "update Quotation set 报盘序号=?,结算月=?,单位编号=?,应缴金额=?,结算账号=? where 报盘序号=?";
				key = new OleDbParameter[] { new OleDbParameter("@key", bpxh) };
			}
			else if (monthDwbh)
			{
				sql = "update Quotation set 报盘序号=?,结算月=?,单位编号=?,应缴金额=?,结算账号=? where 结算月=? and 单位编号=?";
				key = new OleDbParameter[] { new OleDbParameter("@keymonth", month), new OleDbParameter("@keydwbh", dwbh) };
			}
			else
			{
				sql = "insert into Quotation(报盘序号,结算月,单位编号,应缴金额,结算账号) values(?,?,?,?,?)";
				key = new OleDbParameter[0];
			}
			string[] names = { "@bpxh", "@month", "@dwbh", "@yjje", "@jszh" };
			// Holds the five new values first, then the key values, matching the order of ? in
			// each SQL text. Example: updating by 结算月 and 单位编号 gives 5 + 2 = 7 parameters. The
			// insert has none after index 4.
			OleDbParameter[] parameters = new OleDbParameter[5 + key.Length];
			for (int j = 0; j < 5; j++)
			{
				parameters[j] = new OleDbParameter(names[j], dr[j].ToString());
			}
			key.CopyTo(parameters, 5);
			// A result of -1 counts as a failed row, and any other count counts as success.
			return AccessDbHelper.ExecuteNonQuery(sql, parameters) != -1;
		}
	}
}
