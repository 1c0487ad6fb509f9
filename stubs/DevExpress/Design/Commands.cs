// Stands in for the DevExpress report designer's command IDs (UICommands, FormattingCommands), its command and
// report-state events, DesignWindowType and the designer localizer.
using System;
using System.ComponentModel.Design;

namespace DevExpress.XtraReports.Design.Commands {
	public static class UICommands {
		static readonly Guid group = new Guid("035ea14a-490f-45cd-ba76-4f3916dbbcb6");
		public static readonly CommandID OpenFile = new CommandID(group, 1);
		public static readonly CommandID SaveFile = new CommandID(group, 2);
		public static readonly CommandID SaveFileAs = new CommandID(group, 3);
		public static readonly CommandID Exit = new CommandID(group, 4);
	}

	public static class FormattingCommands {
		static readonly Guid group = new Guid("6b873704-73be-4594-b080-58a009d4f3d0");
		public static readonly CommandID Bold = new CommandID(group, 1);
		public static readonly CommandID Italic = new CommandID(group, 2);
		public static readonly CommandID Underline = new CommandID(group, 3);
		public static readonly CommandID ForeColor = new CommandID(group, 4);
		public static readonly CommandID BackColor = new CommandID(group, 5);
		public static readonly CommandID JustifyLeft = new CommandID(group, 6);
		public static readonly CommandID JustifyCenter = new CommandID(group, 7);
		public static readonly CommandID JustifyRight = new CommandID(group, 8);
		public static readonly CommandID JustifyJustify = new CommandID(group, 9);
	}
}

namespace DevExpress.XtraReports.UserDesigner {
	public delegate void CommandIDEventHandler(object sender, CommandIDEventArgs e);

	public class CommandIDEventArgs : EventArgs {
		public CommandIDEventArgs(CommandID commandID) {
			CommandID = commandID;
		}
		public CommandID CommandID { get; private set; }
		public bool Handled { get; set; }
	}

	public enum ReportState { Opened, Changed, Saved }

	public delegate void ReportStateEventHandler(object sender, ReportStateEventArgs e);

	public class ReportStateEventArgs : EventArgs {
		public ReportStateEventArgs(ReportState reportState) {
			ReportState = reportState;
		}
		public ReportState ReportState { get; private set; }
	}

	[Flags]
	public enum DesignWindowType { FieldList = 1, PropertyGrid = 2, ReportExplorer = 4 }
}

namespace DevExpress.XtraReports.Localization {
	public enum ReportStringId { UD_FormCaption }

	public static class ReportLocalizer {
		/// <summary>
		/// Every id gives the same fixed caption in this stub, whereas the library's
		/// ReportLocalizer returns the string for the given id from the active localizer.
		/// </summary>
		public static string GetString(ReportStringId id) {
			return "XtraReport Designer";
		}
	}
}
