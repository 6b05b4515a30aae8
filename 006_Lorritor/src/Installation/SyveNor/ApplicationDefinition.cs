using System;
using System.Xml.Serialization;

namespace Lorritor.Installation.SyveNor
{
    /// <summary>
    /// One installable application and its install settings; the XmlIgnore members are runtime
    /// state that is kept out of serialization.
    /// </summary>
    public class ApplicationDefinition : ICloneable
    {
        public enum ApplicationType {Unknown = 0, CoreServices = 1, Application = 2}; 

        // Name of the application
        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        // Version
        private string version = "";
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        // Guid of the Application
        private string appGuid = "";
        public string AppGuid
        {
            get { return appGuid; }
            set { appGuid = value; }
        }

        // Defines if this application requires the corse services
        private bool requiresCoreServices = false;
        public bool RequiresCoreServices
        {
            get { return requiresCoreServices; }
            set { requiresCoreServices = value; }
        }

        // Defines if the application will be automatically installed without a request by the user
        private bool installByDefault = false;
        public bool InstallByDefault
        {
            get { return installByDefault; }
            set { installByDefault = value; }
        }

        // The installation script filename 
        private string installScriptFilename = "";
        public string InstallScriptFileName
        {
            get { return installScriptFilename; }
            set { installScriptFilename = value; }
        }

        // The script zip file name
        private string installFileName = "";
        public string InstallFileName
        {
            get { return installFileName; }
            set { installFileName = value; }
        }

        // The installation folder
        private string installFolder = "";
        public string InstallFolder
        {
            get { return installFolder; }
            set { installFolder = value; }
        }

        // The Application Type - CoreServices or Customer Application
        private ApplicationType appType = ApplicationType.Unknown;
        public ApplicationType AppType
        {
            get { return appType; }
            set { appType = value; }
        }

        // Indicates if the application being installed installed properly
        [XmlIgnore]
        private bool installedSuccessful = false;
        [XmlIgnore]
        public bool InstalledSuccessful
        {
            get { return installedSuccessful; }
            set { installedSuccessful = value; }
        }

        // Indicates if the install checkbox was marked
        [XmlIgnore]
        private bool installChecked = true;
        [XmlIgnore]
        public bool InstallChecked
        {
            get { return installChecked; }
            set { installChecked = value; }
        }

        // Indicates if the application is already installed
        [XmlIgnore]
        private bool isInstalled = false;
        [XmlIgnore]
        public bool IsInstalled
        {
            get { return isInstalled; }
            set { isInstalled = value; }
        }

        public override string ToString()
        {
            // Gives the name shown when the object is listed, for example in a checklist control.
            return this.Name.ToString();
        }

        /// <summary>
        /// Copies only the definition fields. The runtime flags InstalledSuccessful, InstallChecked
        /// and IsInstalled are reset to their defaults, so InstallChecked becomes true whatever the
        /// source holds.
        /// </summary>
        public Object Clone()
        {
            return new ApplicationDefinition
            {
                name = this.name,
                version = this.version,
                appGuid = this.appGuid,
                requiresCoreServices = this.requiresCoreServices,
                installByDefault = this.installByDefault,
                installScriptFilename = this.installScriptFilename,
                installFileName = this.installFileName,
                installFolder = this.installFolder,
                appType = this.appType
            };
        }


    }
}
