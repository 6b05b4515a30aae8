/*
 * Implements a setup-wizard step that looks for phone-system cabinets on the network and collects
 * a cabinet IP address, a phone extension and a password. ActivateControl clears the shared lists,
 * then runs StartProcess on a worker thread and waits for it to finish. StartProcess calls the
 * native library, and parseNspDiscoveryXmlInfo turns its XML reply into name and address pairs in
 * two static lists. Back on the UI thread, those pairs fill the list view. Key handlers limit what
 * can be typed, and checkValidIpExtensionPassword re-reads the three text boxes after each change;
 * MoveNext later uses those values. VerifyExtensionPassword is a static helper that asks the
 * native library to check an extension and password and parses the XML it returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace Lorritor.Installation.SyveNor
{
  public class NspDiscoveryCtrl : ProcessCtrl
  {
    /// <summary>
    /// The numeric values matter: VerifyExtensionPassword converts the chosen member to an int and
    /// passes it unchanged to the native validation call.
    /// </summary>
    public enum AppType
    {
      Invalid = 0,
      Vip = 1,
      VideoViewer = 2,
      MediaManager = 3
    }

    public delegate void discoveryFound();
    public delegate void discoveryNotFound();

    /// <summary>
    /// Handler chains behind the DiscoveryFound and DiscoveryNotFound events; StartProcess invokes
    /// them on the worker thread.
    /// </summary>
    private discoveryFound discoveryFoundHandler = null;
    private discoveryNotFound discoveryNotFoundHandler = null;

    /// <summary>
    /// These static lists are shared by every instance. They are cleared in ActivateControl, filled
    /// by the worker thread during parsing, and read only after the thread is joined. Index i of
    /// one list pairs with index i of the other.
    /// </summary>
    private static ArrayList nspNameList = new ArrayList();
    private static ArrayList nspIpAddressList = new ArrayList();

    /// <summary>
    /// Worker running StartProcess. CancelProcess reads it, so CancelProcess expects
    /// ActivateControl to have run at least once.
    /// </summary>
    protected Thread processThread;

    private IContainer components;
    private Panel phonePanel;
    private TextBox passwordTextBox;
    private TextBox extensionTextBox;
    private Label passwordLabel;
    private Label extensionLabel;
    private Panel cabinetPanel;
    private Label statusText2Label;
    private Label statusText1Label;
    private Button searchAgainButton;
    private ListView cabinetListView;
    private ColumnHeader columnHeaderName;
    private ColumnHeader columnHeaderIpAddr;
    private Label ipAddressLabel;
    private TextBox ipAddressTextBox;

    /// <summary>
    /// Returns a pointer to an ANSI XML string describing the discovered cabinets; StartProcess
    /// converts it with Marshal.PtrToStringAnsi.
    /// </summary>
    [DllImport("ElroZoUtil.dll", EntryPoint = "LorritorDiscoverNsp")]
    static extern IntPtr LorritorDiscoverNsp();

    /// <summary>
    /// Returns a pointer to an ANSI XML string with root ExtVmValidation, which
    /// parseValidationXmlInfo reads.
    /// </summary>
    [DllImport("ElroZoUtil.dll", EntryPoint = "ValidateExtensionPassword")]
    static extern IntPtr ValidateExtensionPassword(StringBuilder nspAddress, StringBuilder extension, StringBuilder password, int applicationType);

    [DllImport("ElroZoUtil.dll", EntryPoint = "LorritorTestNsp")]
    static extern int LorritorTestNsp();

    /// <summary>
    /// Set only by checkValidIpExtensionPassword, which clears all three first and then fills them
    /// in as each check passes; the public properties expose them.
    /// </summary>
    private string ipAddress = "";
    private string extension = "";
    private string password = "";
    private AppType appType = AppType.Vip;

    /// <summary>
    /// Subscribes empty handlers so that both events always have at least one subscriber.
    /// </summary>
    public NspDiscoveryCtrl()
    {
      InitializeComponent();

      DiscoveryFound += NspDiscoveryCtrl_DiscoveryFound;
      DiscoveryNotFound += NspDiscoveryCtrl_DiscoveryNotFound;
    }

    /// <summary>
    /// Runs a full discovery pass and is also called again by the Search Again button. The inputs
    /// and navigation are disabled while the search runs, and DoEvents repaints the status text
    /// before the UI thread blocks. Because the thread is joined at once, this method does not
    /// return until discovery and parsing are done.
    /// </summary>
    public override void ActivateControl()
    {
      searchAgainButton.Visible = false;

      cabinetPanel.Enabled = false;
      phonePanel.Enabled = false;
      AllowNextButton = false;
      AllowBackButton = false;

      statusText1Label.Text = "Searching for LORRITOR Phone Systems...please wait...";
      statusText2Label.Visible = false;
      cabinetListView.Items.Clear();
      nspNameList.Clear();
      nspIpAddressList.Clear();
      Application.DoEvents();

      // Marks the step as running before the worker starts; StartProcess then calls
      // DoProcessStart, and DoProcessFailed if an exception occurs.
      ProcessStep.ProcessStatus = ProcessStep.ProcessStepStatus.Running;

      processThread = new Thread(new ThreadStart(this.StartProcess));
      processThread.Name = "Cabinet Discovery";
      processThread.Start();
      // Join blocks the UI thread, so the static lists are complete, with no concurrent writes,
      // when the code below reads them.
      processThread.Join();

      searchAgainButton.Visible = true;
      cabinetPanel.Enabled = true;
      phonePanel.Enabled = true;
      Application.DoEvents();

      // First try looking for NSP's via DISCOVERY
      if (nspNameList.Count > 0 && nspNameList.Count == nspIpAddressList.Count)
      {
        for (int i = 0; i < nspNameList.Count; i++)
        {
          string nspName = (string)nspNameList[i];
          string nspAddress = (string)nspIpAddressList[i];
          addToNspList(nspName, nspAddress);
        }

        // Automatically select the cabinet
        if (cabinetListView.Items.Count == 1)
        {
          // Automatically select the only item we found
          cabinetListView.Items[0].Selected = true;
          cabinetPanel.Enabled = false;
        }
      }

      // Status wording by count: 0 gives "No Cabinets Found.", 1 gives "1 Cabinet Found.", and 3
      // gives "3 Cabinets Found.".
      if (cabinetListView.Items.Count <= 0)
      {
        statusText1Label.Text = "No Cabinets Found.";
      }
      else if (cabinetListView.Items.Count == 1)
      {
        statusText1Label.Text = "1 Cabinet Found.";
      }

      if (cabinetListView.Items.Count > 1)
      {
        statusText1Label.Text = cabinetListView.Items.Count.ToString() + " Cabinets Found.";
      }

      statusText2Label.Visible = true;

      // Check to see if button should be enabled.
      String message;
      // Called only for its side effects: it refreshes the stored values and the Next and Back
      // button flags. The message is discarded.
      checkValidIpExtensionPassword(out message);

      Application.DoEvents();
    }

    public override bool MovePrevious()
    {
      DoProcessCompleted(false);
      return true;
    }

    /// <summary>
    /// Returns true on every path. If the user answers No to either prompt, the method returns
    /// before DoProcessCompleted, so the step does not complete. When the first check fails and the
    /// user chooses to continue, result is false and the authorization prompt below is skipped.
    /// </summary>
    public override bool MoveNext()
    {
      // Validate if there is Ip, Extension, and Password
      String message;
      bool result = true;

      if (!checkValidIpExtensionPassword(out message))
      {
        // An error was reported.
        result = false;
        string displayMessage = "The following error was reported.\n\n" + message + "\nDo you wish to continue anyway?";
        if (MessageBox.Show(displayMessage, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
        {
          return true;
        }
      }

      // Figure out Application flags for who can use this extension and password
      LorritorInstallHelperForm.UpdateApplicationAuthorizationFlags(ipAddress, extension, password);

      // Validate the application flags for this install machine can work with this extension and password
      if (result && !LorritorInstallHelperForm.GetVipValid() && !LorritorInstallHelperForm.GetVvValid() && !LorritorInstallHelperForm.GetMmValid())
      {
        const string displayMessage = "The following error was reported for one of the following reasons:.\n\n- Unable to verify extension and password\n- Extension is not authorized for this application(s).\n\nDo you wish to continue?";
        if (MessageBox.Show(displayMessage, Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
        {
          return true;
        }
      }

      DoProcessCompleted(true);
      return true;
    }

    /// <summary>
    /// Returns true if the worker was not running or Abort was called without throwing. It returns
    /// false if anything in the try throws, including when processThread was never created.
    /// </summary>
    public override bool CancelProcess()
    {
      bool result = false;

      try
      {
        if (processThread.IsAlive)
        {
          processThread.Abort();
        }
        result = true;
      }
      catch
      {

      }

      return result;
    }

    public string IpAddress { get { return ipAddress; } }
    public string Extension { get { return extension; } }
    public string Password { get { return password; } }

    private void cabinetListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
      // MultiSelect is false, so at most one item is selected. SubItems[1] is the IP Address
      // column added by addToNspList. Deselection leaves the text box unchanged.
      if (cabinetListView.SelectedItems.Count == 1)
      {
        ListViewItem item = cabinetListView.SelectedItems[0];
        ipAddressTextBox.Text = item.SubItems[1].Text;
      }

      // Check to see if button should be enabled.
      String message;
      checkValidIpExtensionPassword(out message);
    }

    /// <summary>
    /// With an empty box, only digits 1 to 6 are accepted as the first character; after that, any
    /// digit is accepted. Code 127 and every code up to 13, such as backspace and Enter, always
    /// pass. This rule depends on the text length, not on the caret position.
    /// </summary>
    private void extensionTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (extensionTextBox.Text.Length > 0)
      {
        if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 127 || e.KeyChar <= 13)
        {
          return;
        }
        // Marking the key handled stops the TextBox from inserting the character.
        e.Handled = true;
      }
      else
      {
        if ((e.KeyChar >= '1' && e.KeyChar <= '6') || e.KeyChar == 127 || e.KeyChar <= 13)
        {
          return;
        }
        e.Handled = true;
      }
    }

    /// <summary>
    /// Key-up events re-run validation so that the stored values track every edit.
    /// </summary>
    private void extensionTextBox_KeyUp(object sender, KeyEventArgs e)
    {
      // Check to see if button should be enabled.
      String message;
      checkValidIpExtensionPassword(out message);
    }

    /// <summary>
    /// The password box accepts only digits plus codes 127 and those up to 13.
    /// </summary>
    private void passwordTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 127 || e.KeyChar <= 13)
      {
        return;
      }
      e.Handled = true;
    }

    /// <summary>
    /// The IP box accepts digits and dots only; the format is not checked here, and
    /// checkValidIpExtensionPassword only requires at least three characters.
    /// </summary>
    private void ipAddressTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.' || e.KeyChar == 127 || e.KeyChar <= 13)
      {
        return;
      }
      e.Handled = true;
    }

    private void ipAddressTextBox_KeyUp(object sender, KeyEventArgs e)
    {
      // Check to see if button should be enabled.
      String message;
      checkValidIpExtensionPassword(out message);
    }

    private void passwordTextBox_KeyUp(object sender, KeyEventArgs e)
    {
      // Check to see if button should be enabled.
      String message;
      checkValidIpExtensionPassword(out message);
    }

    /// <summary>
    /// Custom accessors combine or remove handlers in a compare-and-swap loop. If another thread
    /// changes the field between the read and the swap, CompareExchange returns the new value and
    /// the loop retries, so no subscription is lost without taking a lock.
    /// </summary>
    public virtual event discoveryFound DiscoveryFound
    {
      add
      {
        discoveryFound discoveryFoundTmp = this.discoveryFoundHandler;
        discoveryFound discoveryFoundTmp2;
        do
        {
          discoveryFoundTmp2 = discoveryFoundTmp;
          discoveryFound value2 = (discoveryFound)Delegate.Combine(discoveryFoundTmp2, value);
          discoveryFoundTmp = System.Threading.Interlocked.CompareExchange<discoveryFound>(
              ref this.discoveryFoundHandler, value2, discoveryFoundTmp2);
        }
        while (discoveryFoundTmp != discoveryFoundTmp2);
      }
      remove
      {
        discoveryFound discoveryFoundTmp = this.discoveryFoundHandler;
        discoveryFound discoveryFoundTmp2;
        do
        {
          discoveryFoundTmp2 = discoveryFoundTmp;
          discoveryFound value2 = (discoveryFound)Delegate.Remove(discoveryFoundTmp2, value);
          discoveryFoundTmp = System.Threading.Interlocked.CompareExchange<discoveryFound>(
              ref this.discoveryFoundHandler, value2, discoveryFoundTmp2);
        }
        while (discoveryFoundTmp != discoveryFoundTmp2);
      }
    }

    /// <summary>
    /// The same lock-free compare-and-swap pattern as DiscoveryFound, applied to the not-found
    /// handler chain.
    /// </summary>
    public virtual event discoveryNotFound DiscoveryNotFound
    {
      add
      {
        discoveryNotFound discoveryNotFoundTmp = this.discoveryNotFoundHandler;
        discoveryNotFound discoveryNotFoundTmp2;
        do
        {
          discoveryNotFoundTmp2 = discoveryNotFoundTmp;
          discoveryNotFound value2 = (discoveryNotFound)Delegate.Combine(discoveryNotFoundTmp2, value);
          discoveryNotFoundTmp = System.Threading.Interlocked.CompareExchange<discoveryNotFound>(
              ref this.discoveryNotFoundHandler, value2, discoveryNotFoundTmp2);
        }
        while (discoveryNotFoundTmp != discoveryNotFoundTmp2);
      }
      remove
      {
        discoveryNotFound discoveryNotFoundTmp = this.discoveryNotFoundHandler;
        discoveryNotFound discoveryNotFoundTmp2;
        do
        {
          discoveryNotFoundTmp2 = discoveryNotFoundTmp;
          discoveryNotFound value2 = (discoveryNotFound)Delegate.Remove(discoveryNotFoundTmp2, value);
          discoveryNotFoundTmp = System.Threading.Interlocked.CompareExchange<discoveryNotFound>(
              ref this.discoveryNotFoundHandler, value2, discoveryNotFoundTmp2);
        }
        while (discoveryNotFoundTmp != discoveryNotFoundTmp2);
      }
    }
    private void NspDiscoveryCtrl_DiscoveryFound()
    {

    }

    private void NspDiscoveryCtrl_DiscoveryNotFound()
    {

    }

    private void searchAgainButton_Click(object sender, EventArgs e)
    {
      ActivateControl();
    }

    /// <summary>
    /// Runs on the worker thread. A native call or a parse exception lands in the catch and marks
    /// the step failed; a parse that returns false only raises DiscoveryNotFound.
    /// </summary>
    private void StartProcess()
    {
      DoProcessStart();

      try
      {
        QuickLog.LogInfo("DiscoverNsp");
        String discoveryInfo = "";
        // The adjusted count is not used after this point.
        int numberAddressed = LorritorTestNsp();
        numberAddressed -= 1;

        // Parsing fills the static name and address lists as a side effect; the caller reads them
        // after Join.
        discoveryInfo = Marshal.PtrToStringAnsi(LorritorDiscoverNsp());
        bool discoveryValid = parseNspDiscoveryXmlInfo(discoveryInfo);
        if (discoveryValid)
        {
          // Success
          if (discoveryFoundHandler != null)
          {
            discoveryFoundHandler();
          }
        }
        else
        {
          // Failure
          if (discoveryNotFoundHandler != null)
          {
            discoveryNotFoundHandler();
          }
        }
      }
      catch (Exception)
      {
        DoProcessFailed();
      }
    }

    /// <summary>
    /// Builds a two-column row, the name first and the address as sub-item 1, matching the column
    /// order set in InitializeComponent.
    /// </summary>
    private void addToNspList(string name, string address)
    {
      ListViewItem nspItem = new ListViewItem();
      nspItem.Text = name;

      ListViewItem.ListViewSubItem ipAddrItem = new ListViewItem.ListViewSubItem();
      ipAddrItem.Text = address;

      nspItem.SubItems.Add(ipAddrItem);

      cabinetListView.Items.Add(nspItem);
    }

    /// <summary>
    /// Expects NspDiscovery/Error/Number and, only when that number is above 1, a Message child. A
    /// missing node throws NullReferenceException, which is caught: errorNumber becomes 999 and the
    /// method returns false. An empty Number leaves errorNumber at 0.
    /// </summary>
    private bool parseNspDiscoveryXmlGetError(XmlDocument xmlDocument, out int errorNumber, out string errorMessage)
    {
      errorNumber = 0;
      errorMessage = "";

      try
      {
        XmlNode errorNode = xmlDocument.SelectSingleNode("NspDiscovery/Error");
        XmlNode errorNumberNode = errorNode.SelectSingleNode("Number");
        String errNumberString = errorNumberNode.InnerText;
        if (errNumberString.Length > 0)
        {
          errorNumber = Convert.ToInt32(errNumberString);
        }

        if (errorNumber > 1)
        {
          // Lets get the error message.
          XmlNode errorMessageNode = errorNode.SelectSingleNode("Message");
          errorMessage = errorMessageNode.InnerText;
        }
      }
      catch (Exception ex)
      {
        errorNumber = 999;
        QuickLog.LogError("Error in parseXmlGetError: " + ex.Message);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Reads NspDiscovery/Tries. An empty value gives 0, and a missing node or a non-numeric value
    /// returns false.
    /// </summary>
    private bool parseNspDiscoveryXmlTries(XmlDocument xmlDocument, out int tries)
    {
      tries = 0;

      try
      {
        XmlNode tryNode = xmlDocument.SelectSingleNode("NspDiscovery/Tries");
        String tryString = tryNode.InnerText;
        if (tryString.Length > 0)
        {
          tries = Convert.ToInt32(tryString);
        }
      }
      catch (Exception ex)
      {
        QuickLog.LogError("Error in parseXmlTries: " + ex.Message);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Reads NspDiscovery/IpList/NspCount. If reading fails, nspCount stays 0 and false is
    /// returned.
    /// </summary>
    private bool parseNspDiscoveryXmlNspCount(XmlDocument xmlDocument, out int nspCount)
    {
      nspCount = 0;

      try
      {
        XmlNode nspCountNode = xmlDocument.SelectSingleNode("NspDiscovery/IpList/NspCount");
        String nspCountString = nspCountNode.InnerText;
        if (nspCountString.Length > 0)
        {
          nspCount = Convert.ToInt32(nspCountString);
        }
      }
      catch (Exception ex)
      {
        QuickLog.LogError("Error in parseXmlNspCount: " + ex.Message);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Returns true when discovery succeeds or finds nothing, and false on XML, error or list
    /// problems. Error number 1 counts as success without reading any cabinets, and any number
    /// above 1 is failure. The results of the Tries and NspCount reads are overwritten, so only the
    /// count value itself decides what happens next: a count of 0 returns true with the lists left
    /// empty.
    /// </summary>
    private bool parseNspDiscoveryXmlInfo(String nspXmlInfo)
    {
      bool result = true;
      String error;
      int errorNo = 0;
      int tries = 0;
      int nspCount = 0;

      // Create the XmlDocument.
      XmlDocument doc = new XmlDocument();
      try
      {
        doc.LoadXml(nspXmlInfo);
      }
      catch (Exception ex)
      {
        QuickLog.LogError("Error in parseXmlGetError: " + ex.Message);
        // The message box is shown from the worker thread, since StartProcess calls this method
        // there.
        MessageBox.Show("Error in document. Error = " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      // Get the error
      result = parseNspDiscoveryXmlGetError(doc, out errorNo, out error);
      if (!result)
      {
        error = "Error parsing error number and message in validation message.";
        return false;
      }

      // If there was an error then return
      // We are going to ignore error # 1
      if (errorNo == 1)
      {
        return true;
      }

      if (errorNo > 1)
      {
        return false;
      }

      result = parseNspDiscoveryXmlTries(doc, out tries);
      result = parseNspDiscoveryXmlNspCount(doc, out nspCount);

      // If the NSP Count is zero then return
      if (nspCount == 0)
      {
        return true;
      }

      result = parseNspDiscoveryXmlNsps(doc, nspCount);
      if (!result)
      {
        return false;
      }

      return result;
    }

    /// <summary>
    /// The number of Ip elements must equal NspCount; for example, a count of 2 with three Ip nodes
    /// returns false and adds nothing. An entry with an empty Addr is skipped, so the lists can end
    /// up shorter than the count. An exception partway through leaves earlier entries in the lists.
    /// </summary>
    private bool parseNspDiscoveryXmlNsps(XmlDocument xmlDocument, int nspCount)
    {
      try
      {
        // Go thru the validations
        XmlNodeList nspList = xmlDocument.SelectNodes("NspDiscovery/IpList/Ip");
        if (nspList.Count != nspCount)
        {
          QuickLog.LogError("List of NSPs does not match count");
          return false;
        }
        foreach (XmlNode nspNode in nspList)
        {
          XmlNode addrNode = nspNode.SelectSingleNode("Addr");
          String address = addrNode.InnerText;

          XmlNode nameNode = nspNode.SelectSingleNode("Name");
          String name = nameNode.InnerText;

          if (address.Length > 0)
          {
            nspNameList.Add(name);
            nspIpAddressList.Add(address);
          }
        }
      }
      catch (Exception ex)
      {
        QuickLog.LogError("Error in parseXmlNsps: " + ex.Message);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Succeeds only when the error number is 0 or 1 and ValidationResults is exactly "true"; the
    /// final result comes from parseXmlValidationResults. The validated variable itself is never
    /// read.
    /// </summary>
    private static bool parseValidationXmlInfo(String verifyExtensionPasswordXmlInfo, out string errorMessage)
    {
      bool result = true;
      int errorNo = 0;
      bool validated = false;

      // Create the XmlDocument.
      XmlDocument doc = new XmlDocument();
      errorMessage = "";
      try
      {
        doc.LoadXml(verifyExtensionPasswordXmlInfo);
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in parseXmlGetError: " + ex.Message);
        MessageBox.Show("Error in document. Error = " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      result = parseXmlValidationGetError(doc, out errorNo, out errorMessage);
      if (!result)
      {
        errorMessage = "Error parsing error number and message in validation message.";
        return false;
      }

      // If there was an error then return
      if (errorNo > 1)
      {
        return false;
      }

      // Get the validation results.
      result = parseXmlValidationResults(doc, out validated);
      if (!result)
      {
        return false;
      }

      return result;
    }

    /// <summary>
    /// Mirrors the discovery error parser but reads under the ExtVmValidation root and logs with
    /// Trace instead of QuickLog.
    /// </summary>
    private static bool parseXmlValidationGetError(XmlDocument validationXmlDocument, out int errorNumber, out string errorMessage)
    {
      errorNumber = 0;
      errorMessage = "";

      try
      {
        XmlNode errorNode = validationXmlDocument.SelectSingleNode("ExtVmValidation/Error");
        XmlNode errorNumberNode = errorNode.SelectSingleNode("Number");
        String errNumberString = errorNumberNode.InnerText;
        if (errNumberString.Length > 0)
        {
          errorNumber = Convert.ToInt32(errNumberString);
        }

        if (errorNumber > 1)
        {
          // Lets get the error message.
          XmlNode errorMessageNode = errorNode.SelectSingleNode("Message");
          errorMessage = errorMessageNode.InnerText;
        }
      }
      catch (Exception ex)
      {
        errorNumber = 999;
        Trace.WriteLine("Error in parseXmlValidationGetError: " + ex.Message);
        return false;
      }

      return true;
    }

    // Parse out the validation results from the verifyExtensionPasswordXmlInfo.
    private static bool parseXmlValidationResults(XmlDocument xmlDocument, out bool validated)
    {
      validated = false;

      try
      {
        // Go thru the validations
        XmlNode validationResultsNode = xmlDocument.SelectSingleNode("ExtVmValidation/ValidationResults");
        String validationResultsString = validationResultsNode.InnerText;
        if (validationResultsString.Length > 0)
        {
          if (validationResultsString == "true")
            validated = true;
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine("Error in parseXmlTries: " + ex.Message);
        return false;
      }

      return validated;
    }

    private bool checkValidIpExtensionPassword(out string message)
    {
      bool result = false;
      message = "";

      // reset the entered values
      ipAddress = "";
      extension = "";
      password = "";

      // validate the extension and password information
      if (extensionTextBox.Text.Length >= 3)
      {
        // The first digit is accepted from 0 to 6 here; the key filter allows only 1 to 6 as the
        // first typed digit.
        if (extensionTextBox.Text[0] >= '0' && extensionTextBox.Text[0] <= '6')
        {
          extension = extensionTextBox.Text;

          // Check length and message first.
          if (passwordTextBox.Text.Length >= 2)
          {
            password = passwordTextBox.Text;

            // Verify ip address as valid.
            ipAddress = ipAddressTextBox.Text;
            if (ipAddress.Length < 3)
            {
              message = "Invalid Cabinet IP Address\n";
            }
            else
            {
              result = true;
            }
          }
          else
          {
            message = "Invalid Passwork Length\n";
          }
        }
        else
        {
          message = "Invalid Extension Number\n";
        }
      }
      else
      {
        message = "Invalid Extension Length\n";
      }

      AllowNextButton = true;
      AllowBackButton = false;
      return result;
    }

    /// <summary>
    /// Returns false without calling native code if any of the three strings is empty; null strings
    /// would throw on .Length. For example, AppType.MediaManager is sent as 3. The result is true
    /// only when the returned XML parses and reports "true".
    /// </summary>
    public static bool VerifyExtensionPassword(String verifyIpAddress, String verifyExtension, String verifyPassword,
     AppType appType)
    {
      bool result = false;
      String resultsXmlInfo = "";

      if ((verifyIpAddress.Length > 0) && (verifyExtension.Length > 0) && (verifyPassword.Length > 0))
      {
        StringBuilder nspIpAddress = new StringBuilder(verifyIpAddress);
        StringBuilder extension = new StringBuilder(verifyExtension);
        StringBuilder password = new StringBuilder(verifyPassword);
        int appIntType = Convert.ToInt32(appType);
        resultsXmlInfo = Marshal.PtrToStringAnsi(ValidateExtensionPassword(nspIpAddress, extension, password, appIntType));
        String error;
        bool parseResult = parseValidationXmlInfo(resultsXmlInfo, out error);
        if (parseResult)
        {
          result = true;
        }
        else
        {
          result = false;
        }
      }
      else
      {
        result = false;
      }

      return result;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The extension box is limited to 4 characters and the password box to 8. The list view is
    /// single-select with full-row selection, and its columns are Name then IP Address, which is
    /// the order that SubItems[1] relies on.
    /// </summary>
    private void InitializeComponent()
    {
      this.phonePanel = new Panel();
      this.ipAddressTextBox = new TextBox();
      this.ipAddressLabel = new Label();
      this.passwordTextBox = new TextBox();
      this.extensionTextBox = new TextBox();
      this.passwordLabel = new Label();
      this.extensionLabel = new Label();
      this.cabinetPanel = new Panel();
      this.cabinetListView = new ListView();
      this.columnHeaderName = new ColumnHeader();
      this.columnHeaderIpAddr = new ColumnHeader();
      this.statusText2Label = new Label();
      this.statusText1Label = new Label();
      this.searchAgainButton = new Button();
      this.phonePanel.SuspendLayout();
      this.cabinetPanel.SuspendLayout();
      this.SuspendLayout();
      //
      // phonePanel
      //
      this.phonePanel.Controls.Add(this.ipAddressTextBox);
      this.phonePanel.Controls.Add(this.ipAddressLabel);
      this.phonePanel.Controls.Add(this.passwordTextBox);
      this.phonePanel.Controls.Add(this.extensionTextBox);
      this.phonePanel.Controls.Add(this.passwordLabel);
      this.phonePanel.Controls.Add(this.extensionLabel);
      this.phonePanel.Location = new Point(211, 55);
      this.phonePanel.Name = "phonePanel";
      this.phonePanel.Size = new Size(238, 98);
      this.phonePanel.TabIndex = 1;
      //
      // ipAddressTextBox
      //
      this.ipAddressTextBox.Location = new Point(116, 17);
      this.ipAddressTextBox.Name = "ipAddressTextBox";
      this.ipAddressTextBox.Size = new Size(114, 20);
      this.ipAddressTextBox.TabIndex = 1;
      this.ipAddressTextBox.KeyPress += new KeyPressEventHandler(this.ipAddressTextBox_KeyPress);
      this.ipAddressTextBox.KeyUp += new KeyEventHandler(this.ipAddressTextBox_KeyUp);
      //
      // ipAddressLabel
      //
      this.ipAddressLabel.AutoSize = true;
      this.ipAddressLabel.Location = new Point(13, 20);
      this.ipAddressLabel.Name = "ipAddressLabel";
      this.ipAddressLabel.Size = new Size(97, 13);
      this.ipAddressLabel.TabIndex = 0;
      this.ipAddressLabel.Text = "Cabinet IP Address";
      //
      // passwordTextBox
      //
      this.passwordTextBox.Location = new Point(116, 67);
      this.passwordTextBox.MaxLength = 8;
      this.passwordTextBox.Name = "passwordTextBox";
      this.passwordTextBox.Size = new Size(76, 20);
      this.passwordTextBox.TabIndex = 5;
      this.passwordTextBox.KeyPress += new KeyPressEventHandler(this.passwordTextBox_KeyPress);
      this.passwordTextBox.KeyUp += new KeyEventHandler(this.passwordTextBox_KeyUp);
      //
      // extensionTextBox
      //
      this.extensionTextBox.Location = new Point(116, 43);
      this.extensionTextBox.MaxLength = 4;
      this.extensionTextBox.Name = "extensionTextBox";
      this.extensionTextBox.Size = new Size(76, 20);
      this.extensionTextBox.TabIndex = 3;
      this.extensionTextBox.KeyPress += new KeyPressEventHandler(this.extensionTextBox_KeyPress);
      this.extensionTextBox.KeyUp += new KeyEventHandler(this.extensionTextBox_KeyUp);
      //
      // passwordLabel
      //
      this.passwordLabel.AutoSize = true;
      this.passwordLabel.Location = new Point(13, 70);
      this.passwordLabel.Name = "passwordLabel";
      this.passwordLabel.Size = new Size(90, 13);
      this.passwordLabel.TabIndex = 4;
      this.passwordLabel.Text = "Phone Password:";
      //
      // extensionLabel
      //
      this.extensionLabel.AutoSize = true;
      this.extensionLabel.Location = new Point(13, 46);
      this.extensionLabel.Name = "extensionLabel";
      this.extensionLabel.Size = new Size(90, 13);
      this.extensionLabel.TabIndex = 2;
      this.extensionLabel.Text = "Phone Extension:";
      //
      // cabinetPanel
      //
      this.cabinetPanel.Controls.Add(this.cabinetListView);
      this.cabinetPanel.Location = new Point(14, 55);
      this.cabinetPanel.Name = "cabinetPanel";
      this.cabinetPanel.Size = new Size(191, 98);
      this.cabinetPanel.TabIndex = 8;
      //
      // cabinetListView
      //
      this.cabinetListView.Columns.AddRange(new ColumnHeader[] { this.columnHeaderName, this.columnHeaderIpAddr });
      this.cabinetListView.Dock = DockStyle.Fill;
      this.cabinetListView.FullRowSelect = true;
      this.cabinetListView.GridLines = true;
      this.cabinetListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      this.cabinetListView.HideSelection = false;
      this.cabinetListView.Location = new Point(0, 0);
      this.cabinetListView.MultiSelect = false;
      this.cabinetListView.Name = "cabinetListView";
      this.cabinetListView.Size = new Size(191, 98);
      this.cabinetListView.TabIndex = 0;
      this.cabinetListView.UseCompatibleStateImageBehavior = false;
      this.cabinetListView.View = View.Details;
      this.cabinetListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.cabinetListView_ItemSelectionChanged);
      //
      // columnHeaderName
      //
      this.columnHeaderName.Text = "Name";
      this.columnHeaderName.Width = 79;
      //
      // columnHeaderIpAddr
      //
      this.columnHeaderIpAddr.Text = "IP Address";
      this.columnHeaderIpAddr.Width = 84;
      //
      // statusText2Label
      //
      this.statusText2Label.AutoSize = true;
      this.statusText2Label.Location = new Point(11, 179);
      this.statusText2Label.Name = "statusText2Label";
      this.statusText2Label.Size = new Size(194, 13);
      this.statusText2Label.TabIndex = 2;
      this.statusText2Label.Text = "When Finished Click Next to continue...";
      //
      // statusText1Label
      //
      this.statusText1Label.AutoSize = true;
      this.statusText1Label.Location = new Point(11, 23);
      this.statusText1Label.Margin = new Padding(0);
      this.statusText1Label.MaximumSize = new Size(460, 0);
      this.statusText1Label.Name = "statusText1Label";
      this.statusText1Label.Size = new Size(237, 13);
      this.statusText1Label.TabIndex = 0;
      this.statusText1Label.Text = "Searching for LORRITOR Phone Systems...please wait...";
      //
      // searchAgainButton
      //
      this.searchAgainButton.Location = new Point(245, 174);
      this.searchAgainButton.Name = "searchAgainButton";
      this.searchAgainButton.Size = new Size(90, 25);
      this.searchAgainButton.TabIndex = 3;
      this.searchAgainButton.Text = "&Search Again";
      this.searchAgainButton.UseVisualStyleBackColor = true;
      this.searchAgainButton.Click += new EventHandler(this.searchAgainButton_Click);
      //
      // NspDiscoveryCtrl
      //
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.searchAgainButton);
      this.Controls.Add(this.phonePanel);
      this.Controls.Add(this.cabinetPanel);
      this.Controls.Add(this.statusText2Label);
      this.Controls.Add(this.statusText1Label);
      this.Name = "NspDiscoveryCtrl";
      this.Size = new Size(466, 238);
      this.phonePanel.ResumeLayout(false);
      this.phonePanel.PerformLayout();
      this.cabinetPanel.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
