/*
 * Shows one instant-messaging contact: its name with a state icon, its extension, its quote and an
 * optional picture. UpdateData copies the fields of Contact into the display setters and runs when
 * the control loads. The labels, the picture and the control itself share the same mouse handlers.
 * A double click raises Chat, a mouse down raises SelectCtrl and DragCtrl, and the sort menu items
 * pass through to SortByOption. The refresh items mark the contact stale and request its status
 * again.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.VIP7.PribeVel
{
    public partial class ContactCtrl : UserControl
    {
        public ContactCtrl(bool showPicIn)
        {
            // InitializeComponent must run before ShowPic is set, because ShowPic writes to
            // pictureBox, which InitializeComponent creates.
            this.InitializeComponent();
            this.ShowPic = showPicIn;
        }

        internal bool ShowPic
        {
            set
            {
                this.pictureBox.Visible = value;
            }
        }

        internal ChatEventHandler Chat { get; set; }

        internal SelectionEventHandler SelectCtrl { get; set; }

        internal SortByOptionHandler SortByOption { get; set; }
        internal DragCtrlEventHandler DragCtrl { get; set; }

        public LorritorInstantMessagingContactRow Contact { get; set; }

        [System.ComponentModel.Browsable(true)]
        public LorritorInstantMessagingContactState State
        {
            set
            {
                // A state not listed here keeps the current icon. Idle uses the same unavailable
                // icon the designer sets at startup.
                switch (value)
                {
                    case LorritorInstantMessagingContactState.Available:
                        this.name.Values.Image = Lorritor.VIP7.PribeVel.Properties.Resources.available_mdpi;
                        break;
                    case LorritorInstantMessagingContactState.Busy:
                        this.name.Values.Image = Lorritor.VIP7.PribeVel.Properties.Resources.busy_mdpi;
                        break;
                    case LorritorInstantMessagingContactState.Quiet:
                        this.name.Values.Image = Lorritor.VIP7.PribeVel.Properties.Resources.quiet_time_mdpi;
                        break;
                    case LorritorInstantMessagingContactState.Idle:
                        this.name.Values.Image = Lorritor.VIP7.PribeVel.Properties.Resources.unavailable_mdpi;
                        break;
                }
            }
        }

        [System.ComponentModel.Browsable(true)]
        public String ContactName
        {
            set
            {
                this.name.Text = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public string Extension
        {
            set
            {
                this.extensionCtrl.Text = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public String Quote
        {
            set
            {
                this.quote.Text = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public Image Picture
        {
            get
            {
                return this.pictureBox.Image;
            }
            set
            {
                // Update repaints the picture box at once instead of waiting for the next paint
                // message.
                this.pictureBox.Image = value;
                this.pictureBox.Update();
            }
        }

        internal void UpdateData()
        {
            if (this.Contact != null)
            {
                ContactName = this.Contact.Name;
                this.State = this.Contact.State;
                this.Extension = this.Contact.ExtNumber;
                ContactPicture pic = LorritorInstantMessaging.GetContactPicture(this.Contact.ExtNumber, false);
                // An empty quote falls back to the state's enum name, so a Busy contact with no
                // quote shows "Busy". A null quote does not equal String.Empty, so it is passed
                // through as it is.
                this.Quote = this.Contact.Quote == String.Empty ? Contact.State.ToString() : this.Contact.Quote;

                // The image is replaced only when the lookup returns a picture. Otherwise the
                // previous image, the designer's resource at first, stays.
                if(pic != null && pic.Picture != null)
                    this.Picture = pic.Picture;
            }
        }

        private void contact_DoubleClick(object sender, EventArgs e)
        {
            // Passes the bound Contact, which may be null if none has been assigned.
            if (this.Chat != null)
                this.Chat(this.Contact);
        }

        private void ContactCtrl_Load(object sender, EventArgs e)
        {
            UpdateData();
        }

        private void contact_MouseHover(object sender, EventArgs e)
        {
            // Raises this control's own MouseHover event, so hovering over a child label or the
            // picture reaches the UserControl's subscribers.
            base.OnMouseHover(e);
        }

        private void contact_MouseLeave(object sender, EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        private void refreshState_Click(object sender, EventArgs e)
        {
            // Both refresh handlers mark the contact stale before requesting its status. Only the
            // picture refresh passes true.
            this.Contact.Stale = true;
            LorritorInstantMessaging.RequestStatus(this.Contact, false);
        }

        private void refreshPicture_Click(object sender, EventArgs e)
        {
            this.Contact.Stale = true;
            LorritorInstantMessaging.RequestStatus(this.Contact, true);
        }

        private void sortByOption_Click(object sender, EventArgs e)
        {
            // The clicked menu item is forwarded as sender, so the handler can tell which of the
            // three sort items was chosen.
            if (this.SortByOption != null)
                this.SortByOption(sender, e);
        }

        private void contactCtrl_MouseDown(object sender, MouseEventArgs e)
        {
             // Only single clicks are handled here, and only when DragCtrl is set. SelectCtrl is
             // called without a null check, so it must be assigned whenever DragCtrl is.
             if (e.Clicks == 1 && this.DragCtrl != null)
             {
                 if (e.Button == MouseButtons.Left)
                 {
                     this.SelectCtrl(this);
                     this.DragCtrl(this, e);
                     // Records whether the left-button press started on the extension label. This
                     // flag is set after DragCtrl has already run.
                     this.onExtension = (sender == this.extensionCtrl);
                 }
                 else
                 {
                     // Other buttons, such as the right button that opens the context menus,
                     // select the control without starting a drag.
                     this.SelectCtrl(this);
                 }
             }
        }
    }
}
