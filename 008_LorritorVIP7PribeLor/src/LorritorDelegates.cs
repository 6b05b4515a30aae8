namespace Lorritor.VIP7.PribeLor
{
    #region Delegates

    /// <summary>
    /// The handler supplies the DSS key instead of receiving one.
    /// </summary>
    public delegate Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSKey GetTreeSelectionEventHandler();
    
    /// <summary>
    /// Both update callbacks take a whole consoles set, not a single key.
    /// </summary>
    public delegate void UpdateButtonEventHandler( Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSConsoles consoles);
    
    public delegate void UpdateUndoButtonEventHandler(Lorritor.CoreServices.ElroZo.Tapi.DSSKeys.LorritorDSSConsoles consoles);
    
    /// <summary>
    /// Raised by EntryExitSettingsView for its host to show the extension selection.
    /// </summary>
    public delegate void DisplayExtensionSelectionHandler();
    
    #endregion
}
