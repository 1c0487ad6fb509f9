// Stands in for the DevExpress XtraGrid views: BaseView, ColumnView (data, focus, selection, format conditions), their events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraGrid.Views.Base {
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	/// <summary>
	/// Only the new handle is carried. DevExpress's args also give PrevFocusedRowHandle.
	/// </summary>
	public class FocusedRowChangedEventArgs : EventArgs {
		public FocusedRowChangedEventArgs(int focusedRowHandle) {
			FocusedRowHandle = focusedRowHandle;
		}
		public int FocusedRowHandle { get; private set; }
	}

	public class BaseView : Component, ISupportInitialize {
		GridControl gridControl;
		public string Name { get; set; }
		public GridControl GridControl {
			get { return gridControl; }
			set {
				if (gridControl == value)
					return;
				gridControl = value;
				if (value != null)
					Attach(value);
			}
		}
		internal virtual void Attach(GridControl grid) {
		}
		/// <summary>
		/// Empty here as well, so views apply every setting at once rather than after EndInit.
		/// </summary>
		public void BeginInit() {
		}
		public void EndInit() {
		}
	}

	/// <summary>Row handles are indexes into the sorted rows; they are also the DataGridView's row indexes.</summary>
	public class ColumnView : BaseView {
		GridColumnCollection columns = new GridColumnCollection();
		List<GridColumnSortInfo> sortInfo = new List<GridColumnSortInfo>();
		List<StyleFormatCondition> formatConditions = new List<StyleFormatCondition>();
		ViewSelectionOptions optionsSelection = new ViewSelectionOptions();
		List<object> rows = new List<object>();
		List<GridColumn> shown = new List<GridColumn>();
		List<List<GridColumn>> lines = new List<List<GridColumn>>();
		int focused = GridControl.InvalidRowHandle;
		GridColumn focusedColumn;
		bool loading;

		public GridColumnCollection Columns { get { return columns; } }
		public List<GridColumnSortInfo> SortInfo { get { return sortInfo; } }
		public List<StyleFormatCondition> FormatConditions { get { return formatConditions; } }
		public ViewSelectionOptions OptionsSelection { get { return optionsSelection; } }
		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event SelectionChangedEventHandler SelectionChanged;

		public int FocusedRowHandle {
			get { return focused; }
			set {
				if (value < 0 || value >= rows.Count)
					return;
				MoveFocus(value);
				ShowFocus();
			}
		}
		public GridColumn FocusedColumn {
			get { return focusedColumn; }
			set {
				focusedColumn = value;
				ShowFocus();
			}
		}
		public int SelectedRowsCount { get { return GetSelectedRows().Length; } }
		public int[] GetSelectedRows() {
			if (!optionsSelection.MultiSelect || GridControl == null)
				return focused >= 0 ? new int[] { focused } : new int[0];
			return GridControl.Table.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
		}
		public void ClearSelection() {
			if (GridControl != null)
				GridControl.Table.ClearSelection();
		}
		public object GetRow(int rowHandle) {
			return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
		}
		public object GetRowCellValue(int rowHandle, GridColumn column) {
			return column == null ? null : DataHelper.Value(GetRow(rowHandle), column.FieldName);
		}
		/// <summary>The first row from startRowHandle on whose column value equals value, else InvalidRowHandle.</summary>
		public int LocateByValue(int startRowHandle, GridColumn column, object value) {
			for (int i = Math.Max(startRowHandle, 0); i < rows.Count; i++)
				if (Equals(GetRowCellValue(i, column), value))
					return i;
			return GridControl.InvalidRowHandle;
		}

		string CellText(int rowHandle, GridColumn column) {
			object v = GetRowCellValue(rowHandle, column);
			return v is DateTime && ((DateTime)v).TimeOfDay == TimeSpan.Zero ? ((DateTime)v).ToShortDateString() : Convert.ToString(v);
		}
		/// <summary>The text of a table cell: its columns' values, one line each.</summary>
		string CellText(int rowHandle, int index) {
			return string.Join("\n", lines[index].Select(c => CellText(rowHandle, c)));
		}

		/// <summary>Lays the shown columns out as a printed table: band captions, column captions, then one line per row.</summary>
		internal void Print(List<PreviewItem> items, StringBuilder plain) {
			Font font = GridControl.Font, bold = new Font(font, FontStyle.Bold);
			int[] widths = shown.Select(c => c.Width > 0 ? c.Width : 75).ToArray();
			int y = PrintBands(items, plain, widths, bold);
			int n = lines.Count == 0 ? 1 : lines.Max(l => l.Count);
			PrintLine(items, plain, y, widths, shown.Select(c => c.Caption).ToArray(), bold);
			for (int r = 0; r < rows.Count; r++, y += LineHeight * n)
				PrintLine(items, plain, y + LineHeight, widths, shown.Select((c, i) => CellText(r, i)).ToArray(), font, n);
		}
		internal const int LineHeight = 20;
		internal static void PrintLine(List<PreviewItem> items, StringBuilder plain, int y, int[] widths, string[] texts, Font font, int n = 1) {
			int x = 0;
			for (int i = 0; i < texts.Length; i++) {
				items.Add(new PreviewItem(new Rectangle(x, y, widths[i], LineHeight * n), texts[i], font, Color.Black, TextAlignment.MiddleLeft, BorderSide.All));
				x += widths[i];
			}
			plain.AppendLine(string.Join("\t", texts));
		}
		internal virtual int PrintBands(List<PreviewItem> items, StringBuilder plain, int[] widths, Font font) {
			return 0;
		}

		/// <summary>The columns the table shows, in order.</summary>
		internal virtual IEnumerable<GridColumn> ShownColumns() {
			return columns.Where(c => c.Visible);
		}
		/// <summary>The columns drawn as lines of a shown column's cell, itself first.</summary>
		internal virtual IEnumerable<GridColumn> Lines(GridColumn column) {
			return new GridColumn[] { column };
		}
		internal virtual void PaintStrip(Graphics g) {
		}
		internal virtual void Style(DataGridView t) {
		}

		internal override void Attach(GridControl grid) {
			DataGridView t = grid.Table;
			t.CellValueNeeded += delegate(object s, DataGridViewCellValueEventArgs e) {
				e.Value = CellText(e.RowIndex, e.ColumnIndex);
			};
			t.CellFormatting += FormatCell;
			t.CellPainting += StrikeOut;
			t.CurrentCellChanged += delegate {
				if (!loading && t.CurrentCell != null)
					MoveFocus(t.CurrentCell.RowIndex);
			};
			t.SelectionChanged += delegate {
				if (!loading && SelectionChanged != null)
					SelectionChanged(this, new SelectionChangedEventArgs());
			};
			t.CellMouseDown += delegate(object s, DataGridViewCellMouseEventArgs e) {
				if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && !t.Rows[e.RowIndex].Selected)
					FocusedRowHandle = e.RowIndex;
			};
			t.ColumnWidthChanged += delegate { grid.Strip.Invalidate(); };
			t.Scroll += delegate { grid.Strip.Invalidate(); };
			grid.Strip.Paint += delegate(object s, PaintEventArgs e) { PaintStrip(e.Graphics); };
		}

		/// <summary>Takes the rows of a list, orders them by SortInfo, shows them and focuses the first.</summary>
		internal void SetData(object source) {
			List<object> all = new List<object>();
			// Only IEnumerable sources give rows. A DataTable, which is an IListSource and not
			// IEnumerable, shows no rows here, while DevExpress binds it through its default view.
			if (source is IEnumerable)
				foreach (object r in (IEnumerable)source)
					all.Add(r);
			IOrderedEnumerable<object> ordered = null;
			// Sorting happens only when data is set. Changing SortInfo afterwards leaves the row
			// order as it was until DataSource is set again, whereas DevExpress re-sorts at once.
			foreach (GridColumnSortInfo s in sortInfo) {
				string field = s.Column.FieldName;
				Func<object, object> key = r => DataHelper.Value(r, field);
				if (s.SortOrder == ColumnSortOrder.Ascending)
					ordered = ordered == null ? all.OrderBy(key) : ordered.ThenBy(key);
				else
					ordered = ordered == null ? all.OrderByDescending(key) : ordered.ThenByDescending(key);
			}
			rows = ordered == null ? all : ordered.ToList();
			if (GridControl != null) {
				DataGridView t = GridControl.Table;
				loading = true;
				t.RowCount = 0;
				t.Columns.Clear();
				shown = ShownColumns().ToList();
				lines = shown.Select(c => Lines(c).ToList()).ToList();
				int n = lines.Count == 0 ? 1 : lines.Max(l => l.Count);
				t.RowTemplate.Height = t.Font.Height * n + 9;
				t.DefaultCellStyle.WrapMode = n > 1 ? DataGridViewTriState.True : DataGridViewTriState.NotSet;
				if (n > 1)
					t.ColumnHeadersHeight = t.Font.Height * n + 10;
				foreach (List<GridColumn> l in lines) {
					GridColumn c = l[0];
					DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn();
					dc.HeaderText = string.Join("\n", l.Select(x => x.Caption).Where(x => !string.IsNullOrWhiteSpace(x)));
					dc.Width = c.Width > 0 ? c.Width : 75;
					dc.SortMode = DataGridViewColumnSortMode.NotSortable;
					t.Columns.Add(dc);
				}
				t.MultiSelect = optionsSelection.MultiSelect;
				Style(t);
				if (shown.Count > 0)
					t.RowCount = rows.Count;
				loading = false;
				GridControl.Strip.Invalidate();
			}
			focused = GridControl.InvalidRowHandle;
			MoveFocus(rows.Count > 0 ? 0 : GridControl.InvalidRowHandle, true);
			ShowFocus();
		}

		void MoveFocus(int handle, bool always = false) {
			if (handle == focused && !always)
				return;
			focused = handle;
			if (FocusedRowChanged != null)
				FocusedRowChanged(this, new FocusedRowChangedEventArgs(handle));
		}

		/// <summary>Moves the table's current cell to the focused row, where the table can show it.</summary>
		void ShowFocus() {
			DataGridView t = GridControl == null ? null : GridControl.Table;
			if (t == null || focused < 0 || focused >= t.RowCount || t.ColumnCount == 0)
				return;
			int col = Math.Max(0, lines.FindIndex(l => l.Contains(focusedColumn)));
			loading = true;
			try {
				t.CurrentCell = t[col, focused];
			} catch (InvalidOperationException) {
			} finally {
				loading = false;
			}
		}

		/// <summary>The table's text drawing leaves out a strikeout font's line, so it is drawn here.</summary>
		void StrikeOut(object sender, DataGridViewCellPaintingEventArgs e) {
			if (e.RowIndex < 0 || e.CellStyle.Font == null || !e.CellStyle.Font.Strikeout)
				return;
			e.Paint(e.CellBounds, DataGridViewPaintParts.All);
			Rectangle r = e.CellBounds;
			string[] texts = Convert.ToString(e.FormattedValue).Split('\n');
			int h = e.CellStyle.Font.Height, y = r.Top + (r.Height - h * texts.Length) / 2 + h / 2;
			using (Pen p = new Pen(e.CellStyle.ForeColor))
				foreach (string text in texts) {
					int w = Math.Min(TextRenderer.MeasureText(text, e.CellStyle.Font, r.Size, TextFormatFlags.NoPadding).Width, r.Width - 4);
					e.Graphics.DrawLine(p, r.Left + 2, y, r.Left + 2 + w, y);
					y += h;
				}
			e.Handled = true;
		}

		void FormatCell(object sender, DataGridViewCellFormattingEventArgs e) {
			// Only the Equal condition is matched, against Value1. With ApplyToRow false, a
			// condition styles just the table cell whose lines include its Column.
			foreach (StyleFormatCondition f in formatConditions) {
				if (f.Condition != FormatConditionEnum.Equal || !Equals(GetRowCellValue(e.RowIndex, f.Column), f.Value1))
					continue;
				if (!f.ApplyToRow && !lines[e.ColumnIndex].Contains(f.Column))
					continue;
				if (f.Appearance.Options.UseFont && f.Appearance.Font != null)
					e.CellStyle.Font = f.Appearance.Font;
				if (f.Appearance.Options.UseForeColor)
					e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = f.Appearance.ForeColor;
				if (f.Appearance.Options.UseBackColor)
					e.CellStyle.BackColor = f.Appearance.BackColor;
			}
		}
	}

	public class ViewSelectionOptions {
		public bool MultiSelect { get; set; }
		public bool EnableAppearanceHideSelection { get; set; }
	}
}

namespace DevExpress.XtraGrid.Views.Grid {
	public enum GridMenuType { Header }

	public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
	public delegate void CustomFilterDialogEventHandler(object sender, CustomFilterDialogEventArgs e);

	public class GridMenuEventArgs : EventArgs {
		GridViewMenu menu = new GridViewMenu();
		public GridMenuType MenuType { get; set; }
		public GridViewMenu Menu { get { return menu; } }
	}

	public class GridViewMenu {
		List<GridViewMenuItem> items = new List<GridViewMenuItem>();
		public List<GridViewMenuItem> Items { get { return items; } }
	}

	public class GridViewMenuItem {
		public string Caption { get; set; }
		public bool Visible { get; set; }
	}

	public class CustomFilterDialogEventArgs : EventArgs {
	}
}
