/*
 * The main chat window: it shows one contact tile per known contact and sends incoming
 * instant-messaging events to those tiles and to chat panes. The constructor sets the static
 * MyChats and subscribes to the message event. It then creates the hover popup, loads the
 * settings, makes sure Myself matches the login extension and adds the tiles. Shown announces our
 * status and asks for the state of every contact with a known endpoint. An incoming event updates
 * or creates the contact row and its tile, then answers a query, accepts an invite, asks for a
 * photo, or hands a message to a pane opened through ActivateChat. Closing reports to the
 * contacts, saves each open chat and writes the settings file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Media;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging;

namespace Lorritor.VIP7.PribeVel
{
    /// <summary>
    /// The main window: a ContactCtrl tile for each contact of LorritorInstantMessaging.ContactList
    /// on the left and the stack of chat panes on the right. MyChats is the open window, through
    /// which MyTableLayout and PopupFrm reach the open chats.
    /// </summary>
    public class MainChatForm : KryptonForm
    {
        /// <summary>
        /// Set in the constructor and cleared in Dispose only while it still refers to that
        /// instance, so disposing an older window never clears a newer one.
        /// </summary>
        internal static MainChatForm MyChats = null;

        /// <summary>
        /// The settings file; RunLocal beside the program if there is one, else the user's
        /// application data.
        /// </summary>
        internal static string SettingsFile = null;

        /// <summary>The open pane of each contact, and of each extension number.</summary>
        internal Dictionary<LorritorInstantMessagingContactRow, ChatCtrl> opened = new Dictionary<LorritorInstantMessagingContactRow, ChatCtrl>();
        internal Dictionary<string, ChatCtrl> matchChats = new Dictionary<string, ChatCtrl>();

        /// <summary>
        /// Kept between starts with the contact list: save folder, sound, quick messages.
        /// </summary>
        internal LorritorInstantMessaging settings;

        /// <summary>
        /// Keyed by ExtNumber, the same key the event handler uses in ContactList; Dictionary.Add
        /// throws on a repeated extension, so the handler calls AddTile only after TryGetValue has
        /// missed.
        /// </summary>
        private Dictionary<string, ContactCtrl> tiles = new Dictionary<string, ContactCtrl>();
        /// <summary>
        /// The single highlighted tile; SelectContact resets it before colouring the next one.
        /// </summary>
        private ContactCtrl selected = null;
        /// <summary>
        /// Set by DragContact on mouse-down and cleared either when the drag starts or on any move
        /// without the left button held.
        /// </summary>
        private ContactCtrl dragTile = null;
        /// <summary>
        /// Screen coordinates from Control.MousePosition, compared in contact_MouseMove against the
        /// same screen position.
        /// </summary>
        private Point dragStart = Point.Empty;
        /// <summary>
        /// The popup gets CallContact so a call to the shown contact can be started from it.
        /// </summary>
        private PopupFrm popup;

        public MainChatForm()
        {
            // Creates contactsPanel and chatLayout, which AddTile and ActivateChat need, so it has
            // to come before any tile is added.
            InitializeComponent();
            MyChats = this;

            // Subscribed before PopupFrm, so incoming messages are passed to this window's thread.
            LorritorInstantMessaging.InstantMessageEvent += new InstantMessageEventHandler(LorritorInstantMessaging_InstantMessageEvent);
            popup = new PopupFrm(new CallEventHandler(CallContact));

            // Must run before the tiles are added, because AddTile reads settings.ShowPic.
            LoadSettings();

            LorritorInstantMessagingContactRow myself = LorritorInstantMessaging.Myself;
            // A saved Myself is reused only if its extension is the one just logged in with; for
            // example, a saved 201 with login 305 is replaced by a new row for 305 named after the
            // Windows user.
            if (myself == null || myself.ExtNumber != LoginFrm.loginExtension)
            {
                myself = new LorritorInstantMessagingContactRow();
                myself.ExtNumber = LoginFrm.loginExtension;
                myself.Name = Environment.UserName;
                LorritorInstantMessaging.Myself = myself;
            }
            myself.State = LorritorInstantMessagingContactState.Available;
            // The state's integer value is the index into MyQuotes, so MyQuotes needs an entry at
            // the index of Available.
            myself.Quote = LorritorInstantMessaging.MyQuotes[(int)myself.State];
            this.Text = "LORRITOR Talk - " + myself.ExtNumber;

            // InMyContacts is not saved; every kept contact is one of ours.
            foreach (LorritorInstantMessagingContactRow contact in LorritorInstantMessaging.ContactList.Values)
            {
                contact.InMyContacts = true;
                AddTile(contact);
            }
        }

        /// <summary>
        /// Picks the settings path once, then reads the file; a missing file or any read failure is
        /// logged and replaced by defaults, so settings is never null afterwards.
        /// </summary>
        private void LoadSettings()
        {
            // SettingsFile is static, so the path chosen by the first window is kept for any later
            // one.
            if (SettingsFile == null)
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LORRITOR", "PribeVel");
                string localDir = Path.Combine(Application.StartupPath, "RunLocal");
                // A RunLocal folder beside the executable takes precedence over the user's
                // application data.
                if (Directory.Exists(localDir))
                    dir = localDir;
                SettingsFile = Path.Combine(dir, "PribeVel.dat");
            }

            // Reset first so that a failed read falls through to the defaults below.
            settings = null;
            try
            {
                if (File.Exists(SettingsFile))
                {
                    using (FileStream stream = File.OpenRead(SettingsFile))
                        settings = (LorritorInstantMessaging)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception ex)
            {
                Log.OutputError("Error - " + ex.Message + " - " + ex.StackTrace);
            }

            if (settings == null)
            {
                // Defaults: Documents as the save folder and an empty quick-message list.
                settings = new LorritorInstantMessaging();
                settings.SaveDir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                settings.Quotes = new List<string>();
            }
        }

        internal void SaveSettings()
        {
            try
            {
                // The folder is created first because the application-data path may not exist yet
                // on a first run; File.Create then replaces any older file.
                Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
                using (FileStream stream = File.Create(SettingsFile))
                    new BinaryFormatter().Serialize(stream, settings);
            }
            catch (Exception ex)
            {
                // Failures are only logged, so FormClosing still completes.
                Log.OutputError("Error - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Every callback of the tile points back into this form. The new tile goes to the end of
        /// contactsPanel and stays there until SortContacts reorders it.
        /// </summary>
        private ContactCtrl AddTile(LorritorInstantMessagingContactRow contact)
        {
            ContactCtrl tile = new ContactCtrl(settings.ShowPic);
            tile.Contact = contact;
            tile.Chat = new ChatEventHandler(OpenChat);
            tile.SelectCtrl = new SelectionEventHandler(SelectContact);
            tile.SortByOption = new SortByOptionHandler(SortContacts);
            tile.DragCtrl = new DragCtrlEventHandler(DragContact);
            tile.MouseHover += new EventHandler(contact_MouseHover);
            tile.MouseLeave += new EventHandler(contact_MouseLeave);
            // Recurses into the tile's children, so a drag that starts over one of its labels
            // still gets MouseMove.
            HookMouseMove(tile);
            tiles.Add(contact.ExtNumber, tile);
            contactsPanel.Controls.Add(tile);
            return tile;
        }

        /// <summary>
        /// Opens the contact's chat pane if it is not open; activate also opens a collapsed pane.
        /// </summary>
        internal ChatCtrl ActivateChat(LorritorInstantMessagingContactRow contact, bool activate)
        {
            ChatCtrl chat;
            // HookDrop runs only when the pane is first created, so its drop handlers are never
            // attached twice.
            if (!opened.TryGetValue(contact, out chat))
            {
                // The first addChat returns a pane it has closed again, so the open one is looked up.
                chatLayout.addChat(contact);
                opened.TryGetValue(contact, out chat);
                HookDrop(chat);
            }
            if (activate)
            {
                // With activate false, as for an incoming message, an existing or new pane is
                // returned without being expanded or scrolled to.
                chat.ActivatePane(true);
                chatsArea.ScrollControlIntoView(chat);
            }
            return chat;
        }

        private void OpenChat(LorritorInstantMessagingContactRow contact)
        {
            ActivateChat(contact, true);
        }

        /// <summary>
        /// A contact's message, status or photo: an unknown extension becomes a contact, its tile
        /// shows the new state, a query is answered with our status, and a message goes to its
        /// chat pane.
        /// </summary>
        internal void LorritorInstantMessaging_InstantMessageEvent(InstantMessageEventArg arg)
        {
            // Everything is inside one try, so a failure on one event is logged and does not
            // propagate back to the event's raiser.
            try
            {
                // Events that arrive before Myself is set, and echoes from our own extension, are
                // dropped.
                if (LorritorInstantMessaging.Myself == null || arg.OrigNumber == LorritorInstantMessaging.Myself.ExtNumber)
                    return;

                LorritorInstantMessagingContactRow contact;
                // An unknown sender becomes a contact in ContactList, so it is kept with the list
                // from then on.
                if (!LorritorInstantMessaging.ContactList.TryGetValue(arg.OrigNumber, out contact))
                {
                    contact = new LorritorInstantMessagingContactRow();
                    contact.ExtNumber = arg.OrigNumber;
                    contact.InMyContacts = true;
                    LorritorInstantMessaging.ContactList.Add(contact.ExtNumber, contact);
                }
                IPAddress address;
                // Only the address is taken, with port 0; an unparsable address leaves the
                // previous endpoint in place.
                if (IPAddress.TryParse(arg.IpAddress, out address))
                    contact.IpEndPoint = new IPEndPoint(address, 0);

                if (arg.MessageType == LorritorInstantMessagingEventType.Photo)
                {
                    ContactPicture pic = LorritorInstantMessaging.GetContactPicture(contact.ExtNumber, true);
                    pic.AddToPictureData(arg.PhotoData, arg.PhotoSeq);
                    // A photo arrives in numbered segments and the image is built on the segment
                    // numbered PhotoSegmentCount - 1; with 4 segments, that happens at PhotoSeq 3.
                    if (arg.PhotoSeq == arg.PhotoSegmentCount - 1)
                    {
                        string errorMessage;
                        pic.Picture = pic.ConstructImageFromPictureData(out errorMessage);
                    }
                }
                else
                {
                    // Non-photo events carry the sender's name, quote and state; Stale is cleared
                    // because the contact has just been heard from.
                    contact.Name = arg.Name;
                    contact.Quote = arg.Quote;
                    contact.State = arg.State;
                    contact.Stale = false;
                }

                ContactCtrl tile;
                // Runs for every event type, so a photo or status change shows at once.
                if (tiles.TryGetValue(contact.ExtNumber, out tile))
                    tile.UpdateData();
                else
                    AddTile(contact);

                switch (arg.MessageType)
                {
                    case LorritorInstantMessagingEventType.Query:
                        LorritorInstantMessaging.SendStatus(contact, false);
                        break;
                    case LorritorInstantMessagingEventType.Invite:
                        LorritorInstantMessaging.AcceptInvite(contact);
                        break;
                    case LorritorInstantMessagingEventType.Info:
                        if (arg.ChangedPhoto)
                            LorritorInstantMessaging.QueryPhoto(contact);
                        break;
                    case LorritorInstantMessagingEventType.Message:
                        // Opens the pane without expanding it, and plays the sound only when the
                        // setting is on.
                        ActivateChat(contact, false).ReceiveMessage(arg.Message);
                        if (settings.PlaySound)
                            SystemSounds.Asterisk.Play();
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.OutputError("Error - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        private void SelectContact(ContactCtrl contactCtrl)
        {
            // The tile's colour shows through its panel and labels.
            if (selected != null)
                selected.ResetBackColor();
            selected = contactCtrl;
            selected.BackColor = Color.LightSteelBlue;
        }

        /// <summary>
        /// Orders the tiles by the sort menu item clicked: name, extension or state.
        /// </summary>
        internal void SortContacts(object sender, EventArgs e)
        {
            // Any sender that is not a ToolStripItem, and any other item name, falls through to
            // sorting by name.
            string sortBy = (sender is ToolStripItem) ? ((ToolStripItem)sender).Name : string.Empty;
            List<ContactCtrl> list = new List<ContactCtrl>(tiles.Values);
            list.Sort(delegate(ContactCtrl a, ContactCtrl b)
            {
                if (sortBy == "sortByExtMenuItem")
                {
                    // Extensions are numbers: the shorter is the smaller.
                    int diff = a.Contact.ExtNumber.Length.CompareTo(b.Contact.ExtNumber.Length);
                    // For example, 99 comes before 100 because it is shorter; 201 and 210 have the
                    // same length, so ordinal order puts 201 first.
                    return diff != 0 ? diff : string.CompareOrdinal(a.Contact.ExtNumber, b.Contact.ExtNumber);
                }
                if (sortBy == "sortByStateMenuItem")
                    return a.Contact.State.CompareTo(b.Contact.State);
                return string.Compare(a.Contact.Name, b.Contact.Name, StringComparison.CurrentCultureIgnoreCase);
            });
            // SetChildIndex fixes each tile's position in the flow panel, and FindContact then
            // searches in this new order.
            for (int i = 0; i < list.Count; i++)
                contactsPanel.Controls.SetChildIndex(list[i], i);
        }

        /// <summary>
        /// The first tile, in list order, with the extension or with the name in its name.
        /// </summary>
        internal ContactCtrl FindContact(SearchOptions option, string value)
        {
            foreach (Control control in contactsPanel.Controls)
            {
                ContactCtrl tile = (ContactCtrl)control;
                // By extension the match must be exact; by name it is a case-insensitive
                // substring, so "ann" finds "Joanne".
                if (option == SearchOptions.ByExt ? tile.Contact.ExtNumber == value
                    : tile.Contact.Name.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    return tile;
            }
            return null;
        }

        /// <summary>
        /// Shows the settings dialog and keeps what it returns with OK.
        /// </summary>
        internal void EditSettings(SettingDlg dlg)
        {
            dlg.SaveDir = settings.SaveDir;
            dlg.PlaySound = settings.PlaySound;
            dlg.SendAfterSelect = settings.SendAfterSelect;
            dlg.Quotes = settings.Quotes;
            // Only OK copies the fields back and saves them.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                settings.SaveDir = dlg.SaveDir;
                settings.PlaySound = dlg.PlaySound;
                settings.SendAfterSelect = dlg.SendAfterSelect;
                SaveSettings();
                // Each open pane reloads its quick messages so edits show without reopening the
                // pane.
                foreach (ChatCtrl chat in opened.Values)
                    chat.LoadQuotes();
            }
        }

        private void searchBtn_Click(object sender, EventArgs e)
        {
            using (SearchDlg dlg = new SearchDlg())
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    ContactCtrl tile = FindContact(dlg.SearchOption,
                        dlg.SearchOption == SearchOptions.ByExt ? dlg.SearchExtension.ToString() : dlg.SearchName);
                    if (tile != null)
                    {
                        SelectContact(tile);
                        contactsPanel.ScrollControlIntoView(tile);
                    }
                    else
                    {
                        // Nothing is selected when no tile matches.
                        MessageBox.Show("No contact found.", this.Text);
                    }
                }
            }
        }

        private void settingsBtn_Click(object sender, EventArgs e)
        {
            using (SettingDlg dlg = new SettingDlg())
                EditSettings(dlg);
        }

        private void CallContact(LorritorInstantMessagingContactRow contact)
        {
            try
            {
                // A dialing failure is only logged; the user sees no message.
                ElroZoTapi.DialNumber(contact.ExtNumber, contact.Name);
            }
            catch (Exception ex)
            {
                Log.OutputError("Error - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// A tile dragged onto the chats opens a chat with its contact. The drag starts once the
        /// pressed mouse moves, so a double-click still reaches the tile.
        /// </summary>
        private void DragContact(ContactCtrl contactCtrl, MouseEventArgs e)
        {
            // Only records the starting point; the drag itself begins in contact_MouseMove once
            // the mouse has moved far enough.
            dragTile = contactCtrl;
            dragStart = Control.MousePosition;
        }

        private void HookMouseMove(Control control)
        {
            control.MouseMove += new MouseEventHandler(contact_MouseMove);
            foreach (Control child in control.Controls)
                HookMouseMove(child);
        }

        private void contact_MouseMove(object sender, MouseEventArgs e)
        {
            // Any move without the left button cancels a pending drag, so a click that is released
            // in place leaves nothing behind.
            if (dragTile == null || e.Button != MouseButtons.Left)
            {
                dragTile = null;
                return;
            }
            Point p = Control.MousePosition;
            // With a 4×4 DragSize, for example, a move of 5 pixels on either axis starts the drag.
            if (Math.Abs(p.X - dragStart.X) > SystemInformation.DragSize.Width || Math.Abs(p.Y - dragStart.Y) > SystemInformation.DragSize.Height)
            {
                ContactCtrl tile = dragTile;
                // Cleared before DoDragDrop, which does not return until the drop ends; the popup
                // is stopped so it does not open over the drag.
                dragTile = null;
                popup.Stop();
                // The payload is the contact row itself, which the drop handlers read back by its
                // type.
                tile.DoDragDrop(tile.Contact, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// A tile can be dropped on the panes too.
        /// </summary>
        private void HookDrop(Control control)
        {
            // Recurses so that a drop over any child control of a pane is accepted too.
            control.AllowDrop = true;
            control.DragEnter += new DragEventHandler(chatsArea_DragEnter);
            control.DragDrop += new DragEventHandler(chatsArea_DragDrop);
            foreach (Control child in control.Controls)
                HookDrop(child);
        }

        private void chatsArea_DragEnter(object sender, DragEventArgs e)
        {
            // Other data leaves the effect at None, so the drop is refused.
            if (e.Data.GetDataPresent(typeof(LorritorInstantMessagingContactRow)))
                e.Effect = DragDropEffects.Copy;
        }

        private void chatsArea_DragDrop(object sender, DragEventArgs e)
        {
            LorritorInstantMessagingContactRow contact = e.Data.GetData(typeof(LorritorInstantMessagingContactRow)) as LorritorInstantMessagingContactRow;
            // A drop that holds no contact row does nothing.
            if (contact != null)
                ActivateChat(contact, true);
        }

        private void contact_MouseHover(object sender, EventArgs e)
        {
            ContactCtrl tile = (ContactCtrl)sender;
            popup.Contact = tile.Contact;
            // The popup opens just beyond the right edge of the tile, level with its top, in
            // screen coordinates.
            popup.Location = tile.PointToScreen(new Point(tile.Width, 0));
            popup.Activate(true);
        }

        private void contact_MouseLeave(object sender, EventArgs e)
        {
            popup.Activate(false);
        }

        /// <summary>
        /// Tells the contacts we are here and asks for their state.
        /// </summary>
        private void MainChatForm_Shown(object sender, EventArgs e)
        {
            try
            {
                LorritorInstantMessaging.SendStatusContacts(false);
                foreach (LorritorInstantMessagingContactRow contact in LorritorInstantMessaging.ContactList.Values)
                {
                    // Only contacts with a known endpoint are asked; the others are updated when
                    // their own events arrive.
                    if (contact.IpEndPoint != null)
                        LorritorInstantMessaging.RequestStatus(contact, false);
                }
            }
            catch (Exception ex)
            {
                Log.OutputError("Error - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Tells the contacts we are gone, saves the open chats and keeps the settings.
        /// </summary>
        private void MainChatForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only this call is guarded, so the chats and settings below are still saved if
                // reporting to the contacts fails.
                LorritorInstantMessaging.UpdateStatusOnCloseContacts();
            }
            catch (Exception ex)
            {
                Log.OutputError("Error - " + ex.Message + " - " + ex.StackTrace);
            }
            foreach (ChatCtrl chat in opened.Values)
                chat.SaveChat();
            SaveSettings();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The event is static, so without this it would keep the form alive and keep
                // calling into it after disposal.
                LorritorInstantMessaging.InstantMessageEvent -= new InstantMessageEventHandler(LorritorInstantMessaging_InstantMessageEvent);
                popup.Dispose();
                if (MyChats == this)
                    MyChats = null;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Docking follows reverse z-order, so toolPanel (added last) takes the top, contactsPanel
        /// the left, and chatsArea fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolPanel = new KryptonPanel();
            this.searchBtn = new KryptonButton();
            this.settingsBtn = new KryptonButton();
            this.contactsPanel = new FlowLayoutPanel();
            this.chatsArea = new Panel();
            this.chatFrame = new Panel();
            this.chatLayout = new MyTableLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolPanel)).BeginInit();
            this.toolPanel.SuspendLayout();
            this.chatsArea.SuspendLayout();
            this.chatFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolPanel
            // 
            this.toolPanel.Controls.Add(this.searchBtn);
            this.toolPanel.Controls.Add(this.settingsBtn);
            this.toolPanel.Dock = DockStyle.Top;
            this.toolPanel.Name = "toolPanel";
            this.toolPanel.Size = new Size(640, 34);
            this.toolPanel.TabIndex = 0;
            // 
            // searchBtn
            // 
            this.searchBtn.Location = new Point(4, 4);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.Size = new Size(80, 25);
            this.searchBtn.TabIndex = 0;
            this.searchBtn.Values.Text = "Search";
            this.searchBtn.Click += new EventHandler(this.searchBtn_Click);
            // 
            // settingsBtn
            // 
            this.settingsBtn.Location = new Point(90, 4);
            this.settingsBtn.Name = "settingsBtn";
            this.settingsBtn.Size = new Size(80, 25);
            this.settingsBtn.TabIndex = 1;
            this.settingsBtn.Values.Text = "Settings";
            this.settingsBtn.Click += new EventHandler(this.settingsBtn_Click);
            // 
            // contactsPanel
            // 
            this.contactsPanel.AutoScroll = true;
            this.contactsPanel.Dock = DockStyle.Left;
            this.contactsPanel.FlowDirection = FlowDirection.TopDown;
            this.contactsPanel.Name = "contactsPanel";
            this.contactsPanel.Size = new Size(305, 486);
            this.contactsPanel.TabIndex = 1;
            this.contactsPanel.WrapContents = false;
            // 
            // chatsArea
            // 
            this.chatsArea.AllowDrop = true;
            this.chatsArea.AutoScroll = true;
            this.chatsArea.Controls.Add(this.chatFrame);
            this.chatsArea.Dock = DockStyle.Fill;
            this.chatsArea.Name = "chatsArea";
            this.chatsArea.TabIndex = 2;
            this.chatsArea.DragDrop += new DragEventHandler(this.chatsArea_DragDrop);
            this.chatsArea.DragEnter += new DragEventHandler(this.chatsArea_DragEnter);
            // 
            // chatFrame: MyTableLayout grows and shrinks it with the panes.
            // 
            this.chatFrame.Controls.Add(this.chatLayout);
            this.chatFrame.Location = new Point(0, 0);
            this.chatFrame.Name = "chatFrame";
            this.chatFrame.Size = new Size(315, 0);
            // 
            // chatLayout
            // 
            this.chatLayout.ColumnCount = 1;
            this.chatLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.chatLayout.Location = new Point(0, 0);
            this.chatLayout.Name = "chatLayout";
            this.chatLayout.Size = new Size(315, 0);
            this.chatLayout.TabIndex = 0;
            // 
            // MainChatForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 520);
            this.Controls.Add(this.chatsArea);
            this.Controls.Add(this.contactsPanel);
            this.Controls.Add(this.toolPanel);
            this.Name = "MainChatForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "LORRITOR Talk";
            this.FormClosing += new FormClosingEventHandler(this.MainChatForm_FormClosing);
            this.Shown += new EventHandler(this.MainChatForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.toolPanel)).EndInit();
            this.toolPanel.ResumeLayout(false);
            this.chatFrame.ResumeLayout(false);
            this.chatsArea.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private KryptonPanel toolPanel;
        private KryptonButton searchBtn;
        private KryptonButton settingsBtn;
        private FlowLayoutPanel contactsPanel;
        private Panel chatsArea;
        private Panel chatFrame;
        private MyTableLayout chatLayout;
    }
}
