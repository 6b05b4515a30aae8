/*
 * Provides a keystroke-filtering numeric text box and a small tool-window popup that shows a
 * contact's name, extension, quote, presence icon and picture. Callers construct the popup with a
 * call delegate, set Contact, then call Activate(true) to show it or Activate(false) to start a
 * 500 ms timer whose tick hides it. Mouse movement over the form or any child stops that timer,
 * and leaving any of them restarts it, so the popup stays up while hovered. An instant messaging
 * subscription made in the constructor keeps the presence icon current. The Chat and Call buttons
 * hide the popup before handing the contact on.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using ComponentFactory.Krypton.Toolkit;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging;
using Lorritor.CoreServices.ElroZo.Logging;
using System.ComponentModel;

namespace Lorritor.VIP7.PribeVel
{
    /// <summary>
    /// Text box that accepts digits, the current culture's decimal separator, group separator and
    /// negative sign, backspace, and optionally a space; the position and count of these characters
    /// are not checked.
    /// </summary>
    public class NumericTextBox : KryptonTextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // Each separator is compared with the single typed character, so with en-US "." ","
            // and "-" pass, while a separator longer than one character can never match.
            NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string numberSeparator = numberFormatInfo.NumberDecimalSeparator;
            string GroupSeparator = numberFormatInfo.NumberGroupSeparator;
            string minusSeparator = numberFormatInfo.NegativeSign;

            string strValue = e.KeyChar.ToString();

            if (Char.IsDigit(e.KeyChar))
            {
            }
            else
            {
                if (strValue.Equals(numberSeparator) || strValue.Equals(GroupSeparator) || strValue.Equals(minusSeparator))
                    return;

                // Character code 8 is backspace; returning here leaves it unhandled so deletion
                // still works.
                if (e.KeyChar == 8)
                    return;

                if (allowSpace && e.KeyChar == ' ')
                    return;

                // Marking the event handled stops the character from being inserted.
                e.Handled = true;
            }
        }

        private bool allowSpace = false;
        /// <summary>
        /// Both value properties parse the raw text with the current culture on every read and
        /// throw on empty or malformed text; int.Parse also rejects group separators, so "1,000"
        /// throws in en-US.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IntValue
        {
            get { return int.Parse(Text); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal DecimalValue
        {
            get { return decimal.Parse(Text); }
        }

        public bool AllowSpace
        {
            get { return allowSpace; }
            set { allowSpace = value; }
        }
    }
    
    /// <summary>
    /// Contact summary popup; it stays alive between uses and is shown and hidden rather than
    /// recreated.
    /// </summary>
    internal class PopupFrm : KryptonForm
    {
        LorritorInstantMessagingContactRow contact;
        internal CallEventHandler Call { get; set; }
        public PopupFrm(CallEventHandler CallIn)
        {
            InitializeComponent();
            
            // The event is reached through the type name, so it is a static event and the
            // subscription lasts as long as the form.
            LorritorInstantMessaging.InstantMessageEvent += new InstantMessageEventHandler(LorritorInstantMessaging_InstantMessageEvent);
            Call = CallIn;
        }

        public LorritorInstantMessagingContactRow Contact
        {
            set
            {
                // A null value is ignored and the previously shown contact stays in place.
                if (value != null)
                {
                    contact = value;
                    name.Text = contact.Name;
                    talkBtn.Values.ExtraText = contact.ExtNumber;
                    quote.Text = contact.Quote;

                    State = contact.State;
                    
                    ContactPicture contactPic = LorritorInstantMessaging.GetContactPicture(contact.ExtNumber, false);
                    // Falls back to the bundled gray silhouette when the contact has no picture,
                    // so an earlier contact's image is not left behind.
                    if (contactPic != null && contactPic.Picture != null)
                        pictureBox.Image = contactPic.Picture;
                    else pictureBox.Image = Properties.Resources.grayman_48;
                    
                }
            }
        }

        public LorritorInstantMessagingContactState State
        {
            set
            {
                // A state not listed here leaves the current icon unchanged.
                switch (value)
                {
                    case LorritorInstantMessagingContactState.Available:
                        name.Values.Image = Properties.Resources.available_mdpi;
                        break;
                    case LorritorInstantMessagingContactState.Busy:
                        name.Values.Image = Properties.Resources.busy_mdpi;
                        break;
                    case LorritorInstantMessagingContactState.Quiet:
                        name.Values.Image = Properties.Resources.quiet_time_mdpi;
                        break;
                    case LorritorInstantMessagingContactState.Idle:
                        name.Values.Image = Properties.Resources.unavailable_mdpi;
                        break;
                }
            }
        }

        public void Activate(bool activate)
        {
            if (activate)
            {
                // Cancels a hide already pending from an earlier Activate(false), so a quick
                // re-hover keeps the popup open.
                if (timer.Enabled)
                    timer.Enabled = false;

                if (!Visible)
                {
                    Show();
                }
            }
            else
            {
                // Does not hide at once; timer_Tick calls Stop after the 500 ms interval.
                timer.Enabled = true;
            }
        }

        public void Stop()
        {
            timer.Enabled = false;
            if (Visible)
            {
                Hide();
            }
        }

        private void LorritorInstantMessaging_InstantMessageEvent(InstantMessageEventArg arg)
        {
            try
            {
                if (arg.MessageType == LorritorInstantMessagingEventType.Info)
                {
                    // Only Info messages whose originating number equals the shown contact's
                    // extension update the icon.
                    if (contact != null && arg.OrigNumber == contact.ExtNumber)
                    {
                        State = arg.State;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so a bad message cannot escape the event raiser.
                Log.OutputError("Error - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        private void chatBtn_Click(object sender, EventArgs e)
        {
            if (contact == null) return;
            
            // Hides the popup before opening the chat so it does not stay over the chat window.
            Stop();
            MainChatForm.MyChats.ActivateChat(contact, true);
        }

        private void talkBtn_Click(object sender, EventArgs e)
        {
            if (contact == null) return;
            
            Stop();
            // Call is optional; when it is null the popup just hides.
            if (Call != null)
                Call(contact);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            Stop();
        }
        private void control_MouseMove(object sender, MouseEventArgs e)
        {
            timer.Enabled = false;
        }
        private void control_MouseLeave(object sender, EventArgs e)
        {
            // Forwards a child's mouse leave to the form's own OnMouseLeave, which raises
            // MouseLeave and restarts the hide timer; entering another child then fires MouseMove,
            // which stops the timer again.
            OnMouseLeave(e);
        }
        private void PopupFrm_MouseLeave(object sender, EventArgs e)
        {
            timer.Enabled = true;
        }

        private void PopupFrm_MouseMove(object sender, MouseEventArgs e)
        {
            timer.Enabled = false;
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupFrm));
            this.talkBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.chatBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.name = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.quote = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel)).BeginInit();
            kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            kryptonPanel.Controls.Add(this.talkBtn);
            kryptonPanel.Controls.Add(this.chatBtn);
            kryptonPanel.Controls.Add(this.name);
            kryptonPanel.Dock = System.Windows.Forms.DockStyle.Top;
            kryptonPanel.Location = new System.Drawing.Point(0, 0);
            kryptonPanel.Name = "kryptonPanel";
            kryptonPanel.Size = new System.Drawing.Size(378, 40);
            kryptonPanel.TabIndex = 1;
            kryptonPanel.MouseLeave += new System.EventHandler(this.control_MouseLeave);
            kryptonPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.control_MouseMove);
            // 
            // talkBtn
            // 
            this.talkBtn.Location = new System.Drawing.Point(281, 5);
            this.talkBtn.Name = "talkBtn";
            this.talkBtn.Size = new System.Drawing.Size(94, 32);
            this.talkBtn.TabIndex = 1;
            this.talkBtn.Values.ExtraText = "1234";
            this.talkBtn.Values.Image = ((System.Drawing.Image)(resources.GetObject("talkBtn.Values.Image")));
            this.talkBtn.Values.Text = "Call";
            this.talkBtn.Click += new System.EventHandler(this.talkBtn_Click);
            this.talkBtn.MouseLeave += new System.EventHandler(this.control_MouseLeave);
            this.talkBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.control_MouseMove);
            // 
            // chatBtn
            // 
            this.chatBtn.Location = new System.Drawing.Point(149, 5);
            this.chatBtn.Name = "chatBtn";
            this.chatBtn.Size = new System.Drawing.Size(94, 32);
            this.chatBtn.TabIndex = 0;
            this.chatBtn.Values.Image = ((System.Drawing.Image)(resources.GetObject("chatBtn.Values.Image")));
            this.chatBtn.Values.Text = "Chat";
            this.chatBtn.Click += new System.EventHandler(this.chatBtn_Click);
            this.chatBtn.MouseLeave += new System.EventHandler(this.control_MouseLeave);
            this.chatBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.control_MouseMove);
            // 
            // name
            // 
            this.name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.name.Location = new System.Drawing.Point(9, 5);
            this.name.Name = "name";
            this.name.Size = new System.Drawing.Size(68, 26);
            this.name.TabIndex = 10;
            this.name.Values.Image = global::Lorritor.VIP7.PribeVel.Properties.Resources.unavailable_mdpi;
            this.name.Values.Text = "Name";
            this.name.MouseLeave += new System.EventHandler(this.control_MouseLeave);
            this.name.MouseMove += new System.Windows.Forms.MouseEventHandler(this.control_MouseMove);
            // 
            // quote
            // 
            this.quote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quote.Location = new System.Drawing.Point(0, 0);
            this.quote.Name = "quote";
            this.quote.Size = new System.Drawing.Size(298, 78);
            this.quote.TabIndex = 12;
            this.quote.Values.Text = "Favorite quote";
            this.quote.MouseLeave += new System.EventHandler(this.control_MouseLeave);
            this.quote.MouseMove += new System.Windows.Forms.MouseEventHandler(this.control_MouseMove);
            // 
            // timer
            // 
            this.timer.Interval = 500;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.quote);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 40);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(298, 78);
            this.kryptonPanel1.TabIndex = 13;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(101)))), ((int)(((byte)(132)))));
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(298, 40);
            this.pictureBox.MaximumSize = new System.Drawing.Size(80, 80);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(80, 78);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 11;
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseLeave += new System.EventHandler(this.control_MouseLeave);
            this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.control_MouseMove);
            // 
            // PopupFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.ClientSize = new System.Drawing.Size(378, 118);
            this.ControlBox = false;
            this.Controls.Add(this.kryptonPanel1);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(kryptonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PopupFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.MouseLeave += new System.EventHandler(this.PopupFrm_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PopupFrm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(kryptonPanel)).EndInit();
            kryptonPanel.ResumeLayout(false);
            kryptonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonButton chatBtn;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel quote;
        private System.Windows.Forms.PictureBox pictureBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel name;
        private ComponentFactory.Krypton.Toolkit.KryptonButton talkBtn;
        /// <summary>
        /// Tick interval is 500 ms, set in InitializeComponent; its only job is to hide the popup
        /// via Stop.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
    }
}
