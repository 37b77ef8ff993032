/*
 * Checks the three import inputs on a form, then splits each non-empty line of the text file from
 * the start line on. Any failed check shows a message, focuses the offending control where there
 * is one, and returns null. Otherwise it returns an ArrayList of string arrays, each with at least
 * the required number of fields.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace netbank
{
	/// <summary>
	/// 导入窗体共用：检查“导入文件”“字段分隔符”“起始导入行号”，读出文本文件各行的字段。
	/// 分隔符按下拉列表的序号取：0 为“|”，1 为“,”，2 为 Tab；空行跳过。
	/// </summary>
	public class TxtFile
	{
		/// <summary>
		/// fields is the minimum number of parts each line must split into. Extra parts are kept in
		/// the array.
		/// </summary>
		public static ArrayList Read(TextBox drwj, ComboBox zdfgf, TextBox qsdrhh, int fields)
		{
			string fileName = drwj.Text.Trim();
			if (fileName.Length == 0)
			{
				MessageBox.Show("请选择导入文件！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				drwj.Focus();
				return null;
			}
			if (!File.Exists(fileName))
			{
				MessageBox.Show("文件不存在！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				drwj.Focus();
				return null;
			}
			int first = 1;
			// A blank start line box leaves first at 1. Text that does not parse is rejected.
			if (qsdrhh.Text.Trim().Length > 0 && !int.TryParse(qsdrhh.Text.Trim(), out first))
			{
				MessageBox.Show("起始导入行号应为数字！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				qsdrhh.Focus();
				return null;
			}
			// Any index other than 1 or 2, including -1 when nothing is selected, gives '|'.
			char split = zdfgf.SelectedIndex == 2 ? '\t' : zdfgf.SelectedIndex == 1 ? ',' : '|';
			// Read with the system's default ANSI code page, not UTF-8.
			string[] lines = File.ReadAllLines(fileName, Encoding.Default);
			ArrayList rows = new ArrayList();
			// Example: a start line of 3 begins at lines[2]. A start line of 0 or below is treated
			// as 1.
			for (int i = Math.Max(first, 1) - 1; i < lines.Length; i++)
			{
				if (lines[i].Trim().Length == 0)
					continue;
				string[] zd = lines[i].Split(split);
				if (zd.Length < fields)
				{
					MessageBox.Show("第" + (i + 1) + "行的字段少于" + fields + "个，请检查导入文件、字段分隔符和起始导入行号！","提示",
						MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return null;
				}
				rows.Add(zd);
			}
			return rows;
		}
	}
}
