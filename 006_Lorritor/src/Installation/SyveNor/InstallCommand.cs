namespace Lorritor.Installation.SyveNor
{
    /// <summary>
    /// One console command of an installation script (an InstallCommand or UninstallCommand
    /// element): a name shown while it runs and the command line itself.
    /// </summary>
    public class InstallCommand
    {
        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string command = "";
        public string Command
        {
            get { return command; }
            set { command = value; }
        }
    }
}
