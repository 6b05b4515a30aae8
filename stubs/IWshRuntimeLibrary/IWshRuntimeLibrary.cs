// Stands in for IWshRuntimeLibrary, the interop library of the Windows Script Host Object Model
// (wshom.ocx, a COM library of Windows), which 006's LorritorShortcuts uses to make .lnk shortcuts.
// Only the members LorritorShortcuts uses. Save writes the shortcut file at its path as plain
// text, one "Property=value" line per property set, instead of the binary Shell Link format.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public class WshShellClass : WshShell
    {
        public virtual object CreateShortcut(string PathLink)
        {
            return new IWshShortcut_Class(PathLink);
        }
    }

    public interface IWshShortcut
    {
        string Arguments { get; set; }
        string Description { get; set; }
        string Hotkey { get; set; }
        string IconLocation { get; set; }
        string TargetPath { get; set; }
        int WindowStyle { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class IWshShortcut_Class : IWshShortcut
    {
        private string fullName;

        public IWshShortcut_Class(string pathLink)
        {
            fullName = pathLink;
            Arguments = "";
            Description = "";
            Hotkey = "";
            IconLocation = "";
            TargetPath = "";
            WindowStyle = 1;
            WorkingDirectory = "";
        }

        public string Arguments { get; set; }
        public string Description { get; set; }
        public string Hotkey { get; set; }
        public string IconLocation { get; set; }
        public string TargetPath { get; set; }
        public int WindowStyle { get; set; }
        public string WorkingDirectory { get; set; }

        // Like WSH, the folder must exist already; the file is written anew on each Save.
        public void Save()
        {
            StringBuilder text = new StringBuilder();
            text.Append("[Shortcut]\n");
            text.Append("TargetPath=").Append(TargetPath).Append('\n');
            text.Append("Arguments=").Append(Arguments).Append('\n');
            text.Append("WorkingDirectory=").Append(WorkingDirectory).Append('\n');
            text.Append("Description=").Append(Description).Append('\n');
            text.Append("IconLocation=").Append(IconLocation).Append('\n');
            text.Append("Hotkey=").Append(Hotkey).Append('\n');
            text.Append("WindowStyle=").Append(WindowStyle).Append('\n');
            File.WriteAllText(fullName, text.ToString());
        }
    }
}
