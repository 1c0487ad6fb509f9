/*
 * Two event-argument types each wrap one object, a Page or a PrintDocument, which is set once
 * through an internal constructor and then only read by event handlers through a getter.
 */
using System;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting {
	public class PageEventArgs : EventArgs {
		Page page;
		public Page Page { get { return page; } }
		internal PageEventArgs(Page page) {
			this.page = page;
		}
	}
	public class PrintDocumentEventArgs : EventArgs {
		PrintDocument printDocument;
		public PrintDocument PrintDocument { get { return printDocument; } }
		internal PrintDocumentEventArgs(PrintDocument printDocument) {
			this.printDocument = printDocument;
		}
	}
}
