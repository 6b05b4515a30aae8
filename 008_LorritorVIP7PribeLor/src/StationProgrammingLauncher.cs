/*
 * Acts as a menu of station programming areas. Each button click opens a modal
 * StationProgrammingDlg built from a ProgrammingComponentType, which pairs a caption with the Type
 * of the view to host. The launcher holds no data beyond its controls. Every handler takes the
 * same two steps: build the dialog, then call ShowDialog. Adding an area therefore means a new
 * button, a handler and a view type.
 */
using System;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.VIP7.PribeLor
{
    public partial class StationProgrammingLauncher : StationProgrammingBaseView
    {
        

        public StationProgrammingLauncher()
        {
            // This must run before the control is shown, because it creates the buttons and
            // attaches every Click handler below; without it the fields stay null and no dialog
            // can open.
            InitializeComponent();
        }
         

        private void manageGreetingsButton_Click(object sender, EventArgs e)
        {
            // The view's Type is passed rather than an instance, so only the caption and the
            // choice of view are decided here.
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Manage Greetings", typeof(ManageGreetingsView)));
            // ShowDialog is modal and blocks this handler until the dialog closes, so the launcher
            // takes no other clicks in the meantime.
            spDlg.ShowDialog();
        }

        private void setRemindersButton_Click(object sender, EventArgs e)
        {
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Set Greeting Reminders", typeof(SetRemindersView)));
            spDlg.ShowDialog();
        }

        private void voiceMailSecurityButton_Click(object sender, EventArgs e)
        {
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Voice Mail Security ", typeof(VoiceMailSecurityView)));
            spDlg.ShowDialog();
        }

        private void stationAudiblesButton_Click(object sender, EventArgs e)
        {
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Station Audibles", typeof(StationAudibleView)));
            spDlg.ShowDialog();
        }

        private void stationOptionsButton_Click(object sender, EventArgs e)
        {
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Station Options", typeof(StationOptionsView)));
            spDlg.ShowDialog();
        }

        private void featureKeysButton_Click(object sender, EventArgs e)
        {
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Feature Keys", typeof(FeatureKeysView)));
            spDlg.ShowDialog();
        }

        private void entryExitButton_Click(object sender, EventArgs e)
        {
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Entry / Exit Settings", typeof(EntryExitSettingsView)));
            spDlg.ShowDialog();
        }

        private void quietTimeButton_Click(object sender, EventArgs e)
        {
            // The caption need not match the button's text: this button reads Quiet Time, but the
            // caption passed is Quiet Time Schedule.
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Quiet Time Schedule", typeof(QuietTimeScheduleView)));
            spDlg.ShowDialog();
        }

        private void reachMeButton_Click(object sender, EventArgs e)
        {
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Reach Me - Find Me / Follow Me", typeof(ReachMeView)));
            spDlg.ShowDialog();
        }

        private void cellularManagementButton_Click(object sender, EventArgs e)
        {
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Cellular Management", typeof(CellularManagementView)));
            spDlg.ShowDialog();
        }

        private void mobileMessagingButton_Click(object sender, EventArgs e)
        {
            // This follows the same pattern as each handler above; a new area would copy it with
            // its own caption and view type.
            StationProgrammingDlg spDlg = new StationProgrammingDlg(new ProgrammingComponentType("Mobile Messaging", typeof(MobileMessagingView)));
            spDlg.ShowDialog();
        }
    }
}
