// Stand-in for the Jet OLE DB provider: Jet's SQL in SQLite's words (see OleDbConnection.cs).
// "select top n" (also in a bracketed sub-query) becomes "limit n" at the end of that query;
// '?' and '@name' markers become @p1..@pn by position, a name written twice being one parameter;
// and a string value is turned into the type of the column it is written to or compared with,
// as Jet converts it in the current culture ("￥1,234.50" into a currency column).
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal sealed class JetSql
	{
		public string Text;
		public int Slots;
		private readonly List<string> slotColumns = new List<string>();
		private readonly List<string> tables = new List<string>();

		private sealed class Token
		{
			public string Text;
			public char Kind; // i identifier, m marker, o operator, l literal
			public int Slot;
		}

		public static JetSql Translate(string sql)
		{
			JetSql result = new JetSql();
			StringBuilder text = new StringBuilder();
			List<Token> tokens = new List<Token>();
			Dictionary<string, int> named = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			List<int[]> limits = new List<int[]>(); // {depth, n}
			int depth = 0, i = 0;
			while (i < sql.Length)
			{
				char c = sql[i];
				int start = i;
				// A double-quoted string is copied as written; Jet reads it as a string literal,
				// but SQLite first tries it as a column name.
				if (c == '\'' || c == '"')
				{
					i++;
					while (i < sql.Length && (sql[i] != c || (i + 1 < sql.Length && sql[i + 1] == c && ++i > 0))) i++;
					i = Math.Min(i + 1, sql.Length);
					text.Append(sql, start, i - start);
					tokens.Add(new Token { Text = sql.Substring(start, i - start), Kind = 'l' });
				}
				else if (c == '[')
				{
					int end = sql.IndexOf(']', i);
					i = end < 0 ? sql.Length : end + 1;
					text.Append(sql, start, i - start);
					tokens.Add(new Token { Text = sql.Substring(start + 1, Math.Max(0, i - start - 2)), Kind = 'i' });
				}
				else if (char.IsLetter(c) || c == '_')
				{
					while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_')) i++;
					string word = sql.Substring(start, i - start);
					text.Append(word);
					tokens.Add(new Token { Text = word, Kind = 'i' });
					int n, after;
					// Jet's TOP also returns the rows tied with the last one under the ORDER BY,
					// and it accepts TOP n PERCENT. The limit written here stops at exactly n rows
					// and leaves the word percent in the text.
					if (word.Equals("select", StringComparison.OrdinalIgnoreCase) && ReadTop(sql, i, out n, out after))
					{
						limits.Add(new int[] { depth, n });
						i = after;
					}
				}
				else if (char.IsDigit(c))
				{
					while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
					text.Append(sql, start, i - start);
					tokens.Add(new Token { Text = sql.Substring(start, i - start), Kind = 'l' });
				}
				else if (c == '?' || (c == '@' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_')))
				{
					i++;
					int slot;
					if (c == '?') slot = result.Slots++;
					else
					{
						while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_')) i++;
						string name = sql.Substring(start, i - start);
						if (!named.TryGetValue(name, out slot)) named[name] = slot = result.Slots++;
					}
					text.Append("@p").Append(slot + 1);
					tokens.Add(new Token { Text = "?", Kind = 'm', Slot = slot });
				}
				else if (c == ')')
				{
					CloseLimits(text, limits, depth);
					depth--;
					i++;
					text.Append(c);
					tokens.Add(new Token { Text = ")", Kind = 'o' });
				}
				else if (char.IsWhiteSpace(c))
				{
					i++;
					text.Append(c);
				}
				else
				{
					// Characters such as # and & are copied unchanged, so a Jet #...# date literal
					// and Jet's & string joining are not translated; in SQLite, & is a bitwise
					// AND.
					if (c == '(') depth++;
					i++;
					if (i < sql.Length && (c == '<' || c == '>') && (sql[i] == '=' || sql[i] == '>')) i++;
					text.Append(sql, start, i - start);
					tokens.Add(new Token { Text = sql.Substring(start, i - start), Kind = 'o' });
				}
			}
			for (int d = depth; d >= 0; d--) CloseLimits(text, limits, d);
			result.Text = text.ToString();
			result.MapColumns(tokens);
			return result;
		}

		// "top" and a number after a select; the number may come from a decimal ("5.0").
		private static bool ReadTop(string sql, int i, out int n, out int after)
		{
			n = 0; after = i;
			int j = i;
			while (j < sql.Length && char.IsWhiteSpace(sql[j])) j++;
			if (j == i || string.Compare(sql, j, "top", 0, 3, StringComparison.OrdinalIgnoreCase) != 0) return false;
			j += 3;
			int k = j;
			while (k < sql.Length && char.IsWhiteSpace(sql[k])) k++;
			int s = k;
			while (k < sql.Length && (char.IsDigit(sql[k]) || sql[k] == '.')) k++;
			decimal value;
			if (k == s || k == j || !decimal.TryParse(sql.Substring(s, k - s), NumberStyles.Number, CultureInfo.InvariantCulture, out value)) return false;
			n = (int)value;
			after = k;
			return true;
		}

		private static void CloseLimits(StringBuilder text, List<int[]> limits, int depth)
		{
			while (limits.Count > 0 && limits[limits.Count - 1][0] == depth)
			{
				text.Append(" limit ").Append(limits[limits.Count - 1][1]);
				limits.RemoveAt(limits.Count - 1);
			}
		}

		// Which column each marker is written to (insert's column list) or compared with (col = ?).
		private void MapColumns(List<Token> tokens)
		{
			for (int s = 0; s < Slots; s++) slotColumns.Add(null);
			for (int k = 0; k + 1 < tokens.Count; k++)
			{
				string word = tokens[k].Text.ToLowerInvariant();
				if (tokens[k].Kind == 'i' && tokens[k + 1].Kind == 'i' && (word == "from" || word == "update" || word == "into" || word == "join"))
					tables.Add(tokens[k + 1].Text);
			}
			if (tokens.Count > 3 && Is(tokens[0], "insert") && Is(tokens[1], "into") && tokens[3].Text == "(")
			{
				List<string> columns = new List<string>();
				int k = 4;
				for (; k < tokens.Count && tokens[k].Text != ")"; k++)
					if (tokens[k].Kind == 'i') columns.Add(tokens[k].Text);
				while (k < tokens.Count && tokens[k].Text != "(") k++;
				int index = 0;
				for (k++; k + 1 < tokens.Count && index < columns.Count; k++)
				{
					if (tokens[k].Kind == 'm' && (tokens[k - 1].Text == "(" || tokens[k - 1].Text == ",")
						&& (tokens[k + 1].Text == "," || tokens[k + 1].Text == ")"))
						slotColumns[tokens[k].Slot] = columns[index];
					if (tokens[k].Text == ",") index++;
				}
			}
			for (int k = 2; k < tokens.Count; k++)
			{
				string op = tokens[k - 1].Text.ToLowerInvariant();
				if (tokens[k].Kind == 'm' && tokens[k - 2].Kind == 'i' && slotColumns[tokens[k].Slot] == null
					&& (op == "=" || op == "<>" || op == "<" || op == ">" || op == "<=" || op == ">=" || op == "like"))
					slotColumns[tokens[k].Slot] = tokens[k - 2].Text;
			}
		}

		private static bool Is(Token token, string word)
		{
			return token.Kind == 'i' && token.Text.Equals(word, StringComparison.OrdinalIgnoreCase);
		}

		// The declared types of the columns of the statement's tables, read once per statement.
		private Dictionary<string, string> columnTypes;

		private string ColumnType(OleDbConnection conn, string column)
		{
			if (columnTypes == null)
			{
				columnTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				foreach (string table in tables)
				{
					using (SqliteCommand cmd = new SqliteCommand("pragma table_info(\"" + table.Replace("\"", "\"\"") + "\")", conn.Inner))
					using (SqliteDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
							if (!columnTypes.ContainsKey(reader.GetString(1)))
								columnTypes[reader.GetString(1)] = reader.GetString(2).ToLowerInvariant();
					}
				}
			}
			string type;
			return columnTypes.TryGetValue(column, out type) ? type : null;
		}

		public object Convert(object value, int slot, OleDbConnection conn)
		{
			if (value == null) return DBNull.Value;
			string s = value as string;
			string type = s == null || slotColumns[slot] == null ? null : ColumnType(conn, slotColumns[slot]);
			if (type == null || Has(type, "char", "text", "memo", "string")) return value;
			CultureInfo culture = CultureInfo.CurrentCulture;
			try
			{
				if (Has(type, "currency", "money", "decimal", "numeric")) return decimal.Parse(s, NumberStyles.Any, culture);
				if (Has(type, "double", "float", "single", "real")) return double.Parse(s, NumberStyles.Any, culture);
				if (Has(type, "int", "long", "short", "byte", "counter")) return System.Convert.ToInt64(decimal.Parse(s, NumberStyles.Any, culture));
				if (Has(type, "date", "time")) return DateTime.Parse(s, culture);
				if (Has(type, "yesno", "bit", "bool", "logical")) return ParseBool(s.Trim().ToLowerInvariant());
			}
			catch (FormatException) { throw new OleDbException("标准表达式中数据类型不匹配。", null); }
			catch (OverflowException) { throw new OleDbException("标准表达式中数据类型不匹配。", null); }
			return value;
		}

		private static bool Has(string type, params string[] parts)
		{
			foreach (string part in parts) if (type.Contains(part)) return true;
			return false;
		}

		private static bool ParseBool(string s)
		{
			if (s == "true" || s == "yes" || s == "on") return true;
			if (s == "false" || s == "no" || s == "off") return false;
			return decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture) != 0;
		}
	}
}
