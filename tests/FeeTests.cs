/*
 * Drives the batch fee forms through FormTest: Plfygl is the list window, and its buttons open
 * header, line editor, export, import and account-picking dialogs, which each test answers in the
 * order it queued them with Then. Results are read back as pipe-joined strings from Payments2,
 * holding a batch title and payer account, from Payment2, holding the lines keyed by title and
 * ordered by 顺序号, and from Drawee and Company2. SeedBatch gives one three-line batch, and Line
 * types a whole line through Amount before confirming it.
 */
extern alias nb;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;
using nb::netbank;

namespace netbank.Tests
{
	/// <summary>批量费用管理: batches of fees, their lines, export and import, common accounts.</summary>
	public class FeeTests : FormTest
	{
		/// <summary>A batch 二月 of account 6222001 with three lines of 100, 200 and 300.</summary>
		private static void SeedBatch()
		{
			// The lines differ in 兴业账号, 汇入地点, 大额实时, 备注 and 电子信箱, so the export tests see each
			// field in use; 顺序号 runs 1 to 3.
			Exec("insert into Drawee(付款账号) values('6222001'); insert into Payments2(指令标题,付款账号) values('二月','6222001');" +
				"insert into Payment2(指令标题,兴业账号,收款账号,收款单位,收款银行,汇入地点,同城交易,金额,用途,大额实时,备注,电子信箱,顺序号) values" +
				"('二月','否','955001','甲公司','工商银行','','是',100,'差旅费','否','',  '',1)," +
				"('二月','否','955002','乙公司','建设银行','上海','否',200,'差旅费','是','','b@x.cn',2)," +
				"('二月','是','955003','丙公司','兴业银行','','是',300,'备用金','否','备注','',3)");
		}

		private const string Lines = "select 收款账号||'|'||收款单位||'|'||金额||'|'||顺序号 from Payment2 where 指令标题='二月' order by 顺序号";

		/// <summary>
		/// The amount is set with focus in its box and focus is then moved to comboYt; DoEvents
		/// runs the box's leave handling before the use is typed, so the editor works with the
		/// formatted amount.
		/// </summary>
		private static void Amount(Form f, string je, string yt)
		{
			TextBox amount = Find<TextBox>(f, "txtJe");
			amount.Focus();
			amount.Text = je;
			Find<ComboBox>(f, "comboYt").Focus();
			Application.DoEvents();
			Type(f, "comboYt", yt);
		}

		/// <summary>Types one line into the line editor and confirms it; the amount box formats itself on leaving.</summary>
		private static void Line(Form f, string skzh, string skdw, string skyh, string je, string yt)
		{
			Type(f, "txtSkzh", skzh);
			Type(f, "txtSkdw", skdw);
			Type(f, "txtSkyh", skyh);
			Amount(f, je, yt);
			Click(f, "btOk");
		}

		[Fact]
		public void Scplfy_creates_a_batch_and_the_editor_adds_two_lines()
		{
			Form list = Open(new Plfygl());
			Then(f =>
			{
				Type(f, "textBox1", "一月货款");
				Type(f, "comboBox1", "6222001");
				Click(f, "button1");
			});
			// Yes accepts adding the new payer account 6222001 to Drawee, as the later Drawee
			// check shows.
			Then(DialogResult.Yes);
			Then(f =>
			{
				Line(f, "955001", "甲公司", "工商银行", "1000000.01", "差旅费");
				Line(f, "955002", "乙公司", "建设银行", "20", "差旅费");
				f.Close();
			});
			Click(list, "btSc");
			// The two payee prompts had no queued answer, so the timer closed them with OK.
			Assert.Equal(new[] { "你输入了一个新的“付款账号”，是否增加到付款账号表中？", "你输入了一个新的“往来账户”，是否增加到是否增加到往来账户表中？", "你输入了一个新的“往来账户”，是否增加到是否增加到往来账户表中？" }, Messages.ToArray());
			Assert.Equal(new[] { "一月货款|6222001" }, Column("select 指令标题||'|'||付款账号 from Payments2"));
			Assert.Equal(new[] { "6222001" }, Column("select 付款账号 from Drawee"));
			Assert.Equal(new[] { "955001|甲公司|1000000.01|1", "955002|乙公司|20|2" }, Column("select 收款账号||'|'||收款单位||'|'||金额||'|'||顺序号 from Payment2 where 指令标题='一月货款' order by 顺序号"));
			Assert.Equal("2", Find<TextBox>(list, "zbstj").Text);
			// Totals follow the lines: count 2, and 1000000.01 + 20 = 1000020.01.
			Assert.Equal("1000020.01", Find<TextBox>(list, "zjetj").Text);
		}

		[Fact]
		public void Plfymx_edits_a_line_and_inserts_one_before_another()
		{
			SeedBatch();
			Form list = Open(new Plfygl());
			Then(f =>
			{
				Assert.Equal("c", ((DataGridTextBoxColumn)Find<DataGrid>(f, "dataGrid1").TableStyles[0].GridColumnStyles[8]).Format);
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 0;
				Click(f, "btUpdate");
				Line(f, "955001", "甲公司", "工商银行", "150", "差旅费");
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 1;
				// btCr inserts before the selected second line: the new line takes 顺序号 2 and the
				// later lines move to 3 and 4.
				Click(f, "btCr");
				Line(f, "955004", "丁公司", "农业银行", "40", "差旅费");
				f.Close();
			});
			Click(list, "btCk");
			Assert.Equal(new[] { "955001|甲公司|150|1", "955004|丁公司|40|2", "955002|乙公司|200|3", "955003|丙公司|300|4" }, Column(Lines));
		}

		[Fact]
		public void Wlzhxz2_fills_the_line_from_a_common_account()
		{
			SeedBatch();
			Exec("insert into Company2(自定编号,收款账号,收款银行,收款单位,汇入地点,兴业账号,账号分类,备注,电子信箱) values('A1','955009','招商银行','戊公司','','否','','','e@x.cn')");
			Form list = Open(new Plfygl());
			Then(f =>
			{
				Click(f, "btAdd");
				// btXz opens the account picker from inside this answer; it takes the button1
				// answer queued next, which fills the line from the Company2 row.
				Click(f, "btXz");
				Amount(f, "50", "差旅费");
				Click(f, "btOk");
				f.Close();
			});
			Then(f => Click(f, "button1"));
			Click(list, "btCk");
			// The new line takes 顺序号 4, after the three seeded lines.
			Assert.Equal(new[] { "955009|招商银行|戊公司|e@x.cn|4" }, Column("select 收款账号||'|'||收款银行||'|'||收款单位||'|'||电子信箱||'|'||顺序号 from Payment2 where 收款单位='戊公司'"));
		}

		[Fact]
		public void Xgfybt_renames_the_batch_with_its_lines_and_changes_the_account()
		{
			SeedBatch();
			Form list = Open(new Plfygl());
			Then(f =>
			{
				Assert.Equal("二月", Find<TextBox>(f, "textBox1").Text);
				Type(f, "textBox1", "二月货款");
				Type(f, "comboBox1", "6222002");
				Click(f, "button1");
			});
			Then(DialogResult.Yes);
			Click(list, "btXg");
			Assert.Equal(new[] { "二月货款|6222002" }, Column("select 指令标题||'|'||付款账号 from Payments2"));
			Assert.Equal(new[] { "二月货款" }, Column("select distinct 指令标题 from Payment2"));
			// The Yes adds 6222002 to Drawee after the seeded account.
			Assert.Equal(new[] { "6222001", "6222002" }, Column("select 付款账号 from Drawee order by 编号"));
			Assert.Equal("二月货款", Find<DataGrid>(list, "dataGrid1")[0, 1].ToString());
		}

		[Fact]
		public void Plfygl_deletes_a_line_and_then_the_batch()
		{
			SeedBatch();
			Form list = Open(new Plfygl());
			Then(f =>
			{
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 1;
				Click(f, "btDel");
				f.Close();
			});
			Then(DialogResult.Yes);
			Click(list, "btCk");
			Assert.Equal(new[] { "955001|甲公司|100|1", "955003|丙公司|300|3" }, Column(Lines));
			Then(DialogResult.Yes);
			Click(list, "btDel");
			Assert.Empty(Column("select 编号 from Payment2"));
			Assert.Empty(Column("select 编号 from Payments2"));
		}

		[Fact]
		public void Plfygl_exports_one_file_and_several_files()
		{
			SeedBatch();
			Form list = Open(new Plfygl());
			string one = Path.Combine(Dir, "二月.txt"), many = Path.Combine(Dir, "二月分");
			File.Delete(one);
			// The files follow 顺序号, which here differs from the order the lines were stored in.
			Exec("update Payment2 set 顺序号=3-顺序号 where 顺序号<3");
			// After the swap 955002 has 顺序号 1, 955001 has 2 and 955003 keeps 3, so the single file
			// for 2 to 3 holds 955001 and 955003, headed by count 2 and sum 100 + 300 = 400.
			Find<RadioButton>(list, "radioMonofile").Checked = true;
			Find<NumericUpDown>(list, "numStart").Value = 2;
			Find<NumericUpDown>(list, "numEnd").Value = 3;
			Then(FileDialog(one));
			Click(list, "btDc");
			Assert.Equal(new[] { "2|400", "6222001|否|955001|甲公司|工商银行||100|差旅费||否|", "6222001|是|955003|丙公司|兴业银行||300|备用金|备注|否|" },
				File.ReadAllLines(one, Encoding.Default));

			// Two lines per file over all three lines: file 1 holds 顺序号 1 and 2 with sum 200 + 100
			// = 300, file 2 the last line; the numStart and numEnd range does not narrow this
			// export.
			Find<RadioButton>(list, "radioManyFile").Checked = true;
			Find<NumericUpDown>(list, "numManyFile").Value = 2;
			Then(FileDialog(many));
			Click(list, "btDc");
			Assert.Equal(new[] { " 单文件导出成功！", "多文件导出成功！" }, Messages.ToArray());
			Assert.Equal(new[] { "2|300", "6222001|否|955002|乙公司|建设银行|上海|200|差旅费||是|b@x.cn", "6222001|否|955001|甲公司|工商银行||100|差旅费||否|" }, File.ReadAllLines(many + "1.txt", Encoding.Default));
			Assert.Equal(new[] { "1|300", "6222001|是|955003|丙公司|兴业银行||300|备用金|备注|否|" }, File.ReadAllLines(many + "2.txt", Encoding.Default));
		}

		[Fact]
		public void Drplfy_imports_an_exported_batch_as_a_new_batch()
		{
			SeedBatch();
			Form list = Open(new Plfygl());
			string file = Path.Combine(Dir, "二月导出.txt");
			File.Delete(file);
			Find<RadioButton>(list, "radioMonofile").Checked = true;
			Find<NumericUpDown>(list, "numEnd").Value = 100;
			Then(FileDialog(file));
			Click(list, "btDc");
			Then(f =>
			{
				Type(f, "drwj", file);
				Click(f, "ok");
			});
			Then(f =>
			{
				// The title is typed with spaces round it and stored as 三月.
				Type(f, "textBox1", " 三月 ");
				Type(f, "comboBox1", "6222001");
				Click(f, "button1");
			});
			Click(list, "btDr");
			Assert.Equal(new[] { " 单文件导出成功！", "导入成功!" }, Messages.ToArray());
			Assert.Equal(new[] { "二月|6222001", "三月|6222001" }, Column("select 指令标题||'|'||付款账号 from Payments2 order by 编号"));
			Assert.Equal(Column("select 兴业账号||收款账号||收款单位||收款银行||汇入地点||同城交易||金额||用途||备注||大额实时||电子信箱||顺序号 from Payment2 where 指令标题='二月' order by 顺序号"),
				Column("select 兴业账号||收款账号||收款单位||收款银行||汇入地点||同城交易||金额||用途||备注||大额实时||电子信箱||顺序号 from Payment2 where 指令标题='三月' order by 顺序号"));
			Assert.Equal("三月", Find<DataGrid>(list, "dataGrid1")[1, 1].ToString());
		}

		[Fact]
		public void Cywlzh2_adds_edits_and_imports_common_accounts()
		{
			Form form = Open(new Cywlzh2());
			Exception thrown = null;
			Then(f =>
			{
				// Enter in an emptied position box leaves the form as it is.
				Type(f, "txtPos", "");
				// OnKeyDown is protected, so Enter is sent through reflection; any exception is
				// kept and checked after the dialog closes.
				try { typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(Find<Control>(f, "txtPos"), new object[] { new KeyEventArgs(Keys.Enter) }); }
				catch (Exception e) { thrown = e; }
				Click(f, "btAdd");
				Type(f, "txtZdbh", "A1");
				Type(f, "txtSkzh", "955001");
				Type(f, "comboBox1", "否");
				Type(f, "txtSkdw", "甲公司");
				Type(f, "txtSkyh", "工商银行");
				Click(f, "btOk");
				Type(f, "txtZdbh", "A2");
				Type(f, "txtSkzh", "955009");
				Type(f, "comboBox1", "是");
				Type(f, "txtSkdw", "己公司");
				// A2 gets no bank text; the stored row below shows its bank empty after the
				// double-click.
				DoubleClick(f, "txtSkdw");
				Click(f, "btOk");
				Click(f, "btCancel");
				Click(f, "btFirst");
				Click(f, "btUpdate");
				Type(f, "txtSkdw", "甲公司总部");
				Click(f, "btOk");
				f.Close();
			});
			Click(form, "btBj");
			Assert.Null(thrown);
			Assert.Equal(new[] { "A1|955001|甲公司总部|工商银行|否", "A2|955009|己公司||是" }, Column("select 自定编号||'|'||收款账号||'|'||收款单位||'|'||收款银行||'|'||兴业账号 from Company2 order by 编号"));

			string file = Path.Combine(Dir, "往来账户.txt");
			// Fields run 自定编号, account, bank, unit, 汇入地点, 兴业账号, 账号分类, 备注, 电子信箱; the second line
			// has an empty 自定编号 and is still imported.
			File.WriteAllLines(file, new[] { "B2|955002|建设银行|乙公司|上海|否|供应商|常用|b@x.cn", "|955003|兴业银行|丙公司||是|||" }, Encoding.Default);
			Type(form, "drwj", file);
			Then(f => Click(f, "button1"));
			Click(form, "btDr");
			Assert.Equal(new[] { "A1|955001", "A2|955009", "B2|955002", "|955003" }, Column("select 自定编号||'|'||收款账号 from Company2 order by 编号"));
			Assert.Equal(4, Grid(form).Rows.Count);
		}

		[Fact]
		public void Fee_forms_refuse_empty_or_repeated_titles_bad_amounts_long_accounts_and_long_mail()
		{
			SeedBatch();
			Form list = Open(new Plfygl());
			Then(f =>
			{
				Type(f, "comboBox1", "6222001");
				Click(f, "button1");
				Type(f, "textBox1", "二月");
				Click(f, "button1");
				f.Close();
			});
			Click(list, "btSc");
			Then(f =>
			{
				Click(f, "btAdd");
				// A 31-character account exceeds the 30-byte limit; the next line's amount 十元 is
				// refused too.
				Line(f, "1234567890123456789012345678901", "甲公司", "工商银行", "1", "差旅费");
				Line(f, "955006", "甲公司", "工商银行", "十元", "差旅费");
				f.Close();
			});
			Click(list, "btCk");
			string file = Path.Combine(Dir, "坏金额.txt");
			File.WriteAllLines(file, new[] { "2|11", "6222001|否|955004|戊公司|工商银行||1|差旅费||否|", "6222001|否|955005|己公司|工商银行||十元|差旅费||否|" }, Encoding.Default);
			Then(f =>
			{
				Type(f, "drwj", file);
				Click(f, "ok");
			});
			Then(f =>
			{
				Type(f, "textBox1", "四月");
				Type(f, "comboBox1", "6222001");
				Click(f, "button1");
			});
			// Import stops at the bad second line; neither the first line nor the 四月 header is
			// kept, as the counts at the end show.
			Click(list, "btDr");
			File.WriteAllLines(file, new[] { "1|1", "6222001|否|955005|己公司|工商银行||10|差旅费||否|" + new string('m', 51) }, Encoding.Default);
			Then(f =>
			{
				Type(f, "drwj", file);
				Click(f, "ok");
			});
			Then(f =>
			{
				Type(f, "textBox1", "五月");
				Type(f, "comboBox1", "6222001");
				Click(f, "button1");
			});
			Click(list, "btDr");
			Assert.Equal(new[] { "标题不能为空！", "该标题已经存在，请换个标题！", "收款账号应不超过30个字节", PaymentTests.BadAmount, "金额格式不对！", "金额格式不对！", "在导入第2条时出现异常，导入终止！",
				"电子信箱应不超过50个字节", "在导入第1条时出现异常，导入终止！" }, Messages.ToArray());
			Assert.Equal(3, Column("select 编号 from Payment2").Count);
			Assert.Equal(new[] { "二月" }, Column("select 指令标题 from Payments2"));
		}
	}
}
