// Stands in for the DevExpress report designer's design panel (XRDesignPanel): holds the report being designed,
// shows its controls band by band, keeps the selection, loads and saves report files and carries out commands.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Design.Commands;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner {
	/// <summary>
	/// The designer keeps no undo history; every edit goes straight into the report.
	/// </summary>
	public class XRDesignPanel : Panel {
		const int Gap = 20, Caption = 18;
		const string Filter = "Report files (*.repx)|*.repx|All files (*.*)|*.*";
		MenuCommandService commands = new MenuCommandService(new ServiceContainer());
		List<XRControl> selection = new List<XRControl>();
		ReportState state;

		public XRDesignPanel() {
			AutoScroll = true;
			BackColor = SystemColors.AppWorkspace;
			DoubleBuffered = true;
			Dictionary<CommandID, Action> actions = new Dictionary<CommandID, Action>();
			actions[UICommands.OpenFile] = Open;
			actions[UICommands.SaveFile] = Save;
			actions[UICommands.SaveFileAs] = SaveReportAs;
			actions[UICommands.Exit] = delegate { };
			actions[StandardCommands.Delete] = Delete;
			actions[StandardCommands.SelectAll] = delegate { SelectControls(Report.Bands.SelectMany(b => b.Controls), false); };
			actions[FormattingCommands.Bold] = delegate { ToggleStyle(FontStyle.Bold); };
			actions[FormattingCommands.Italic] = delegate { ToggleStyle(FontStyle.Italic); };
			actions[FormattingCommands.Underline] = delegate { ToggleStyle(FontStyle.Underline); };
			actions[FormattingCommands.JustifyLeft] = delegate { Justify("Left"); };
			actions[FormattingCommands.JustifyCenter] = delegate { Justify("Center"); };
			actions[FormattingCommands.JustifyRight] = delegate { Justify("Right"); };
			actions[FormattingCommands.JustifyJustify] = delegate { Justify("Justify"); };
			foreach (KeyValuePair<CommandID, Action> a in actions)
				commands.AddCommand(new MenuCommand(delegate { if (Report != null) a.Value(); }, a.Key));
			// Cut, Copy, Paste, the color commands and the align, size, spacing, centering and
			// z-order commands are registered as not supported, so ExecuteCommand skips them and a
			// menu bound to them sees them as unsupported. The DevExpress designer carries all of
			// these out on the selected controls.
			CommandID[] unsupported = { StandardCommands.Cut, StandardCommands.Copy, StandardCommands.Paste,
				FormattingCommands.ForeColor, FormattingCommands.BackColor, StandardCommands.AlignLeft,
				StandardCommands.AlignHorizontalCenters, StandardCommands.AlignRight, StandardCommands.AlignTop,
				StandardCommands.AlignVerticalCenters, StandardCommands.AlignBottom, StandardCommands.AlignToGrid,
				StandardCommands.SizeToControlWidth, StandardCommands.SizeToControlHeight, StandardCommands.SizeToGrid,
				StandardCommands.SizeToControl, StandardCommands.HorizSpaceMakeEqual, StandardCommands.HorizSpaceIncrease,
				StandardCommands.HorizSpaceDecrease, StandardCommands.HorizSpaceConcatenate, StandardCommands.VertSpaceMakeEqual,
				StandardCommands.VertSpaceIncrease, StandardCommands.VertSpaceDecrease, StandardCommands.VertSpaceConcatenate,
				StandardCommands.CenterHorizontally, StandardCommands.CenterVertically, StandardCommands.BringToFront,
				StandardCommands.SendToBack };
			foreach (CommandID id in unsupported)
				commands.AddCommand(new MenuCommand(null, id) { Supported = false });
		}

		public event CommandIDEventHandler CommandExecute;
		public event ReportStateEventHandler ReportStateChanged;
		/// <summary>For the designer's windows: the report was opened or edited; the selection changed.</summary>
		internal event EventHandler ReportChanged, SelectionChanged;
		public XtraReport Report { get; private set; }
		public string FileName { get; set; } = "";
		internal List<XRControl> Selection { get { return selection; } }

		/// <summary>
		/// Only IMenuCommandService is answered by the panel itself. Other services, such as
		/// IDesignerHost, fall through to Control's GetService, which gives null unless the panel
		/// is sited. The DevExpress panel serves those designer services itself.
		/// </summary>
		public new object GetService(Type serviceType) {
			return serviceType == typeof(IMenuCommandService) ? commands : base.GetService(serviceType);
		}

		/// <summary>A CommandExecute handler that sets Handled has handled the command; otherwise the panel carries it out.</summary>
		public void ExecuteCommand(CommandID commandID) {
			CommandIDEventArgs e = new CommandIDEventArgs(commandID);
			if (CommandExecute != null)
				CommandExecute(this, e);
			if (e.Handled)
				return;
			MenuCommand command = commands.FindCommand(commandID);
			if (command != null && command.Supported)
				command.Invoke();
		}

		public void SetReportState(ReportState reportState) {
			state = reportState;
			UpdateChecks();
			AutoScrollMinSize = new Size(PageWidth() + 2 * Gap, Arrange().Select(i => i.Value.Bottom).DefaultIfEmpty(0).Max() + Gap);
			Invalidate();
			if (ReportChanged != null)
				ReportChanged(this, EventArgs.Empty);
			if (ReportStateChanged != null)
				ReportStateChanged(this, new ReportStateEventArgs(reportState));
		}

		public void OpenReport(XtraReport report) {
			Report = report;
			selection.Clear();
			SetReportState(ReportState.Opened);
			SelectControls(new XRControl[0], false);
		}

		public void OpenReport(string fileName) {
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			XtraReport report = new XtraReport();
			Read(report, doc.DocumentElement);
			FileName = fileName;
			OpenReport(report);
		}

		public void SaveReport(string fileName) {
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(Write(doc, Report, "XtraReport"));
			doc.Save(fileName);
			FileName = fileName;
			SetReportState(ReportState.Saved);
		}

		public void SaveReportAs() {
			using (SaveFileDialog dialog = new SaveFileDialog()) {
				dialog.Filter = Filter;
				dialog.FileName = FileName;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					SaveReport(dialog.FileName);
			}
		}

		/// <summary>Asks whether to save a changed report; Cancel also when the user gave up choosing a file.</summary>
		public DialogResult SaveChangedReport() {
			if (state != ReportState.Changed)
				return DialogResult.OK;
			DialogResult answer = MessageBox.Show(this, "The report has been changed. Save the changes?",
				ReportLocalizer.GetString(ReportStringId.UD_FormCaption), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (answer == DialogResult.Yes) {
				Save();
				if (state == ReportState.Changed)
					return DialogResult.Cancel;
			}
			return answer;
		}

		void Open() {
			using (OpenFileDialog dialog = new OpenFileDialog()) {
				dialog.Filter = Filter;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					OpenReport(dialog.FileName);
			}
		}

		void Save() {
			if (FileName == "")
				SaveReportAs();
			else
				SaveReport(FileName);
		}

		void Delete() {
			Edit(c => c.Parent.Controls.Remove(c));
			SelectControls(new XRControl[0], false);
		}

		void ToggleStyle(FontStyle style) {
			bool on = !selection.All(c => (c.Font.Style & style) != 0);
			Edit(c => c.Font = new Font(c.Font, on ? c.Font.Style | style : c.Font.Style & ~style));
		}

		/// <summary>Sets the horizontal part of the alignment (Left, Center, Right, Justify) and keeps the vertical one.</summary>
		void Justify(string horizontal) {
			Edit(c => c.TextAlignment = (TextAlignment)Enum.Parse(typeof(TextAlignment), Vertical(c.TextAlignment) + horizontal));
		}

		void Edit(Action<XRControl> change) {
			if (selection.Count == 0)
				return;
			foreach (XRControl c in selection.ToList())
				change(c);
			SetReportState(ReportState.Changed);
		}

		internal void SelectControls(IEnumerable<XRControl> controls, bool add) {
			List<XRControl> chosen = controls.ToList();
			if (!add)
				selection.Clear();
			selection.AddRange(chosen.Except(selection));
			UpdateChecks();
			Invalidate();
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		/// <summary>The formatting commands are checked as the first selected control is formatted.</summary>
		void UpdateChecks() {
			XRControl c = selection.FirstOrDefault();
			FontStyle style = c == null ? FontStyle.Regular : c.Font.Style;
			string horizontal = c == null ? "" : c.TextAlignment.ToString().Substring(Vertical(c.TextAlignment).Length);
			commands.FindCommand(FormattingCommands.Bold).Checked = (style & FontStyle.Bold) != 0;
			commands.FindCommand(FormattingCommands.Italic).Checked = (style & FontStyle.Italic) != 0;
			commands.FindCommand(FormattingCommands.Underline).Checked = (style & FontStyle.Underline) != 0;
			commands.FindCommand(FormattingCommands.JustifyLeft).Checked = horizontal == "Left";
			commands.FindCommand(FormattingCommands.JustifyCenter).Checked = horizontal == "Center";
			commands.FindCommand(FormattingCommands.JustifyRight).Checked = horizontal == "Right";
			commands.FindCommand(FormattingCommands.JustifyJustify).Checked = horizontal == "Justify";
		}

		static string Vertical(TextAlignment alignment) {
			string name = alignment.ToString();
			return name.StartsWith("Top") ? "Top" : name.StartsWith("Middle") ? "Middle" : "Bottom";
		}

		internal static IEnumerable<XRControl> Children(XRControl c) {
			XtraReport report = c as XtraReport;
			return report != null ? report.Bands.Cast<XRControl>() : c.Controls;
		}

		#region file format: one element per report, band or control, named by its kind
		/// <summary>
		/// The XML written here is this stub's own layout: one element per report, band or control,
		/// with Name, Text, Bounds, FontStyle and TextAlignment attributes. It is not the layout
		/// the DevExpress report serializer uses for .repx files, so files from either side are not
		/// interchangeable.
		/// </summary>
		XmlElement Write(XmlDocument doc, XRControl c, string kind) {
			XmlElement e = doc.CreateElement(kind);
			e.SetAttribute("Name", c.Name ?? "");
			e.SetAttribute("Text", c.Text ?? "");
			e.SetAttribute("Bounds", string.Join(",", c.Bounds.X, c.Bounds.Y, c.Bounds.Width, c.Bounds.Height));
			if (c.Parent == null || c.Font.Style != c.Parent.Font.Style)
				e.SetAttribute("FontStyle", c.Font.Style.ToString());
			if (c.Parent == null || c.TextAlignment != c.Parent.TextAlignment)
				e.SetAttribute("TextAlignment", c.TextAlignment.ToString());
			foreach (XRControl child in Children(c))
				e.AppendChild(Write(doc, child, child.GetType().Name));
			return e;
		}

		/// <summary>
		/// Only what Write stores comes back. Bindings, colors, data sources and scripts are
		/// dropped, which the DevExpress loader restores from a .repx file.
		/// </summary>
		void Read(XRControl c, XmlElement e) {
			c.Name = e.GetAttribute("Name");
			c.Text = e.GetAttribute("Text");
			int[] b = e.GetAttribute("Bounds").Split(',').Select(int.Parse).ToArray();
			c.Bounds = new Rectangle(b[0], b[1], b[2], b[3]);
			if (e.HasAttribute("FontStyle"))
				c.Font = new Font(c.Font, (FontStyle)Enum.Parse(typeof(FontStyle), e.GetAttribute("FontStyle")));
			if (e.HasAttribute("TextAlignment"))
				c.TextAlignment = (TextAlignment)Enum.Parse(typeof(TextAlignment), e.GetAttribute("TextAlignment"));
			foreach (XmlElement child in e.ChildNodes.OfType<XmlElement>()) {
				XRControl control = (XRControl)Activator.CreateInstance(typeof(XtraReport).Assembly.GetType(typeof(XtraReport).Namespace + "." + child.Name, true));
				if (control is Band)
					((XtraReport)c).Bands.Add((Band)control);
				else
					c.Controls.Add(control);
				Read(control, child);
			}
		}
		#endregion

		#region view: bands one under another, each under a caption strip; table rows and cells laid out as the report does
		int PageWidth() {
			int right = Report == null ? 0 : Report.Bands.SelectMany(b => b.Controls).Select(c => c.Bounds.Right).DefaultIfEmpty(0).Max();
			return Math.Max(Report != null && Report.Landscape ? 1000 : 650, right);
		}

		List<KeyValuePair<XRControl, Rectangle>> Arrange() {
			List<KeyValuePair<XRControl, Rectangle>> items = new List<KeyValuePair<XRControl, Rectangle>>();
			int top = Gap;
			foreach (Band band in Report == null ? Enumerable.Empty<Band>() : Report.Bands) {
				top += Caption;
				int height = Math.Max(band.Height, band.Controls.Select(c => c.Bounds.Bottom).DefaultIfEmpty(0).Max());
				items.Add(new KeyValuePair<XRControl, Rectangle>(band, new Rectangle(Gap, top, PageWidth(), height)));
				foreach (XRControl c in band.Controls)
					Place(items, c, new Rectangle(Gap + c.Location.X, top + c.Location.Y, c.Width, c.Height));
				top += height;
			}
			return items;
		}

		static void Place(List<KeyValuePair<XRControl, Rectangle>> items, XRControl c, Rectangle r) {
			items.Add(new KeyValuePair<XRControl, Rectangle>(c, r));
			bool table = c is XRTable;
			if (!table && !(c is XRTableRow))
				return;
			Func<XRControl, int> length = p => table ? p.Height : p.Width;
			int unsized = c.Controls.Count(p => length(p) <= 0);
			int share = unsized == 0 ? 0 : Math.Max(0, (table ? r.Height : r.Width) - c.Controls.Sum(length)) / unsized;
			int pos = table ? r.Y : r.X;
			foreach (XRControl p in c.Controls) {
				int len = length(p) > 0 ? length(p) : share;
				Place(items, p, table ? new Rectangle(r.X, pos, r.Width, len) : new Rectangle(pos, r.Y, len, r.Height));
				pos += len;
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			foreach (KeyValuePair<XRControl, Rectangle> item in Arrange()) {
				XRControl c = item.Key;
				Rectangle r = item.Value;
				if (c is Band) {
					g.FillRectangle(SystemBrushes.Control, r.X, r.Y - Caption, r.Width, Caption);
					g.DrawString(string.IsNullOrEmpty(c.Name) ? c.GetType().Name : c.Name, Font, SystemBrushes.ControlText, r.X + 4, r.Y - Caption + 3);
					g.FillRectangle(Brushes.White, r);
					continue;
				}
				g.DrawRectangle(Pens.Silver, r);
				XRBinding binding = c.DataBindings["Text"];
				string alignment = c.TextAlignment.ToString(), vertical = Vertical(c.TextAlignment);
				StringFormat format = new StringFormat();
				format.LineAlignment = vertical == "Top" ? StringAlignment.Near : vertical == "Middle" ? StringAlignment.Center : StringAlignment.Far;
				format.Alignment = alignment.EndsWith("Center") ? StringAlignment.Center : alignment.EndsWith("Right") ? StringAlignment.Far : StringAlignment.Near;
				using (Brush brush = new SolidBrush(c.ForeColor))
					g.DrawString(binding != null ? "[" + binding.DataMember + "]" : c.Text, c.Font, brush, r, format);
				if (selection.Contains(c))
					using (Pen pen = new Pen(SystemColors.Highlight, 2))
						g.DrawRectangle(pen, r);
			}
		}

		protected override void OnScroll(ScrollEventArgs se) {
			base.OnScroll(se);
			Invalidate();
		}

		/// <summary>A click selects the innermost control under the mouse; with Ctrl it adds it to the selection.</summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			// A mouse press only changes the selection. Controls cannot be dragged, resized or
			// dropped from a toolbox, as they can in the DevExpress designer.
			base.OnMouseDown(e);
			Focus();
			Point p = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
			XRControl hit = Arrange().Where(i => !(i.Key is Band) && i.Value.Contains(p)).Select(i => i.Key).LastOrDefault();
			SelectControls(hit == null ? new XRControl[0] : new[] { hit }, (ModifierKeys & Keys.Control) != 0);
		}
		#endregion
	}
}
