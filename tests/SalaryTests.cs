/*
 * Exercises the 工资指令 forms: the Gzzlgl list, where title and payer account are typed straight into
 * the list form, the line editor opened from it, the import dialog and the Cygzzhgl grid.
 * SeedSalary writes a known instruction to the database. The tests drive the forms, calling Then
 * for a dialog before the Click that raises it, and read Salary, Salarys, Drawee and Employee back
 * as '|'-joined rows.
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
	/// <summary>工资指令管理: instructions and their lines, export and import, common salary accounts.</summary>
	public class SalaryTests : FormTest
	{
		/// <summary>An instruction 二月工资 of account 6222001 with three lines of 100, 200 and 300.</summary>
		private static void SeedSalary()
		{
			Exec("insert into Drawee(付款账号) values('6222001'); insert into Salarys(指令标题,付款账号) values('二月工资','6222001');" +
				"insert into Salary(指令标题,员工编号,姓名,卡号,金额,顺序号) values('二月工资','E01','张三','6228001',100,1)," +
				"('二月工资','E02','李四','6228002',200,2),('二月工资','E03','王五','6228003',300,3)");
		}

		private const string Lines = "select 员工编号||'|'||姓名||'|'||卡号||'|'||金额||'|'||顺序号 from Salary where 指令标题='二月工资' order by 顺序号";

		private static void Amount(Form f, string je)
		{
			TextBox amount = Find<TextBox>(f, "txtJe");
			amount.Focus();
			amount.Text = je;
			// Unlike the payment editor, focus leaves the amount box for btOk; DoEvents lets the
			// leave be handled before the line is confirmed.
			Find<Button>(f, "btOk").Focus();
			Application.DoEvents();
		}

		private static void Line(Form f, string ygbh, string xm, string kh, string je)
		{
			Type(f, "txtYgbh", ygbh);
			Type(f, "txtXm", xm);
			Type(f, "txtKh", kh);
			Amount(f, je);
			Click(f, "btOk");
		}

		[Fact]
		public void Gzzlgl_creates_an_instruction_and_Bjgzzl_adds_two_lines_one_picked()
		{
			Exec("insert into Employee(员工编号,姓名,卡号) values('E09','赵六','6228009')");
			Form list = Open(new Gzzlgl());
			Click(list, "btSc");
			Type(list, "textBox1", "一月工资");
			Type(list, "comboBox1", "6222001");
			// Yes lets 6222001 be added to Drawee, as the assertion below expects; it is queued
			// ahead of the editor's steps.
			Then(DialogResult.Yes);
			Then(f =>
			{
				Line(f, "E01", "张三", "6228001", "1234.5");
				// btXz picks the only Employee row, E09, and with 3000 typed it becomes the line
				// with 顺序号 2; the Then step after the editor's confirms the picker.
				Click(f, "btXz");
				Amount(f, "3000");
				Click(f, "btOk");
				f.Close();
			});
			Then(f => Click(f, "button1"));
			Click(list, "btOk");
			Assert.Equal(new[] { "一月工资|6222001" }, Column("select 指令标题||'|'||付款账号 from Salarys"));
			Assert.Equal(new[] { "6222001" }, Column("select 付款账号 from Drawee"));
			Assert.Equal(new[] { "E01|张三|6228001|1234.5|1", "E09|赵六|6228009|3000|2" },
				Column("select 员工编号||'|'||姓名||'|'||卡号||'|'||金额||'|'||顺序号 from Salary where 指令标题='一月工资' order by 顺序号"));
		}

		[Fact]
		public void Bjgzzl_edits_a_line_and_inserts_one_before_another()
		{
			SeedSalary();
			Form list = Open(new Gzzlgl());
			Then(f =>
			{
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 0;
				Click(f, "btUpdate");
				Line(f, "E01", "张三", "6228001", "150");
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 1;
				// Inserting before the second line gives E04 顺序号 2 and shifts E02 and E03 to 3 and
				// 4.
				Click(f, "btCr");
				Line(f, "E04", "钱七", "6228004", "40");
				f.Close();
			});
			Click(list, "btCk");
			Assert.Equal(new[] { "E01|张三|6228001|150|1", "E04|钱七|6228004|40|2", "E02|李四|6228002|200|3", "E03|王五|6228003|300|4" }, Column(Lines));
		}

		[Fact]
		public void Gzzlgl_renames_the_instruction_with_its_lines_and_changes_the_account()
		{
			SeedSalary();
			Form list = Open(new Gzzlgl());
			Click(list, "btXg");
			Type(list, "textBox1", "二月奖金");
			Type(list, "comboBox1", "6222002");
			Then(DialogResult.Yes);
			Click(list, "btOk");
			Assert.Equal(new[] { "二月奖金|6222002" }, Column("select 指令标题||'|'||付款账号 from Salarys"));
			Assert.Equal(new[] { "二月奖金" }, Column("select distinct 指令标题 from Salary"));
			Assert.Equal(new[] { "6222001", "6222002" }, Column("select 付款账号 from Drawee order by 编号"));
		}

		[Fact]
		public void Gzzlgl_deletes_a_line_and_then_the_instruction()
		{
			SeedSalary();
			Form list = Open(new Gzzlgl());
			Then(f =>
			{
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 1;
				Click(f, "btDel");
				f.Close();
			});
			Then(DialogResult.Yes);
			Click(list, "btCk");
			// As with payment batches, deletion leaves a gap: 顺序号 1 and 3.
			Assert.Equal(new[] { "E01|张三|6228001|100|1", "E03|王五|6228003|300|3" }, Column(Lines));
			Then(DialogResult.Yes);
			Click(list, "btDel");
			Assert.Empty(Column("select 编号 from Salary"));
			Assert.Empty(Column("select 编号 from Salarys"));
		}

		/// <summary>
		/// The fixed first line of every export file; unlike the payment export, it carries no
		/// count or sum.
		/// </summary>
		private const string Header = "员工编号,姓名,卡号,实发工资";

		[Fact]
		public void Gzzlgl_exports_one_file_and_several_files()
		{
			SeedSalary();
			Form list = Open(new Gzzlgl());
			string one = Path.Combine(Dir, "二月工资.txt"), many = Path.Combine(Dir, "二月工资分");
			File.Delete(one);
			// The files follow 顺序号, which here differs from the order the lines were stored in.
			Exec("update Salary set 顺序号=5-顺序号 where 顺序号>1");
			Find<RadioButton>(list, "radioMonofile").Checked = true;
			Find<NumericUpDown>(list, "numStart").Value = 2;
			Find<NumericUpDown>(list, "numEnd").Value = 3;
			Then(FileDialog(one));
			Click(list, "btDc");
			Assert.Equal(new[] { Header, "E03,王五,6228003,300", "E02,李四,6228002,200" }, File.ReadAllLines(one, Encoding.Default));

			Find<RadioButton>(list, "radioManyFile").Checked = true;
			// Two lines per file: the first file holds E01 and E03, the second E02, each after its
			// own header; the split ignores the 2 to 3 range.
			Find<NumericUpDown>(list, "numManyFile").Value = 2;
			Then(FileDialog(many));
			Click(list, "btDc");
			Assert.Equal(new[] { " 单文件导出成功！", "多文件导出成功！" }, Messages.ToArray());
			Assert.Equal(new[] { Header, "E01,张三,6228001,100", "E03,王五,6228003,300" }, File.ReadAllLines(many + "1.txt", Encoding.Default));
			Assert.Equal(new[] { Header, "E02,李四,6228002,200" }, File.ReadAllLines(many + "2.txt", Encoding.Default));
		}

		[Fact]
		public void Drgzzl_imports_an_exported_instruction_as_a_new_one()
		{
			SeedSalary();
			Form list = Open(new Gzzlgl());
			string file = Path.Combine(Dir, "工资导出.txt");
			File.Delete(file);
			// numStart and numEnd keep the new form's values here, and the equality check below
			// needs all three lines exported.
			Find<RadioButton>(list, "radioMonofile").Checked = true;
			Then(FileDialog(file));
			Click(list, "btDc");
			Then(f =>
			{
				Type(f, "drwj", file);
				Type(f, "textBox1", "三月工资");
				Type(f, "comboBox1", "6222001");
				Click(f, "ok");
			});
			Click(list, "btDr");
			Assert.Equal(new[] { " 单文件导出成功！", "导入成功!" }, Messages.ToArray());
			Assert.Equal(new[] { "二月工资|6222001", "三月工资|6222001" }, Column("select 指令标题||'|'||付款账号 from Salarys order by 编号"));
			// The copied lines keep employee, name, card, amount and 顺序号.
			Assert.Equal(Column(Lines), Column(Lines.Replace("二月工资", "三月工资")));
			Assert.Equal("三月工资", Find<TextBox>(list, "textBox1").Text);
		}

		[Fact]
		public void Cygzzhgl_maintains_common_salary_accounts()
		{
			Form form = Open(new Cygzzhgl());
			foreach (string[] e in new[] { new[] { "E01", "张三", "6228001" }, new[] { "E02", "李四", "6228002" } })
			{
				Click(form, "btAdd");
				int row = Grid(form).Rows.Count;
				TypeCell(form, "dataGrid1", row, 1, e[0]);
				TypeCell(form, "dataGrid1", row, 2, e[1]);
				TypeCell(form, "dataGrid1", row, 3, e[2]);
				Click(form, "btSave");
			}
			Click(form, "btBj");
			TypeCell(form, "dataGrid1", 1, 2, "李四四");
			Click(form, "btSave");
			// The id is typed after the name. E01 repeats a stored id and a space-only id counts
			// as empty; each is refused with one message, and btFq drops the row.
			foreach (string bad in new[] { "E01", " " })
			{
				Click(form, "btAdd");
				int row = Grid(form).Rows.Count;
				TypeCell(form, "dataGrid1", row, 2, "某人");
				TypeCell(form, "dataGrid1", row, 1, bad);
				Click(form, "btSave");
				Click(form, "btFq");
			}
			Assert.Equal(new[] { "员工编号='E01'已经存在！", "员工编号不能为空" }, Messages.ToArray());
			Find<DataGrid>(form, "dataGrid1").CurrentRowIndex = 0;
			Then(DialogResult.Yes);
			Click(form, "btDel");
			// Saved while the new row is still being edited.
			Click(form, "btAdd");
			DataGrid grid = Find<DataGrid>(form, "dataGrid1");
			((DataGridTextBoxColumn)grid.TableStyles[0].GridColumnStyles[1]).TextBox.Text = "E03";
			// Once E01 is deleted the new row is row 1. Column 1 holds E03, and column 2 is still
			// being edited when btSave runs. 卡号 is never typed, so it stays null and reads as
			// empty through ifnull.
			grid.CurrentCell = new DataGridCell(1, 2);
			((DataGridTextBoxColumn)grid.TableStyles[0].GridColumnStyles[2]).TextBox.Text = "王五";
			Click(form, "btSave");
			Assert.Equal(new[] { "E02|李四四|6228002", "E03|王五|" }, Column("select 员工编号||'|'||姓名||'|'||ifnull(卡号,'') from Employee order by 编号"));
		}

		[Fact]
		public void Salary_forms_refuse_empty_or_repeated_titles_and_bad_amounts()
		{
			SeedSalary();
			Form list = Open(new Gzzlgl());
			Click(list, "btSc");
			Type(list, "comboBox1", "6222001");
			Click(list, "btOk");
			Type(list, "textBox1", "二月工资");
			Click(list, "btOk");
			Click(list, "btCancel");
			string file = Path.Combine(Dir, "坏工资.txt");
			File.WriteAllLines(file, new[] { Header, "E04,赵六,6228004,50", "E01,张三,6228001,一百" }, Encoding.Default);
			Then(f =>
			{
				Type(f, "drwj", file);
				Type(f, "textBox1", "四月工资");
				Type(f, "comboBox1", "6222001");
				Click(f, "ok");
			});
			Click(list, "btDr");
			// The import counts records after the header, so the bad third line of the file is
			// 第2条; the good E04 line before it and the 四月工资 title are not kept, as the counts
			// below show.
			Assert.Equal(new[] { "标题不能为空！", "该标题已经存在，请换个标题！", "金额格式不对！", "在导入第2条时出现异常，导入终止！" }, Messages.ToArray());
			Assert.Equal(3, Column("select 编号 from Salary").Count);
			Assert.Equal(new[] { "二月工资" }, Column("select 指令标题 from Salarys"));
		}
	}
}
