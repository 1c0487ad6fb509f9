/*
 * The form hosts one report design panel and several tool windows bound to it, and sends menu
 * clicks, service requests and file operations to that panel. The constructor builds the controls,
 * copies both toolbars' images into one image list, maps commands to icon positions and to menu
 * items, and stores each item's command in its Tag. Clicking an item asks the panel to execute
 * that command. The panel's CommandExecute event is routed to ExecuteCommand, where derived forms
 * can claim a command. Menu enabled and checked states are read from the menu command service each
 * time a top-level menu opens. The window layout is read from the registry on load and written on
 * dispose, and the title follows the report's saved or changed state.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.Design.Commands;
using DevExpress.XtraNavBar.ViewInfo;
using DevExpress.XtraNavBar;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Localization;

namespace DevExpress.XtraReports.UserDesigner {
	/// <summary>
	/// Main window of the report designer. Menus, toolbars, toolbox, field list, property grid and
	/// report explorer all work on the one xrDesignPanel, which also supplies services to this
	/// form.
	/// </summary>
	public class XRDesignForm : Form, IServiceProvider {
		/// <summary>
		/// Becomes the form's Menu in InitializeComponent. Its top-level items are the only ones
		/// that get the Popup handler that refreshes menu state.
		/// </summary>
		private MainMenu mainMenu;
		/// <summary>
		/// File, Edit and Format are the three top-level menus. Each one's Popup event refreshes
		/// the enabled and checked state of every item below it.
		/// </summary>
		private DevExpress.XtraReports.Design.XtraMenuItem miFile;
		private DevExpress.XtraReports.Design.XtraMenuItem miOpen;
		private DevExpress.XtraReports.Design.XtraMenuItem miSeparator1;
		private DevExpress.XtraReports.Design.XtraMenuItem miSave;
		private DevExpress.XtraReports.Design.XtraMenuItem miSaveAs;
		private DevExpress.XtraReports.Design.XtraMenuItem miSeparator2;
		private DevExpress.XtraReports.Design.XtraMenuItem miExit;
		/// <summary>
		/// Holds the report explorer docked at the top, rightSplitter under it and the property
		/// grid filling the rest. SetWindowVisibility can hide the whole panel.
		/// </summary>
		private Panel pnlRightContainer;
		/// <summary>
		/// Holds the field list docked at the top, leftSplitter under it and the toolbox filling
		/// the rest.
		/// </summary>
		private Panel pnlLeftContainer;
		private Panel pnFormatting;
		private Splitter rightVertSplitter;
		private Splitter leftVertSplitter;
		/// <summary>
		/// Every tool window's XRDesignPanel property points at this panel. It is also this form's
		/// service provider, file name holder and command executor.
		/// </summary>
		protected XRDesignPanel xrDesignPanel;
		protected XRDesignPropertyGrid designPropertyGrid;
		protected XRDesignReportExplorer designReportExplorer;
		protected XRDesignToolBox designToolBox;
		protected XRDesignFieldList designFieldList;
		protected XRDesignFormattingToolBar designFormattingToolBar;
		protected XRDesignToolBar designToolBar;
		private DevExpress.XtraReports.Design.XtraMenuItem menuItem4;
		private DevExpress.XtraReports.Design.XtraMenuItem miFormat;
		private DevExpress.XtraReports.Design.XtraMenuItem miForeColor;
		private DevExpress.XtraReports.Design.XtraMenuItem miBackColor;
		private DevExpress.XtraReports.Design.XtraMenuItem miFont;
		private DevExpress.XtraReports.Design.XtraMenuItem miFontBold;
		private DevExpress.XtraReports.Design.XtraMenuItem miFontItalic;
		private DevExpress.XtraReports.Design.XtraMenuItem miFontUnderline;
		private DevExpress.XtraReports.Design.XtraMenuItem miJustify;
		private DevExpress.XtraReports.Design.XtraMenuItem miJustifyLeft;
		private DevExpress.XtraReports.Design.XtraMenuItem miJustifyCenter;
		private DevExpress.XtraReports.Design.XtraMenuItem miJustifyRight;
		private DevExpress.XtraReports.Design.XtraMenuItem miJustifyJustify;
		private DevExpress.XtraReports.Design.XtraMenuItem menuItem1;
		private DevExpress.XtraReports.Design.XtraMenuItem miAlign;
		private DevExpress.XtraReports.Design.XtraMenuItem miAlignLefts;
		private DevExpress.XtraReports.Design.XtraMenuItem miAlignCenters;
		private DevExpress.XtraReports.Design.XtraMenuItem miAlignRights;
		private DevExpress.XtraReports.Design.XtraMenuItem menuItem2;
		private DevExpress.XtraReports.Design.XtraMenuItem miAlignTops;
		private DevExpress.XtraReports.Design.XtraMenuItem miAlignMiddles;
		private DevExpress.XtraReports.Design.XtraMenuItem miAlignBottoms;
		private DevExpress.XtraReports.Design.XtraMenuItem menuItem7;
		private DevExpress.XtraReports.Design.XtraMenuItem miAlignToGrid;
		private DevExpress.XtraReports.Design.XtraMenuItem miMakeSameSize;
		private DevExpress.XtraReports.Design.XtraMenuItem miMakeSameWidth;
		private DevExpress.XtraReports.Design.XtraMenuItem miSizeToGrid;
		private DevExpress.XtraReports.Design.XtraMenuItem miMakeSameHeight;
		private DevExpress.XtraReports.Design.XtraMenuItem miBoth;
		private DevExpress.XtraReports.Design.XtraMenuItem menuItem3;
		private DevExpress.XtraReports.Design.XtraMenuItem miHorzSpacing;
		private DevExpress.XtraReports.Design.XtraMenuItem miHorzMakeEqual;
		private DevExpress.XtraReports.Design.XtraMenuItem miHorzIncrease;
		private DevExpress.XtraReports.Design.XtraMenuItem miHorzDecrease;
		private DevExpress.XtraReports.Design.XtraMenuItem miHorzRemove;
		private DevExpress.XtraReports.Design.XtraMenuItem miVertSpacing;
		private DevExpress.XtraReports.Design.XtraMenuItem miVertMakeEqual;
		private DevExpress.XtraReports.Design.XtraMenuItem miVertIncrease;
		private DevExpress.XtraReports.Design.XtraMenuItem miVertDecrease;
		private DevExpress.XtraReports.Design.XtraMenuItem miVertRemove;
		private DevExpress.XtraReports.Design.XtraMenuItem menuItem5;
		private DevExpress.XtraReports.Design.XtraMenuItem miCenterInForm;
		private DevExpress.XtraReports.Design.XtraMenuItem miCenterHorz;
		private DevExpress.XtraReports.Design.XtraMenuItem miCenterVert;
		private DevExpress.XtraReports.Design.XtraMenuItem menuItem6;
		private DevExpress.XtraReports.Design.XtraMenuItem miOrder;
		private DevExpress.XtraReports.Design.XtraMenuItem miBringToFront;
		private DevExpress.XtraReports.Design.XtraMenuItem miSendToBack;
		private DevExpress.XtraReports.Design.XtraMenuItem miEdit;
		private DevExpress.XtraReports.Design.XtraMenuItem menuItem12;
		private DevExpress.XtraReports.Design.XtraMenuItem miCut;
		private DevExpress.XtraReports.Design.XtraMenuItem miCopy;
		private DevExpress.XtraReports.Design.XtraMenuItem miPaste;
		private DevExpress.XtraReports.Design.XtraMenuItem miDelete;
		private DevExpress.XtraReports.Design.XtraMenuItem miSelectAll;
		/// <summary>
		/// Docked to the bottom at 6 pixels high, so the side panels and the design panel end above
		/// it.
		/// </summary>
		private Panel dummyPanel;
		private Splitter rightSplitter;
		private Splitter leftSplitter;

		/// <summary>
		/// Service requests go to the design panel, so this form exposes the same services (such as
		/// IMenuCommandService) as the panel.
		/// </summary>
		object IServiceProvider.GetService(System.Type serviceType) {
			// Relies on xrDesignPanel, which InitializeComponent creates first thing in the
			// constructor.
			return xrDesignPanel.GetService(serviceType);
		}
		/// <summary>
		/// Key for the handler in the inherited Events list, so the event costs no field while
		/// nobody subscribes.
		/// </summary>
		private static readonly object ReportStateChangedEvent = new object();
		/// <summary>
		/// Raised from xrDesignPanel_ReportStateChanged, so it passes on the panel's state changes
		/// with this form as the sender.
		/// </summary>
		[
		Description("Occurs if the state of the report edited in this XRDesignForm has changed. A list of the report's possible states is represented by the ReportState enumeration.")
		]
		public event ReportStateEventHandler ReportStateChanged {
			add { Events.AddHandler(ReportStateChangedEvent, value); }
			remove { Events.RemoveHandler(ReportStateChangedEvent, value); }
		}
		/// <summary>
		/// Events returns the combined delegate stored under the key, or null when there are no
		/// subscribers.
		/// </summary>
		protected virtual void OnReportStateChanged(ReportStateEventArgs e) {
			ReportStateEventHandler handler = (ReportStateEventHandler)Events[ReportStateChangedEvent];
			if(handler != null) handler(this, e);
		}

		[
		Description("Gets or sets the path (including the file name) where the report currently being edited in the user designer will be saved. A report's configuration is usually saved to a REPX file.")
		]
		public string FileName {
			// No copy of the name is kept in the form. The panel's value is the one UpdateText
			// checks on disk.
			get { return xrDesignPanel.FileName; }
			set { xrDesignPanel.FileName = value; }
		}
		/// <summary>
		/// Windows flagged in hiddenWindows get the given visibility, and the unflagged ones get
		/// the opposite. For example, FieldList with false hides the field list and shows the other
		/// two.
		/// </summary>
		public void SetWindowVisibility(DesignWindowType hiddenWindows, bool visible) {
			// The field list and leftSplitter always get the same value, so the splitter never
			// stays visible next to a hidden list.
			designFieldList.Visible = leftSplitter.Visible = (hiddenWindows & DesignWindowType.FieldList) != 0 ? visible : !visible;
			designPropertyGrid.Visible = rightSplitter.Visible = (hiddenWindows & DesignWindowType.PropertyGrid) != 0 ? visible : !visible;
			designReportExplorer.Visible = rightSplitter.Visible = (hiddenWindows & DesignWindowType.ReportExplorer) != 0 ? visible : !visible;
			
			// Once the property grid is hidden, the explorer fills the right panel instead of
			// keeping its docked top height of 160.
			if((hiddenWindows & DesignWindowType.PropertyGrid) != 0 && !visible) {
				// Moving the explorer to the front of the container's z-order means it is docked
				// last, so Fill gives it whatever space is left over.
				designReportExplorer.BringToFront();
				designReportExplorer.Dock = DockStyle.Fill;
			}
			// The right panel and its splitter take the given visibility only when both the
			// property grid and the explorer are flagged; otherwise they take the opposite.
			pnlRightContainer.Visible = rightVertSplitter.Visible = (hiddenWindows & DesignWindowType.PropertyGrid) != 0 && (hiddenWindows & DesignWindowType.ReportExplorer) != 0 ? visible : !visible;
		}
		/// <summary>
		/// Maps each CommandID to its menu item. InitMenuItems fills it, and
		/// UnSubscribeMenuItemEvents walks it again to detach the same Click handlers.
		/// </summary>
		private Hashtable menuCommands = new Hashtable();
		/// <summary>
		/// Maps each CommandID to a boxed int index into imageList. Commands without an entry get
		/// no menu icon.
		/// </summary>
		private Hashtable commandBitmaps = new Hashtable();
		/// <summary>
		/// Owned by this form: filled from both toolbars and disposed in Dispose(true).
		/// </summary>
		private ImageList imageList = new ImageList();
		/// <summary>
		/// The image list must be filled before PrepareBitmaps and InitMenuItems, because the menu
		/// items store indices into it.
		/// </summary>
		public XRDesignForm() {
			// Must run first, because the panel and the toolbars used in the next lines are
			// created here.
			InitializeComponent();
			// Detached in Dispose by passing an equal delegate.
			xrDesignPanel.CommandExecute += new CommandIDEventHandler(OnCommandExecute);
			
			FillImageList();
			PrepareBitmaps();
			InitMenuItems();
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				// A delegate for the same method and target counts as equal, so this removes the
				// handler added in the constructor.
				xrDesignPanel.CommandExecute -= new CommandIDEventHandler(OnCommandExecute);
				// The layout is written while the child controls still hold their current bounds.
				SaveLayout();
				// Set to null after disposal, so a second Dispose(true) skips this block.
				if(imageList != null) {
					imageList.Dispose();
					imageList = null;
				}
			}
			UnSubscribeMenuItemEvents();
			base.Dispose(disposing);
		}
		/// <summary>
		/// Images are appended in a fixed order: main toolbar first, then formatting toolbar. The
		/// indices in PrepareBitmaps count across both lists in that order.
		/// </summary>
		private void FillImageList() {
			// The main toolbar's images are added first and take positions 0 and up.
			foreach(Image image in designToolBar.ImageList.Images) {
				imageList.Images.Add(image);
			}
			// If the main toolbar has N images, the first formatting image lands at index N.
			foreach(Image image in designFormattingToolBar.ImageList.Images)
				imageList.Images.Add(image);
			// Magenta pixels in these images are drawn as transparent.
			imageList.TransparentColor = Color.Magenta;
			imageList.ImageSize = new Size(16, 16);
		}
		/// <summary>
		/// Maps each command to a position in imageList. The positions follow the toolbar image
		/// order exactly, so adding, removing or reordering a toolbar image shifts every later
		/// entry.
		/// </summary>
		private void PrepareBitmaps() {
			// Each i++ stores the current value and then advances the counter, so OpenFile gets 0,
			// SaveFile 1, Cut 2, Copy 3 and Paste 4.
			int i = 0;
			commandBitmaps[UICommands.OpenFile] = i++;
			commandBitmaps[UICommands.SaveFile] = i++;
			commandBitmaps[StandardCommands.Cut] = i++;
			commandBitmaps[StandardCommands.Copy] = i++;
			commandBitmaps[StandardCommands.Paste] = i++;
			// Two toolbar images have no menu command here, so their positions are skipped to keep
			// later indices aligned.
			i += 2;
			// After Paste takes 4, the counter is 5, and skipping two makes it 7, so AlignToGrid
			// gets 7.
			commandBitmaps[StandardCommands.AlignToGrid] = i++;

			commandBitmaps[StandardCommands.AlignLeft] = i++;
			commandBitmaps[StandardCommands.AlignHorizontalCenters] = i++;
			commandBitmaps[StandardCommands.AlignRight] = i++;

			commandBitmaps[StandardCommands.AlignTop] = i++;
			commandBitmaps[StandardCommands.AlignVerticalCenters] = i++;
			commandBitmaps[StandardCommands.AlignBottom] = i++;

			// The order follows the images, not the menu: width 14, grid 15, height 16, both 17.
			commandBitmaps[StandardCommands.SizeToControlWidth] = i++;
			commandBitmaps[StandardCommands.SizeToGrid] = i++;
			commandBitmaps[StandardCommands.SizeToControlHeight] = i++;
			commandBitmaps[StandardCommands.SizeToControl] = i++;
			commandBitmaps[StandardCommands.HorizSpaceMakeEqual] = i++;
			commandBitmaps[StandardCommands.HorizSpaceIncrease] = i++;
			commandBitmaps[StandardCommands.HorizSpaceDecrease] = i++;
			commandBitmaps[StandardCommands.HorizSpaceConcatenate] = i++;

			commandBitmaps[StandardCommands.VertSpaceMakeEqual] = i++;
			commandBitmaps[StandardCommands.VertSpaceIncrease] = i++;
			commandBitmaps[StandardCommands.VertSpaceDecrease] = i++;
			commandBitmaps[StandardCommands.VertSpaceConcatenate] = i++;

			commandBitmaps[StandardCommands.CenterHorizontally] = i++;
			commandBitmaps[StandardCommands.CenterVertically] = i++;

			// BringToFront gets 28 and SendToBack 29, the last main toolbar positions used by this
			// map.
			commandBitmaps[StandardCommands.BringToFront] = i++;
			commandBitmaps[StandardCommands.SendToBack] = i++;


			// From here on the indices run into the formatting toolbar's images, which follow the
			// main toolbar's in imageList.
			commandBitmaps[FormattingCommands.Bold] = i++;
			// Italic is 31 and Underline 32, after Bold at 30. Bold lines up with the first
			// formatting image only when the main toolbar adds exactly 30 images.
			commandBitmaps[FormattingCommands.Italic] = i++;
			commandBitmaps[FormattingCommands.Underline] = i++;
			
			commandBitmaps[FormattingCommands.ForeColor] = i++;
			commandBitmaps[FormattingCommands.BackColor] = i++;
			
			commandBitmaps[FormattingCommands.JustifyLeft] = i++;
			commandBitmaps[FormattingCommands.JustifyCenter] = i++;
			commandBitmaps[FormattingCommands.JustifyRight] = i++;
			// JustifyJustify is the last entry, at 38.
			commandBitmaps[FormattingCommands.JustifyJustify] = i++;
		}
		/// <summary>
		/// Must run after PrepareBitmaps, because the icon lookup below reads commandBitmaps.
		/// </summary>
		private void InitMenuItems() {
			// The map is rebuilt from scratch, so it holds only the pairs listed below.
			menuCommands.Clear();
			menuCommands[UICommands.SaveFile] = miSave;
			// Save As, Delete, Select All and Exit have no commandBitmaps entry, so their items
			// get no icon from this map.
			menuCommands[UICommands.SaveFileAs] = miSaveAs;
			menuCommands[UICommands.OpenFile] = miOpen;
			// Exit reaches this form's ExecuteCommand override when it arrives through
			// CommandExecute, which closes the form.
			menuCommands[UICommands.Exit] = miExit;

			menuCommands[StandardCommands.Cut] = miCut;
			menuCommands[StandardCommands.Copy] = miCopy;
			menuCommands[StandardCommands.Paste] = miPaste;
			menuCommands[StandardCommands.Delete] = miDelete;
			menuCommands[StandardCommands.SelectAll] = miSelectAll;
			menuCommands[FormattingCommands.ForeColor] = miForeColor;
			menuCommands[FormattingCommands.BackColor] = miBackColor;
			menuCommands[FormattingCommands.Bold] = miFontBold;
			menuCommands[FormattingCommands.Italic] = miFontItalic;
			menuCommands[FormattingCommands.Underline] = miFontUnderline;
			menuCommands[FormattingCommands.JustifyLeft] = miJustifyLeft;
			menuCommands[FormattingCommands.JustifyCenter] = miJustifyCenter;
			menuCommands[FormattingCommands.JustifyRight] = miJustifyRight;
			menuCommands[FormattingCommands.JustifyJustify] = miJustifyJustify;
			menuCommands[StandardCommands.AlignLeft] = miAlignLefts;
			menuCommands[StandardCommands.AlignHorizontalCenters] = miAlignCenters;
			menuCommands[StandardCommands.AlignRight] = miAlignRights;
			menuCommands[StandardCommands.AlignTop] = miAlignTops;
			menuCommands[StandardCommands.AlignVerticalCenters] = miAlignMiddles;
			menuCommands[StandardCommands.AlignBottom] = miAlignBottoms;
			menuCommands[StandardCommands.AlignToGrid] = miAlignToGrid;
			menuCommands[StandardCommands.SizeToControlWidth] = miMakeSameWidth;
			menuCommands[StandardCommands.SizeToControlHeight] = miMakeSameHeight;

			menuCommands[StandardCommands.SizeToGrid] = miSizeToGrid;
			menuCommands[StandardCommands.SizeToControl] = miBoth;
			menuCommands[StandardCommands.HorizSpaceMakeEqual] = miHorzMakeEqual;
			menuCommands[StandardCommands.HorizSpaceIncrease] = miHorzIncrease;
			menuCommands[StandardCommands.HorizSpaceDecrease] = miHorzDecrease;
			menuCommands[StandardCommands.HorizSpaceConcatenate] = miHorzRemove;
			menuCommands[StandardCommands.VertSpaceMakeEqual] = miVertMakeEqual;
			menuCommands[StandardCommands.VertSpaceIncrease] = miVertIncrease;
			menuCommands[StandardCommands.VertSpaceDecrease] = miVertDecrease;
			menuCommands[StandardCommands.VertSpaceConcatenate] = miVertRemove;
			menuCommands[StandardCommands.CenterHorizontally] = miCenterHorz;
			menuCommands[StandardCommands.CenterVertically] = miCenterVert;
			menuCommands[StandardCommands.BringToFront] = miBringToFront;
			menuCommands[StandardCommands.SendToBack] = miSendToBack;
			

			// Each item carries its CommandID in Tag, and both click handling and state updates
			// read it from there. Only commands that have an entry in commandBitmaps get an icon.
			foreach(CommandID commandID in menuCommands.Keys) {
				// The as cast skips any value that is not an XtraMenuItem instead of throwing.
				DevExpress.XtraReports.Design.XtraMenuItem item = menuCommands[commandID] as DevExpress.XtraReports.Design.XtraMenuItem;
				if(item != null) {
					item.Tag = commandID;
					item.Click += new EventHandler(mi_Click);
					// The Hashtable indexer returns null for a missing key, which is how a command
					// without an icon is detected.
					object index = commandBitmaps[commandID];
					if(index != null) {
						item.ImageList = imageList;
						// Unboxes the int stored by PrepareBitmaps. This replaces any ImageIndex
						// set in InitializeComponent.
						item.ImageIndex = (int)index;
					}
				}
			}
			// State is refreshed each time a top-level menu opens, so items always reflect the
			// current selection when shown.
			foreach(MenuItem rootItem in mainMenu.MenuItems) {
				// One handler on each top-level item refreshes the whole subtree below it.
				rootItem.Popup += new EventHandler(mi_UpdateState);
			}
		}
		/// <summary>
		/// Undoes the subscriptions made in InitMenuItems, walking the same map and the same
		/// top-level items.
		/// </summary>
		private void UnSubscribeMenuItemEvents() {
			foreach(object commandID in menuCommands.Keys) {
				DevExpress.XtraReports.Design.XtraMenuItem item = menuCommands[commandID] as DevExpress.XtraReports.Design.XtraMenuItem;
				if(item != null) {
					item.Click -= new EventHandler(mi_Click);
				}
			}
			foreach(MenuItem rootItem in mainMenu.MenuItems) {
				rootItem.Popup -= new EventHandler(mi_UpdateState);
			}
		}
		/// <summary>
		/// These methods forward to the panel and do no extra work here.
		/// </summary>
		public void OpenReport(XtraReport report) {
			xrDesignPanel.OpenReport(report);
		}
		public void OpenReport(string fileName) {
			xrDesignPanel.OpenReport(fileName);
		}
		public void SaveReport(string fileName) {
			xrDesignPanel.SaveReport(fileName);
		}
		public void SaveReportAs() {
			xrDesignPanel.SaveReportAs();
		}
		/// <summary>
		/// Docking order comes from the Controls.AddRange order at the end. The Fill-docked design
		/// panel is first there, so it is laid out last and takes the space the other controls
		/// leave.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(XRDesignForm));
            this.rightVertSplitter = new System.Windows.Forms.Splitter();
            this.leftVertSplitter = new System.Windows.Forms.Splitter();
            this.pnlRightContainer = new System.Windows.Forms.Panel();
            this.designPropertyGrid = new DevExpress.XtraReports.UserDesigner.XRDesignPropertyGrid();
            this.xrDesignPanel = new DevExpress.XtraReports.UserDesigner.XRDesignPanel();
            this.rightSplitter = new System.Windows.Forms.Splitter();
            this.designReportExplorer = new DevExpress.XtraReports.UserDesigner.XRDesignReportExplorer();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.miFile = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miOpen = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miSeparator1 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miSave = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miSaveAs = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miSeparator2 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miExit = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miEdit = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miCut = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miCopy = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miPaste = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miDelete = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.menuItem12 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miSelectAll = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miFormat = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miForeColor = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miBackColor = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.menuItem4 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miFont = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miFontBold = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miFontItalic = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miFontUnderline = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miJustify = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miJustifyLeft = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miJustifyCenter = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miJustifyRight = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miJustifyJustify = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.menuItem1 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miAlign = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miAlignLefts = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miAlignCenters = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miAlignRights = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.menuItem2 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miAlignTops = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miAlignMiddles = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miAlignBottoms = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.menuItem7 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miAlignToGrid = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miMakeSameSize = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miMakeSameWidth = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miSizeToGrid = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miMakeSameHeight = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miBoth = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.menuItem3 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miHorzSpacing = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miHorzMakeEqual = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miHorzIncrease = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miHorzDecrease = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miHorzRemove = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miVertSpacing = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miVertMakeEqual = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miVertIncrease = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miVertDecrease = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miVertRemove = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.menuItem5 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miCenterInForm = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miCenterHorz = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miCenterVert = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.menuItem6 = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miOrder = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miBringToFront = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.miSendToBack = new DevExpress.XtraReports.Design.XtraMenuItem();
            this.pnlLeftContainer = new System.Windows.Forms.Panel();
            this.designToolBox = new DevExpress.XtraReports.UserDesigner.XRDesignToolBox();
            this.leftSplitter = new System.Windows.Forms.Splitter();
            this.designFieldList = new DevExpress.XtraReports.UserDesigner.XRDesignFieldList();
            this.pnFormatting = new System.Windows.Forms.Panel();
            this.designFormattingToolBar = new DevExpress.XtraReports.UserDesigner.XRDesignFormattingToolBar();
            this.dummyPanel = new System.Windows.Forms.Panel();
            this.designToolBar = new DevExpress.XtraReports.UserDesigner.XRDesignToolBar();
            this.pnlRightContainer.SuspendLayout();
            this.pnlLeftContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.designToolBox)).BeginInit();
            this.pnFormatting.SuspendLayout();
            this.SuspendLayout();
            // 
            // rightVertSplitter
            // 
            this.rightVertSplitter.BackColor = System.Drawing.SystemColors.ControlDark;
            this.rightVertSplitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.rightVertSplitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightVertSplitter.Location = new System.Drawing.Point(458, 93);
            this.rightVertSplitter.Name = "rightVertSplitter";
            this.rightVertSplitter.Size = new System.Drawing.Size(6, 315);
            this.rightVertSplitter.TabIndex = 1;
            this.rightVertSplitter.TabStop = false;
            // 
            // leftVertSplitter
            // 
            this.leftVertSplitter.BackColor = System.Drawing.SystemColors.ControlDark;
            this.leftVertSplitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.leftVertSplitter.Location = new System.Drawing.Point(168, 93);
            this.leftVertSplitter.Name = "leftVertSplitter";
            this.leftVertSplitter.Size = new System.Drawing.Size(6, 315);
            this.leftVertSplitter.TabIndex = 6;
            this.leftVertSplitter.TabStop = false;
            // 
            // pnlRightContainer
            // 
            this.pnlRightContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                            this.designPropertyGrid,
                                                                                            this.rightSplitter,
                                                                                            this.designReportExplorer});
            this.pnlRightContainer.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRightContainer.Location = new System.Drawing.Point(464, 93);
            this.pnlRightContainer.Name = "pnlRightContainer";
            this.pnlRightContainer.Size = new System.Drawing.Size(224, 315);
            this.pnlRightContainer.TabIndex = 8;
            // 
            // designPropertyGrid
            // 
            this.designPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designPropertyGrid.Location = new System.Drawing.Point(0, 168);
            this.designPropertyGrid.Name = "designPropertyGrid";
            this.designPropertyGrid.Size = new System.Drawing.Size(224, 147);
            this.designPropertyGrid.TabIndex = 1;
            this.designPropertyGrid.XRDesignPanel = this.xrDesignPanel;
            // 
            // xrDesignPanel
            // 
            this.xrDesignPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xrDesignPanel.FileName = "";
            this.xrDesignPanel.Location = new System.Drawing.Point(174, 93);
            this.xrDesignPanel.Name = "xrDesignPanel";
            this.xrDesignPanel.Size = new System.Drawing.Size(284, 315);
            this.xrDesignPanel.TabIndex = 16;
            this.xrDesignPanel.Text = "xrDesignPanel";
            this.xrDesignPanel.ReportStateChanged += new DevExpress.XtraReports.UserDesigner.ReportStateEventHandler(this.xrDesignPanel_ReportStateChanged);
            // 
            // rightSplitter
            // 
            this.rightSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.rightSplitter.Location = new System.Drawing.Point(0, 160);
            this.rightSplitter.Name = "rightSplitter";
            this.rightSplitter.Size = new System.Drawing.Size(224, 8);
            this.rightSplitter.TabIndex = 2;
            this.rightSplitter.TabStop = false;
            // 
            // designReportExplorer
            // 
            this.designReportExplorer.AllowDrop = true;
            this.designReportExplorer.Dock = System.Windows.Forms.DockStyle.Top;
            this.designReportExplorer.HideSelection = false;
            this.designReportExplorer.Name = "designReportExplorer";
            this.designReportExplorer.Size = new System.Drawing.Size(224, 160);
            this.designReportExplorer.TabIndex = 0;
            this.designReportExplorer.XRDesignPanel = this.xrDesignPanel;
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.miFile,
                                                                                      this.miEdit,
                                                                                      this.miFormat});
            // 
            // miFile
            // 
            this.miFile.Index = 0;
            this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.miOpen,
                                                                                   this.miSeparator1,
                                                                                   this.miSave,
                                                                                   this.miSaveAs,
                                                                                   this.miSeparator2,
                                                                                   this.miExit});
            this.miFile.OwnerDraw = true;
            this.miFile.Text = "&File";
            // 
            // miOpen
            // 
            this.miOpen.ImageIndex = 0;
            this.miOpen.Index = 0;
            this.miOpen.OwnerDraw = true;
            this.miOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.miOpen.Text = "&Open";
            // 
            // miSeparator1
            // 
            this.miSeparator1.Index = 1;
            this.miSeparator1.OwnerDraw = true;
            this.miSeparator1.Text = "-";
            // 
            // miSave
            // 
            this.miSave.ImageIndex = 1;
            this.miSave.Index = 2;
            this.miSave.OwnerDraw = true;
            this.miSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.miSave.Text = "&Save";
            // 
            // miSaveAs
            // 
            this.miSaveAs.Index = 3;
            this.miSaveAs.OwnerDraw = true;
            this.miSaveAs.Text = "Save &As";
            // 
            // miSeparator2
            // 
            this.miSeparator2.Index = 4;
            this.miSeparator2.OwnerDraw = true;
            this.miSeparator2.Text = "-";
            // 
            // miExit
            // 
            this.miExit.Index = 5;
            this.miExit.OwnerDraw = true;
            this.miExit.Text = "E&xit";
            // 
            // miEdit
            // 
            this.miEdit.Index = 1;
            this.miEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.miCut,
                                                                                   this.miCopy,
                                                                                   this.miPaste,
                                                                                   this.miDelete,
                                                                                   this.menuItem12,
                                                                                   this.miSelectAll});
            this.miEdit.OwnerDraw = true;
            this.miEdit.Text = "&Edit";
            // 
            // miCut
            // 
            this.miCut.Index = 0;
            this.miCut.OwnerDraw = true;
            this.miCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.miCut.Text = "Cu&t";
            // 
            // miCopy
            // 
            this.miCopy.Index = 1;
            this.miCopy.OwnerDraw = true;
            this.miCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.miCopy.Text = "&Copy";
            // 
            // miPaste
            // 
            this.miPaste.Index = 2;
            this.miPaste.OwnerDraw = true;
            this.miPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.miPaste.Text = "&Paste";
            // 
            // miDelete
            // 
            this.miDelete.Index = 3;
            this.miDelete.OwnerDraw = true;
            this.miDelete.Text = "&Delete";
            // 
            // menuItem12
            // 
            this.menuItem12.Index = 4;
            this.menuItem12.OwnerDraw = true;
            this.menuItem12.Text = "-";
            // 
            // miSelectAll
            // 
            this.miSelectAll.Index = 5;
            this.miSelectAll.OwnerDraw = true;
            this.miSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.miSelectAll.Text = "Select &All";
            // 
            // miFormat
            // 
            this.miFormat.Index = 2;
            this.miFormat.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.miForeColor,
                                                                                     this.miBackColor,
                                                                                     this.menuItem4,
                                                                                     this.miFont,
                                                                                     this.miJustify,
                                                                                     this.menuItem1,
                                                                                     this.miAlign,
                                                                                     this.miMakeSameSize,
                                                                                     this.menuItem3,
                                                                                     this.miHorzSpacing,
                                                                                     this.miVertSpacing,
                                                                                     this.menuItem5,
                                                                                     this.miCenterInForm,
                                                                                     this.menuItem6,
                                                                                     this.miOrder});
            this.miFormat.OwnerDraw = true;
            this.miFormat.Text = "F&ormat";
            // 
            // miForeColor
            // 
            this.miForeColor.Index = 0;
            this.miForeColor.OwnerDraw = true;
            this.miForeColor.Text = "For&eground Color...";
            // 
            // miBackColor
            // 
            this.miBackColor.Index = 1;
            this.miBackColor.OwnerDraw = true;
            this.miBackColor.Text = "Bac&kground Color...";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.OwnerDraw = true;
            this.menuItem4.Text = "-";
            // 
            // miFont
            // 
            this.miFont.Index = 3;
            this.miFont.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                   this.miFontBold,
                                                                                   this.miFontItalic,
                                                                                   this.miFontUnderline});
            this.miFont.OwnerDraw = true;
            this.miFont.Text = "&Font";
            // 
            // miFontBold
            // 
            this.miFontBold.Index = 0;
            this.miFontBold.OwnerDraw = true;
            this.miFontBold.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
            this.miFontBold.Text = "&Bold";
            // 
            // miFontItalic
            // 
            this.miFontItalic.Index = 1;
            this.miFontItalic.OwnerDraw = true;
            this.miFontItalic.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            this.miFontItalic.Text = "&Italic";
            // 
            // miFontUnderline
            // 
            this.miFontUnderline.Index = 2;
            this.miFontUnderline.OwnerDraw = true;
            this.miFontUnderline.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            this.miFontUnderline.Text = "&Underline";
            // 
            // miJustify
            // 
            this.miJustify.Index = 4;
            this.miJustify.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.miJustifyLeft,
                                                                                      this.miJustifyCenter,
                                                                                      this.miJustifyRight,
                                                                                      this.miJustifyJustify});
            this.miJustify.OwnerDraw = true;
            this.miJustify.Text = "&Justify";
            // 
            // miJustifyLeft
            // 
            this.miJustifyLeft.Index = 0;
            this.miJustifyLeft.OwnerDraw = true;
            this.miJustifyLeft.Text = "&Left";
            // 
            // miJustifyCenter
            // 
            this.miJustifyCenter.Index = 1;
            this.miJustifyCenter.OwnerDraw = true;
            this.miJustifyCenter.Text = "&Center";
            // 
            // miJustifyRight
            // 
            this.miJustifyRight.Index = 2;
            this.miJustifyRight.OwnerDraw = true;
            this.miJustifyRight.Text = "&Right";
            // 
            // miJustifyJustify
            // 
            this.miJustifyJustify.Index = 3;
            this.miJustifyJustify.OwnerDraw = true;
            this.miJustifyJustify.Text = "&Justify";
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 5;
            this.menuItem1.OwnerDraw = true;
            this.menuItem1.Text = "-";
            // 
            // miAlign
            // 
            this.miAlign.Index = 6;
            this.miAlign.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                    this.miAlignLefts,
                                                                                    this.miAlignCenters,
                                                                                    this.miAlignRights,
                                                                                    this.menuItem2,
                                                                                    this.miAlignTops,
                                                                                    this.miAlignMiddles,
                                                                                    this.miAlignBottoms,
                                                                                    this.menuItem7,
                                                                                    this.miAlignToGrid});
            this.miAlign.OwnerDraw = true;
            this.miAlign.Text = "&Align";
            // 
            // miAlignLefts
            // 
            this.miAlignLefts.Index = 0;
            this.miAlignLefts.OwnerDraw = true;
            this.miAlignLefts.Text = "&Lefts";
            // 
            // miAlignCenters
            // 
            this.miAlignCenters.Index = 1;
            this.miAlignCenters.OwnerDraw = true;
            this.miAlignCenters.Text = "&Centers";
            // 
            // miAlignRights
            // 
            this.miAlignRights.Index = 2;
            this.miAlignRights.OwnerDraw = true;
            this.miAlignRights.Text = "&Rights";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            this.menuItem2.OwnerDraw = true;
            this.menuItem2.Text = "-";
            // 
            // miAlignTops
            // 
            this.miAlignTops.Index = 4;
            this.miAlignTops.OwnerDraw = true;
            this.miAlignTops.Text = "&Tops";
            // 
            // miAlignMiddles
            // 
            this.miAlignMiddles.Index = 5;
            this.miAlignMiddles.OwnerDraw = true;
            this.miAlignMiddles.Text = "&Middles";
            // 
            // miAlignBottoms
            // 
            this.miAlignBottoms.Index = 6;
            this.miAlignBottoms.OwnerDraw = true;
            this.miAlignBottoms.Text = "&Bottoms";
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 7;
            this.menuItem7.OwnerDraw = true;
            this.menuItem7.Text = "-";
            // 
            // miAlignToGrid
            // 
            this.miAlignToGrid.Index = 8;
            this.miAlignToGrid.OwnerDraw = true;
            this.miAlignToGrid.Text = "to &Grid";
            // 
            // miMakeSameSize
            // 
            this.miMakeSameSize.Index = 7;
            this.miMakeSameSize.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.miMakeSameWidth,
                                                                                           this.miSizeToGrid,
                                                                                           this.miMakeSameHeight,
                                                                                           this.miBoth});
            this.miMakeSameSize.OwnerDraw = true;
            this.miMakeSameSize.Text = "&Make Same Size";
            // 
            // miMakeSameWidth
            // 
            this.miMakeSameWidth.Index = 0;
            this.miMakeSameWidth.OwnerDraw = true;
            this.miMakeSameWidth.Text = "&Width";
            // 
            // miSizeToGrid
            // 
            this.miSizeToGrid.Index = 1;
            this.miSizeToGrid.OwnerDraw = true;
            this.miSizeToGrid.Text = "Size to Gri&d";
            // 
            // miMakeSameHeight
            // 
            this.miMakeSameHeight.Index = 2;
            this.miMakeSameHeight.OwnerDraw = true;
            this.miMakeSameHeight.Text = "&Height";
            // 
            // miBoth
            // 
            this.miBoth.Index = 3;
            this.miBoth.OwnerDraw = true;
            this.miBoth.Text = "&Both";
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 8;
            this.menuItem3.OwnerDraw = true;
            this.menuItem3.Text = "-";
            // 
            // miHorzSpacing
            // 
            this.miHorzSpacing.Index = 9;
            this.miHorzSpacing.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.miHorzMakeEqual,
                                                                                          this.miHorzIncrease,
                                                                                          this.miHorzDecrease,
                                                                                          this.miHorzRemove});
            this.miHorzSpacing.OwnerDraw = true;
            this.miHorzSpacing.Text = "&Horizontal Spacing";
            // 
            // miHorzMakeEqual
            // 
            this.miHorzMakeEqual.Index = 0;
            this.miHorzMakeEqual.OwnerDraw = true;
            this.miHorzMakeEqual.Text = "Make &Equal";
            // 
            // miHorzIncrease
            // 
            this.miHorzIncrease.Index = 1;
            this.miHorzIncrease.OwnerDraw = true;
            this.miHorzIncrease.Text = "&Increase";
            // 
            // miHorzDecrease
            // 
            this.miHorzDecrease.Index = 2;
            this.miHorzDecrease.OwnerDraw = true;
            this.miHorzDecrease.Text = "&Decrease";
            // 
            // miHorzRemove
            // 
            this.miHorzRemove.Index = 3;
            this.miHorzRemove.OwnerDraw = true;
            this.miHorzRemove.Text = "&Remove";
            // 
            // miVertSpacing
            // 
            this.miVertSpacing.Index = 10;
            this.miVertSpacing.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.miVertMakeEqual,
                                                                                          this.miVertIncrease,
                                                                                          this.miVertDecrease,
                                                                                          this.miVertRemove});
            this.miVertSpacing.OwnerDraw = true;
            this.miVertSpacing.Text = "&VerticalSpacing";
            // 
            // miVertMakeEqual
            // 
            this.miVertMakeEqual.Index = 0;
            this.miVertMakeEqual.OwnerDraw = true;
            this.miVertMakeEqual.Text = "Make &Equal";
            // 
            // miVertIncrease
            // 
            this.miVertIncrease.Index = 1;
            this.miVertIncrease.OwnerDraw = true;
            this.miVertIncrease.Text = "&Increase";
            // 
            // miVertDecrease
            // 
            this.miVertDecrease.Index = 2;
            this.miVertDecrease.OwnerDraw = true;
            this.miVertDecrease.Text = "&Decrease";
            // 
            // miVertRemove
            // 
            this.miVertRemove.Index = 3;
            this.miVertRemove.OwnerDraw = true;
            this.miVertRemove.Text = "&Remove";
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 11;
            this.menuItem5.OwnerDraw = true;
            this.menuItem5.Text = "-";
            // 
            // miCenterInForm
            // 
            this.miCenterInForm.Index = 12;
            this.miCenterInForm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                           this.miCenterHorz,
                                                                                           this.miCenterVert});
            this.miCenterInForm.OwnerDraw = true;
            this.miCenterInForm.Text = "&Center in Form";
            // 
            // miCenterHorz
            // 
            this.miCenterHorz.Index = 0;
            this.miCenterHorz.OwnerDraw = true;
            this.miCenterHorz.Text = "&Horizontally";
            // 
            // miCenterVert
            // 
            this.miCenterVert.Index = 1;
            this.miCenterVert.OwnerDraw = true;
            this.miCenterVert.Text = "&Vertically";
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 13;
            this.menuItem6.OwnerDraw = true;
            this.menuItem6.Text = "-";
            // 
            // miOrder
            // 
            this.miOrder.Index = 14;
            this.miOrder.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                    this.miBringToFront,
                                                                                    this.miSendToBack});
            this.miOrder.OwnerDraw = true;
            this.miOrder.Text = "&Order";
            // 
            // miBringToFront
            // 
            this.miBringToFront.Index = 0;
            this.miBringToFront.OwnerDraw = true;
            this.miBringToFront.Text = "&Bring to Front";
            // 
            // miSendToBack
            // 
            this.miSendToBack.Index = 1;
            this.miSendToBack.OwnerDraw = true;
            this.miSendToBack.Text = "&Send to Back";
            // 
            // pnlLeftContainer
            // 
            this.pnlLeftContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                           this.designToolBox,
                                                                                           this.leftSplitter,
                                                                                           this.designFieldList});
            this.pnlLeftContainer.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftContainer.Location = new System.Drawing.Point(0, 93);
            this.pnlLeftContainer.Name = "pnlLeftContainer";
            this.pnlLeftContainer.Size = new System.Drawing.Size(168, 315);
            this.pnlLeftContainer.TabIndex = 10;
            // 
            // designToolBox
            // 
            this.designToolBox.AllowDrop = true;
            this.designToolBox.AllowSelectedLink = true;
            this.designToolBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designToolBox.HotTrackedItemCursor = System.Windows.Forms.Cursors.Arrow;
            this.designToolBox.Location = new System.Drawing.Point(0, 168);
            this.designToolBox.Name = "designToolBox";
            this.designToolBox.Size = new System.Drawing.Size(168, 147);

			this.designToolBox.Styles.AddReplace("ItemDisabled", new ViewStyleEx("ItemDisabled",
				"NavBarControl", "Item", (StyleOptions) 33, true, true, false, HorzAlignment.Center,
				VertAlignment.Center, (Image) null, SystemColors.Control, Color.Empty, Color.Empty,
				System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.designToolBox.TabIndex = 1;
            this.designToolBox.Text = "xrDesignToolBox";
			this.designToolBox.View = new VSToolBoxViewInfoRegistrator();
            this.designToolBox.XRDesignPanel = this.xrDesignPanel;
			// 
            // leftSplitter
            // 
            this.leftSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.leftSplitter.Location = new System.Drawing.Point(0, 160);
            this.leftSplitter.Name = "leftSplitter";
            this.leftSplitter.Size = new System.Drawing.Size(168, 8);
            this.leftSplitter.TabIndex = 2;
            this.leftSplitter.TabStop = false;
            // 
            // designFieldList
            // 
            this.designFieldList.Dock = System.Windows.Forms.DockStyle.Top;
            this.designFieldList.Name = "designFieldList";
            this.designFieldList.Size = new System.Drawing.Size(168, 160);
            this.designFieldList.TabIndex = 0;
            this.designFieldList.XRDesignPanel = this.xrDesignPanel;
            // 
            // pnFormatting
            // 
            this.pnFormatting.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                       this.designFormattingToolBar});
            this.pnFormatting.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnFormatting.Location = new System.Drawing.Point(0, 69);
            this.pnFormatting.Name = "pnFormatting";
            this.pnFormatting.Size = new System.Drawing.Size(688, 24);
            this.pnFormatting.TabIndex = 11;
            // 
            // designFormattingToolBar
            // 
            this.designFormattingToolBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designFormattingToolBar.Name = "designFormattingToolBar";
            this.designFormattingToolBar.Size = new System.Drawing.Size(688, 24);
            this.designFormattingToolBar.TabIndex = 0;
            this.designFormattingToolBar.XRDesignPanel = this.xrDesignPanel;
            // 
            // dummyPanel
            // 
            this.dummyPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dummyPanel.Location = new System.Drawing.Point(0, 408);
            this.dummyPanel.Name = "dummyPanel";
            this.dummyPanel.Size = new System.Drawing.Size(688, 6);
            this.dummyPanel.TabIndex = 14;
            // 
            // designToolBar
            // 
            this.designToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.designToolBar.DropDownArrows = true;
            this.designToolBar.Name = "designToolBar";
            this.designToolBar.ShowToolTips = true;
            this.designToolBar.Size = new System.Drawing.Size(688, 69);
            this.designToolBar.TabIndex = 15;
            this.designToolBar.XRDesignPanel = this.xrDesignPanel;
            // 
            // XRDesignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(688, 414);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.xrDesignPanel,
                                                                          this.rightVertSplitter,
                                                                          this.leftVertSplitter,
                                                                          this.pnlRightContainer,
                                                                          this.pnlLeftContainer,
                                                                          this.pnFormatting,
                                                                          this.dummyPanel,
                                                                          this.designToolBar});
            this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(350, 200);
            this.Name = "XRDesignForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "XtraReport Designer";
            this.pnlRightContainer.ResumeLayout(false);
            this.pnlLeftContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.designToolBox)).EndInit();
            this.pnFormatting.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		/// <summary>
		/// Tag was set to the CommandID in InitMenuItems.
		/// </summary>
		private void mi_Click(object sender, EventArgs e) {
			// Only items from menuCommands get this handler, so Tag holds the CommandID assigned
			// in InitMenuItems.
			CommandID commandID = ((XtraMenuItem)sender).Tag as CommandID;
			// The panel decides what the command does. The menu item only supplies its id.
			xrDesignPanel.ExecuteCommand(commandID);
		}
		/// <summary>
		/// Walks down the submenus and sets state only on leaf items. Parent items keep their own
		/// Enabled value.
		/// </summary>
		private void UpdateMenuState(XtraMenuItem mi) {
			// A leaf is an item with no children. Submenu headers such as Align recurse instead.
			if(mi.MenuItems.Count == 0) {
				UpdateMenuItemState(mi);
				return;
			}
			foreach(MenuItem item in mi.MenuItems) {
				XtraMenuItem menuItem = item as XtraMenuItem;
				// Children that are plain MenuItems, and their subtrees, are skipped.
				if(menuItem != null) 
					UpdateMenuState(menuItem);
			}
		}
		/// <summary>
		/// An item stays disabled when it has no command, when no command service is available, or
		/// when the service does not know the command. Separators have no Tag, so they are always
		/// disabled.
		/// </summary>
		private void UpdateMenuItemState(XtraMenuItem mi) {
			CommandID commandID = mi.Tag as CommandID;
			if(commandID == null) {
				mi.Enabled = false;
				return;
			}
			// The service is fetched again for every item each time a menu opens, rather than
			// being cached.
			IMenuCommandService mcService = (IMenuCommandService)xrDesignPanel.GetService(typeof(IMenuCommandService));
			if(mcService == null) {
				mi.Enabled = false;
				return;
			}
			// FindCommand returns null for a command the service has not registered.
			MenuCommand cmd = mcService.FindCommand(commandID);
			if(cmd == null) {
				mi.Enabled = false;
				return;
			}
			// A command must be supported, visible and enabled for its item to be enabled. The check
			// mark mirrors the command's Checked flag.
			mi.Enabled = cmd.Supported && cmd.Visible && cmd.Enabled;
			// Checked is set even when the item ends up disabled.
			mi.Checked = cmd.Checked;
		}
		private void mi_UpdateState(object sender, EventArgs e) {
			// The sender is the top-level item whose Popup fired.
			XtraMenuItem mi = sender as XtraMenuItem;
			UpdateMenuState(mi);
		}
		protected override void OnLoad(EventArgs args) {
			base.OnLoad(args);
			// Runs after base.OnLoad, so Load handlers run before the saved bounds are applied.
			RestoreLayout();
		}

		/// <summary>
		/// The layout is stored under a fixed registry key. The value name is the nested class
		/// name, "DesignerLayout".
		/// </summary>
		protected virtual void SaveLayout() {
			// Only DesignerLayout.Settings is marked XtraSerializableProperty, so the stored
			// layout is that single string.
			XtraSerializer serializer = new RegistryXtraSerializer();
			XRDesignForm.DesignerLayout layout = new XRDesignForm.DesignerLayout();
			// This control list must match the one in RestoreLayout, because bounds are matched
			// back by each control's Name.
			layout.SaveFormLayout(this, new Control[] { designToolBox, leftSplitter, designFieldList, designReportExplorer, rightSplitter, designPropertyGrid });
			serializer.SerializeObject(layout, "Software\\Developer Express\\XtraReports\\", layout.GetType().Name);
		}
		/// <summary>
		/// Layout is suspended so all restored bounds are applied in one pass rather than docking
		/// re-flowing after each control.
		/// </summary>
		protected virtual void RestoreLayout() {
			pnlRightContainer.SuspendLayout();
			pnlLeftContainer.SuspendLayout();
			this.SuspendLayout();
			XtraSerializer serializer = new RegistryXtraSerializer();
			XRDesignForm.DesignerLayout layout = new XRDesignForm.DesignerLayout();
			// Fills layout.Settings from the registry before any bounds are applied.
			serializer.DeserializeObject(layout, "Software\\Developer Express\\XtraReports\\", layout.GetType().Name);
			layout.RestoreFormLayout(this, new Control[] { designToolBox, leftSplitter, designFieldList, designReportExplorer, rightSplitter, designPropertyGrid });
			pnlRightContainer.ResumeLayout(true);
			pnlLeftContainer.ResumeLayout(true);
			this.ResumeLayout(true);

			// Only visible splitters are touched. A hidden window would otherwise be resized
			// through its splitter.
			ValidateSplitter(leftSplitter);
			ValidateSplitter(rightSplitter);
		}
		/// <summary>
		/// Reassigning SplitPosition makes the splitter re-apply its position to the restored
		/// control sizes.
		/// </summary>
		private void ValidateSplitter(Splitter splitter) {
			if(splitter.Visible) {
				splitter.SplitPosition = splitter.SplitPosition;
			}
		}
		#region ICommandSource impementation
		private void OnCommandExecute(object sender, CommandIDEventArgs e) {
			// Starts as false, so a command that is not handled leaves e.Handled unchanged.
			bool handled = false;
			ExecuteCommand(e.CommandID, ref handled);
			// Handled is only ever set here, never cleared, so a true set by another subscriber is
			// kept.
			if(handled)
				e.Handled = true;
		}
		/// <summary>
		/// Derived forms override this to handle commands and set handled to true. Here only Exit
		/// is handled, by closing the form.
		/// </summary>
		protected virtual void ExecuteCommand(CommandID cmdID, ref bool handled) {
			// CommandID equality compares both the command group Guid and the numeric id.
			if(cmdID.Equals(UICommands.Exit)) {
				handled = true;
				// Close raises Closing, so the save prompt in OnClosing also applies to Exit.
				Close();
			}
		}
		#endregion
		/// <summary>
		/// The base handlers run first. The save prompt appears only if the close was not already
		/// cancelled, and choosing Cancel in it keeps the form open.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			base.OnClosing(e);
			// The && short-circuit means SaveChangedReport runs only when the close is not already
			// cancelled. Any result other than Cancel lets the close go on.
			if(!e.Cancel && xrDesignPanel.SaveChangedReport() == DialogResult.Cancel) {
				e.Cancel = true;
			}
		}
		
		#region DesignerLayout
		/// <summary>
		/// Holds the whole layout as one settings string: the window state, then Name-to-bounds
		/// pairs.
		/// </summary>
		class DesignerLayout : IXtraSerializable {
			/// <summary>
			/// Settings is the only member marked for serialization, so it holds the whole stored
			/// layout.
			/// </summary>
			[XtraSerializableProperty]
			public string Settings { get { return settings; } set { settings = value; } }
			string settings = "";
			/// <summary>
			/// Key for the window state entry. A control whose Name equals this key would collide
			/// with it in the parsed table.
			/// </summary>
			const string formStateKey = "FormWindowState";
			public DesignerLayout() {
			}
			public void SaveFormLayout(Form form, Control[] controls) {
				// The string is restarted here, so each save replaces the previous contents
				// instead of appending to them.
				settings = SerializationHelper.BuildStringItem(formStateKey, form.WindowState.ToString());
				// Form bounds are saved only in the Normal state, so maximized or minimized bounds
				// never become the restored window size.
				if(form.WindowState == FormWindowState.Normal) {
					// Passing the form itself stores its Name and bounds, which RestoreFormLayout
					// reads back.
					SaveControlBounds(form);
				}
				// Child control bounds are saved in every window state.
				SaveControlBounds(controls);
			}
			/// <summary>
			/// Bounds are written as "left,top,width,height". For example, a 168x160 field list at
			/// the origin gives "0,0,168,160".
			/// </summary>
			private string RectToString(Rectangle rect) {
				return string.Format("{0},{1},{2},{3}", rect.Left, rect.Top, rect.Width, rect.Height);
			}
			private Rectangle StringToRect(string str) {
				// A value that does not split into exactly four parts yields a 10x10 rectangle at
				// the origin. A part that is not a number makes Convert.ToInt32 throw.
				string[] ss = str.Split(',');
				if(ss.Length == 4)
					return new Rectangle(Convert.ToInt32(ss[0]),
						Convert.ToInt32(ss[1]),
						Convert.ToInt32(ss[2]),
						Convert.ToInt32(ss[3]));
				return new Rectangle(0, 0, 10, 10);
			}
			private void SaveControlBounds(params Control[] controls) {
				// Row i holds the control's Name and its bounds string, the pair layout that
				// BuildString takes.
				string[,] array = new string[controls.Length, 2];
				for(int i = 0; i < controls.Length; i++) {
					array[i, 0] = controls[i].Name;
					array[i, 1] = RectToString(controls[i].Bounds);
				}
				// Appended after the window state entry, so the control pairs follow it.
				settings += SerializationHelper.BuildString(array);
			}
			/// <summary>
			/// The window state is restored first, because whether the form's own bounds are
			/// applied depends on it.
			/// </summary>
			public void RestoreFormLayout(Form form, Control[] controls) {
				// The keys are formStateKey and the control names written by SaveFormLayout.
				Hashtable ht = SerializationHelper.ParseString(settings);
				if(ht.ContainsKey(formStateKey)) {
					EnumConverter converter = new EnumConverter(typeof(FormWindowState));
					// Stored text that is not a FormWindowState name makes ConvertFromString
					// throw.
					form.WindowState = (FormWindowState)converter.ConvertFromString(ht[formStateKey] as string);
				}
				// For example, if Maximized was saved, the form is maximized and its bounds, which
				// were never saved in that state, are not applied.
				if(form.WindowState == FormWindowState.Normal) {
					SetControlBounds(ht, new Control[] { form });
				}
				SetControlBounds(ht, controls);
			}
			/// <summary>
			/// Controls are matched by Name, so renaming a control drops its saved bounds. Missing
			/// names and empty rectangles leave the control as it is.
			/// </summary>
			void SetControlBounds(Hashtable ht, Control[] controls) {
				for(int i = 0; i < controls.Length; i++) {
					// The form passed in from RestoreFormLayout is matched here by its Name, just
					// like the child controls.
					Control ctrl = controls[i];
					if(ht.ContainsKey(ctrl.Name)) {
						Rectangle rect = StringToRect((string)ht[ctrl.Name]);
						// The 10x10 fallback from StringToRect is not empty, so a malformed entry
						// still moves the control to the origin at 10 by 10.
						if(!rect.IsEmpty) {
							ctrl.Location = rect.Location;
							ctrl.Size = rect.Size;
						}
					}
				}
			}
			#region IXtraSerializable implementation
			/// <summary>
			/// None of these hooks does anything, because Settings alone carries the state.
			/// </summary>
			void IXtraSerializable.OnStartDeserializing(LayoutAllowEventArgs e) { }
			void IXtraSerializable.OnEndDeserializing(string restoredVersion) { }
			void IXtraSerializable.OnStartSerializing() { }
			void IXtraSerializable.OnEndSerializing() { }
			#endregion
		}
		#endregion
		#region ReportState
		/// <summary>
		/// Lets derived forms push a state into the panel. If the panel then raises
		/// ReportStateChanged, the title updates as well.
		/// </summary>
		protected void SetReportState(ReportState reportState) {
			xrDesignPanel.SetReportState(reportState);
		}
		/// <summary>
		/// The title is rebuilt from the localized caption on every call. The file name is added
		/// only when that file exists on disk. For example, a changed report.repx shows "caption -
		/// report.repx*".
		/// </summary>
		private void UpdateText(ReportState reportState) {
			// File.Exists returns false for an empty or null path, so a new report shows only the
			// localized caption.
			Text = File.Exists(xrDesignPanel.FileName) ? 
				string.Format("{0} - {1}", ReportLocalizer.GetString(ReportStringId.UD_FormCaption), xrDesignPanel.FileName) : 
				ReportLocalizer.GetString(ReportStringId.UD_FormCaption);
			// A report with no existing file never gets the change mark.
			if (xrDesignPanel.FileName == "" || !File.Exists(xrDesignPanel.FileName)) return;
			// Changed adds the mark to the freshly rebuilt title. Other states leave the title
			// without a mark.
			if(reportState == ReportState.Changed) 
				Text += "*";
			else if (reportState == ReportState.Saved && Text[Text.Length - 1] == '*') 
				Text = Text.Remove(Text.Length - 1, 1);
		}
		/// <summary>
		/// Outside subscribers are notified first, then the window title is updated.
		/// </summary>
		private void xrDesignPanel_ReportStateChanged(object sender, ReportStateEventArgs e) {
			OnReportStateChanged(e);
			// Runs after outside subscribers, so they see the title from before this change.
			UpdateText(e.ReportState);
		}
		#endregion
	}
}
