/*
 * Drives the 报盘 forms through the FormTest helpers and checks the messages shown and the Quotation
 * rows read back through Records. Each test opens the Bpzlcl list and calls Then for every dialog
 * before the Click that raises it. The tests cover records typed by hand, a whole pipe-separated
 * file imported with btDr, its bank collection lines imported with btTs, and the inputs both
 * imports turn away.
 */
extern alias nb;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;
using nb::netbank.Sbtsgl;

namespace netbank.Tests
{
	/// <summary>报盘指令处理: offer records, whole offer files, and the 银行托收 lines of an offer file.</summary>
	public class OfferTests : FormTest
	{
		/// <summary>
		/// SQLite's || yields null if any operand is null, so the columns that may be empty are
		/// wrapped in ifnull; an empty 结算账号 then shows as a trailing '|'.
		/// </summary>
		private const string Records = "select 报盘序号||'|'||结算月||'|'||单位编号||'|'||ifnull(单位名称,'')||'|'||ifnull(收缴方式,'')||'|'||应缴金额||'|'||ifnull(结算账号,'') from Quotation order by 编号";

		/// <summary>Enters a record; the month is November 2026, or the picker's own month when pick is false.</summary>
		private static void Record(Form f, string bpxh, string dwbh, string dwmc, string yjje, bool pick = true)
		{
			Type(f, "bpxh", bpxh);
			DateTimePicker picker = Find<DateTimePicker>(f, "dateTimePicker1");
			// When pick is false the picker keeps its own value, and the first test expects that
			// to be stored as the current year and month, with the month not zero-padded.
			if (pick) picker.Value = new DateTime(2026, 11, 1);
			Type(f, "dwbh", dwbh);
			Type(f, "dwmc", dwmc);
			Type(f, "dwkhh", "工商银行");
			Type(f, "dwkhhm", dwmc);
			// dwzh is filled, yet the first test expects 结算账号 to stay empty for records saved this
			// way.
			Type(f, "dwzh", "955001");
			Type(f, "sjfs", "银行托收");
			Type(f, "yjje", yjje);
			Click(f, "save");
		}

		[Fact]
		public void Bjbpsj_adds_edits_and_deletes_offer_records()
		{
			Form list = Open(new Bpzlcl());
			Then(f =>
			{
				Click(f, "add");
				Record(f, "01", "330100000001", "甲公司", "1000", false);
				Record(f, "02", "330100000002", "乙公司", "2000");
				Click(f, "cancel");
			});
			Click(list, "btBj");
			Assert.Equal(2, Grid(list).Rows.Count);
			Then(f =>
			{
				Click(f, "first");
				Click(f, "edit");
				Type(f, "dwmc", "甲公司总部");
				Click(f, "save");
				Click(f, "last");
				Click(f, "delete");
				f.Close();
			});
			Then(DialogResult.Yes);
			Click(list, "btBj");
			// Only record 01 is left, with the name set through edit; the row removed after last
			// was record 02.
			Assert.Equal(new[] { "01|" + DateTime.Now.Year + "-" + DateTime.Now.Month + "|330100000001|甲公司总部|银行托收|1000|" }, Column(Records));
			Assert.Equal(1, Grid(list).Rows.Count);
		}

		[Fact]
		public void Bpzlcl_imports_a_whole_offer_file_through_Drbpsjmx()
		{
			Form list = Open(new Bpzlcl());
			string file = Path.Combine(Dir, "报盘.txt");
			// Records expects fields 1 to 4, 8 and 9 of each line back, with 结算账号 empty, so the
			// three bank fields between them are not kept, and the 转帐 line is imported like the
			// other.
			File.WriteAllLines(file, new[] { "01|2026-11|330100000001|甲公司|工商银行|甲公司|955001|银行托收|1000", "02|2026-11|330100000002|乙公司|建设银行|乙公司|955002|转帐|2000" }, Encoding.Default);
			Type(list, "drwj", file);
			Then(f => Click(f, "ok"));
			Click(list, "btDr");
			Assert.Equal(new[] { "导入成功！" }, Messages.ToArray());
			Assert.Equal(new[] { "01|2026-11|330100000001|甲公司|银行托收|1000|", "02|2026-11|330100000002|乙公司|转帐|2000|" }, Column(Records));
			Assert.Equal(2, Grid(list).Rows.Count);
		}

		[Fact]
		public void Dwjedr_and_Dwjedrmx_store_the_bank_collection_lines_with_their_settlement_account()
		{
			Exec("insert into Drawee(付款账号) values('6222001');" +
				"insert into Quotation(报盘序号,结算月,单位编号,单位名称,收缴方式,应缴金额) values('01','2026-11','330100000001','甲公司','银行托收','1000')");
			Form list = Open(new Bpzlcl());
			string file = Path.Combine(Dir, "托收.txt");
			// The second dialog lists two of these lines: the 转帐 line is left out and the one with
			// method '1' is kept.
			File.WriteAllLines(file, new[] { "01|2026-11|330100000001|甲公司|工商银行|甲公司|955001|银行托收|1500",
				"02|2026-11|330100000002|乙公司|建设银行|乙公司|955002|转帐|2000", "03|2026-11|330100000003|丙公司|农业银行|丙公司|955003|1|3000" }, Encoding.Default);
			Then(f =>
			{
				Type(f, "drwj", file);
				Type(f, "jszh", "6222001");
				Click(f, "ok");
			});
			Then(f =>
			{
				Assert.Equal(2, Grid(f).Rows.Count);
				Click(f, "ok");
			});
			Click(list, "btTs");
			Assert.Equal(new[] { "导入成功！" }, Messages.ToArray());
			// Row 01 already existed with the same 单位编号: it keeps its stored name and method and
			// takes the new amount 1500 and the typed account. Row 03 is new and gets neither name
			// nor method.
			Assert.Equal(new[] { "01|2026-11|330100000001|甲公司|银行托收|1500|6222001", "03|2026-11|330100000003|||3000|6222001" }, Column(Records));
			Assert.Equal(2, Grid(list).Rows.Count);
		}

		[Fact]
		public void Offer_imports_refuse_no_file_no_settlement_account_and_a_repeated_offer_number()
		{
			Exec("insert into Quotation(报盘序号,结算月,单位编号,单位名称,收缴方式,应缴金额) values('01','2026-11','330100000001','甲公司','银行托收','1000')");
			Form list = Open(new Bpzlcl());
			string file = Path.Combine(Dir, "重复.txt");
			// This line reuses 报盘序号 01 with a different 单位编号 from the stored row, and both btTs
			// and btDr refuse it with two messages each.
			File.WriteAllLines(file, new[] { "01|2026-11|330100000009|己公司|工商银行|己公司|955009|银行托收|900" }, Encoding.Default);
			Then(f =>
			{
				// ok is pressed first with no file and then with no settlement account, and each
				// press adds one refusal message.
				Click(f, "ok");
				Type(f, "drwj", file);
				Click(f, "ok");
				Type(f, "jszh", "6222001");
				Click(f, "ok");
			});
			Then(DialogResult.OK);
			Then(DialogResult.OK);
			Then(f => Click(f, "ok"));
			Click(list, "btTs");
			Type(list, "drwj", file);
			Then(f => Click(f, "ok"));
			Click(list, "btDr");
			// A .CSV file with a separator typed into the box; the wrong separator; a file that is no text.
			string csv = Path.Combine(Dir, "托收.CSV"), xls = Path.Combine(Dir, "托收.xls");
			File.WriteAllLines(csv, new[] { "02;2026-11;330100000002;乙公司;建设银行;乙公司;955002;银行托收;2000" }, Encoding.Default);
			File.WriteAllText(xls, "");
			foreach (string[] input in new[] { new[] { csv, ";" }, new[] { csv, "|" }, new[] { xls, "|" } })
			{
				Then(f =>
				{
					Type(f, "drwj", input[0]);
					// A typed text that is no item leaves no item selected, as on Windows.
					Find<ComboBox>(f, "zdfgf").SelectedIndex = input[1] == "|" ? 0 : -1;
					Type(f, "zdfgf", input[1]);
					Type(f, "jszh", "6222001");
					Click(f, "ok");
					if (input[0] == xls) f.Close();
				});
				if (input[0] == csv) Then(f => { if (input[1] == ";") Click(f, "ok"); else f.Close(); });
				Click(list, "btTs");
			}
			Assert.Equal(new[] { "请选择导入文件！", "请选择结算账号！", "第1条报盘序号已存在！", "在导入第1条时出现异常，导入终止！",
				"第1条报盘序号已存在！", "在导入第1条时出现异常，导入终止！", "导入成功！", "第1行数据格式不对，请检查字段分隔符！",
				"只能导入文本文件(*.txt,*.csv)！" }, Messages.ToArray());
			// Neither refused import left a row behind; the .CSV import with ';' added 02 with
			// empty name and method and the typed account.
			Assert.Equal(new[] { "01|2026-11|330100000001|甲公司|银行托收|1000|", "02|2026-11|330100000002|||2000|6222001" }, Column(Records));
		}
	}
}
