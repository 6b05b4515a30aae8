/*
 * Shows a modal print-options dialog for feature keys where the user picks color or black and
 * white, which columns to print, and a horizontal and vertical offset. The constructor seeds the
 * controls from the caller's values, and the radio button CheckedChanged handlers keep printColor,
 * printLeft and printRight in step with the selection. Print converts the adjustment control's
 * offsets back into integers in offset and returns DialogResult.OK. Cancel returns
 * DialogResult.Cancel and leaves offset at the value passed in. The caller reads the public
 * properties after the dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorritor.VIP7.PribeLor
{
    public class FeatureKeyPrintRedbudDlg : ComponentFactory.Krypton.Toolkit.KryptonForm
    {

        private bool printColor = true;       // default to color
        /// <summary>
        /// Offset in the caller's integer units: one hundred of these equal one unit of the
        /// adjustment control.
        /// </summary>
        private Point offset = new Point(0, 0);

        private FeatureKeyAdjustmentCtrl featureKeyAdjustmentCtrl;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton cancelButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton okButton;

        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox2;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printColorRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printBlackWhiteRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printBothRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printRightRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printLeftRadioButton;
        /// <summary>
        /// Both flags start true, which matches the Both Sides choice until a side handler changes
        /// them.
        /// </summary>
        private bool printLeft = true;
        private bool printRight = true;

        public FeatureKeyPrintRedbudDlg(bool color, Point primaryOffset, bool left, bool right)
        {
            this.printColor = color;
            this.offset = new Point(primaryOffset.X, primaryOffset.Y);

            // InitializeComponent creates the controls and wires the CheckedChanged handlers, so
            // it must run before any control is touched below.
            InitializeComponent();

            // The control works in units of one hundred offset steps, with the vertical sign
            // flipped. For example, primaryOffset (150, 250) gives HorizontalOffset 1.5 and
            // VerticalOffset -2.5.
            featureKeyAdjustmentCtrl.VerticalOffset = primaryOffset.Y / -100.0f;
            featureKeyAdjustmentCtrl.HorizontalOffset = primaryOffset.X / 100.0f;
            printBlackWhiteRadioButton.Checked = !printColor;
            printColorRadioButton.Checked = printColor;

            // printLeft and printRight are not assigned here; they are set only by the side
            // handlers when a button becomes checked. When left and right are both false, the else
            // branch selects Right Side alone.
            if (left && right)
            {
                printLeftRadioButton.Checked = false;
                printRightRadioButton.Checked = false;
                printBothRadioButton.Checked = true;
            }
            else if (left)
            {
                printRightRadioButton.Checked = false;
                printBothRadioButton.Checked = false;
                printLeftRadioButton.Checked = true;
            }
            else
            {
                printLeftRadioButton.Checked = false;
                printBothRadioButton.Checked = false;
                printRightRadioButton.Checked = true;
            }
        }

        public bool PrintColor
        {
            get
            {
                return printColor;
            }
            set
            {
                printColor = value;
            }
        }

        public Point Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }

        public bool PrintLeft
        {
            get
            {
                return printLeft;
            }
            set
            {
                printLeft = value;
            }
        }

        public bool PrintRight
        {
            get
            {
                return printRight;
            }
            set
            {
                printRight = value;
            }
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Reverses the constructor's scaling. The int cast below truncates toward zero, so a
            // VerticalOffset of -2.537 gives 253.7 and then 253.
            float vertical = featureKeyAdjustmentCtrl.VerticalOffset * -100.0f;
            float horizontal = featureKeyAdjustmentCtrl.HorizontalOffset * 100.0f;

            offset = new Point((int)horizontal, (int)vertical);

            // Setting DialogResult closes the dialog when it is shown modally.
            this.DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Both color handlers write printColor from their own button's state, so either event
        /// alone leaves the flag matching the selection.
        /// </summary>
        private void printBlackWhiteRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (printBlackWhiteRadioButton.Checked)
            {
                printColor = false;
            }
            else
            {
                printColor = true;
            }
        }

        private void printColorRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (printColorRadioButton.Checked)
            {
                printColor = true;
            }
            else
            {
                printColor = false;
            }
        }

        /// <summary>
        /// Each side handler acts only when its own button becomes checked and ignores the uncheck
        /// event of the button being cleared. Both flags are therefore written once per selection.
        /// </summary>
        private void printLeftRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (printLeftRadioButton.Checked)
            {
                printLeft = true;
                printRight = false;
            }
        }

        private void printRightRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (printRightRadioButton.Checked)
            {
                printLeft = false;
                printRight = true;
            }
        }

        private void printBothRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (printBothRadioButton.Checked)
            {
                printLeft = true;
                printRight = true;
            }
        }
        /// <summary>
        /// When disposing is true, disposes the designer container if one was created, then lets
        /// the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.featureKeyAdjustmentCtrl = new Lorritor.VIP7.PribeLor.FeatureKeyAdjustmentCtrl();
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.cancelButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.okButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonGroupBox2 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.printColorRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.printBlackWhiteRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.printBothRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.printRightRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.printLeftRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
            this.kryptonGroupBox2.Panel.SuspendLayout();
            this.kryptonGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // featureKeyAdjustmentCtrl
            // 
            this.featureKeyAdjustmentCtrl.HorizontalOffset = 0F;
            this.featureKeyAdjustmentCtrl.Location = new System.Drawing.Point(0, 3);
            this.featureKeyAdjustmentCtrl.Name = "featureKeyAdjustmentCtrl";
            this.featureKeyAdjustmentCtrl.Size = new System.Drawing.Size(412, 173);
            this.featureKeyAdjustmentCtrl.TabIndex = 0;
            this.featureKeyAdjustmentCtrl.VerticalOffset = 0F;
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.cancelButton);
            this.kryptonPanel.Controls.Add(this.okButton);
            this.kryptonPanel.Controls.Add(this.kryptonGroupBox2);
            this.kryptonPanel.Controls.Add(this.kryptonGroupBox1);
            this.kryptonPanel.Controls.Add(this.featureKeyAdjustmentCtrl);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(412, 302);
            this.kryptonPanel.TabIndex = 10;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(326, 275);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Values.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(244, 275);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.TabIndex = 3;
            this.okButton.Values.Text = "Print";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // kryptonGroupBox2
            // 
            this.kryptonGroupBox2.Location = new System.Drawing.Point(271, 171);
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            // 
            // kryptonGroupBox2.Panel
            // 
            this.kryptonGroupBox2.Panel.Controls.Add(this.printColorRadioButton);
            this.kryptonGroupBox2.Panel.Controls.Add(this.printBlackWhiteRadioButton);
            this.kryptonGroupBox2.Size = new System.Drawing.Size(132, 98);
            this.kryptonGroupBox2.TabIndex = 2;
            this.kryptonGroupBox2.Values.Heading = "Color";
            // 
            // printColorRadioButton
            // 
            this.printColorRadioButton.Location = new System.Drawing.Point(4, 43);
            this.printColorRadioButton.Name = "printColorRadioButton";
            this.printColorRadioButton.Size = new System.Drawing.Size(81, 20);
            this.printColorRadioButton.TabIndex = 1;
            this.printColorRadioButton.Values.Text = "Print Color";
            this.printColorRadioButton.CheckedChanged += new System.EventHandler(this.printColorRadioButton_CheckedChanged);
            // 
            // printBlackWhiteRadioButton
            // 
            this.printBlackWhiteRadioButton.Location = new System.Drawing.Point(3, 17);
            this.printBlackWhiteRadioButton.Name = "printBlackWhiteRadioButton";
            this.printBlackWhiteRadioButton.Size = new System.Drawing.Size(128, 20);
            this.printBlackWhiteRadioButton.TabIndex = 0;
            this.printBlackWhiteRadioButton.Values.Text = "Print Black && White";
            this.printBlackWhiteRadioButton.CheckedChanged += new System.EventHandler(this.printBlackWhiteRadioButton_CheckedChanged);
            // 
            // kryptonGroupBox1
            // 
            this.kryptonGroupBox1.Location = new System.Drawing.Point(3, 171);
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            // 
            // kryptonGroupBox1.Panel
            // 
            this.kryptonGroupBox1.Panel.Controls.Add(this.printBothRadioButton);
            this.kryptonGroupBox1.Panel.Controls.Add(this.printRightRadioButton);
            this.kryptonGroupBox1.Panel.Controls.Add(this.printLeftRadioButton);
            this.kryptonGroupBox1.Size = new System.Drawing.Size(262, 98);
            this.kryptonGroupBox1.TabIndex = 1;
            this.kryptonGroupBox1.Values.Heading = "Print Columns";
            // 
            // printBothRadioButton
            // 
            this.printBothRadioButton.Location = new System.Drawing.Point(167, 20);
            this.printBothRadioButton.Name = "printBothRadioButton";
            this.printBothRadioButton.Size = new System.Drawing.Size(82, 36);
            this.printBothRadioButton.TabIndex = 2;
            this.printBothRadioButton.Values.Text = "Both Sides\r\n(Duplicate)";
            this.printBothRadioButton.CheckedChanged += new System.EventHandler(this.printBothRadioButton_CheckedChanged);
            // 
            // printRightRadioButton
            // 
            this.printRightRadioButton.Location = new System.Drawing.Point(84, 29);
            this.printRightRadioButton.Name = "printRightRadioButton";
            this.printRightRadioButton.Size = new System.Drawing.Size(78, 20);
            this.printRightRadioButton.TabIndex = 1;
            this.printRightRadioButton.Values.Text = "Right Side";
            this.printRightRadioButton.CheckedChanged += new System.EventHandler(this.printRightRadioButton_CheckedChanged);
            // 
            // printLeftRadioButton
            // 
            this.printLeftRadioButton.Location = new System.Drawing.Point(3, 29);
            this.printLeftRadioButton.Name = "printLeftRadioButton";
            this.printLeftRadioButton.Size = new System.Drawing.Size(70, 20);
            this.printLeftRadioButton.TabIndex = 0;
            this.printLeftRadioButton.Values.Text = "Left Side";
            this.printLeftRadioButton.CheckedChanged += new System.EventHandler(this.printLeftRadioButton_CheckedChanged);
            // 
            // FeatureKeyPrintRedbudDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 302);
            this.Controls.Add(this.kryptonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FeatureKeyPrintRedbudDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Feature Key Print Options";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.kryptonGroupBox2.Panel.ResumeLayout(false);
            this.kryptonGroupBox2.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).EndInit();
            this.kryptonGroupBox2.ResumeLayout(false);
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            this.kryptonGroupBox1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            this.kryptonGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Stays null unless the designer adds components that need disposal; Dispose checks for
        /// null before using it.
        /// </summary>
        private IContainer components = null;

    }
}
