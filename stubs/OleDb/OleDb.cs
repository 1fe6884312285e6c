// Stand-in for Jet/OleDb over SQLite: the System.Data.OleDb members the data classes use, handed on
// to Mono.Data.Sqlite. Parameters are positional as in OleDb: each ? takes the next one, whatever its name.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType { Date = 7 }

	public class OleDbConnection
	{
		internal SqliteConnection Inner;

		// Only Data Source counts (\ read as /, relative to the working directory); the Jet password
		// is ignored. A missing file fails, as in Jet, instead of making an empty database.
		public OleDbConnection(string connectionString)
		{
			string file = "";
			foreach (string part in connectionString.Split(';'))
			{
				string[] pair = part.Split(new char[] { '=' }, 2);
				if (pair.Length == 2 && pair[0].Trim().ToLower() == "data source")
					file = pair[1].Trim().Replace('\\', '/');
			}
			Inner = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
		}

		public void Open() { Inner.Open(); }

		public void Close() { Inner.Close(); }
	}

	public class OleDbParameter : IDataParameter
	{
		internal OleDbParameter() { }

		// SQLite takes the type from the value.
		public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; }

		public DbType DbType { get; set; }
		public ParameterDirection Direction { get; set; }
		public bool IsNullable { get { return true; } }
		public string ParameterName { get; set; }
		public string SourceColumn { get; set; }
		public DataRowVersion SourceVersion { get; set; }
		public object Value { get; set; }
	}

	public class OleDbParameterCollection : List<OleDbParameter>
	{
		public OleDbParameter AddWithValue(string name, object value)
		{
			OleDbParameter parameter = new OleDbParameter { ParameterName = name, Value = value };
			Add(parameter);
			return parameter;
		}

		public OleDbParameter Add(string name, OleDbType dataType)
		{
			OleDbParameter parameter = new OleDbParameter(name, dataType);
			Add(parameter);
			return parameter;
		}
	}

	public class OleDbCommand
	{
		public OleDbCommand() { CommandType = CommandType.Text; }

		public OleDbCommand(string commandText, OleDbConnection connection) : this()
		{
			CommandText = commandText;
			Connection = connection;
		}

		public string CommandText { get; set; }
		public OleDbConnection Connection { get; set; }
		public CommandType CommandType { get; set; }
		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		public int ExecuteNonQuery() { return ToSqlite().ExecuteNonQuery(); }

		// The SQLite command, its parameters unnamed so that SQLite binds them in order. A stored
		// procedure is the saved query of that name in MSysQueries, which Jet keeps in the .mdb.
		internal SqliteCommand ToSqlite()
		{
			SqliteCommand command = new SqliteCommand(CommandText, Connection.Inner);
			if (CommandType == CommandType.StoredProcedure)
			{
				command.CommandText = "SELECT Sql FROM MSysQueries WHERE Name = ?";
				command.Parameters.Add(new SqliteParameter { Value = CommandText });
				command = new SqliteCommand((string)command.ExecuteScalar(), Connection.Inner);
			}
			foreach (OleDbParameter parameter in Parameters)
				command.Parameters.Add(new SqliteParameter { Value = parameter.Value });
			return command;
		}
	}

	public class OleDbDataAdapter
	{
		internal SqliteDataAdapter Inner = new SqliteDataAdapter();

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
			: this(new OleDbCommand(selectCommandText, selectConnection)) { }

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			SelectCommand = selectCommand;
			Inner.SelectCommand = selectCommand.ToSqlite();
		}

		public OleDbCommand SelectCommand { get; set; }

		// Parameters may be added to SelectCommand after the adapter is made.
		public int Fill(DataSet dataSet, string srcTable)
		{
			Inner.SelectCommand = SelectCommand.ToSqlite();
			return Inner.Fill(dataSet, srcTable);
		}

		public int Update(DataSet dataSet, string srcTable) { return Inner.Update(dataSet, srcTable); }
	}

	public class OleDbCommandBuilder
	{
		SqliteCommandBuilder inner;

		public OleDbCommandBuilder(OleDbDataAdapter adapter) { inner = new SqliteCommandBuilder(adapter.Inner); }
	}
}
