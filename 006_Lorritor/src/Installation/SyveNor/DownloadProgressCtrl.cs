/*
 * User control that copies each selected application's install file from the Apps folder beside
 * the executable into a download directory, then unpacks zip files into the install directory.
 * ActivateControl validates every path, builds an ordered list of copy steps and starts only the
 * first one. Each step's completed handler starts the next, so steps run one at a time.
 * currentStep is shared by the start and completed handlers: the start handler advances it, and
 * the completed handler uses it for the count bar and to pick the next step. The end result goes
 * to the base class through DoProcessCompleted or DoProcessFailed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Net.NetworkInformation;
using Lorritor.Shared.Code;
using Ionic.Zip;

namespace Lorritor.Installation.SyveNor
{
    public class DownloadProgressCtrl : ProcessCtrl
    {
        /// <summary>
        /// Copy steps in execution order; filled by ActivateControl and cleared after the last one
        /// completes.
        /// </summary>
        private ArrayList installDownloads = new ArrayList();
        private string downloadDirectory = "";
        /// <summary>
        /// Index of the next step to execute; download_ProcessStart advances it as each step
        /// begins.
        /// </summary>
        private int currentStep = 0;
        ProcessStep currentProcessStep;
        private System.ComponentModel.IContainer components = null;
        public DownloadProgressCtrl() : base()
        {
            InitializeComponent();
        }

        public override void ActivateControl()
        {
            bool success = true;

            // Creation errors are ignored, and an empty DownloadDirectory skips creation entirely.
            try
            {
                if (!(string.IsNullOrEmpty(downloadDirectory)))
                {
                    if (!(Directory.Exists(downloadDirectory)))
                    {
                        Directory.CreateDirectory(downloadDirectory);
                    }
                }
            }
            catch
            {
            }

            ApplicationConfiguration applicationConfiguration = LorritorInstallHelperForm.GetCurrentApplicationConfiguration();

            // A missing configuration fails the control before any step is built.
            if ((applicationConfiguration == null))
            {
                this.DoProcessFailed();
                success = false;
            }
            else
            {
                foreach (ApplicationDefinition ad in applicationConfiguration.ApplicationDefinitions)
                {
                    // Only definitions with InstallChecked set get a step; others are skipped
                    // without affecting success.
                    if(ad.InstallChecked)
                    {
                        this.SetProgressBarValues(10, 0, 1);
                        this.SetProgressBarStyle(ProgressBarStyle.Marquee);

                        string localfile = "";
                        string downloadfile = "";
                        localfile = Application.StartupPath + @"\Apps\" + ad.InstallFileName;
                        downloadfile = downloadDirectory + @"\" + ad.InstallFileName;

                        string installDirectory = LorritorInstallHelperForm.GetInstallDirectory();

                        // Each path built from the definition must stay inside its base folder,
                        // and one bad entry fails everything. The third check keeps InstallFolder
                        // under the install directory. Example: InstallFileName ..\x.zip resolves
                        // to StartupPath\x.zip, which is outside StartupPath\Apps, so it is
                        // rejected.
                        if(!IsInsideFolder(Application.StartupPath + @"\Apps", localfile)
                            || !IsInsideFolder(downloadDirectory, downloadfile)
                            || !IsInsideFolder(installDirectory, installDirectory + Path.DirectorySeparatorChar + ad.InstallFolder))
                        {
                            this.DoProcessFailed();
                            success = false;
                            break;
                        }

                        // A missing source file also aborts the remaining entries, because break
                        // leaves the loop with success false.
                        if(!File.Exists(localfile))
                        {
                            this.DoProcessFailed();
                            success = false;
                            break;
                        }

                        ProcessStep downloadStep = null;

                        // The step only copies the file; unzipping happens in
                        // download_ProcessCompleted once the copy is in the download directory.
                        downloadStep = ProcessStep.CreateCopyFile("Copying Local File", localfile, downloadfile);

                        // The definition travels with the step so that each handler can recover
                        // its name, file and folder.
                        downloadStep.AssociateObject = ad;

                        downloadStep.ProcessStart += new ProcessStep.processStart(download_ProcessStart);
                        downloadStep.ProcessProgress += new ProcessStep.processProgress(download_ProcessProgress);
                        downloadStep.ProcessCompleted += new ProcessStep.processCompleted(download_ProcessCompleted);
                        downloadStep.ProcessFailed += new ProcessStep.processFailed(download_ProcessFailed);

                        installDownloads.Add(downloadStep);
                    }
                }
            }

            // Only the first step is started here; the rest are chained from
            // download_ProcessCompleted. An empty list, for example when nothing is checked,
            // counts as a failure.
            if (success)
            {
                currentStep = 0;

                if (currentStep < installDownloads.Count)
                {
                    currentProcessStep = (ProcessStep)installDownloads[currentStep];
                    currentProcessStep.Execute();
                    return;
                }

                this.DoProcessFailed();
            }
        }

        public string DownloadDirectory
        {
            get { return downloadDirectory; }
            set { downloadDirectory = value; }
        }

        /// <summary>
        /// Resolves both paths with Path.GetFullPath and checks, case-insensitively, that the
        /// target lies under the base folder or is the folder itself. The trailing separator stops
        /// C:\Inst from matching C:\Install2\a. Example: for base C:\Inst, the path
        /// C:\Inst\..\Other resolves to C:\Other, so the result is false. Any exception during
        /// resolution also returns false.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            try
            {
                string root = Path.GetFullPath((baseFolder ?? "") + Path.DirectorySeparatorChar);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(path);
                if (!full.EndsWith(Path.DirectorySeparatorChar.ToString()) && string.Equals(full + Path.DirectorySeparatorChar, root, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Resets the per-file bar to 0 of 100 and shows how many steps have finished. It then
        /// advances currentStep so that it points at the next step when this one completes. The
        /// DoEvents calls between the 100 ms sleeps let pending UI messages run.
        /// </summary>
        private void download_ProcessStart(ProcessStep processStep)
        {
            ApplicationDefinition ad = (ApplicationDefinition)processStep.AssociateObject;
            QuickLog.LogInfo("Download Started for " + ad.Name);
            this.SetProgressLabelText("Starting ... " + ad.Name);
            Application.DoEvents();
            System.Threading.Thread.Sleep(100);
            Application.DoEvents();
            System.Threading.Thread.Sleep(100);
            Application.DoEvents();
            this.SetProgressBarValues(100, 0, 0);

            this.SetDownloadCountProgressBarValues(installDownloads.Count, 0, currentStep);
            currentStep += 1;
        }

        private void download_ProcessProgress(ProcessStep processStep, long totalSize, long totalTransferred)
        {
            ApplicationDefinition ad = (ApplicationDefinition)processStep.AssociateObject;
            this.SetProgressLabelText("Downloading ... " + ad.Name);

            Application.DoEvents();
            System.Threading.Thread.Sleep(100);
            Application.DoEvents();
            System.Threading.Thread.Sleep(100);
            Application.DoEvents();

            // A negative total is treated as an unknown size and shown as a marquee. Otherwise the
            // bar shows bytes transferred out of the total.
            if((totalSize < 0))
            {
                this.SetProgressBarValues(10, 0, 1);
                this.SetProgressBarStyle(ProgressBarStyle.Marquee);
            }
            else
            {
                this.SetProgressBarValues((int)totalSize, 0, (int)totalTransferred);
            }
        }

        /// <summary>
        /// Trace with two steps: after step 0 starts, currentStep is 1, so the count bar shows 1 of
        /// 2 and step 1 runs. After step 1 starts, currentStep is 2, so the bar shows 2 of 2 and
        /// the else branch clears the list and reports completion.
        /// </summary>
        private void download_ProcessCompleted(ProcessStep processStep)
        {
            ApplicationDefinition ad = (ApplicationDefinition)processStep.AssociateObject;
            this.SetProgressLabelText("Copy Complete for ... " + ad.Name);

            string zipFile = "";
            zipFile = downloadDirectory + Path.DirectorySeparatorChar + ad.InstallFileName;
            this.SetDownloadCountProgressBarValues(installDownloads.Count, 0, currentStep);
            // Only files ending in .zip, in any letter case, are unpacked. Other files stay in the
            // download directory and are still marked installed below.
            if(File.Exists(zipFile) && zipFile.Length > 4 && zipFile.ToLower().EndsWith(".zip"))
            {
                string extractDirectory = LorritorInstallHelperForm.GetInstallDirectory() + Path.DirectorySeparatorChar + ad.InstallFolder;
                using (ZipFile zip = ZipFile.Read(zipFile))
                {
                    foreach (ZipEntry f in zip)
                    {
                        // Entries whose names resolve outside extractDirectory are skipped while
                        // the rest extract, overwriting existing files.
                        if (!IsInsideFolder(extractDirectory, Path.Combine(extractDirectory, f.FileName)))
                        {
                            continue;
                        }
                        f.Extract(extractDirectory, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }

            ad.InstalledSuccessful = true;

            QuickLog.LogInfo("Copy Completed - " + ad.Name);
            Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            Application.DoEvents();
            System.Threading.Thread.Sleep(500);
            Application.DoEvents();

            
            if(currentStep < installDownloads.Count)
            {
                currentProcessStep = (ProcessStep)installDownloads[currentStep];
                currentProcessStep.Execute();
            }
            else
            {
                currentProcessStep = null;
                installDownloads.Clear();
                this.DoProcessCompleted(true);
            }
        }

        /// <summary>
        /// A failed step ends the chain, because the next step is started only from the completed
        /// handler. The message box is suppressed when ProcessStatus, read from the ProcessStep
        /// type rather than from the failing step, is Cancelled.
        /// </summary>
        private void download_ProcessFailed(ProcessStep processStep)
        {
            if ((ProcessStep.ProcessStatus != Lorritor.Installation.SyveNor.ProcessStep.ProcessStepStatus.Cancelled))
            {
                MessageBox.Show("Download failed");
            }
            this.DoProcessFailed();
        }

        public void SetProgressLabelText(string text)
        {
            LorritorHelper.UIThread(progressLabel, delegate
            {
                progressLabel.Text = text;
            });
        }

        /// <summary>
        /// Maximum and Minimum are set before Value, because ProgressBar throws
        /// ArgumentOutOfRangeException for a Value outside its range. SetProgressBarValues follows
        /// the same order.
        /// </summary>
        public void SetDownloadCountProgressBarValues(int maximum, int minimum, int value)
        {
            LorritorHelper.UIThread(downloadCountProgressBar, delegate
            {
                downloadCountProgressBar.Maximum = maximum;
                downloadCountProgressBar.Minimum = minimum;
                downloadCountProgressBar.Value = value;
            });
        }

        public void SetProgressBarValues(int maximum, int minimum, int value)
        {
            LorritorHelper.UIThread(downloadProgressBar, delegate
            {
                downloadProgressBar.Maximum = maximum;
                downloadProgressBar.Minimum = minimum;
                downloadProgressBar.Value = value;
            });
        }

        public void SetProgressBarStyle(ProgressBarStyle style)
        {
            LorritorHelper.UIThread(downloadProgressBar, delegate
            {
                downloadProgressBar.Style = style;
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary>
        /// downloadCountProgressBar counts finished steps; downloadProgressBar tracks the current
        /// file and is hidden by InitializeComponent.
        /// </summary>
        System.Windows.Forms.ProgressBar downloadCountProgressBar;
        System.Windows.Forms.ProgressBar downloadProgressBar;
        System.Windows.Forms.Label infoLabel;
        System.Windows.Forms.Label progressLabel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            downloadCountProgressBar = new System.Windows.Forms.ProgressBar();
            downloadProgressBar = new System.Windows.Forms.ProgressBar();
            infoLabel = new System.Windows.Forms.Label();
            progressLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // downloadCountProgressBar
            // 
            this.downloadCountProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.downloadCountProgressBar.Location = new System.Drawing.Point(0, 135);
            this.downloadCountProgressBar.Name = "downloadCountProgressBar";
            this.downloadCountProgressBar.Size = new System.Drawing.Size(356, 23);
            this.downloadCountProgressBar.TabIndex = 12;
            // 
            // downloadProgressBar
            // 
            this.downloadProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.downloadProgressBar.Location = new System.Drawing.Point(0, 158);
            this.downloadProgressBar.Name = "downloadProgressBar";
            this.downloadProgressBar.Size = new System.Drawing.Size(356, 23);
            this.downloadProgressBar.TabIndex = 10;
            this.downloadProgressBar.Visible = false;
            // 
            // infoLabel
            // 
            infoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            infoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            infoLabel.Location = new System.Drawing.Point(0, 0);
            infoLabel.Name = "infoLabel";
            infoLabel.Size = new System.Drawing.Size(356, 23);
            infoLabel.TabIndex = 9;
            infoLabel.Text = "Copying Installation Files";
            infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressLabel
            // 
            progressLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            progressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            progressLabel.Location = new System.Drawing.Point(0, 23);
            progressLabel.Name = "progressLabel";
            progressLabel.Size = new System.Drawing.Size(356, 112);
            progressLabel.TabIndex = 13;
            progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DownloadProgressCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(progressLabel);
            this.Controls.Add(this.downloadCountProgressBar);
            this.Controls.Add(this.downloadProgressBar);
            this.Controls.Add(infoLabel);
            this.Name = "DownloadProgressCtrl";
            this.Size = new System.Drawing.Size(356, 181);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
