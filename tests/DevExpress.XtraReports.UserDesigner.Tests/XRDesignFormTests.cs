/*
 * Drives a report designer form end to end, with each test getting its own TestForm and a unique
 * temporary .repx path, both released in Dispose. NewReport builds a small report with a header
 * band, a detail band holding a bold right-aligned label and a one-row table. ShowWithReport shows
 * the form and opens that report so the panel has controls to select. Menu items are reached by
 * index paths from the form's main menu, and Popup refreshes a submenu's Enabled and Checked state
 * before tests read it. Describe flattens a control tree into a string so two reports can be
 * compared as text.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Design.Commands;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.XtraReports.UserDesigner.Tests {
	/// <summary>Drives XRDesignForm through its menus and public members under Xvfb (DISPLAY must be set).</summary>
	public class XRDesignFormTests : IDisposable {
		/// <summary>
		/// Subclasses the form only to expose its protected panel, field list, property grid and
		/// explorer to the assertions.
		/// </summary>
		class TestForm : XRDesignForm {
			public XRDesignPanel Panel { get { return xrDesignPanel; } }
			public Control FieldList { get { return designFieldList; } }
			public Control PropertyGrid { get { return designPropertyGrid; } }
			public Control Explorer { get { return designReportExplorer; } }
		}
		TestForm form = new TestForm();
		/// <summary>
		/// The Guid gives every test instance its own file, so saved reports from different tests
		/// never collide.
		/// </summary>
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".repx");

		public void Dispose() {
			form.Dispose();
			// File.Delete does not throw for a missing file, so tests that never save still
			// dispose without error.
			File.Delete(file);
		}

		static XtraReport NewReport() {
			XtraReport report = new XtraReport();
			DetailBand detail = new DetailBand();
			detail.Name = "Detail";
			detail.Height = 30;
			XRLabel label = new XRLabel();
			label.Name = "lblTitle";
			// The text mixes Cyrillic letters with ';', '=', ',' and a backslash, and Describe
			// includes Text, so all of these must survive the save and reopen round trip.
			label.Text = "Школы; a=b, c\\d";
			label.Bounds = new Rectangle(10, 5, 200, 20);
			// The bold style and MiddleRight alignment are what MenuStateFollowsCommands expects
			// to see checked.
			label.Font = new Font(label.Font, FontStyle.Bold);
			label.TextAlignment = TextAlignment.MiddleRight;
			XRTable table = new XRTable();
			table.Name = "xrTable1";
			table.Bounds = new Rectangle(0, 40, 300, 25);
			XRTableRow row = new XRTableRow();
			row.Name = "xrTableRow1";
			// Only the first cell gets an explicit width (40) and a text; the second cell is left
			// at its defaults.
			row.Cells.AddRange(new XRControl[] { new XRTableCell { Name = "Num", Width = 40, Text = "№" }, new XRTableCell { Name = "Quantity" } });
			table.Rows.Add(row);
			detail.Controls.AddRange(new XRControl[] { label, table });
			// The header band goes in before the detail band, and Describe lists bands in that
			// order for both reports.
			report.Bands.AddRange(new Band[] { new ReportHeaderBand { Name = "ReportHeader", Height = 15 }, detail });
			return report;
		}
		static string Describe(XRControl c) {
			// Each control becomes type name, name, text, bounds, font style and alignment, joined
			// with '|'.
			string self = string.Join("|", c.GetType().Name, c.Name, c.Text, c.Bounds, c.Font.Style, c.TextAlignment);
			XtraReport report = c as XtraReport;
			// Children follow in parentheses, joined with ';': a report recurses into its bands
			// and any other control into Controls. For example, the row becomes
			// 'XRTableRow|xrTableRow1|...(XRTableCell|Num|№|...();XRTableCell|Quantity|...())'.
			return self + "(" + string.Join(";", (report != null ? report.Bands.Cast<XRControl>() : c.Controls).Select(Describe)) + ")";
		}
		MenuItem Item(params int[] path) {
			Menu menu = form.Menu;
			// Each index descends one level, so Item(2, 3, 0) is the first child of the fourth
			// child of the third top-level menu.
			foreach (int i in path)
				menu = menu.MenuItems[i];
			return (MenuItem)menu;
		}
		void Popup(int root) {
			// OnPopup is non-public, so it is invoked by reflection on the top-level item; the
			// assertions read Enabled and Checked only after this call.
			typeof(MenuItem).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Item(root), new object[] { EventArgs.Empty });
		}
		XtraReport ShowWithReport() {
			XtraReport report = NewReport();
			form.Show();
			form.OpenReport(report);
			return report;
		}

		[Fact]
		public void SavedReportOpensWithSameBandsAndControls() {
			XtraReport report = NewReport();
			form.OpenReport(report);
			form.SaveReport(file);
			form.OpenReport(file);
			// NotSame proves the panel holds a freshly loaded report and not the object that was
			// saved.
			Assert.NotSame(report, form.Panel.Report);
			Assert.Equal(Describe(report), Describe(form.Panel.Report));
		}

		[Fact]
		public void MenuStateFollowsCommands() {
			ShowWithReport();
			form.Panel.ExecuteCommand(StandardCommands.SelectAll);
			Popup(2);
			Assert.True(Item(2, 3, 0).Enabled);	// Bold: supported, and the first selected label is bold
			Assert.True(Item(2, 3, 0).Checked);
			Assert.False(Item(2, 3, 1).Checked);	// Italic
			Assert.True(Item(2, 4, 2).Checked);	// Justify Right: the label is MiddleRight
			Assert.False(Item(2, 0).Enabled);	// Foreground Color: not supported
			Assert.False(Item(2, 2).Enabled);	// separator
			Assert.False(Item(2, 6, 0).Enabled);	// Align Lefts
			((IMenuCommandService)form.Panel.GetService(typeof(IMenuCommandService))).FindCommand(FormattingCommands.Bold).Enabled = false;
			// The Bold command was disabled through the panel's menu command service; the next
			// popup must show that, so menu state follows the command's Enabled flag.
			Popup(2);
			Assert.False(Item(2, 3, 0).Enabled);	// Bold: supported, but disabled
		}

		[Fact]
		public void MenuItemsRunPanelCommandsUnlessHandled() {
			XtraReport report = ShowWithReport();
			XRControl label = report.Bands["Detail"].Controls["lblTitle"];
			Item(1, 5).PerformClick();	// Select All
			Item(2, 3, 1).PerformClick();	// Italic
			Item(2, 4, 3).PerformClick();	// Justify Justify
			// Italic was added while the label stayed bold, so the command toggles one style
			// without clearing the other.
			Assert.True(label.Font.Italic && label.Font.Bold);
			Assert.Equal(TextAlignment.MiddleJustify, label.TextAlignment);
			// From here on the subscriber marks every command as handled, so the panel must not
			// apply Underline.
			form.Panel.CommandExecute += (s, e) => e.Handled = true;
			Item(2, 3, 2).PerformClick();	// Underline, handled by the subscriber
			Assert.False(label.Font.Underline);
		}

		[Fact]
		public void ExitClosesFormAndAsksToSaveChangedReport() {
			ShowWithReport();
			form.Panel.ExecuteCommand(StandardCommands.SelectAll);
			form.Panel.ExecuteCommand(FormattingCommands.Underline);
			// Exit on a changed report opens a modal prompt that blocks PerformClick. The modal
			// loop still services this timer, which fires every 300 ms and clicks Cancel on any
			// form other than the designer.
			Timer timer = new Timer { Interval = 300 };
			bool asked = false;
			timer.Tick += delegate {
				// ToList copies the open forms first, because clicking Cancel closes a form and
				// would change Application.OpenForms while it is being enumerated.
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) {
					asked = true;
					f.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
				}
			};
			timer.Start();
			// This is Exit on a report with unsaved changes: cancelling the prompt must leave the
			// form open.
			Item(0, 5).PerformClick();
			timer.Stop();
			Assert.True(asked);
			Assert.False(form.IsDisposed);
			// Once the report counts as saved there is nothing to ask, so the same Exit item
			// closes and disposes the form.
			form.Panel.SetReportState(ReportState.Saved);
			Item(0, 5).PerformClick();
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void LayoutSavedOnDisposeIsRestored() {
			form.Show();
			// Layout changes are made before Dispose so that the next instance has something to
			// restore.
			form.FieldList.Height = 123;
			form.Bounds = new Rectangle(20, 30, 800, 500);
			// The layout is stored while disposing, so this must happen before the second form is
			// created.
			form.Dispose();
			using (TestForm next = new TestForm()) {
				next.Show();
				Assert.Equal(123, next.FieldList.Height);
				Assert.Equal(new Rectangle(20, 30, 800, 500), next.Bounds);
			}
		}

		[Fact]
		public void SetWindowVisibilityShowsFlaggedAndHidesOthers() {
			form.Show();
			// Flagged windows take the given visibility and all others get the opposite: passing
			// FieldList with false hides the field list and shows the property grid and explorer.
			form.SetWindowVisibility(DesignWindowType.FieldList, false);
			Assert.False(form.FieldList.Visible);
			Assert.True(form.PropertyGrid.Visible && form.Explorer.Visible);
			form.SetWindowVisibility(DesignWindowType.PropertyGrid | DesignWindowType.ReportExplorer, false);
			Assert.True(form.FieldList.Visible);
			// Hiding the explorer must also hide its container, which is checked through Parent.
			Assert.False(form.PropertyGrid.Visible || form.Explorer.Visible || form.Explorer.Parent.Visible);
		}

		[Fact]
		public void ReportStateReachesSubscribersAndMarksTitle() {
			string states = "";
			// Each event appends its state name, building the sequence asserted at the end.
			form.ReportStateChanged += (s, e) => states += e.ReportState + " ";
			ShowWithReport();
			form.SaveReport(file);
			// After a save, the title is the fixed prefix followed by the saved path.
			Assert.Equal("XtraReport Designer - " + file, form.Text);
			form.Panel.ExecuteCommand(StandardCommands.SelectAll);
			form.Panel.ExecuteCommand(StandardCommands.Delete);
			Assert.Empty(form.Panel.Report.Bands["Detail"].Controls);
			// Deleting every control changes the report, and a changed report gets '*' appended to
			// its title.
			Assert.EndsWith("*", form.Text);
			// The save command writes to the last path and clears the mark, restoring the plain
			// title.
			form.Panel.ExecuteCommand(UICommands.SaveFile);
			Assert.Equal("XtraReport Designer - " + file, form.Text);
			// Opened comes from OpenReport, and Saved appears once per save. Changed appears only
			// once, even though the delete removed two controls.
			Assert.Equal("Opened Saved Changed Saved ", states);
		}
	}
}
