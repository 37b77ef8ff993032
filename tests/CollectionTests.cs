/*
 * Exercises the batch collection screens end to end. Each test seeds Payment3, Company3 or nothing
 * through SQL, then opens the list form or a maintenance form. Before clicking a button, it
 * registers with Then the steps for each dialog that button opens. Assertions then read back rows
 * with Column, grid cells, totals or the messages shown. SeedBatch, Amount and Line share the
 * fixed batch 二月 and the steps of the line editor.
 */
extern alias nb;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;
using nb::netbank.Plskgl;

namespace netbank.Tests
{
	/// <summary>批量收款管理: batches of collections (Payment3 lines sharing a title), export and import, common accounts and purposes.</summary>
	public class CollectionTests : FormTest
	{
		/// <summary>A batch 二月 with three lines of 100, 200 and 300.</summary>
		private static void SeedBatch()
		{
			// Sequence numbers '1' to '3' are stored as text. The third line has a null bank
			// number, which the export writes as an empty field.
			Exec("insert into Payment3(指令标题,合同编号,付款账号,付款单位,托收邮路,兴业账号,付款银行,付款银行行号,金额,用途,业务代码,业务代码1,备注,顺序号) values" +
				"('二月','HT1','622001','甲公司','0','1','工商银行','102100000001',100,'水费','A1','B1','','1')," +
				"('二月','HT2','622002','乙公司','1','2','建设银行','105100000002',200,'水费','A1','B1','备注','2')," +
				"('二月','HT3','622003','丙公司','0','0','兴业银行',null,300,'电费','A2','','','3')");
		}

		/// <summary>
		/// One string per line of 二月, as account|name|amount|sequence in sequence order.
		/// </summary>
		private const string Lines = "select 付款账号||'|'||付款单位||'|'||金额||'|'||顺序号 from Payment3 where 指令标题='二月' order by 顺序号";

		/// <summary>
		/// Focus moves into the amount box and then to the purpose box, with messages pumped in
		/// between, so the focus change is processed before the purpose is typed.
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

		/// <summary>Types one line of another bank in the same city into the line editor and confirms it.</summary>
		private static void Line(Form f, string htbh, string fkzh, string fkdw, string je, string yt)
		{
			// Choice 1 and comboTsyl index 1 give 兴业账号 1 and 托收邮路 1, as the expected '|1|1|'
			// fields of the first test show.
			Type(f, "comboXyzh", "1-同城他行");
			Type(f, "txtHtbh", htbh);
			Type(f, "txtFkzh", fkzh);
			Type(f, "txtFkdw", fkdw);
			Type(f, "txtFkyh", "工商银行");
			Type(f, "txtYhhh", "102100000009");
			Find<ComboBox>(f, "comboTsyl").SelectedIndex = 1;
			Amount(f, je, yt);
			Click(f, "btOk");
		}

		[Fact]
		public void Scplsk_names_a_batch_and_the_editor_adds_two_lines()
		{
			Form list = Open(new Plskgl());
			Then(f =>
			{
				Type(f, "textBox1", "一月水费");
				Click(f, "button1");
			});
			Then(f =>
			{
				Line(f, "HT1", "622001", "甲公司", "1234.5", "水费");
				Line(f, "HT2", "622002", "乙公司", "20", "水费");
				f.Close();
			});
			Click(list, "btSc");
			// Lines are numbered 1 and 2 in the order entered, and 1234.5 is stored as typed.
			Assert.Equal(new[] { "622001|甲公司|1234.5|1|1|1|102100000009", "622002|乙公司|20|2|1|1|102100000009" },
				Column("select 付款账号||'|'||付款单位||'|'||金额||'|'||顺序号||'|'||兴业账号||'|'||托收邮路||'|'||付款银行行号 from Payment3 where 指令标题='一月水费' order by 顺序号"));
			Assert.Equal(new[] { "水费" }, Column("select 用途 from Use3"));
			Assert.Equal("一月水费", Find<DataGrid>(list, "dataGrid1")[0, 1].ToString());
			// zbstj counts the lines of all batches: 2 here, and 6 after the import test adds
			// three lines to the three seeded ones.
			Assert.Equal("2", Find<TextBox>(list, "zbstj").Text);
		}

		[Fact]
		public void Plskmx_edits_a_line_and_inserts_one_before_another()
		{
			SeedBatch();
			Form list = Open(new Plskgl());
			Then(f =>
			{
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 0;
				Click(f, "btUpdate");
				Line(f, "HT1", "622001", "甲公司", "150", "水费");
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 1;
				// Inserting before row 1 gives the new line sequence 2 and shifts the later ones,
				// 2→3 and 3→4, while the edited first line keeps 1 with amount 150.
				Click(f, "btCr");
				Line(f, "HT4", "622004", "丁公司", "40", "水费");
				f.Close();
			});
			Click(list, "btCk");
			Assert.Equal(new[] { "622001|甲公司|150|1", "622004|丁公司|40|2", "622002|乙公司|200|3", "622003|丙公司|300|4" }, Column(Lines));

			// Zero-padded numbers keep their width when the insert moves them up.
			Exec("insert into Payment3(指令标题,付款账号,付款单位,金额,顺序号) values('三月','622001','甲公司',5,'08'),('三月','622002','乙公司',6,'09')");
			list.Close();
			list = Open(new Plskgl());
			// Row 1 is 三月. Inserting before its first line gives the new line '08', and the old
			// ones become '09' and '10'.
			Find<DataGrid>(list, "dataGrid1").CurrentRowIndex = 1;
			Then(f =>
			{
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 0;
				Click(f, "btCr");
				Line(f, "HT5", "622005", "戊公司", "7", "水费");
				f.Close();
			});
			Click(list, "btCk");
			Assert.Equal(new[] { "622005|08", "622001|09", "622002|10" }, Column("select 付款账号||'|'||顺序号 from Payment3 where 指令标题='三月' order by 顺序号"));
		}

		[Fact]
		public void Plskmx_leaves_the_list_on_the_batch_it_edited()
		{
			SeedBatch();
			Exec("insert into Payment3(指令标题,付款账号,付款单位,金额,顺序号) values('三月','622001','甲公司',5,'1')");
			Form list = Open(new Plskgl());
			// Row 1 selects 三月. The list must still stand there after the editor closes, so the
			// delete below removes 三月 and leaves only 二月.
			Find<DataGrid>(list, "dataGrid1").CurrentRowIndex = 1;
			Then(f =>
			{
				Click(f, "btUpdate");
				Line(f, "HT1", "622001", "甲公司", "6", "水费");
				f.Close();
			});
			Click(list, "btCk");
			Assert.Equal(1, Find<DataGrid>(list, "dataGrid1").CurrentRowIndex);
			Then(DialogResult.Yes);
			Click(list, "btDel");
			Assert.Equal(new[] { "二月" }, Column("select distinct 指令标题 from Payment3"));
		}

		[Fact]
		public void Plskgl_lists_and_totals_whole_and_cent_amounts_exactly()
		{
			SeedBatch();
			Exec("insert into Payment3(指令标题,付款账号,付款单位,金额,顺序号) values('三月','622001','甲公司',150000.5,'1'),('三月','622002','乙公司',89.05,'2')");
			Form list = Open(new Plskgl());
			DataGrid grid = Find<DataGrid>(list, "dataGrid1");
			// 二月 totals 100+200+300 = 600, and 三月 totals 150000.5+89.05 = 150089.55; zjetj sums
			// both to 150689.55, with no floating-point residue in the text.
			Assert.Equal("600", grid[0, 2].ToString());
			Assert.Equal("150089.55", grid[1, 2].ToString());
			Assert.Equal("150689.55", Find<TextBox>(list, "zjetj").Text);
		}

		[Fact]
		public void Wlzhxz3_fills_the_line_from_a_common_account()
		{
			SeedBatch();
			Exec("insert into Company3(自定编号,付款账号,付款银行,付款单位,汇出地点,兴业账号,账号分类,备注,电子信箱) values('C1','622009','招商银行','戊公司','','2','','','e@x.cn')");
			Form list = Open(new Plskgl());
			Then(f =>
			{
				Click(f, "btAdd");
				Click(f, "btXz");
				// The common account's 兴业账号 '2' shows as 2-异地他行.
				Assert.Equal("2-异地他行", Find<ComboBox>(f, "comboXyzh").Text);
				Type(f, "txtYhhh", "308100000009");
				Amount(f, "50", "水费");
				Click(f, "btOk");
				f.Close();
			});
			Then(f => Click(f, "button1"));
			Click(list, "btCk");
			// The new line takes account, bank, name and email from Company3 and gets sequence 4
			// after the three seeded lines.
			Assert.Equal(new[] { "622009|招商银行|戊公司|e@x.cn|2|4" }, Column("select 付款账号||'|'||付款银行||'|'||付款单位||'|'||电子信箱||'|'||兴业账号||'|'||顺序号 from Payment3 where 付款单位='戊公司'"));
		}

		[Fact]
		public void Xgskbt_renames_the_batch()
		{
			SeedBatch();
			Exec("insert into Payment3(指令标题,付款账号,付款单位,金额,顺序号) values('三月','622001','甲公司',5,'1')");
			Form list = Open(new Plskgl());
			Find<DataGrid>(list, "dataGrid1").CurrentRowIndex = 1;
			Then(f =>
			{
				// The first title, 二月, is already taken and is refused; the second renames every
				// line of the selected batch 三月.
				Type(f, "textBox1", "二月");
				Click(f, "button1");
				Type(f, "textBox1", "三月水费");
				Click(f, "button1");
			});
			Click(list, "btXg");
			Assert.Equal(new[] { "该标题已经存在，请换个标题！" }, Messages.ToArray());
			Assert.Equal(new[] { "二月|3", "三月水费|1" }, Column("select 指令标题||'|'||count(*) from Payment3 group by 指令标题 order by min(编号)"));
			Assert.Equal("三月水费", Find<DataGrid>(list, "dataGrid1")[1, 1].ToString());
		}

		[Fact]
		public void Plskgl_deletes_a_line_and_then_the_batch()
		{
			SeedBatch();
			Form list = Open(new Plskgl());
			Then(f =>
			{
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 1;
				Click(f, "btDel");
				f.Close();
			});
			// This Yes answers the prompt raised by btDel inside the editor; HT2 goes, and
			// sequences 1 and 3 are not renumbered.
			Then(DialogResult.Yes);
			Click(list, "btCk");
			Assert.Equal(new[] { "622001|甲公司|100|1", "622003|丙公司|300|3" }, Column(Lines));
			// This Yes answers the list's delete prompt, which removes the whole batch 二月, so no
			// row of Payment3 remains.
			Then(DialogResult.Yes);
			Click(list, "btDel");
			Assert.Empty(Column("select 编号 from Payment3"));
		}

		/// <summary>
		/// First line of every export file, with fields separated by '|'.
		/// </summary>
		private const string Header = "序号|付款人合同号|付款人账号|付款人名称|收缴方式|付款银行名称|付款银行行号|金额|用途|业务种类代码|业务种类代码1|备注";

		[Fact]
		public void Plskgl_exports_one_file_and_several_files()
		{
			SeedBatch();
			Form list = Open(new Plskgl());
			string one = Path.Combine(Dir, "收款二月.txt"), many = Path.Combine(Dir, "收款二月分");
			File.Delete(one);
			Find<RadioButton>(list, "radioMonofile").Checked = true;
			Find<NumericUpDown>(list, "numStart").Value = 2;
			Find<NumericUpDown>(list, "numEnd").Value = 3;
			Then(FileDialog(one));
			Click(list, "btDc");
			Assert.Equal(new[] { Header, "2|HT2|622002|乙公司|1|建设银行|105100000002|200|水费|A1|B1|备注", "3|HT3|622003|丙公司|0|兴业银行||300|电费|A2||" }, File.ReadAllLines(one, Encoding.Default));
			// Code page 936 as on Chinese Windows, with no byte-order mark before the first field.
			Assert.StartsWith("序号|", Encoding.GetEncoding(936).GetString(File.ReadAllBytes(one)));

			Find<RadioButton>(list, "radioManyFile").Checked = true;
			Find<NumericUpDown>(list, "numManyFile").Value = 2;
			Then(FileDialog(many));
			Click(list, "btDc");
			Assert.Equal(new[] { Header, "1|HT1|622001|甲公司|0|工商银行|102100000001|100|水费|A1|B1|", "2|HT2|622002|乙公司|1|建设银行|105100000002|200|水费|A1|B1|备注" }, File.ReadAllLines(many + "1.txt", Encoding.Default));
			Assert.Equal(new[] { Header, "3|HT3|622003|丙公司|0|兴业银行||300|电费|A2||" }, File.ReadAllLines(many + "2.txt", Encoding.Default));
		}

		[Fact]
		public void Drplsk_imports_an_exported_batch_as_a_new_batch()
		{
			SeedBatch();
			Form list = Open(new Plskgl());
			string file = Path.Combine(Dir, "收款导出.txt");
			File.Delete(file);
			Find<RadioButton>(list, "radioMonofile").Checked = true;
			// An end of 100 covers all three lines.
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
				Type(f, "textBox1", "三月");
				Click(f, "button1");
			});
			Click(list, "btDr");
			string fields = "select 合同编号||付款账号||付款单位||托收邮路||付款银行||ifnull(付款银行行号,'')||金额||用途||业务代码||业务代码1||备注||顺序号 from Payment3 where 指令标题='{0}' order by 顺序号";
			// Importing as 三月 reproduces every field of 二月, with the null bank number compared as
			// empty.
			Assert.Equal(Column(string.Format(fields, "二月")), Column(string.Format(fields, "三月")));
			Assert.Equal("三月", Find<DataGrid>(list, "dataGrid1")[1, 1].ToString());
			Assert.Equal("6", Find<TextBox>(list, "zbstj").Text);
		}

		[Fact]
		public void Cywlzh3_adds_and_edits_common_accounts()
		{
			Form form = Open(new Cywlzh3());
			Then(f =>
			{
				Click(f, "btAdd");
				Type(f, "txtZdbh", "C1");
				Type(f, "txtSkzh", "622001");
				Type(f, "comboBox1", "1-同城他行");
				Type(f, "txtSkdw", "甲公司");
				Type(f, "txtSkyh", "工商银行");
				Click(f, "btOk");
				Type(f, "txtZdbh", "C2");
				Type(f, "txtSkzh", "622009");
				Type(f, "comboBox1", "0-兴业账户");
				Type(f, "txtSkdw", "己公司");
				DoubleClick(f, "txtSkdw");
				Click(f, "btOk");
				Click(f, "btCancel");
				// btFirst returns to C1, so the update renames 甲公司 to 甲公司总部. C2 keeps an empty
				// bank, since none was typed for it.
				Click(f, "btFirst");
				Click(f, "btUpdate");
				Type(f, "txtSkdw", "甲公司总部");
				Click(f, "btOk");
				f.Close();
			});
			Click(form, "btBj");
			Assert.Equal(new[] { "C1|622001|甲公司总部|工商银行|1", "C2|622009|己公司||0" }, Column("select 自定编号||'|'||付款账号||'|'||付款单位||'|'||付款银行||'|'||兴业账号 from Company3 order by 编号"));
			Assert.Equal(2, Grid(form).Rows.Count);
		}

		[Fact]
		public void Cyskyt_adds_and_deletes_purposes()
		{
			Form form = Open(new Cyskyt());
			foreach (string yt in new[] { "水费", "电费", "水费" })
			{
				Click(form, "btAdd");
				TypeCell(form, "dataGrid1", Grid(form).Rows.Count, 1, yt);
				Click(form, "btSave");
			}
			// The repeated 水费 is refused here. Deleting row 0 then removes the first 水费, leaving
			// 电费, and 杂费 follows it.
			Click(form, "btFq");
			Assert.Equal(new[] { "用途='水费'已经存在！" }, Messages.ToArray());
			Find<DataGrid>(form, "dataGrid1").CurrentRowIndex = 0;
			Then(DialogResult.Yes);
			Click(form, "btDel");
			// Saved while the new cell is still being edited.
			Click(form, "btAdd");
			((DataGridTextBoxColumn)Find<DataGrid>(form, "dataGrid1").TableStyles[0].GridColumnStyles[1]).TextBox.Text = "杂费";
			Click(form, "btSave");
			Assert.Equal(new[] { "电费", "杂费" }, Column("select 用途 from Use3 order by 编号"));
		}

		[Fact]
		public void Collection_forms_refuse_empty_or_repeated_titles_and_bad_amounts()
		{
			SeedBatch();
			Form list = Open(new Plskgl());
			Then(f =>
			{
				Click(f, "button1");
				Type(f, "textBox1", "二月");
				Click(f, "button1");
				f.Close();
			});
			Click(list, "btSc");
			Then(f =>
			{
				Click(f, "btAdd");
				// 十元 is not a number, so the amount is refused and no line is saved.
				Line(f, "HT9", "622009", "己公司", "十元", "水费");
				f.Close();
			});
			Click(list, "btCk");
			string file = Path.Combine(Dir, "坏金额.txt");
			File.WriteAllLines(file, new[] { Header, "1|HT9|622005|己公司|0|工商银行||十元|水费|||" }, Encoding.Default);
			Then(f =>
			{
				Type(f, "drwj", file);
				Click(f, "ok");
			});
			Then(f =>
			{
				Type(f, "textBox1", "四月");
				Click(f, "button1");
			});
			Click(list, "btDr");
			// A later row that fails takes back the rows imported before it.
			File.WriteAllLines(file, new[] { Header, "1|HT8|622004|戊公司|0|工商银行||1|水费|||", "2|" + new string('H', 51) + "|622005|己公司|0|工商银行||2|水费|||" }, Encoding.Default);
			Then(f =>
			{
				Type(f, "drwj", file);
				Click(f, "ok");
			});
			Then(f =>
			{
				Type(f, "textBox1", "五月");
				Click(f, "button1");
			});
			Click(list, "btDr");
			Assert.Equal(new[] { "标题不能为空！", "该标题已经存在，请换个标题！", PaymentTests.BadAmount, "金额格式不对！", "金额格式不对！", "在导入第1条时出现异常，导入终止！",
				"合同编号应不超过50个字节", "在导入第2条时出现异常，导入终止！" }, Messages.ToArray());
			// Only the three seeded lines remain. The 51 ASCII letters make 51 bytes, over the
			// 50-byte limit, so row 2 of 五月 fails and row 1 is taken back with it.
			Assert.Equal(3, Column("select 编号 from Payment3").Count);
		}
	}
}
