/*
 * Hosts the test client's main window and keeps its state in a static settings object that is
 * loaded from XML when the form is built and saved when it closes. Outside design mode, the
 * constructor picks the working directory, loads the settings, and then applies the saved window
 * bounds, maximized state and selected tab. Menu handlers open dialogs or toggle auto-launch in
 * the current user's Run registry key, and RefreshUI keeps the AutoLaunch check mark in step with
 * the settings. DoAction moves message display onto the UI thread.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Remoting;
using Lorritor.Applications.BrireNia.TestClient;
using Lorritor.Applications.BrireNia.TestControls;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.Shared.Code;
using Lorritor.CoreServices.ElroZo.Tapi.GUI;
using Lorritor.CoreServices.ElroZo.Logging;
using Microsoft.Win32;

namespace Lorritor.Applications.BrireNia.TestClient
{
    public partial class TestClientUtilityForm : Form
    {
        string workingDirectory = "";
        string settingsFilename = "TestClientUtilitySettings.xml";
        /// <summary>
        /// Static so the static TestClientUtilitySettings property can hand it to other code. It
        /// stays null until a form instance runs LoadSettings outside design mode.
        /// </summary>
        static TestClientUtilitySettings testClientUtilitySettings = null;

        // Delegate Definitions

        // Display Message Event
        delegate void DisplayTextMessage(string message);

        #region Constructor

        public TestClientUtilityForm()
        {
            InitializeComponent();

            if (!LorritorHelper.IsInDesignMode())
            {
                // The default settings folder sits under the roaming application data path.
                workingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\LORRITOR\\LorritorTesting";

                // Development mode
                string localDir = Application.StartupPath + Path.DirectorySeparatorChar + "RunLocal";
                // A RunLocal folder beside the executable overrides the default. For example, if
                // StartupPath is C:\App and C:\App\RunLocal exists, the settings file is read from
                // and written to C:\App\RunLocal.
                if (System.IO.Directory.Exists(localDir))
                {
                    workingDirectory = localDir;
                }

                // load the settings
                LoadSettings();

                //Display window data after loading settings

                Location = testClientUtilitySettings.WindowLocation;
                // Location and Size are applied before maximizing, so they become the normal
                // bounds the window returns to when restored.
                Size = testClientUtilitySettings.WindowSize;

                if (testClientUtilitySettings.WindowMax) this.WindowState = FormWindowState.Maximized;
                // Client errors raised through the static ElroZoTapi event are written to the log
                // with their error number and text.
                ElroZoTapi.ClientErrorOccurred += new ClientErrorEventHandler(ElroZoTapi_ClientErrorOccurred);
                tabControl.SelectedIndex = testClientUtilitySettings.SelectedTab;
            }
        }


        void ElroZoTapi_ClientErrorOccurred(ClientErrorEventArg arg)
        {
                // Produces text such as "Error# - 5   Message - text" in the log.
                Log.OutputError(String.Format("Error# - {0}   Message - {1}", arg.ErrorNumber, arg.ErrorString));
        }

        void lorritorTapiNet_OnStartupTapiCallBack()
        {
        }

        void lorritorTapiNet_OnCloseTapiCallBack()
        {
        }
        #endregion

        #region Update/Display Methods

        public void DisplayMessage(string message)
        {
        }


        public void DoAction(string message)
        {
            // calls for the above delegate method that display messages
            Log.OutputInfo("Client OnDoingAction " + message);
            // Called from a thread other than the one that created the form, the display call is
            // marshalled with Invoke, which blocks until the UI thread has run it.
            if (this.InvokeRequired)
            {
                try
                {
                    
                    DisplayTextMessage Del = new DisplayTextMessage(DisplayMessage);
                    this.Invoke(Del, new object[] { message });
                }
                catch (Exception exc)
                {
                    // A failing Invoke, for example once the window handle is gone, is only traced
                    // and not rethrown, so the calling thread keeps running.
                    System.Diagnostics.Trace.WriteLine("Processing Error - " + message);
                    System.Diagnostics.Trace.WriteLine("Log Entry - " + exc.Message + " - " + exc.StackTrace);
                }

                
            }
            else
            {
                DisplayMessage(message);
            }
        }
        #endregion

        #region Event Handlers

        public static TestClientUtilitySettings TestClientUtilitySettings
        {
            // Returns the shared instance, which is null until a form has loaded its settings.
            get { return TestClientUtilityForm.testClientUtilitySettings; }
        }

        #region Event Handler for when TestClientUtilityForm has been closed

        // Fires when Client is Closed
        private void TestClientUtilityForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs SaveSettings, which records the window geometry and writes the XML file before
            // the form goes away.
            SaveSettings();
        }

        #endregion

        #region Event Handlers for all Conbtrols on MenuStrip Control

        private void tAPITesterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TapiTestDlg dlg = new TapiTestDlg();
            dlg.ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close(); // ends Application.Run as Application.Exit does, and under Mono also raises FormClosed (settings saved)
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void softwareUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBoxDlg dlg = new AboutBoxDlg();
            dlg.ShowDialog();
        }

        private void extensionSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExtensionSettingsDlg dlg = new ExtensionSettingsDlg();
            dlg.ShowDialog();
        }

        private void autoLaunchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // get handle to registry
            RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");

            // The command line quotes the executable path so spaces in StartupPath survive, and
            // appends the -AutoLaunch switch.
            string startup = "\"" + Application.StartupPath + "\\BrireNia.exe\" -AutoLaunch";

            try
            {
                // The current flag decides the action: on means remove the Run value, off means
                // add it. DeleteValue with false does not throw if the value is already missing.
                if (testClientUtilitySettings.AutoLaunch)
                {
                    // turn off
                    key.DeleteValue("TestUtility", false);
                }
                else
                {
                    // turn on
                    key.SetValue("TestUtility", startup);
                }

                // The flag flips only after the registry call succeeds, because a thrown exception
                // skips this line and the flag keeps its old value.
                testClientUtilitySettings.AutoLaunch = !testClientUtilitySettings.AutoLaunch;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Registry Access Error:" + Environment.NewLine + Environment.NewLine + ex.Message + Environment.NewLine + Environment.NewLine + "Be sure app has elevated privileges.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs on both success and failure, so the menu check mark always shows the flag's
            // actual value.
            RefreshUI();
        }

        #endregion 
        #endregion

        #region Load/Save Settings

        bool LoadSettings()
        {

            // Makes sure the folder exists, so a first run with no folder still reaches the load
            // step.
            if (!Directory.Exists(workingDirectory)) Directory.CreateDirectory(workingDirectory);
            bool retVal = false;

            try
            {
                testClientUtilitySettings = TestClientUtilitySettings.Load(workingDirectory + Path.DirectorySeparatorChar + settingsFilename);
                retVal = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to load settings data!" + Environment.NewLine + Environment.NewLine + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.OutputError("Unable to load settings data! " + ex.Message + " - " + ex.StackTrace);
                // On any load error the user is told and the error is logged, and a fresh settings
                // object is used instead. This keeps the constructor's reads of the settings from
                // hitting null.
                testClientUtilitySettings = new TestClientUtilitySettings();
            }

            RefreshUI();
            // True only when the file loaded; the constructor does not use the result.
            return retVal;
        }

        bool SaveSettings()
        {
            bool retVal = false;

            // Captures the geometry first so the saved file holds the current window state.
            SaveLocation();

            try
            {

                testClientUtilitySettings.Save(workingDirectory + Path.DirectorySeparatorChar + settingsFilename);
                retVal = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to save settings data!" + Environment.NewLine + Environment.NewLine + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.OutputError("Unable to save settings data! " + ex.Message + " - " + ex.StackTrace);
            }

            // False when the write failed, after the error has been shown and logged.
            return retVal;

        }


        private void SaveLocation()
        {
            // Save locations.
            if (this.Visible)
            {
                // The maximized flag is read before the state is reset. A maximized window
                // therefore saves WindowMax true together with its restored bounds, and the
                // constructor maximizes it again at the next start.
                bool bMax = (WindowState == FormWindowState.Maximized);
                testClientUtilitySettings.SelectedTab = tabControl.SelectedIndex;

                if (this.WindowState == FormWindowState.Maximized || this.WindowState == FormWindowState.Minimized)
                {
                    // Returning to Normal makes Location and Size report the restored bounds, not
                    // the maximized or minimized ones.
                    this.WindowState = FormWindowState.Normal;
                }

                testClientUtilitySettings.WindowMax = bMax;
                testClientUtilitySettings.WindowLocation = Location;
                testClientUtilitySettings.WindowSize = Size;
            }
        }

        #endregion

        #region Helper Methods

        private void RefreshUI()
        {
            // auto launch
            if (testClientUtilitySettings.AutoLaunch)
                autoLaunchToolStripMenuItem.Checked = true;
            else
                autoLaunchToolStripMenuItem.Checked = false;

        }
        #endregion
    }
}
