/*
 * Static helpers shared by the forms: a digit-string check, arithmetic on digit strings that keeps
 * zero-padded widths, and committing a DataGrid's in-progress cell edit.
 */
using System;
using System.Windows.Forms;

namespace netbank
{
	/// <summary>
	/// Common 的摘要说明。
	/// </summary>
	public class Common
	{
        public Common()
        {
        }

        //判断是否为数字
        public static bool Is_Number(string s)
        {
            // An empty string is not a number; otherwise every character must be a decimal digit,
            // so signs, spaces and decimal points all give false.
            if (s ==string.Empty) 
            {
                return false;
            }
            bool b = true;
            foreach(char c in s.ToCharArray() )
            {
                if(!char.IsDigit(c))
                {
                    b = false;
                    break;
                }
            }
            return b;
        }
        //提取字符串首部的0
        private static string GetZeroChar(string s)
        {
            if(s ==string.Empty) 
                return string.Empty;
            for (int i = 0;i < s.ToCharArray().Length ;i++) 
            {
                // Returns the run of leading zeros, for example "007" gives "00"; a string made
                // only of zeros never reaches a non-zero character and yields an empty string.
                if(s[i]!='0') 
                    return s.Substring(0,i);
            }
            return string.Empty;
        }
        //数字字符串与数字的加减运算
        // s为需进行加减的数字字符串，num为数字，Operation为操作符（0-加，1- 减）；首部有0的字符串结果保持原长度
        public static string Number_Char_Operation(string s,int num,int Operation)
        {
            if(s != string.Empty) 
            {
                if(!Is_Number(s))
                {
                    return string.Empty;
                }
                string str = string.Empty;
                switch (Operation) 
                {
                        //使用加
                    case 0:
                        // Padding applies only when s starts with zero: "007" plus 5 gives 12,
                        // padded to "012", while "123" plus 5 stays "128"; int.Parse limits s to
                        // the int range.
                        str = Convert.ToString(int.Parse(s) + num).PadLeft(GetZeroChar(s) == string.Empty ? 0 : s.Length, '0');
                        break;
                        //使用减
                    case 1:
                        str = Convert.ToString(int.Parse(s) - num).PadLeft(GetZeroChar(s) == string.Empty ? 0 : s.Length, '0');
                        break;
                    // Any operator other than 0 or 1 leaves str empty.
                    default:
                        break;
                }
    
                return str;
            }
            return string.Empty;
        }

        //提交表格当前正在编辑的单元格；未输入内容的新行（Mono 的表格一进入追加行即新建）不提交
        public static void EndCellEdit(DataGrid grid)
        {
            // Commits the text box editor of the current column, which requires the grid to have a
            // table style at index 0.
            grid.EndEdit(grid.TableStyles[0].GridColumnStyles[grid.CurrentCell.ColumnNumber], grid.CurrentRowIndex, false);
            if (grid[grid.CurrentRowIndex, 1].ToString().Length > 0) grid.BindingContext[grid.DataSource, grid.DataMember].EndCurrentEdit();
        }

	}
}
