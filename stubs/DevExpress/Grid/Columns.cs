// Stands in for the DevExpress XtraGrid columns: GridColumn, its options, the column collection and sort info.
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns {
	public class GridColumn {
		ColumnOptions optionsColumn = new ColumnOptions();
		ColumnFilterOptions optionsFilter = new ColumnFilterOptions();
		AppearanceObject appearanceHeader = new AppearanceObject();
		public string Name { get; set; }
		public string Caption { get; set; }
		/// <summary>The row object's property whose value the column shows.</summary>
		public string FieldName { get; set; }
		/// <summary>Off until the designer code turns it on; hidden columns still answer GetRowCellValue.</summary>
		public bool Visible { get; set; }
		public int Width { get; set; }
		public ColumnOptions OptionsColumn { get { return optionsColumn; } }
		public ColumnFilterOptions OptionsFilter { get { return optionsFilter; } }
		public AppearanceObject AppearanceHeader { get { return appearanceHeader; } }
	}

	public class ColumnOptions {
		public bool AllowEdit { get; set; }
		public bool AllowFocus { get; set; }
		public DefaultBoolean AllowGroup { get; set; }
		public bool AllowIncrementalSearch { get; set; }
		public DefaultBoolean AllowMerge { get; set; }
		public bool AllowMove { get; set; }
		public DefaultBoolean AllowSort { get; set; }
		public bool ReadOnly { get; set; }
		public bool ShowCaption { get; set; }
	}

	public class ColumnFilterOptions {
		public bool AllowFilter { get; set; }
	}

	public class GridColumnCollection : List<GridColumn> {
		public GridColumn this[string name] {
			get { return Find(c => c.FieldName == name) ?? Find(c => c.Name == name); }
		}
	}

	public class GridColumnSortInfo {
		public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) {
			Column = column;
			SortOrder = sortOrder;
		}
		public GridColumn Column { get; private set; }
		public ColumnSortOrder SortOrder { get; private set; }
	}
}
