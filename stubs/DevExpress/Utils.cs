// Stands in for the DevExpress.Utils enums and appearance objects the grid's designer code sets.
using System.Drawing;

namespace DevExpress.Utils {
	public enum DefaultBoolean { True, False }
	/// <summary>
	/// Only Wrap is offered; DevExpress's WordWrap also has Default and NoWrap.
	/// </summary>
	public enum WordWrap { Wrap }

	public class AppearanceObject {
		AppearanceOptions options = new AppearanceOptions();
		TextOptions textOptions = new TextOptions();
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Font Font { get; set; }
		public AppearanceOptions Options { get { return options; } }
		public TextOptions TextOptions { get { return textOptions; } }
	}

	public class AppearanceOptions {
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions {
		public WordWrap WordWrap { get; set; }
	}
}
