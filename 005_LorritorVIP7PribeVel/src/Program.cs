/*
 * Entry point: it starts background logging and allows only one running copy, where a second copy
 * brings the first forward. It then registers with the telephony service and shows the login
 * dialog before the main window. Any exception is logged as fatal and shown with a message that
 * depends on whether registration succeeded, and the exit code becomes 1. The finally block
 * unregisters and stops logging on every path, including when registration never took place.
 */
using System;
using System.Windows.Forms;

using Lorritor.CoreServices.ElroZo;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.VIP7.PribeVel
{
    static class Program
    {
        /// <summary>
        /// Logging, one instance, registration with the core telephony service, then the login
        /// and the main window.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            int exitCode = 0;
            // Selects the error text in the catch: a general error after registration, a
            // connection error before it.
            bool registered = false;

            try
            {
                Log.BeginBackgroundLogging();

                Log.LoggingApplicationName = "LORRITOR Talk - " + Log.Version;
                Log.OutputInfo("Startup LORRITOR Talk");

                using (SingleInstance single = new SingleInstance("Lorritor.PribeVel"))
                {
                    if (single.IsSingleInstance)
                    {
                        // If registration fails, the user is told and the exit code stays 0.
                        if (ElroZoTapi.RegisterClient(Environment.UserName, "{B0BD49C4-17E3-4E2B-9F54-F84979D156EC}"))
                        {
                            registered = true;
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);

                            // MainChatForm reads LoginFrm.loginExtension, so it is created only
                            // after a login that ends with OK.
                            if (new LoginFrm().ShowDialog() == DialogResult.OK)
                            {
                                Application.Run(new MainChatForm());
                            }
                        }
                        else
                        {
                            Log.OutputError("Unable to connect to LORRITOR Phone System.");
                            MessageBox.Show("Unable to connect to LORRITOR Phone System.");
                        }
                    }
                    else
                    {
                        // This copy then falls through to the finally block and exits with 0.
                        single.RaiseOtherProcess(true);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.OutputFatal("Application Abend: " + ex.Message + " - " + ex.StackTrace);
                if (registered)
                {
                    MessageBox.Show(ex.Message, Application.ProductName);
                }
                else
                {
                    MessageBox.Show("Unable to connect to LORRITOR Phone System." + Environment.NewLine + Environment.NewLine + ex.Message,
                        Application.ProductName);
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
