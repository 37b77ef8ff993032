/*
 * Starts the Windows Forms message loop with MainForm, and the loop ends when that form closes.
 */
using System;
using System.Windows.Forms;

namespace netbank
{
	/// <summary>
	/// 程序入口：打开主窗体。
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
