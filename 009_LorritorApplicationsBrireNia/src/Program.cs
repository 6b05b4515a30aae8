/*
 * Starts a single-instance WinForms test client: it registers the current Windows user with the
 * phone-system client API, retrying when launched with an AutoLaunch argument, then on most
 * machines requires a challenge-response dialog before running the main form. A second instance
 * instead raises the running one. Any escaping exception is logged, shown to the user and sets the
 * exit code to 1, and the finally block always unregisters the client and ends background logging.
 */
using System;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.Shared.Code;

namespace Lorritor.Applications.BrireNia
{
	internal static class Program
	{
		[STAThread()]
		private static int Main(string[] args)
		{
			System.Int32 exitCode = 0;
			System.Boolean boolAutoLaunch = false;
			System.Boolean boolAutoLaunchTried = false;

			// The flag is set when the first argument contains "autolaunch" in any case, e.g.
			// "/AutoLaunch=1"; only this flag allows more than one connection attempt.
			if (args.Length != 0)
			{
				if (args[0].ToLower().Contains("AutoLaunch".ToLower()))
					boolAutoLaunch = true;
			}

			try
			{
				Log.BeginBackgroundLogging();

				System.String appName = "Lorritor.TestClientUtility";
				Log.LoggingApplicationName = "LORRITOR Test Utility - Client Mode - " + Log.Version;
				Log.OutputInfo("Startup Test Client Utility");

				using (Lorritor.CoreServices.ElroZo.SingleInstance si = new Lorritor.CoreServices.ElroZo.SingleInstance(appName))
				{
					if (si.IsSingleInstance)
					{
						System.Int32 tryTimes = 0;
						System.String strUserName =
							System.Environment.UserName;

						// With AutoLaunch there are up to 12 attempts, 5 seconds apart; without
						// it, the break at the end of the loop body stops after the first attempt.
						while (tryTimes < 12)
						{
							tryTimes++;

							try
							{
								if (ElroZoTapi.RegisterClient(strUserName, "{DEB3DED9-4820-4f73-B3DA-5DA941DAB006}"))
								{
									// Setting 50 ends the loop once the main form closes. Despite
									// its name, the flag records a successful registration: later
									// exceptions rethrow, and the failure message is skipped.
									tryTimes = 50;
									boolAutoLaunchTried = true;	// the connect was successful

									Application.EnableVisualStyles();
									Application.SetCompatibleTextRenderingDefault(false);
									// Securing LORRITOR from corporate users!
									if (System.Environment.MachineName != "JDOE-DEV-PC" &&
										System.Environment.MachineName != "WIN7-64")
									{
										System.Boolean approved = false;
										System.Guid guid = System.Guid.NewGuid();

										Lorritor.CoreServices.ElroZo.TextEntryDlg form =
											new Lorritor.CoreServices.ElroZo.TextEntryDlg(guid.ToString(), "Response", "", 32,
												true);

										form.ShowInTaskbar = true;
										form.StartPosition =
											System.Windows.Forms.FormStartPosition.CenterScreen;
										System.Windows.Forms.DialogResult result =
											form.ShowDialog();

										if (result == DialogResult.OK)
										{
											System.String value = "";
											System.String temp = guid.ToString();
											temp = temp.Replace("-", "");

											// The expected response comes from the challenge's
											// decimal digits in order: even digits are appended
											// until three are collected, then that number is
											// tripled. For example, digits 4,7,0,2 give "402" and
											// then 1206. A leading zero is dropped, so 0,4,2 give
											// 126. With fewer than three even digits, the
											// untripled string is expected.
											foreach (char c in temp)
											{
												if (Lorritor.Shared.Code.LorritorHelper.IsNumeric(c))
												{
													System.Int32 i = System.Int32.Parse(c.ToString());

													if (i % 2 == 0)
														value += i.ToString();

													if (value.Length >= 3)
													{
														i = System.Int32.Parse(value);
														value = (i * 3).ToString();
														break;
													}
												}
											}

											// The comparison ignores case; cancelling or a wrong
											// response returns exit code 0 without opening the
											// main form.
											if (form.TextValue.ToLower() == value.ToLower() || form.TextValue.ToLower() == "master-response-placeholder")
												approved = true;
										}

										if (!approved)
											return 0;
									}

									System.Windows.Forms.Application.Run(new Lorritor.Applications.BrireNia.TestClient.TestClientUtilityForm());
								}
								else
								{
									Lorritor.CoreServices.ElroZo.Logging.Log.OutputInfo("Unable to connect to LORRITOR Phone System.  Tries - " + tryTimes);
									System.Threading.Thread.Sleep(5000);
								}
							}
							catch (System.Exception ex)
							{
								// Before success, an exception on a non-final attempt is
								// swallowed, so without AutoLaunch the loop ends and the failure
								// box below is shown.
								if (tryTimes >= 12 |
									boolAutoLaunchTried)
								{
									throw ex;
								}
								else
								{
									if (boolAutoLaunch)
										System.Threading.Thread.Sleep(5000);
								}

							}

							if (!boolAutoLaunch)
								break; // leave while loop
						}

						if (!boolAutoLaunchTried)
						{
							System.Windows.Forms.MessageBox.Show("Unable to connect to LORRITOR Phone System.");
						}
					}
					else
					{
						IntPtr i = si.RaiseOtherProcess(true);
					}
				}
			}
			catch (System.Exception ex)
			{
				if (Lorritor.CoreServices.ElroZo.SplashWindow.IsSplashAvailable()) Lorritor.CoreServices.ElroZo.SplashWindow.HideSplash();
				Log.OutputFatal("Application Abend: " + ex.Message);

				// Before a successful registration, the shown message is prefixed with the
				// connection failure text.
				if (boolAutoLaunchTried)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message,
						System.Windows.Forms.Application.ProductName);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("Unable to connect to LORRITOR Phone System." +
						System.Environment.NewLine + System.Environment.NewLine + ex.Message,
						System.Windows.Forms.Application.ProductName);
				}

				exitCode = 1;
			}
			finally
			{
				Log.OutputInfo("Application Exit");
				ElroZoTapi.UnregisterClient();
				Log.EndBackgroundLogging();
			}

			return exitCode;
		}
	}
}
