// Stands in for the DevExpress XtraGrid GridControl: a DataGridView with a band caption strip above it.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraGrid {
	public enum FormatConditionEnum { Equal }

	public class GridControl : Control, ISupportInitialize {
		public const int InvalidRowHandle = int.MinValue;
		object dataSource;
		BaseView mainView;
		List<BaseView> views = new List<BaseView>();
		EmbeddedNavigator navigator = new EmbeddedNavigator();
		internal readonly DataGridView Table = new DataGridView();
		internal readonly Panel Strip = new Panel();

		public GridControl() {
			Table.Dock = DockStyle.Fill;
			Table.VirtualMode = true;
			Table.ReadOnly = true;
			Table.AllowUserToAddRows = false;
			Table.AllowUserToDeleteRows = false;
			Table.AllowUserToResizeRows = false;
			Table.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			Table.RowHeadersWidth = 20;
			Table.BackgroundColor = SystemColors.Window;
			Strip.Dock = DockStyle.Top;
			Strip.Height = 20;
			Controls.Add(Table);
			Controls.Add(Strip);
		}

		public object DataSource {
			get { return dataSource; }
			set {
				dataSource = value;
				ColumnView view = mainView as ColumnView;
				if (view != null)
					view.SetData(value);
			}
		}
		public BaseView MainView {
			get { return mainView; }
			set {
				mainView = value;
				if (value != null)
					value.GridControl = this;
			}
		}
		public List<BaseView> ViewCollection { get { return views; } }
		public List<BaseView> Views { get { return views; } }
		public BaseView FocusedView { get { return mainView; } }
		public EmbeddedNavigator EmbeddedNavigator { get { return navigator; } }

		/// <summary>Opens the print preview of the main view's table, as laid out on screen.</summary>
		public void ShowPrintPreview() {
			ColumnView view = mainView as ColumnView;
			if (view == null)
				return;
			List<PreviewItem> items = new List<PreviewItem>();
			StringBuilder plain = new StringBuilder();
			view.Print(items, plain);
			new PreviewForm(Name, items, 850, items.Count == 0 ? 0 : items.Max(i => i.Bounds.Bottom), plain.ToString()).Show();
		}

		protected override void OnContextMenuStripChanged(System.EventArgs e) {
			Table.ContextMenuStrip = ContextMenuStrip;
			base.OnContextMenuStripChanged(e);
		}

		/// <summary>
		/// BeginInit and EndInit do nothing here. In DevExpress the pair holds back layout and data
		/// updates until EndInit.
		/// </summary>
		public void BeginInit() {
		}
		public void EndInit() {
		}
	}

	public class EmbeddedNavigator {
		public string Name { get; set; }
	}

	/// <summary>Paints the rows whose Column value equals Value1 with its appearance.</summary>
	public class StyleFormatCondition {
		AppearanceObject appearance = new AppearanceObject();
		public AppearanceObject Appearance { get { return appearance; } }
		public bool ApplyToRow { get; set; }
		public GridColumn Column { get; set; }
		public FormatConditionEnum Condition { get; set; }
		public object Value1 { get; set; }
	}

	public class GridSummaryItem {
	}

	/// <summary>Kept as the designer code gives it: the stand-in shows no group rows to put the summary in.</summary>
	public class GridGroupSummaryItem : GridSummaryItem {
		/// <summary>
		/// All four arguments are dropped. In DevExpress they set the item's SummaryType,
		/// FieldName, ShowInGroupColumnFooter and DisplayFormat.
		/// </summary>
		public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat) {
		}
	}
}
