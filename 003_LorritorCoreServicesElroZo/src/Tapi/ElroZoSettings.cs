/*
 * Persists settings as XML. Save writes this instance with XmlSerializer, and Load reads it back,
 * falling back to a new default instance when the file is missing or cannot be read. Connection is
 * the only public property, so it is the only value stored, and it defaults to 15000.
 */
using System;
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    public class ElroZoSettings
    {
        public void Save(string filePath)
        {
            // A null or empty path makes Save do nothing; otherwise File.Create replaces any
            // existing file.
            if(!string.IsNullOrEmpty(filePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ElroZoSettings));

                System.IO.FileStream myFileStream = System.IO.File.Create(filePath);
                serializer.Serialize(myFileStream, this);
                myFileStream.Close();
            }
        }

        /// <summary>
        /// This overload never returns null: when the file is missing or any exception is logged, a
        /// default instance is returned instead.
        /// </summary>
        public static ElroZoSettings Load(string filePath)
        {
            ElroZoSettings settings = null;
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.Stream myFileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    settings = ElroZoSettings.Load(myFileStream);
                    myFileStream.Close();
                }
            }
            catch (Exception ex)
            {
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputError("Error loading " + filePath + " - " + ex.Message + " - " + ex.StackTrace);
            }

            if (settings == null)
            {
                settings = new ElroZoSettings();
            }

            return settings;
        }

        /// <summary>
        /// Unlike the path overload, this one lets deserialization exceptions reach the caller.
        /// </summary>
        public static ElroZoSettings Load(System.IO.Stream fileStream)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ElroZoSettings));
            ElroZoSettings newSettings = (ElroZoSettings)serializer.Deserialize(fileStream);

            return newSettings;
        }

        /// <summary>
        /// This default stays in place when the XML has no Connection element.
        /// </summary>
        private int connection = 15000;
        public int Connection
        {
            get
            {
                return connection;
            }

            set
            {
                connection = value;
            }
        }
    }
}
