// Stands in for the DevExpress XtraGrid banded view: AdvBandedGridView, GridBand and BandedGridColumn.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraGrid.Views.BandedGrid {
	public class BandedGridColumn : GridColumn {
		/// <summary>
		/// AutoFillDown is never read in this stub. In DevExpress it stretches the column's cell
		/// down into empty lines below it within the band.
		/// </summary>
		public bool AutoFillDown { get; set; }
		public int RowIndex { get; set; }
	}

	public class GridBand {
		List<BandedGridColumn> columns = new List<BandedGridColumn>();
		public string Name { get; set; }
		public string Caption { get; set; }
		public int Width { get; set; }
		public List<BandedGridColumn> Columns { get { return columns; } }
	}

	/// <summary>Shows the visible columns of its bands, band by band, one table row per record, band captions above.</summary>
	public class AdvBandedGridView : ColumnView {
		List<GridBand> bands = new List<GridBand>();
		List<GridSummaryItem> groupSummary = new List<GridSummaryItem>();
		ViewAppearances appearance = new ViewAppearances();
		ViewBehaviorOptions optionsBehavior = new ViewBehaviorOptions();
		ViewFilterOptions optionsFilter = new ViewFilterOptions();
		ViewOptions optionsView = new ViewOptions();

		public List<GridBand> Bands { get { return bands; } }
		/// <summary>
		/// Items added here are kept but never shown, since the stub builds no group rows.
		/// </summary>
		public List<GridSummaryItem> GroupSummary { get { return groupSummary; } }
		/// <summary>
		/// Only SelectedRow is applied, in Style. FocusedCell and GroupPanel are ignored, while
		/// DevExpress paints the focused cell and the group panel with them.
		/// </summary>
		public ViewAppearances Appearance { get { return appearance; } }
		/// <summary>
		/// None of these option flags is read in this stub. Table is always read-only and no group
		/// panel is drawn, whatever Editable or ShowGroupPanel say, unlike DevExpress.
		/// </summary>
		public ViewBehaviorOptions OptionsBehavior { get { return optionsBehavior; } }
		public ViewFilterOptions OptionsFilter { get { return optionsFilter; } }
		public ViewOptions OptionsView { get { return optionsView; } }
		/// <summary>
		/// GroupCount only moves the first GroupCount sort columns to the front of the table.
		/// DevExpress groups the rows by those columns under group rows.
		/// </summary>
		public int GroupCount { get; set; }
		public string GroupPanelText { get; set; }
		/// <summary>
		/// Handlers are neither stored nor raised. In DevExpress, ShowGridMenu fires before a view
		/// menu opens and CustomFilterDialog fires before the custom filter dialog.
		/// </summary>
		public event GridMenuEventHandler ShowGridMenu { add { } remove { } }
		public event CustomFilterDialogEventHandler CustomFilterDialog { add { } remove { } }

		/// <summary>The group columns (the first GroupCount of SortInfo) lead; then one table column per visible line-0 column of a band; the band's other lines go into its cells.</summary>
		internal override IEnumerable<GridColumn> ShownColumns() {
			List<GridColumn> groups = GroupColumns();
			return groups.Concat(bands.SelectMany(b => b.Columns).Where(c => c.Visible && !groups.Contains(c) && Above(c) == c));
		}
		internal override IEnumerable<GridColumn> Lines(GridColumn column) {
			if (GroupColumns().Contains(column))
				return new GridColumn[] { column };
			return bands.SelectMany(b => b.Columns).Where(c => c.Visible && Above(c) == column).OrderBy(c => c.RowIndex).Cast<GridColumn>();
		}
		List<GridColumn> GroupColumns() {
			return SortInfo.Take(GroupCount).Select(s => s.Column).ToList();
		}
		/// <summary>The band's line-0 column at the same place in its line (else the first), or the column itself when on line 0.</summary>
		BandedGridColumn Above(BandedGridColumn column) {
			GridBand band = bands.First(b => b.Columns.Contains(column));
			List<BandedGridColumn> top = band.Columns.Where(c => c.Visible && c.RowIndex == 0).ToList();
			if (column.RowIndex == 0 || top.Count == 0)
				return column;
			int i = band.Columns.Where(c => c.Visible && c.RowIndex == column.RowIndex).ToList().IndexOf(column);
			return top[i < top.Count ? i : 0];
		}

		internal override void PaintStrip(Graphics g) {
			DataGridView t = GridControl.Table;
			List<GridColumn> shown = ShownColumns().ToList();
			int x = (t.RowHeadersVisible ? t.RowHeadersWidth : 0) - t.HorizontalScrollingOffset;
			int groups = GroupColumns().Count;
			for (int i = 0; i < groups && i < t.ColumnCount; i++)
				x += t.Columns[i].Width;
			StringFormat f = new StringFormat();
			f.Alignment = f.LineAlignment = StringAlignment.Center;
			f.Trimming = StringTrimming.EllipsisCharacter;
			foreach (GridBand b in bands) {
				int w = 0;
				foreach (BandedGridColumn c in b.Columns) {
					int i = shown.IndexOf(c);
					if (i >= 0 && i < t.ColumnCount)
						w += t.Columns[i].Width;
				}
				if (w == 0)
					continue;
				Rectangle r = new Rectangle(x, 0, w - 1, GridControl.Strip.Height - 1);
				g.FillRectangle(SystemBrushes.Control, r);
				g.DrawRectangle(SystemPens.ControlDark, r);
				g.DrawString(b.Caption, t.ColumnHeadersDefaultCellStyle.Font ?? t.Font, SystemBrushes.ControlText, r, f);
				x += w;
			}
		}

		internal override int PrintBands(List<PreviewItem> items, StringBuilder plain, int[] widths, Font font) {
			List<GridColumn> shown = ShownColumns().ToList();
			List<int> bandWidths = new List<int>();
			List<string> captions = new List<string>();
			foreach (GridBand b in bands) {
				int w = b.Columns.Select(c => shown.IndexOf(c)).Where(i => i >= 0).Sum(i => widths[i]);
				if (w > 0) {
					bandWidths.Add(w);
					captions.Add(b.Caption);
				}
			}
			PrintLine(items, plain, 0, bandWidths.ToArray(), captions.ToArray(), font);
			return LineHeight;
		}

		internal override void Style(DataGridView t) {
			DataGridViewCellStyle s = t.DefaultCellStyle;
			if (appearance.SelectedRow.Options.UseBackColor)
				s.SelectionBackColor = appearance.SelectedRow.BackColor;
			if (appearance.SelectedRow.Options.UseForeColor)
				s.SelectionForeColor = appearance.SelectedRow.ForeColor;
		}
	}

	public class ViewAppearances {
		AppearanceObject focusedCell = new AppearanceObject(), groupPanel = new AppearanceObject(), selectedRow = new AppearanceObject();
		public AppearanceObject FocusedCell { get { return focusedCell; } }
		public AppearanceObject GroupPanel { get { return groupPanel; } }
		public AppearanceObject SelectedRow { get { return selectedRow; } }
	}

	public class ViewBehaviorOptions {
		public bool AllowIncrementalSearch { get; set; }
		public bool AutoExpandAllGroups { get; set; }
		public bool Editable { get; set; }
	}

	public class ViewFilterOptions {
		public bool AllowColumnMRUFilterList { get; set; }
	}

	public class ViewOptions {
		public bool ShowGroupPanel { get; set; }
	}
}
