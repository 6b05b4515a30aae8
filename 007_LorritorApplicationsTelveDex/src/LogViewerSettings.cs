/*
 * Holds the viewer's layout, its display options and its saved filter queries as read-write
 * properties with defaults, and writes or reads them as XML through XmlSerializer. Save writes the
 * whole object to a file. The path overload of Load returns the file's contents, or a fresh object
 * with the field defaults when the file does not exist. SavedQueries has only a getter and is
 * serialized as a SavedQueries element of LogQueryCriteria items.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace Lorritor.Applications.TelveDex
{
    /// <summary>
    /// The Log Viewer's settings, kept in LogViewerSettings.xml. A column width below 0 hides the
    /// column; toggling it flips the sign, so the width comes back when it is shown again.
    /// </summary>
    public class LogViewerSettings
    {
        /// <summary>
        /// These initial values apply when no settings file exists, and also for any element the
        /// XML leaves out, because XmlSerializer builds the object with the default constructor and
        /// sets only the properties it finds.
        /// </summary>
        private int colWidthIcon = 90;
        private int colWidthSession = 60;
        private int colWidthTimestamp = 150;
        private int colWidthAppName = 120;
        private int colWidthFile = 120;
        private int colWidthFunction = 120;
        private int colWidthLine = 50;
        private int colWidthMessage = 400;
        private bool displayGrid = true;
        private int filterBoxHeight = 275;
        private bool filterBoxHidden = false;
        private string lastQueryName = "";
        private bool loggingViewMode = true;
        private int maxLogToLoad = 0;
        private bool showSessionAlternatingColor = true;
        private string upgradeLocation = "";
        /// <summary>
        /// The default window is placed at 50,50 with a size of 830 by 675 and is not maximized.
        /// </summary>
        private Point windowLocation = new Point(50, 50);
        private bool windowMax = false;
        private Size windowSize = new Size(830, 675);
        /// <summary>
        /// The list is created here and is never replaced, since the property has no setter. On
        /// load, the serializer adds each LogQueryCriteria element into this same instance.
        /// </summary>
        private ArrayList savedQueries = new ArrayList();

        public int ColWidthIcon
        {
            get { return colWidthIcon; }
            set { colWidthIcon = value; }
        }

        public int ColWidthSession
        {
            get { return colWidthSession; }
            set { colWidthSession = value; }
        }

        public int ColWidthTimestamp
        {
            get { return colWidthTimestamp; }
            set { colWidthTimestamp = value; }
        }

        public int ColWidthAppName
        {
            get { return colWidthAppName; }
            set { colWidthAppName = value; }
        }

        public int ColWidthFile
        {
            get { return colWidthFile; }
            set { colWidthFile = value; }
        }

        public int ColWidthFunction
        {
            get { return colWidthFunction; }
            set { colWidthFunction = value; }
        }

        public int ColWidthLine
        {
            get { return colWidthLine; }
            set { colWidthLine = value; }
        }

        public int ColWidthMessage
        {
            get { return colWidthMessage; }
            set { colWidthMessage = value; }
        }

        public bool DisplayGrid
        {
            get { return displayGrid; }
            set { displayGrid = value; }
        }

        public int FilterBoxHeight
        {
            get { return filterBoxHeight; }
            set { filterBoxHeight = value; }
        }

        public bool FilterBoxHidden
        {
            get { return filterBoxHidden; }
            set { filterBoxHidden = value; }
        }

        /// <summary>
        /// Name of the filter selected when the viewer was closed; it is selected again at start.
        /// </summary>
        public string LastQueryName
        {
            get { return lastQueryName; }
            set { lastQueryName = value; }
        }

        /// <summary>
        /// When set, the Refresh button runs the current filter again.
        /// </summary>
        public bool LoggingViewMode
        {
            get { return loggingViewMode; }
            set { loggingViewMode = value; }
        }

        /// <summary>
        /// How many of the newest log files are loaded; 0 loads them all.
        /// </summary>
        public int MaxLogToLoad
        {
            get { return maxLogToLoad; }
            set { maxLogToLoad = value; }
        }

        public bool ShowSessionAlternatingColor
        {
            get { return showSessionAlternatingColor; }
            set { showSessionAlternatingColor = value; }
        }

        /// <summary>
        /// Folder that Help > Software Update copies the new program files from.
        /// </summary>
        public string UpgradeLocation
        {
            get { return upgradeLocation; }
            set { upgradeLocation = value; }
        }

        public Point WindowLocation
        {
            get { return windowLocation; }
            set { windowLocation = value; }
        }

        public bool WindowMax
        {
            get { return windowMax; }
            set { windowMax = value; }
        }

        public Size WindowSize
        {
            get { return windowSize; }
            set { windowSize = value; }
        }

        /// <summary>
        /// Only LogQueryCriteria is declared as an item type, so a list element of any other type
        /// makes Serialize throw.
        /// </summary>
        [XmlArray("SavedQueries"), XmlArrayItem("LogQueryCriteria", typeof(LogQueryCriteria))]
        public ArrayList SavedQueries
        {
            get { return savedQueries; }
        }

        /// <summary>
        /// A null or empty path does nothing. File.Create creates the file or truncates an existing
        /// one before the XML is written, so the previous settings are overwritten.
        /// </summary>
        public void Save(string filePath)
        {
            if (!String.IsNullOrEmpty(filePath))
            {
                XmlSerializer xs = new XmlSerializer(typeof(LogViewerSettings));
                FileStream fileStream = File.Create(filePath);
                xs.Serialize(fileStream, this);

                fileStream.Close();
            }
        }

        /// <summary>
        /// A missing file gives the defaults; a file that cannot be read throws, so the caller
        /// can say so.
        /// </summary>
        public static LogViewerSettings Load(string filePath)
        {
            LogViewerSettings logViewerSettings = null;

            if (File.Exists(filePath))
            {
                // The file is opened read-only and closed in the finally block, so a failing
                // deserialization does not leave it open, while the exception still reaches the
                // caller.
                Stream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                try
                {
                    // The actual XmlSerializer work happens in the Stream overload below.
                    logViewerSettings = Load(fileStream);
                }
                finally
                {
                    fileStream.Close();
                }
            }

            // The result is still null here when the file does not exist, and a new object with
            // the field defaults is returned instead.
            if (logViewerSettings == null)
            {
                logViewerSettings = new LogViewerSettings();
            }
            return logViewerSettings;
        }

        /// <summary>
        /// Reads from the stream's current position and does not close the stream. Malformed XML
        /// makes Deserialize throw an InvalidOperationException.
        /// </summary>
        public static LogViewerSettings Load(System.IO.Stream fileStream)
        {
            XmlSerializer xs = new XmlSerializer(typeof(LogViewerSettings));
            return (LogViewerSettings)xs.Deserialize(fileStream);
        }
    }
}
