// Stands in for the Jet OLE DB provider's System.Data.OleDb connection and transaction:
// the Jet database named by "Data Source" is a SQLite file reached through Mono.Data.Sqlite.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : DbConnection
	{
		private string _connectionString = "";
		internal SqliteConnection Inner;

		static OleDbConnection()
		{
			JetFunctions.Register();
		}

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value ?? ""; }
		}

		/// <summary>The database file, a path relative to the current folder as with Jet.</summary>
		public override string DataSource
		{
			get
			{
				DbConnectionStringBuilder b = new DbConnectionStringBuilder();
				b.ConnectionString = _connectionString;
				object file;
				return b.TryGetValue("Data Source", out file) ? (string)file : "";
			}
		}

		public override string Database { get { return ""; } }
		public override string ServerVersion { get { return "04.00.0000"; } }
		public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : ConnectionState.Open; } }

		public override void Open()
		{
			if (Inner != null)
				throw new InvalidOperationException("The connection is already open.");
			SqliteConnection c = new SqliteConnection("Data Source=" + System.IO.Path.GetFullPath(DataSource) + ";FailIfMissing=True");
			c.Open();
			Inner = c;
		}

		public override void Close()
		{
			if (Inner != null)
				Inner.Dispose();
			Inner = null;
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public new OleDbTransaction BeginTransaction()
		{
			return (OleDbTransaction)BeginDbTransaction(IsolationLevel.ReadCommitted);
		}

		/// <summary>
		/// The requested isolation level is ignored, unlike OleDbConnection, which hands it to the
		/// provider; on a closed connection Inner is null, so this throws NullReferenceException
		/// where OleDbConnection throws InvalidOperationException.
		/// </summary>
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			// Deferred, like Jet: other connections may still write until this one does.
			return new OleDbTransaction(this, Inner.BeginTransaction(true));
		}

		protected override DbCommand CreateDbCommand()
		{
			return new OleDbCommand("", this);
		}

		protected override void Dispose(bool disposing)
		{
			Close();
			base.Dispose(disposing);
		}
	}

	public sealed class OleDbTransaction : DbTransaction
	{
		private readonly OleDbConnection _connection;
		private readonly SqliteTransaction _inner;

		internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
		{
			_connection = connection;
			_inner = inner;
		}

		protected override DbConnection DbConnection { get { return _connection; } }
		public override IsolationLevel IsolationLevel { get { return IsolationLevel.ReadCommitted; } }
		public override void Commit() { _inner.Commit(); }
		public override void Rollback() { _inner.Rollback(); }
	}
}
