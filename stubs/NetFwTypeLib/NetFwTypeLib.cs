// Stands in for NetFwTypeLib, the interop library of the Windows Firewall COM API (hnetcfg.dll,
// HNetCfg.FwMgr), which 006's Firewall uses to let an installed program through the firewall.
// Only the members used. The authorized applications are kept in memory for the whole process, as
// the firewall's own list; Add replaces an entry with the same program path, as the firewall does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace NetFwTypeLib
{
    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        string ProcessImageFileName { get; set; }
        bool Enabled { get; set; }
    }

    public interface INetFwAuthorizedApplications : IEnumerable
    {
        int Count { get; }
        void Add(INetFwAuthorizedApplication app);
        INetFwAuthorizedApplication Item(string imageFileName);
    }

    public interface INetFwProfile
    {
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
    }

    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
    }

    public class NetFwAuthorizedApplicationClass : INetFwAuthorizedApplication
    {
        public string Name { get; set; }
        public string ProcessImageFileName { get; set; }
        public bool Enabled { get; set; }
    }

    public class NetFwMgrClass : INetFwMgr, INetFwPolicy, INetFwProfile, INetFwAuthorizedApplications
    {
        private static readonly Dictionary<string, INetFwAuthorizedApplication> applications =
            new Dictionary<string, INetFwAuthorizedApplication>(StringComparer.OrdinalIgnoreCase);

        public INetFwPolicy LocalPolicy { get { return this; } }
        public INetFwProfile CurrentProfile { get { return this; } }
        public INetFwAuthorizedApplications AuthorizedApplications { get { return this; } }

        public int Count
        {
            get { lock (applications) { return applications.Count; } }
        }

        public void Add(INetFwAuthorizedApplication app)
        {
            lock (applications) { applications[app.ProcessImageFileName] = app; }
        }

        // Throws for a program that is not in the list, like the COM collection.
        public INetFwAuthorizedApplication Item(string imageFileName)
        {
            lock (applications) { return applications[imageFileName]; }
        }

        public IEnumerator GetEnumerator()
        {
            lock (applications) { return new List<INetFwAuthorizedApplication>(applications.Values).GetEnumerator(); }
        }
    }
}
