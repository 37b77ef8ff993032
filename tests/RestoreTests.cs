/*
 * Builds a backup by copying template.mdb and filling it through SQLite. It then checks that
 * DB_Restore, given source and target connections, lists the tables to copy and copies their rows
 * one table at a time. The list leaves out Login and zfzlhz, so the target's admin user survives.
 */
extern alias nb;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;
using nb::netbank;

namespace netbank.Tests
{
	public class RestoreTests : FormTest
	{
		/// <summary>A backup with a payment batch (one line without an amount), a payer account, a salary batch and a user of its own.</summary>
		internal static string MakeBackup()
		{
			string file = Path.Combine(Dir, "backup.mdb");
			// The copy overwrites any earlier backup, so each call starts from the template.
			File.Copy(Path.Combine(Dir, "template.mdb"), file, true);
			// The second Payment line has no 金额 and a 备注 with a trailing space; the restore must
			// carry both over unchanged.
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
			using (SqliteCommand cmd = new SqliteCommand("insert into Payments(指令标题,付款账号) values('一月','622001');" +
				"insert into Payment(指令标题,收款账号,金额,顺序号) values('一月','955001',1234.5,1);" +
				"insert into Payment(指令标题,收款账号,备注,顺序号) values('一月','955002','待定 ',2); insert into Salarys(指令标题) values('一月工资');" +
				"insert into Drawee(付款账号) values('622001'); insert into Login(YHXM) values('备份用户');", conn))
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}
			return file;
		}

		[Fact]
		public void DB_Restore_copies_the_rows_of_every_common_table_but_Login()
		{
			string backup = MakeBackup();
			ProgressBar bar = new ProgressBar();
			using (DB_Restore r = new DB_Restore(backup, Db))
			{
				ArrayList tables = r.Get_Compared_List(r.Get_Table_List(r.Source_Connection), r.Get_Table_List(r.Aim_Connection));
				Assert.Contains("Payment", tables.ToArray());
				Assert.DoesNotContain("Login", tables.ToArray());
				Assert.DoesNotContain("zfzlhz", tables.ToArray());
				foreach (string table in tables)
				{
					// Each table's copy starts with the bar back at its minimum.
					bar.Value = bar.Minimum;
					r.Insert_Data(table, bar);
				}
			}
			Assert.Equal(new[] { "一月|622001" }, Column("select 指令标题||'|'||付款账号 from Payments"));
			Assert.Equal(new[] { "955001|1234.5|1|", "955002|NULL|2|待定 " }, Column("select 收款账号||'|'||ifnull(金额,'NULL')||'|'||顺序号||'|'||ifnull(备注,'') from Payment order by 编号"));
			Assert.Equal(new[] { "622001" }, Column("select 付款账号 from Drawee"));
			Assert.Equal(new[] { "admin" }, Column("select YHXM from Login"));
		}
	}
}
