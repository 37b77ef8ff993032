extern alias nb;
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using nb::netbank;

namespace netbank.Tests
{
	/// <summary>支付指令管理: batches of payments, their lines, export and import, common accounts and purposes.</summary>
	public class PaymentTests : FormTest
	{
		/// <summary>Types one line into the line editor and confirms it; the amount box formats itself on leaving.</summary>
		private static void Line(Form f, string skzh, string skdw, string skyh, string je, string yt)
		{
			Type(f, "txtSkzh", skzh);
			Type(f, "txtSkdw", skdw);
			Type(f, "txtSkyh", skyh);
			TextBox amount = Find<TextBox>(f, "txtJe");
			amount.Focus();
			amount.Text = je;
			Find<ComboBox>(f, "comboYt").Focus();
			Application.DoEvents();
			Type(f, "comboYt", yt);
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
			Then(DialogResult.Yes);
			Then(f =>
			{
				Line(f, "955001", "甲公司", "工商银行", "1234.5", "货款");
				Line(f, "955002", "乙公司", "建设银行", "20", "货款");
				f.Close();
			});
			Then(DialogResult.No);
			Then(DialogResult.No);
			Click(list, "btSc");
			Assert.Equal(new[] { "你输入了一个新的“付款账号”，是否增加到付款账号表中？", "你输入了一个新的“往来账户”，是否增加到往来账户表中？", "你输入了一个新的“往来账户”，是否增加到往来账户表中？" }, Messages.ToArray());
			Assert.Equal(new[] { "一月货款|6222001" }, Column("select 指令标题||'|'||付款账号 from Payments"));
			Assert.Equal(new[] { "6222001" }, Column("select 付款账号 from Drawee"));
			Assert.Equal(new[] { "955001|甲公司|1234.5|1", "955002|乙公司|20|2" }, Column("select 收款账号||'|'||收款单位||'|'||金额||'|'||顺序号 from Payment where 指令标题='一月货款' order by 顺序号"));
			Assert.Equal(new[] { "货款" }, Column("select 用途 from Use"));
			Assert.Equal("2", Find<TextBox>(list, "zbstj").Text);
		}
	}
}
