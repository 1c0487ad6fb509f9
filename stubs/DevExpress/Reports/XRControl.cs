// Stands in for the DevExpress XtraReports report controls: XRControl, XRLabel, XRTable and its rows and cells, bindings, summaries.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI {
	/// <summary>
	/// Only Sum is offered here, while the DevExpress SummaryFunc also has functions such as Avg,
	/// Count, Min and Max.
	/// </summary>
	public enum SummaryFunc { Sum }
	/// <summary>
	/// This stub has no Page value, which the DevExpress SummaryRunning has for totals that reset
	/// on each page.
	/// </summary>
	public enum SummaryRunning { None, Group, Report }

	public class XRControl : Component {
		Font font;
		Color foreColor;
		TextAlignment? alignment;
		BorderSide? borders;
		XRControlCollection controls;
		XRBindingCollection dataBindings = new XRBindingCollection();
		public XRControl() {
			controls = new XRControlCollection(this);
			Visible = true;
			Text = "";
		}
		public string Name { get; set; }
		public virtual string Text { get; set; }
		public bool Visible { get; set; }
		public XRControl Parent { get; internal set; }
		public XRControlCollection Controls { get { return controls; } }
		public XRBindingCollection DataBindings { get { return dataBindings; } }
		public Point Location { get; set; }
		public Size Size { get; set; }
		public Rectangle Bounds {
			get { return new Rectangle(Location, Size); }
			set { Location = value.Location; Size = value.Size; }
		}
		public int Width { get { return Size.Width; } set { Size = new Size(value, Size.Height); } }
		public int Height { get { return Size.Height; } set { Size = new Size(Size.Width, value); } }
		/// <summary>Unset font, text colour, alignment and borders come from the parent, as in the designer.</summary>
		public Font Font {
			get { return font ?? (Parent != null ? Parent.Font : new Font("Times New Roman", 9.75F)); }
			set { font = value; }
		}
		public Color ForeColor {
			get { return !foreColor.IsEmpty ? foreColor : Parent != null ? Parent.ForeColor : Color.Black; }
			set { foreColor = value; }
		}
		public TextAlignment TextAlignment {
			get { return alignment ?? (Parent != null ? Parent.TextAlignment : TextAlignment.TopLeft); }
			set { alignment = value; }
		}
		public BorderSide Borders {
			get { return borders ?? (Parent != null ? Parent.Borders : BorderSide.None); }
			set { borders = value; }
		}
	}

	public class XRControlCollection : Collection<XRControl> {
		XRControl owner;
		internal XRControlCollection(XRControl owner) {
			this.owner = owner;
		}
		public XRControl this[string name] {
			get {
				foreach (XRControl c in this)
					if (c.Name == name)
						return c;
				return null;
			}
		}
		public void AddRange(XRControl[] controls) {
			foreach (XRControl c in controls)
				Add(c);
		}
		protected override void InsertItem(int index, XRControl item) {
			item.Parent = owner;
			base.InsertItem(index, item);
		}
	}

	public class XRLabel : XRControl {
		XRSummary summary = new XRSummary();
		public XRSummary Summary {
			get { return summary; }
			set { summary = value ?? new XRSummary(); }
		}
	}

	public class XRTable : XRControl {
		public XRControlCollection Rows { get { return Controls; } }
	}

	public class XRTableRow : XRControl {
		public XRControlCollection Cells { get { return Controls; } }
	}

	public class XRTableCell : XRLabel {
	}

	public class XRBinding {
		public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null) {
		}
		public XRBinding(string propertyName, object dataSource, string dataMember, string formatString) {
			PropertyName = propertyName;
			DataSource = dataSource;
			DataMember = dataMember;
			FormatString = formatString;
		}
		public string PropertyName { get; private set; }
		public object DataSource { get; private set; }
		public string DataMember { get; private set; }
		public string FormatString { get; private set; }
	}

	public class XRBindingCollection : Collection<XRBinding> {
		internal XRBinding this[string propertyName] {
			get {
				foreach (XRBinding b in this)
					if (b.PropertyName == propertyName)
						return b;
				return null;
			}
		}
	}

	public class XRSummary {
		public XRSummary() {
		}
		public XRSummary(SummaryRunning running, SummaryFunc func, string formatString) {
			Running = running;
			Func = func;
			FormatString = formatString;
		}
		public SummaryFunc Func { get; set; }
		public SummaryRunning Running { get; set; }
		public string FormatString { get; set; }
	}
}
