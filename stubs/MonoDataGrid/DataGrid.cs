// Stand-in for a fault of Mono's System.Windows.Forms.DataGrid: when a read-only grid whose table is
// empty gets the focus, Mono starts editing a cell of a row it has not laid out and throws
// IndexOutOfRangeException; Windows does nothing then. Every list form of netbank has such a grid,
// first in its tab order, so it would fail to open on an empty database. This type, compiled into
// netbank, takes the place of System.Windows.Forms.DataGrid there and skips that edit (no form of
// netbank handles a grid's Enter event).
extern alias swf;

namespace System.Windows.Forms
{
	public class DataGrid : swf::System.Windows.Forms.DataGrid
	{
		protected override void OnEnter(EventArgs e)
		{
			if (ReadOnly && DataSource != null && BindingContext[DataSource, DataMember].Count == 0)
				return;
			base.OnEnter(e);
		}
	}
}
