using System;
using System.Windows.Forms;

namespace Lorritor.Applications.TelveDex
{
    static class Program
    {
        /// <summary>
        /// The LogViewerForm constructor does all the start-up work.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new LogViewerForm());
        }
    }
}
