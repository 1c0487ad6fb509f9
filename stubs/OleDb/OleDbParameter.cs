// Stands in for the Jet OLE DB provider's System.Data.OleDb parameters: values the command
// binds by position, converted to the parameter's OleDbType when one is given.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace System.Data.OleDb
{
	/// <summary>
	/// Only a few OLE DB type codes are defined, while the library's OleDbType has many more, such
	/// as Double, Currency and LongVarChar.
	/// </summary>
	public enum OleDbType
	{
		Empty = 0,
		Integer = 3,
		Boolean = 11,
		DBDate = 133,
		VarChar = 200
	}

	public sealed class OleDbParameter : DbParameter
	{
		public OleDbParameter()
		{
			Direction = ParameterDirection.Input;
			SourceVersion = DataRowVersion.Current;
		}

		/// <summary>
		/// No OleDbType is worked out from the value, so it stays Empty and JetValue passes the
		/// value through unchanged; OleDbParameter infers the type from the value.
		/// </summary>
		public OleDbParameter(string name, object value) : this()
		{
			ParameterName = name;
			Value = value;
		}

		public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn) : this()
		{
			ParameterName = name;
			OleDbType = dataType;
			Size = size;
			SourceColumn = srcColumn;
		}

		public OleDbType OleDbType { get; set; }
		/// <summary>
		/// Setting DbType leaves OleDbType unchanged, and setting OleDbType leaves DbType
		/// unchanged; OleDbParameter keeps the two in step.
		/// </summary>
		public override DbType DbType { get; set; }
		public override ParameterDirection Direction { get; set; }
		public override bool IsNullable { get; set; }
		public override string ParameterName { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; }
		public override bool SourceColumnNullMapping { get; set; }
		public override DataRowVersion SourceVersion { get; set; }
		public override object Value { get; set; }
		/// <summary>
		/// This does nothing, while OleDbParameter goes back to inferring its type from Value.
		/// </summary>
		public override void ResetDbType() { }

		/// <summary>The value as the column type named by OleDbType takes it (text in the current culture).</summary>
		internal object JetValue()
		{
			if (Value == null || Value is DBNull)
				return DBNull.Value;
			switch (OleDbType)
			{
				case OleDbType.Integer: return Convert.ToInt32(Value);
				case OleDbType.Boolean: return Convert.ToBoolean(Value);
				case OleDbType.DBDate: return Convert.ToDateTime(Value);
				case OleDbType.VarChar: return Convert.ToString(Value);
			}
			return Value;
		}
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

		public new OleDbParameter this[int index]
		{
			get { return _items[index]; }
			set { _items[index] = value; }
		}

		public OleDbParameter Add(OleDbParameter value)
		{
			_items.Add(value);
			return value;
		}

		public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn)
		{
			return Add(new OleDbParameter(parameterName, oleDbType, size, sourceColumn));
		}

		public override int Add(object value)
		{
			Add((OleDbParameter)value);
			return _items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object v in values)
				Add(v);
		}

		public override int Count { get { return _items.Count; } }
		public override object SyncRoot { get { return _items; } }
		public override bool IsFixedSize { get { return false; } }
		public override bool IsReadOnly { get { return false; } }
		public override bool IsSynchronized { get { return false; } }
		public override void Clear() { _items.Clear(); }
		public override bool Contains(object value) { return _items.Contains((OleDbParameter)value); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
		public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
		protected override DbParameter GetParameter(int index) { return _items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
		public override int IndexOf(object value) { return _items.IndexOf((OleDbParameter)value); }
		public override int IndexOf(string parameterName) { return _items.FindIndex(delegate(OleDbParameter p) { return string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase); }); }
		public override void Insert(int index, object value) { _items.Insert(index, (OleDbParameter)value); }
		public override void Remove(object value) { _items.Remove((OleDbParameter)value); }
		public override void RemoveAt(int index) { _items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { _items.RemoveAt(IndexOf(parameterName)); }
		protected override void SetParameter(int index, DbParameter value) { _items[index] = (OleDbParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = (OleDbParameter)value; }
	}
}
