// Stands in for the Jet OLE DB provider's System.Data.OleDb data reader: it holds all rows of
// a result, read when the command ran, with Jet's types (whole numbers Int32, Yes/No Boolean,
// Date/Time DateTime, NULL DBNull).
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public sealed class OleDbDataReader : DbDataReader
	{
		private readonly string[] _names;
		private readonly Type[] _types;
		private readonly List<object[]> _rows = new List<object[]>();
		private readonly int _recordsAffected;
		private int _current = -1;
		private bool _closed;

		/// <summary>A result with no rows, such as an INSERT's.</summary>
		internal OleDbDataReader(int recordsAffected)
		{
			_names = new string[0];
			_types = new Type[0];
			_recordsAffected = recordsAffected;
		}

		internal OleDbDataReader(SqliteDataReader reader)
		{
			int n = reader.FieldCount;
			_names = new string[n];
			_types = new Type[n];
			for (int i = 0; i < n; i++)
			{
				_names[i] = reader.GetName(i);
				string declared = (reader.GetDataTypeName(i) ?? "").ToUpperInvariant();
				_types[i] = declared.Contains("INT") ? typeof(int) : declared.Contains("BIT") || declared.Contains("BOOL") ? typeof(bool)
					: declared.Contains("DATE") ? typeof(DateTime) : declared.Contains("TEXT") || declared.Contains("CHAR") ? typeof(string) : null;
			}
			while (reader.Read())
			{
				object[] row = new object[n];
				for (int i = 0; i < n; i++)
				{
					object v = reader.GetValue(i);
					if (v is long)
						v = checked((int)(long)v);
					row[i] = v;
					if (_types[i] == null && !(v is DBNull))
						_types[i] = v.GetType();
				}
				_rows.Add(row);
			}
			for (int i = 0; i < n; i++)
				if (_types[i] == null)
					_types[i] = typeof(string);
			_recordsAffected = reader.RecordsAffected;
		}

		public override int Depth { get { return 0; } }
		public override int FieldCount { get { return _names.Length; } }
		public override bool HasRows { get { return _rows.Count > 0; } }
		public override bool IsClosed { get { return _closed; } }
		public override int RecordsAffected { get { return _recordsAffected; } }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public override bool Read()
		{
			// After Close this just returns false, while OleDbDataReader throws
			// InvalidOperationException when Read is called on a closed reader.
			if (_closed || _current >= _rows.Count)
				return false;
			return ++_current < _rows.Count;
		}

		public override bool NextResult()
		{
			_current = _rows.Count;
			return false;
		}

		public override void Close() { _closed = true; }

		public override int GetOrdinal(string name)
		{
			int i = Array.FindIndex(_names, delegate(string s) { return string.Equals(s, name, StringComparison.OrdinalIgnoreCase); });
			if (i < 0)
				throw new IndexOutOfRangeException(name);
			return i;
		}

		public override object GetValue(int ordinal)
		{
			if (_current < 0 || _current >= _rows.Count)
				throw new InvalidOperationException("No data exists for the row/column.");
			return _rows[_current][ordinal];
		}

		public override int GetValues(object[] values)
		{
			int n = Math.Min(values.Length, FieldCount);
			Array.Copy(_rows[_current], values, n);
			return n;
		}

		public override string GetName(int ordinal) { return _names[ordinal]; }
		public override Type GetFieldType(int ordinal) { return _types[ordinal]; }
		/// <summary>
		/// This gives the CLR type name, such as Int32, where OleDbDataReader gives the provider's
		/// type name, such as DBTYPE_I4.
		/// </summary>
		public override string GetDataTypeName(int ordinal) { return _types[ordinal].Name; }
		public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
		public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }
		public override byte GetByte(int ordinal) { return (byte)GetValue(ordinal); }
		public override char GetChar(int ordinal) { return (char)GetValue(ordinal); }
		public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }
		public override decimal GetDecimal(int ordinal) { return (decimal)GetValue(ordinal); }
		public override double GetDouble(int ordinal) { return (double)GetValue(ordinal); }
		public override float GetFloat(int ordinal) { return (float)GetValue(ordinal); }
		public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
		public override short GetInt16(int ordinal) { return (short)GetValue(ordinal); }
		public override int GetInt32(int ordinal) { return (int)GetValue(ordinal); }
		public override long GetInt64(int ordinal) { return (long)GetValue(ordinal); }
		public override string GetString(int ordinal) { return (string)GetValue(ordinal); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
		/// <summary>
		/// OleDbDataReader returns a table that describes each column; this stub has no schema
		/// table and always throws.
		/// </summary>
		public override DataTable GetSchemaTable() { throw new NotSupportedException(); }

		/// <summary>
		/// Binary reads in chunks are not supported in this stub, unlike OleDbDataReader.
		/// </summary>
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Chunked character reads always throw here, unlike OleDbDataReader.
		/// </summary>
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			throw new NotSupportedException();
		}
	}
}
