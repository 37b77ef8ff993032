// Stand-in for a fault of Mono's System.Windows.Forms.DataGrid: a read-only grid lays out no row for
// new entries, yet Mono still starts editing the current cell of an empty list when the grid gets the
// focus, and scrolls to a row that is not there when its current row is set while it has none; it
// throws IndexOutOfRangeException where Windows does nothing. Every list form of netbank has such a
// grid, so it would fail on an empty database. This type, compiled into netbank, takes the place of
// System.Windows.Forms.DataGrid there: the bound view offers new rows only while the grid is
// editable, as the grid itself shows them, and the current row is left alone when the grid has no
// rows or already stands on it.
extern alias swf;
using System.Data;

namespace System.Windows.Forms
{
	public class DataGrid : swf::System.Windows.Forms.DataGrid
	{
		public new int CurrentRowIndex
		{
			get { return base.CurrentRowIndex; }
			set
			{
				if (value != base.CurrentRowIndex && DataSource != null && BindingContext != null && BindingContext[DataSource, DataMember].Count > 0)
					base.CurrentRowIndex = value;
			}
		}

		private void AllowNewOnlyWhenEditable()
		{
			if (DataSource == null || BindingContext == null) return;
			DataView view = ((CurrencyManager)BindingContext[DataSource, DataMember]).List as DataView;
			if (view != null) view.AllowNew = !ReadOnly;
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			AllowNewOnlyWhenEditable();
			base.OnDataSourceChanged(e);
		}

		protected override void OnReadOnlyChanged(EventArgs e)
		{
			AllowNewOnlyWhenEditable();
			base.OnReadOnlyChanged(e);
		}

		protected override void OnBindingContextChanged(EventArgs e)
		{
			AllowNewOnlyWhenEditable();
			base.OnBindingContextChanged(e);
		}
	}
}
