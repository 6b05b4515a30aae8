using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    /// <summary>
    /// Derived form class that can be used as a Dialog
    /// Box to hold any of the StationProgrammingBaseView.  
    /// 
    /// Note: the FormClosing handler calls the Shutdown method
    /// of the StationProgrammingBaseView here.
    /// </summary>
    public class StationProgrammingDlg : Form
    {
        #region Members
        /// <summary>
        /// containner object
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The view type for this dialog box
        /// </summary>
        private StationProgrammingBaseView stationProgrammingView = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Overloaded constructor, that takes the programming type
        /// as an input, that allows the form to create the appropriate
        /// control for the desired dialog box
        /// </summary>
        /// <param name="programmingType">The station programming component type</param>
        public StationProgrammingDlg(ProgrammingComponentType programmingType)
        {
            InitializeComponent();
            // If the type or its ComponentType is null, the dialog stays empty at its designer
            // size.
            if (programmingType != null && programmingType.ComponentType != null)
            {
                // Create an instance of the desired programming view
                Type type = programmingType.ComponentType;
                // The type must derive from StationProgrammingBaseView and have a public
                // parameterless constructor, or this throws.
                stationProgrammingView = (StationProgrammingBaseView)Activator.CreateInstance(type);

                // Add the Station Progamming view as a Dialog
                // Box
                stationProgrammingView.ParentDialog = this;
                // The view must know its parent and dialog mode before Startup runs.
                stationProgrammingView.IsDialogMode = true;

                // Call the initialization method
                stationProgrammingView.Startup();

                // Make dialog large if initialize size
                // methods exists for the given programming view
                int width = 400;
                // These are the defaults that InitializeDialogMode may change. Whatever comes back
                // replaces the designer size.
                int height = 300;

                stationProgrammingView.InitializeDialogMode(ref width, ref height);

                this.Controls.Add(stationProgrammingView);
                stationProgrammingView.Location = new System.Drawing.Point(0, 0);
                stationProgrammingView.Dock = System.Windows.Forms.DockStyle.Fill;

                this.Text = programmingType.Name;
                this.Size = new Size(width, height);

                //Show the programming session control
                stationProgrammingView.Show();
            }
        }
        #endregion


        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Drawing and event handler method sections
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // StationProgrammingDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 439);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StationProgrammingDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Station Programming";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StationProgrammingDlg_FormClosing);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Event handler to handle the closing of the form
        /// 
        /// Shuts down the hosted programming view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StationProgrammingDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The hosted view is shut down on every close, whatever the reason for closing, and
            // only when a view was created.
            if (stationProgrammingView != null)
            {
                stationProgrammingView.Shutdown();
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// The view type for this dialog box
        /// </summary>
        public StationProgrammingBaseView StationProgrammingView
        {
            get { return stationProgrammingView; }
            set { stationProgrammingView = value; }
        }
        #endregion

    }
}
