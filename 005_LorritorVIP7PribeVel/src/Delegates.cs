using System;
using System.Windows.Forms;
using Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging;

namespace Lorritor.VIP7.PribeVel
{
    /// <summary>Opens a chat with the contact (ContactCtrl.Chat).</summary>
    internal delegate void ChatEventHandler(LorritorInstantMessagingContactRow contact);

    /// <summary>Selects the pressed tile (ContactCtrl.SelectCtrl).</summary>
    internal delegate void SelectionEventHandler(ContactCtrl contactCtrl);

    /// <summary>Sorts the tiles; sender is the clicked sort menu item (ContactCtrl.SortByOption).</summary>
    internal delegate void SortByOptionHandler(object sender, EventArgs e);

    /// <summary>Calls the contact's extension (PopupFrm.Call).</summary>
    internal delegate void CallEventHandler(LorritorInstantMessagingContactRow contact);

    /// <summary>Starts dragging the pressed tile (ContactCtrl.DragCtrl).</summary>
    internal delegate void DragCtrlEventHandler(ContactCtrl contactCtrl, MouseEventArgs e);

    /// <summary>What SearchDlg searches the contacts by.</summary>
    public enum SearchOptions
    {
        ByExt,
        ByName
    }
}
