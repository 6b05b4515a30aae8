using System;
using System.IO;
using System.Threading;

namespace Lorritor.Installation.SyveNor
{
    /// <summary>
    /// One step of an installation: copy a file, run a console command, create or delete a
    /// shortcut, or delete a folder. StartProcess runs it on the calling thread, Execute on a
    /// thread of its own; either way ProcessStart comes first and then ProcessCompleted or
    /// ProcessFailed, on the thread that runs the step.
    /// </summary>
    public class ProcessStep
    {
        /// <summary>
        /// Shared by all steps: the wizard pauses or cancels every running step at once.
        /// </summary>
        public enum ProcessStepStatus { Running, Paused, Cancelled }

        private enum StepType { CopyFile, ConsoleCommand, CreateShortcut, DeleteShortcut, DeleteDirectory }

        public delegate void processStart(ProcessStep processStep);
        public delegate void processProgress(ProcessStep processStep, long totalSize, long totalTransferred);
        public delegate void processCompleted(ProcessStep processStep);
        public delegate void processFailed(ProcessStep processStep);

        public event processStart ProcessStart;
        public event processProgress ProcessProgress;
        public event processCompleted ProcessCompleted;
        public event processFailed ProcessFailed;

        private static ProcessStepStatus processStatus = ProcessStepStatus.Running;

        private StepType stepType;
        private string name = "";
        private string source = "";          // file to copy, command, or shortcut entry
        private string destination = "";     // copy target, or shortcut name
        private string directory = "";       // command's start folder, install folder, or folder to delete
        private object associateObject = null;
        private bool completedSuccess = false;

        private ProcessStep(StepType stepType, string name, string source, string destination, string directory)
        {
            this.stepType = stepType;
            this.name = name;
            this.source = source;
            this.destination = destination;
            this.directory = directory;
        }

        public static ProcessStep CreateCopyFile(string name, string sourceFile, string destinationFile)
        {
            return new ProcessStep(StepType.CopyFile, name, sourceFile, destinationFile, "");
        }

        public static ProcessStep CreateConsoleCommandStep(string name, string command, string startupDirectory)
        {
            return new ProcessStep(StepType.ConsoleCommand, name, command, "", startupDirectory);
        }

        /// <summary>
        /// The shortcut entry of an installation script holds one value a line: the shortcut name,
        /// the target relative to the install folder, then optionally the All Programs folder, the
        /// description and the arguments. The shortcut goes on the desktop, and in the All Programs
        /// menu when a folder is given, for all users; it starts in the install folder.
        /// </summary>
        public static ProcessStep CreateCreateShortcut(string name, string shortcutName, string shortcutEntry, string installDirectory)
        {
            return new ProcessStep(StepType.CreateShortcut, name, shortcutEntry, shortcutName, installDirectory);
        }

        public static ProcessStep CreateDeleteShortcut(string name, string shortcutName, string shortcutEntry, string installDirectory)
        {
            return new ProcessStep(StepType.DeleteShortcut, name, shortcutEntry, shortcutName, installDirectory);
        }

        public static ProcessStep CreateDeleteDirectoryStep(string name, string directory)
        {
            return new ProcessStep(StepType.DeleteDirectory, name, "", "", directory);
        }

        public static ProcessStepStatus ProcessStatus
        {
            get { return processStatus; }
            set { processStatus = value; }
        }

        public object AssociateObject
        {
            get { return associateObject; }
            set { associateObject = value; }
        }

        public bool CompletedSuccess
        {
            get { return completedSuccess; }
        }

        public void Execute()
        {
            Thread stepThread = new Thread(StartProcess);
            stepThread.Name = name;
            stepThread.IsBackground = true;
            stepThread.Start();
        }

        public void StartProcess()
        {
            completedSuccess = false;

            processStart startHandler = ProcessStart;
            if (startHandler != null)
                startHandler(this);

            try
            {
                switch (stepType)
                {
                    case StepType.CopyFile:
                        completedSuccess = CopyFile();
                        break;

                    case StepType.ConsoleCommand:
                        ProcessConsoleCommand consoleCommand = new ProcessConsoleCommand(source, directory);
                        consoleCommand.ExecuteCommand();
                        completedSuccess = (consoleCommand.ErrorLevel == 0);
                        break;

                    case StepType.CreateShortcut:
                    case StepType.DeleteShortcut:
                        completedSuccess = DoShortcut();
                        break;

                    case StepType.DeleteDirectory:
                        if (Directory.Exists(directory))
                            Directory.Delete(directory, true);
                        completedSuccess = true;
                        break;
                }

                // A completion handler that throws (a broken package, say) fails the step.
                processCompleted completedHandler = ProcessCompleted;
                if (completedSuccess && completedHandler != null)
                    completedHandler(this);
            }
            catch (Exception e)
            {
                QuickLog.LogError(name + " failed - " + e.Message);
                completedSuccess = false;
            }

            processFailed failedHandler = ProcessFailed;
            if (!completedSuccess && failedHandler != null)
                failedHandler(this);
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Copies in blocks, reporting progress after each; a pause waits, a cancel fails the step.
        /// </summary>
        private bool CopyFile()
        {
            byte[] buffer = new byte[1024 * 1024];

            using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read))
            using (FileStream output = new FileStream(destination, FileMode.Create, FileAccess.Write))
            {
                long totalSize = input.Length;
                long totalTransferred = 0;
                int read;

                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    totalTransferred += read;

                    processProgress progressHandler = ProcessProgress;
                    if (progressHandler != null)
                        progressHandler(this, totalSize, totalTransferred);

                    while (processStatus == ProcessStepStatus.Paused)
                        Thread.Sleep(500);
                    if (processStatus == ProcessStepStatus.Cancelled)
                        return false;
                }
            }
            return true;
        }

        private bool DoShortcut()
        {
            string[] lines = source.Split('\n');
            string target = directory + Path.DirectorySeparatorChar + Line(lines, 1);
            string allProgramsFolder = Line(lines, 2);
            string description = Line(lines, 3);
            string arguments = Line(lines, 4);

            LorritorShortcuts shortcuts = new LorritorShortcuts();

            if (stepType == StepType.DeleteShortcut)
                return shortcuts.DeleteShortcuts(destination, true, false, allProgramsFolder.Length > 0, allProgramsFolder, true);

            bool result = shortcuts.CreateShortcut(destination, destination, target, true, false, allProgramsFolder.Length > 0, allProgramsFolder, true);
            result &= shortcuts.SetStartInPath(directory);
            if (description.Length > 0)
                result &= shortcuts.SetDescription(description);
            if (arguments.Length > 0)
                result &= shortcuts.SetArguments(arguments);
            return result;
        }

        private static string Line(string[] lines, int index)
        {
            return (index < lines.Length) ? lines[index].Trim() : "";
        }
    }
}
