using System;
using System.IO;
using System.Xml.Serialization;

namespace Lorritor.Shared.Code
{
    /// <summary>
    /// Persist Class for [LORRITOR Application Installer]
    /// </summary>
    public class InstallExtensionSettings
    {
        // Class Private Exception Constants
        private static string lorritorApplicationName = "LORRITOR Application Installer";
        private static string lorritorApplicationNotInstalled = "Application Not Installed";
        private static string lorritorApiName = "LORRITOR API for Core Services";

        // Class Private Member Variables
        private string installApplication = "";
        private string installIpAddress = "";
        private string installExtension = "";
        private string installPassword = "";
        private bool updateCoreTelephony = false;



        /// <summary>
        /// XmlSerializer needs a public parameterless constructor.
        /// </summary>
        public InstallExtensionSettings()
        {

        }

        /// <summary>
        /// A null or empty path does nothing. Otherwise any existing file is overwritten.
        /// </summary>
        public void Save(string filePath)
        {
            if (!String.IsNullOrEmpty(filePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(InstallExtensionSettings));
                FileStream stream = File.Create(filePath);
                serializer.Serialize(stream, this);
                stream.Close();
            }
        }

        /// <summary>
        /// Never returns null. A missing file yields default settings, while unreadable XML or an
        /// I/O error closes the stream and rethrows.
        /// </summary>
        public static InstallExtensionSettings Load(string filePath)
        {
            InstallExtensionSettings settings = null;
            Stream stream = null;

            try
            {
                if (File.Exists(filePath))
                {
                    stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    settings = Load(stream);
                    stream.Close();
                }

                if (settings == null)
                    settings = new InstallExtensionSettings();
            }
            catch (Exception ex)
            {
                if (stream != null)
                    stream.Close();

                throw ex;
            }

            return settings;
        }

        /// <summary>
        /// The caller owns fileStream and must close it. Malformed XML throws
        /// InvalidOperationException.
        /// </summary>
        public static InstallExtensionSettings Load(Stream fileStream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(InstallExtensionSettings));
            InstallExtensionSettings settings = (InstallExtensionSettings)serializer.Deserialize(fileStream);
            return settings;
        }

        /// <summary>
        /// Static Read Only Property - Install Exension Settings Name
        /// </summary>
        public static string LorritorApplicationName
        {
            get { return lorritorApplicationName; }
        }

        /// <summary>
        /// Static Read Only Property - LORRITOR Application Not Installed Message
        /// </summary>
        public static string LorritorApplicationNotInstalled
        {
            get { return lorritorApplicationNotInstalled; }
        }


        /// <summary>
        /// Static Read Only Property: Name of API for this product
        /// </summary>
        public static string LorritorApiName
        {
            get { return lorritorApiName; }
        }


        /// <summary>
        /// Public READ/WRITE Property - Selected Application for Install
        /// </summary>
        public string InstallApplication
        {
            get { return installApplication; }
            set { installApplication = value; }
        }

        /// <summary>
        /// Public READ/WRITE Property - Selected Core Services Address
        /// </summary>
        public string InstallIpAddress
        {
            get { return installIpAddress; }
            set { installIpAddress = value; }
        }

        /// <summary>
        /// Public READ/WRITE Property - Selected Extension for Install
        /// </summary>
        public string InstallExtension
        {
            get { return installExtension; }
            set { installExtension = value; }
        }

        /// <summary>
        /// Public READ/WRITE Property - Selected Extension Password
        /// </summary>
        public string InstallPassword
        {
            get { return installPassword; }
            set { installPassword = value; }
        }

        /// <summary>
        /// Public READ/WRITE - Update the Core callcontrol/telephony.ini, if running Voware
        /// </summary>
        public bool UpdateCoreTelephony
        {
            get { return updateCoreTelephony; }
            set { updateCoreTelephony = value; }
        }
    }
}
