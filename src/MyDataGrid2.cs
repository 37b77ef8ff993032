/*
 * Asks for confirmation before a Delete keystroke reaches the grid, and drops the key if the user
 * answers No.
 */
using System.Windows.Forms;

namespace netbank
{
	public class MyDataGrid2 : DataGrid
	{
		public override bool PreProcessMessage (ref Message msg)
		{
			Keys ks;
			ks = (Keys)msg.WParam.ToInt32 () & Keys.KeyCode;
			if (msg.Msg == 256 && ks == Keys.Delete) {
				// Returning true swallows the key, so the row stays.
				if (MessageBox.Show ("Delete this row?","",MessageBoxButtons.YesNo)==DialogResult.No)
					return true;
			}
			return base.PreProcessMessage (ref msg);
		}
	}
}
