/*
 * Presents the named System.Drawing colors as a drop-down list and draws both the list rows and
 * the closed control itself. LoadColors fills the items by reflection and preselects the one
 * matching DefaultColor; nothing fills the list until LoadColors runs or DefaultColor is set.
 * OnDrawItem paints each open-list row as a swatch plus its name. OnPaint paints the closed face:
 * background, the current color's swatch and name, a drop-down image chosen by the mouse state in
 * mouseEvent, and a border. The mouse and focus overrides set mouseEvent and invalidate so OnPaint
 * can pick the image.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;

namespace TalvoTo.TalvoTo
{
    public class ColorSelectionComboBox : ComboBox
    {
        private Color borderColor = Color.SteelBlue;
        /// <summary>
        /// Mouse state read by OnPaint: 0 after leave or focus loss, 1 on enter or button release,
        /// 2 on button press; any other value draws the same image as 2.
        /// </summary>
        private int mouseEvent = 0;
        private Color m_clrDefaultColor = Color.Blue;
        /// <summary>
        /// Scratch rectangle shared by each OnDrawItem call; it holds the swatch area first and is
        /// then reused for the text area.
        /// </summary>
        private Rectangle rect = new Rectangle();
        private System.ComponentModel.IContainer components = null;

        public ColorSelectionComboBox()
        {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Adding the control to the container lets that container dispose it along with its other
        /// components.
        /// </summary>
        public ColorSelectionComboBox(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Clears the list, so any current selection is lost, then adds one item per public
        /// property of Color whose type is Color, in reflection order.
        /// </summary>
        public void LoadColors()
        {
            Type colorInfoType = typeof(System.Drawing.Color);
            int nPreferedColor = -1;
            int cntInserted = 0;
            this.Items.Clear();

            PropertyInfo[] colorInfos = colorInfoType.GetProperties();
            foreach (PropertyInfo colorInfo in colorInfos)
            {
                if (colorInfo.PropertyType.Equals(typeof(Color)))
                {
                    this.Items.Add(Color.FromName(colorInfo.Name));

                    // Matching uses ARGB values, not names, so when several names share the
                    // default's value (for example two names for the same RGB), the last one added
                    // is the one selected.
                    if (Color.FromName(colorInfo.Name).ToArgb() == m_clrDefaultColor.ToArgb())
                    {
                        nPreferedColor = cntInserted;
                    }
                    cntInserted++;
                }
            }
            // If no item matches, SelectedIndex stays at -1 from the Clear, and SelectedColor
            // reports Transparent.
            if (nPreferedColor >= 0)
                this.SelectedIndex = nPreferedColor;
        }

        #region Properties
        public Color DefaultColor
        {
            get
            {
                return m_clrDefaultColor;
            }
            set
            {
                m_clrDefaultColor = value;
                LoadColors();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Items are stored as Color values, so the getter can unbox the selected item directly.
        /// </summary>
        public Color SelectedColor
        {
            get
            {
                if (this.SelectedIndex >= 0)
                {
                    return (Color)(this.Items[this.SelectedIndex]);
                }
                else
                {
                    return System.Drawing.Color.Transparent;
                }

            }
            set
            {
                // Matching uses Color equality, which also compares name and known-color state; a
                // color built from ARGB alone can fail to match a named item with the same
                // channels, and then the selection is left unchanged.
                int i = 0;
                for (; i < this.Items.Count; i++)
                {

                    Color c = (Color)(this.Items[i]);
                    if (c == value)
                    {
                        this.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
            }
        }

        #endregion

        #region Events
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            bool selected = false;

            if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect | DrawItemState.Selected))
            {
                selected = true;
            }
            if (e.State == (DrawItemState.Focus | DrawItemState.NoAccelerator | DrawItemState.NoFocusRect | DrawItemState.Selected))
            {
                selected = true;
            }

            // Any state that includes the Selected flag paints the row highlighted.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                selected = true;
            }

            // prevent error if -1
            if (e.Index == -1) return;

            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);

                brush.Color = (Color)(this.Items[e.Index]);
                // The swatch sits 2 px in from the left and is 5 px wider than the row is tall;
                // for a row at (0,0) with height 16 it is (2,1,21,13).
                rect = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 1, e.Bounds.Height + 5, e.Bounds.Height - 3);
                e.Graphics.FillRectangle(brush, rect);

                // The highlight fill covers the swatch, so the swatch is painted again on top of
                // it.
                if (selected == true)
                {
                    Rectangle recBack = new Rectangle(e.Bounds.X, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height - 2);

                    brush.Color = System.Drawing.SystemColors.Highlight;
                    e.Graphics.FillRectangle(brush, recBack);

                    brush.Color = (Color)(this.Items[e.Index]);
                    e.Graphics.FillRectangle(brush, rect);
                }

                e.Graphics.DrawRectangle(System.Drawing.Pens.Black, rect);
                // The text area starts 2 px past the swatch and runs to 2 px short of the row's
                // right edge; with the 16-px row above, x is 25 and the width is Width minus 27.
                rect = new Rectangle(rect.Right + 2, rect.Top, e.Bounds.Width - rect.Right - 4, rect.Height);

                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;

                String text = "";
                // Colors without a name are shown as their A,R,G,B channels joined by commas.
                if (((Color)(this.Items[e.Index])).IsNamedColor)
                {
                    text = ((Color)(this.Items[e.Index])).Name;
                }
                else
                {
                    text = ((Color)(this.Items[e.Index])).A.ToString() + "," +
                           ((Color)(this.Items[e.Index])).R.ToString() + "," +
                           ((Color)(this.Items[e.Index])).G.ToString() + "," +
                           ((Color)(this.Items[e.Index])).B.ToString();
                }

                if (selected == true)
                {
                    e.Graphics.DrawString(text, this.Font, new System.Drawing.SolidBrush(System.Drawing.SystemColors.HighlightText), rect, sf);
                }
                else
                {
                    e.Graphics.DrawString(text, this.Font, new System.Drawing.SolidBrush(System.Drawing.SystemColors.WindowText), rect, sf);
                }
            }
        }

        /// <summary>
        /// Repainting is needed because the closed face shows the selected color's swatch and name.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            this.Invalidate();
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself; letting the base paint
        /// the background first would only be overdrawn.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseEvent = 1;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseEvent = 0;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseEvent = 2;
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            mouseEvent = 0;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mouseEvent = 1;
            this.Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Called for the closed face because Initialize turns on UserPaint; the face is drawn
        /// entirely here rather than by the native combo box.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = Rectangle.Empty;
            Color cl = Color.Transparent;

            if (this.Focused)
                cl = System.Drawing.SystemColors.Highlight;
            else
                cl = this.BackColor;

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            using (SolidBrush backBrush = new SolidBrush(cl))
            {
                e.Graphics.FillRectangle(backBrush, new Rectangle(0, 0, this.Width, this.Height));
            }

            //=== 선택된 항목의 사각형 영역(1)
            r = new System.Drawing.Rectangle(2, 2, this.Height - 2, this.Height - 5);
            if (this.SelectedItem != null)
            {
                using (SolidBrush brush = new SolidBrush((Color)this.SelectedItem))
                {
                    // 내부 그리기 
                    e.Graphics.FillRectangle(brush, r);
                    e.Graphics.DrawRectangle(System.Drawing.Pens.Black, r);
                }
            }
            else
            {
                using (SolidBrush brush = new SolidBrush(m_clrDefaultColor))
                {
                    // 내부 그리기 
                    e.Graphics.FillRectangle(brush, r);
                    e.Graphics.DrawRectangle(System.Drawing.Pens.Black, r);
                }
            }

            if (this.Focused)
                cl = System.Drawing.SystemColors.HighlightText;
            else
                cl = this.ForeColor;
            
            using (SolidBrush textBrush = new SolidBrush(cl))
            {
                // A disabled control gets a semi-transparent gray wash over the whole client area
                // before its text is drawn.
                if (this.Enabled == false)
                {
                    textBrush.Color = Color.FromArgb(150, Color.DarkGray);
                    e.Graphics.FillRectangle(textBrush, this.ClientRectangle);
                }

                //=== 선택된 항목의 글자(2)
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                String strText = this.Name;
                if (this.SelectedIndex >= 0)
                {
                    strText = ((Color)(this.Items[this.SelectedIndex])).Name;
                }
                else
                {
                    strText = m_clrDefaultColor.Name;
                }
                // The text box begins just past the swatch at x = Height + 2 and is Width - Height
                // - 4 wide, so it stops 2 px before the right edge.
                e.Graphics.DrawString(strText, this.Font, textBrush, new System.Drawing.Rectangle(this.Height + 2, 0, this.Width - this.Height - 4, this.Height), sf);
            }

            //=== 바운더리 설정(3)
            r = new Rectangle(this.Width - 20, 1, 19, this.Height - 2);
            if (mouseEvent == 0)
            {
                e.Graphics.DrawImage(Properties.Resources.DropDownU, r);
            }
            else if (mouseEvent == 1)
            {
                e.Graphics.DrawImage(Properties.Resources.DropDownH, r);
            }
            else
            {
                e.Graphics.DrawImage(Properties.Resources.DropDownD, r);
            }


            // The border is drawn last so it stays on top of the background, swatch and image.
            ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, 0, this.Width, this.Height), BorderColor, ButtonBorderStyle.Solid);
        }
        #endregion

        #region Private methods
        private void Initialize()
        {
            // OwnerDrawFixed is what routes each list row through OnDrawItem, and DropDownList
            // keeps every item a Color by ruling out typed text.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Double buffering and ResizeRedraw keep the custom face from flickering and make it
            // repaint at every size change.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and is released here before the base
            // control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
