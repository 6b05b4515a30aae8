/*
 * Creates, deletes and edits Windows .lnk shortcuts for one program in up to three places: the
 * Start menu programs folder, the desktop and the Quick Launch folder. It uses the Windows Script
 * Host shell object. The settings live in fields, and each public overload copies its arguments
 * into those fields and then calls a private Do method, which acts on the locations whose flags
 * are set. The Set methods only change links that CreateShortcut built earlier on the same
 * instance. On Windows 7 or later the Quick Launch flag is always forced off.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.IO;
using ShellLibrary;

namespace Lorritor.Installation.SyveNor {
    /// <summary>
    /// This class creates and maintains the shortcuts of an application.
    /// </summary>
    internal class LorritorShortcuts {

        /// <summary>
        /// CSIDL folder identifiers passed to SHGetFolderPath: the current user's Programs folder,
        /// the all-users Programs folder and the all-users desktop.
        /// </summary>
        private const short CSIDL_PROGRAMS = 2;
        private const short CSIDL_COMMON_PROGRAMS = 23;
        private const short CSIDL_COMMON_DESKTOPDIRECTORY = 25;

        /// <summary>
        /// Shell object that builds the link objects; it stays null if the constructor's COM call
        /// fails.
        /// </summary>
        private IWshRuntimeLibrary.WshShell wshShell;
        /// <summary>
        /// Link objects kept from the most recent CreateShortcut at each location. Each stays null
        /// until a create reaches that location, and the Set methods skip any link that is still
        /// null.
        /// </summary>
        private IWshRuntimeLibrary.IWshShortcut iwshDesktopLink;
        private IWshRuntimeLibrary.IWshShortcut iwshQuickLaunchLink;
        private IWshRuntimeLibrary.IWshShortcut iwshAllProgramsLink;

        /// <summary>
        /// Mapped to a WSH window style number by getWindowStyle when DoSetWindowState runs.
        /// </summary>
        private FormWindowState state = System.Windows.Forms.FormWindowState.Normal;
        private String title = ""; // shortcut title that shows to user.  e.g. LorritorCalc  
        private String fileName = ""; // shortcut title where ".lnk" is appended.  e.g. LorritorCalc.lnk 
        private String description = ""; //  e.g. Lorritor Calculator (text that appears when the cursor is hovered over shortcut)
        private String hotKey = ""; //e.g. Ctrl + C 
        private String arguments = ""; //e.g. whatever arguments to enter in command line 
        private String allProgramsFolder = ""; // the menu (folder) to place the shortcut in
        private String exeFilePath = ""; //the path to the exe, e.g., the py file or the cmd file
        private String iconFilePath = ""; //the path to the icon (.ico only)
        private String startInPath = ""; //The Start In value tells Windows which folder to make the current folder before executing the program. 

        // flags indicating whether or not to create Shortcuts
        private bool allPrograms = true;
        private bool desktop = true;
        private bool quickLaunch = true;
        private bool allUsers = true; //all users or only the user running the application


        /// <summary>
        /// If the shell object cannot be created, the error is only logged and Initialize is
        /// skipped, so the fields keep their declared defaults. Later create calls then fail inside
        /// their try blocks and return false.
        /// </summary>
        public LorritorShortcuts() {
            try {
                    wshShell = new IWshRuntimeLibrary.WshShellClass();
                    iwshDesktopLink = null;
                    iwshQuickLaunchLink = null;
                    iwshAllProgramsLink = null;

                    Initialize();
            }
            catch (Exception e) {
                QuickLog.LogError("Error in creating windows script host objects.  Error = " + e.Message );
            }
        }

        /// <summary>
        /// Resets all text fields and the All Programs, desktop and all-users flags. quickLaunch is
        /// not set back to true: it keeps its current value, and checkQuickLaunch may only clear
        /// it.
        /// </summary>
        public void Initialize() {
            state = System.Windows.Forms.FormWindowState.Normal;
            title = "";
            fileName = "";
            description = "";
            hotKey = "";
            arguments = "";
            allProgramsFolder = "";
            exeFilePath = "";
            iconFilePath = "";
            startInPath = "";

            allPrograms = true;
            desktop = true;
            checkQuickLaunch();  //Windows 7 includes an automatic conversion to the pinned items format
            allUsers = true;
        }


        /// <summary>
        /// Uses whatever the properties hold at the moment; the fields are not reset first.
        /// </summary>
        public bool CreateShortcut() {
            return DoCreateShortcut();
        }

        /// <summary>
        /// Makes desktop and Quick Launch links only, because allPrograms is turned off after the
        /// reset. No icon is set.
        /// </summary>
        public bool CreateShortcut(String fileName, String title, String exeFilePath) {
            Initialize();
            this.fileName = fileName;
            this.title = title;
            this.exeFilePath = exeFilePath;
            allPrograms = false;
            return DoCreateShortcut();

        }

        /// <summary>
        /// Same as the icon overload, but leaves the icon empty so each link shows the target's own
        /// icon.
        /// </summary>
        public bool CreateShortcut(String fileName, String title, String exeFilePath, bool desktop, bool quickLaunch, bool allPrograms, String allProgramsFolder, bool allUsers) {
            Initialize();
            this.fileName = fileName;
            this.title = title;
            this.exeFilePath = exeFilePath;
            this.iconFilePath = "";
            this.desktop = desktop;
            this.quickLaunch = quickLaunch;
            this.allPrograms = allPrograms;
            this.allProgramsFolder = allProgramsFolder;
            this.allUsers = allUsers;
            return DoCreateShortcut();
        }

        /// <summary>
        /// Resets everything first, so Description, HotKey, Arguments, StartInPath and State set
        /// earlier are cleared; apply them afterwards with the Set methods.
        /// </summary>
        public bool CreateShortcut(String fileName, String title, String exeFilePath, String iconFilePath, bool desktop, bool quickLaunch, bool allPrograms, String allProgramsFolder, bool allUsers) {
            Initialize();
            this.fileName = fileName;
            this.title = title;
            this.exeFilePath = exeFilePath;
            this.iconFilePath = iconFilePath;
            this.desktop = desktop;
            this.quickLaunch = quickLaunch;
            this.allPrograms = allPrograms;
            this.allProgramsFolder = allProgramsFolder;
            this.allUsers = allUsers;
            return DoCreateShortcut();
        }

        /// <summary>
        /// Deletes using the current fileName and location flags, for example the ones left by an
        /// earlier CreateShortcut.
        /// </summary>
        public bool DeleteShortcuts() {
            return DoDeleteShortcuts();
        }

        /// <summary>
        /// Only the file name changes; the location flags and the all-users choice stay as they
        /// were.
        /// </summary>
        public bool DeleteShortcuts(String fileName){
            this.fileName = fileName;
            return DoDeleteShortcuts();
        }

        /// <summary>
        /// Stores the flags as well, so they stay in effect for later calls on this instance.
        /// </summary>
        public bool DeleteShortcuts(String fileName, bool desktop, bool quickLaunch, bool allprograms, String allProgramsFolder, bool bAllUsers) {
            this.fileName = fileName;
            this.desktop = desktop;
            this.quickLaunch = quickLaunch;
            this.allPrograms = allprograms;
            this.allProgramsFolder = allProgramsFolder;
            this.allUsers = bAllUsers;
            return DoDeleteShortcuts();
        }

        /// <summary>
        /// Each Set family follows one pattern: with no arguments it reapplies the stored value,
        /// with one it stores a new value first, and the long form also replaces the location
        /// flags. All of them return true when no link exists yet.
        /// </summary>
        public bool SetDescription() {
            return DoSetDescription();
        }

        public bool SetDescription(String description) {
            this.description = description;
            return DoSetDescription();
        }

        public bool SetDescription(String description, bool desktop, bool quickLaunch, bool allprograms, String allProgramsFolder, bool bAllUsers) {
            this.description = description;
            this.desktop = desktop;
            this.quickLaunch = quickLaunch;
            this.allPrograms = allprograms;
            this.allProgramsFolder = allProgramsFolder;
            this.allUsers = bAllUsers;
            return DoSetDescription();
        }

        /// <summary>
        /// Applies the stored window state to the existing links; see getWindowStyle for the
        /// numbers it writes.
        /// </summary>
        public bool SetWindowState() {
            return DoSetWindowState();
        }

        public bool SetWindowState(FormWindowState state)
        {
            this.state = state;
            return DoSetWindowState();
        }

        public bool SetWindowState(FormWindowState state, bool desktop, bool quickLaunch, bool allprograms, String allProgramsFolder, bool bAllUsers) {
            this.state = state;
            this.desktop = desktop;
            this.quickLaunch = quickLaunch;
            this.allPrograms = allprograms;
            this.allProgramsFolder = allProgramsFolder;
            this.allUsers = bAllUsers;
            return DoSetWindowState();
        }

        /// <summary>
        /// Writes the stored hotkey string unchanged into each selected link.
        /// </summary>
        public bool SetHotkey() {
            return DoSetHotkey();
        }

        public bool SetHotkey(String hotKey) {
            this.hotKey = hotKey;
            return DoSetHotkey();
        }

        public bool SetHotkey(String hotKey, bool desktop, bool quickLaunch, bool allprograms, String allProgramsFolder, bool bAllUsers) {
            this.hotKey = hotKey;
            this.desktop = desktop;
            this.quickLaunch = quickLaunch;
            this.allPrograms = allprograms;
            this.allProgramsFolder = allProgramsFolder;
            this.allUsers = bAllUsers;
            return DoSetHotkey();
        }

        /// <summary>
        /// Arguments are stored separately from the target path and are only written to links that
        /// already exist.
        /// </summary>
        public bool SetArguments() {
            return DoSetArguments();
        }

        public bool SetArguments(String arguments) {
            this.arguments = arguments;
            return DoSetArguments();
        }

        public bool SetArguments(String arguments, bool desktop, bool quickLaunch, bool allprograms, String allProgramsFolder, bool bAllUsers) {
            this.arguments = arguments;
            this.desktop = desktop;
            this.quickLaunch = quickLaunch;
            this.allPrograms = allprograms;
            this.allProgramsFolder = allProgramsFolder;
            this.allUsers = bAllUsers;
            return DoSetArguments();
        }

        /// <summary>
        /// Sets the link's working directory; an empty string is written as it is.
        /// </summary>
        public bool SetStartInPath() {
            return DoSetStartInPath();
        }

        public bool SetStartInPath(String startInPath) {
            this.startInPath = startInPath;
            return DoSetStartInPath();
        }

        public bool SetStartInPath(String startInPath, bool desktop, bool quickLaunch, bool allprograms, String allProgramsFolder, bool bAllUsers) {
            this.startInPath = startInPath;
            this.desktop = desktop;
            this.quickLaunch = quickLaunch;
            this.allPrograms = allprograms;
            this.allProgramsFolder = allProgramsFolder;
            this.allUsers = bAllUsers;
            return DoSetStartInPath();
        }

        /// <summary>
        /// Unlike creation, which skips an empty icon path, this writes the path even when it is
        /// empty.
        /// </summary>
        public bool SetIconPath() {
            return DoSetIconPath();
        }

        public bool SetIconPath(String iconFilePath) {
            this.iconFilePath = iconFilePath;
            return DoSetIconPath();
        }

        public bool SetIconPath(String iconFilePath, bool desktop, bool quickLaunch, bool allprograms, String allProgramsFolder, bool bAllUsers) {
            this.iconFilePath = iconFilePath;
            this.desktop = desktop;
            this.quickLaunch = quickLaunch;
            this.allPrograms = allprograms;
            this.allProgramsFolder = allProgramsFolder;
            this.allUsers = bAllUsers;
            return DoSetIconPath();
        }

        /// <summary>
        /// Property setters only store values; nothing is written to disk until a Create, Delete or
        /// Set method runs.
        /// </summary>
        public FormWindowState State {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Must be non-empty for DoCreateShortcut to go ahead. The .lnk file name comes from
        /// FileName, not from this.
        /// </summary>
        public String Title {
            get { return title; }
            set { title = value; }
        }

        public String FileName {
            get { return fileName; }
            set {
                // Path building adds ".lnk" after fileName.
                fileName = value;
            }
        }

        public String Description {
            get { return description; }
            set { description = value; }
        }

        public String HotKey {
            get { return hotKey; }
            set { hotKey = value; }
        }

        public String Arguments {
            get { return arguments; }
            set { arguments = value; }
        }

        public String AllProgramsFolder {
            get { return allProgramsFolder; }
            set { allProgramsFolder = value; }
        }

        public String ExeFilePath {
            get { return exeFilePath; }
            set { exeFilePath = value; }
        }

        public String IconFilePath {
            get { return iconFilePath; }
            set { iconFilePath = value; }
        }

        public String StartInPath {
            get { return startInPath; }
            set { startInPath = value; }
        }

        public bool AllPrograms {
            get { return allPrograms; }
            set { allPrograms = value; }
        }

        public bool Desktop {
            get { return desktop; }
            set { desktop = value; }
        }

        public bool QuickLaunch {
            get { return quickLaunch; }
            // The setter calls checkQuickLaunch, so on Windows 7 or later setting true is undone
            // at once and the property reads false.
            set {
                quickLaunch = value;
                checkQuickLaunch();
            }
        }

        public bool AllUsers {
            get { return allUsers; }
            set { allUsers = value; }
        }


        /// <summary>
        /// Builds each selected link, sets its target and optional icon, and saves it. A failure at
        /// one location is logged and does not stop the others; the result is true only if no
        /// location threw.
        /// </summary>
        private bool DoCreateShortcut() {
            bool ret = true;
            // Without all three values no link is built and nothing is deleted.
            if (this.fileName.Length == 0 || this.title.Length == 0 || this.exeFilePath.Length == 0) {
                QuickLog.LogError("Shortcut title and/or filename and/or exe path is empty");
                return false;
            }
            // An empty folder is only logged. The link then goes straight into the Programs root,
            // because the path holds an empty segment, and the directory-creation step below is
            // skipped.
            if (this.allPrograms && this.allProgramsFolder.Length == 0) {
                QuickLog.LogError("All Programs is selected but folder is empty");
            }

            //first, delete all shortcuts with this filename...
            DoDeleteShortcuts();

            //next, if allPrograms, create a new shortcut
            if (this.allPrograms) {
                // The DoDeleteShortcuts call above removes any existing link with this name, so
                // creating again replaces it. Its result is ignored, and the "not found" errors it
                // logs are expected on a first install.
                try {
                    string allPathAndFilename = getAllProgramsPath();
                    //...KEY!!!!!! create the All Programs directory if it doesn't already exist 
                    if (this.allProgramsFolder.Length > 0) {
                        // Cuts the file part off to get the menu folder. For example,
                        // "<Programs>\Lorritor\LorritorCalc.lnk" gives "<Programs>\Lorritor",
                        // which is created if it is missing so Save has a folder to write into.
                        int i = allPathAndFilename.LastIndexOf("\\"+this.fileName+".lnk");
                        String allDir = allPathAndFilename.Substring(0,i);
                        if (!System.IO.Directory.Exists(allDir)) {
                            System.IO.Directory.CreateDirectory(allDir);
                        }
                    }
                    System.IO.FileInfo fi = new System.IO.FileInfo(allPathAndFilename);
                    // CreateShortcut only builds the link object in memory; the .lnk file is
                    // written by Save below.
                    iwshAllProgramsLink = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(allPathAndFilename);
                    iwshAllProgramsLink.TargetPath = this.exeFilePath;
                    // An empty icon path is not set, so the link shows the target's own icon.
                    if (iconFilePath.Length > 0) {
                        iwshAllProgramsLink.IconLocation = this.iconFilePath;
                    }
                    iwshAllProgramsLink.Save();

                }
                catch (Exception e) {
                    QuickLog.LogError("Error in creating All Programs shortcut.  Error = " + e.Message);
                    ret = false;
                }
            }

            //maybe create desktop shorcut also
            if (this.desktop) {
                // Same steps as above, except that the desktop folder always exists, so no
                // directory is created.
                try {
                    string desktopPathAndFilename = getDesktopPath();
                    System.IO.FileInfo finfo = new System.IO.FileInfo(desktopPathAndFilename);
                    iwshDesktopLink = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(desktopPathAndFilename);
                    iwshDesktopLink.TargetPath = this.exeFilePath;
                    if (iconFilePath.Length > 0) {
                        iwshDesktopLink.IconLocation = this.iconFilePath;
                    }
                    iwshDesktopLink.Save();

                }
                catch (Exception e) {
                    QuickLog.LogError("Error in creating Desktop shortcut.  Error = " + e.Message);
                    ret = false;
                }
            }

            //maybe create quick launch short-cut also
            checkQuickLaunch();
            // The checkQuickLaunch call just before clears this flag on Windows 7 or later, so the
            // empty path from getQuickStartPath is never used.
            if (this.quickLaunch) {
                try {
                    string quickPathAndFilename = getQuickStartPath();
                    System.IO.FileInfo finfo = new System.IO.FileInfo(quickPathAndFilename);
                    iwshQuickLaunchLink = (IWshRuntimeLibrary.IWshShortcut)wshShell.CreateShortcut(quickPathAndFilename);
                    iwshQuickLaunchLink.TargetPath = this.exeFilePath;
                    if (iconFilePath.Length > 0) {
                        iwshQuickLaunchLink.IconLocation = this.iconFilePath;
                    }
                    iwshQuickLaunchLink.Save();
                }
                catch (Exception e) {
                    QuickLog.LogError("Error in creating Quick Launch shortcut.  Error = " + e.Message);
                    ret = false;
                }
            }
            // A single summary line is logged after the separate error for each location.
            if (!ret) {
                QuickLog.LogError("At least one error occurred during shortcut creation.");
            }

            return ret;

        }

        /// <summary>
        /// Removes the link file at each selected location. A missing file is logged but does not
        /// make the result false; only an exception does.
        /// </summary>
        private bool DoDeleteShortcuts() {
            bool ret = true;

            // Without a file name there is nothing to find, so none of the locations is touched.
            if (this.fileName.Length == 0) {
                QuickLog.LogError("Shortcut filename is empty");
                return false;
            }
            if (this.allPrograms && this.allProgramsFolder.Length == 0) {
                QuickLog.LogError("All Programs is selected but folder is empty");
            }
            checkQuickLaunch(); //Windows 7 includes an automatic conversion to the pinned items format

            // All three paths are built up front, even for locations that are not selected; the
            // Quick Launch path is empty on Windows 7 or later.
            string AllPathAndFilename = getAllProgramsPath();
            string DesktopPathAndFilename = getDesktopPath();
            string QuickPathAndFilename = getQuickStartPath();

            if (this.allPrograms) {
                try {
                    System.IO.FileInfo fi = new System.IO.FileInfo(AllPathAndFilename);
                    if (fi.Exists) {
                        fi.Delete();
                        // The same cut as in creation gives the menu folder. Once the link is
                        // gone, the folder is removed if it holds no files.
                        int i = AllPathAndFilename.LastIndexOf("\\" + this.fileName + ".lnk");
                        String allDir = AllPathAndFilename.Substring(0, i);
                        // GetFiles counts files only, so a folder that still holds subfolders
                        // counts as empty. Directory.Delete then throws, and the result becomes
                        // false.
                        int n = System.IO.Directory.GetFiles(allDir).Length;
                        if (n == 0) {
                            System.IO.Directory.Delete(allDir); //remove the menu folder if it's now empty
                        }
                    }
                    else {
                        // Result stays true; a link that is already gone is not a failure.
                        QuickLog.LogError("All Programs shortcut not found");
                    }
                }
                catch (Exception e) {
                    QuickLog.LogError("Error in deletion of All Programs shortcut.  Error = " + e.Message);
                    ret = false;
                }
            }

            if (this.desktop) {
                try {
                    System.IO.FileInfo finfo = new System.IO.FileInfo(DesktopPathAndFilename);
                    if (finfo.Exists) {
                        finfo.Delete();
                    }
                    else {
                        QuickLog.LogError("Desktop shortcut not found");
                    }
                }
                catch (Exception e) {
                    QuickLog.LogError("Error in deletion of Desktop shortcut.  Error = " + e.Message);
                    ret = false;
                }
            }

            if (this.quickLaunch) {
                try {
                    System.IO.FileInfo finfo = new System.IO.FileInfo(QuickPathAndFilename);
                    if (finfo.Exists) {
                        finfo.Delete();
                    }
                    else {
                        QuickLog.LogError("Quick Launch shortcut not found");
                    }
                }
                catch (Exception e) {
                    QuickLog.LogError("Error in deletion of Quick Launch shortcut.  Error = " + e.Message);
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes the hotkey into each kept link whose location flag is set, and saves that link.
        /// Every link is tried even after another one fails.
        /// </summary>
        private bool DoSetHotkey() {
            bool ret = true;
            checkQuickLaunch(); //Windows 7 includes an automatic conversion to the pinned items format

            try {
                // Needs both a link object from an earlier create and the flag; locations turned
                // off after creation are left as they are.
                if (iwshDesktopLink != null && this.desktop) {
                    iwshDesktopLink.Hotkey = this.hotKey;
                    iwshDesktopLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting HotKey property of Desktop link.  Error = " + e.Message);
            }

            try {
                if (iwshQuickLaunchLink != null && this.quickLaunch) {
                    iwshQuickLaunchLink.Hotkey = this.hotKey;
                    iwshQuickLaunchLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Hotkey property of Quick Launch link.  Error = " + e.Message);
            }

            try {
                if (iwshAllProgramsLink != null && this.allPrograms) {
                    iwshAllProgramsLink.Hotkey = this.hotKey;
                    iwshAllProgramsLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Hotkey property of All Programs link.  Error = " + e.Message);
            }

            return ret;

        }

        /// <summary>
        /// Same pattern as DoSetHotkey, writing the Arguments property.
        /// </summary>
        private bool DoSetArguments() {
            bool ret = true;
            checkQuickLaunch(); //Windows 7 includes an automatic conversion to the pinned items format

            try {
                if (this.iwshDesktopLink != null && this.desktop) {
                    this.iwshDesktopLink.Arguments = this.arguments;
                    this.iwshDesktopLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Arguments property of Desktop link.  Error = " + e.Message);
            }

            try {
                if (this.iwshQuickLaunchLink != null && this.quickLaunch) {
                    this.iwshQuickLaunchLink.Arguments = this.arguments;
                    this.iwshQuickLaunchLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Arguments property of Quick Launch link.  Error = " + e.Message);
            }

            try {
                if (this.iwshAllProgramsLink != null && this.allPrograms) {
                    this.iwshAllProgramsLink.Arguments = this.arguments;
                    this.iwshAllProgramsLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Arguments property of All Programs link.  Error = " + e.Message);
            }

            return ret;


        }

        /// <summary>
        /// This variant takes the text as a parameter, ignores the location flags and updates every
        /// kept link.
        /// </summary>
        private bool DoSetDescription(string description) {
            bool ret = true;
            checkQuickLaunch(); //Windows 7 includes an automatic conversion to the pinned items format

            try {
                if (this.iwshDesktopLink != null) {
                    this.iwshDesktopLink.Description = description;
                    this.iwshDesktopLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Description property of Desktop link.  Error = " + e.Message);
            }

            try {
                if (this.iwshQuickLaunchLink != null) {
                    this.iwshQuickLaunchLink.Description = description;
                    this.iwshQuickLaunchLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Description property of Quick Launch link.  Error = " + e.Message);
            }
            try {
                if (this.iwshAllProgramsLink != null) {
                    this.iwshAllProgramsLink.Description = description;
                    this.iwshAllProgramsLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Description property of All Programs link.  Error = " + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Same pattern as the other Set methods; the numeric style comes from getWindowStyle.
        /// </summary>
        private bool DoSetWindowState() {
            bool ret = true;
            checkQuickLaunch(); //Windows 7 includes an automatic conversion to the pinned items format

            try {
                if (this.iwshDesktopLink != null && this.desktop) {
                    // The FormWindowState is mapped to the WSH window style. Normal is 1,
                    // Maximized 3, Minimized 7.
                    this.iwshDesktopLink.WindowStyle = getWindowStyle();
                    this.iwshDesktopLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Window Style property of Desktop link.  Error = " + e.Message);
            }

            try {
                if (this.iwshQuickLaunchLink != null && this.quickLaunch) {
                    this.iwshQuickLaunchLink.WindowStyle = getWindowStyle();
                    this.iwshQuickLaunchLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Window Style property of Quick Launch link.  Error = " + e.Message);
            }
            try {
                if (this.iwshAllProgramsLink != null && this.allPrograms) {
                    this.iwshAllProgramsLink.WindowStyle = getWindowStyle();
                    this.iwshAllProgramsLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Window Style property of All Programs link.  Error = " + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Only Maximized (3) and Minimized (7) have their own case; Normal and any other value
        /// give 1.
        /// </summary>
        private int getWindowStyle() {
            switch (this.state) {
                case System.Windows.Forms.FormWindowState.Maximized:
                    return 3;
                case System.Windows.Forms.FormWindowState.Minimized:
                    return 7;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Same pattern, writing the WorkingDirectory property that shows as "Start in".
        /// </summary>
        private bool DoSetStartInPath() {
            bool ret = true;
            checkQuickLaunch(); //Windows 7 includes an automatic conversion to the pinned items format

            try {
                if (this.iwshDesktopLink != null && this.desktop) {
                    this.iwshDesktopLink.WorkingDirectory = this.startInPath;
                    this.iwshDesktopLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Start In (Working directory) property of Desktop link.  Error = " + e.Message);
            }

            try {
                if (this.iwshQuickLaunchLink != null && this.quickLaunch) {
                    this.iwshQuickLaunchLink.WorkingDirectory = this.startInPath;
                    this.iwshQuickLaunchLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Start In (Working directory) property of Quick Launch link.  Error = " + e.Message);
            }
            try {
                if (this.iwshAllProgramsLink != null && this.allPrograms) {
                    this.iwshAllProgramsLink.WorkingDirectory = this.startInPath;
                    this.iwshAllProgramsLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Start In (Working directory) property of All Programs link.  Error = " + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Same pattern, writing IconLocation from iconFilePath.
        /// </summary>
        private bool DoSetIconPath() {
            bool ret = true;
            checkQuickLaunch(); //Windows 7 includes an automatic conversion to the pinned items format

            try {
                if (this.iwshDesktopLink != null && this.desktop) {
                    this.iwshDesktopLink.IconLocation = this.iconFilePath;
                    this.iwshDesktopLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Icon path property of Desktop link.  Error = " + e.Message);
            }

            try {
                if (this.iwshQuickLaunchLink != null && this.quickLaunch) {
                    this.iwshQuickLaunchLink.IconLocation = this.iconFilePath;
                    this.iwshQuickLaunchLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Icon path property of Quick Launch link.  Error = " + e.Message);
            }

            try {
                if (this.iwshAllProgramsLink != null && this.allPrograms) {
                    this.iwshAllProgramsLink.IconLocation = this.iconFilePath;
                    this.iwshAllProgramsLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Icon path property of All Programs link.  Error = " + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Writes the stored description into each kept link whose location flag is set.
        /// </summary>
        private bool DoSetDescription() {
            bool ret = true;
            checkQuickLaunch(); //Windows 7 includes an automatic conversion to the pinned items format

            try {
                if (this.iwshDesktopLink != null && this.desktop) {
                    this.iwshDesktopLink.Description = this.description;
                    this.iwshDesktopLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Description property of Desktop link.  Error = " + e.Message);
            }

            try {
                if (this.iwshQuickLaunchLink != null && this.quickLaunch) {
                    this.iwshQuickLaunchLink.Description = this.description;
                    this.iwshQuickLaunchLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Description property of Quick Launch link.  Error = " + e.Message);
            }
            try {
                if (this.iwshAllProgramsLink != null && this.allPrograms) {
                    this.iwshAllProgramsLink.Description = this.description;
                    this.iwshAllProgramsLink.Save();
                }
            }
            catch (Exception e) {
                ret = false;
                QuickLog.LogError("Error setting Description property of All Programs link.  Error = " + e.Message);
            }

            return ret;

        }

        /// <summary>
        /// Windows 7 is Windows version 6.1 (Major=6, Minor=1); Vista is version 6.0.
        /// </summary>
        /// <returns></returns>
        private bool isWindows7OrLater() {
            // Worked values: version 6.0 gives false, 6.1 gives true and 10.0 gives true through
            // the major > 6 test.
            bool ret = false;
            int major = Environment.OSVersion.Version.Major;
            int minor = Environment.OSVersion.Version.Minor;
            if (major > 6) {
                ret = true;
            }
            else if (major == 6 && minor >= 1) {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Get the file path for the all programs shortcut 
        /// If allusers is true, gets the common (all users) programs path. 
        /// Otherwise, gets path to the user running the app.
        /// </summary>
        /// <returns></returns>
        private string getAllProgramsPath() {

            string path = "";

            // Output buffer that SHGetFolderPath fills with the folder path.
            StringBuilder allUserStartMenPath = new StringBuilder(256);
          
            // Starts with the all-users Programs folder and switches to the current user's folder
            // when allUsers is false.
            short constant = CSIDL_COMMON_PROGRAMS; //may become either ALLUSERS or CURRENTUSERS
           
            // A flag value of 0 asks SHGetFolderPath for the folder's current location.
            uint uFlags = 0;

            if (!this.allUsers) {
                constant = CSIDL_PROGRAMS;
            } 

            ShellApi.SHGetFolderPath(IntPtr.Zero, constant, IntPtr.Zero, uFlags, allUserStartMenPath);
            path = allUserStartMenPath.ToString();

            string temp = path;
            // For example, folder "Lorritor" and file name "LorritorCalc" give
            // "<Programs>\Lorritor\LorritorCalc.lnk".
            path = temp + @"\" + this.allProgramsFolder + "\\" + this.fileName + ".lnk";
            return path;
        }

        private string getDesktopPath() {

            string path = "";
            // The current user's desktop comes from .NET; the all-users desktop below needs
            // SHGetFolderPath with its CSIDL.
            if (!this.allUsers) {
                path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory) + "\\" + this.fileName + ".lnk";
            }
            else {

                StringBuilder allUserDesktopPath = new StringBuilder(256);
                short constant = CSIDL_COMMON_DESKTOPDIRECTORY; 
                uint uFlags = 0;
                ShellApi.SHGetFolderPath(IntPtr.Zero, constant, IntPtr.Zero, uFlags, allUserDesktopPath);
                path = allUserDesktopPath.ToString();
                path = path+@"\" + this.fileName + ".lnk";
            }


            return path;
        }

        /// <summary>
        /// Note - on Windows 7 or later there is no quick launch path, and quick launch is switched off
        /// </summary>
        /// <returns></returns>
        private string getQuickStartPath() {
            // Returns an empty string on Windows 7 or later; callers depend on checkQuickLaunch
            // having cleared the flag before they use it.
            string path = "";

            //For users of Windows 7, the quick launch toolbar is not supported and there is an automatic conversion to the pinned items format
            if (!isWindows7OrLater()) {
            // See also http://support.microsoft.com/kb/310607
            
              path = System.Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData) + "\\" +
                                "\\Microsoft\\Internet Explorer\\Quick Launch\\" + this.fileName + ".lnk";
            
            }
            return path;
        }

        /// <summary>
        /// Can only turn Quick Launch off, never on. It is called from Initialize, the QuickLaunch
        /// setter and every Do method, so the flag cannot stay true on Windows 7 or later.
        /// </summary>
        private void checkQuickLaunch() {
            if (isWindows7OrLater()) {
                if (this.quickLaunch) {
                    this.quickLaunch = false;
                    QuickLog.LogInfo("Overwriting quick launch - quick launch set to false - OS is Windows 7");
                }
            }
        }
    }
}
