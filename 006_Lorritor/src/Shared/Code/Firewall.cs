using System;
using System.Diagnostics;
using NetFwTypeLib;

namespace Lorritor.Shared.Code
{
    /// <summary>
    /// Adds programs to the Windows Firewall's authorized applications (HNetCfg.FwMgr), so that
    /// they may accept connections.
    /// </summary>
    public class Firewall
    {
        private INetFwMgr manager = null;

        public Firewall()
        {
            try
            {
                manager = new NetFwMgrClass();
            }
            catch (Exception e)
            {
                Trace.WriteLine("Windows Firewall not available - " + e.Message);
            }
        }

        /// <summary>
        /// Authorizes the program at path under the given name; false if the firewall refused it.
        /// </summary>
        public bool AuthorizeApplication(string name, string path)
        {
            try
            {
                INetFwAuthorizedApplication application = new NetFwAuthorizedApplicationClass();
                application.Name = name;
                application.ProcessImageFileName = path;
                application.Enabled = true;

                manager.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(application);
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Unable to authorize " + path + " in the firewall - " + e.Message);
                return false;
            }
        }
    }
}
