// Stands in for the DevExpress.Data enums and delegates the grid names, and its reading of row values.
using System.ComponentModel;

namespace DevExpress.Data {
	public enum ColumnSortOrder { Ascending, Descending }
	public enum SummaryItemType { Count }

	public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

	public class SelectionChangedEventArgs : System.EventArgs {
	}

	internal static class DataHelper {
		/// <summary>The value of the row's property named field, null where the row has no such property.</summary>
		internal static object Value(object row, string field) {
			if (row == null || string.IsNullOrEmpty(field))
				return null;
			PropertyDescriptor p = TypeDescriptor.GetProperties(row).Find(field, true);
			return p == null ? null : p.GetValue(row);
		}
	}
}
