/*
 * Stores two integer settings and round-trips them through XML. Save serializes the instance to a
 * file. The path-based Load opens an existing file and passes the stream to the stream-based Load.
 * A missing file or any failure there falls back to a new instance that keeps the field defaults.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo.Logging
{
    public class LogSettings
    {
        private int connectionLogging = 14300;
        public int ConnectionLogging
        {
            get { return connectionLogging; }
            set { connectionLogging = value; }
        }

        private int connectionLogViewing = 14301;
        public int ConnectionLogViewing
        {
            get { return connectionLogViewing; }
            set { connectionLogViewing = value; }
        }

        /// <summary>
        /// A null or empty path writes nothing; File.Create replaces any existing file at that
        /// path.
        /// </summary>
        public void Save(string filePath)
        {
            if (!String.IsNullOrEmpty(filePath))
            {
                XmlSerializer xs = new XmlSerializer(typeof(LogSettings));
                FileStream fileStream = File.Create(filePath);
                xs.Serialize(fileStream, this);

                fileStream.Close();
            }
        }

        /// <summary>
        /// Never returns null: a missing file, an unreadable file or XML that fails to deserialize
        /// is swallowed by the empty catch and gives a default instance, so callers cannot tell
        /// loaded values from defaults.
        /// </summary>
        public static LogSettings Load(string filePath)
        {
            LogSettings logSettings = null;

            try
            {
                if (File.Exists(filePath))
                {
                    Stream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    logSettings = Load(fileStream);
                    fileStream.Close();
                }
            }
            catch
            {
            }

            if (logSettings == null)
            {
                logSettings = new LogSettings();
            }
            return logSettings;
        }

        /// <summary>
        /// Unlike the path overload, this lets XmlSerializer exceptions reach the caller and does
        /// not close the stream.
        /// </summary>
        public static LogSettings Load(System.IO.Stream fileStream)
        {
            XmlSerializer xs = new XmlSerializer(typeof(LogSettings));
            LogSettings logSettings = (LogSettings)xs.Deserialize(fileStream);
            return logSettings;
        }
    }
}
