// Stand-in for the Jet OLE DB provider: commands and readers (see OleDbConnection.cs).
// A reader reads its whole result when the command runs and frees the SQLite statement, so a
// reader that is never closed holds no lock on the file, as with Jet.
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbCommand : DbCommand
	{
		private string commandText = "";
		private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand() { }
		public OleDbCommand(string commandText) { CommandText = commandText; }
		public OleDbCommand(string commandText, OleDbConnection connection) { CommandText = commandText; Connection = connection; }

		public override string CommandText { get { return commandText; } set { commandText = value ?? ""; } }
		/// <summary>
		/// Stored but never used, and 0 by default, where OleDbCommand defaults to 30 seconds.
		/// CommandType likewise starts at 0 instead of Text and is ignored.
		/// </summary>
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		public new OleDbConnection Connection { get; set; }
		public new OleDbParameterCollection Parameters { get { return parameters; } }
		protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OleDbConnection)value; } }
		protected override DbParameterCollection DbParameterCollection { get { return parameters; } }
		protected override DbTransaction DbTransaction { get; set; }
		/// <summary>
		/// Both do nothing here, where OleDbCommand's Cancel tries to stop a running command and
		/// its Prepare prepares the statement on the provider.
		/// </summary>
		public override void Cancel() { }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

		// The statement in SQLite's words, its markers bound by position to the parameters in the
		// order they were added, each string value turned into its target column's type.
		private SqliteCommand Build()
		{
			if (Connection == null || Connection.State != ConnectionState.Open)
				throw new InvalidOperationException("命令需要一个打开的连接。");
			JetSql sql = JetSql.Translate(commandText);
			SqliteCommand cmd = new SqliteCommand(sql.Text, Connection.Inner);
			for (int i = 0; i < sql.Slots; i++)
			{
				if (i >= parameters.Count)
					throw new OleDbException("至少一个参数没有被指定值。", null);
				object value = sql.Convert(parameters[i].Value, i, Connection);
				cmd.Parameters.Add(new SqliteParameter("@p" + (i + 1), value));
			}
			return cmd;
		}

		public override int ExecuteNonQuery()
		{
			try { using (SqliteCommand cmd = Build()) return cmd.ExecuteNonQuery(); }
			catch (SqliteException ex) { throw new OleDbException(ex.Message, ex); }
		}

		public override object ExecuteScalar()
		{
			OleDbDataReader reader = ExecuteReader();
			return reader.Read() ? reader.GetValue(0) : null;
		}

		public new OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }

		public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			try
			{
				using (SqliteCommand cmd = Build())
				using (SqliteDataReader reader = cmd.ExecuteReader(behavior & CommandBehavior.SchemaOnly))
				{
					OleDbDataReader result = new OleDbDataReader(reader, reader.GetSchemaTable());
					// The connection closes as soon as the reader is built, not when the reader is
					// closed as with OleDbCommand.
					if ((behavior & CommandBehavior.CloseConnection) != 0) Connection.Close();
					return result;
				}
			}
			catch (SqliteException ex) { throw new OleDbException(ex.Message, ex); }
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }
	}

	public sealed class OleDbDataReader : DbDataReader
	{
		private readonly string[] names;
		private readonly Type[] types;
		private readonly string[] typeNames;
		private readonly List<object[]> rows = new List<object[]>();
		private readonly DataTable schema;
		private readonly int recordsAffected;
		private int current = -1;
		private bool closed;

		internal OleDbDataReader(SqliteDataReader reader, DataTable schema)
		{
			this.schema = schema;
			int n = reader.FieldCount;
			names = new string[n]; types = new Type[n]; typeNames = new string[n];
			for (int i = 0; i < n; i++)
			{
				names[i] = reader.GetName(i);
				types[i] = reader.GetFieldType(i);
				typeNames[i] = reader.GetDataTypeName(i);
			}
			while (reader.Read())
			{
				object[] row = new object[n];
				reader.GetValues(row);
				rows.Add(row);
			}
			// A column with no declared type (a view's sum, say) was typed by its first row alone:
			// a number column that holds a non-whole value in any row is not an integer column.
			for (int i = 0; i < n; i++)
				if (string.IsNullOrEmpty(typeNames[i]) && rows.Exists(r => r[i] is double)) types[i] = typeof(double);
			recordsAffected = reader.RecordsAffected;
		}

		private object[] Row
		{
			get
			{
				if (closed || current < 0 || current >= rows.Count) throw new InvalidOperationException("没有当前记录。");
				return rows[current];
			}
		}

		public override bool Read() { if (closed) return false; current++; return current < rows.Count; }
		public override bool NextResult() { current = rows.Count; return false; }
		public override void Close() { closed = true; }
		public override int Depth { get { return 0; } }
		public override int FieldCount { get { return names.Length; } }
		public override bool HasRows { get { return rows.Count > 0; } }
		public override bool IsClosed { get { return closed; } }
		public override int RecordsAffected { get { return recordsAffected; } }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
		public override string GetName(int ordinal) { return names[ordinal]; }
		public override int GetOrdinal(string name)
		{
			int i = Array.FindIndex(names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
			if (i < 0) throw new IndexOutOfRangeException(name);
			return i;
		}
		public override Type GetFieldType(int ordinal) { return types[ordinal]; }
		public override string GetDataTypeName(int ordinal) { return typeNames[ordinal]; }
		public override DataTable GetSchemaTable() { return schema; }
		public override object GetValue(int ordinal) { return Row[ordinal]; }
		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, names.Length);
			Array.Copy(Row, values, n);
			return n;
		}
		public override bool IsDBNull(int ordinal) { return Row[ordinal] == DBNull.Value; }
		/// <summary>
		/// These getters convert with Convert, where OleDbDataReader throws InvalidCastException
		/// unless the column already holds that type.
		/// </summary>
		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(Row[ordinal]); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(Row[ordinal]); }
		public override char GetChar(int ordinal) { return Convert.ToChar(Row[ordinal]); }
		public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(Row[ordinal]); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(Row[ordinal]); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(Row[ordinal]); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(Row[ordinal]); }
		public override Guid GetGuid(int ordinal) { return (Guid)Row[ordinal]; }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(Row[ordinal]); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(Row[ordinal]); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(Row[ordinal]); }
		public override string GetString(int ordinal)
		{
			object value = Row[ordinal];
			if (value == DBNull.Value) throw new InvalidCastException("字段的值为 DBNull。");
			return Convert.ToString(value);
		}
		/// <summary>
		/// Both throw here, while OleDbDataReader reads byte and character ranges.
		/// </summary>
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { throw new NotSupportedException(); }
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { throw new NotSupportedException(); }
		public override Collections.IEnumerator GetEnumerator() { return new DbEnumerator(this); }
	}
}
