/*
 * Holds the list of application definitions the installer offers and converts it to and from XML
 * with XmlSerializer. GetApplicationConfiguration downloads a definition file into a working
 * directory, parses it through Load, then deletes the local copy, so only the parsed object
 * remains. Load(string) opens the file and hands the stream to Load(Stream). Save writes the same
 * XML shape that Load reads.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.IO;

namespace Lorritor.Installation.SyveNor
{
    public class ApplicationConfiguration
    {
        ArrayList applicationDefinitions = new ArrayList();

        /// <summary>
        /// Returns true only when the download reports success and the expected file exists; in
        /// that case applicationConfiguration is set, otherwise it stays null. The file is looked
        /// up by appInstallFilename inside workingDirectory, so the downloaded file must carry that
        /// name.
        /// </summary>
        public static bool GetApplicationConfiguration(string workingDirectory, string applicationURL,
            string appInstallFilename, out ApplicationConfiguration applicationConfiguration)
        {
            bool success = false;
            applicationConfiguration = null;

            // A failure to create the directory is swallowed, and the download still runs.
            if (!(Directory.Exists(workingDirectory)))
            {
                try
                {
                    Directory.CreateDirectory(workingDirectory);
                }
                catch
                {
                }
            }

            FileDownloader applicationDefinitionDownload = new FileDownloader(applicationURL, workingDirectory);
            applicationDefinitionDownload.StartProcess();
            string appInstallFilename2 = workingDirectory + Path.DirectorySeparatorChar + appInstallFilename;

            if(applicationDefinitionDownload.IsDownloadSuccessful && File.Exists(appInstallFilename2))
            {
                applicationConfiguration = ApplicationConfiguration.Load(appInstallFilename2);
                success = true;
            }

            // The local copy is removed whether or not it was parsed; a failed delete is ignored
            // and leaves the file in place.
            try
            {
                if(File.Exists(appInstallFilename2))
                {
                    File.Delete(appInstallFilename2);
                }
            }
            catch
            {
            }

            return success;
        }

        /// <summary>
        /// XmlSerializer cannot infer the element type of an ArrayList, so XmlArrayItem names
        /// ApplicationDefinition. The list serializes as an ApplicationDefinitions element with one
        /// ApplicationDefinition child per entry.
        /// </summary>
        [XmlArray("ApplicationDefinitions")]
        [XmlArrayItem(ElementName = "ApplicationDefinition", Type = typeof(ApplicationDefinition))]
        public ArrayList ApplicationDefinitions
        {
            get { return applicationDefinitions; }
            set { applicationDefinitions = value; }
        }

        public void Save(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ApplicationConfiguration));
                FileStream fileStream = File.Create(filePath);
                serializer.Serialize(fileStream, this);
                fileStream.Close();
            }
        }

        /// <summary>
        /// Never returns null: a missing file or a null deserialization result yields an empty
        /// configuration. Malformed XML is not caught here and surfaces as the serializer's
        /// exception.
        /// </summary>
        public static ApplicationConfiguration Load(string filePath)
        {
            ApplicationConfiguration applicationConfiguration = null;

            if (File.Exists(filePath))
            {
                System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                applicationConfiguration = ApplicationConfiguration.Load(fileStream);
                fileStream.Close();
            }

            if(applicationConfiguration == null)
                applicationConfiguration = new ApplicationConfiguration();

            return applicationConfiguration;
        }

        public static ApplicationConfiguration Load(System.IO.Stream fileStream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ApplicationConfiguration));
            return (ApplicationConfiguration) serializer.Deserialize(fileStream);
        }
    }
}
