using System;
using System.Drawing;
using System.Windows.Forms;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.DSSKeys;

namespace Lorritor.VIP7.PribeLor
{
    /// <summary>
    /// One DSS key of a DSSConsoleView, drawn as a button with the key's name. The button holds
    /// the key object of the consoles list, so a drop copies the new values into that key.
    /// Dragging the button hands it to the owner view, which swaps the keys on the drop.
    /// </summary>
    public class DSSButtonCtrl : Control
    {
        private LorritorDSSKey lorritorDSSKey;
        private DSSConsoleView owner;
        private LorritorPhoneType lorritorPhoneType = LorritorPhoneType.Unknown;
        private bool highlighted = false;
        private Rectangle dragBox = Rectangle.Empty;

        /// <summary>
        /// Without a key the button shows an empty key; without an owner it only renders images.
        /// </summary>
        public DSSButtonCtrl(LorritorDSSKey key, DSSConsoleView owner)
        {
            this.lorritorDSSKey = (key != null) ? key : new LorritorDSSKey();
            this.owner = owner;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            this.Size = GetDssKeySize(lorritorPhoneType);
        }

        /// <summary>
        /// Size of one key of the phone type's layout (see DSSConsoleView.CreateButtons), chosen
        /// so that every layout fits the console view; consoles use the Phone24Keys size.
        /// </summary>
        public static Size GetDssKeySize(LorritorPhoneType lorritorPhoneType)
        {
            switch (lorritorPhoneType)
            {
                case LorritorPhoneType.Phone12Keys:
                    return new Size(90, 30);
                case LorritorPhoneType.Redbud:
                case LorritorPhoneType.Phone48Keys:
                    return new Size(120, 22);
                case LorritorPhoneType.Phone36Keys:
                    return new Size(80, 20);
                default:
                    return new Size(80, 22);
            }
        }

        public LorritorPhoneType LorritorPhoneType
        {
            get { return lorritorPhoneType; }
            set
            {
                lorritorPhoneType = value;
                this.Size = GetDssKeySize(value);
            }
        }

        public LorritorDSSKey LorritorDSSKey
        {
            get { return lorritorDSSKey; }
        }

        public void RefreshDisplay()
        {
            Invalidate();
        }

        public void UpdateButtonKeyValues(LorritorDSSKey key)
        {
            lorritorDSSKey.CopyKeyValues(key);
            RefreshDisplay();
        }

        public void HightlightButton(bool highlight)
        {
            highlighted = highlight;
            RefreshDisplay();
        }

        /// <summary>
        /// Draws a key as a button: alternate keys are shaded apart, the text takes the key's colour.
        /// </summary>
        public Bitmap GetButtonImage(LorritorPhoneType phoneType, LorritorDSSKey key, bool evenTab, bool highlight, bool isConsole)
        {
            Size size = GetDssKeySize(isConsole ? LorritorPhoneType.Phone24Keys : phoneType);
            Bitmap bitmap = new Bitmap(size.Width, size.Height);

            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Rectangle rectangle = new Rectangle(0, 0, size.Width - 1, size.Height - 1);
                Color backColor = highlight ? SystemColors.Highlight : (evenTab ? SystemColors.Control : SystemColors.ControlLight);

                using (SolidBrush backBrush = new SolidBrush(backColor))
                {
                    graphics.FillRectangle(backBrush, rectangle);
                }
                graphics.DrawRectangle(SystemPens.ControlDark, rectangle);

                if (key != null)
                {
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.Trimming = StringTrimming.Character;
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;

                    using (Font font = new Font("Microsoft Sans Serif", 7.5F, FontStyle.Bold))
                    using (SolidBrush textBrush = new SolidBrush(highlight ? SystemColors.HighlightText : GetKeyTextColor(key)))
                    {
                        graphics.DrawString(key.Name, font, textBrush, rectangle, stringFormat);
                    }
                }
            }

            return bitmap;
        }

        // The owner's stored colour for the code value wins, as in CreateButtons; else the key's.
        private Color GetKeyTextColor(LorritorDSSKey key)
        {
            if (owner != null && owner.ExtensionData != null && !string.IsNullOrEmpty(key.CodeValue))
            {
                return owner.GetDynamicButtonColor(key.LorritorDssKeyType, key.CodeValue);
            }
            return key.UseDefault ? LorritorDSSKey.GetDefaultTextColor(key.LorritorDssKeyType) : key.TextColor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            bool isConsole = (owner != null) && (owner.ConsoleType != LorritorConsoleType.PhoneConsole);
            using (Bitmap bitmap = GetButtonImage(lorritorPhoneType, lorritorDSSKey, (TabIndex % 2) == 0, highlighted, isConsole))
            {
                e.Graphics.DrawImage(bitmap, 0, 0);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                Size dragSize = SystemInformation.DragSize;
                dragBox = new Rectangle(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // A drag starts once the pointer leaves the drag box with the left button held.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && dragBox != Rectangle.Empty && !dragBox.Contains(e.X, e.Y))
            {
                dragBox = Rectangle.Empty;
                if (owner != null)
                {
                    owner.ButtonDrag(this, e.X, e.Y);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragBox = Rectangle.Empty;
        }
    }
}
