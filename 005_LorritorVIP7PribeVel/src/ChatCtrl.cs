/*
 * Runs one conversation with a contact inside a KryptonNavigator whose single page holds a
 * read-only rich text log and an input strip. Text typed or picked from the quick message list
 * goes out through SendMessage, which calls LorritorInstantMessaging.SendTextMessage and then
 * echoes the text locally. Incoming text arrives through ReceiveMessage. ActivatePane switches the
 * navigator between CustomPanel and HeaderBarCheckButtonOnly and tells the owning MyTableLayout to
 * follow. Closing saves the log before the layout removes the pane. The quotes, the save folder
 * and the send-after-select flag are read from MainChatForm.MyChats.settings each time they are
 * needed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging;

namespace Lorritor.VIP7.PribeVel
{
    /// <summary>
    /// One chat pane of MyTableLayout: a header with the buddy's name and collapse and close
    /// buttons, the conversation in colours, a quick message list and a box to type and send.
    /// Open, callBar is in CustomPanel mode; collapsed, it shows only its header.
    /// </summary>
    public class ChatCtrl : UserControl
    {
        private LorritorInstantMessagingContactRow buddy;
        private MyTableLayout chats;
        internal Font fromNameFont;

        public ChatCtrl(LorritorInstantMessagingContactRow buddyIn, MyTableLayout chatsIn)
        {
            InitializeComponent();
            buddy = buddyIn;
            chats = chatsIn;
            // Must follow InitializeComponent, because chatDisplay is null until then.
            fromNameFont = new Font(chatDisplay.Font, FontStyle.Bold);
            LoadQuotes();
        }

        public LorritorInstantMessagingContactRow Buddy
        {
            get { return buddy; }
        }

        /// <summary>
        /// Fills the quick message list from the kept settings.
        /// </summary>
        internal void LoadQuotes()
        {
            // Cleared first, so calling this again does not duplicate entries.
            quickMessages.Items.Clear();
            foreach (string quote in MainChatForm.MyChats.settings.Quotes)
                quickMessages.Items.Add(quote);
        }

        /// <summary>
        /// Sends the typed text to the buddy and shows it in black. SendTextMessage sends at most
        /// 200 characters, so the box takes no more.
        /// </summary>
        internal void SendMessage()
        {
            // Only an empty box is skipped; text made only of spaces is still sent.
            if (messageBox.Text == string.Empty)
                return;

            try
            {
                // The echo and the clearing run only after SendTextMessage returns; if it throws,
                // the text stays in the box and can be sent again.
                LorritorInstantMessaging.SendTextMessage(buddy, messageBox.Text);
                ShowMessage(LorritorInstantMessaging.Myself.Name, messageBox.Text, RtfColor.Black);
                messageBox.Text = string.Empty;
            }
            catch (Exception ex)
            {
                Log.OutputError("Error - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Shows a message from the buddy in blue; a collapsed pane's header turns gold until it
        /// is opened.
        /// </summary>
        internal void ReceiveMessage(string message)
        {
            ShowMessage(buddy.Name, message, RtfColor.Blue);
            // Any mode other than CustomPanel means the pane is collapsed; ActivatePane resets the
            // colour to Transparent when the pane opens.
            if (callBar.NavigatorMode != NavigatorMode.CustomPanel)
                callBar.StateCommon.HeaderGroup.HeaderBar.Back.Color1 = Color.Gold;
        }

        private void ShowMessage(string from, string message, RtfColor color)
        {
            chatDisplay.AppendTextAsRtf(from, fromNameFont);
            // The "hh" format is a 12-hour clock with no AM/PM mark, so 14:05:09 shows as "
            // (02:05:09)"; the name before it is bold and uncoloured.
            chatDisplay.AppendTextAsRtf(DateTime.Now.ToString(" (hh:mm:ss)") + " : " + message + "\n", chatDisplay.Font, color);
            // Keeps the newest line in view.
            chatDisplay.ScrollToCaret();
        }

        /// <summary>
        /// Opens (true) or collapses (false) the pane; MyTableLayout resizes its row to match.
        /// </summary>
        internal void ActivatePane(bool activate)
        {
            // Each branch also checks the current mode, so a repeated call with the same value
            // does nothing and MyTableLayout is not called twice.
            if (activate && callBar.NavigatorMode != NavigatorMode.CustomPanel)
            {
                callBar.NavigatorMode = NavigatorMode.CustomPanel;
                arrowBtn.TypeRestricted = PaletteNavButtonSpecStyle.ArrowUp;
                callBar.StateCommon.HeaderGroup.HeaderBar.Back.Color1 = Color.Transparent;
                chats.ActivatePage(this);
            }
            else if (!activate && callBar.NavigatorMode == NavigatorMode.CustomPanel)
            {
                callBar.NavigatorMode = NavigatorMode.HeaderBarCheckButtonOnly;
                arrowBtn.TypeRestricted = PaletteNavButtonSpecStyle.ArrowDown;
                chats.DeactivatePage(this);
            }
        }

        /// <summary>
        /// Saves the conversation as an RTF file named by extension and time in the save folder.
        /// </summary>
        internal void SaveChat()
        {
            string saveDir = MainChatForm.MyChats.settings.SaveDir;
            // With no folder set, or a folder that does not exist, nothing is saved and nothing is
            // logged.
            if (saveDir != string.Empty && Directory.Exists(saveDir))
            {
                try
                {
                    // The name is the extension, an underscore, an eight-digit date, an underscore
                    // and a six-digit 24-hour time; two saves in the same second write the same
                    // file.
                    chatDisplay.SaveFile(Path.Combine(saveDir, buddy.ExtNumber + DateTime.Now.ToString("_yyyyMMdd_HHmmss") + ".rtf"), RichTextBoxStreamType.RichText);
                }
                catch (Exception ex)
                {
                    Log.OutputError("Error - " + ex.Message + " - " + ex.StackTrace);
                }
            }
        }

        private void arrowBtn_Click(object sender, EventArgs e)
        {
            // Toggles the pane: collapsed opens, open collapses. A double-click on callBar is
            // wired here too.
            ActivatePane(callBar.NavigatorMode != NavigatorMode.CustomPanel);
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            // Saved before ClosePage, while chatDisplay still holds the conversation.
            SaveChat();
            chats.ClosePage(this);
        }

        private void sendBtn_Click(object sender, EventArgs e)
        {
            SendMessage();
        }

        private void messageBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Keeps the Enter key from reaching the box, so it adds no newline and makes no
                // beep.
                e.SuppressKeyPress = true;
                SendMessage();
            }
        }

        /// <summary>
        /// A picked quick message goes into the box, and is sent at once with "send after select".
        /// </summary>
        private void quickMessages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards against -1, which is the index when nothing is selected.
            if (quickMessages.SelectedIndex >= 0)
            {
                messageBox.Text = quickMessages.Items[quickMessages.SelectedIndex] as string;
                // The event fires only when the selection changes, so picking the same quote twice
                // in a row does not send it a second time.
                if (MainChatForm.MyChats.settings.SendAfterSelect)
                    SendMessage();
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container and then the control itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.callBar = new KryptonNavigator();
            this.arrowBtn = new ButtonSpecNavigator();
            this.closeBtn = new ButtonSpecNavigator();
            this.callPage = new KryptonPage();
            this.chatDisplay = new ExRichTextBox();
            this.inputPanel = new KryptonPanel();
            this.messageBox = new KryptonTextBox();
            this.sendBtn = new KryptonButton();
            this.quickMessages = new KryptonComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.callBar)).BeginInit();
            this.callBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.callPage)).BeginInit();
            this.callPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inputPanel)).BeginInit();
            this.inputPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // callBar
            // 
            this.callBar.Button.ButtonDisplayLogic = ButtonDisplayLogic.None;
            this.callBar.Button.ButtonSpecs.AddRange(new ButtonSpecNavigator[] { this.closeBtn, this.arrowBtn });
            this.callBar.Button.CloseButtonDisplay = ButtonDisplay.Hide;
            this.callBar.Button.ContextButtonDisplay = ButtonDisplay.Hide;
            this.callBar.Dock = DockStyle.Fill;
            this.callBar.Name = "callBar";
            this.callBar.NavigatorMode = NavigatorMode.CustomPanel;
            this.callBar.Pages.AddRange(new KryptonPage[] { this.callPage });
            this.callBar.PopupPages.AllowPopupPages = PopupPageAllow.Never;
            this.callBar.SelectedIndex = 0;
            this.callBar.TabIndex = 0;
            this.callBar.DoubleClick += new EventHandler(this.arrowBtn_Click);
            // 
            // arrowBtn
            // 
            this.arrowBtn.Type = PaletteButtonSpecStyle.ArrowUp;
            this.arrowBtn.TypeRestricted = PaletteNavButtonSpecStyle.ArrowUp;
            this.arrowBtn.UniqueName = "arrowBtn";
            this.arrowBtn.Click += new EventHandler(this.arrowBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.TypeRestricted = PaletteNavButtonSpecStyle.Close;
            this.closeBtn.UniqueName = "closeBtn";
            this.closeBtn.Click += new EventHandler(this.closeBtn_Click);
            // 
            // callPage
            // 
            this.callPage.Controls.Add(this.chatDisplay);
            this.callPage.Controls.Add(this.inputPanel);
            this.callPage.Name = "callPage";
            this.callPage.Text = "Chat";
            this.callPage.UniqueName = "callPage";
            // 
            // chatDisplay
            // 
            this.chatDisplay.BackColor = Color.White;
            this.chatDisplay.Dock = DockStyle.Fill;
            this.chatDisplay.Name = "chatDisplay";
            this.chatDisplay.ReadOnly = true;
            this.chatDisplay.TabIndex = 1;
            // 
            // inputPanel
            // 
            this.inputPanel.Controls.Add(this.messageBox);
            this.inputPanel.Controls.Add(this.sendBtn);
            this.inputPanel.Controls.Add(this.quickMessages);
            this.inputPanel.Dock = DockStyle.Bottom;
            this.inputPanel.Name = "inputPanel";
            this.inputPanel.Size = new Size(301, 48);
            this.inputPanel.TabIndex = 0;
            // 
            // messageBox
            // 
            this.messageBox.Dock = DockStyle.Fill;
            this.messageBox.MaxLength = 200;
            this.messageBox.Name = "messageBox";
            this.messageBox.TabIndex = 0;
            this.messageBox.KeyDown += new KeyEventHandler(this.messageBox_KeyDown);
            // 
            // sendBtn
            // 
            this.sendBtn.Dock = DockStyle.Right;
            this.sendBtn.Name = "sendBtn";
            this.sendBtn.Size = new Size(56, 24);
            this.sendBtn.TabIndex = 1;
            this.sendBtn.Values.Text = "Send";
            this.sendBtn.Click += new EventHandler(this.sendBtn_Click);
            // 
            // quickMessages
            // 
            this.quickMessages.Dock = DockStyle.Top;
            this.quickMessages.DropDownStyle = ComboBoxStyle.DropDownList;
            this.quickMessages.Name = "quickMessages";
            this.quickMessages.TabIndex = 2;
            this.quickMessages.SelectedIndexChanged += new EventHandler(this.quickMessages_SelectedIndexChanged);
            // 
            // ChatCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.callBar);
            this.Name = "ChatCtrl";
            this.Size = new Size(301, 231);
            ((System.ComponentModel.ISupportInitialize)(this.callBar)).EndInit();
            this.callBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.callPage)).EndInit();
            this.callPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inputPanel)).EndInit();
            this.inputPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        internal KryptonNavigator callBar;
        internal KryptonPage callPage;
        internal ExRichTextBox chatDisplay;
        private ButtonSpecNavigator arrowBtn;
        private ButtonSpecNavigator closeBtn;
        private KryptonPanel inputPanel;
        private KryptonTextBox messageBox;
        private KryptonButton sendBtn;
        private KryptonComboBox quickMessages;
    }
}
