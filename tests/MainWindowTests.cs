/*
 * Checks MainForm: every menu item and toolbar button opens its form, backup copies the database
 * under numbered daily names, restore refuses a non-database and brings back a backup, closing
 * prompts only when Bak.ini asks, help goes to the viewer named by MONO_HELP_VIEWER, UnZip keeps
 * subfolders and the status bar shows the clock. Item finds a strip item by text prefixes, and
 * Opens queues an answer that records and closes whatever the click opens.
 */
extern alias nb;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using nb::netbank;

namespace netbank.Tests
{
	/// <summary>The main window: its menus and toolbar, backup and restore, the exit prompt and the clock.</summary>
	public class MainWindowTests : FormTest
	{
		private static readonly string Ini = Path.Combine(Dir, "Bak.ini");
		private static readonly string BackUp = Path.Combine(Dir, "BackUp");

		/// <summary>
		/// Bak.ini and BackUp are removed before each test, so backup numbering starts at 01 and
		/// the close prompt depends only on what a test writes.
		/// </summary>
		public MainWindowTests()
		{
			File.Delete(Ini);
			if (Directory.Exists(BackUp)) Directory.Delete(BackUp, true);
		}

		/// <summary>
		/// Each text descends one level, matching items whose text starts with it; when several
		/// match, the last one wins.
		/// </summary>
		private static ToolStripItem Item(Form main, string bar, params string[] path)
		{
			ToolStripItemCollection items = Find<ToolStrip>(main, bar).Items;
			ToolStripItem found = null;
			foreach (string text in path)
			{
				found = null;
				foreach (ToolStripItem item in items)
					if (item.Text.StartsWith(text)) found = item;
				Assert.True(found != null, "no item " + text);
				if (found is ToolStripMenuItem) items = ((ToolStripMenuItem)found).DropDownItems;
			}
			return found;
		}

		/// <summary>Clicks a menu item or button and tells what dialog it opened, which is then closed.</summary>
		private string Opens(Form main, string bar, params string[] path)
		{
			string opened = "";
			// A message box is named by its text, which the timer has already added to Messages
			// before it runs this answer; any other dialog by its type name.
			Then(f => { opened = f.GetType().Name == "MessageBoxForm" ? Messages[Messages.Count - 1] : f.GetType().Name; f.Close(); });
			Item(main, bar, path).PerformClick();
			Application.DoEvents();
			return opened;
		}

		[Fact]
		public void Every_menu_item_and_toolbar_button_opens_its_form()
		{
			Form main = Open(new MainForm());
			var menus = new Dictionary<string, string[]>
			{
				{ "系统管理", new[] { "付款账户管理:Fkzhgl", "备份设置:Bfsz", "密码修改:PassWordForm", "备份数据导入:DialogForm" } },
				{ "支付指令管理", new[] { "编辑批量支付:Plzfgl", "常用往来帐户:Cywlzh", "常用支付用途:Cyzfyt", "支付账号分类:Zfzhfl" } },
				{ "批量收款管理", new[] { "编辑批量收款:Plskgl", "常用往来帐户:Cywlzh3", "常用收款用途:Cyskyt", "往来账户分类:Skzhfl", "报盘指令处理:Bpzlcl" } },
				{ "批量费用管理", new[] { "编辑批量费用:Plfygl", "常用往来帐户:Cywlzh2", "费用账号分类:Fyzhfl" } },
				{ "工资指令管理", new[] { "编辑工资指令:Gzzlgl", "常用工资帐户:Cygzzhgl" } },
				{ "E票通管理", new[] { "编辑托管文件:Bjpjwj" } },
				{ "数据库备份", new[] { "数据库备份:DialogForm", "数据库恢复:DialogForm" } },
			};
			foreach (var menu in menus)
				foreach (string entry in menu.Value)
				{
					string[] parts = entry.Split(':');
					// The menu name is put on both sides so a failure shows which menu it was in.
					Assert.Equal(menu.Key + "/" + parts[1], menu.Key + "/" + Opens(main, "menuBar1", menu.Key, parts[0]));
				}
			foreach (string entry in new[] { "备份设置:Bfsz", "数据备份:DialogForm", "数据恢复:DialogForm", "密码修改:PassWordForm", "备份数据导入:DialogForm" })
			{
				string[] parts = entry.Split(':');
				Assert.Equal(parts[1], Opens(main, "toolBar1", parts[0]));
			}
		}
	
		[Fact]
		public void Backup_copies_the_database_under_the_dated_name_and_numbers_the_next_one()
		{
			Form main = Open(new MainForm());
			string day = DateTime.Now.ToString("yyyyMMdd");
			// null keeps the file name the dialog offers and just clicks Save.
			Then(FileDialog(null));
			Item(main, "menuBar1", "数据库备份", "数据库备份").PerformClick();
			Then(FileDialog(null));
			Item(main, "toolBar1", "数据备份").PerformClick();
			Assert.Equal(new[] { "备份成功！", "备份成功！" }, Messages.ToArray());
			// The first backup is a byte copy named day + 01; the second becomes day + 02, and
			// Bak.ini records that last name.
			Assert.Equal(File.ReadAllBytes(Db), File.ReadAllBytes(Path.Combine(BackUp, day + "01.mdb")));
			Assert.True(File.Exists(Path.Combine(BackUp, day + "02.mdb")));
			Assert.Contains("lastFileName=" + day + "02", File.ReadAllLines(Ini));
		}
	
		[Fact]
		public void Restore_refuses_a_file_that_is_no_database_and_restores_a_backup()
		{
			string text = Path.Combine(Dir, "坏备份.mdb"), backup = Path.Combine(Dir, "好备份.mdb");
			File.WriteAllText(text, "这不是数据库");
			File.Copy(Db, backup, true);
			Exec("insert into Drawee(付款账号) values('6222999')");
			File.Copy(Db, backup, true);
			// The backup holds 6222999 while the live database is emptied, so only a restore can
			// bring the row back.
			Exec("delete from Drawee");
			Form main = Open(new MainForm());
			Then(FileDialog(text));
			Item(main, "menuBar1", "数据库备份", "数据库恢复").PerformClick();
			Then(FileDialog(backup));
			Item(main, "toolBar1", "数据恢复").PerformClick();
			Assert.Equal(new[] { "数据库文件不合法，恢复失败！", "数据库恢复成功！" }, Messages.ToArray());
			Assert.Equal(new[] { "6222999" }, Column("select 付款账号 from Drawee"));
		}

		[Fact]
		public void Closing_asks_for_a_backup_only_when_Bak_ini_says_so()
		{
			// Checked=0 gives no prompt; with Checked=1 the prompt is answered No.
			File.WriteAllText(Ini, "[Bak]\nChecked=0\n");
			Open(new MainForm()).Close();
			Assert.Empty(Messages);
			File.WriteAllText(Ini, "[Bak]\nChecked=1\n");
			Then(DialogResult.No);
			Open(new MainForm()).Close();
			Assert.Equal(new[] { "是否进行数据库备份？" }, Messages.ToArray());
		}

		[Fact]
		public void Help_topics_hands_the_help_file_beside_the_program_to_the_help_viewer()
		{
			// A viewer of the test's own that records the file it is handed.
			string viewer = Path.Combine(Dir, "viewer.sh"), handed = Path.Combine(Dir, "viewer.txt");
			File.Delete(handed);
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > '" + handed + "'\n");
			System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			Form main = Open(new MainForm());
			// The menu item, then its shortcut F1 as the window receives it.
			foreach (bool key in new[] { false, true })
			{
				File.Delete(handed);
				if (key)
				{
					// 0x0100 is the Windows key-down message; ProcessCmdKey is protected, so it is
					// called through reflection as the window would receive F1.
					Message msg = Message.Create(main.Handle, 0x0100, (IntPtr)Keys.F1, IntPtr.Zero);
					typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { msg, Keys.F1 });
				}
				else Item(main, "menuBar1", "帮助", "帮助主题").PerformClick();
				// The viewer runs in its own process, so the file is polled for up to ten seconds.
				DateTime end = DateTime.Now.AddSeconds(10);
				while (DateTime.Now < end && !(File.Exists(handed) && new FileInfo(handed).Length > 0)) System.Threading.Thread.Sleep(50);
				// Only the bare file name is handed over, which is why the working directory must
				// hold the help file.
				Assert.Equal("netBankHelp.chm", File.ReadAllText(handed).Trim());
			}
			// The program is started from its own folder, where the build puts the help file.
			Assert.True(File.Exists(Path.Combine(Environment.CurrentDirectory, "netBankHelp.chm")));
		}

		[Fact]
		public void UnZip_writes_the_entries_of_subfolders_too()
		{
			string zip = Path.Combine(Dir, "备份.zip"), target = Path.Combine(Dir, "解压") + "/";
			if (Directory.Exists(target)) Directory.Delete(target, true);
			using (var output = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(zip)))
			{
				foreach (string name in new[] { "a.txt", "子目录/b.txt" })
				{
					output.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry(name));
					byte[] data = System.Text.Encoding.UTF8.GetBytes(name);
					output.Write(data, 0, data.Length);
				}
			}
			new MainForm().UnZip(new[] { zip, target });
			Assert.Equal("a.txt", File.ReadAllText(target + "a.txt"));
			Assert.Equal("子目录/b.txt", File.ReadAllText(target + "子目录/b.txt"));
		}

		[Fact]
		public void The_status_bar_shows_the_date_and_time()
		{
			Form main = Open(new MainForm());
			// Events are pumped for 1.5 seconds so the clock's update can run before the panel is
			// read.
			DateTime end = DateTime.Now.AddSeconds(1.5);
			while (DateTime.Now < end) Application.DoEvents();
			string shown = Find<StatusBar>(main, "statusBar1").Panels[2].Text;
			Assert.Matches(@"^ \d{4}年\d{2}月\d{2}日  \d{2}:\d{2}:\d{2}$", shown);
			// Only the date part is compared, since the seconds may have moved.
			Assert.StartsWith(DateTime.Now.ToString(" yyyy年MM月dd日"), shown);
		}
	}
}
