/*
 * Stores an installation script as XML in five lists: install commands, uninstall commands,
 * shortcuts, running apps and firewall apps. XmlSerializer reads and writes the lists through the
 * public ArrayList properties, and their attributes fix the element names and the item types. Save
 * writes the whole object to a file. Load reads it back from a path or a stream, and the path
 * overload falls back to an empty script when the file does not exist.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections;


namespace Lorritor.Installation.SyveNor
{
    public class InstallationScript
	{
        /// <summary>
        /// Every list starts out empty, so a new script or the fallback from Load has usable lists
        /// instead of null.
        /// </summary>
        private ArrayList installCommands = new ArrayList();
        private ArrayList uninstallCommands = new ArrayList();
        private ArrayList shortcuts = new ArrayList();
        private ArrayList runningApps = new ArrayList();
        private ArrayList firewallApps = new ArrayList();
        

        public void Save(string filePath)
        {
            // A null or empty path does nothing and raises no error.
            if (!String.IsNullOrEmpty(filePath))
            {
                XmlSerializer ser = new XmlSerializer(typeof(InstallationScript));
                // File.Create overwrites any file already at this path.
                FileStream fileStream = File.Create(filePath);
                ser.Serialize(fileStream, this);
                fileStream.Close();
            }
        }

        public static InstallationScript Load(string filePath)
        {
            InstallationScript script = null;
            
            // A missing file is not an error here and leads to the empty fallback below.
            if (File.Exists(filePath))
            {
                Stream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                script = Load(fileStream);
                fileStream.Close();
            }
            
            // This makes sure the path overload never returns null.
            if (script == null)
            {
                script = new InstallationScript();
            }

            return script;
        }

        /// <summary>
        /// This overload does not fall back to anything: malformed XML or an unexpected root
        /// element makes Deserialize throw. The caller still owns the stream and must close it.
        /// </summary>
        public static InstallationScript Load(Stream fileStream)
        {
            XmlSerializer ser = new XmlSerializer(typeof(InstallationScript));
            
            InstallationScript script = (InstallationScript) ser.Deserialize(fileStream);
            
            return script;
        }

        /// <summary>
        /// The item type list is what lets XmlSerializer write the untyped ArrayList; each entry is
        /// written as an InstallCommand element.
        /// </summary>
        [XmlArray("InstallCommands"), XmlArrayItem("InstallCommand", typeof(InstallCommand))]
        public ArrayList InstallCommands
        {
            get { return installCommands; }
            set { installCommands = value; }
        }

        /// <summary>
        /// Uninstall entries use the same InstallCommand type under a different element name.
        /// </summary>
        [XmlArray("UninstallCommands"), XmlArrayItem("UninstallCommand", typeof(InstallCommand))]
        public ArrayList UninstallCommands
        {
            get { return uninstallCommands; }
            set { uninstallCommands = value; }
        }

        
        /// <summary>
        /// Shortcuts, RunningApps and FirewallApps all hold plain strings, one element per entry.
        /// </summary>
        [XmlArray("Shortcuts"), XmlArrayItem("Shortcut", typeof(string))]
        public ArrayList Shortcuts
        {
            get { return shortcuts; }
            set { shortcuts = value; }
        }

        [XmlArray("RunningApps"), XmlArrayItem("RunningApp", typeof(string))]
        public ArrayList RunningApps
        {
            get { return runningApps; }
            set { runningApps = value; }
        }

        [XmlArray("FirewallApps"), XmlArrayItem("FirewallApp", typeof(string))]
        public ArrayList FirewallApps
        {
            get { return firewallApps; }
            set { firewallApps = value; }
        }
            

	}
}
