using System;
using System.Drawing;
using System.Windows.Forms;

namespace netbank
{
	/// <summary>
	/// MyDataGrid.
	/// </summary>
  public class MyDataGrid : DataGrid 
  {
   
     private int BORDERWIDTH = 2;

	   public MyDataGrid()
	  {
		// Setting it visible first gives the grid something to hide, so the handler below runs
		// whenever the grid hides the bar.
		this.VertScrollBar.Visible = true; //so that VisibleChanged event is triggered 
		this.VertScrollBar.VisibleChanged += new EventHandler( ShowScrollBars ); //display always vertical scrollbbar, not only when row scrolling keyboard mode
	  } 


	private void ShowScrollBars(object sender, EventArgs e)
	{
	  if (!this.VertScrollBar.Visible)
		  {
			int scrollWidth = this.VertScrollBar.Width;
			// Pins the bar to the right edge inside the border; a 300-wide client area with a
			// 17-wide bar puts it at x 281.
			this.VertScrollBar.Location = new System.Drawing.Point(this.ClientRectangle.Width - scrollWidth - BORDERWIDTH, 0 );
			this.VertScrollBar.Size = new System.Drawing.Size(scrollWidth, this.ClientRectangle.Height - BORDERWIDTH );
			this.VertScrollBar.Show();
		  }
	 }

   }
}
