/*
 * Exercises the 支付指令 forms: the Plzfgl list, the dialogs it opens for creating, renaming and
 * importing a batch, the line editor, and the Cywlzh and Cyzfyt lists. SeedBatch writes a known
 * batch straight to the database. Each test then calls Then for a dialog before the Click that
 * raises it, and reads the tables back as '|'-joined rows. Line and Amount type a line the way a
 * user would, so the amount box's formatting on leaving runs before the line is confirmed.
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
	/// <summary>支付指令管理: batches of payments, their lines, export and import, common accounts and purposes.</summary>
	public class PaymentTests : FormTest
	{
		/// <summary>A batch 二月 of account 6222001 with three lines of 100, 200 and 300.</summary>
		private static void SeedBatch()
		{
			// The three lines differ in 兴业账号, 汇入地点, 大额实时, 备注 and 电子信箱, and the export assertions
			// check these field by field.
			Exec("insert into Drawee(付款账号) values('6222001'); insert into Payments(指令标题,付款账号) values('二月','6222001');" +
				"insert into Payment(指令标题,兴业账号,收款账号,收款单位,收款银行,汇入地点,同城交易,金额,用途,大额实时,备注,电子信箱,顺序号) values" +
				"('二月','否','955001','甲公司','工商银行','','是',100,'货款','否','',  '',1)," +
				"('二月','否','955002','乙公司','建设银行','上海','否',200,'货款','是','','b@x.cn',2)," +
				"('二月','是','955003','丙公司','兴业银行','','是',300,'运费','否','备注','',3)");
		}

		/// <summary>What the line editor says when the amount box is left holding text that is no number.</summary>
		internal const string BadAmount = "\"金额\"Input string was not in a correct format.";

		/// <summary>
		/// Ordered by 顺序号 rather than by storage order, so it shows the position numbers the editor
		/// assigns.
		/// </summary>
		private const string Lines = "select 收款账号||'|'||收款单位||'|'||金额||'|'||顺序号 from Payment where 指令标题='二月' order by 顺序号";

		private static void Amount(Form f, string je, string yt)
		{
			TextBox amount = Find<TextBox>(f, "txtJe");
			// Focus goes to the box first so that moving it to comboYt is a real leave; DoEvents
			// then lets the resulting window messages be handled before the purpose is typed.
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
		public void Scplzf_creates_a_batch_and_the_editor_adds_two_lines()
		{
			Form list = Open(new Plzfgl());
			Then(f =>
			{
				Type(f, "textBox1", "一月货款");
				Type(f, "comboBox1", "6222001");
				Click(f, "button1");
			});
			// Yes lets 6222001 be added to Drawee; it is the first of the three prompts recorded,
			// and the two 往来账户 prompts, one per line, follow it.
			Then(DialogResult.Yes);
			Then(f =>
			{
				// 1000000.01 is kept to the cent: the stored amount and the total both show it
				// unrounded.
				Line(f, "955001", "甲公司", "工商银行", "1000000.01", "货款");
				Line(f, "955002", "乙公司", "建设银行", "20", "货款");
				f.Close();
			});
			Click(list, "btSc");
			Assert.Equal(new[] { "你输入了一个新的“付款账号”，是否增加到付款账号表中？", "你输入了一个新的“往来账户”，是否增加到往来账户表中？", "你输入了一个新的“往来账户”，是否增加到往来账户表中？" }, Messages.ToArray());
			Assert.Equal(new[] { "一月货款|6222001" }, Column("select 指令标题||'|'||付款账号 from Payments"));
			Assert.Equal(new[] { "6222001" }, Column("select 付款账号 from Drawee"));
			Assert.Equal(new[] { "955001|甲公司|1000000.01|1", "955002|乙公司|20|2" }, Column("select 收款账号||'|'||收款单位||'|'||金额||'|'||顺序号 from Payment where 指令标题='一月货款' order by 顺序号"));
			// Both lines used 货款, yet Use holds it once.
			Assert.Equal(new[] { "货款" }, Column("select 用途 from Use"));
			Assert.Equal("2", Find<TextBox>(list, "zbstj").Text);
			// zbstj counts the lines and zjetj sums them: 1000000.01 + 20 = 1000020.01.
			Assert.Equal("1000020.01", Find<TextBox>(list, "zjetj").Text);
		}

		[Fact]
		public void Plzfmx_edits_a_line_and_inserts_one_before_another()
		{
			SeedBatch();
			Form list = Open(new Plzfgl());
			Then(f =>
			{
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 0;
				Click(f, "btUpdate");
				Line(f, "955001", "甲公司", "工商银行", "150", "货款");
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 1;
				// btCr inserts before the selected second line: the new line takes 顺序号 2 and the
				// lines after it move to 3 and 4.
				Click(f, "btCr");
				Line(f, "955004", "丁公司", "农业银行", "40", "货款");
				f.Close();
			});
			Click(list, "btCk");
			Assert.Equal(new[] { "955001|甲公司|150|1", "955004|丁公司|40|2", "955002|乙公司|200|3", "955003|丙公司|300|4" }, Column(Lines));
		}

		[Fact]
		public void Wlzhxz_fills_the_line_from_a_common_account()
		{
			SeedBatch();
			Exec("insert into Company(自定编号,收款账号,收款银行,收款单位,汇入地点,兴业账号,账号分类,备注,电子信箱) values('A1','955009','招商银行','戊公司','','否','','','e@x.cn')");
			Form list = Open(new Plzfgl());
			Then(f =>
			{
				Click(f, "btAdd");
				// btXz fills the line from the only Company row, so bank, unit and mail come from
				// it; the Then step after the editor's confirms the picker, and the line is
				// appended with 顺序号 4.
				Click(f, "btXz");
				Amount(f, "50", "货款");
				Click(f, "btOk");
				f.Close();
			});
			Then(f => Click(f, "button1"));
			Click(list, "btCk");
			Assert.Equal(new[] { "955009|招商银行|戊公司|e@x.cn|4" }, Column("select 收款账号||'|'||收款银行||'|'||收款单位||'|'||电子信箱||'|'||顺序号 from Payment where 收款单位='戊公司'"));
		}

		[Fact]
		public void Xgzfbt_renames_the_batch_with_its_lines_and_changes_the_account()
		{
			SeedBatch();
			Form list = Open(new Plzfgl());
			Then(f =>
			{
				Assert.Equal("二月", Find<TextBox>(f, "textBox1").Text);
				Type(f, "textBox1", "二月货款");
				Type(f, "comboBox1", "6222002");
				Click(f, "button1");
			});
			// Yes adds the new payer account 6222002 to Drawee, which keeps 6222001 as well.
			Then(DialogResult.Yes);
			Click(list, "btXg");
			Assert.Equal(new[] { "二月货款|6222002" }, Column("select 指令标题||'|'||付款账号 from Payments"));
			Assert.Equal(new[] { "二月货款" }, Column("select distinct 指令标题 from Payment"));
			Assert.Equal(new[] { "6222001", "6222002" }, Column("select 付款账号 from Drawee order by 编号"));
			Assert.Equal("二月货款", Find<DataGrid>(list, "dataGrid1")[0, 1].ToString());
		}

		[Fact]
		public void Plzfgl_deletes_a_line_and_then_the_batch()
		{
			SeedBatch();
			Form list = Open(new Plzfgl());
			Then(f =>
			{
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 1;
				Click(f, "btDel");
				f.Close();
			});
			Then(DialogResult.Yes);
			Click(list, "btCk");
			// Deleting the second line leaves 顺序号 1 and 3: numbers are not closed up after a
			// delete, unlike after an insert.
			Assert.Equal(new[] { "955001|甲公司|100|1", "955003|丙公司|300|3" }, Column(Lines));
			Then(DialogResult.Yes);
			Click(list, "btDel");
			Assert.Empty(Column("select 编号 from Payment"));
			Assert.Empty(Column("select 编号 from Payments"));
		}

		[Fact]
		public void Plzfgl_exports_one_file_and_several_files()
		{
			SeedBatch();
			Form list = Open(new Plzfgl());
			string one = Path.Combine(Dir, "二月.txt"), many = Path.Combine(Dir, "二月分");
			File.Delete(one);
			// The files follow 顺序号, which here differs from the order the lines were stored in.
			Exec("update Payment set 顺序号=3-顺序号 where 顺序号<3");
			Find<RadioButton>(list, "radioMonofile").Checked = true;
			Find<NumericUpDown>(list, "numStart").Value = 2;
			Find<NumericUpDown>(list, "numEnd").Value = 3;
			Then(FileDialog(one));
			Click(list, "btDc");
			// Range 2 to 3 picks 955001 and 955003; the first line is the count and the sum, 2 and
			// 100 + 300 = 400. Each data line holds 付款账号, 兴业账号, 收款账号, 收款单位, 收款银行, 汇入地点, 金额, 用途,
			// 备注, 大额实时 and 电子信箱; 同城交易 is not written.
			Assert.Equal(new[] { "2|400", "6222001|否|955001|甲公司|工商银行||100|货款||否|", "6222001|是|955003|丙公司|兴业银行||300|运费|备注|否|" },
				File.ReadAllLines(one, Encoding.Default));

			Find<RadioButton>(list, "radioManyFile").Checked = true;
			Find<NumericUpDown>(list, "numManyFile").Value = 2;
			Then(FileDialog(many));
			Click(list, "btDc");
			Assert.Equal(new[] { " 单文件导出成功！", "多文件导出成功！" }, Messages.ToArray());
			// Two lines per file, named by appending 1.txt and 2.txt to the chosen path. The split
			// starts at 顺序号 1 despite numStart 2, giving 200 + 100 = 300 in the first file and 300
			// alone in the second. The single-file message keeps its leading space.
			Assert.Equal(new[] { "2|300", "6222001|否|955002|乙公司|建设银行|上海|200|货款||是|b@x.cn", "6222001|否|955001|甲公司|工商银行||100|货款||否|" }, File.ReadAllLines(many + "1.txt", Encoding.Default));
			Assert.Equal(new[] { "1|300", "6222001|是|955003|丙公司|兴业银行||300|运费|备注|否|" }, File.ReadAllLines(many + "2.txt", Encoding.Default));
		}

		[Fact]
		public void Drplzf_imports_an_exported_batch_as_a_new_batch()
		{
			SeedBatch();
			Form list = Open(new Plzfgl());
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
				// The title is typed with spaces around it and is stored as 三月.
				Type(f, "textBox1", " 三月 ");
				Type(f, "comboBox1", "6222001");
				Click(f, "button1");
			});
			Click(list, "btDr");
			Assert.Equal(new[] { " 单文件导出成功！", "导入成功!" }, Messages.ToArray());
			Assert.Equal(new[] { "二月|6222001", "三月|6222001" }, Column("select 指令标题||'|'||付款账号 from Payments order by 编号"));
			Assert.Equal(Column("select 兴业账号||收款账号||收款单位||收款银行||汇入地点||同城交易||金额||用途||备注||大额实时||电子信箱||顺序号 from Payment where 指令标题='二月' order by 顺序号"),
				Column("select 兴业账号||收款账号||收款单位||收款银行||汇入地点||同城交易||金额||用途||备注||大额实时||电子信箱||顺序号 from Payment where 指令标题='三月' order by 顺序号"));
			Assert.Equal("三月", Find<DataGrid>(list, "dataGrid1")[1, 1].ToString());
		}

		[Fact]
		public void Cywlzh_adds_edits_and_imports_common_accounts()
		{
			Form form = Open(new Cywlzh());
			Then(f =>
			{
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
			// A2's 收款银行 is an empty string, not null: the joined string has no ifnull, and a null
			// would have made the whole row null.
			Assert.Equal(new[] { "A1|955001|甲公司总部|工商银行|否", "A2|955009|己公司||是" }, Column("select 自定编号||'|'||收款账号||'|'||收款单位||'|'||收款银行||'|'||兴业账号 from Company order by 编号"));

			string file = Path.Combine(Dir, "往来账户.txt");
			// Fields follow the Company column order of the insert in the Wlzhxz test; the second
			// line's empty 自定编号 is accepted and stored as empty text.
			File.WriteAllLines(file, new[] { "B2|955002|建设银行|乙公司|上海|否|供应商|常用|b@x.cn", "|955003|兴业银行|丙公司||是|||" }, Encoding.Default);
			Type(form, "drwj", file);
			Then(f => Click(f, "button1"));
			Click(form, "btDr");
			Assert.Equal(new[] { "A1|955001", "A2|955009", "B2|955002", "|955003" }, Column("select 自定编号||'|'||收款账号 from Company order by 编号"));
			Assert.Equal(4, Grid(form).Rows.Count);
		}

		[Fact]
		public void Cyzfyt_adds_and_deletes_purposes()
		{
			Form form = Open(new Cyzfyt());
			foreach (string yt in new[] { "货款", "运费", "货款" })
			{
				Click(form, "btAdd");
				TypeCell(form, "dataGrid1", Grid(form).Rows.Count, 1, yt);
				Click(form, "btSave");
			}
			Click(form, "btFq");
			// The third save, repeating 货款, is refused with this one message, and btFq drops the
			// unsaved row.
			Assert.Equal(new[] { "用途='货款'已经存在！" }, Messages.ToArray());
			Find<DataGrid>(form, "dataGrid1").CurrentRowIndex = 0;
			Then(DialogResult.Yes);
			Click(form, "btDel");
			// Saved while the new cell is still being edited.
			Click(form, "btAdd");
			((DataGridTextBoxColumn)Find<DataGrid>(form, "dataGrid1").TableStyles[0].GridColumnStyles[1]).TextBox.Text = "杂费";
			// The save has to pick up the text still in the cell's edit box; 杂费 is then stored
			// after 运费.
			Click(form, "btSave");
			Assert.Equal(new[] { "运费", "杂费" }, Column("select 用途 from Use order by 编号"));
		}

		[Fact]
		public void Payment_forms_refuse_empty_or_repeated_titles_bad_amounts_and_long_accounts()
		{
			SeedBatch();
			Form list = Open(new Plzfgl());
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
				// 31 characters of one byte each exceed the 30-byte limit named in the refusal.
				Line(f, "1234567890123456789012345678901", "甲公司", "工商银行", "1", "货款");
				Line(f, "955006", "甲公司", "工商银行", "十元", "货款");
				f.Close();
			});
			Click(list, "btCk");
			string file = Path.Combine(Dir, "坏金额.txt");
			File.WriteAllLines(file, new[] { "2|11", "6222001|否|955004|戊公司|工商银行||1|货款||否|", "6222001|否|955005|己公司|工商银行||十元|货款||否|" }, Encoding.Default);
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
			Click(list, "btDr");
			// BadAmount is the quoted field name followed by the standard .NET FormatException
			// text. Typing 十元 in the editor gives BadAmount and then 金额格式不对！. The import gives
			// 金额格式不对！ and stops at 第2条, counting records after the '2|11' line.
			Assert.Equal(new[] { "标题不能为空！", "该标题已经存在，请换个标题！", "收款账号应不超过30个字节", BadAmount, "金额格式不对！", "金额格式不对！", "在导入第2条时出现异常，导入终止！" }, Messages.ToArray());
			// Only the three seeded lines remain: the import kept neither its good first line nor
			// the 四月 batch, and the refused editor lines were not saved.
			Assert.Equal(3, Column("select 编号 from Payment").Count);
			Assert.Equal(new[] { "二月" }, Column("select 指令标题 from Payments"));
		}
	}
}
