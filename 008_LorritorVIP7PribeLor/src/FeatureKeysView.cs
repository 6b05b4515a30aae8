/*
 * Hosts a Windows Forms view for programming the keys of a phone and of its add-on key consoles,
 * with a tree of keys on the left and the console's buttons on the right. Startup subscribes to
 * the service's events and then requests the system configuration, the key consoles, the dynamic
 * lists and the DSS keys. Each reply fills extensionData and rebuilds the tree, while the PhoneDSS
 * station programming event loads lorritorDSSConsoles and a clone used as the unsaved-changes
 * baseline. Edits made in the console view come back through its events: states pushed to the undo
 * list, and UpdateUI comparing the working set with the baseline to enable Apply and Revert.
 * Printing draws key names into a grid chosen by phone and console type, one page per console
 * panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Printing;
using ComponentFactory.Krypton.Toolkit;

using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.VIP7.PribeLor
{
    /// <summary>
    /// Derives from StationProgrammingBaseView and overrides its Startup, Shutdown and
    /// InitializeDialogMode; IsDialogMode and ParentDialog, used by the Apply and Revert handlers,
    /// come from that base.
    /// </summary>
    public class FeatureKeysView : StationProgrammingBaseView
    {
        #region Private Variables
        /// <summary>
        /// The console panel. It is given lorritorDSSConsoles and extensionData, and it raises the
        /// undo, update and tree-selection events wired in the constructor.
        /// </summary>
        private DSSConsoleView dssConsoleView;
        /// <summary>
        /// Lists only the panels the switch reported keys for. SelectedIndexChanged matches the
        /// item text by string, so the labels added in ElroZoTapi_StationProgrammingEvent and the
        /// ones compared there must stay identical.
        /// </summary>
        private System.Windows.Forms.ComboBox consoleTypeComboBox;
        private System.Windows.Forms.ImageList imageListDrag;
        /// <summary>
        /// Assigned to the tree view in InitializeComponent as its node image list.
        /// </summary>
        private System.Windows.Forms.ImageList imageListTreeView;
        private System.Windows.Forms.ContextMenuStrip buttonContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem editButtonToolStripMenuItem;
        /// <summary>
        /// Its PrintPage handler draws exactly one page per Print call, using printPage to pick
        /// which panel of a console to draw.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printButtonDocument;
        private System.Windows.Forms.PrintDialog printDialog;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton revertButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton applyButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton buttonClearAllConsoles;
        private ComponentFactory.Krypton.Toolkit.KryptonButton buttonClearConsole;
        private ComponentFactory.Krypton.Toolkit.KryptonButton printButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton redoButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton undoButton;
        private ButtonProgrammingTreeView buttonProgrammingTreeView;
        /// <summary>
        /// One-based page counter. printButton_Click sets it to 1 and every PrintPage raises it by
        /// one. On a DSS console the value 1 prints panel 1 and any other value prints panel 2.
        /// </summary>
        private int printPage                                     = 0;
        /// <summary>
        /// The console last shown. ElroZoTapi_StationProgrammingEvent uses it to reselect the same
        /// console after a reload, and Startup resets it to the phone.
        /// </summary>
        private LorritorConsoleType consoleType                        = LorritorConsoleType.PhoneConsole;
        /// <summary>
        /// User print offset returned by either print dialog and added to every label rectangle. It
        /// is kept between prints, so the dialogs open with the last values.
        /// </summary>
        private Point offset                                      = new Point(0, 0);
        /// <summary>
        /// Layout shift that applies only to the 12-key phone grid. PrintPage resets it to (0, 0)
        /// at the start of each page.
        /// </summary>
        private Point paperPositionOffset                         = new Point(0, 0);
        /// <summary>
        /// When false, every printed label is black whatever the key's colour.
        /// </summary>
        private bool printColor                                   = true;
        // IP335
        private bool useGreyLabelSide                             = true;
        // IP335
        private bool useOverlayPositionBottom                     = true;
        // 675
        private bool printLeft                                    = true;
        /// <summary>
        /// Together with printLeft, selects which of the two Redbud label strips PrintPage draws.
        /// When both are true on a Redbud phone, the page range is left at 1 to 2 instead of being
        /// cut to page 1.
        /// </summary>
        private bool printRight                                  = true;
        /// <summary>
        /// Horizontal distance of the right Redbud strip from the left one. For example, with a
        /// zero user offset, column 0 is drawn at X 225 on the left strip and at X 525 on the
        /// right.
        /// </summary>
        private int rightColumnOffset                             = 300;
        /// <summary>
        /// Position of the "Extension:" header box relative to the grid's start point: the same X,
        /// 60 units above. With the default start (280, 555) and a zero offset, the box is drawn at
        /// (280, 495).
        /// </summary>
        private Point boxOffset                                   = new Point(0, -60);
        /// <summary>
        /// Width and height of the header box, wide enough for labels such as "Extension: 200 DSS
        /// 2: Panel 1" on one line.
        /// </summary>
        private Size boxSize                                      = new Size(250, 15);

        #endregion

        #region MemberVariables
        /// <summary>
        /// The key set being edited. The same object is handed to dssConsoleView, so changes the
        /// console view makes land here. It is replaced by each PhoneDSS event and by undo and
        /// redo.
        /// </summary>
        private LorritorDSSConsoles lorritorDSSConsoles            = null;
        /// <summary>
        /// Baseline clone taken when keys are loaded and again after Apply. UpdateUI calls IsDirty
        /// against it to decide whether there are unsaved changes.
        /// </summary>
        private LorritorDSSConsoles lorritorDSSConsolesCopy        = null;
        /// <summary>
        /// Extension number text taken from the system configuration and printed in the page
        /// header.
        /// </summary>
        private string extension                         = "";
        /// <summary>
        /// Undo snapshots, with the newest at index 0. Each entry is a clone, so later edits to the
        /// live set don't change it.
        /// </summary>
        private ArrayList undoArray                      = new ArrayList();
        /// <summary>
        /// States that were undone, with the newest at index 0. The list is emptied by any new
        /// AddUndo and by ResetUndoRedo.
        /// </summary>
        private ArrayList redoArray                      = new ArrayList();
        /// <summary>
        /// The one console button highlighted under a drag. It is un-highlighted and cleared when
        /// the pointer leaves all buttons, leaves the view, or drops.
        /// </summary>
        private DSSButtonCtrl hoverButton                = null;
        /// <summary>
        /// True only while ElroZoTapi_StationProgrammingEvent refills the combo box. It makes
        /// SelectedIndexChanged rebuild the buttons even when the console type has not changed.
        /// </summary>
        private bool loadingFromSwitch                   = false;
        /// <summary>
        /// The extension's data the key tree and the key colours are built from, filled from the
        /// system configuration, the dynamic lists and the key consoles after Startup.
        /// </summary>
        private ExtensionData extensionData              = null;
        /// <summary>
        /// Owns the image lists, the context menu and the tree view created in InitializeComponent;
        /// Dispose releases them through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region FeatureKeysView
        /// <summary>
        /// The view starts disabled, with the console view hidden; both are turned on only after
        /// ElroZoTapi_StationProgrammingEvent has delivered keys. The handlers wired here last for
        /// the life of the control, unlike the service events attached in Startup.
        /// </summary>
        public FeatureKeysView()
        {
            InitializeComponent();
            this.Enabled                                            = false;

            // When the tree reports a drop target, the console view's cursor goes back to the
            // default.
            buttonProgrammingTreeView.DropTargetNotification        += new DropTargetNotificationHandler(buttonProgrammingTreeView_DropTargetNotification);
            // The console view hands over a key set to snapshot for undo, reports changes so Apply
            // and Revert refresh, and asks which tree key is selected.
            dssConsoleView.UpdateUndoButtonEventHandler             += new UpdateUndoButtonEventHandler(dssConsoleView_UpdateUndoButtonEventHandler);
            dssConsoleView.UpdateButtonEventHandler                 += new UpdateButtonEventHandler(ElroZoTapi_UpdateButtonEventHandler);
            dssConsoleView.GetTreeSelectionEventHandler             += new GetTreeSelectionEventHandler(GetSelectionEventHandler);
            this.dssConsoleView.Visible                             = false;
        }
        #endregion

        #region Startup
        /// <summary>
        /// Handlers are attached before any refresh is requested, so that replies to the requests
        /// below reach them.
        /// </summary>
        public override void Startup()
        {
            ElroZoTapi.StationProgrammingEvent += new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
            ElroZoTapi.SystemConfigUpdate       += new SystemConfigUpdateEventHandler(ElroZoTapi_SystemConfigUpdate);
            DynamicList.DynamicListUpdate       += new DynamicListUpdateEventHandler(DynamicList_DynamicListUpdate);
            LorritorKeysConsole.LorritorKeysConsoleNotificationEvent                 += new LorritorKeysConsoleNotificationEventHandler(LorritorKeysConsole_NotificationEvent);
            LorritorFeatureKeysConsole.LorritorFeatureKeysConsoleNotificationEvent   += new LorritorFeatureKeysConsoleNotificationEventHandler(LorritorFeatureKeysConsole_NotificationEvent);

            // Empty consoles until the service's arrive, so the console view has a colour list
            // before the keys are loaded.
            extensionData                                       = new ExtensionData();
            extensionData.LorritorKeysConsoles                  = new LorritorKeysConsole();
            extensionData.LorritorFeatureKeysConsoles           = new LorritorFeatureKeysConsole();
            dssConsoleView.ExtensionData                        = extensionData;

            // Each request is answered through one of the handlers above, which fill extensionData
            // piece by piece. The tree is built once the system configuration with its numbering
            // plan has arrived.
            LorritorFeatureKeysConsole.Refresh();
            LorritorKeysConsole.Refresh();
            ElroZoTapi.RefreshSystemConfig();
            // One refresh per list in treeListTypes; each list's reply arrives through
            // DynamicList_DynamicListUpdate.
            foreach (DynamicListType dynamicListType in treeListTypes)
            {
                DynamicList.RefreshDynamicList(dynamicListType, false);
            }

            // Resetting to the phone makes the first PhoneDSS reply select the phone keys. The
            // keys requested here arrive as a PhoneDSS station programming event.
            consoleType                         = LorritorConsoleType.PhoneConsole;
            ElroZoTapi.RefreshDssKeys(true);
        }
        #endregion

        #region Shutdown
        /// <summary>
        /// Detaches the same five handlers Startup attached. Removing a newly created delegate
        /// works because delegate equality compares the target object and the method.
        /// </summary>
        public override void Shutdown()
        {
            ElroZoTapi.StationProgrammingEvent -= new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
            ElroZoTapi.SystemConfigUpdate       -= new SystemConfigUpdateEventHandler(ElroZoTapi_SystemConfigUpdate);
            DynamicList.DynamicListUpdate       -= new DynamicListUpdateEventHandler(DynamicList_DynamicListUpdate);
            LorritorKeysConsole.LorritorKeysConsoleNotificationEvent                 -= new LorritorKeysConsoleNotificationEventHandler(LorritorKeysConsole_NotificationEvent);
            LorritorFeatureKeysConsole.LorritorFeatureKeysConsoleNotificationEvent   -= new LorritorFeatureKeysConsoleNotificationEventHandler(LorritorFeatureKeysConsole_NotificationEvent);
        }
        #endregion

        #region ExtensionData
        /// <summary>
        /// The dynamic lists whose rows become keys in the tree.
        /// </summary>
        private static readonly DynamicListType[] treeListTypes = new DynamicListType[] {
            DynamicListType.ExtensionList, DynamicListType.DepartmentList, DynamicListType.GuestInfoMBList,
            DynamicListType.QAMailboxList, DynamicListType.GroupMailBoxList, DynamicListType.CascadeMemberList,
            DynamicListType.SpeedDialList };

        /// <summary>
        /// A reply with a null configuration is ignored. The extension is stored in extensionData
        /// for the tree and in the extension field for the print headers, and then the tree is
        /// rebuilt.
        /// </summary>
        private void ElroZoTapi_SystemConfigUpdate(SystemConfigEventArg arg)
        {
            if (arg.SystemConfig != null)
            {
                extensionData.SystemConfig                      = arg.SystemConfig;
                extensionData.Extension                         = arg.SystemConfig.Extension.ToString();
                extensionData.VipType                           = arg.SystemConfig.VipType;
                extension                                       = extensionData.Extension;
                LoadButtonProgrammingTree();
            }
        }

        /// <summary>
        /// A list replaces the rows of its ExtensionData list, as the list's row type.
        /// </summary>
        private void DynamicList_DynamicListUpdate(DynamicListEventArg arg)
        {
            DynamicListType dynamicListType                     = arg.DynamicList.DynamicListType;
            ArrayList rows                                      = null;

            switch (dynamicListType)
            {
                case DynamicListType.ExtensionList:     rows = extensionData.ExtensionList;         break;
                case DynamicListType.DepartmentList:    rows = extensionData.DepartmentList;        break;
                case DynamicListType.GuestInfoMBList:   rows = extensionData.GuestInfoMBList;       break;
                case DynamicListType.QAMailboxList:     rows = extensionData.QaMBList;              break;
                case DynamicListType.GroupMailBoxList:  rows = extensionData.GroupMailboxList;      break;
                case DynamicListType.CascadeMemberList: rows = extensionData.CascadeMailboxList;    break;
                case DynamicListType.SpeedDialList:     rows = extensionData.SpeedDialList;         break;
                // List types that have no list in ExtensionData return here, so they neither clear
                // anything nor rebuild the tree.
                default:                                return;
            }

            // rows is the list object held by extensionData, so it is emptied and refilled in
            // place rather than replaced. A reply with no rows leaves it empty.
            rows.Clear();
            foreach (DynamicListRow row in arg.DynamicList.DynamicListDataDictionary.Values)
            {
                rows.Add(CreateTreeRow(dynamicListType, row));
            }
            LoadButtonProgrammingTree();
        }

        /// <summary>
        /// Wraps a raw row in the row class for its list. The default case covers SpeedDialList;
        /// the only caller passes just the seven types it switches on.
        /// </summary>
        private static object CreateTreeRow(DynamicListType dynamicListType, DynamicListRow row)
        {
            switch (dynamicListType)
            {
                case DynamicListType.ExtensionList:     return new ExtensionDynamicListRow(row);
                case DynamicListType.DepartmentList:    return new DepartmentDynamicListRow(row);
                case DynamicListType.GuestInfoMBList:   return new GuestInfoMailBoxDynamicListRow(row);
                case DynamicListType.QAMailboxList:     return new QaMailBoxDynamicListRow(row);
                case DynamicListType.GroupMailBoxList:  return new GroupMailboxDynamicListRow(row);
                case DynamicListType.CascadeMemberList: return new CascadeMailBoxDynamicListRow(row);
                default:                                return new SpeedDialDynamicListRow(row);
            }
        }

        /// <summary>
        /// A new keys console replaces the one in extensionData and the tree is rebuilt; a null
        /// console is ignored.
        /// </summary>
        private void LorritorKeysConsole_NotificationEvent(LorritorKeysConsoleNotificationEventArg arg)
        {
            if (arg.LorritorKeysConsole != null)
            {
                extensionData.LorritorKeysConsoles              = arg.LorritorKeysConsole;
                LoadButtonProgrammingTree();
            }
        }

        /// <summary>
        /// Feature key consoles affect how the console view draws buttons, not the tree. The view
        /// is given extensionData again and redraws every button, and the tree is left as it is.
        /// </summary>
        private void LorritorFeatureKeysConsole_NotificationEvent(LorritorFeatureKeysConsoleNotificationEventArg arg)
        {
            if (arg.LorritorFeatureKeysConsole != null)
            {
                extensionData.LorritorFeatureKeysConsoles       = arg.LorritorFeatureKeysConsole;
                dssConsoleView.ExtensionData                    = extensionData;
                dssConsoleView.RedrawAllButtons();
            }
        }

        /// <summary>
        /// Builds the key tree again from extensionData once the numbering plan is known: first the
        /// categories and feature keys (Configure), then the keys of each list, one list at a time.
        /// </summary>
        private void LoadButtonProgrammingTree()
        {
            // Until a configuration with a numbering plan has arrived, list and console replies
            // only store their data. For example, lists that arrive before the configuration are
            // all shown when the configuration event calls this.
            if (extensionData.SystemConfig == null || extensionData.SystemConfig.NumberingPlan == null)
            {
                return;
            }

            // Every call resets and rebuilds all seven lists, even when only one of them changed.
            buttonProgrammingTreeView.ResetTree(extensionData, false);
            buttonProgrammingTreeView.Configure(extensionData, true);
            buttonProgrammingTreeView.PopulateNode(extensionData.ExtensionList);
            buttonProgrammingTreeView.PopulateNode(extensionData.DepartmentList);
            buttonProgrammingTreeView.PopulateNode(extensionData.GuestInfoMBList);
            buttonProgrammingTreeView.PopulateNode(extensionData.QaMBList);
            buttonProgrammingTreeView.PopulateNode(extensionData.GroupMailboxList);
            buttonProgrammingTreeView.PopulateNode(extensionData.CascadeMailboxList);
            buttonProgrammingTreeView.PopulateNode(extensionData.SpeedDialList);
        }
        #endregion

        #region InitializeDialogMode
        /// <summary>
        /// In dialog mode the view is sized 800 by 510, and Apply and Revert become OK and Cancel.
        /// Their click handlers check IsDialogMode to close the parent dialog with the matching
        /// result.
        /// </summary>
        public override void InitializeDialogMode(ref Int32 width, ref Int32 height)
        {
            width                       = 800;
            height                      = 510;
            this.applyButton.Text       = "OK";
            this.revertButton.Text      = "Cancel";
        }
        #endregion

        #region Properties

        #region ButtonProgrammingTreeView
        /// <summary>
        ///  Gets or sets tree view
        /// </summary>		
        public ButtonProgrammingTreeView ButtonProgrammingTreeView
        {
            get                               { return buttonProgrammingTreeView; }
            set                               { buttonProgrammingTreeView = value; }
        }
        #endregion

        #region DssConsoleView
        public DSSConsoleView DssConsoleView
        {
            get						            { return this.dssConsoleView; }
            set                                 { this.dssConsoleView = value; }
        }
        #endregion

        #region Extension
        /// <summary>
        /// Setting this changes only the text printed in page headers, not extensionData.Extension.
        /// </summary>
        public string Extension
        {
            get                                 { return this.extension; }
            set                                 { this.extension = value; }
        }
        #endregion

        #endregion

        #region AddTreeNodeForKey
        /// <summary>
        /// Node text comes from the key's ToString, and Tag holds the key itself.
        /// GetSelectionEventHandler reads the key back from a node's Tag.
        /// </summary>
        private TreeNode AddTreeNodeForKey(LorritorDSSKey lorritorDSSKey)
        {
            TreeNode node   = new TreeNode(lorritorDSSKey.ToString());
            node.Tag        = lorritorDSSKey;
            return node;
        }
        #endregion

        #region ElroZoTapi_StationProgrammingEvent
        /// <summary>
        /// Only PhoneDSS notifications are handled. The notification carries the full key set,
        /// which becomes both the working set and the baseline, and the console choice is rebuilt
        /// from which button lists are non-empty.
        /// </summary>
        private void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
        {
            if (stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.PhoneDSS)
            {
                // Set so that changing SelectedIndex below rebuilds the buttons even when the
                // console type stays the same.
                loadingFromSwitch                                   = true;
                consoleTypeComboBox.Items.Clear();
                lorritorDSSConsoles                                      = (LorritorDSSConsoles)stationProgrammingEventEventArg.StationProgrammingBase;
                // The clone is the clean baseline; until something differs from it, IsDirty keeps
                // Apply disabled.
                lorritorDSSConsolesCopy                                  = (LorritorDSSConsoles)lorritorDSSConsoles.Clone();

                if (lorritorDSSConsoles.PhoneButtons.Count > 0)
                {
                    consoleTypeComboBox.Items.Add("Phone DSS Keys");
                    Log.OutputDebug("Phone DSS Keys");
                    
                }
                // Each console has two button lists, which print as its Panel 1 and Panel 2.
                // Console 1 is listed if either of its lists has keys.
                if (lorritorDSSConsoles.Console1Buttons.Count > 0  ||
                    lorritorDSSConsoles.Console2Buttons.Count > 0)
                {
                    consoleTypeComboBox.Items.Add("Console 1 DSS Keys");
                    Log.OutputDebug("Console 1 DSS Keys");
                }
                // If only Console3Buttons has keys, the items are "Phone DSS Keys" and "Console 2
                // DSS Keys", so Console 2 sits at index 1.
                if (lorritorDSSConsoles.Console3Buttons.Count > 0 ||
                    lorritorDSSConsoles.Console4Buttons.Count > 0)
                {
                    consoleTypeComboBox.Items.Add("Console 2 DSS Keys");
                    Log.OutputDebug("Console 2 DSS Keys");
                }

                // The view is forced to the phone console, the undo history is cleared and the
                // buttons are built before the previous selection is restored below.
                dssConsoleView.LorritorDSSConsoles                       = lorritorDSSConsoles;        
                dssConsoleView.ConsoleType                          = LorritorConsoleType.PhoneConsole;
                dssConsoleView.PhoneType                            = lorritorDSSConsoles.PhoneType;
                buttonProgrammingTreeView.LorritorPhoneType              = lorritorDSSConsoles.PhoneType;
                buttonProgrammingTreeView.LorritorConsoleType            = LorritorConsoleType.PhoneConsole; 
                ResetUndoRedo();
                dssConsoleView.CreateButtons();

                // Clearing the selection first guarantees that setting an index raises
                // SelectedIndexChanged. For example, with consoleType DssConsole2 and three items,
                // index 2 is chosen; with only two items, the DssConsole2 test fails and index 0,
                // the phone, is chosen.
                consoleTypeComboBox.SelectedIndex                   = -1;
                if (consoleType == LorritorConsoleType.PhoneConsole &&
                    consoleTypeComboBox.Items.Count > 0)
                {
                    consoleTypeComboBox.SelectedIndex               = 0;

                }
                else if (consoleType == LorritorConsoleType.DssConsole1 &&
                         consoleTypeComboBox.Items.Count > 1)
                {
                    consoleTypeComboBox.SelectedIndex               = 1;

                }
                else if (consoleType == LorritorConsoleType.DssConsole2 &&
                         consoleTypeComboBox.Items.Count > 2)
                {
                    consoleTypeComboBox.SelectedIndex               = 2;
                }
                else if (consoleTypeComboBox.Items.Count > 0)
                {
                    consoleTypeComboBox.SelectedIndex               = 0;
                }
                // The view becomes visible and usable only here, after the first key set has
                // loaded.
                this.dssConsoleView.Visible                         = true;
                this.Enabled                                        = true;
                // Cleared so that a later user choice of the console already shown returns early
                // in SelectedIndexChanged.
                loadingFromSwitch                                   = false;
            }
        }
        #endregion

        #region applyButton_Click
        /// <summary>
        /// Commits the key set, then the colour changes, then takes a fresh baseline so IsDirty is
        /// false until the next edit. In dialog mode the button is OK and also closes the dialog.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e)
        {
            lorritorDSSConsoles.Commit();
            //IP 589
            dssConsoleView.CommitColorChangeToDatabase();
            lorritorDSSConsolesCopy                                      = (LorritorDSSConsoles)lorritorDSSConsoles.Clone();

            if (IsDialogMode == true)
            {
                ParentDialog.DialogResult                           = DialogResult.OK;
            }
        }
        #endregion

        #region revertButton_Click
        /// <summary>
        /// In dialog mode the button is Cancel and only closes the dialog. Otherwise it asks the
        /// service to send the keys again; they arrive as a PhoneDSS event that replaces both the
        /// working set and the baseline. The undo history is cleared at once.
        /// </summary>
        private void revertButton_Click(object sender, EventArgs e)
        {
            if (IsDialogMode == true)
            {
                ParentDialog.DialogResult                           = DialogResult.Cancel;
            }
            else
            {
                ElroZoTapi.RefreshDssKeys(false);
                ResetUndoRedo();
            }
        }
        #endregion

        #region consoleTypeComboBox_SelectedIndexChanged
        /// <summary>
        /// Maps the item text to a console type. Choosing the console already shown returns early
        /// outside a reload, which keeps the buttons and the undo history intact. Any real switch
        /// rebuilds the buttons and clears undo and redo.
        /// </summary>
        private void consoleTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (consoleTypeComboBox.SelectedItem.ToString() == "Phone DSS Keys")
            {
                if (dssConsoleView.ConsoleType == LorritorConsoleType.PhoneConsole && loadingFromSwitch == false)
                {
                    return;
                }
                dssConsoleView.ConsoleType                              = LorritorConsoleType.PhoneConsole;
                buttonProgrammingTreeView.LorritorConsoleType                = LorritorConsoleType.PhoneConsole;
            }
            else if (consoleTypeComboBox.SelectedItem.ToString() == "Console 1 DSS Keys")
            {
                if (dssConsoleView.ConsoleType == LorritorConsoleType.DssConsole1 && loadingFromSwitch == false)
                {
                    return;
                }
                dssConsoleView.ConsoleType                              = LorritorConsoleType.DssConsole1;
                buttonProgrammingTreeView.LorritorConsoleType                = LorritorConsoleType.DssConsole1;
            }
            else if (consoleTypeComboBox.SelectedItem.ToString() == "Console 2 DSS Keys")
            {
                if (dssConsoleView.ConsoleType == LorritorConsoleType.DssConsole2 && loadingFromSwitch == false)
                {
                    return;
                }
                dssConsoleView.ConsoleType                              = LorritorConsoleType.DssConsole2;
                buttonProgrammingTreeView.LorritorConsoleType                = LorritorConsoleType.DssConsole2;
            }

            // The snapshots hold the whole key set, but the history is cleared on every switch, so
            // undo never crosses a console change.
            dssConsoleView.CreateButtons();
            ResetUndoRedo();
            consoleType                                                 = dssConsoleView.ConsoleType;
            // On the phone, Print is enabled only for 12-key, 24-key, Redbud and IP phones; it is
            // always enabled on DSS consoles.
            if  (dssConsoleView.ConsoleType == LorritorConsoleType.PhoneConsole)
            {
                if (lorritorDSSConsoles.PhoneType                        == LorritorPhoneType.Phone12Keys                            ||
                    lorritorDSSConsoles.PhoneType                        == LorritorPhoneType.Phone24Keys                         ||
                    lorritorDSSConsoles.PhoneType                        == LorritorPhoneType.Redbud                              ||
                    //IP536
                    lorritorDSSConsoles.PhoneType                        == LorritorPhoneType.PhoneIP)
                {
                    printButton.Enabled                             = true;
                }
                else
                {
                    printButton.Enabled                             = false;
                }
            }
            else
            {
                printButton.Enabled                                 = true;
            }
        }
        #endregion

        #region buttonProgrammingTreeView_DropTargetNotification
        void buttonProgrammingTreeView_DropTargetNotification()
        {
            dssConsoleView.Cursor                                   = Cursors.Default;
        }
        #endregion

        #region dssConsoleView_DragEnter
        /// <summary>
        /// Starts showing the drag image over the console view and accepts the drag as a copy.
        /// </summary>
        private void dssConsoleView_DragEnter(object sender, DragEventArgs e)
        {
            DragHelper.ImageList_DragEnter(dssConsoleView.Handle, e.X - dssConsoleView.Left, e.Y - dssConsoleView.Top);
            e.Effect                                                = DragDropEffects.Copy;
        }
        #endregion

        #region dssConsoleView_DragOver
        /// <summary>
        /// Converts the screen position to this control's client area and then to console view
        /// coordinates by subtracting the view's position. For example, with the view at (258, 30),
        /// client point (300, 100) becomes (42, 70). This holds because kryptonPanel fills the
        /// control from (0, 0).
        /// </summary>
        private void dssConsoleView_DragOver(object sender, DragEventArgs e)
        {
            Trace.WriteLine("dssConsoleView_DragOver " + DateTime.Now.ToLongTimeString());

            Point pnt = (this.PointToClient(new Point(e.X, e.Y)));
            DragHelper.ImageList_DragMove(pnt.X - dssConsoleView.Left, pnt.Y - dssConsoleView.Top);

            Point pointCtrl = new Point(pnt.X - dssConsoleView.Left, pnt.Y - dssConsoleView.Top);

            // Over empty space the drop is refused and any highlighted button is released.
            DSSButtonCtrl button = dssConsoleView.GetButtonAt(pointCtrl);
            if (button == null)
            {
                e.Effect                                            = DragDropEffects.None;
                if (hoverButton != null)
                {
                    hoverButton.HightlightButton(false);
                    hoverButton                                     = null;
                }
            }
            else
            {
                // Only a move onto a different button changes the highlight: the old button is
                // released and the new one lit. Repeated DragOver calls over one button leave it
                // alone.
                if (button != hoverButton)
                {
                    if (button != hoverButton)
                    {
                        if (hoverButton != null)
                        {
                            hoverButton.HightlightButton(false);
                        }
                    }
                    hoverButton                                     = button;
                    hoverButton.HightlightButton(true);
                }
                e.Effect                                            = DragDropEffects.Copy;
            }
        }
        #endregion

        #region dssConsoleView_DragLeave
        /// <summary>
        /// Hides the drag image and releases the highlighted button when the pointer leaves the
        /// console view.
        /// </summary>
        private void dssConsoleView_DragLeave(object sender, EventArgs e)
        {
            Trace.WriteLine("dssConsoleView_DragLeave");
            DragHelper.ImageList_DragLeave(dssConsoleView.Handle);
            if (hoverButton != null)
            {
                hoverButton.HightlightButton(false);
                hoverButton                                         = null;
            }
        }
        #endregion

        #region dssConsoleView_DragDrop
        /// <summary>
        /// Clears the highlight and the drag image and sets the effect to None. This handler
        /// changes no key.
        /// </summary>
        private void dssConsoleView_DragDrop(object sender, DragEventArgs e)
        {
            if (hoverButton != null)
            {
                hoverButton.HightlightButton(false);
                hoverButton                                         = null;
            }

            Trace.WriteLine("dssConsoleView_DragDrop");
            DragHelper.ImageList_DragLeave(buttonProgrammingTreeView.Handle);
            e.Effect                                                = DragDropEffects.None;
        }
        #endregion

        #region AddUndo
        /// <summary>
        /// Clones the given set, so later edits to the live object can't alter the snapshot, and
        /// pushes it at index 0. Any new change empties redo. For example, undo [B, A] and redo [C]
        /// become undo [clone of D, B, A] and redo [].
        /// </summary>
        private void AddUndo(LorritorDSSConsoles lorritorDSSConsolesUndo)
        {
            LorritorDSSConsoles clone                                    = (LorritorDSSConsoles)lorritorDSSConsolesUndo.Clone();
            undoArray.Insert(0, clone);
            redoArray.Clear();
            UpdateUndoRedo();
        }
        #endregion

        #region dssConsoleView_UpdateUndoButtonEventHandler
        private void dssConsoleView_UpdateUndoButtonEventHandler(LorritorDSSConsoles dSSConsoles)
        {
            AddUndo(dSSConsoles);
        }
        #endregion

        #region ElroZoTapi_UpdateButtonEventHandler
        /// <summary>
        /// After the console view changes keys, Apply and Revert are re-evaluated against the
        /// baseline.
        /// </summary>
        private void ElroZoTapi_UpdateButtonEventHandler(LorritorDSSConsoles dSSConsoles)
        {
            UpdateUI();
        }
        #endregion

        #region GetSelectionEventHandler
        /// <summary>
        /// Returns the key held in the Tag of the tree's clicked node, or null when no node has
        /// been clicked.
        /// </summary>
        private LorritorDSSKey GetSelectionEventHandler()
        {
            if (buttonProgrammingTreeView.ClickedNode != null)
            {
                return (LorritorDSSKey)buttonProgrammingTreeView.ClickedNode.Tag;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region buttonClearConsole_Click
        /// <summary>
        /// After a Yes, the button colours for the shown console are cleared in the database and
        /// the current set is pushed for undo. Then only the flag for the shown console is passed
        /// as true to ClearConsole, and the view is redrawn.
        /// </summary>
        private void buttonClearConsole_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you wish to clear the current console?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                dssConsoleView.ClearConsoleButtonColorInDatabase();
                // The snapshot is taken before ClearConsole, so undo brings back the keys as they
                // were before clearing.
                AddUndo(this.lorritorDSSConsoles);
                if (dssConsoleView.ConsoleType == LorritorConsoleType.PhoneConsole)
                {
                    lorritorDSSConsoles.ClearConsole(true, false, false);
                }
                else if (dssConsoleView.ConsoleType == LorritorConsoleType.DssConsole1)
                {
                    lorritorDSSConsoles.ClearConsole(false, true, false);
                }
                else if (dssConsoleView.ConsoleType == LorritorConsoleType.DssConsole2)
                {
                    lorritorDSSConsoles.ClearConsole(false, false, true);
                }
                dssConsoleView.RedrawAllButtons();
                dssConsoleView.Invalidate(true);
                UpdateUI();
            }
        }
        #endregion

        #region buttonClearAllConsoles_Click
        /// <summary>
        /// Same sequence as clearing one console, but applied to the phone and both consoles at
        /// once.
        /// </summary>
        private void buttonClearAllConsoles_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you wish to clear ALL consoles?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                dssConsoleView.ClearAllConsolesButtonColorInDatabase();
                AddUndo(this.lorritorDSSConsoles);
                lorritorDSSConsoles.ClearAllConsoles();
                dssConsoleView.RedrawAllButtons();
                dssConsoleView.Invalidate(true);
                UpdateUI();
            }
        }
        #endregion

        #region undoButton_Click
        /// <summary>
        /// Requires a non-empty undo list; UpdateUndoRedo disables the button otherwise. For
        /// example, undo [S2, S1] and current C become current S2, undo [S1] and redo [C]. The live
        /// set moves to redo without cloning because it stops being edited.
        /// </summary>
        private void undoButton_Click(object sender, EventArgs e)
        {
            redoArray.Insert(0, lorritorDSSConsoles);
            lorritorDSSConsoles                                  = (LorritorDSSConsoles)undoArray[0];
            undoArray.RemoveAt(0);
            UpdateUndoRedo();
            dssConsoleView.LorritorDSSConsoles                   = lorritorDSSConsoles;
            dssConsoleView.CreateButtons();
        }
        #endregion

        #region redoButton_Click
        /// <summary>
        /// Mirror of undo: the live set goes to the front of undo and the newest redo entry becomes
        /// the working set. Requires a non-empty redo list, which the button's enabling ensures.
        /// </summary>
        private void redoButton_Click(object sender, EventArgs e)
        {
            undoArray.Insert(0, lorritorDSSConsoles);
            lorritorDSSConsoles                                  = (LorritorDSSConsoles)redoArray[0];
            redoArray.RemoveAt(0);
            UpdateUndoRedo();
            dssConsoleView.LorritorDSSConsoles                   = lorritorDSSConsoles;
            dssConsoleView.CreateButtons();
        }
        #endregion

        #region printButton_Click
        /// <summary>
        /// A layout dialog runs first and stores its choices in fields only when it returns OK.
        /// Then the printer dialog runs, and the page is printed once, or twice for a DSS console.
        /// Printing errors are logged and not shown to the user.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            LorritorPhoneType         LorritorPhoneType               = dssConsoleView.PhoneType;
            DialogResult         dialogResult               = DialogResult.Cancel;

            // Only a Redbud phone on its own keys gets the dialog with left and right strips.
            // Every other phone, and both DSS consoles, use the 48-key dialog.
            if (LorritorPhoneType == LorritorPhoneType.Redbud && consoleType == LorritorConsoleType.PhoneConsole)
            {
                FeatureKeyPrintRedbudDlg dlg = new FeatureKeyPrintRedbudDlg(printColor, offset, printLeft, printRight);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    printColor                           = dlg.PrintColor;
                    offset                               = new Point(dlg.Offset.X, dlg.Offset.Y);
                    printLeft                            = dlg.PrintLeft;
                    printRight                           = dlg.PrintRight;
                    dialogResult                         = DialogResult.OK;
                }
            }
            else
            {
                FeatureKeyPrint48KeyDlg dlg      = new FeatureKeyPrint48KeyDlg(printColor, offset, useGreyLabelSide, useOverlayPositionBottom);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    printColor                           = dlg.PrintColor;
                    offset                               = new Point(dlg.Offset.X, dlg.Offset.Y);
                    // IP335
                    useGreyLabelSide                     = dlg.UseGreyLabelSide;
                    // IP335
                    useOverlayPositionBottom             = dlg.UseOverlayPositionBottom;
                    dialogResult                         = DialogResult.OK;
                }
            }

            if (dialogResult == DialogResult.OK)
            {
                try
                {
                    if (printDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Set before printing so the first page drawn is panel 1.
                        printPage                                       = 1;

                        printButtonDocument.PrinterSettings             = printDialog.PrinterSettings;
                        printButtonDocument.DocumentName                = "DSS Key Layout";
                        printButtonDocument.PrinterSettings.FromPage    = 1;
                        printButtonDocument.PrinterSettings.ToPage      = 2;
                        // The phone prints one page, with page 1 as the last page unless both
                        // Redbud strips are chosen. A console calls Print twice; since PrintPage
                        // leaves HasMorePages false, each call yields one page, the first with
                        // printPage 1 (panel 1) and the second with 2 (panel 2).
                        if (dssConsoleView.ConsoleType                  == LorritorConsoleType.PhoneConsole)
                        {
                            if (LorritorPhoneType == LorritorPhoneType.Redbud && printLeft == true && printRight == true)
                            {
                                printButtonDocument.Print();
                            }
                            else
                            {
                                printButtonDocument.PrinterSettings.ToPage      = 1;
                                printButtonDocument.Print();
                            }
                        }
                        else
                        {
                            printButtonDocument.Print();
                            printButtonDocument.Print();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.OutputError("Error printing buttons - " + ex.Message + " - " + ex.StackTrace);
                }
            }
        }
        #endregion

        #region printButtonDocument_BeginPrint
        private void printButtonDocument_BeginPrint(object sender, PrintEventArgs e)
        {
        }
        #endregion

        #region printButtonDocument_EndPrint
        private void printButtonDocument_EndPrint(object sender, PrintEventArgs e)
        {
        }
        #endregion

        #region printButtonDocument_PrintPage
        /// <summary>
        /// Picks a grid for the phone type and console, prints a header except on a Redbud phone,
        /// and then writes each key's name into its cell in row order. Unknown keys leave their
        /// cell blank.
        /// </summary>
        private void printButtonDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            LorritorPhoneType         LorritorPhoneType                  = dssConsoleView.PhoneType;
            LorritorConsoleType       LorritorConsoleType                = dssConsoleView.ConsoleType;

            // The default grid of 10 rows and 3 columns (30 keys), starting at (280, 555) with
            // steps of 85 by 44, is used for the 24-key phone and for both DSS consoles.
            Point                overlayStartPos               = new Point(280, 555);
            Int32                columnIncrement               = 85;
            Int32                rowIncrement                  = 44;
            Int32                buttonWidth                   = 80;
            Int32                buttonHeight                  = 15;
            Int32                maxRow                        = 10;
            Int32                maxColumn                     = 3;
            paperPositionOffset                                = new Point(0, 0);
            StringFormat stringFormat        = new StringFormat();
            stringFormat.Alignment           = StringAlignment.Center;
            stringFormat.LineAlignment       = StringAlignment.Center;
            stringFormat.Trimming            = StringTrimming.Character;

            if (LorritorPhoneType                            == LorritorPhoneType.Redbud &&
                LorritorConsoleType                          == LorritorConsoleType.PhoneConsole)
            {
                // A Redbud phone prints a single column of 16 rows, left aligned in 60 by 30
                // boxes.
                overlayStartPos                         = new Point(225, 168);
                columnIncrement                         = 85;
                rowIncrement                            = 39;
                buttonWidth                             = 60;
                buttonHeight                            = 30;
                maxRow                                  = 16;
                maxColumn                               = 1;
                stringFormat.Alignment                  = StringAlignment.Near;
            }
            else if (LorritorPhoneType                       == LorritorPhoneType.Phone12Keys &&
                     LorritorConsoleType                     == LorritorConsoleType.PhoneConsole)
            {
                // A 12-key phone prints 3 rows of 4 columns (12 keys), shifted by (-20, -15) on
                // the paper.
                overlayStartPos                         = new Point(280, 555);
                paperPositionOffset                     = new Point(-20, -15);
                columnIncrement                         = 75;
                rowIncrement                            = 40;
                buttonWidth                             = 65;
                buttonHeight                            = 15;
                maxRow                                  = 3;
                maxColumn                               = 4;
            }
            else if (LorritorPhoneType                       == LorritorPhoneType.PhoneIP   &&
                     LorritorConsoleType                     == LorritorConsoleType.PhoneConsole)
            //IP 536 End
            {
                // An IP phone keeps the default 10 by 3 grid and box size but starts at (298, 199)
                // with tighter spacing.
                overlayStartPos                         = new Point(298, 199);
                columnIncrement                         = 74;
                rowIncrement                            = 43;
            }

            // keyIndex runs across the grid in row order, equal to row times maxColumn plus
            // column. For example, on the default grid, row 2 column 1 is key 7, drawn at X 365
            // and Y 643 before offsets.
            int          keyIndex                       = 0;
            Int32        row                            = 0;
            Int32        column                         = 0;
            LorritorDSSKey    lorritorDSSKey                      = null;
            Color        fontColor                      = Color.Black;
            Rectangle    rectangle;
            string       keyLabel                       = "";
            Font         font                           = new Font("Microsoft Sans Serif", 7.5F, FontStyle.Bold);

            // Every layout except the Redbud phone gets a header line. On a DSS console the header
            // also names the console and the panel, taken from printPage.
            if (LorritorPhoneType                            != LorritorPhoneType.Redbud ||
                (LorritorConsoleType                         == LorritorConsoleType.DssConsole1 ||
                 LorritorConsoleType                         == LorritorConsoleType.DssConsole2))
            {
                keyLabel                                = "Extension: " + extension;
                if (LorritorConsoleType                      == LorritorConsoleType.DssConsole1)
                {
                    if (printPage                       == 1)
                    {
                        keyLabel                        = "Extension: " + extension + " DSS 1: Panel 1";
                    }
                    else
                    {
                        keyLabel                        = "Extension: " + extension + " DSS 1: Panel 2";
                    }
                }
                else if (LorritorConsoleType                 == LorritorConsoleType.DssConsole2)
                {
                    if (printPage                       == 1)
                    {
                        keyLabel                        = "Extension: " + extension + " DSS 2: Panel 1";
                    }
                    else
                    {
                        keyLabel                        = "Extension: " + extension + " DSS 2: Panel 2";
                    }
                }
                // row is still 0 here, so the header sits at the grid's start point, shifted by
                // boxOffset.
                rectangle                               = new Rectangle(overlayStartPos.X + offset.X + this.boxOffset.X, overlayStartPos.Y + offset.Y + (row * rowIncrement) + this.boxOffset.Y, this.boxSize.Width, this.boxSize.Height);
                e.Graphics.DrawString(keyLabel, font, new SolidBrush(fontColor), rectangle, stringFormat);
            }

            while (row                                  < maxRow)
            {
                column                                  = 0;
                while (column                           < maxColumn)
                {
                    keyLabel                            = "";

                    // Console 1 reads Console1Buttons on page 1 and Console2Buttons after that;
                    // console 2 reads Console3Buttons, then Console4Buttons; the phone always
                    // reads PhoneButtons. Each list must hold at least maxRow times maxColumn
                    // keys, for example 30 on the default grid.
                    if (LorritorConsoleType                  == LorritorConsoleType.DssConsole1)
                    {
                        if (printPage                   == 1)
                        {
                            lorritorDSSKey                   = (LorritorDSSKey)dssConsoleView.LorritorDSSConsoles.Console1Buttons[keyIndex];
                        }
                        else
                        {
                            lorritorDSSKey                   = (LorritorDSSKey)dssConsoleView.LorritorDSSConsoles.Console2Buttons[keyIndex];
                        }
                    }
                    else if (LorritorConsoleType                 == LorritorConsoleType.DssConsole2)
                    {
                        if (printPage                   == 1)
                        {
                            lorritorDSSKey                   = (LorritorDSSKey)dssConsoleView.LorritorDSSConsoles.Console3Buttons[keyIndex];
                        }
                        else
                        {
                            lorritorDSSKey                   = (LorritorDSSKey)dssConsoleView.LorritorDSSConsoles.Console4Buttons[keyIndex];
                        }
                    }
                    else
                    {
                        lorritorDSSKey                       = (LorritorDSSKey)dssConsoleView.LorritorDSSConsoles.PhoneButtons[keyIndex];
                    }
                    // Keys of type Unknown draw nothing but still advance column and keyIndex, so
                    // later keys stay in their own cells.
                    if (lorritorDSSKey.LorritorDssKeyType         != LorritorDssKeyType.Unknown)
                    {
                        // In colour mode a key using defaults takes its type's default text
                        // colour; otherwise it uses its own text colour.
                        if (printColor == true)
                        {
                            if (lorritorDSSKey.UseDefault    == true)
                            {
                                fontColor               = LorritorDSSKey.GetDefaultTextColor(lorritorDSSKey.LorritorDssKeyType);
                            }
                            else
                            {
                                fontColor               = lorritorDSSKey.TextColor;
                            }
                        }
                        else
                        {
                            fontColor                   = Color.Black;
                        }

                        keyLabel                        = lorritorDSSKey.Name;


                        //IP 536 Begin
                        if (LorritorPhoneType                == LorritorPhoneType.Redbud      &&
                            LorritorConsoleType              == LorritorConsoleType.PhoneConsole)
                        {
                            // On a Redbud phone the same label is drawn on the left strip, on the
                            // right strip shifted by rightColumnOffset, or on both.
                            if (printLeft == true)
                            {
                                rectangle                   = new Rectangle(overlayStartPos.X + paperPositionOffset.X + offset.X + (column * columnIncrement), overlayStartPos.Y + paperPositionOffset.Y + offset.Y + (row * rowIncrement), buttonWidth, buttonHeight);
                                e.Graphics.DrawString(keyLabel, font, new SolidBrush(fontColor), rectangle, stringFormat);
                            }
                            if (printRight == true)
                            {
                                rectangle                   = new Rectangle(overlayStartPos.X + paperPositionOffset.X + offset.X + (column * columnIncrement) + rightColumnOffset, overlayStartPos.Y + paperPositionOffset.Y + offset.Y + (row * rowIncrement), buttonWidth, buttonHeight);
                                e.Graphics.DrawString(keyLabel, font, new SolidBrush(fontColor), rectangle, stringFormat);
                            }
                        }
                        else
                        {
                            rectangle                   = new Rectangle(overlayStartPos.X + paperPositionOffset.X + offset.X + (column * columnIncrement), overlayStartPos.Y + paperPositionOffset.Y + offset.Y + (row * rowIncrement), buttonWidth, buttonHeight);
                            e.Graphics.DrawString(keyLabel, font, new SolidBrush(fontColor), rectangle, stringFormat);
                        }
                    }
                    column++;
                    keyIndex++;
                }
                row++;
            }
            // Advancing the page makes the next Print call on a DSS console draw panel 2.
            printPage++;
        }
        #endregion

        #region printButtonDocument_QueryPageSettings
        private void printButtonDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
        }
        #endregion

        #region UpdateUI
        /// <summary>
        /// Apply is enabled only when the working set differs from the baseline. Revert is enabled
        /// when there are changes, and always in dialog mode, where it is Cancel and must be able
        /// to close the dialog.
        /// </summary>
        private void UpdateUI()
        {
            bool isDirty                                   = lorritorDSSConsoles.IsDirty(lorritorDSSConsolesCopy);

            if (isDirty == true || IsDialogMode == true)
            {
                if (isDirty == true)
                {
                    this.applyButton.Enabled               = true;
                }
                else
                {
                    this.applyButton.Enabled               = false;
                }
                this.revertButton.Enabled                  = true;
            }
            else
            {
                this.applyButton.Enabled                   = false;
                this.revertButton.Enabled                  = false;
            }
        }
        #endregion

        #region UpdateUndoRedo
        /// <summary>
        /// The button states follow the list counts. UpdateUI is called at the end, so every undo
        /// or redo change also refreshes Apply and Revert.
        /// </summary>
        private void UpdateUndoRedo()
        {
            if (undoArray.Count > 0)
            {
                this.undoButton.Enabled = true;
            }
            else
            {
                this.undoButton.Enabled = false;
            }
            if (redoArray.Count > 0)
            {
                this.redoButton.Enabled = true;
            }
            else
            {
                this.redoButton.Enabled = false;
            }
            UpdateUI();
        }
        #endregion

        #region ResetUndoRedo
        /// <summary>
        /// Called when keys load, when the console changes and on Revert, so the history only ever
        /// covers edits to the current load and console.
        /// </summary>
        private void ResetUndoRedo()
        {
            undoArray.Clear();
            redoArray.Clear();
            UpdateUndoRedo();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the components created in InitializeComponent before the base control is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Creates the controls and lays them out in kryptonPanel, which fills the view. It wires
        /// the print document, the buttons, the combo box and the console view's drag events, and
        /// enables dropping on both the tree and the console view.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
            this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
            this.buttonContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.editButtonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printButtonDocument = new System.Drawing.Printing.PrintDocument();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.buttonProgrammingTreeView = new Lorritor.VIP7.PribeLor.ButtonProgrammingTreeView(this.components);
            this.revertButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.applyButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.buttonClearAllConsoles = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.buttonClearConsole = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.printButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.redoButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.undoButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.consoleTypeComboBox = new System.Windows.Forms.ComboBox();
            this.dssConsoleView = new Lorritor.VIP7.PribeLor.DSSConsoleView();
            this.buttonContextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListTreeView
            // 
            this.imageListTreeView.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListTreeView.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageListDrag
            // 
            this.imageListDrag.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListDrag.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListDrag.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buttonContextMenuStrip
            // 
            this.buttonContextMenuStrip.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.editButtonToolStripMenuItem});
            this.buttonContextMenuStrip.Name = "contextMenuStrip";
            this.buttonContextMenuStrip.Size = new System.Drawing.Size(141, 48);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(140, 22);
            this.toolStripMenuItem1.Text = "Clear Button";
            // 
            // editButtonToolStripMenuItem
            // 
            this.editButtonToolStripMenuItem.Name = "editButtonToolStripMenuItem";
            this.editButtonToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.editButtonToolStripMenuItem.Text = "Edit Button";
            // 
            // printButtonDocument
            // 
            this.printButtonDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printButtonDocument_BeginPrint);
            this.printButtonDocument.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printButtonDocument_EndPrint);
            this.printButtonDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printButtonDocument_PrintPage);
            this.printButtonDocument.QueryPageSettings += new System.Drawing.Printing.QueryPageSettingsEventHandler(this.printButtonDocument_QueryPageSettings);
            // 
            // printDialog
            // 
            this.printDialog.UseEXDialog = true;
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.buttonProgrammingTreeView);
            this.kryptonPanel.Controls.Add(this.revertButton);
            this.kryptonPanel.Controls.Add(this.applyButton);
            this.kryptonPanel.Controls.Add(this.buttonClearAllConsoles);
            this.kryptonPanel.Controls.Add(this.buttonClearConsole);
            this.kryptonPanel.Controls.Add(this.printButton);
            this.kryptonPanel.Controls.Add(this.redoButton);
            this.kryptonPanel.Controls.Add(this.undoButton);
            this.kryptonPanel.Controls.Add(this.consoleTypeComboBox);
            this.kryptonPanel.Controls.Add(this.dssConsoleView);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(943, 479);
            this.kryptonPanel.TabIndex = 28;
            // 
            // buttonProgrammingTreeView
            // 
            this.buttonProgrammingTreeView.AllowDrop = true;
            this.buttonProgrammingTreeView.LorritorConsoleType = Lorritor.CoreServices.ElroZo.Tapi.LorritorConsoleType.Unknown;
            this.buttonProgrammingTreeView.LorritorPhoneType = Lorritor.CoreServices.ElroZo.Tapi.LorritorPhoneType.Unknown;
            this.buttonProgrammingTreeView.ImageIndex = 0;
            this.buttonProgrammingTreeView.ImageList = this.imageListTreeView;
            this.buttonProgrammingTreeView.Location = new System.Drawing.Point(3, 30);
            this.buttonProgrammingTreeView.Name = "buttonProgrammingTreeView";
            this.buttonProgrammingTreeView.PresenceManagement = null;
            this.buttonProgrammingTreeView.SelectedImageIndex = 0;
            this.buttonProgrammingTreeView.Size = new System.Drawing.Size(249, 446);
            this.buttonProgrammingTreeView.TabIndex = 35;
            // 
            // revertButton
            // 
            this.revertButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.revertButton.Location = new System.Drawing.Point(354, 451);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new System.Drawing.Size(90, 25);
            this.revertButton.TabIndex = 34;
            this.revertButton.Values.Text = "Revert";
            this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.applyButton.Location = new System.Drawing.Point(258, 451);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(90, 25);
            this.applyButton.TabIndex = 33;
            this.applyButton.Values.Text = "Apply";
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // buttonClearAllConsoles
            // 
            this.buttonClearAllConsoles.Location = new System.Drawing.Point(504, 1);
            this.buttonClearAllConsoles.Name = "buttonClearAllConsoles";
            this.buttonClearAllConsoles.Size = new System.Drawing.Size(90, 25);
            this.buttonClearAllConsoles.TabIndex = 32;
            this.buttonClearAllConsoles.Values.Text = "Clear All";
            this.buttonClearAllConsoles.Click += new System.EventHandler(this.buttonClearAllConsoles_Click);
            // 
            // buttonClearConsole
            // 
            this.buttonClearConsole.Location = new System.Drawing.Point(409, 1);
            this.buttonClearConsole.Name = "buttonClearConsole";
            this.buttonClearConsole.Size = new System.Drawing.Size(90, 25);
            this.buttonClearConsole.TabIndex = 31;
            this.buttonClearConsole.Values.Text = "Clear Console";
            this.buttonClearConsole.Click += new System.EventHandler(this.buttonClearConsole_Click);
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(172, 3);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(80, 25);
            this.printButton.TabIndex = 30;
            this.printButton.Values.Text = "Print";
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // redoButton
            // 
            this.redoButton.Location = new System.Drawing.Point(84, 3);
            this.redoButton.Name = "redoButton";
            this.redoButton.Size = new System.Drawing.Size(82, 25);
            this.redoButton.TabIndex = 29;
            this.redoButton.Values.Text = "Redo";
            this.redoButton.Click += new System.EventHandler(this.redoButton_Click);
            // 
            // undoButton
            // 
            this.undoButton.Location = new System.Drawing.Point(3, 3);
            this.undoButton.Name = "undoButton";
            this.undoButton.Size = new System.Drawing.Size(75, 25);
            this.undoButton.TabIndex = 28;
            this.undoButton.Values.Text = "Undo";
            this.undoButton.Click += new System.EventHandler(this.undoButton_Click);
            // 
            // consoleTypeComboBox
            // 
            this.consoleTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.consoleTypeComboBox.FormattingEnabled = true;
            this.consoleTypeComboBox.Location = new System.Drawing.Point(258, 3);
            this.consoleTypeComboBox.Name = "consoleTypeComboBox";
            this.consoleTypeComboBox.Size = new System.Drawing.Size(141, 21);
            this.consoleTypeComboBox.TabIndex = 20;
            this.consoleTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.consoleTypeComboBox_SelectedIndexChanged);
            // 
            // dssConsoleView
            // 
            this.dssConsoleView.AllowDrop = true;
            this.dssConsoleView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dssConsoleView.ConsoleType = Lorritor.CoreServices.ElroZo.Tapi.LorritorConsoleType.PhoneConsole;
            this.dssConsoleView.LorritorDSSConsoles = null;
            this.dssConsoleView.Location = new System.Drawing.Point(258, 30);
            this.dssConsoleView.Name = "dssConsoleView";
            this.dssConsoleView.PhoneType = Lorritor.CoreServices.ElroZo.Tapi.LorritorPhoneType.Phone24Keys;
            this.dssConsoleView.Size = new System.Drawing.Size(511, 417);
            this.dssConsoleView.TabIndex = 21;
            this.dssConsoleView.DragDrop += new System.Windows.Forms.DragEventHandler(this.dssConsoleView_DragDrop);
            this.dssConsoleView.DragEnter += new System.Windows.Forms.DragEventHandler(this.dssConsoleView_DragEnter);
            this.dssConsoleView.DragOver += new System.Windows.Forms.DragEventHandler(this.dssConsoleView_DragOver);
            this.dssConsoleView.DragLeave += new System.EventHandler(this.dssConsoleView_DragLeave);
            // 
            // FeatureKeysView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel);
            this.Name = "FeatureKeysView";
            this.Size = new System.Drawing.Size(943, 479);
            this.buttonContextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
