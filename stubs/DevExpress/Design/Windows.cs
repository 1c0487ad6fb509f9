// Stands in for the DevExpress report designer's windows and menu: XRDesignToolBar, XRDesignFormattingToolBar,
// XRDesignToolBox (a navigation-bar control: NavBarControl, ViewStyleEx, VSToolBoxViewInfoRegistrator),
// XRDesignFieldList, XRDesignReportExplorer, XRDesignPropertyGrid and XtraMenuItem.
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using DevExpress.XtraReports.Design.Commands;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner {
	/// <summary>A button per command, each with a blank placeholder image; the form copies the images in this order.</summary>
	public class XRDesignToolBar : ToolBar {
		public XRDesignToolBar() : this("Open Save Cut Copy Paste Undo Redo Grid Lefts Centers Rights Tops Middles Bottoms Width SizeGrid Height Both H= H+ H- H0 V= V+ V- V0 CenterH CenterV Front Back",
			UICommands.OpenFile, UICommands.SaveFile, StandardCommands.Cut, StandardCommands.Copy, StandardCommands.Paste, null, null,
			StandardCommands.AlignToGrid, StandardCommands.AlignLeft, StandardCommands.AlignHorizontalCenters, StandardCommands.AlignRight,
			StandardCommands.AlignTop, StandardCommands.AlignVerticalCenters, StandardCommands.AlignBottom, StandardCommands.SizeToControlWidth,
			StandardCommands.SizeToGrid, StandardCommands.SizeToControlHeight, StandardCommands.SizeToControl, StandardCommands.HorizSpaceMakeEqual,
			StandardCommands.HorizSpaceIncrease, StandardCommands.HorizSpaceDecrease, StandardCommands.HorizSpaceConcatenate,
			StandardCommands.VertSpaceMakeEqual, StandardCommands.VertSpaceIncrease, StandardCommands.VertSpaceDecrease,
			StandardCommands.VertSpaceConcatenate, StandardCommands.CenterHorizontally, StandardCommands.CenterVertically,
			StandardCommands.BringToFront, StandardCommands.SendToBack) {
		}
		internal XRDesignToolBar(string labels, params CommandID[] commands) {
			ImageList = new ImageList();
			TextAlign = ToolBarTextAlign.Right;
			string[] texts = labels.Split(' ');
			for (int i = 0; i < commands.Length; i++) {
				// Each button gets a blank 16×16 bitmap in this stub, where the library's toolbar
				// shows an icon per command. Undo and Redo have no command here and stay disabled.
				ImageList.Images.Add(new Bitmap(16, 16));
				ToolBarButton button = new ToolBarButton(texts[i]);
				button.ImageIndex = i;
				button.Tag = commands[i];
				button.Enabled = commands[i] != null;
				Buttons.Add(button);
			}
		}
		public XRDesignPanel XRDesignPanel { get; set; }
		protected override void OnButtonClick(ToolBarButtonClickEventArgs e) {
			base.OnButtonClick(e);
			if (XRDesignPanel != null && e.Button.Tag != null)
				XRDesignPanel.ExecuteCommand((CommandID)e.Button.Tag);
		}
	}

	public class XRDesignFormattingToolBar : XRDesignToolBar {
		public XRDesignFormattingToolBar() : base("B I U Fore Back Left Center Right Justify",
			FormattingCommands.Bold, FormattingCommands.Italic, FormattingCommands.Underline, FormattingCommands.ForeColor,
			FormattingCommands.BackColor, FormattingCommands.JustifyLeft, FormattingCommands.JustifyCenter,
			FormattingCommands.JustifyRight, FormattingCommands.JustifyJustify) {
		}
	}

	/// <summary>Lists the kinds of controls a report can hold.</summary>
	public class XRDesignToolBox : NavBarControl {
		public XRDesignToolBox() {
			// Only three entries are listed in this stub, while the library's tool box offers
			// every report control it can add.
			Items.AddRange(new object[] { "Pointer", "Label", "Table" });
		}
		public XRDesignPanel XRDesignPanel { get; set; }
	}

	/// <summary>The fields of the report's data source.</summary>
	public class XRDesignFieldList : TreeView {
		XRDesignPanel panel;
		public XRDesignPanel XRDesignPanel {
			get { return panel; }
			set { panel = value; panel.ReportChanged += delegate { ShowFields(); }; }
		}
		void ShowFields() {
			object source = panel.Report == null ? null : panel.Report.DataSource;
			Nodes.Clear();
			if (source == null)
				return;
			TreeNode root = Nodes.Add(ListBindingHelper.GetListName(source, null));
			foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(source))
				root.Nodes.Add(p.Name);
			root.Expand();
		}
	}

	/// <summary>The report's bands and controls as a tree; choosing a control selects it on the panel.</summary>
	public class XRDesignReportExplorer : TreeView {
		XRDesignPanel panel;
		public XRDesignPanel XRDesignPanel {
			get { return panel; }
			set { panel = value; panel.ReportChanged += delegate { ShowReport(); }; }
		}
		void ShowReport() {
			BeginUpdate();
			Nodes.Clear();
			if (panel.Report != null)
				Add(Nodes, panel.Report);
			ExpandAll();
			EndUpdate();
		}
		static void Add(TreeNodeCollection nodes, XRControl c) {
			TreeNode node = nodes.Add(string.IsNullOrEmpty(c.Name) ? c.GetType().Name : c.Name);
			node.Tag = c;
			foreach (XRControl child in XRDesignPanel.Children(c))
				Add(node.Nodes, child);
		}
		protected override void OnAfterSelect(TreeViewEventArgs e) {
			base.OnAfterSelect(e);
			XRControl c = e.Node.Tag as XRControl;
			if (e.Action != TreeViewAction.Unknown && !(c is Band) && !(c is XtraReport))
				panel.SelectControls(new[] { c }, false);
		}
	}

	/// <summary>Shows the first selected control, or the report; an edit here changes the report.</summary>
	public class XRDesignPropertyGrid : PropertyGrid {
		XRDesignPanel panel;
		public XRDesignPanel XRDesignPanel {
			get { return panel; }
			set {
				panel = value;
				EventHandler show = delegate { SelectedObject = (object)panel.Selection.FirstOrDefault() ?? panel.Report; };
				panel.ReportChanged += show;
				panel.SelectionChanged += show;
			}
		}
		protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e) {
			base.OnPropertyValueChanged(e);
			panel.SetReportState(ReportState.Changed);
		}
	}
}

namespace DevExpress.XtraReports.Design {
	/// <summary>A menu item that draws itself: its image from ImageList, a check mark, its text and shortcut.</summary>
	public class XtraMenuItem : MenuItem {
		public ImageList ImageList { get; set; }
		public int ImageIndex { get; set; } = -1;
		bool TopLevel { get { return Parent is MainMenu; } }
		string ShortcutText { get { return Shortcut == Shortcut.None ? "" : TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)Shortcut); } }

		protected override void OnMeasureItem(MeasureItemEventArgs e) {
			base.OnMeasureItem(e);
			Font font = SystemInformation.MenuFont;
			SizeF size = e.Graphics.MeasureString(Text.Replace("&", "") + " " + ShortcutText, font);
			e.ItemWidth = (int)size.Width + (TopLevel ? 8 : 56);
			e.ItemHeight = Text == "-" ? 7 : Math.Max((int)size.Height + 4, 20);
		}

		protected override void OnDrawItem(DrawItemEventArgs e) {
			base.OnDrawItem(e);
			Graphics g = e.Graphics;
			Rectangle r = e.Bounds;
			bool selected = (e.State & DrawItemState.Selected) != 0 && Enabled;
			g.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, r);
			if (Text == "-") {
				g.DrawLine(SystemPens.ControlDark, r.Left + 2, r.Top + r.Height / 2, r.Right - 2, r.Top + r.Height / 2);
				return;
			}
			Rectangle icon = new Rectangle(r.Left + 3, r.Top + (r.Height - 16) / 2, 16, 16);
			if (Checked)
				ControlPaint.DrawMenuGlyph(g, icon, MenuGlyph.Checkmark);
			else if (ImageList != null && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count)
				ImageList.Draw(g, icon.Location, ImageIndex);
			StringFormat format = new StringFormat();
			format.HotkeyPrefix = HotkeyPrefix.Show;
			format.FormatFlags = StringFormatFlags.NoWrap;
			format.LineAlignment = StringAlignment.Center;
			Brush brush = !Enabled ? SystemBrushes.GrayText : selected ? SystemBrushes.HighlightText : SystemBrushes.MenuText;
			Rectangle text = TopLevel ? r : Rectangle.FromLTRB(r.Left + 24, r.Top, r.Right - 8, r.Bottom);
			if (TopLevel)
				format.Alignment = StringAlignment.Center;
			g.DrawString(Text, e.Font, brush, text, format);
			format.Alignment = StringAlignment.Far;
			g.DrawString(ShortcutText, e.Font, brush, text, format);
		}
	}
}

namespace DevExpress.XtraNavBar {
	/// <summary>
	/// A plain ListBox in this stub: styles, view and the other settings are only stored, and
	/// BeginInit and EndInit do nothing, whereas the library's NavBarControl draws its groups and
	/// links from them.
	/// </summary>
	public class NavBarControl : ListBox, ISupportInitialize {
		ViewStyleCollection styles = new ViewStyleCollection();
		public bool AllowSelectedLink { get; set; }
		public Cursor HotTrackedItemCursor { get; set; }
		public ViewStyleCollection Styles { get { return styles; } }
		public VSToolBoxViewInfoRegistrator View { get; set; }
		void ISupportInitialize.BeginInit() {
		}
		void ISupportInitialize.EndInit() {
		}
	}
}

namespace DevExpress.XtraNavBar.ViewInfo {
	/// <summary>Names the tool-box look of the navigation bar.</summary>
	public class VSToolBoxViewInfoRegistrator {
	}
}

namespace DevExpress.Utils {
	/// <summary>
	/// Only Center exists in this stub; the library's HorzAlignment also has Default, Near and Far,
	/// and its VertAlignment has Default, Top and Bottom.
	/// </summary>
	public enum HorzAlignment { Center }
	public enum VertAlignment { Center }
	/// <summary>Style option flags; the designer code passes them as a number.</summary>
	[Flags]
	public enum StyleOptions { }

	/// <summary>A named look of a navigation-bar element.</summary>
	public class ViewStyleEx {
		/// <summary>
		/// All arguments are dropped in this stub, so AddReplace stores styles that hold no
		/// colours, font or image.
		/// </summary>
		public ViewStyleEx(string name, string parentName, string elementName, StyleOptions options, bool useBackColor, bool useForeColor,
			bool useFont, HorzAlignment horzAlignment, VertAlignment vertAlignment, Image image, Color backColor, Color backColor2,
			Color foreColor, LinearGradientMode gradientMode) {
		}
	}

	public class ViewStyleCollection {
		Hashtable styles = new Hashtable();
		public void AddReplace(string name, ViewStyleEx style) {
			styles[name] = style;
		}
	}
}
