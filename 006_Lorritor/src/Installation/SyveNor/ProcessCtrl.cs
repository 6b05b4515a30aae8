using System.Windows.Forms;

namespace Lorritor.Installation.SyveNor
{
    /// <summary>
    /// Base of the wizard pages. The wizard calls ActivateControl when the page is shown and
    /// MoveNext, MovePrevious or CancelProcess for its buttons; the page reports through the
    /// ProcessStart, ProcessProgress, ProcessCompleted and ProcessFailed events, which may be raised
    /// on a worker thread. Changing AllowNextButton or AllowBackButton updates the wizard's buttons.
    /// </summary>
    public class ProcessCtrl : UserControl
    {
        public delegate void processStart();
        public delegate void processProgress(long totalSize, long totalTransferred);
        public delegate void processCompleted(bool forward);
        public delegate void processFailed();

        public event processStart ProcessStart;
        public event processProgress ProcessProgress;
        public event processCompleted ProcessCompleted;
        public event processFailed ProcessFailed;

        private bool allowNextButton = false;
        private bool allowBackButton = false;
        private IFormNavigation formNavigation = null;

        public virtual void ActivateControl()
        {
        }

        public virtual bool MoveNext()
        {
            DoProcessCompleted(true);
            return true;
        }

        public virtual bool MovePrevious()
        {
            DoProcessCompleted(false);
            return true;
        }

        /// <summary>
        /// Asks the running steps to stop; they stop at their next check of ProcessStep.ProcessStatus.
        /// </summary>
        public virtual bool CancelProcess()
        {
            ProcessStep.ProcessStatus = ProcessStep.ProcessStepStatus.Cancelled;
            return true;
        }

        /// <summary>
        /// The wizard that hosts the page; null while the page stands alone.
        /// </summary>
        public IFormNavigation FormNavigation
        {
            get { return formNavigation; }
            set { formNavigation = value; }
        }

        public bool AllowNextButton
        {
            get { return allowNextButton; }
            set
            {
                allowNextButton = value;
                if (formNavigation != null)
                    formNavigation.UpdateNextBackButtons();
            }
        }

        public bool AllowBackButton
        {
            get { return allowBackButton; }
            set
            {
                allowBackButton = value;
                if (formNavigation != null)
                    formNavigation.UpdateNextBackButtons();
            }
        }

        protected void DoProcessStart()
        {
            processStart handler = ProcessStart;
            if (handler != null)
                handler();
        }

        protected void DoProcessProgress(long totalSize, long totalTransferred)
        {
            processProgress handler = ProcessProgress;
            if (handler != null)
                handler(totalSize, totalTransferred);
        }

        protected void DoProcessCompleted(bool forward)
        {
            processCompleted handler = ProcessCompleted;
            if (handler != null)
                handler(forward);
        }

        protected void DoProcessFailed()
        {
            processFailed handler = ProcessFailed;
            if (handler != null)
                handler();
        }
    }
}
