/*
 * Drives the 系统管理 forms: the Fkzhgl grid of payer accounts, Bfsz reading and writing Bak.ini in
 * Dir, PassWordForm, and Restore_Record fed with RestoreTests.MakeBackup. Messages and database
 * rows are checked after each step.
 */
extern alias nb;
using System.IO;
using System.Windows.Forms;
using Xunit;
using nb::netbank;

namespace netbank.Tests
{
	/// <summary>系统管理: 付款账户管理, 备份设置, 密码修改, 备份数据导入.</summary>
	public class SystemTests : FormTest
	{
		private static readonly string Ini = Path.Combine(Dir, "Bak.ini");

		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts without Bak.ini.
		/// </summary>
		public SystemTests() { File.Delete(Ini); }

		[Fact]
		public void Fkzhgl_maintains_payer_accounts_and_refuses_bad_ones()
		{
			Form form = Open(new Fkzhgl());
			foreach (string account in new[] { "622200001", "622200002" })
			{
				Click(form, "btAdd");
				TypeCell(form, "dataGrid1", Grid(form).Rows.Count, 1, account);
				Click(form, "btSave");
			}
			// A repeated account, a 31-byte one and a space-only one are each refused with one
			// message, and btFq drops the row.
			foreach (string bad in new[] { "622200001", "1234567890123456789012345678901", " " })
			{
				Click(form, "btAdd");
				TypeCell(form, "dataGrid1", Grid(form).Rows.Count, 1, bad);
				Click(form, "btSave");
				Click(form, "btFq");
			}
			Assert.Equal(new[] { "付款账号='622200001'已经存在！", "付款账号应不超过30个字节", "付款账号不能为空" }, Messages.ToArray());
			Find<DataGrid>(form, "dataGrid1").CurrentRowIndex = 0;
			Then(DialogResult.Yes);
			Click(form, "btDel");
			// Saved while the new cell is still being edited.
			Click(form, "btAdd");
			((DataGridTextBoxColumn)Find<DataGrid>(form, "dataGrid1").TableStyles[0].GridColumnStyles[1]).TextBox.Text = "622200003";
			Click(form, "btSave");
			Assert.Equal(new[] { "622200002", "622200003" }, Column("select 付款账号 from Drawee order by 编号"));
		}

		[Fact]
		public void Bfsz_saves_the_backup_folder_and_exit_prompt_and_keeps_the_sequence()
		{
			// With only lastFileName in the file, the form shows its defaults: the BackUp folder
			// under Dir and the exit prompt checked.
			File.WriteAllText(Ini, "[Bak]\nlastFileName=2026121301\n");
			Form form = Open(new Bfsz());
			Assert.Equal(Dir + @"\BackUp", Find<TextBox>(form, "bflj").Text);
			Assert.True(Find<CheckBox>(form, "tcts").Checked);
			Type(form, "bflj", " ");
			Click(form, "ok");
			Assert.Equal(new[] { "请选择备份路径！" }, Messages.ToArray());

			// The trailing backslash is dropped on saving. lastFileName stays first, the new Path
			// and Checked keys follow it, and unchecked is written as 0.
			Type(form, "bflj", "/tmp/备份\\");
			Find<CheckBox>(form, "tcts").Checked = false;
			Click(form, "ok");
			Assert.Equal(new[] { "[Bak]", "lastFileName=2026121301", "Path=/tmp/备份", "Checked=0" }, File.ReadAllLines(Ini));
			form = Open(new Bfsz());
			Assert.Equal("/tmp/备份", Find<TextBox>(form, "bflj").Text);
			Assert.False(Find<CheckBox>(form, "tcts").Checked);
		}

		[Fact]
		public void PassWordForm_changes_the_password_after_checking_the_old_one()
		{
			Form form = Open(new PassWordForm());
			Assert.Equal("admin", Find<ComboBox>(form, "yhxm").Text);
			Type(form, "xmm", "abc123");
			Type(form, "qrmm", "abc124");
			Click(form, "ok");
			// The first attempt failed only on the confirmation; here the confirmation is fixed
			// and the old password is wrong.
			Type(form, "ymm", "wrong");
			Type(form, "qrmm", "abc123");
			Click(form, "ok");
			Type(form, "ymm", "");
			Click(form, "ok");
			Assert.Equal(new[] { "两次输入的新密码不一致！", "原密码不正确！", "密码修改成功！" }, Messages.ToArray());
			Assert.Equal(new[] { Encrypt.EncryptedPassword("abc123") }, Column("select MM from Login where YHXM='admin'"));
		}

		[Fact]
		public void Restore_Record_imports_a_backup_and_refuses_a_file_that_is_no_database()
		{
			Exec("insert into Salarys(指令标题) values('一月工资')");
			new nb::netbank.Xtgl.Restore_Record(RestoreTests.MakeBackup()).ShowDialog();
			// With a Salarys row already in the target, that table is reported as failed, yet
			// Payments is still copied and Login keeps only admin.
			Assert.Equal(new[] { "以下数据表导入失败： Salarys", "备份数据导入完成！" }, Messages.ToArray());
			Assert.Equal(new[] { "一月|622001" }, Column("select 指令标题||'|'||付款账号 from Payments"));
			Assert.Equal(new[] { "admin" }, Column("select YHXM from Login"));

			string text = Path.Combine(Dir, "not-a-database.mdb");
			File.WriteAllText(text, "这不是数据库");
			new nb::netbank.Xtgl.Restore_Record(text).ShowDialog();
			// This is the third message overall, after the two from the first restore.
			Assert.Equal("数据库文件不合法，导入失败！", Messages[2]);
		}
	}
}
