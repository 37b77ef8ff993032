/*
 * Maintains the Employee table in an editable grid that switches between a browse mode and an edit
 * mode. Load runs the select in strSql, binds the result, builds the column styles and enters
 * browse mode. Add, Edit and a cell double-click enter edit mode and put the caret in the
 * employee-number column. Save closes the pending cell edit and validates the rows. It then writes
 * the DataSet back with the same strSql and reloads. Cancel rejects the unsaved changes. Delete
 * runs its own SQL by the hidden key and reloads.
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
	/// 常用工资帐户：维护常用工资帐户表 Employee（员工编号、姓名、卡号），工资明细的 ▼ 从中选择。
	/// </summary>
	public class Cygzzhgl : System.Windows.Forms.Form
    {
		private System.Windows.Forms.DataGrid dataGrid1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
        private System.Data.DataSet ds;
        /// <summary>
        /// Used both to load and as the command text passed to UpdateDataSet, so the save maps onto
        /// exactly these four columns.
        /// </summary>
        private string strSql;
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button btFq;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.Button btBj;
        private System.Windows.Forms.Button btAdd;
        private System.Windows.Forms.Button btDel;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Column style of 员工编号 (index 1); its editor trims the text when it loses focus.
        /// </summary>
        private System.Windows.Forms.DataGridTextBoxColumn dgtbc1;

		public Cygzzhgl()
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
				if (components != null)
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
            this.btAdd = new System.Windows.Forms.Button();
            this.btBj = new System.Windows.Forms.Button();
            this.btDel = new System.Windows.Forms.Button();
            this.btSave = new System.Windows.Forms.Button();
            this.btFq = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.White;
            this.dataGrid1.CaptionVisible = false;
            this.dataGrid1.DataMember = "";
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid1.Location = new System.Drawing.Point(16, 8);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.PreferredColumnWidth = 250;
            this.dataGrid1.Size = new System.Drawing.Size(312, 175);
            this.dataGrid1.TabIndex = 5;
            this.dataGrid1.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
            // 
            // btAdd
            // 
            this.btAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAdd.Location = new System.Drawing.Point(16, 16);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(56, 24);
            this.btAdd.TabIndex = 10;
            this.btAdd.Text = "增加";
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btBj
            // 
            this.btBj.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btBj.Location = new System.Drawing.Point(72, 16);
            this.btBj.Name = "btBj";
            this.btBj.Size = new System.Drawing.Size(56, 24);
            this.btBj.TabIndex = 3;
            this.btBj.Text = "修改";
            this.btBj.Click += new System.EventHandler(this.btBj_Click);
            // 
            // btDel
            // 
            this.btDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btDel.Location = new System.Drawing.Point(128, 16);
            this.btDel.Name = "btDel";
            this.btDel.Size = new System.Drawing.Size(56, 24);
            this.btDel.TabIndex = 11;
            this.btDel.Text = "删除";
            this.btDel.Click += new System.EventHandler(this.btDel_Click);
            // 
            // btSave
            // 
            this.btSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btSave.Location = new System.Drawing.Point(184, 16);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(56, 24);
            this.btSave.TabIndex = 4;
            this.btSave.Text = "保存";
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btFq
            // 
            this.btFq.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btFq.Location = new System.Drawing.Point(240, 16);
            this.btFq.Name = "btFq";
            this.btFq.Size = new System.Drawing.Size(56, 24);
            this.btFq.TabIndex = 5;
            this.btFq.Text = "放弃";
            this.btFq.Click += new System.EventHandler(this.btFq_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btDel);
            this.groupBox1.Controls.Add(this.btFq);
            this.groupBox1.Controls.Add(this.btAdd);
            this.groupBox1.Controls.Add(this.btBj);
            this.groupBox1.Controls.Add(this.btSave);
            this.groupBox1.Location = new System.Drawing.Point(16, 184);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(312, 48);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // Cygzzhgl
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(346, 239);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dataGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Cygzzhgl";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "常用工资帐户";
            this.Load += new System.EventHandler(this.Cygzzhgl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void Cygzzhgl_Load(object sender, System.EventArgs e)
        {
            strSql = "select 编号,员工编号,姓名,卡号 from Employee";
            SelectData();
            tableStyle();
            EditModel(false);

        }
        private void SelectData()
        {
            ds = AccessDbHelper.ExecuteDataSet(strSql);
            dataGrid1.DataSource = ds.Tables[0];
            // Stops rows being removed from the grid directly, so deletion only happens through
            // btDel_Click.
            ds.Tables[0].DefaultView.AllowDelete = false;
        }
        private void tableStyle()
        {
            // The style applies only because its MappingName equals the table name; the indexes
            // 0–3 below rely on the grid having one column style per selected column.
            DataGridTableStyle ts1 = new DataGridTableStyle();
            ts1.MappingName = ds.Tables[0].TableName;
            this.dataGrid1.TableStyles.Add(ts1);
            GridColumnStylesCollection stylesCollection =
                this.dataGrid1.TableStyles[0].GridColumnStyles;
            // Width 0 hides 编号, which is still read from column 0 when deleting.
            stylesCollection[0].Width = 0;
            stylesCollection[1].Width = 80;
            stylesCollection[2].Width = 80;
            stylesCollection[3].Width = 150;
            for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
            {
                DataGridTextBoxColumn dgtbc =
                    (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[i];
                dgtbc.NullText = "";
                // The cell editor's text box receives its own double-clicks, so they are routed to
                // the same handler as the grid's.
                dgtbc.TextBox.DoubleClick += new System.EventHandler(this.dataGrid1_DoubleClick);
            }
            dgtbc1 = (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[1];
            dgtbc1.TextBox.Leave += new System.EventHandler(this.txt_Trim);
        }
        //去掉前后空格
        private void txt_Trim(object obj, System.EventArgs ex)
        {
            dgtbc1.TextBox.Text = dgtbc1.TextBox.Text.Trim();
        }
        //修改界面状态
        private void EditModel(bool bl)
        {
            // bl true means edit mode: only Save and Cancel are enabled and the grid accepts
            // input; false is the reverse.
            btAdd.Enabled = !bl;
            btBj.Enabled = !bl;
            btDel.Enabled = !bl;
            btSave.Enabled = bl;
            btFq.Enabled = bl;
            dataGrid1.ReadOnly = !bl;
        }
        //增加
        private void btAdd_Click(object sender, System.EventArgs e)
        {
            EditModel(true);
            // A row index equal to Rows.Count is the grid's blank new-row line; with 3 rows, row 3
            // is focused, starting a new record in column 1.
            GetFocus(ds.Tables[0].Rows.Count, 1);
        }
        //把焦点放在指定的行、列上
        private void GetFocus(int row, int col)
        {
            dataGrid1.Focus();
            DataGridCell cell = new DataGridCell(row, col);
            dataGrid1.CurrentCell = cell;
            DataGridTextBoxColumn dc = (DataGridTextBoxColumn)dataGrid1.TableStyles[0].GridColumnStyles[col];
            dc.TextBox.Focus();
        }

        //修改
        private void btBj_Click(object sender, System.EventArgs e)
        {
            EditModel(true);
            int iRow = dataGrid1.CurrentRowIndex;
            GetFocus(ds.Tables[0].Rows.Count, 1);
            // The caret goes to column 1 of the row that was current when Edit was pressed, after
            // a first visit to the new-row line.
            GetFocus(iRow, 1);

        }

        //保存
        private void btSave_Click(object sender, System.EventArgs e)
        {
            // Check reads values through the grid, so the edit still open in a cell is ended
            // first.
            Common.EndCellEdit(dataGrid1);
            if (!Check()) return;
            // The grid is reloaded after the write so it shows what the table now holds.
            AccessDbHelper.UpdateDataSet(strSql, ds);
            SelectData();
            EditModel(false);
        }
        /// <summary>
        /// Compares every pair of rows, so n rows take about n²/2 comparisons. The first empty or
        /// duplicate employee number shows a message, focuses the offending row and stops the save.
        /// Only the emptiness test trims; duplicates are compared as exact text. For rows
        /// "A","B","A", i=0 and j=2 match, and row 2 is focused.
        /// </summary>
        private bool Check()
        {
            int rows = ds.Tables[0].Rows.Count;
            for (int i = 0; i < rows; i++)
            {
                if (dataGrid1[i, 1].ToString().Trim() == string.Empty)
                {
                    MessageBox.Show("员工编号不能为空", "提示");
                    GetFocus(i, 1);
                    return false;
                }
                for (int j = i + 1; j < rows; j++)
                {
                    if (dataGrid1[i, 1].ToString() == dataGrid1[j, 1].ToString())
                    {
                        MessageBox.Show("员工编号='" + dataGrid1[i, 1].ToString() + "'已经存在！", "提示");
                        GetFocus(j, 1);
                        return false;
                    }

                }
            }
            return true;
        }

        //放弃
        private void btFq_Click(object sender, System.EventArgs e)
        {
            // Restores every row to its state as last loaded and drops rows added since then.
            ds.Tables[0].RejectChanges();
            EditModel(false);

        }

        //删除
        private void btDel_Click(object sender, System.EventArgs e)
        {
            if (ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("无记录可删除！", "提示");
                return;
            }
            DialogResult dr = MessageBox.Show("确定要删除该条记录吗？", "提示",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dr == DialogResult.Yes)
            {
                int i = dataGrid1.CurrentRowIndex;
                string str = "delete from Employee where 编号=?";
                // Deletes by the hidden 编号 in column 0 of the current row, going straight to the
                // database rather than through the DataSet.
                AccessDbHelper.ExecuteNonQuery(str, new OleDbParameter("@bh", dataGrid1[i, 0]));
                SelectData();
                // Keeps the selection near the removed row: deleting row 4 selects row 3, and
                // deleting row 0 keeps row 0.
                if (i > 0) i--;
                dataGrid1.CurrentRowIndex = i;
            }
        }

        //双击DataGrid时处理事件
        private void dataGrid1_DoubleClick(object sender, System.EventArgs e)
        {
            // Only a double-click that hits a data cell enters edit mode; clicks on headers or
            // empty space are ignored.
            Point MousePoint = dataGrid1.PointToClient(Cursor.Position);
            DataGrid.HitTestInfo ht = dataGrid1.HitTest(MousePoint);

            if (ht.Type == DataGrid.HitTestType.Cell)
            {
                EditModel(true);
                // Uses the same new-row-first focus step as Edit, then moves to the clicked cell.
                GetFocus(ds.Tables[0].Rows.Count, 1);
                dataGrid1.CurrentCell = new DataGridCell(ht.Row, ht.Column);
            }
        }

        
	}
}
