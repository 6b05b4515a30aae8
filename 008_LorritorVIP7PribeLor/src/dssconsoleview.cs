/*
 * Shows a grid of DSS key buttons inside a docked panel and lets the user rearrange keys by drag
 * and drop, with undo and save notifications raised to the host through events. CreateButtons
 * builds the grid from the console type, phone type and the key lists in the consoles object.
 * Buttons start drags through ButtonDrag, and drops land in the DragDrop handler, which swaps or
 * copies key values. Text colours per code value are edited in an in-memory copy of the extension
 * data's button list and are written back only by CommitColorChangeToDatabase.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;
using Lorritor.Shared.Code;


namespace Lorritor.VIP7.PribeLor
{
    public class DSSConsoleView : UserControl
    {
        /// <summary>
        /// Sentinel returned by GetIndexBasedOnCodeValue when no colour entry matches a code value;
        /// valid list indexes are never negative, so -1 cannot clash with a hit.
        /// </summary>
        private const int NO_COLOR_AVAILABLE_FOR_CODEVALUE = -1;

        private System.Windows.Forms.ImageList imageListDrag;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the key lists the grid reads from; while null, CreateButtons still lays out the
        /// grid but every button gets a null key.
        /// </summary>
        private LorritorDSSConsoles      lorritorDSSConsoles      = null;
        private LorritorConsoleType      consoleType         = LorritorConsoleType.Unknown;
        private LorritorPhoneType        phoneType           = LorritorPhoneType.Unknown;
        /// <summary>
        /// groups, rows and cols are overwritten at the start of every CreateButtons call, so they
        /// only describe the layout of the most recent build.
        /// </summary>
        private int                 groups              = 0;
        private int                 rows                = 0;
        private int                 cols                = 0;
        private ExtensionData       extensionData       = null;
        /// <summary>
        /// A detached button with no key and no owner, kept only to render drag bitmaps in
        /// ButtonDrag; it is never added to the panel.
        /// </summary>
        private DSSButtonCtrl       _ButtonCtrl         = new DSSButtonCtrl(null, null);
        /// <summary>
        /// Editable copy of the feature-key colour entries (LorritorFeatureKeyColor objects holding
        /// a code value and a colour name); the ExtensionData setter creates it, and the color
        /// methods below read and change only this copy.
        /// </summary>
        private ArrayList       workingButtonList   = null;
        /// <summary>
        /// Raised with the consoles object after a change that should be saved;
        /// UpdateUndoButtonEventHandler is raised before a change so the host can keep the prior
        /// state.
        /// </summary>
        public event UpdateButtonEventHandler       UpdateButtonEventHandler    = null;
        public event UpdateUndoButtonEventHandler   UpdateUndoButtonEventHandler= null;
        public event GetTreeSelectionEventHandler GetTreeSelectionEventHandler = null;

        #region Constructor/Dispose

        // constructor
        public DSSConsoleView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // At this point consoleType is Unknown and the consoles object is null, so the default
            // 10 by 3 grid of empty buttons is built; a caller that sets the properties at run
            // time must call CreateButtons again.
            this.CreateButtons();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The point must be in panel coordinates, and only controls whose exact type is
        /// DSSButtonCtrl are tested; the first button whose bounds contain the point wins, and null
        /// means the point hit no button.
        /// </summary>
        public DSSButtonCtrl GetButtonAt(Point pt)
        {
            DSSButtonCtrl button = null;

            foreach(Control control in kryptonPanel.Controls)
            {
                if (control.GetType() == typeof(DSSButtonCtrl))
                {
                    Rectangle rectangle = new Rectangle(control.Location, control.Size);

                    if (rectangle.Contains(pt))
                    {
                        button = (DSSButtonCtrl)control;

                        break;
                    }
                }
            }

            return button;
        }

        /// <summary>
        /// Rebuilds every button from scratch: picks the group, row and column counts, clears the
        /// panel, then walks groups, rows and columns in that order, assigning each cell the next
        /// key from the matching list and positioning it.
        /// </summary>
        public void CreateButtons()
        {
            // set the group, row, and column defaults
            groups = 1;
            // These defaults stay in force for an Unknown console type and for a phone console
            // whose phone type matches none of the branches below.
            rows   = 10;
            cols   = 3;

            #region Define number of buttons/columns

            // set the group, row, and column counts
            if (consoleType == LorritorConsoleType.PhoneConsole)
            {
                if (phoneType == LorritorPhoneType.Phone12Keys)
                {
                    groups      = 1;
                    rows        = 3;
                    cols        = 4;
                }
                else if ((phoneType == LorritorPhoneType.Phone24Keys) || (phoneType == LorritorPhoneType.PhoneIP))
                {
                    groups      = 1;
                    rows        = 10;
                    cols        = 3;
                }
                else if (phoneType == LorritorPhoneType.Redbud)
                {
                    groups      = 1;
                    rows        = 16;
                    cols        = 1;
                }
                else if (phoneType == LorritorPhoneType.Phone48Keys)
                {
                    groups      = 3;
                    rows        = 16;
                    cols        = 1;
                }
                else if (phoneType == LorritorPhoneType.Phone36Keys)
                {
                    groups      = 3;
                    rows        = 6;
                    cols        = 2;
                }
            }
            else
            {
                // setup for console configuration
                if (consoleType == LorritorConsoleType.DssConsole1)
                {
                    // Both DSS console types build two groups of 10 by 3, or 60 buttons; they
                    // differ only in which key lists fill them.
                    groups      = 2;
                    rows        = 10;
                    cols        = 3;
                }
                else if (consoleType == LorritorConsoleType.DssConsole2)
                {
                    groups      = 2;
                    rows        = 10;
                    cols        = 3;
                }
            }

            #endregion

            #region Dynamically create buttons

            // Removing the old buttons first keeps a rebuild from stacking a second grid on top of
            // the first.
            kryptonPanel.Controls.Clear();

            int         i;
            int         j;
            int         group           = 0;
            int         keyCounter      = 0;
            int         tabIndex        = 0;

            DSSButtonCtrl               button  = null;
            LorritorDSSKey                   key     = null;
            int                         gap         = 0;
            int                         gap1        = 0;

            while (group < groups)
            {
                i           = 0;

                // Each DSS console group reads its own list, so its index restarts at zero; a
                // phone console keeps counting across groups because all its groups share
                // PhoneButtons, so a 48-key phone reads indexes 0 to 47 over its three groups of
                // 16.
                if (consoleType != LorritorConsoleType.PhoneConsole)
                {
                    keyCounter  = 0;
                }

                Size dssKeySize = new Size();

                if (consoleType == LorritorConsoleType.PhoneConsole)
                {
                    dssKeySize = DSSButtonCtrl.GetDssKeySize(phoneType);
                }
                else
                {
                    // DSS consoles always use the 24-key button size, matching the Phone24Keys
                    // type assigned to their buttons further down.
                    dssKeySize = DSSButtonCtrl.GetDssKeySize(LorritorPhoneType.Phone24Keys);
                }

                // gap shifts each group right by the width of the groups before it plus 25 pixels
                // per group; with a key width of 60 and three columns, group 1 starts at x =
                // 1*60*3 + 25 = 205. gap1 is the same idea vertically with 15 pixels, used only by
                // the 36-key phone.
                gap         = group * dssKeySize.Width * cols + group * 25;
                gap1        = group * dssKeySize.Height * rows + group * 15;
                
                while (i < rows)
                {
                    j           = 0;

                    while (j < cols)
                    {
                        key     = null;

                        // create the button
                        try
                        {
                            if (lorritorDSSConsoles != null)
                            {
                                // get key for phone buttons...
                                if (consoleType == LorritorConsoleType.PhoneConsole)
                                {
                                    // The count check leaves key null when the list is shorter
                                    // than the grid, so surplus cells still get a button.
                                    if (keyCounter < lorritorDSSConsoles.PhoneButtons.Count)
                                    {
                                        key = (LorritorDSSKey)lorritorDSSConsoles.PhoneButtons[keyCounter];
                                    }
                                }
                                else if (consoleType == LorritorConsoleType.DssConsole1)
                                {
                                    if (group == 0)
                                    {
                                        if (keyCounter < lorritorDSSConsoles.Console1Buttons.Count)
                                        {
                                            key = (LorritorDSSKey)lorritorDSSConsoles.Console1Buttons[keyCounter];
                                        }
                                    }
                                    else
                                    {
                                        if (keyCounter < lorritorDSSConsoles.Console2Buttons.Count)
                                        {
                                            key = (LorritorDSSKey)lorritorDSSConsoles.Console2Buttons[keyCounter];
                                        }
                                    }
                                }
                                else if (consoleType == LorritorConsoleType.DssConsole2)
                                {
                                    if (group == 0)
                                    {
                                        if (keyCounter < lorritorDSSConsoles.Console3Buttons.Count)
                                        {
                                            key = (LorritorDSSKey)lorritorDSSConsoles.Console3Buttons[keyCounter];
                                        }
                                    }
                                    else
                                    {
                                        if (keyCounter < lorritorDSSConsoles.Console4Buttons.Count)
                                        {
                                            key = (LorritorDSSKey)lorritorDSSConsoles.Console4Buttons[keyCounter];
                                        }
                                    }
                                }

                                // The colour lookup reads workingButtonList, so ExtensionData must
                                // be assigned before buttons are created with consoles set. The
                                // stored colour overrides the key's TextColor; otherwise the
                                // default colour for the key type applies. A cell past the end
                                // of its list has no key and gets an empty button.
                                if (key != null && !string.IsNullOrEmpty(key.CodeValue))
                                {
                                    key.TextColor = GetDynamicButtonColor(key.LorritorDssKeyType, key.CodeValue);
                                }
                            }

                            // The view passes itself as the owner, and TabIndex counts up across
                            // all groups so tab order follows the build order.
                            button          = new DSSButtonCtrl(key, this);
                            button.TabIndex = tabIndex;
                            if (consoleType == LorritorConsoleType.PhoneConsole)
                            {
                                button.LorritorPhoneType = this.phoneType;
                            }
                            else
                            {
                                button.LorritorPhoneType = LorritorPhoneType.Phone24Keys;
                            }
                            
                            kryptonPanel.Controls.Add(button);

                            // The 36-key phone stacks its three 6 by 2 groups vertically; every
                            // other layout places groups side by side. With a key height of 20,
                            // group 2 of the 36-key phone starts at y = 2*20*6 + 2*15 = 270.
                            if((phoneType == LorritorPhoneType.Phone36Keys )&&(consoleType == LorritorConsoleType.PhoneConsole))
                            {
                                button.Location = new Point(j * dssKeySize.Width,i * dssKeySize.Height + gap1);
                            }
                            else
                            {
                                button.Location = new Point(j * dssKeySize.Width + gap, i * dssKeySize.Height);
                            }
                        }
                        catch (Exception)
                        {
                            // On a failure the cell is skipped and a message box lists the console
                            // type, key index and, when a key exists, each readable public
                            // property of the key; a property that throws is left out, and the
                            // loops continue with the next cell.
                            string message  = string.Format("Error creating button:\r\nConsole Type: {0}\r\nKey index: ", ConsoleType.ToString()) +
                                              string.Format("{0}\r\nkey is null: {1}\r\n\r\n", keyCounter, (key == null).ToString());

                            if (key != null)
                            {
                                Type type                   = key.GetType();
                                PropertyInfo[] propertyInfo = type.GetProperties();

                                foreach(PropertyInfo prop in propertyInfo)
                                {
                                    try
                                    {
                                        message += string.Format("Name: {0}\r\nValue: {1}\r\n", prop.Name, prop.GetValue(key, null));
                                    }
                                    catch (Exception)
                                    {
                                        // do nothing
                                    }
                                }
                            }

                            MessageBox.Show(message);
                        }

                        // increment
                        keyCounter++;
                        // keyCounter and tabIndex advance even when creating the button failed, so
                        // later cells keep the key indexes they would have had.
                        j++;

                        tabIndex++;
                    }

                    i++;
                }

                // increment
                group++;
            }

            #endregion
        }

        // call this after an operation takes place on a button ui like drag or remove
        public void UpdateChanges()
        {
            // Raises the undo event with the field; UpdateUIChanges raises the save event through
            // the property, which returns the same object, and neither event fires while the
            // consoles object is null or the event has no subscriber.
            if ((lorritorDSSConsoles != null) && (UpdateUndoButtonEventHandler != null))
            {
                UpdateUndoButtonEventHandler(lorritorDSSConsoles);
            }
        }

        // call this after an operation takes place on a button ui like drag or remove
        public void UpdateUIChanges()
        {
            if ((LorritorDSSConsoles != null) && (UpdateButtonEventHandler != null))
            {
                UpdateButtonEventHandler(LorritorDSSConsoles);
            }
        }

        /// <summary>
        /// Asks each button to refresh its own display; the drop handler calls this after changing
        /// key values so every cell shows its current key.
        /// </summary>
        public void RedrawAllButtons()
        {
            foreach(Control control in kryptonPanel.Controls)
            {
                if (control.GetType() == typeof(DSSButtonCtrl))
                {
                    ((DSSButtonCtrl)control).RefreshDisplay();
                }
            }
        }

        /// <summary>
        /// The drag image comes from the detached _ButtonCtrl, given the button's phone type and
        /// key, whether its TabIndex is even, and whether this is a DSS console rather than a phone
        /// console. dx and dy are the cursor offset inside the button, used as the image hotspot.
        /// </summary>
        internal void ButtonDrag(DSSButtonCtrl dssButton, int dx, int dy)
        {
            // create the bitmap for the button
            Bitmap btnBM = _ButtonCtrl.GetButtonImage( dssButton.LorritorPhoneType, dssButton.LorritorDSSKey, ((dssButton.TabIndex % 2) == 0) ? true : false, false, (ConsoleType == LorritorConsoleType.PhoneConsole) ? false : true);

            // set the image list stuff
            imageListDrag.Images.Clear();
            // The image list is sized to this button before the bitmap is added so the drag image
            // keeps the button's dimensions.
            imageListDrag.ImageSize = new Size(dssButton.Size.Width, dssButton.Size.Height);
            imageListDrag.Images.Add(btnBM);

            // setup the drag image
            if (DragHelper.ImageList_BeginDrag(imageListDrag.Handle, 0, dx, dy) == true)
            {
                // begin the drag and drop operation
                DoDragDrop(dssButton, DragDropEffects.Copy);

                // end the drag image
                DragHelper.ImageList_EndDrag();
            }
        }

        /// <summary>
        /// The key comes entirely from whatever the GetTreeSelectionEventHandler subscriber
        /// returns.
        /// </summary>
        public LorritorDSSKey TreeSelection()
        {
            return GetTreeSelectionEventHandler();
        }

        #endregion

        #region Public Button Color Code Dynamic Management Methods
        /// <summary>
        /// Starts from the default colour for the key type and replaces it with the named colour
        /// stored for the code value; for example, an entry with code value "12" and colour name
        /// "Red" turns any key with code value "12" red.
        /// </summary>
        public Color GetDynamicButtonColor(LorritorDssKeyType lorritorDssKeyType, string codeValue)
        {
            Color color = LorritorDSSKey.GetDefaultTextColor(lorritorDssKeyType);
            int index = GetIndexBasedOnCodeValue(codeValue);

            if (index != NO_COLOR_AVAILABLE_FOR_CODEVALUE)
            {
                color = Color.FromName(((LorritorFeatureKeyColor)workingButtonList[index]).TextColor);
            }

            return color;
        }

        /// <summary>
        /// Linear search that returns the first entry whose code value is equal by ordinal string
        /// comparison, or -1 when nothing matches.
        /// </summary>
        public int GetIndexBasedOnCodeValue(string CodeValue)
        {
            for (int i=0; i< workingButtonList.Count; i++)
            {
                if (((LorritorFeatureKeyColor)workingButtonList[i]).CodeValue == CodeValue)
                {
                    return i;
                }
            }

            return NO_COLOR_AVAILABLE_FOR_CODEVALUE;
        }

        // temporary database update.  Commit Color Change to save to database
        public void UpdateButtonColorInDataBase(System.Drawing.Color TextColor, string CodeValue)
        {
            // An empty or null code value is ignored; otherwise the entry for that code is updated
            // in place or appended, so entries added here keep one entry per code value. The
            // colour is stored by its Name string, which GetDynamicButtonColor turns back into a
            // Color.
            if (!string.IsNullOrEmpty(CodeValue))
            {
                int index = GetIndexBasedOnCodeValue(CodeValue);

                if (index == NO_COLOR_AVAILABLE_FOR_CODEVALUE)
                {
                    LorritorFeatureKeyColor fkColor = new LorritorFeatureKeyColor();
                    fkColor.TextColor = TextColor.Name;
                    fkColor.CodeValue = CodeValue;

                    workingButtonList.Add(fkColor);
                }
                else
                {
                    ((LorritorFeatureKeyColor)workingButtonList[index]).TextColor = TextColor.Name;
                    ((LorritorFeatureKeyColor)workingButtonList[index]).CodeValue = CodeValue;
                    
                }
            }
        }

        // temporary database update.  Commit Color Change to save to database
        public void ClearButtonColorInDataBase(string CodeValue)
        {
            // Removes only the first matching entry, and only from the working list; the stored
            // data changes only after CommitColorChangeToDatabase.
            if (!string.IsNullOrEmpty(CodeValue))
            {
                int index = GetIndexBasedOnCodeValue(CodeValue);

                if (index != NO_COLOR_AVAILABLE_FOR_CODEVALUE)
                {
                    workingButtonList.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Drops every stored colour from the working list, including colours for keys not shown in
        /// this view.
        /// </summary>
        public void ClearAllConsolesButtonColorInDatabase()
        {
            workingButtonList.Clear();
        }

        /// <summary>
        /// Unlike ClearAllConsolesButtonColorInDatabase, this removes only the colours for code
        /// values on buttons currently in this panel, so colours of other consoles stay.
        /// </summary>
        public void ClearConsoleButtonColorInDatabase()
        {
            foreach (Control control in kryptonPanel.Controls)
            {
                if (control.GetType() == typeof(DSSButtonCtrl))
                {
                    LorritorDSSKey lorritorDSSKey = ((DSSButtonCtrl)control).LorritorDSSKey;

                    if (!string.IsNullOrEmpty(lorritorDSSKey.CodeValue))
                    {
                        ClearButtonColorInDataBase(lorritorDSSKey.CodeValue);
                    }
                }
            }
        }

        /// <summary>
        /// Puts the working list on the extension data's consoles object and then passes that whole
        /// object to the static update, which is what writes the colour edits out.
        /// </summary>
        public void CommitColorChangeToDatabase()
        {
            extensionData.LorritorFeatureKeysConsoles.ButtonList = workingButtonList;
            LorritorFeatureKeysConsole.UpdateLorritorFeatureKeysConsole(extensionData.LorritorFeatureKeysConsoles);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Changing this property rebuilds the grid only when LorritorHelper.IsInDesignMode()
        /// returns true; otherwise the buttons stay as built until CreateButtons is called.
        /// ConsoleType and PhoneType behave the same way.
        /// </summary>
        [Browsable(false)]
        public LorritorDSSConsoles LorritorDSSConsoles
        {
            get { return lorritorDSSConsoles; }
            set {
                    lorritorDSSConsoles = value;

                    if (LorritorHelper.IsInDesignMode())
                    {
                        CreateButtons();
                    }
                }
        }

        [Browsable(false)]
        public LorritorConsoleType ConsoleType
        {
            get { return consoleType; }
            set { 
                    consoleType = value;

                    if (LorritorHelper.IsInDesignMode())
                    {
                        CreateButtons();
                    }
                }
        }

        [Browsable(false)]
        public LorritorPhoneType PhoneType
        {
            get { return phoneType; }
            set {
                    phoneType = value;

                    if (LorritorHelper.IsInDesignMode())
                    {
                        CreateButtons();
                    }
                }
        }

        /// <summary>
        /// Setting this needs a non-null value with its consoles object and button list, since the
        /// setter reads them straight away.
        /// </summary>
        [Browsable(false)]
        public ExtensionData ExtensionData
        {
            get { return extensionData; }
            set
            { 
                extensionData       = value;
                // Copying into a new ArrayList means colour edits change only the copy, while the
                // loaded list keeps its entries until commit.
                workingButtonList   = new ArrayList(extensionData.LorritorFeatureKeysConsoles.ButtonList);
            }
        }

        #endregion

        #region Private Event Methods

        #region Drag and Drop Methods

        /// <summary>
        /// Shows the drag image as the cursor enters, and the effect is always Copy, whatever the
        /// data carries.
        /// </summary>
        private void DSSConsoleView_DragEnter(object sender, DragEventArgs e)
        {
            Trace.WriteLine("DSSConsoleView_DragEnter");

            // begin the drag event
            DragHelper.ImageList_DragEnter(this.Handle, e.X, e.Y);
            e.Effect = DragDropEffects.Copy;
        }

        private void DSSConsoleView_DragOver(object sender, DragEventArgs e)
        {
            Trace.WriteLine("DSSConsoleView_DragOver");

            // Drag events report screen coordinates, so the point is converted to this control's
            // client area before the image is moved.
            System.Drawing.Point pt = this.PointToClient(new Point(e.X, e.Y));

            // this will move the drag image
            DragHelper.ImageList_DragMove(pt.X, pt.Y);
            e.Effect = DragDropEffects.Copy;
        }

        private void DSSConsoleView_DragLeave(object sender, EventArgs e)
        {
            Trace.WriteLine("DSSConsoleView_DragLeave");

            // end the drag event
            DragHelper.ImageList_DragLeave(this.Handle);
        }

        /// <summary>
        /// Resolves the drop target, then either swaps keys between two buttons or copies a dragged
        /// key onto the target. Host events fire before and after the change so it can be undone
        /// and saved.
        /// </summary>
        private void DSSConsoleView_DragDrop(object sender, DragEventArgs e)
        {
            Trace.WriteLine("DSSConsoleView_DragDrop");

            // The drag image is hidden and ended before any dialog can appear, so it does not stay
            // on screen over the confirmation dialog.
            DragHelper.ImageList_DragLeave(this.Handle);

            Point pt = this.PointToClient(new Point(e.X, e.Y));

            DragHelper.ImageList_DragMove(pt.X - this.Left, pt.Y - this.Top);

            // Client coordinates of the view can be used as panel coordinates because the panel is
            // docked to fill the view at 0,0.
            DSSButtonCtrl button = GetButtonAt(pt);

            // cancel effect
            e.Effect        = DragDropEffects.None;
            // Setting the effect to None means the source's DoDragDrop reports no copy; the key
            // changes below happen directly on the buttons instead.
            DragHelper.ImageList_EndDrag();

            // A drag started by ButtonDrag carries a DSSButtonCtrl, while other sources may carry
            // a LorritorDSSKey; each lookup returns null when the data holds the other type.
            DSSButtonCtrl   fromButton = (DSSButtonCtrl)e.Data.GetData(typeof(DSSButtonCtrl));
            LorritorDSSKey       treeDSS    = (LorritorDSSKey)e.Data.GetData(typeof(LorritorDSSKey));

            // A drop outside every button changes nothing and raises no event.
            if (button == null)
            { 
                return;
            }

            // The undo snapshot is raised before any key value changes, so the host records the
            // layout as it was before the drop.
            if ((lorritorDSSConsoles != null) && (UpdateUndoButtonEventHandler != null))
            {
                UpdateUndoButtonEventHandler(lorritorDSSConsoles);
            }

            // clone the dest key
            LorritorDSSKey dstKey = (LorritorDSSKey)button.LorritorDSSKey.Clone();

            // establish the drop key
            LorritorDSSKey dropKey = null;

            // determine action to perform
            if (fromButton!=null)
            {    // dnd
                // Both keys are cloned so that updating one button does not change the key object
                // the other button still holds; dragging button A with key X onto B with key Y
                // leaves B with X and A with Y.
                dropKey = (LorritorDSSKey)fromButton.LorritorDSSKey.Clone();
            }
            else if (treeDSS!=null)
            {   // clone
                // A dropped key is copied onto the target without a swap, and its existing use is
                // cleared from the consoles first, so the key is moved rather than duplicated.
                dropKey = (LorritorDSSKey)treeDSS.Clone();
                UpdateChanges();
                // The Remote Door Unlock button works a little differently than other buttons. 
                // When a user drags this door unlock button onto a new button, we have to clear the entire door unlock button.
                 // (Normally, when a user drags a button onto a new button, we just "swap" the contents of the buttons.)
                if ((treeDSS.LorritorDssKeyType == LorritorDssKeyType.FeatureKey) && (treeDSS.LorritorFeatureKeyType == LorritorFeatureKeyType.DoorUnlock))
                {
                    LorritorDSSConsoles.ClearLoopKeyButton(treeDSS);
                }
                else
                {
                    LorritorDSSConsoles.ClearButton(treeDSS);
                }
            }
        
            // dropKey stays null when the data carried neither a button nor a key, and then
            // nothing is changed.
            if (dropKey != null)
            {  // now that we have both keys, do the replacing
                bool allowKeyValueChanges = true;

                // The Door Unlock requires an additional confirmation
                if ((dropKey.LorritorDssKeyType == LorritorDssKeyType.FeatureKey) && (dropKey.LorritorFeatureKeyType == LorritorFeatureKeyType.DoorUnlock))
                {
                    // The dialog is modal, and key values are written only when the dialog reports
                    // Succeeded.
                    DoorUnlockConfirmationDlg dlg = new DoorUnlockConfirmationDlg();
                    dlg.StartPosition = FormStartPosition.CenterParent;
                    dlg.ShowDialog(this);
                    allowKeyValueChanges = dlg.Succeeded;
                }
                if (allowKeyValueChanges == true)
                {
                    // update the button key values
                    button.UpdateButtonKeyValues(dropKey);
                    
                    // Only a button-to-button drag writes the target's previous key back into the
                    // source; a copied key has no source button.
                    if (fromButton != null)
                    {
                        fromButton.UpdateButtonKeyValues(dstKey);
                    }

                    // redraw the buttons
                    RedrawAllButtons();
                    // Invalidate(true) repaints the view and all child controls so every cell
                    // shows its new key.
                    Invalidate(true);

                    // notify the parent that we have a change to save
                    if ((lorritorDSSConsoles != null) && (UpdateButtonEventHandler != null))
                    {
                        // The save event is raised after the buttons have their new values,
                        // mirroring the undo event raised before them.
                        UpdateButtonEventHandler(lorritorDSSConsoles);
                    }
                }
            }
        }

        /// <summary>
        /// Wired to GiveFeedback and Paint in InitializeComponent but empty, so these events keep
        /// their default behaviour.
        /// </summary>
        private void DSSConsoleView_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        private void kryptonPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        #endregion

        #endregion Named Events

        #region Dispose

        /// <summary>
        /// Disposing the container also disposes the drag image list created with it.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// AllowDrop must stay true for the view to receive any drag events, and the panel must
        /// fill the view for the point lookup in DSSConsoleView_DragDrop to match the button
        /// locations.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // imageListDrag
            // 
            this.imageListDrag.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListDrag.ImageSize = new System.Drawing.Size(54, 22);
            this.imageListDrag.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(204, 194);
            this.kryptonPanel.TabIndex = 0;
            this.kryptonPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.kryptonPanel_Paint);
            // 
            // DSSConsoleView
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.kryptonPanel);
            this.Name = "DSSConsoleView";
            this.Size = new System.Drawing.Size(204, 194);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DSSConsoleView_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DSSConsoleView_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.DSSConsoleView_DragOver);
            this.DragLeave += new System.EventHandler(this.DSSConsoleView_DragLeave);
            this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.DSSConsoleView_GiveFeedback);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
