using System;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Applications.BrireNia.TestControls
{
    public partial class SystemConfigView : UserControl
    {
        /// <summary>
        /// Constructor.  Intializes the form.
        /// </summary>
        public SystemConfigView()
        {
            // The handlers subscribed below write to labels created here, so this call has to stay
            // ahead of the subscriptions and the date-time request.
            InitializeComponent();

            // In the designer, the control is not hooked to the static core events and makes no
            // call to the core. The static events keep a reference to this control for as long as
            // it stays subscribed.
            if (!Lorritor.Shared.Code.LorritorHelper.IsInDesignMode())
            {
                // Bind the system config eveent handler to the call center interface.
                Lorritor.CoreServices.ElroZo.Tapi.ElroZoTapi.SystemConfigUpdate += new SystemConfigUpdateEventHandler(ElroZoTapi_SystemConfigUpdate);

                // Bind the datetime event handler to the call center interface.
                Lorritor.CoreServices.ElroZo.Tapi.ElroZoTapi.DateTimeEvent += new DateTimeUpdateEventHandler(ElroZoTapi_DateTimeEvent);

                //Update the date time.
                Lorritor.CoreServices.ElroZo.Tapi.ElroZoTapi.RefreshDateTime();
            }

        }

        /// <summary>
        /// Processes the SystemConfigView Load event.
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The event arguments</param>
        private void SystemConfigView_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Process the datetime control event.
        /// </summary>
        /// <param name="arg">A DateTimeEventArg object containing the date time event</param>
        private void ElroZoTapi_DateTimeEvent(DateTimeEventArg arg)
        {
            // ToString uses the current culture's date and time format.
            this.dateTimeStampLabel.Text = arg.DateTime.ToString();

        }

        /// <summary>
        /// Process the SystemConfigUpdate event.
        /// </summary>
        /// <param name="arg">A SystemConfigEventArg object containing the system config event</param>
        private void ElroZoTapi_SystemConfigUpdate(SystemConfigEventArg arg)
        {
            systemTypeLabel.Text = arg.SystemConfig.SystemType.ToString();
            phoneTypeLabel.Text = arg.SystemConfig.PhoneType.ToString();
            nspipLabel.Text = arg.SystemConfig.NspIpAddress;
            extensionLabel.Text = arg.SystemConfig.Extension.ToString();
            passwordLabel.Text = arg.SystemConfig.Password.ToString();
            unifiedMessaging.Text = arg.SystemConfig.UnifiedMessaging.ToString();
            vipTypeLabel.Text = arg.SystemConfig.VipType.ToString();;
            privacyLabel.Text = arg.SystemConfig.Privacy.ToString();	
            presenceLabel.Text = arg.SystemConfig.HasPresenceManagement.ToString();
            dss1Label.Text = arg.SystemConfig.Dss1.ToString();
            dss2Label.Text = arg.SystemConfig.Dss2.ToString();
            trunkToTrunkLabel.Text = arg.SystemConfig.TrunkToTrunk.ToString();
            assocCordlessPhoneLabel.Text = arg.SystemConfig.AssocCordlessPhone.ToString();
            // The numbering-plan values from here down come in start and end pairs, and each pair
            // fills two labels on the same row.
            numberingPlanLabel.Text = arg.SystemConfig.NumberingPlan.PlanStartCode.ToString();
            broadcastLabel.Text = arg.SystemConfig.NumberingPlan.Broadcast.ToString();
            overheadLabel.Text = arg.SystemConfig.NumberingPlan.Overhead.ToString();
            coStartLabel.Text = arg.SystemConfig.NumberingPlan.CoLineStart.ToString();
            coEndLabel.Text = arg.SystemConfig.NumberingPlan.CoLineEnd.ToString();
            stationStartLabel.Text = arg.SystemConfig.NumberingPlan.ExtStart.ToString();
            stationEndLabel.Text = arg.SystemConfig.NumberingPlan.ExtEnd.ToString();
            departmentStartLabel.Text = arg.SystemConfig.NumberingPlan.DeptStart.ToString();
            departmentEndLabel.Text = arg.SystemConfig.NumberingPlan.DeptEnd.ToString();
            guestInfo1StartLabel.Text = arg.SystemConfig.NumberingPlan.GuestInfo1Start.ToString();
            guestInfo1EndLabel.Text = arg.SystemConfig.NumberingPlan.GuestInfo1End.ToString();
            guestInfo2StartLabel.Text = arg.SystemConfig.NumberingPlan.GuestInfo2Start.ToString();
            guestInfo2EndLabel.Text = arg.SystemConfig.NumberingPlan.GuestInfo2End.ToString();
            qaStartLabel.Text = arg.SystemConfig.NumberingPlan.QaStart.ToString();
            qaEndLabel.Text = arg.SystemConfig.NumberingPlan.QaEnd.ToString();
            groupStartLabel.Text = arg.SystemConfig.NumberingPlan.GroupStart.ToString();
            groupEndLabel.Text = arg.SystemConfig.NumberingPlan.GroupEnd.ToString();
            cascadeStartLabel.Text = arg.SystemConfig.NumberingPlan.CascadeStart.ToString();
            cascadeEndLabel.Text = arg.SystemConfig.NumberingPlan.CascadeEnd.ToString();
            featureKeysStartLabel.Text = arg.SystemConfig.NumberingPlan.FeatStart.ToString();
            featureKeysEndLabel.Text = arg.SystemConfig.NumberingPlan.FeatEnd.ToString();
            speedDialStartLabel.Text = arg.SystemConfig.NumberingPlan.SysSpeedStart.ToString();
            speedDialEndLabel.Text = arg.SystemConfig.NumberingPlan.SysSpeedEnd.ToString();
            remoteCabinetStartLabel.Text = arg.SystemConfig.NumberingPlan.RemoteCabinetStart.ToString();
            remoteCabinetEndLabel.Text = arg.SystemConfig.NumberingPlan.RemoteCabinetEnd.ToString();
            lorritorLinkStartLabel.Text = arg.SystemConfig.NumberingPlan.LorritorLinkStart.ToString();
            lorritorLinkEndLabel.Text = arg.SystemConfig.NumberingPlan.LorritorLinkEnd.ToString();
            acdLoginStartLabel.Text = arg.SystemConfig.NumberingPlan.AcdLogInOutStart.ToString();
            acdLoginEndLabel.Text = arg.SystemConfig.NumberingPlan.AcdLogInOutEnd.ToString();
            acdAdminStartLabel.Text = arg.SystemConfig.NumberingPlan.AcdAdminStart.ToString();
            acdAdminEndLabel.Text = arg.SystemConfig.NumberingPlan.AcdAdminEnd.ToString();
            pageStartLabel.Text = arg.SystemConfig.NumberingPlan.PageStart.ToString();
            pageEndLabel.Text = arg.SystemConfig.NumberingPlan.PageEnd.ToString();
            databaseOwnerLabel.Text = arg.SystemConfig.DatabaseOwner;
        }


        /// <summary>
        /// Processes the SystemConfigView VisibleChanged event.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void SystemConfigView_VisibleChanged(object sender, EventArgs e)
        {
            // VisibleChanged fires on both showing and hiding. Only showing asks the core for the
            // configuration, so the values are fetched again each time the panel is shown.
            if (this.Visible)
            {
                // Updates the system config information. The tapi will
                // return a system config event and the controls above will
                // get updated.
                if (!Lorritor.Shared.Code.LorritorHelper.IsInDesignMode())
                {
                    Lorritor.CoreServices.ElroZo.Tapi.ElroZoTapi.RefreshSystemConfig();
                }
            }
        }

        /// <summary>
        /// Processes refresh DateTime button clicks.
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">The event arguments</param>
        private void updateDateTimeButton_Click(object sender, EventArgs e)
        {
            // The time is not read here. It is shown when the core raises DateTimeEvent.
            Lorritor.CoreServices.ElroZo.Tapi.ElroZoTapi.RefreshDateTime();
        }


        /// <summary>
        /// Process refresh button clicks.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event arguments</param>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            // This calls UpdateSystemConfig, not the RefreshSystemConfig used when the panel
            // becomes visible. Either way, new values reach the labels only through the
            // SystemConfigUpdate handler.
            Lorritor.CoreServices.ElroZo.Tapi.ElroZoTapi.UpdateSystemConfig();
        }
    }
}
