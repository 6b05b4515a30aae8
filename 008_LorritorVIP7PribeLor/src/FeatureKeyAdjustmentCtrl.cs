/*
 * Two NumericUpDown boxes hold the horizontal and vertical offsets, from -2 to 2 inches in steps
 * of 0.01. The properties read a box's decimal value as a float, and any value written to them is
 * first pinned to the box's range.
 */
using System;
using System.Windows.Forms;

namespace Lorritor.VIP7.PribeLor
{
    /// <summary>
    /// Lets the user move the printed key labels on the paper, in inches (the print dialogs
    /// scale by 100 to printer units). A positive vertical offset moves the labels up.
    /// </summary>
    public class FeatureKeyAdjustmentCtrl : UserControl
    {
        private NumericUpDown horizontalUpDown;
        private NumericUpDown verticalUpDown;

        public FeatureKeyAdjustmentCtrl()
        {
            InitializeComponent();
        }

        public float HorizontalOffset
        {
            get { return (float)horizontalUpDown.Value; }
            set { horizontalUpDown.Value = Clamp(horizontalUpDown, value); }
        }

        public float VerticalOffset
        {
            get { return (float)verticalUpDown.Value; }
            set { verticalUpDown.Value = Clamp(verticalUpDown, value); }
        }

        /// <summary>
        /// A NumericUpDown throws ArgumentOutOfRangeException for a value outside its range, so the
        /// value is pinned first: 3.5 gives 2, and -2.25 gives -2.
        /// </summary>
        private static decimal Clamp(NumericUpDown upDown, float value)
        {
            return Math.Max(upDown.Minimum, Math.Min(upDown.Maximum, (decimal)value));
        }

        /// <summary>
        /// The same top is passed to the matching CreateLabel call, which adds 2 so that the label
        /// text lines up with the box.
        /// </summary>
        private static NumericUpDown CreateUpDown(int top)
        {
            NumericUpDown upDown = new NumericUpDown();
            upDown.DecimalPlaces = 2;
            upDown.Increment = 0.01M;
            upDown.Minimum = -2M;
            upDown.Maximum = 2M;
            upDown.Location = new System.Drawing.Point(190, top);
            upDown.Size = new System.Drawing.Size(70, 20);
            return upDown;
        }

        private static Label CreateLabel(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new System.Drawing.Point(10, top + 2);
            label.Size = new System.Drawing.Size(175, 20);
            return label;
        }

        private void InitializeComponent()
        {
            Label titleLabel = CreateLabel("Label position adjustment:", 10);
            this.horizontalUpDown = CreateUpDown(40);
            this.verticalUpDown = CreateUpDown(70);
            this.SuspendLayout();
            this.Controls.Add(titleLabel);
            this.Controls.Add(CreateLabel("Horizontal (inches, + right):", 40));
            this.Controls.Add(this.horizontalUpDown);
            this.Controls.Add(CreateLabel("Vertical (inches, + up):", 70));
            this.Controls.Add(this.verticalUpDown);
            this.Name = "FeatureKeyAdjustmentCtrl";
            this.Size = new System.Drawing.Size(407, 175);
            this.ResumeLayout(false);
        }
    }
}
