using System;
using System.Windows.Forms;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    /// <summary>
    /// Base of the station programming views. A view is hosted either in a test client's tab or,
    /// in dialog mode, in StationProgrammingDlg (ParentDialog); Startup runs when it is shown,
    /// Shutdown when it is closed.
    /// </summary>
    public class StationProgrammingBaseView : UserControl
    {
        private Form parentDialog = null;
        private bool isDialogMode = false;

        public StationProgrammingBaseView()
        {
        }

        public virtual void Startup()
        {
        }

        public virtual void Shutdown()
        {
        }

        /// <summary>
        /// Lets the view size its dialog; width and height come in with the dialog's defaults.
        /// </summary>
        public virtual void InitializeDialogMode(ref int width, ref int height)
        {
        }

        public Form ParentDialog
        {
            get { return parentDialog; }
            set { parentDialog = value; }
        }

        public bool IsDialogMode
        {
            get { return isDialogMode; }
            set { isDialogMode = value; }
        }
    }
}
