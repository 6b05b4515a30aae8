using System;
using System.Drawing;
using System.Windows.Forms;

using Lorritor.CoreServices.ElroZo.Tapi;

namespace Lorritor.Applications.BrireNia.TestControls
{
  public partial class NspMessageView : UserControl
  {
    private const int WM_SETREDRAW = 0x0B;
    private const int WM_GETFIRSTVISIBLELINE = 0xCE;
    private const int EM_LINESCROLL = 0xB6;

    /// <summary>
    /// Pinvoke method. Sends message specified by msg
    /// to window specified by hwnd
    /// </summary>
    [System.Runtime.InteropServices.DllImport("USER32.DLL")]
    static extern Int32 SendMessage(
      IntPtr hwnd,
      Int32 msg,
      IntPtr wParam,
      IntPtr lParam);

    /// <summary>
    /// generate Win32 messages
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32",
      EntryPoint = "SendMessage", ExactSpelling = false, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, ref Point pt);
    /// <summary>
    /// Int overload used by every call here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32",
      EntryPoint = "SendMessage", ExactSpelling = false, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);


    [System.Runtime.InteropServices.DllImport("user32",
      EntryPoint = "PostMessage", ExactSpelling = false, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    static extern int PostMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

    public NspMessageView()
    {
      InitializeComponent();
    }

    private void NspMessageView_Load(object sender, EventArgs e)
    {
      UpdatedConnection();
    }

    /// <summary>
    /// Called to output text lines to the output display widget
    /// </summary>
    public void TextOutput(string textOutput)
    {
      // ====================================================================
      // Saving and restoring the scroll position and selection. 
      // Stop the redrawing of the window, SendMessage will cause a repaint 
      // with each message.  When we are done, we restore the redrawing and 
      // invalidate the window so that it is repainted.

      SendMessage(autoScrollRichTextBox.Handle, WM_SETREDRAW, 0, 0);

      // ====================================================================
      // Two conditions are present:
      // 1. the position indicator is in view at the bottom of the output area.
      // In this case the indicator position will be moved with the new text.
      // 2. The user has paused the scroll - by selecting the text, in which 
      // case the selection and scroll position will be maintained.

      bool goToEnd = false;
      int saveStart = 0;
      int saveLength = 0;

      // The caret at the very end with nothing selected means the user is following the tail. Any
      // other caret or selection is treated as a pause that must survive the new text.
      if ((autoScrollRichTextBox.SelectionStart == autoScrollRichTextBox.Text.Length) &&
          autoScrollRichTextBox.SelectionLength == 0)
      {
        // gotoEnd update remains when text is added
        goToEnd = true;
      }
      else
      {
        // no gotoEnd, save selection and scroll position 
        // rich text editor will go to selection
        saveStart = autoScrollRichTextBox.SelectionStart;
        saveLength = autoScrollRichTextBox.SelectionLength;
      }

      // save scroll position
      int saveFirstVisibleLine = GetFirstVisibleLine();

      // put the text away
      autoScrollRichTextBox.Text += textOutput + "\r\n";

      // update the scroll position
      if (goToEnd)
      {
        // set scroll to the end
        autoScrollRichTextBox.SelectionStart = autoScrollRichTextBox.Text.Length;
        autoScrollRichTextBox.ScrollToCaret();
      }
      else
      {
        // set scroll back to saved position
        autoScrollRichTextBox.SelectionStart = saveStart;
        autoScrollRichTextBox.SelectionLength = saveLength;
        // Read only after the selection is set, because setting it can scroll the box.
        int currentFirstVisibleLine = GetFirstVisibleLine();
        // The view jumped to the restored selection, so scroll by the difference to get the saved
        // top line back. For example, if the saved top line is 40 and it is now 10, this scrolls
        // down 30 lines.
        LineScroll(saveFirstVisibleLine - currentFirstVisibleLine);
      }

      // reset the redraw and update the display
      SendMessage(autoScrollRichTextBox.Handle, WM_SETREDRAW, 1, 0);
      // Redraw was off while the text changed, so force a full repaint now.
      autoScrollRichTextBox.Invalidate();
    }

    public void ToggleWordWrap()
    {
      if (autoScrollRichTextBox.WordWrap == true)
        autoScrollRichTextBox.WordWrap = false;
      else
        autoScrollRichTextBox.WordWrap = true;
    }

    public void GotoTop()
    {
      autoScrollRichTextBox.SelectionStart = 0;
      autoScrollRichTextBox.ScrollToCaret();
    }

    /// <summary>
    /// Putting the caret one character short of the end makes the end-of-text test in TextOutput
    /// fail, so new lines no longer drag the view down. On empty text only the scroll is done.
    /// </summary>
    public void StopScroll()
    {
      // Move to the last character, before the final carriage return
      if (autoScrollRichTextBox.Text.Length > 0)
        autoScrollRichTextBox.SelectionStart = autoScrollRichTextBox.Text.Length-1;
      autoScrollRichTextBox.ScrollToCaret();
    }

    public void GotoBottom()
    {
      // With the caret at the end, TextOutput follows new text again.
      autoScrollRichTextBox.SelectionStart = autoScrollRichTextBox.Text.Length;
      autoScrollRichTextBox.ScrollToCaret();
    }

    private void clearTextToolStripButton_Click(object sender, EventArgs e)
    {
      // Clearing leaves the caret at 0, which equals the empty length, so following resumes.
      autoScrollRichTextBox.Clear();
    }

    private void moveTopToolStripButton_Click(object sender, EventArgs e)
    {
      GotoTop();
    }

    private void stopScrollToolStripButton_Click(object sender, EventArgs e)
    {
      StopScroll();
    }

    private void moveBottomToolStripButton_Click(object sender, EventArgs e)
    {
      GotoBottom();
    }

    private void autoScrollRichTextBox_EnabledChanged(object sender, EventArgs e)
    {
      UpdatedConnection();
    }

    private void activeToolStripButton_Click(object sender, EventArgs e)
    {
      // Toggling Enabled raises EnabledChanged, which subscribes or unsubscribes the handler.
      autoScrollRichTextBox.Enabled = !autoScrollRichTextBox.Enabled;
    }

    int LineScroll(int lines)
    {
      // wParam 0 gives no horizontal scroll. A positive count scrolls down and a negative one
      // scrolls up.
      return SendMessage(autoScrollRichTextBox.Handle, EM_LINESCROLL, 0, lines);
    }

    int GetFirstVisibleLine()
    {
      return SendMessage(autoScrollRichTextBox.Handle, WM_GETFIRSTVISIBLELINE, 0,0);
    }

    // delegate used for Invoke - thread safety
    private delegate void TextOutputUpdate(string textOutput);

    private void OnTextOutput(string textOutput)
    {
      TextOutput(" - " + textOutput);
    }

    /// <summary>
    /// Updates the VSP to connect with the TAPI NSP if active is true
    /// </summary>
    void UpdatedConnection()
    {
      // The box's Enabled flag doubles as the listening switch. Removing works with a new delegate
      // because delegates on the same target and method compare equal.
      if (autoScrollRichTextBox.Enabled)
      {
        // vsp
        ElroZoTapi.VspMessageEvent += 
          new VspMessageEventHandler(ElroZoTapi_VspMessageEvent);

        // completed
        activeToolStripButton.Checked = true;
      }
      else
      {
        // vsp
        ElroZoTapi.VspMessageEvent -= 
          new VspMessageEventHandler(ElroZoTapi_VspMessageEvent);

        // completed
        activeToolStripButton.Checked = false;
      }
    }

    /// <summary>
    /// Invoke runs the update on the control's UI thread and blocks the caller until it returns.
    /// </summary>
    void ElroZoTapi_VspMessageEvent(VspMessageEventArgs vspMessageEventArg)
    {
      TextOutputUpdate textOutputUpdate = new TextOutputUpdate(OnTextOutput);

      // notify the output window
      Invoke(textOutputUpdate, new object[] { vspMessageEventArg.VspMessage.ToString() });
    }
  }
}
