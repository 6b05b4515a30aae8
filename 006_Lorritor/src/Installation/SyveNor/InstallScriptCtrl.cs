/*
 * Builds an ordered list of install or uninstall steps from each application's script and runs
 * them on a background thread while a small panel shows progress. ActivateControl turns script
 * commands, shortcuts and folder removals into ProcessStep objects in processSteps, records apps
 * that must be closed and, when installing, authorizes firewall entries on the spot. It then waits
 * until the listed apps are closed or the user cancels, and starts StartProcess on a new thread.
 * StartProcess runs the steps in order and raises the base-class start, progress and completion
 * events, whose handlers here update the label and bar.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Lorritor.Shared.Code;
using System.Diagnostics;

namespace Lorritor.Installation.SyveNor
{
	public class InstallScriptCtrl : ProcessCtrl
	{
		#region Private Data

		protected Thread			processThread;
		/// <summary>
		/// Selects the branch ActivateControl takes, so InstallMode must be set before activation;
		/// true installs, false uninstalls.
		/// </summary>
		private   bool				installMode = true;
		/// <summary>
		/// Used as the bar value in the start handler and then incremented, so the first start
		/// shows an empty bar.
		/// </summary>
		private   int				currentStep;
		private   bool				abortInstall;
		/// <summary>
		/// Set by ps_ProcessFailed so StartProcess does not run the failure path a second time for
		/// the same step.
		/// </summary>
		private   bool				failureReported;
		/// <summary>
		/// Plan built by ActivateControl and consumed by StartProcess; it is cleared only by the
		/// completion handler, so a failed run keeps its steps.
		/// </summary>
		private   System.Collections.ArrayList	processSteps = new System.Collections.ArrayList();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label progressLabel;
		private System.Windows.Forms.ProgressBar processCountProgressBar;
		private System.Windows.Forms.Label infoLabel;

		#endregion

		#region Constructor and Destructors

		/// <summary>
		/// Constructor
		/// </summary>
		public InstallScriptCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Called from the worker thread, so the assignment goes through the label's UIThread
		/// helper instead of setting Text directly.
		/// </summary>
		public void SetInfoLabelText(string text)
		{
			infoLabel.UIThread(delegate { infoLabel.Text = text; });
		}

		public void SetProgressLabelText(string text)
		{
			progressLabel.UIThread(delegate { progressLabel.Text = text; });
		}

		/// <summary>
		/// ProgressBar throws if Value falls outside Minimum to Maximum, so callers must keep
		/// minimum &lt;= value &lt;= maximum, as in (5, 0, 2); Value is set last so it is checked
		/// against the new range.
		/// </summary>
		public void SetProcessCountProgressBarValues(int maximum, int minimum, int value)
		{
			processCountProgressBar.UIThread(delegate { processCountProgressBar.Maximum = maximum;
			                                 	processCountProgressBar.Minimum = minimum;
			                                 	processCountProgressBar.Value = value; });
		}

		public override void ActivateControl()
		{
			// Attach event receivers
			base.ProcessStart += new processStart(InstallerScriptCtrl_ProcessStart);
			base.ProcessProgress += new processProgress(InstallerScriptCtrl_ProcessProgress);
			base.ProcessCompleted += new processCompleted(InstallerScriptCtrl_ProcessCompleted);

			try
			{
				ProcessStep ps = null;

				// Steps are appended per application in definition order, so one application's
				// steps run before the next one's.
				foreach (ApplicationDefinition ad in LorritorInstallHelperForm.GetCurrentApplicationConfiguration().ApplicationDefinitions)
				{
					if (installMode)
					{
						// In install mode only applications whose install succeeded and that name
						// a script add steps; a missing script file is skipped without a message.
						if (ad.InstalledSuccessful && !string.IsNullOrEmpty(ad.InstallScriptFileName))
						{
							string destinationDirectory = LorritorInstallHelperForm.GetInstallDirectory() + System.IO.Path.DirectorySeparatorChar + ad.InstallFolder;
							string installScriptFileName = destinationDirectory + System.IO.Path.DirectorySeparatorChar + ad.InstallScriptFileName;

							if (File.Exists(installScriptFileName))
							{
								InstallationScript processScript = InstallationScript.Load(installScriptFileName);
								Firewall firewall = new Firewall();

								foreach (InstallCommand installCommand in processScript.InstallCommands)
								{
									// Each install command becomes a console step run with the
									// application's folder as its working directory.
									ps = ProcessStep.CreateConsoleCommandStep(installCommand.Name, installCommand.Command, destinationDirectory);
									processSteps.Add(ps);
								}

								foreach (string shortcut in processScript.Shortcuts)
								{
									// A shortcut entry is split on newlines; its first line serves
									// as the step's name and description while the whole entry is
									// passed on.
									string[] parts = shortcut.Split('\n');
									QuickLog.LogInfo(shortcut);

									ps = ProcessStep.CreateCreateShortcut(parts[0], parts[0], shortcut, destinationDirectory);
									processSteps.Add(ps);
								}

								foreach (string appName in processScript.RunningApps)
								{
									// Entries are expected as "display name|process name", the
									// form AreAppsRunning splits on.
									LorritorInstallHelperForm.GetAppChecklist().Add(appName.Trim());
								}

								// Firewall entries take effect here while the plan is built,
								// before any step runs. An entry such as "Viewer|bin\viewer.exe"
								// authorizes Viewer for the folder path plus bin\viewer.exe, but
								// only if that file already exists; entries without exactly one
								// '|' are ignored.
								foreach (string firewallApp in processScript.FirewallApps)
								{
									string[] parts = firewallApp.Split('|');
									if (parts.Length == 2)
									{
										string applicationPath = destinationDirectory + System.IO.Path.DirectorySeparatorChar + parts[1];
										applicationPath = applicationPath.Trim();

										if (File.Exists(applicationPath))
										{
											// allow application in firewall for new install
											firewall.AuthorizeApplication(parts[0].Trim(), applicationPath);
										}
									}
								}
							}
						}
					}
					else
					{
						string destinationDirectory = LorritorInstallHelperForm.GetInstallDirectory() + System.IO.Path.DirectorySeparatorChar + ad.InstallFolder;

						// Uninstall ignores InstalledSuccessful, so every application with a
						// script gets its uninstall commands and shortcut deletions.
						if (!string.IsNullOrEmpty(ad.InstallScriptFileName))
						{
							string installScriptFileName = destinationDirectory + System.IO.Path.DirectorySeparatorChar + ad.InstallScriptFileName;

							if (File.Exists(installScriptFileName))
							{
								InstallationScript processScript = InstallationScript.Load(installScriptFileName);

								foreach (InstallCommand uninstallCommand in processScript.UninstallCommands)
								{
									ps = ProcessStep.CreateConsoleCommandStep(uninstallCommand.Name, uninstallCommand.Command, destinationDirectory);
									processSteps.Add(ps);
								}

								foreach (string shortcut in processScript.Shortcuts)
								{
									string[] parts = shortcut.Split('\n');
									
									QuickLog.LogInfo(shortcut);
									
									ps = ProcessStep.CreateDeleteShortcut(parts[0], parts[0], shortcut, destinationDirectory);
									processSteps.Add(ps);
								}

								foreach (string appName in processScript.RunningApps)
								{
									LorritorInstallHelperForm.GetAppChecklist().Add(appName.Trim());
								}


							}
						}

						// The folder removal follows that application's command and shortcut
						// steps, so they still run inside an existing directory; it is added even
						// when the application has no script.
						if (Directory.Exists(destinationDirectory))
						{
							ps = ProcessStep.CreateDeleteDirectoryStep("Delete Directory for " + ad.Name, destinationDirectory);
							processSteps.Add(ps);
						}
					}
				}

				// Cleared so a Cancel from an earlier activation does not abort this one.
				abortInstall = false;

				// Blocks the UI thread: AreAppsRunning shows a dialog on each pass while apps are
				// open, and the loop ends once none are running or the user cancels.
				do
				{
					// keep checking until they do what we want
				} 
				while (AreAppsRunning());

				if (!abortInstall)
				{
					processThread = new Thread(StartProcess);
					processThread.Name = "Running Script";
					processThread.Start();
				}
				else
				{
					DoProcessFailed();
				}
			}
			catch (Exception e)
			{
				// An exception while building the plan, such as a script that fails to load, ends
				// the program with exit code 1.
				QuickLog.LogError("Error processing script - " + e.Message);

				// something major happened, warn the user and bomb out
				MessageBox.Show("An unrecoverable error occurred.\n\n" + e.Message);
				LorritorInstallHelperForm.SetProgramExit(1);
				Application.Exit();
			}
		}

		/// <summary>
		/// run through each operation in the processSteps list and execute it.
		/// if a step fails processing then stop and notify the parent control 
		/// what happened.
		/// Pause states or cancel states will delay or abort otherwise.
		/// </summary>
		public virtual void StartProcess()
		{
			bool	result = true;
			failureReported = false;

			// The start event fires before any step runs, and progress is first reported as 0 of
			// the step count.
			DoProcessStart();

			int totalTransferred = 0;
			DoProcessProgress(processSteps.Count, totalTransferred);

			try
			{
				foreach (ProcessStep step in processSteps)
				{
					// The failure handler is attached just before the step runs, so a failure the
					// step raises reaches ps_ProcessFailed.
					step.ProcessFailed += new ProcessStep.processFailed(ps_ProcessFailed);

					step.StartProcess();
					// Progress counts completed steps: with four steps and a failure in the third,
					// the bar stops at 2 of 4 and the loop breaks without the pause checks.
					if (!step.CompletedSuccess)
					{
						result = false;
						// the process has failed
						break;
					}
					else
					{
						SetProgressLabelText("Running Script ... " + step.ToString());

						totalTransferred++;
						DoProcessProgress(processSteps.Count, totalTransferred);
					}

					// ProcessStatus is static, so pause and cancel are read only after a step
					// finishes and a running step is not interrupted by this loop; pause is polled
					// every 500 ms.
					while (ProcessStep.ProcessStatus == ProcessStep.ProcessStepStatus.Paused)
					{
						System.Threading.Thread.Sleep(500);
					}

					// has asked to cancel the process
					if (ProcessStep.ProcessStatus == ProcessStep.ProcessStepStatus.Cancelled)
					{
						result = false;
						break;
					}

					System.Threading.Thread.Sleep(500);
				}

				// A failed or cancelled run reports failure here only if ps_ProcessFailed has not
				// already done so.
				if (result)
				{
					DoProcessCompleted(true);
				}
				else if (!failureReported)
				{
					// the process has failed
					DoProcessFailed();
				}
			}
			catch (Exception e)
			{
				// An exception from a step is logged and treated as a failed run.
				QuickLog.LogError("Error running script - " + e.Message);
				
				// the process has failed
				DoProcessFailed();
			}
		}

		#endregion

		#region Utils

		/// <summary>
		/// Lists each "display|process" checklist entry whose process is running, so "Editor |
		/// editor" shows as "Editor (editor)". Returns true only when something is running and the
		/// user chose OK to retry; Cancel sets abortInstall and returns false.
		/// </summary>
		private bool AreAppsRunning()
		{
			bool openedApps = false;
			string text = "";

			foreach (string a in LorritorInstallHelperForm.GetAppChecklist())
			{
				string[] tempArray = a.Split('|');

				if (tempArray.Length == 2)
				{
					if (IsProcessOpen(tempArray[1].Trim()))
					{
						text += tempArray[0].Trim() + " (" + tempArray[1].Trim() + ")\n";
					}
				}
			}

			if (text.Length > 0)
			{
				text = "The following applications are running and need to be closed" +
					"\nbefore installation can continue.\n\n" + text + "\nOK to try again" +
					"\n\nCancel to exit the installation.";

				if (MessageBox.Show(text, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				{
					abortInstall = true;
				}
				else
				{
					openedApps = true;
				}
			}

			return openedApps;
		}

		public bool IsProcessOpen(string name)
		{
			//here we're going to get a list of all running processes on
			//the computer (by name: under Mono, ProcessName throws for one that has just exited)
			foreach (Process clsProcess in Process.GetProcessesByName(name))
			{
				if (clsProcess.ProcessName.ToLower() == name.ToLower())
				{
					//the running process name matches the given
					//process name. The process is running.
					return true;
				}
			}
			//since we made it this far the process is not running. return false.
			return false;

		}

		public bool InstallMode
		{
			set
			{
				installMode = value;
			}
			get
			{
				return installMode;
			}
		}

		#endregion

		#region Event Receivers

		/// <summary>
		/// Can be raised together with the failed-step break in StartProcess, which then skips its
		/// own failure call, so the failure path runs once for one step.
		/// </summary>
		private void ps_ProcessFailed(ProcessStep processStep)
		{
			MessageBox.Show("Processing failed");

			failureReported = true;
			DoProcessFailed();
		}

		private void InstallerScriptCtrl_ProcessStart()
		{
			QuickLog.LogInfo("Script Started");

			SetProgressLabelText("Processing ... ");

			Application.DoEvents();
			System.Threading.Thread.Sleep(100);
			Application.DoEvents();
			System.Threading.Thread.Sleep(100);
			Application.DoEvents();

			SetProcessCountProgressBarValues(processSteps.Count, 0, currentStep);
			currentStep++;
		}

		private void InstallerScriptCtrl_ProcessProgress(long totalSize, long totalTransferred)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(100);
			Application.DoEvents();
			System.Threading.Thread.Sleep(100);
			Application.DoEvents();

			// A negative total shows a full bar (1 of 1); otherwise the counts are cast to int, so
			// (5, 2) sets Maximum 5 and Value 2.
			if (totalSize < 0)
			{
				SetProcessCountProgressBarValues(1, 0, 1);
			}
			else
			{
				SetProcessCountProgressBarValues((int)totalSize, 0, (int)totalTransferred);
			}
		}

		private void InstallerScriptCtrl_ProcessCompleted(bool forward)
		{
			SetProgressLabelText("Processing Complete for ... ");
			QuickLog.LogInfo("Completed");

			Application.DoEvents();
			System.Threading.Thread.Sleep(500);
			Application.DoEvents();
			System.Threading.Thread.Sleep(500);
			Application.DoEvents();

			// Emptying the plan lets a later ActivateControl start from a fresh list instead of
			// repeating these steps.
			this.processSteps.Clear();
		}

		private void InstallerScriptCtrl_ProcessFailed()
		{
			MessageBox.Show("Processing failed");

			DoProcessFailed();
		}

		#endregion

		#region Control Code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.progressLabel = new System.Windows.Forms.Label();
			this.processCountProgressBar = new System.Windows.Forms.ProgressBar();
			this.infoLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressLabel
			// 
			this.progressLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.progressLabel.Location = new System.Drawing.Point(0, 23);
			this.progressLabel.Name = "progressLabel";
			this.progressLabel.Size = new System.Drawing.Size(273, 80);
			this.progressLabel.TabIndex = 17;
			this.progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// processCountProgressBar
			// 
			this.processCountProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.processCountProgressBar.Location = new System.Drawing.Point(0, 103);
			this.processCountProgressBar.Name = "processCountProgressBar";
			this.processCountProgressBar.Size = new System.Drawing.Size(273, 23);
			this.processCountProgressBar.TabIndex = 15;
			// 
			// infoLabel
			// 
			this.infoLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.infoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.infoLabel.Location = new System.Drawing.Point(0, 0);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(273, 23);
			this.infoLabel.TabIndex = 14;
			this.infoLabel.Text = "Running Installation Script";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// InstallScriptCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.progressLabel);
			this.Controls.Add(this.processCountProgressBar);
			this.Controls.Add(this.infoLabel);
			this.Name = "InstallScriptCtrl";
			this.Size = new System.Drawing.Size(273, 126);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
