#region using
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

#endregion using

namespace Lorritor.CoreServices.BrivaZo {
	/// <summary>
	/// Summary description for CoreTelephonyInstaller.
	/// </summary>
	[RunInstaller(true)]
	public class CoreTelephonyInstaller : System.Configuration.Install.Installer {
		private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;
		private System.ServiceProcess.ServiceInstaller serviceInstaller;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Runs after InitializeComponent, so the service class constants replace the designer's
		/// name and description. The designer's dependency on "LORRITOR Logging Service" and its
		/// automatic start type are kept.
		/// </summary>
		public CoreTelephonyInstaller() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			serviceInstaller.ServiceName = CoreTelephonyService.serviceName;
			serviceInstaller.DisplayName = CoreTelephonyService.serviceDisplayName;
			serviceInstaller.Description = CoreTelephonyService.serviceDescription;
			
			// Runs as LocalSystem. Username and password stay null, so the installer asks for no
			// credentials.
			serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
			serviceProcessInstaller.Username = null;
			serviceProcessInstaller.Password = null;
		}

		/// <summary>
		/// Used by installer-based setup, a separate path from the /install argument, which goes
		/// through ServicesAPI.
		/// </summary>
		public override void Install(System.Collections.IDictionary stateSaver) {
			base.Install(stateSaver);
		}

		public override void Uninstall(System.Collections.IDictionary savedState) {
			base.Uninstall(savedState);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if (disposing)  {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
			this.serviceInstaller = new System.ServiceProcess.ServiceInstaller();
			// 
			// serviceProcessInstaller
			// 
			this.serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
			this.serviceProcessInstaller.Password = null;
			this.serviceProcessInstaller.Username = null;
			// 
			// serviceInstaller
			// 
			this.serviceInstaller.Description = "Communication between the PC and the LORRITOR Phone Switch";
			this.serviceInstaller.ServiceName = "LORRITOR Core Telephony Service";
			this.serviceInstaller.ServicesDependedOn = new string[] {
																		"LORRITOR Logging Service"};
			this.serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
			// 
			// CoreTelephonyInstaller
			// 
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {
																					  this.serviceProcessInstaller,
																					  this.serviceInstaller});

		}
		#endregion Component Designer generated code
	}
}
