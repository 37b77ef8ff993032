// Stand-in for the Jet OLE DB provider (System.Data.OleDb). Jet exists only on Windows and Mono's
// System.Data.OleDb throws NotImplementedException, so these types, compiled into netbank, take the
// place of System.Data's and hand the work on to Mono.Data.Sqlite: the .mdb file is an SQLite file.
// Only the members that netbank calls are here; JetSql.cs turns Jet's SQL and values into SQLite's.
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : DbConnection
	{
		private string connectionString = "";
		internal SqliteConnection Inner;
		internal string FilePath;

		public OleDbConnection() { }
		public OleDbConnection(string connectionString) { this.connectionString = connectionString; }

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}
		public override string Database { get { return ""; } }
		public override string DataSource { get { return ReadDataSource(connectionString); } }
		/// <summary>
		/// Returns a fixed version string even while the connection is closed, whereas
		/// System.Data's OleDbConnection throws InvalidOperationException for a closed connection.
		/// </summary>
		public override string ServerVersion { get { return "04.00.0000"; } }
		public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }
		public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

		private static string ReadDataSource(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			object value;
			return builder.TryGetValue("Data Source", out value) ? value.ToString() : "";
		}

		// Jet refuses a missing file or one that is no database; the password is not checked,
		// an SQLite file carries none.
		public override void Open()
		{
			if (Inner != null) throw new InvalidOperationException("连接已经打开。");
			string path = DataSource.Replace('\\', '/');
			if (path == "" || !File.Exists(path))
				throw new OleDbException("找不到文件“" + DataSource + "”。", null);
			SqliteConnection conn = new SqliteConnection("Data Source=" + path);
			try
			{
				conn.Open();
				using (SqliteCommand probe = new SqliteCommand("select count(*) from sqlite_master", conn))
					probe.ExecuteScalar();
			}
			catch (SqliteException ex)
			{
				conn.Dispose();
				throw new OleDbException("无法识别的数据库格式“" + DataSource + "”。", ex);
			}
			Inner = conn;
			FilePath = Path.GetFullPath(path);
		}

		public override void Close()
		{
			if (Inner == null) return;
			Inner.Dispose();
			Inner = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Close();
			base.Dispose(disposing);
		}

		public new OleDbCommand CreateCommand() { return new OleDbCommand("", this); }
		protected override DbCommand CreateDbCommand() { return CreateCommand(); }
		/// <summary>
		/// Hands back the SQLite transaction itself rather than an OleDbTransaction. On a closed
		/// connection Inner is null, so this fails with NullReferenceException, where System.Data
		/// throws InvalidOperationException.
		/// </summary>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return Inner.BeginTransaction(isolationLevel); }

		// Only OleDbSchemaGuid.Tables is asked for: user tables (TABLE) and saved queries (VIEW),
		// restricted by {catalog, schema, name, type}; the name is column 2.
		public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
		{
			// Other schemas throw here, and each row has only these four columns. System.Data's
			// provider answers many schemas, and the OLE DB tables rowset also has columns such as
			// DESCRIPTION and DATE_CREATED.
			if (schema != OleDbSchemaGuid.Tables) throw new NotSupportedException();
			if (Inner == null) throw new InvalidOperationException("连接未打开。");
			DataTable table = new DataTable("Tables");
			foreach (string name in new string[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
				table.Columns.Add(name, typeof(string));
			using (SqliteCommand cmd = new SqliteCommand("select name, upper(type) from sqlite_master where type in ('table','view') and name not like 'sqlite%' order by name", Inner))
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					string name = reader.GetString(0), type = reader.GetString(1);
					if (Restricts(restrictions, 2, name) || Restricts(restrictions, 3, type)) continue;
					table.Rows.Add(null, null, name, type);
				}
			}
			return table;
		}

		private static bool Restricts(object[] restrictions, int i, string value)
		{
			return restrictions != null && restrictions.Length > i && restrictions[i] != null
				&& !string.Equals(restrictions[i].ToString(), value, StringComparison.OrdinalIgnoreCase);
		}
	}

	public sealed class OleDbSchemaGuid
	{
		public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
	}

	public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
	{
		public string Provider
		{
			get { return ContainsKey("Provider") ? this["Provider"].ToString() : ""; }
			set { this["Provider"] = value; }
		}
		public string DataSource
		{
			get { return ContainsKey("Data Source") ? this["Data Source"].ToString() : ""; }
			set { this["Data Source"] = value; }
		}
	}

	public sealed class OleDbException : DbException
	{
		/// <summary>
		/// System.Data's OleDbException has no public constructor and offers an Errors collection
		/// of provider errors; this one is built directly and carries only a message and an inner
		/// exception.
		/// </summary>
		public OleDbException(string message, Exception inner) : base(message, inner) { }
	}

	public sealed class OleDbParameter : DbParameter
	{
		private string name = "";
		private object value;
		private string sourceColumn = "";

		public OleDbParameter() { }
		public OleDbParameter(string name, object value) { this.name = name; this.value = value; }
		public OleDbParameter(string name, OleDbType dbType) { this.name = name; OleDbType = dbType; }
		public OleDbParameter(string name, OleDbType dbType, int size) : this(name, dbType) { Size = size; }

		/// <summary>
		/// Setting OleDbType here leaves DbType untouched, whereas System.Data keeps the two
		/// properties in step.
		/// </summary>
		public OleDbType OleDbType { get; set; }
		public override DbType DbType { get; set; }
		public override ParameterDirection Direction { get; set; }
		public override bool IsNullable { get; set; }
		public override string ParameterName { get { return name; } set { name = value ?? ""; } }
		public override int Size { get; set; }
		public override string SourceColumn { get { return sourceColumn; } set { sourceColumn = value ?? ""; } }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; }
		public override object Value { get { return value; } set { this.value = value; } }
		public override void ResetDbType() { DbType = DbType.String; }
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<OleDbParameter> items = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter parameter) { items.Add(parameter); return parameter; }
		public OleDbParameter Add(string name, OleDbType dbType) { return Add(new OleDbParameter(name, dbType)); }
		public OleDbParameter Add(string name, OleDbType dbType, int size) { return Add(new OleDbParameter(name, dbType, size)); }
		public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
		public new OleDbParameter this[int index] { get { return items[index]; } set { items[index] = value; } }
		/// <summary>
		/// For an unknown name IndexOf gives -1, so the list throws ArgumentOutOfRangeException,
		/// where System.Data throws IndexOutOfRangeException.
		/// </summary>
		public new OleDbParameter this[string name] { get { return items[IndexOf(name)]; } set { items[IndexOf(name)] = value; } }

		public override int Add(object value) { items.Add((OleDbParameter)value); return items.Count - 1; }
		public override void AddRange(Array values) { foreach (OleDbParameter p in values) items.Add(p); }
		public override void Clear() { items.Clear(); }
		public override bool Contains(object value) { return items.Contains((OleDbParameter)value); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((Collections.ICollection)items).CopyTo(array, index); }
		public override int Count { get { return items.Count; } }
		public override Collections.IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		protected override DbParameter GetParameter(int index) { return items[index]; }
		protected override DbParameter GetParameter(string name) { return this[name]; }
		public override int IndexOf(object value) { return items.IndexOf((OleDbParameter)value); }
		public override int IndexOf(string name) { return items.FindIndex(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase)); }
		public override void Insert(int index, object value) { items.Insert(index, (OleDbParameter)value); }
		public override bool IsFixedSize { get { return false; } }
		public override bool IsReadOnly { get { return false; } }
		public override bool IsSynchronized { get { return false; } }
		public override void Remove(object value) { items.Remove((OleDbParameter)value); }
		public override void RemoveAt(int index) { items.RemoveAt(index); }
		public override void RemoveAt(string name) { items.RemoveAt(IndexOf(name)); }
		protected override void SetParameter(int index, DbParameter value) { items[index] = (OleDbParameter)value; }
		protected override void SetParameter(string name, DbParameter value) { items[IndexOf(name)] = (OleDbParameter)value; }
		public override object SyncRoot { get { return items; } }
	}

	public sealed class OleDbCommandBuilder : Component
	{
		/// <summary>
		/// Builds no insert, update or delete commands, unlike System.Data's builder; it only
		/// registers itself on the adapter.
		/// </summary>
		public OleDbCommandBuilder(OleDbDataAdapter adapter) { DataAdapter = adapter; adapter.Builder = this; }
		public OleDbDataAdapter DataAdapter { get; private set; }
	}

	public sealed class OleDbDataAdapter : DbDataAdapter
	{
		internal OleDbCommandBuilder Builder;

		public OleDbDataAdapter() { }
		public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
		public OleDbDataAdapter(string selectCommandText, OleDbConnection connection) : this(new OleDbCommand(selectCommandText, connection)) { }
		public OleDbDataAdapter(string selectCommandText, string connectionString) : this(selectCommandText, new OleDbConnection(connectionString)) { }

		public new OleDbCommand SelectCommand { get { return (OleDbCommand)base.SelectCommand; } set { base.SelectCommand = value; } }

		// With a command builder the changes are written by Mono.Data.Sqlite's own builder, which
		// finds the key and the base columns (also of aliased columns) of the select.
		public override int Update(DataSet dataSet)
		{
			if (Builder == null) return base.Update(dataSet);
			OleDbConnection conn = SelectCommand.Connection;
			bool opened = conn.State != ConnectionState.Open;
			if (opened) conn.Open();
			try
			{
				using (SqliteDataAdapter adapter = new SqliteDataAdapter(JetSql.Translate(SelectCommand.CommandText).Text, conn.Inner))
				using (SqliteCommandBuilder builder = new SqliteCommandBuilder(adapter))
					return adapter.Update(dataSet);
			}
			catch (SqliteException ex) { throw new OleDbException(ex.Message, ex); }
			finally { if (opened) conn.Close(); }
		}
	}
}
