/*
 * Lets the user pick a station programming screen from PribeLor.dll, found in the startup folder,
 * and hosts one instance of it at a time under the combo box. The constructor fills the combo box
 * with a leading entry that has no type, then one entry for each recognised type name in the
 * loaded assembly. The selection handler shuts down and removes the current screen, then creates,
 * starts and adds the chosen one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;

namespace Lorritor.Applications.BrireNia.TestControls
{
    public partial class StationProgrammingView : UserControl
    {		
		/// <summary>
		/// Holds the hosted screen, or null when the selected entry carries no type.
		/// </summary>
		StationProgrammingBaseView stationProgrammingView = null;

        public StationProgrammingView()
        {
            InitializeComponent();

			string fileName = System.Windows.Forms.Application.StartupPath + "\\" + "PribeLor.dll";
			if (System.IO.File.Exists(fileName))
			{
			    // The first item carries a null type, so index 0 shows no screen.
			    this.componentComboBox.Items.Add(new ProgrammingComponentType("No Component Selected", null));

				Assembly assembly = System.Reflection.Assembly.LoadFrom(fileName);

				// Entries appear in the order GetTypes returns the types. Only these exact full
				// names are offered, and any other type in the assembly is ignored.
				foreach(Type type in assembly.GetTypes())
				{
				    if(type.FullName == "Lorritor.VIP7.PribeLor.StationProgrammingLauncher")
				        this.componentComboBox.Items.Add(new ProgrammingComponentType("Station Programming Launcher", type));
				    else if(type.FullName == "Lorritor.VIP7.PribeLor.ManageGreetingsView")
				        this.componentComboBox.Items.Add(new ProgrammingComponentType("Manage Greetings", type));
				    else if(type.FullName == "Lorritor.VIP7.PribeLor.SetRemindersView")
                        this.componentComboBox.Items.Add(new ProgrammingComponentType("Set Greeting Reminder", type));
                    else if(type.FullName == "Lorritor.VIP7.PribeLor.VoiceMailSecurityView")
                        this.componentComboBox.Items.Add(new ProgrammingComponentType("Voicemail Password Security", type));
                    else if(type.FullName == "Lorritor.VIP7.PribeLor.StationAudibleView")
                        this.componentComboBox.Items.Add(new ProgrammingComponentType("Station Audibles", type));
				    else if(type.FullName == "Lorritor.VIP7.PribeLor.StationOptionsView")
                        this.componentComboBox.Items.Add(new ProgrammingComponentType("Station Options", type));
				    else if(type.FullName == "Lorritor.VIP7.PribeLor.FeatureKeysView")
                        this.componentComboBox.Items.Add(new ProgrammingComponentType("Feature Keys", type));
				    else if(type.FullName == "Lorritor.VIP7.PribeLor.EntryExitSettingsView")
                        this.componentComboBox.Items.Add(new ProgrammingComponentType("Entry / Exit Settings", type));
				    else if(type.FullName == "Lorritor.VIP7.PribeLor.QuietTimeScheduleView")
                        this.componentComboBox.Items.Add(new ProgrammingComponentType("Quiet Time Schedule", type));
				    else if(type.FullName == "Lorritor.VIP7.PribeLor.ReachMeView")
				        this.componentComboBox.Items.Add(new ProgrammingComponentType("Reach Me", type));
                    else if (type.FullName == "Lorritor.VIP7.PribeLor.CellularManagementView")
                        this.componentComboBox.Items.Add(new ProgrammingComponentType("Cellular Management", type));
                    else if (type.FullName == "Lorritor.VIP7.PribeLor.MobileMessagingView")
                        this.componentComboBox.Items.Add(new ProgrammingComponentType("Mobile Messaging", type));
				}
			}
			else
			    this.componentComboBox.Items.Add(new ProgrammingComponentType("Components Not Available", null));

			// Setting index 0 raises SelectedIndexChanged. Either possible first item has a null
			// type, so no screen is created at start-up.
			this.componentComboBox.SelectedIndex = 0;
		}

		private void componentComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The previous screen is shut down and taken out of Controls before the new one is
			// made, so only one hosted screen is in Controls at a time.
			if(this.stationProgrammingView != null)
			{
				this.stationProgrammingView.Shutdown();
				this.stationProgrammingView.Hide();
				this.Controls.Remove(this.stationProgrammingView);
				this.stationProgrammingView = null;
			}

			if(this.componentComboBox.SelectedItem != null)
			{
				ProgrammingComponentType componentType = this.componentComboBox.SelectedItem as ProgrammingComponentType;
				if(componentType != null && componentType.ComponentType != null)
				{
					Type type = componentType.ComponentType;
					// Activator needs a public parameterless constructor, and the cast throws if
					// the type is not a StationProgrammingBaseView.
					this.stationProgrammingView = (StationProgrammingBaseView) Activator.CreateInstance(type);
					// Startup runs before the control is added. The location (10, 30) puts the
					// screen just below the combo box, which ends at y = 28.
					this.stationProgrammingView.Startup();
					this.Controls.Add(this.stationProgrammingView);
					this.stationProgrammingView.Location = new System.Drawing.Point(10, 30);

					this.stationProgrammingView.Show();
				}
			}
		}
    }
}
