using System.Windows.Forms;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    /// <summary>
    /// enums for the client to indicate an action
    /// </summary>
    public enum StationProgrammingAction
    {
        ApplyButton,
        OKButton,
        RevertButton,
        CancelButton
    }

    /// <summary>
    /// sender is the Windows Forms control that raised the action.
    /// </summary>
    public delegate void StationProgrammingActionHandler(System.Windows.Forms.Control sender, StationProgrammingAction action);
}
