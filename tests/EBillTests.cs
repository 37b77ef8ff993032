/*
 * Drives the bill trust-file forms end to end through FormTest: each test seeds EBillInfo or types
 * into dialogs, opens Bjpjwj as the list window, queues one answer per expected dialog with Then,
 * clicks a list button and then checks table rows, the list grid, exported text and the message
 * texts in Messages. SeedFiles gives one file of each kind, Bills flattens a file's bills into
 * pipe-joined strings so a whole file compares as one list, and Bill fills the bill editor with
 * fixed parties so only number, amount and dates vary.
 */
extern alias nb;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;
using nb::netbank.Eptgl;

namespace netbank.Tests
{
	/// <summary>E票通管理: bill trust files of bank and commercial acceptance bills, their bills, export and import.</summary>
	public class EBillTests : FormTest
	{
		/// <summary>
		/// The two BILL_KIND values as SeedFiles stores them; tests compare the kind box's text
		/// with them and pick rows of one kind by them.
		/// </summary>
		private const string Yh = "银行承兑汇票", Sh = "商业承兑汇票";

		/// <summary>A bank acceptance file 一月托管 with two bills and a commercial one 二月托管 with one.</summary>
		private static void SeedFiles()
		{
			// The bank file fills TRUST_BANK_NAME and TRUST_BANK; the commercial file leaves them
			// null and fills the truster, ensurer and discounter columns instead, so the import
			// test can check both column sets. ORDER_ID starts at 1 within each file.
			Exec("insert into Drawee(付款账号) values('6222001');" +
				"insert into EBillInfo(FILE_NAME,TRUST_MODE,BILL_KIND,IF_REPLY,ACCT_ID,BILL_ID,BILL_AMOUNT,NEW_NAME,TO_ACCT_NAME,TRUST_BANK_NAME,TRUST_BANK,NEW_DATE,END_DATE,ORDER_ID) values" +
				"('一月托管','1','银行承兑汇票','是','6222001','P0001',1000,'甲公司','乙公司','工商银行','102100000001','2026-01-05','2026-07-05',1)," +
				"('一月托管','1','银行承兑汇票','是','6222001','P0002',2000.5,'甲公司','丙公司','工商银行','102100000001','2026-01-06','2026-07-06',2);" +
				"insert into EBillInfo(FILE_NAME,TRUST_MODE,BILL_KIND,IF_REPLY,ACCT_ID,BILL_ID,BILL_AMOUNT,NEW_NAME,TO_ACCT_NAME,TRUSTER_ACCT_NAME,TRUSTER_ACCT_ID,TRUSTER_OPEN_NAME," +
				"TRUSTER_OPEN_BANK,ENSURER_ACCT_NAME,ENSURER_ACCT_ID,ENSURER_OPEN_NAME,ENSURER_OPEN_BANK,DISCOUNTER_BANK_NAME,DISCOUNTER_BANK,BEENSURER_NAME,NEW_DATE,END_DATE,ORDER_ID) values" +
				"('二月托管','2','商业承兑汇票','否','6222001','S0001',500,'丁公司','戊公司','丁公司','955001','建设银行','105100000001','己公司','955002','农业银行','103100000001'," +
				"'兴业银行','309100000001','丁公司','2026-02-01','2026-08-01',1)");
		}

		/// <summary>
		/// Dates are cut to their first ten characters so a stored time part does not matter, and
		/// ifnull turns the commercial file's null bank name into an empty field, since in SQLite a
		/// null anywhere makes the whole concatenation null. {0} takes the file title through
		/// string.Format.
		/// </summary>
		private const string Bills = "select BILL_ID||'|'||BILL_AMOUNT||'|'||NEW_NAME||'|'||TO_ACCT_NAME||'|'||ifnull(TRUST_BANK_NAME,'')||'|'||substr(NEW_DATE,1,10)||'|'||substr(END_DATE,1,10)||'|'||ORDER_ID from EBillInfo where FILE_NAME='{0}' order by ORDER_ID";

		/// <summary>
		/// The editor stays open after btOk, so several calls enter bills in a row; a refused bill
		/// raises a message box that the timer closes with OK unless an answer is queued.
		/// </summary>
		private static void Bill(Form f, string ph, string je, string cpr, string dqr)
		{
			Type(f, "txtPh", ph);
			Type(f, "txtJe", je);
			Type(f, "txtCprqc", "甲公司");
			Type(f, "txtSkrqc", "乙公司");
			Type(f, "txtCdhqc", "工商银行");
			Type(f, "txtCdhhh", "102100000001");
			Type(f, "txtCpr", cpr);
			Type(f, "txtDqr", dqr);
			Click(f, "btOk");
		}

		[Fact]
		public void Scpjwj_generates_a_file_and_Lrpjwjxx_enters_two_bills()
		{
			Exec("insert into Drawee(付款账号) values('6222001')");
			Form list = Open(new Bjpjwj());
			Then(f =>
			{
				Type(f, "wjbt", "三月托管");
				Type(f, "tgmd", "1");
				Type(f, "jszh", "6222001");
				Click(f, "ok");
			});
			Then(f =>
			{
				Bill(f, "P0101", "1234.5", "2026-03-01", "2026-09-01");
				Bill(f, "P0102", "20", "2026-03-02", "2026-09-02");
				f.Close();
			});
			// Both answers were queued before this click: the header dialog takes the first and
			// the bill editor opened after it takes the second, all inside this call.
			Click(list, "make");
			Assert.Equal(new[] { "P0101|1234.5|甲公司|乙公司|工商银行|2026-03-01|2026-09-01|1", "P0102|20|甲公司|乙公司|工商银行|2026-03-02|2026-09-02|2" }, Column(string.Format(Bills, "三月托管")));
			// Kind and reply flag were never typed, so this row shows what the header dialog keeps
			// when they are left alone; distinct proves both bills share it.
			Assert.Equal(new[] { "1|银行承兑汇票|否|6222001" }, Column("select distinct TRUST_MODE||'|'||BILL_KIND||'|'||IF_REPLY||'|'||ACCT_ID from EBillInfo"));
			Assert.Equal("三月托管", Find<DataGrid>(list, "dataGrid1")[0, 1].ToString());

			// The generated file's title is taken: an import under it is refused.
			string file = Path.Combine(Dir, "三月导入.txt");
			File.WriteAllLines(file, new[] { "P0201|0|2026-03-03|2026-09-03|10|甲公司|乙公司|工商银行|102100000001" }, Encoding.Default);
			Then(f =>
			{
				Type(f, "drwj", file);
				Type(f, "jszh", "6222001");
				Click(f, "ok");
			});
			Then(f =>
			{
				Type(f, "wjbt", "三月托管");
				Click(f, "save");
				f.Close();
			});
			Click(list, "import");
			Assert.Equal(new[] { "该标题已经存在，请重新输入！" }, Messages.ToArray());
			Assert.Equal(2, Column("select ID from EBillInfo").Count);
		}

		[Fact]
		public void Lrpjwjxx_edits_and_deletes_a_bill()
		{
			SeedFiles();
			Form list = Open(new Bjpjwj());
			Then(f =>
			{
				Assert.False(Find<TextBox>(f, "txtCdrqc").Visible);
				// The second bill's amount goes to 2100, then the first bill is deleted; the
				// delete confirmation takes the Yes queued after this answer.
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 1;
				Click(f, "btUpdate");
				Type(f, "txtJe", "2100");
				Click(f, "btOk");
				Find<DataGrid>(f, "dataGrid1").CurrentRowIndex = 0;
				Click(f, "btDel");
				f.Close();
			});
			Then(DialogResult.Yes);
			Click(list, "edit");
			// P0002 keeps ORDER_ID 2: deleting the bill before it does not renumber.
			Assert.Equal(new[] { "P0002|2100|甲公司|丙公司|工商银行|2026-01-06|2026-07-06|2" }, Column(string.Format(Bills, "一月托管")));
		}

		[Fact]
		public void Xgtwj_changes_the_header_of_a_file()
		{
			SeedFiles();
			Exec("insert into Drawee(付款账号) values('6222002')");
			Form list = Open(new Bjpjwj());
			Then(f =>
			{
				Assert.Equal(Yh, Find<ComboBox>(f, "pjzl").Text);
				// Renaming to the other file's title is refused with a message the timer closes;
				// the dialog stays open for the accepted change that follows.
				Type(f, "wjbt", "二月托管");
				Click(f, "ok");
				Type(f, "wjbt", "一月托管新");
				Type(f, "tgmd", "3");
				Type(f, "jszh", "6222002");
				Click(f, "ok");
			});
			Click(list, "editFile");
			Assert.Equal(new[] { "该标题已经存在，请重新输入！" }, Messages.ToArray());
			Assert.Equal(new[] { "一月托管新|3|银行承兑汇票|6222002", "二月托管|2|商业承兑汇票|6222001" },
				Column("select distinct FILE_NAME||'|'||TRUST_MODE||'|'||BILL_KIND||'|'||ACCT_ID from EBillInfo order by ID"));
			Assert.Equal("一月托管新", Find<DataGrid>(list, "dataGrid1")[0, 1].ToString());
		}

		[Fact]
		public void Bjpjwj_views_the_bills_of_a_file_of_each_kind()
		{
			SeedFiles();
			Form list = Open(new Bjpjwj());
			Find<DataGrid>(list, "dataGrid1").CurrentRowIndex = 1;
			string outside = "";
			Then(f =>
			{
				Assert.Equal("二月托管", f.Text);
				Assert.Equal(1, Grid(f).Rows.Count);
				Assert.Equal("S0001", Find<TextBox>(f, "txtPh").Text);
				Assert.Equal("丁公司", Find<TextBox>(f, "txtCdrqc").Text);
				Assert.Equal("2026-08-01", Find<TextBox>(f, "txtDqr").Text);
				Assert.False(Find<TextBox>(f, "txtCdhqc").Visible);
				GroupBox box = Find<GroupBox>(f, "groupBox1");
				// Layout problems are only recorded inside the dialog and asserted after the
				// click, so one run reports every field outside its box.
				foreach (string name in new[] { "txtBthhm", "txtBthhh", "txtBbzrqc" })
					if (!box.ClientRectangle.Contains(Find<TextBox>(f, name).Bounds)) outside += name + " ";
				if (!f.ClientRectangle.Contains(box.Bounds)) outside += "groupBox1";
				Assert.False(Find<Button>(f, "btOk").Enabled);
				f.Close();
			});
			Click(list, "view");
			Assert.Equal("", outside);
			Assert.Equal(2, Grid(list).Rows.Count);
		}

		[Fact]
		public void Bjpjwj_exports_a_file_and_deletes_a_file()
		{
			SeedFiles();
			Form list = Open(new Bjpjwj());
			string file = Path.Combine(Dir, "一月托管.txt");
			Then(FileDialog(file));
			Click(list, "export");
			// Each line holds bill number, 0, NEW_DATE, END_DATE, amount, both names, bank name
			// and bank code, one per bill in ORDER_ID order; 2000.5 is written as stored.
			Assert.Equal(new[] { "P0001|0|2026-01-05|2026-07-05|1000|甲公司|乙公司|工商银行|102100000001", "P0002|0|2026-01-06|2026-07-06|2000.5|甲公司|丙公司|工商银行|102100000001" },
				File.ReadAllLines(file, Encoding.Default));
			Then(DialogResult.Yes);
			Click(list, "delete");
			Assert.Equal(new[] { "二月托管" }, Column("select distinct FILE_NAME from EBillInfo"));
			Assert.Equal(1, Grid(list).Rows.Count);
		}

		[Fact]
		public void Drpjwj_imports_an_exported_file_of_each_kind_as_a_new_file()
		{
			SeedFiles();
			Form list = Open(new Bjpjwj());
			string outside = "";
			foreach (int row in new[] { 0, 1 })
			{
				string kind = row == 0 ? Yh : Sh, title = row == 0 ? "一月再导入" : "二月再导入";
				string file = Path.Combine(Dir, "导出" + row + ".txt");
				File.Delete(file);
				Find<DataGrid>(list, "dataGrid1").CurrentRowIndex = row;
				Then(FileDialog(file));
				Then(DialogResult.OK);
				Click(list, "export");
				// The originals get an x on their bill numbers, so the import is not refused as a
				// repeated bill number; the comparison below strips it again.
				Exec("update EBillInfo set BILL_ID=BILL_ID||'x' where BILL_KIND='" + kind + "'");
				Then(f =>
				{
					Type(f, "drwj", file);
					Type(f, "tgmd", "5");
					Type(f, "pjzl", kind);
					Type(f, "jszh", "6222001");
					Click(f, "ok");
				});
				Then(f =>
				{
					if (!Find<GroupBox>(f, "groupBox2").ClientRectangle.Contains(Find<CheckBox>(f, "hf").Bounds)) outside = "hf";
					Type(f, "wjbt", title);
					Click(f, "save");
				});
				Then(DialogResult.OK);
				Click(list, "import");
				// Both kinds' columns are joined with ifnull, so the bank fields of a bank bill
				// and the truster and ensurer fields of a commercial one are compared by the same
				// query.
				string fields = "select replace(BILL_ID,'x','')||BILL_AMOUNT||NEW_NAME||TO_ACCT_NAME||ifnull(TRUST_BANK_NAME,'')||ifnull(TRUST_BANK,'')||ifnull(TRUSTER_ACCT_NAME,'')||" +
					"ifnull(TRUSTER_ACCT_ID,'')||ifnull(ENSURER_OPEN_BANK,'')||ifnull(BEENSURER_NAME,'')||substr(NEW_DATE,1,10)||substr(END_DATE,1,10)||ORDER_ID||ACCT_ID from EBillInfo where BILL_KIND='" + kind + "' and FILE_NAME='{0}' order by ORDER_ID";
				Assert.Equal(Column(string.Format(fields, row == 0 ? "一月托管" : "二月托管")), Column(string.Format(fields, title)));
				// The mode typed in the import dialog, not the exported one, is what the new file
				// stores.
				Assert.Equal(new[] { "5" }, Column("select distinct TRUST_MODE from EBillInfo where FILE_NAME='" + title + "'"));
			}
			Assert.Equal(new[] { "一月再导入", "二月再导入" }, Column("select FILE_NAME from EBillImport order by INDEX_NUM"));
			Assert.Equal("", outside);
		}

		[Fact]
		public void EBill_forms_refuse_a_used_title_a_repeated_bill_number_and_an_empty_date()
		{
			SeedFiles();
			Form list = Open(new Bjpjwj());
			Then(f =>
			{
				Type(f, "wjbt", "一月托管");
				Type(f, "jszh", "6222001");
				Click(f, "ok");
				f.Close();
			});
			Click(list, "make");
			Then(f =>
			{
				Click(f, "btAdd");
				// P0002 already exists in this file, an empty due date is refused and an amount
				// with three decimals is refused; each gives one message, in the order asserted.
				Bill(f, "P0002", "10", "2026-01-07", "2026-07-07");
				Bill(f, "P0003", "10", "2026-01-07", "");
				Bill(f, "P0003", "10.123", "2026-01-07", "2026-07-07");
				f.Close();
			});
			Click(list, "edit");
			Assert.Equal(new[] { "该标题已经存在，请重新输入！", " 票据号码:P0002已经存在！\t", "到期日不能为空", " 金额格式有误！\t" }, Messages.ToArray());
			Assert.Equal(3, Column("select ID from EBillInfo").Count);
		}
	}
}
