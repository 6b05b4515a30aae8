/*
 * Holds the window position, size, maximized state, selected tab and auto-launch flag as public
 * read/write properties. XmlSerializer needs these properties and the public parameterless
 * constructor to write the object to a file and read it back. Load and Save are the only file
 * access, and each opens and closes the file within the call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace Lorritor.Applications.BrireNia.TestClient
{
    /// <summary>
    /// Per-user settings of the test client, kept as XML. The defaults are the designer's window
    /// size on the first tab.
    /// </summary>
    public class TestClientUtilitySettings
    {
        private Point windowLocation = new Point(0, 0);
        public Point WindowLocation
        {
            get { return windowLocation; }
            set { windowLocation = value; }
        }

        private Size windowSize = new Size(832, 671);
        public Size WindowSize
        {
            get { return windowSize; }
            set { windowSize = value; }
        }

        private bool windowMax = false;
        public bool WindowMax
        {
            get { return windowMax; }
            set { windowMax = value; }
        }

        private int selectedTab = 0;
        public int SelectedTab
        {
            get { return selectedTab; }
            set { selectedTab = value; }
        }

        private bool autoLaunch = false;
        public bool AutoLaunch
        {
            get { return autoLaunch; }
            set { autoLaunch = value; }
        }

        /// <summary>
        /// File.Create replaces any existing file. A missing folder or a locked file makes it
        /// throw, and nothing is caught here.
        /// </summary>
        public void Save(string filePath)
        {
            XmlSerializer xs = new XmlSerializer(typeof(TestClientUtilitySettings));
            using (FileStream fileStream = File.Create(filePath))
            {
                xs.Serialize(fileStream, this);
            }
        }

        /// <summary>
        /// A missing file gives the defaults; an unreadable one throws.
        /// </summary>
        public static TestClientUtilitySettings Load(string filePath)
        {
            // When the file exists, any element it lacks keeps its field initializer value,
            // because the serializer only sets the elements it finds.
            if (!File.Exists(filePath))
                return new TestClientUtilitySettings();

            XmlSerializer xs = new XmlSerializer(typeof(TestClientUtilitySettings));
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return (TestClientUtilitySettings)xs.Deserialize(fileStream);
            }
        }
    }
}
