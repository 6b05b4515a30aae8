/*
 * Shows a print-options dialog for feature key labels and hands the chosen settings back through
 * its properties. The constructor seeds an offset adjustment control and three pairs of radio
 * buttons from its arguments. Each pair's CheckedChanged handlers keep one boolean field in step
 * with the buttons. Clicking Print turns the control's float offset back into an integer Point and
 * closes with OK. On Cancel, Offset keeps the constructor value, while the three flags still
 * reflect any radio buttons the user changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ComponentFactory.Krypton.Toolkit;
using System.Drawing.Printing;

namespace Lorritor.VIP7.PribeLor
{
	/// <summary>
	/// Print options dialog for 48-key feature key labels.
	/// </summary>
	public class FeatureKeyPrint48KeyDlg : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        #region Variable Declarations

        /// <summary>
        /// Shows the offset as floats one hundredth of the integer offset, with the vertical axis
        /// negated; the constructor and okButton_Click convert in each direction.
        /// </summary>
        private FeatureKeyAdjustmentCtrl featureKeyAdjustmentCtrl;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton cancelButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton okButton;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox3;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printColorRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printBlackWhiteRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox2;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printOverlayBottomRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printOverlayTopRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printWhiteRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton printGreyRadioButton;

		private bool printColor = true;
        /// <summary>
        /// Integer offset read by callers; set from the constructor argument and overwritten only
        /// when Print is clicked.
        /// </summary>
        private Point offset = new Point(0, 0);
        /// <summary>
        /// The constructor does not assign these two flags directly; they get their starting values
        /// from the radio buttons' CheckedChanged handlers when the constructor checks those
        /// buttons.
        /// </summary>
        private bool useGreyLabelSide = false;
        private bool useOverlayPositionBottom = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors/Destructor

        public FeatureKeyPrint48KeyDlg(bool color, System.Drawing.Point primaryOffset, bool greyLabelSide, bool overlayPositionBottom)
		{
			printColor = color;
            offset = new Point(primaryOffset.X, primaryOffset.Y);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // This must follow InitializeComponent, which creates the controls and wires their
            // handlers. Example: a primaryOffset of (150, 250) shows as horizontal 1.5 and
            // vertical -2.5.
            this.featureKeyAdjustmentCtrl.VerticalOffset = primaryOffset.Y / -100f;
            this.featureKeyAdjustmentCtrl.HorizontalOffset = primaryOffset.X / 100f;


            // Checking these buttons runs their CheckedChanged handlers, which is how
            // useGreyLabelSide and useOverlayPositionBottom are initialised; printColor is
            // rewritten with the value already stored.
            this.printGreyRadioButton.Checked = greyLabelSide;
            this.printWhiteRadioButton.Checked = !greyLabelSide;

            this.printOverlayTopRadioButton.Checked = !overlayPositionBottom;
            this.printOverlayBottomRadioButton.Checked = overlayPositionBottom;

            this.printBlackWhiteRadioButton.Checked = !printColor;
            this.printColorRadioButton.Checked = printColor;

        }

        #endregion

        #region Properties

        /// <summary>
        /// These setters change only the backing field and do not update the radio buttons or the
        /// adjustment control.
        /// </summary>
        public bool PrintColor
		{
			get { return printColor; }
			set { printColor = value; }
		}

		public Point Offset
        {
			get { return offset; }
			set { offset = value; }
        }

        public bool UseGreyLabelSide
        {
            get { return useGreyLabelSide; }
            set { useGreyLabelSide = value; }
        }

        public bool UseOverlayPositionBottom
        {
            get { return useOverlayPositionBottom; }
            set { useOverlayPositionBottom = value; }
        }

        #endregion

        #region Event Handlers

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // Reverses the constructor's scaling: vertical -2.5 becomes 250 and horizontal 1.5
            // becomes 150.
            float tempVer = this.featureKeyAdjustmentCtrl.VerticalOffset * -100f;
            float tempHor = this.featureKeyAdjustmentCtrl.HorizontalOffset * 100f;

            // The int casts truncate toward zero, so a horizontal value of 1.237 becomes 123.
            this.offset = new Point((int)tempHor, (int)tempVer);

            // Setting DialogResult closes a dialog shown with ShowDialog and reports OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            // Leaves offset unchanged; the three flags keep any radio changes made before
            // cancelling.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The two colour handlers write printColor from opposite buttons, so once exactly one of
        /// the pair is checked both give the same value.
        /// </summary>
        private void printBlackWhiteRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.printBlackWhiteRadioButton.Checked)
            {
                this.printColor = false;
			}
            else
            {
                this.printColor = true;
            }
        }

        private void printColorRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.printColorRadioButton.Checked)
            {
                this.printColor = true;
            }
            else
            {
                this.printColor = false;
            }
        }

        /// <summary>
        /// Same pattern for the label side pair: useGreyLabelSide is true only while the grey
        /// button is checked.
        /// </summary>
        private void printGreyRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.printGreyRadioButton.Checked)
            {
                this.useGreyLabelSide = true;
            }
            else
            {
                this.useGreyLabelSide = false;
            }
        }

        private void printWhiteRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.printWhiteRadioButton.Checked)
            {
                this.useGreyLabelSide = false;
            }
            else
            {
                this.useGreyLabelSide = true;
            }
        }

        /// <summary>
        /// Overlay pair: useOverlayPositionBottom is true only while the bottom button is checked.
        /// </summary>
        private void printOverlayTopRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.printOverlayTopRadioButton.Checked)
            {
                this.useOverlayPositionBottom = false;
            }
            else
            {
                this.useOverlayPositionBottom = true;
            }
        }

        private void printOverlayBottomRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.printOverlayBottomRadioButton.Checked)
            {
                this.useOverlayPositionBottom = true;
            }
            else
            {
                this.useOverlayPositionBottom = false;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Disposes the designer container only when disposing is true, then lets the base form
        /// release its own resources.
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

		#endregion

		#region Windows Form Designer

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.cancelButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.okButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.kryptonGroupBox3 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.printBlackWhiteRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.printColorRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonGroupBox2 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.printOverlayBottomRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.printOverlayTopRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.printWhiteRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.printGreyRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.featureKeyAdjustmentCtrl = new Lorritor.VIP7.PribeLor.FeatureKeyAdjustmentCtrl();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3)).BeginInit();
            this.kryptonGroupBox3.Panel.SuspendLayout();
            this.kryptonGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox2)).BeginInit();
            this.kryptonGroupBox2.Panel.SuspendLayout();
            this.kryptonGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            this.kryptonGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.cancelButton);
            this.kryptonPanel1.Controls.Add(this.okButton);
            this.kryptonPanel1.Controls.Add(this.kryptonGroupBox3);
            this.kryptonPanel1.Controls.Add(this.kryptonGroupBox2);
            this.kryptonPanel1.Controls.Add(this.kryptonGroupBox1);
            this.kryptonPanel1.Controls.Add(this.featureKeyAdjustmentCtrl);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(484, 348);
            this.kryptonPanel1.TabIndex = 8;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(381, 318);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(90, 25);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Values.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(285, 318);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 25);
            this.okButton.TabIndex = 4;
            this.okButton.Values.Text = "Print";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // kryptonGroupBox3
            // 
            this.kryptonGroupBox3.Location = new System.Drawing.Point(321, 175);
            this.kryptonGroupBox3.Name = "kryptonGroupBox3";
            // 
            // kryptonGroupBox3.Panel
            // 
            this.kryptonGroupBox3.Panel.Controls.Add(this.printColorRadioButton);
            this.kryptonGroupBox3.Panel.Controls.Add(this.printBlackWhiteRadioButton);
            this.kryptonGroupBox3.Size = new System.Drawing.Size(150, 137);
            this.kryptonGroupBox3.TabIndex = 3;
            this.kryptonGroupBox3.Values.Heading = "Color";
            // 
            // printBlackWhiteRadioButton
            // 
            this.printBlackWhiteRadioButton.Location = new System.Drawing.Point(11, 24);
            this.printBlackWhiteRadioButton.Name = "printBlackWhiteRadioButton";
            this.printBlackWhiteRadioButton.Size = new System.Drawing.Size(128, 20);
            this.printBlackWhiteRadioButton.TabIndex = 0;
            this.printBlackWhiteRadioButton.Values.Text = "Print Black && White";
            this.printBlackWhiteRadioButton.CheckedChanged += new System.EventHandler(this.printBlackWhiteRadioButton_CheckedChanged);
            // 
            // printColorRadioButton
            // 
            this.printColorRadioButton.Location = new System.Drawing.Point(11, 62);
            this.printColorRadioButton.Name = "printColorRadioButton";
            this.printColorRadioButton.Size = new System.Drawing.Size(81, 20);
            this.printColorRadioButton.TabIndex = 1;
            this.printColorRadioButton.Values.Text = "Print Color";
            this.printColorRadioButton.CheckedChanged += new System.EventHandler(this.printColorRadioButton_CheckedChanged);
            // 
            // kryptonGroupBox2
            // 
            this.kryptonGroupBox2.Location = new System.Drawing.Point(166, 175);
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            // 
            // kryptonGroupBox2.Panel
            // 
            this.kryptonGroupBox2.Panel.Controls.Add(this.printOverlayBottomRadioButton);
            this.kryptonGroupBox2.Panel.Controls.Add(this.printOverlayTopRadioButton);
            this.kryptonGroupBox2.Size = new System.Drawing.Size(150, 137);
            this.kryptonGroupBox2.TabIndex = 2;
            this.kryptonGroupBox2.Values.Heading = "Overlay Position";
            // 
            // printOverlayBottomRadioButton
            // 
            this.printOverlayBottomRadioButton.Location = new System.Drawing.Point(5, 62);
            this.printOverlayBottomRadioButton.Name = "printOverlayBottomRadioButton";
            this.printOverlayBottomRadioButton.Size = new System.Drawing.Size(150, 20);
            this.printOverlayBottomRadioButton.TabIndex = 1;
            this.printOverlayBottomRadioButton.Values.Text = "Print Overlay at Bottom";
            this.printOverlayBottomRadioButton.CheckedChanged += new System.EventHandler(this.printOverlayBottomRadioButton_CheckedChanged);
            // 
            // printOverlayTopRadioButton
            // 
            this.printOverlayTopRadioButton.Location = new System.Drawing.Point(5, 24);
            this.printOverlayTopRadioButton.Name = "printOverlayTopRadioButton";
            this.printOverlayTopRadioButton.Size = new System.Drawing.Size(131, 20);
            this.printOverlayTopRadioButton.TabIndex = 0;
            this.printOverlayTopRadioButton.Values.Text = "Print Overlay at Top";
            this.printOverlayTopRadioButton.CheckedChanged += new System.EventHandler(this.printOverlayTopRadioButton_CheckedChanged);
            // 
            // kryptonGroupBox1
            // 
            this.kryptonGroupBox1.Location = new System.Drawing.Point(3, 175);
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            // 
            // kryptonGroupBox1.Panel
            // 
            this.kryptonGroupBox1.Panel.Controls.Add(this.printWhiteRadioButton);
            this.kryptonGroupBox1.Panel.Controls.Add(this.printGreyRadioButton);
            this.kryptonGroupBox1.Size = new System.Drawing.Size(157, 137);
            this.kryptonGroupBox1.TabIndex = 1;
            this.kryptonGroupBox1.Values.Heading = "Label Side";
            // 
            // printWhiteRadioButton
            // 
            this.printWhiteRadioButton.Location = new System.Drawing.Point(13, 61);
            this.printWhiteRadioButton.Name = "printWhiteRadioButton";
            this.printWhiteRadioButton.Size = new System.Drawing.Size(142, 20);
            this.printWhiteRadioButton.TabIndex = 1;
            this.printWhiteRadioButton.Values.Text = "Print White Label Side";
            this.printWhiteRadioButton.CheckedChanged += new System.EventHandler(this.printWhiteRadioButton_CheckedChanged);
            // 
            // printGreyRadioButton
            // 
            this.printGreyRadioButton.Location = new System.Drawing.Point(13, 24);
            this.printGreyRadioButton.Name = "printGreyRadioButton";
            this.printGreyRadioButton.Size = new System.Drawing.Size(135, 20);
            this.printGreyRadioButton.TabIndex = 0;
            this.printGreyRadioButton.Values.Text = "Print Grey Label Side";
            this.printGreyRadioButton.CheckedChanged += new System.EventHandler(this.printGreyRadioButton_CheckedChanged);
            // 
            // featureKeyAdjustmentCtrl
            // 
            this.featureKeyAdjustmentCtrl.HorizontalOffset = 0F;
            this.featureKeyAdjustmentCtrl.Location = new System.Drawing.Point(35, 3);
            this.featureKeyAdjustmentCtrl.Name = "featureKeyAdjustmentCtrl";
            this.featureKeyAdjustmentCtrl.Size = new System.Drawing.Size(407, 175);
            this.featureKeyAdjustmentCtrl.TabIndex = 0;
            this.featureKeyAdjustmentCtrl.VerticalOffset = 0F;
            // 
            // FeatureKeyPrint48KeyDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 348);
            this.Controls.Add(this.kryptonPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FeatureKeyPrint48KeyDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Feature Key Print Options";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonGroupBox3.Panel.ResumeLayout(false);
            this.kryptonGroupBox3.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox3)).EndInit();
            this.kryptonGroupBox3.ResumeLayout(false);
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
    }
}
