/*
 * Shows the calls reported by LorritorOperator's call-state event in a list and lets the user act
 * on the selected call with the side buttons. Each notification is copied, merged by CallID into
 * operatorCalls, and then the list view is rebuilt from that collection. The rows appear in the
 * order calls were first seen. Each row's Tag is the same record object that sits in
 * operatorCalls, and every button handler reads that record for the line number, call ID and
 * state. RefreshButtons enables only the actions that fit the selected call's state.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.Tapi.Operator;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.Shared.Code;

namespace Lorritor.Applications.BrireNia.TestControls
{
    public partial class OperatorView : UserControl
    {
        /// <summary>
        /// Holds one record per CallID in first-seen order. Entries are never removed here, so a
        /// call that becomes Handled stays listed with its state updated.
        /// </summary>
        ArrayList operatorCalls = new ArrayList();

        public OperatorView()
        {
            InitializeComponent();
		    // Outside design mode the control subscribes to the static operator event and sets the
		    // first button state. With nothing selected yet, that disables every button.
		    if( !LorritorHelper.IsInDesignMode() )
		    {
                LorritorOperator.CallStateNotificationEvent += new CallStateNotificationEventHandler(ElroZoTapi_CallStateNotificationEvent);
                RefreshButtons();
            }
        }

		private void operatorListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshButtons();
		}

		private void ElroZoTapi_CallStateNotificationEvent(CallStateNotificationEventArg arg)
		{
			// The record is copied field by field, so the stored entry is a separate object from
			// the argument the event passed in.
			CallStateNotificationEventArg info = new CallStateNotificationEventArg();

			info.CallID = arg.CallID;
			info.LineNumber = arg.LineNumber;
			info.OperaterCallState = arg.OperaterCallState;
			info.TenantID = arg.TenantID;
            info.CallOwner = arg.CallOwner;
			info.Department = arg.Department;
			info.CidNumber = arg.CidNumber;
			info.CidName = arg.CidName;

			// The merge has to come first because LoadListView reads operatorCalls, and the new or
			// updated call must already be in it.
			PreprocessCall(info);
            LoadListView();

			Log.OutputDebug("Call State Notification " + arg.CidNumber);
		}

		private void transferButton_Click(object sender, EventArgs e)
		{
			if(operatorListView.SelectedItems.Count > 0)
			{
				ListViewItem item = operatorListView.SelectedItems[0];
				
				if(item != null)
				{
					string transferNumber = this.numberTextBox.Text;
					// An empty number box stops the transfer with a message. No other check is
					// made on the number.
					if(transferNumber == "")
					{
						MessageBox.Show("Please enter a number");
						return;
					}

					CallStateNotificationEventArg info = item.Tag as CallStateNotificationEventArg;

                    LorritorOperator.Transfer(info.LineNumber, info.CallID, transferNumber);
				}
			}
		}

		private void answerButton_Click(object sender, EventArgs e)
		{
			if(operatorListView.SelectedItems.Count > 0)
			{
				ListViewItem item = this.operatorListView.SelectedItems[0];
				
				if(item != null)
				{
					CallStateNotificationEventArg info = item.Tag as CallStateNotificationEventArg;

					LorritorOperator.AnswerCallID(info.LineNumber, info.CallID);
				}
			}
		}

		private void queueButton_Click(object sender, EventArgs e)
		{
			if(operatorListView.SelectedItems.Count > 0)
			{
				ListViewItem item = this.operatorListView.SelectedItems[0];
				
				if(item != null)
				{
					CallStateNotificationEventArg info = item.Tag as CallStateNotificationEventArg;

					// One button toggles queueing: a call already in the operator queue is taken
					// out, and any other call is put in.
					if(info.OperaterCallState == LorritorOperatorCallState.InOperatorQueue)
					{
						LorritorOperator.RemoveQueue(info.LineNumber, info.CallID);
					}
					else
					{
						LorritorOperator.PutInQueue(info.LineNumber, info.CallID);
					}
				}
			}
		}

		private void holdButton_Click(object sender, EventArgs e)
		{
			if(operatorListView.SelectedItems.Count > 0)
			{
				ListViewItem item = this.operatorListView.SelectedItems[0];
				
				if(item != null)
				{
					CallStateNotificationEventArg info = item.Tag as CallStateNotificationEventArg;

					// This toggles on the plain hold state. The false flag, against true in
					// exclHoldButton_Click, is the only difference between the calls the two hold
					// buttons make.
					if(info.OperaterCallState == LorritorOperatorCallState.OnHold)
					{
						LorritorOperator.RetieveHold(info.LineNumber, info.CallID, false);
					}
					else
					{
						LorritorOperator.Hold(info.LineNumber, info.CallID, false);
					}
				}
			}
		}

		private void exclHoldButton_Click(object sender, EventArgs e)
		{
			if(operatorListView.SelectedItems.Count > 0)
			{
				ListViewItem item = this.operatorListView.SelectedItems[0];
				
				if(item != null)
				{
					CallStateNotificationEventArg info = item.Tag as CallStateNotificationEventArg;

					if(info.OperaterCallState == LorritorOperatorCallState.OnExclusiveHold)
					{
						LorritorOperator.RetieveHold(info.LineNumber, info.CallID, true);
					}
					else
					{
						LorritorOperator.Hold(info.LineNumber, info.CallID, true);
					}
				}
			}
		}

		private void queueTransferButton_Click(object sender, EventArgs e)
		{
			if(operatorListView.SelectedItems.Count > 0)
			{
				ListViewItem item = operatorListView.SelectedItems[0];
				
				if(item != null)
				{
					string transferNumber = this.numberTextBox.Text;
					if(transferNumber == "")
					{
						MessageBox.Show("Please enter a number");
						return;
					}

					CallStateNotificationEventArg info = item.Tag as CallStateNotificationEventArg;

                    // This is only enabled by RefreshButtons for a call in InOperatorQueue.
                    LorritorOperator.InQueueBlindTransfer(info.LineNumber, info.CallID, transferNumber);
				}
			}
		}

		private void holdTransferButton_Click(object sender, EventArgs e)
		{
			if(operatorListView.SelectedItems.Count > 0)
			{
				ListViewItem item = operatorListView.SelectedItems[0];
				
				if(item != null)
				{
					string transferNumber = this.numberTextBox.Text;
					if(transferNumber == "")
					{
						MessageBox.Show("Please enter a number");
						return;
					}

					CallStateNotificationEventArg info = item.Tag as CallStateNotificationEventArg;

                    // This is only enabled by RefreshButtons for a call that is OnHold or
                    // OnExclusiveHold.
                    LorritorOperator.HoldBlindTransfer(info.LineNumber, info.CallID, transferNumber);
				}
			}
		}
		
		/// <summary>
		/// Maps the selected call's state to which buttons are enabled. With no selection or a
		/// Handled call, every button is off. OnHold enables Hold (to retrieve) and H Transfer, and
		/// OnExclusiveHold enables Ex Hold and H Transfer. InOperatorQueue enables Queue (to
		/// remove) and Q Transfer. Any other state enables Transfer, Answer, Queue, Hold and Ex
		/// Hold.
		/// </summary>
		private void RefreshButtons()
		{
			bool itemSelected = false;
			bool isOnHold = false;
			bool isExclHold = false;
			bool isInQueue = false;

			if(operatorListView.SelectedItems.Count > 0)
			{
				ListViewItem item   = operatorListView.SelectedItems[0];
				itemSelected = true;
				if(item != null)
				{
					CallStateNotificationEventArg info = item.Tag as CallStateNotificationEventArg;
					if(info.OperaterCallState == LorritorOperatorCallState.OnHold)
						isOnHold = true;

					if(info.OperaterCallState == LorritorOperatorCallState.OnExclusiveHold)
						isExclHold = true;

					if(info.OperaterCallState == LorritorOperatorCallState.InOperatorQueue)
						isInQueue = true;

					// A Handled call is treated as no selection, which turns off every button that
					// depends on itemSelected.
					if(info.OperaterCallState == LorritorOperatorCallState.Handled)
						itemSelected = false;
				}
			}

			if(isOnHold || isExclHold || isInQueue)
			{
				this.transferButton.Enabled = false;
				this.answerButton.Enabled = false;
			}
			else
			{
				this.transferButton.Enabled = itemSelected;
				this.answerButton.Enabled = itemSelected;
			}

			if(isOnHold || isExclHold)
			{
				this.queueButton.Enabled = false;
				this.queueTransferButton.Enabled = false;	
			}
			else
			{
				this.queueButton.Enabled = itemSelected;
				if(isInQueue)
					this.queueTransferButton.Enabled = true;
				else
					this.queueTransferButton.Enabled = false;	
			}
			
			if(isInQueue)
			{
				this.holdButton.Enabled = false;
			}
			else if(isExclHold)
			{
				this.holdButton.Enabled = false;	
			}
			else
			{
				this.holdButton.Enabled = itemSelected;
			}

			if(isInQueue)
			{
				this.exclHoldButton.Enabled = false;				
			}
			else if(isOnHold)
			{
				this.exclHoldButton.Enabled = false;	
			}
			else
			{
				this.exclHoldButton.Enabled = itemSelected;
			}
	
			if(isInQueue)
			{
				this.holdTransferButton.Enabled = false;
					
			}
			else if(isOnHold || isExclHold)
			{
				this.holdTransferButton.Enabled = true;
			}
			else
			{
				this.holdTransferButton.Enabled = false;
			}
		}

        /// <summary>
        /// Merges one notification into operatorCalls by CallID. For a matching call only the state
        /// is overwritten, so the line, tenant, owner, department and caller ID keep their
        /// first-seen values. A Handled notification for an unknown call is dropped, because
        /// foundCall starts as true.
        /// </summary>
        private void PreprocessCall(CallStateNotificationEventArg arg)
        {
            bool foundCall = false;

            Trace.WriteLine("Call State " + arg.OperaterCallState.ToString());

            if (arg.OperaterCallState == LorritorOperatorCallState.Handled)
                foundCall = true;

            for (int index = 0; index < operatorCalls.Count; index++)
            {
                CallStateNotificationEventArg op_info = operatorCalls[index] as CallStateNotificationEventArg;

                if (arg.CallID == op_info.CallID)
                {
                    foundCall = true;
                    // This record is also the Tag of its list row, so RefreshButtons below already
                    // sees the new state before LoadListView rebuilds the rows.
                    op_info.OperaterCallState = arg.OperaterCallState;
                    break;
                }
            }
            if (!foundCall)
                operatorCalls.Add(arg);

            RefreshButtons(); 
       }

		/// <summary>
		/// Rebuilds every row from operatorCalls. The selected CallID is saved before Items.Clear,
		/// and the row with the same CallID is selected again afterwards. The sub-items follow the
		/// designer's column order, from Line Number to Name.
		/// </summary>
		private void LoadListView()
		{
			string callId = "";

			if(operatorListView.SelectedItems.Count > 0)
			{
				ListViewItem item = null;
				item = operatorListView.SelectedItems[0];
				CallStateNotificationEventArg info = (CallStateNotificationEventArg) item.Tag;
				callId = info.CallID;
			}

			operatorListView.Items.Clear();
			foreach(CallStateNotificationEventArg arg in operatorCalls)
			{
				ListViewItem item = null;
				item = operatorListView.Items.Add(arg.CallID.ToString());
				item.SubItems.Add(arg.LineNumber);
				item.SubItems.Add(arg.OperaterCallState.ToString());
				item.SubItems.Add(arg.TenantID);
				item.SubItems.Add(arg.CallOwner);
				item.SubItems.Add(arg.Department);
				item.SubItems.Add(arg.CidNumber);
				item.SubItems.Add(arg.CidName);
				item.Tag = arg;

				if(callId == arg.CallID)
					item.Selected = true;
			}
		}
	}
}
