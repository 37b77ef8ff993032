/*
 * Drives each of three category forms through one shared script, each against its own table. Two
 * names are added and saved one at a time, and a third is saved while its cell is still being
 * edited. A repeated name and an over-long name are then refused with their messages. Finally the
 * row at index 1 is deleted, with Yes given as the answer to the confirmation dialog.
 */
extern alias nb;
using System.Windows.Forms;
using Xunit;
using nb::netbank;

namespace netbank.Tests
{
	/// <summary>支付账号分类, 费用账号分类 and 往来账户分类: add and save, refuse, delete.</summary>
	public class CategoryTests : FormTest
	{
		private void Maintain(Form form, string table)
		{
			Open(form);
			foreach (string name in new[] { "水电费", "办公费" })
			{
				Click(form, "btAdd");
				TypeCell(form, "dataGrid1", Grid(form).Rows.Count, 1, name);
				Click(form, "btSave");
			}
			Assert.Equal(new[] { "水电费", "办公费" }, Column("select type from " + table + " order by type_id"));
			// Saved while the new cell is still being edited.
			Click(form, "btAdd");
			((DataGridTextBoxColumn)Find<DataGrid>(form, "dataGrid1").TableStyles[0].GridColumnStyles[1]).TextBox.Text = "差旅费";
			Click(form, "btSave");
			Assert.Equal(new[] { "水电费", "办公费", "差旅费" }, Column("select type from " + table + " order by type_id"));

			Click(form, "btAdd");
			TypeCell(form, "dataGrid1", Grid(form).Rows.Count, 1, "水电费");
			Click(form, "btSave");
			Click(form, "btFq");
			Click(form, "btAdd");
			// Eleven characters, one over the limit of 10 that the expected message names.
			TypeCell(form, "dataGrid1", Grid(form).Rows.Count, 1, "一二三四五六七八九十一");
			Click(form, "btSave");
			Click(form, "btFq");
			Assert.Equal(new[] { "账号分类='水电费'已经存在！", "账号分类应不超过10个字符" }, Messages.ToArray());
			// Neither refused name reached the table; it still holds the three names saved
			// earlier.
			Assert.Equal(3, Column("select type from " + table).Count);

			// In type_id order, index 1 is 办公费, so after the delete only 水电费 and 差旅费 remain.
			Find<DataGrid>(form, "dataGrid1").CurrentRowIndex = 1;
			Then(DialogResult.Yes);
			Click(form, "btDel");
			Assert.Equal(new[] { "水电费", "差旅费" }, Column("select type from " + table + " order by type_id"));
		}

		[Fact]
		public void Zfzhfl_maintains_payment_categories() { Maintain(new Zfzhfl(), "CompanyType"); }

		[Fact]
		public void Fyzhfl_maintains_fee_categories() { Maintain(new Fyzhfl(), "CompanyType2"); }

		[Fact]
		public void Skzhfl_maintains_collection_categories() { Maintain(new nb::netbank.Plskgl.Skzhfl(), "CompanyType3"); }
	}
}
