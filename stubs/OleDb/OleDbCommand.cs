// Stands in for the Jet OLE DB provider's System.Data.OleDb command: it turns the Jet SQL the
// program writes into SQLite SQL, binds parameters by position as Jet does, and runs it.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbCommand : DbCommand
	{
		/// <summary>How a Date/Time value is stored, so that stored dates compare as dates.</summary>
		internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

		// SQLite takes Jet's True/False, IIf and [bracketed] names as they are; these need rewriting:
		// a string literal (with a '+' after it), a #m/d/yyyy# date, a parameter, a '+' before a
		// string literal, or Jet's "DELETE * FROM".
		private static readonly Regex Token = new Regex(@"'(?:[^']|'')*'(\s*\+)?|#(\d{1,2})/(\d{1,2})/(\d{4})#|@\w+|\+(?=\s*')|\bDELETE\s+\*\s+FROM\b", RegexOptions.IgnoreCase);
		// A column of UPDATE's SET list named with its table, which SQLite does not take.
		private static readonly Regex SetTarget = new Regex(@"(\bSET\s+|,\s*)\w+\.(?=\w+\s*=)", RegexOptions.IgnoreCase);
		private static readonly Regex SelectInto = new Regex(@"^\s*SELECT\s.*?(\s+INTO\s+(\w+))\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);

		private OleDbConnection _connection;
		private OleDbTransaction _transaction;
		private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

		public OleDbCommand(string cmdText) : this(cmdText, null) { }

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			_connection = connection;
			CommandType = CommandType.Text;
			UpdatedRowSource = UpdateRowSource.Both;
		}

		public override string CommandText { get; set; }
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }

		public new OleDbConnection Connection
		{
			get { return _connection; }
			set { _connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
			set { _connection = (OleDbConnection)value; }
		}

		public new OleDbParameterCollection Parameters { get { return _parameters; } }
		protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

		/// <summary>Kept for the caller; the command joins whatever transaction its connection has.</summary>
		public new OleDbTransaction Transaction
		{
			get { return _transaction; }
			set { _transaction = value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return _transaction; }
			set { _transaction = (OleDbTransaction)value; }
		}

		public override void Cancel() { }
		public override void Prepare() { }

		protected override DbParameter CreateDbParameter()
		{
			return new OleDbParameter();
		}

		public override int ExecuteNonQuery()
		{
			return ExecuteReader(CommandBehavior.Default).RecordsAffected;
		}

		/// <summary>The first column of the first row, or null when there is no row.</summary>
		public override object ExecuteScalar()
		{
			OleDbDataReader reader = ExecuteReader(CommandBehavior.Default);
			return reader.Read() ? reader.GetValue(0) : null;
		}

		/// <summary>
		/// Runs the command and reads all its rows at once, so no statement stays open on the
		/// database; with CloseConnection the connection is closed before the rows are read.
		/// </summary>
		public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			if (_connection == null || _connection.State != ConnectionState.Open)
				throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
			List<object> values = new List<object>();
			string sql = Translate(CommandText, values);
			OleDbDataReader result;
			Match into = SelectInto.Match(sql);
			if (into.Success)
			{
				result = Run(sql.Remove(into.Groups[1].Index, into.Groups[1].Length), values);
				result = Store(into.Groups[2].Value, result);
			}
			else
				result = Run(sql, values);
			if ((behavior & CommandBehavior.CloseConnection) != 0)
				_connection.Close();
			return result;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		private OleDbDataReader Run(string sql, List<object> values)
		{
			using (SqliteCommand command = new SqliteCommand(sql, _connection.Inner))
			{
				for (int i = 0; i < values.Count; i++)
					command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
				using (SqliteDataReader reader = command.ExecuteReader())
					return new OleDbDataReader(reader);
			}
		}

		/// <summary>Jet's SELECT ... INTO: a new table with the columns and types of the rows.</summary>
		private OleDbDataReader Store(string table, OleDbDataReader rows)
		{
			List<string> columns = new List<string>();
			List<string> marks = new List<string>();
			for (int i = 0; i < rows.FieldCount; i++)
			{
				Type t = rows.GetFieldType(i);
				columns.Add("[" + rows.GetName(i) + "] " + (t == typeof(int) ? "INT" : t == typeof(bool) ? "BIT" : t == typeof(DateTime) ? "DATETIME" : t == typeof(double) ? "FLOAT" : "TEXT"));
				marks.Add("@p" + i);
			}
			Run("CREATE TABLE [" + table + "] (" + string.Join(", ", columns) + ")", new List<object>());
			int count = 0;
			using (SqliteTransaction transaction = _transaction == null ? _connection.Inner.BeginTransaction() : null)
			{
				while (rows.Read())
				{
					object[] row = new object[rows.FieldCount];
					rows.GetValues(row);
					List<object> values = new List<object>();
					foreach (object v in row)
						values.Add(ToSqlite(v));
					count += Run("INSERT INTO [" + table + "] VALUES (" + string.Join(", ", marks) + ")", values).RecordsAffected;
				}
				if (transaction != null)
					transaction.Commit();
			}
			return new OleDbDataReader(count);
		}

		/// <summary>
		/// Rewrites the Jet forms into SQLite ones, leaving string literals alone, and puts the
		/// parameter values in the order of the distinct placeholders: the n-th parameter fills
		/// the n-th distinct name, whatever its own name.
		/// </summary>
		private string Translate(string sql, List<object> values)
		{
			List<string> names = new List<string>();
			sql = Token.Replace(sql, delegate(Match m)
			{
				string t = m.Value;
				if (t[0] == '\'')
					return m.Groups[1].Success ? t.Substring(0, t.Length - 1) + "||" : t;
				if (t[0] == '#')
					return "'" + new DateTime(int.Parse(m.Groups[4].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value)).ToString(DateFormat, CultureInfo.InvariantCulture) + "'";
				if (t[0] == '+')
					return "||";
				if (t[0] != '@')
					return "DELETE FROM";
				int n = names.FindIndex(delegate(string s) { return string.Equals(s, t, StringComparison.OrdinalIgnoreCase); });
				if (n < 0)
				{
					n = names.Count;
					names.Add(t);
				}
				return "@p" + n;
			});
			if (sql.TrimStart().StartsWith("UPDATE", StringComparison.OrdinalIgnoreCase))
				sql = SetTarget.Replace(sql, "$1");
			if (names.Count > _parameters.Count)
				throw new InvalidOperationException("No value given for one or more required parameters.");
			for (int i = 0; i < names.Count; i++)
				values.Add(ToSqlite(_parameters[i].JetValue()));
			return sql;
		}

		private static object ToSqlite(object v)
		{
			if (v == null)
				return DBNull.Value;
			if (v is bool)
				return (bool)v ? 1 : 0;
			if (v is DateTime)
				return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
			return v;
		}
	}

	/// <summary>The Jet functions the program's SQL calls, with Jet's meaning.</summary>
	internal static class JetFunctions
	{
		internal static void Register()
		{
			SqliteFunction.RegisterFunction(typeof(Year));
			SqliteFunction.RegisterFunction(typeof(Mid));
			SqliteFunction.RegisterFunction(typeof(Str));
			SqliteFunction.RegisterFunction(typeof(Format));
		}

		/// <summary>A stored date, or a date as the user typed it (current culture).</summary>
		private static DateTime ToDate(object v)
		{
			DateTime d;
			if (v is string && DateTime.TryParseExact((string)v, OleDbCommand.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
				return d;
			return Convert.ToDateTime(v);
		}

		[SqliteFunction(Name = "year", Arguments = 1, FuncType = FunctionType.Scalar)]
		private sealed class Year : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				return args[0] is DBNull ? (object)DBNull.Value : ToDate(args[0]).Year;
			}
		}

		/// <summary>
		/// Mid(text, start[, length]), 1-based. A result that reads as a whole number comes back
		/// as a number, so comparing it with a number works as Jet's conversion does.
		/// </summary>
		[SqliteFunction(Name = "Mid", Arguments = -1, FuncType = FunctionType.Scalar)]
		private sealed class Mid : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				if (args[0] is DBNull)
					return DBNull.Value;
				string s = Convert.ToString(args[0], CultureInfo.InvariantCulture);
				int start = Math.Min(Convert.ToInt32(args[1]) - 1, s.Length);
				s = args.Length > 2 ? s.Substring(start, Math.Min(Convert.ToInt32(args[2]), s.Length - start)) : s.Substring(start);
				long n;
				return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? (object)n : s;
			}
		}

		/// <summary>Str(number): the number with a leading space for the sign when not negative.</summary>
		[SqliteFunction(Name = "Str", Arguments = 1, FuncType = FunctionType.Scalar)]
		private sealed class Str : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				if (args[0] is DBNull)
					return DBNull.Value;
				string s = Convert.ToString(args[0], CultureInfo.InvariantCulture);
				return s.StartsWith("-") ? s : " " + s;
			}
		}

		/// <summary>
		/// Format(date, 'dd/mm/yyyy' | 'mm/dd/yyyy') as these queries use it: the date itself,
		/// in the stored form, so that comparing a Date/Time column with it compares dates.
		/// </summary>
		[SqliteFunction(Name = "Format", Arguments = 2, FuncType = FunctionType.Scalar)]
		private sealed class Format : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				return args[0] is DBNull ? (object)DBNull.Value : ToDate(args[0]).ToString(OleDbCommand.DateFormat, CultureInfo.InvariantCulture);
			}
		}
	}
}
