using System;
using System.Windows.Forms;

namespace Lorritor.Installation.SyveNor
{
    static class Program
    {
        /// <summary>
        /// Runs the wizard and returns the exit code it set.
        /// </summary>
        [STAThread]
        static int Main()
        {
            Application.Run(new LorritorInstallHelperForm());
            return LorritorInstallHelperForm.GetProgramExit();
        }
    }
}
