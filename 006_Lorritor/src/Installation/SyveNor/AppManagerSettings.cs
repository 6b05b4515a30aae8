using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Lorritor.Installation.SyveNor
{
    /// <summary>
    /// Settings of the App Manager: where the application catalogue is fetched from and where
    /// the applications are installed. Kept in AppManagerSettings.xml in the RunLocal folder
    /// beside the program when there is one, else in the App Manager's work folder.
    /// </summary>
    public class AppManagerSettings
    {
        public static string GetSettingsFileName()
        {
            string path = LorritorInstallHelperForm.GetWorkingDirectory();
            string runLocalPath = Application.StartupPath + Path.DirectorySeparatorChar + "RunLocal";
            if (Directory.Exists(runLocalPath))
            {
                path = runLocalPath;
            }

            return path + Path.DirectorySeparatorChar + "AppManagerSettings.xml";
        }

        /// <summary>
        /// A null or empty path does nothing; an existing file is replaced.
        /// </summary>
        public void Save(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(AppManagerSettings));
                FileStream fileStream = File.Create(filePath);
                serializer.Serialize(fileStream, this);
                fileStream.Close();
            }
        }

        /// <summary>
        /// Never returns null: a missing or unreadable file gives the defaults.
        /// </summary>
        public static AppManagerSettings Load(string filePath)
        {
            AppManagerSettings settings = null;
            try
            {
                if (File.Exists(filePath))
                {
                    FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    XmlSerializer serializer = new XmlSerializer(typeof(AppManagerSettings));
                    settings = (AppManagerSettings)serializer.Deserialize(fileStream);
                    fileStream.Close();
                }
            }
            catch (Exception ex)
            {
                QuickLog.LogError("Error loading " + filePath + " - " + ex.Message);
            }

            if (settings == null)
            {
                settings = new AppManagerSettings();
            }

            return settings;
        }

        // The catalogue (ApplicationConfiguration XML); by default the one in the Apps folder
        // beside the program, where the packages are.
        private string applicationURL = new Uri(Application.StartupPath + Path.DirectorySeparatorChar + "Apps" +
            Path.DirectorySeparatorChar + "ApplicationConfiguration.xml").AbsoluteUri;
        public string ApplicationURL
        {
            get { return applicationURL; }
            set { applicationURL = value; }
        }

        // Each application goes into its InstallFolder below this folder.
        private string installDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\LORRITOR";
        public string InstallDirectory
        {
            get { return installDirectory; }
            set { installDirectory = value; }
        }
    }
}
