namespace Lorritor.Installation.SyveNor
{
    /// <summary>
    /// Interface that defines the forms navigation
    /// back and next buttons methods and operations
    /// </summary>
    public interface IFormNavigation
    {
        void UpdateNextBackButtons();
        bool IsInitialInstall();
        bool IsCurrentlyInstalled();
        ApplicationConfiguration GetCurrentApplicationConfiguration();
        string GetInstallDirectory();
        System.Collections.ArrayList GetAppChecklist();
        /// <summary>
        /// Receives the three entered verification values; the results are read back through
        /// GetVipValid, GetVvValid and GetMmValid.
        /// </summary>
        void UpdateApplicationAuthorizationFlags(string verifyIpAddress, string verifyExtension, string verifyPassword);
        bool GetVipValid();
        bool GetVvValid();
        bool GetMmValid();
        void SetProgramExit(int exitReturn);
    }

}
