/*
 * Shows and edits a station's cellular settings held in a PresenceManagement object: PIN,
 * voicemail forwarding, shared line, auto-connect, DTMF playback and ring tone, plus a Bluetooth
 * pairing toggle. Startup subscribes to station-programming events and calls Refresh on
 * StationAudibles and PresenceManagement, and the event handler keeps whichever of those objects a
 * notification carries. A PresenceManagement notification copies its values into the controls and
 * enables the view. Every control change calls UpdateUI, which compares the controls with the
 * stored object to enable Apply and Revert. Apply writes the controls back and commits, and
 * Shutdown detaches the handler that Startup attached.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.StationProgramming;


namespace Lorritor.VIP7.PribeLor
{
	/// <summary>
    /// StationProgrammingBaseView for Cellular Management.
	/// </summary>
	public class CellularManagementView : StationProgrammingBaseView
	{
		private KryptonPanel kryptonPanel;
		private KryptonButton revertButton;
		private KryptonButton applyButton;
		private KryptonGroupBox titleGroupBox;
		private KryptonButton ringToneButton;
		private KryptonCheckBox dtmfPlaybackCheckBox;
		private KryptonLabel kryptonLabel11;
		private KryptonLabel kryptonLabel10;
		private KryptonCheckBox autoConnectCheckBox;
		private KryptonCheckBox sharedCellLineCheckBox;
		private KryptonCheckBox useCellVMCheckBox;
		private KryptonLabel cellNameLabel;
		private KryptonLabel kryptonLabel8;
		private KryptonLabel cellAddressLabel;
		private KryptonLabel kryptonLabel6;
		private KryptonLabel kryptonLabel5;
		private KryptonButton linkButton;
		private KryptonTextBox devicePinTextBox;
		private KryptonLabel kryptonLabel4;
		private KryptonLabel kryptonLabel3;
		private KryptonLabel kryptonLabel2;
		private KryptonLabel kryptonLabel1;
		private KryptonLabel deviceNameLabel;
		private KryptonLabel extensionLabel;
		/// <summary>
		/// Null until the first PresenceManagement notification; LoadUI, UpdateUI, Apply and the
		/// link button all read it without a null check, which is why the view starts disabled.
		/// </summary>
		private PresenceManagement presenceManagement=null;
		/// <summary>
		/// Supplies only the ring volume passed to the ring tone dialog; while null, that dialog
		/// gets a volume of 1.
		/// </summary>
		private StationAudibles stationAudible=null;
		/// <summary>
		/// No control shows the ring tone, so it is held here: LoadUI sets it, the ring tone dialog
		/// changes it, IsDirty compares it and Apply writes it back.
		/// </summary>
		private LorritorStationAudibleType ringTone = LorritorStationAudibleType.Normal;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public CellularManagementView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Stays disabled until presence data arrives, because the handlers need
			// presenceManagement.
			Enabled = false;
		}

        /// <summary>
        /// Reports the hosting dialog's size through the ref parameters and relabels the buttons,
        /// whose handlers then set the parent dialog's result instead of reverting.
        /// </summary>
        public override void InitializeDialogMode(ref int width, ref int height)
        {
            titleGroupBox.Text = "";
            width = 448;
            height = 370;

            applyButton.Text = "OK";
            revertButton.Text = "Cancel";
        }

        #region    Startup, Shutdown, etc

		/// <summary>
		/// Startup
		/// </summary>
		public override void Startup()
		{
			// Subscribing before the Refresh calls means any notification raised synchronously
			// during them already reaches this view.
			ElroZoTapi.StationProgrammingEvent +=new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);

			StationAudibles.Refresh();
			PresenceManagement.Refresh();
		}

		/// <summary>
		/// Shutdown
		/// </summary>
		public override void Shutdown()
		{
			// A fresh delegate removes the earlier one because delegates compare equal by target
			// and method; without this call the view stays subscribed.
			ElroZoTapi.StationProgrammingEvent -=new StationProgrammingEventHandler(ElroZoTapi_StationProgrammingEvent);
		}

		/// <summary>
		/// ElroZoTapi_StationProgrammingEvent
		/// </summary>
		/// <param name="stationProgrammingEventEventArg"></param>
		private void ElroZoTapi_StationProgrammingEvent(StationProgrammingEventArgs stationProgrammingEventEventArg)
		{
			// An audibles notification only stores the object and leaves the controls alone.
			if(stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.StationAudibles)
			{
				stationAudible = (StationAudibles)stationProgrammingEventEventArg.StationProgrammingBase;
			}
			else if(stationProgrammingEventEventArg.PribeLorNotificationType == PribeLorNotificationType.PresenceManagement)
			{
				presenceManagement = (PresenceManagement)stationProgrammingEventEventArg.StationProgrammingBase;
				// Reloading overwrites any unsaved edits; LoadUI runs first so that UpdateUI
				// compares freshly loaded values, making IsDirty false.
				LoadUI();
				UpdateUI();
			}
			// Any notification type enables the view once presence data has arrived.
			if (presenceManagement != null) Enabled = true;
		}
		#endregion

		#region    Event Handlers, Global-Scope
		/// <summary>
        /// devicePinTextBox_TextChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void devicePinTextBox_TextChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}
		/// <summary>
        /// useCellVMCheckBox_CheckedChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void useCellVMCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}
		/// <summary>
        /// sharedCellLineCheckBox_CheckedChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sharedCellLineCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}
		/// <summary>
        /// autoConnectCheckBox_CheckedChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void autoConnectCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}
		/// <summary>
        /// dtmfPlaybackCheckBox_CheckedChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dtmfPlaybackCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}
		/// <summary>
		/// createLinkButton_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void createLinkButton_Click(object sender, System.EventArgs e)
		{
			// Deleting a pairing asks for confirmation, creating one does not; the button text
			// changes only on the next UpdateUI.
			if (presenceManagement.IsBluetoothLinked())
			{
				if (MessageBox.Show("Are you sure you wish to delete pairing?","Station Programming",MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					PresenceManagement.SendBluetoothPairing(false);
				}
			}
			else
			{
				PresenceManagement.SendBluetoothPairing(true);
			}
		}
		/// <summary>
		/// ringToneButton_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ringToneButton_Click(object sender, System.EventArgs e)
		{
			// The dialog is seeded with the local ring tone and the stored volume; only OK copies
			// the tone back, and the volume is never read back.
			ProgrammingComponentType type = new ProgrammingComponentType("Cellular Ring Tone", typeof(RingToneView));
			StationProgrammingDlg dlg = new StationProgrammingDlg(type);

			int ringVolume = 1;
			if (stationAudible != null)
			{
				ringVolume = stationAudible.RingVolume;
			}
			((RingToneView)dlg.StationProgrammingView).StationAudibleType = ringTone;
			((RingToneView)dlg.StationProgrammingView).RingVolume = ringVolume;

			DialogResult result = dlg.ShowDialog();
			if (result == DialogResult.OK)
			{
				ringTone = ((RingToneView)dlg.StationProgrammingView).StationAudibleType;
				UpdateUI();
			}
		}
		/// <summary>
		/// applyButton_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void applyButton_Click(object sender, System.EventArgs e)
		{
			// All five editable controls and ringTone are copied before Commit. UpdateUI is not
			// called afterwards, so the buttons keep their state until the next change or
			// notification.
			presenceManagement.CellPin = devicePinTextBox.Text;
			presenceManagement.CellVMForward = this.useCellVMCheckBox.Checked;
			presenceManagement.SharedCellLine = this.sharedCellLineCheckBox.Checked;
			presenceManagement.AutoConnect = this.autoConnectCheckBox.Checked;
			presenceManagement.DtmfPlayback = this.dtmfPlaybackCheckBox.Checked;
			presenceManagement.RingTone = this.ringTone;

			presenceManagement.Commit();

			// In dialog mode the hosting dialog receives OK after the commit.
			if (IsDialogMode) ParentDialog.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// revertButton_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void revertButton_Click(object sender, System.EventArgs e)
		{
			// Outside dialog mode, Revert discards edits by reloading every control from the
			// stored object.
			if (IsDialogMode)
			{
				ParentDialog.DialogResult = DialogResult.Cancel;
			}
			else
			{
				LoadUI();
				UpdateUI();
			}
		}

		/// <summary>
		/// devicePinTextBox_KeyPress
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void devicePinTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Digits, character 127 and any code of 13 or below pass; everything else is
			// swallowed. Example: 'a' (97) is rejected, while backspace (8) passes because 8 is
			// not above 13.
			if (( e.KeyChar < '0' ||  e.KeyChar > '9')  &&  e.KeyChar != 127  &&  e.KeyChar > 13) 
			{
				e.Handled = true;
			}
		}
		#endregion

		#region    Associated Methods
		/// <summary>
		/// True when any of the six edited values differs from the stored object; false before any
		/// presence data has arrived.
		/// </summary>
		private bool IsDirty()
		{
			bool dirty = false;

			if (presenceManagement != null)
			{
				if (devicePinTextBox.Text != presenceManagement.CellPin) dirty = true;
				if (useCellVMCheckBox.Checked != presenceManagement.CellVMForward) dirty = true;
				if (sharedCellLineCheckBox.Checked != presenceManagement.SharedCellLine) dirty = true;
				if (autoConnectCheckBox.Checked != presenceManagement.AutoConnect) dirty = true;
				if (dtmfPlaybackCheckBox.Checked != presenceManagement.DtmfPlayback) dirty = true;
				if (ringTone != presenceManagement.RingTone) dirty = true;
			}

			return dirty;
		}

		/// <summary>
		/// The extension, name, cell address and cell name are shown read-only. Setting Text or
		/// Checked can raise the change handlers, so UpdateUI runs against partly loaded controls;
		/// the caller's UpdateUI after LoadUI settles the button state.
		/// </summary>
		private void LoadUI()
		{
			extensionLabel.Text    = presenceManagement.Ext;
			deviceNameLabel.Text   = presenceManagement.Name;
			devicePinTextBox.Text  = presenceManagement.CellPin;

			cellAddressLabel.Text = presenceManagement.CellAddr;
			cellNameLabel.Text    = presenceManagement.CellName;
			useCellVMCheckBox.Checked = presenceManagement.CellVMForward;
			sharedCellLineCheckBox.Checked = presenceManagement.SharedCellLine;
			autoConnectCheckBox.Checked = presenceManagement.AutoConnect;
			dtmfPlaybackCheckBox.Checked = presenceManagement.DtmfPlayback;
			this.ringTone = presenceManagement.RingTone;
		}

		/// <summary>
		/// Must run only after presenceManagement is set, because IsBluetoothLinked is called on it
		/// directly.
		/// </summary>
		private void UpdateUI()
		{
			if (presenceManagement.IsBluetoothLinked())
			{
				linkButton.Text = "Delete Link";
			}
			else
			{
				linkButton.Text = "Create Link";
			}

			// Outside dialog mode both buttons follow IsDirty; in dialog mode Cancel stays enabled
			// and OK follows IsDirty. Example: in dialog mode with nothing changed, OK is disabled
			// and Cancel is enabled.
			if (IsDirty() || IsDialogMode == true)
			{
				if (IsDirty() ==  true) applyButton.Enabled = true;
				else                    applyButton.Enabled = false;
				revertButton.Enabled = true;
			}
			else
			{
				applyButton.Enabled = false;
				revertButton.Enabled = false;
			}
		}
		#endregion

		#region    Microsoft or Licensed code

		/// <summary>
		/// Releases the designer container's components only when disposing, then lets the base
		/// class dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region    Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
			this.revertButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.applyButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.titleGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
			this.extensionLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.deviceNameLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.ringToneButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.dtmfPlaybackCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.kryptonLabel11 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel10 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.autoConnectCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.sharedCellLineCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.useCellVMCheckBox = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
			this.cellNameLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel8 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.cellAddressLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.linkButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.devicePinTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
			this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
			this.kryptonPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).BeginInit();
			this.titleGroupBox.Panel.SuspendLayout();
			this.titleGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// kryptonPanel
			// 
			this.kryptonPanel.Controls.Add(this.revertButton);
			this.kryptonPanel.Controls.Add(this.applyButton);
			this.kryptonPanel.Controls.Add(this.titleGroupBox);
			this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
			this.kryptonPanel.Name = "kryptonPanel";
			this.kryptonPanel.Size = new System.Drawing.Size(442, 298);
			this.kryptonPanel.TabIndex = 3;
			// 
			// revertButton
			// 
			this.revertButton.Location = new System.Drawing.Point(344, 266);
			this.revertButton.Name = "revertButton";
			this.revertButton.Size = new System.Drawing.Size(90, 25);
			this.revertButton.TabIndex = 2;
			this.revertButton.Values.Text = "Revert";
			this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(247, 266);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(90, 25);
			this.applyButton.TabIndex = 1;
			this.applyButton.Values.Text = "Apply";
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// 
			// titleGroupBox
			// 
			this.titleGroupBox.Location = new System.Drawing.Point(3, 3);
			this.titleGroupBox.Name = "titleGroupBox";
			// 
			// titleGroupBox.Panel
			// 
			this.titleGroupBox.Panel.Controls.Add(this.extensionLabel);
			this.titleGroupBox.Panel.Controls.Add(this.deviceNameLabel);
			this.titleGroupBox.Panel.Controls.Add(this.ringToneButton);
			this.titleGroupBox.Panel.Controls.Add(this.dtmfPlaybackCheckBox);
			this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel11);
			this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel10);
			this.titleGroupBox.Panel.Controls.Add(this.autoConnectCheckBox);
			this.titleGroupBox.Panel.Controls.Add(this.sharedCellLineCheckBox);
			this.titleGroupBox.Panel.Controls.Add(this.useCellVMCheckBox);
			this.titleGroupBox.Panel.Controls.Add(this.cellNameLabel);
			this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel8);
			this.titleGroupBox.Panel.Controls.Add(this.cellAddressLabel);
			this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel6);
			this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel5);
			this.titleGroupBox.Panel.Controls.Add(this.linkButton);
			this.titleGroupBox.Panel.Controls.Add(this.devicePinTextBox);
			this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel4);
			this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel3);
			this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel2);
			this.titleGroupBox.Panel.Controls.Add(this.kryptonLabel1);
			this.titleGroupBox.Size = new System.Drawing.Size(433, 258);
			this.titleGroupBox.TabIndex = 0;
			this.titleGroupBox.Values.Heading = "Cellular Management";
			// 
			// extensionLabel
			// 
			this.extensionLabel.Location = new System.Drawing.Point(127, 27);
			this.extensionLabel.Name = "extensionLabel";
			this.extensionLabel.Size = new System.Drawing.Size(60, 20);
			this.extensionLabel.TabIndex = 20;
			this.extensionLabel.Values.Text = "----------";
			// 
			// deviceNameLabel
			// 
			this.deviceNameLabel.Location = new System.Drawing.Point(175, 46);
			this.deviceNameLabel.Name = "deviceNameLabel";
			this.deviceNameLabel.Size = new System.Drawing.Size(60, 20);
			this.deviceNameLabel.TabIndex = 19;
			this.deviceNameLabel.Values.Text = "----------";
			// 
			// ringToneButton
			// 
			this.ringToneButton.Location = new System.Drawing.Point(294, 201);
			this.ringToneButton.Name = "ringToneButton";
			this.ringToneButton.Size = new System.Drawing.Size(90, 25);
			this.ringToneButton.TabIndex = 18;
			this.ringToneButton.Values.Text = "Ring Tone...";
			this.ringToneButton.Click += new System.EventHandler(this.ringToneButton_Click);
			// 
			// dtmfPlaybackCheckBox
			// 
			this.dtmfPlaybackCheckBox.Location = new System.Drawing.Point(85, 204);
			this.dtmfPlaybackCheckBox.Name = "dtmfPlaybackCheckBox";
			this.dtmfPlaybackCheckBox.Size = new System.Drawing.Size(107, 20);
			this.dtmfPlaybackCheckBox.TabIndex = 17;
			this.dtmfPlaybackCheckBox.Values.Text = "DTMF Playback";
			this.dtmfPlaybackCheckBox.CheckedChanged += new System.EventHandler(this.dtmfPlaybackCheckBox_CheckedChanged);
			// 
			// kryptonLabel11
			// 
			this.kryptonLabel11.Location = new System.Drawing.Point(84, 180);
			this.kryptonLabel11.Name = "kryptonLabel11";
			this.kryptonLabel11.Size = new System.Drawing.Size(169, 20);
			this.kryptonLabel11.TabIndex = 15;
			this.kryptonLabel11.Values.Text = "Configue cell phone audibles";
			// 
			// kryptonLabel10
			// 
			this.kryptonLabel10.Location = new System.Drawing.Point(58, 159);
			this.kryptonLabel10.Name = "kryptonLabel10";
			this.kryptonLabel10.Size = new System.Drawing.Size(76, 20);
			this.kryptonLabel10.TabIndex = 14;
			this.kryptonLabel10.Values.Text = "Cell Audible";
			// 
			// autoConnectCheckBox
			// 
			this.autoConnectCheckBox.Location = new System.Drawing.Point(294, 146);
			this.autoConnectCheckBox.Name = "autoConnectCheckBox";
			this.autoConnectCheckBox.Size = new System.Drawing.Size(99, 20);
			this.autoConnectCheckBox.TabIndex = 13;
			this.autoConnectCheckBox.Values.Text = "Auto Connect";
			this.autoConnectCheckBox.CheckedChanged += new System.EventHandler(this.autoConnectCheckBox_CheckedChanged);
			// 
			// sharedCellLineCheckBox
			// 
			this.sharedCellLineCheckBox.Location = new System.Drawing.Point(294, 121);
			this.sharedCellLineCheckBox.Name = "sharedCellLineCheckBox";
			this.sharedCellLineCheckBox.Size = new System.Drawing.Size(111, 20);
			this.sharedCellLineCheckBox.TabIndex = 12;
			this.sharedCellLineCheckBox.Values.Text = "Shared Cell Line";
			this.sharedCellLineCheckBox.CheckedChanged += new System.EventHandler(this.sharedCellLineCheckBox_CheckedChanged);
			// 
			// useCellVMCheckBox
			// 
			this.useCellVMCheckBox.Location = new System.Drawing.Point(294, 94);
			this.useCellVMCheckBox.Name = "useCellVMCheckBox";
			this.useCellVMCheckBox.Size = new System.Drawing.Size(89, 20);
			this.useCellVMCheckBox.TabIndex = 11;
			this.useCellVMCheckBox.Values.Text = "Use Cell VM";
			this.useCellVMCheckBox.CheckedChanged += new System.EventHandler(this.useCellVMCheckBox_CheckedChanged);
			// 
			// cellNameLabel
			// 
			this.cellNameLabel.Location = new System.Drawing.Point(175, 138);
			this.cellNameLabel.Name = "cellNameLabel";
			this.cellNameLabel.Size = new System.Drawing.Size(60, 20);
			this.cellNameLabel.TabIndex = 10;
			this.cellNameLabel.Values.Text = "----------";
			// 
			// kryptonLabel8
			// 
			this.kryptonLabel8.Location = new System.Drawing.Point(84, 138);
			this.kryptonLabel8.Name = "kryptonLabel8";
			this.kryptonLabel8.Size = new System.Drawing.Size(69, 20);
			this.kryptonLabel8.TabIndex = 9;
			this.kryptonLabel8.Values.Text = "Cell Name:";
			// 
			// cellAddressLabel
			// 
			this.cellAddressLabel.Location = new System.Drawing.Point(175, 113);
			this.cellAddressLabel.Name = "cellAddressLabel";
			this.cellAddressLabel.Size = new System.Drawing.Size(60, 20);
			this.cellAddressLabel.TabIndex = 8;
			this.cellAddressLabel.Values.Text = "----------";
			// 
			// kryptonLabel6
			// 
			this.kryptonLabel6.Location = new System.Drawing.Point(84, 113);
			this.kryptonLabel6.Name = "kryptonLabel6";
			this.kryptonLabel6.Size = new System.Drawing.Size(78, 20);
			this.kryptonLabel6.TabIndex = 7;
			this.kryptonLabel6.Values.Text = "Cell Address";
			// 
			// kryptonLabel5
			// 
			this.kryptonLabel5.Location = new System.Drawing.Point(58, 91);
			this.kryptonLabel5.Name = "kryptonLabel5";
			this.kryptonLabel5.Size = new System.Drawing.Size(55, 20);
			this.kryptonLabel5.TabIndex = 6;
			this.kryptonLabel5.Values.Text = "Cell Info";
			// 
			// linkButton
			// 
			this.linkButton.Location = new System.Drawing.Point(294, 46);
			this.linkButton.Name = "linkButton";
			this.linkButton.Size = new System.Drawing.Size(84, 25);
			this.linkButton.TabIndex = 5;
			this.linkButton.Values.Text = "Create Link";
			this.linkButton.Click += new System.EventHandler(this.createLinkButton_Click);
			// 
			// devicePinTextBox
			// 
			this.devicePinTextBox.Location = new System.Drawing.Point(175, 65);
			this.devicePinTextBox.MaxLength = 4;
			this.devicePinTextBox.Name = "devicePinTextBox";
			this.devicePinTextBox.Size = new System.Drawing.Size(100, 20);
			this.devicePinTextBox.TabIndex = 4;
			this.devicePinTextBox.TextChanged += new System.EventHandler(this.devicePinTextBox_TextChanged);
			this.devicePinTextBox.KeyPress += new KeyPressEventHandler(this.devicePinTextBox_KeyPress);
			// 
			// kryptonLabel4
			// 
			this.kryptonLabel4.Location = new System.Drawing.Point(84, 65);
			this.kryptonLabel4.Name = "kryptonLabel4";
			this.kryptonLabel4.Size = new System.Drawing.Size(72, 20);
			this.kryptonLabel4.TabIndex = 3;
			this.kryptonLabel4.Values.Text = "Device PIN:";
			// 
			// kryptonLabel3
			// 
			this.kryptonLabel3.Location = new System.Drawing.Point(84, 46);
			this.kryptonLabel3.Name = "kryptonLabel3";
			this.kryptonLabel3.Size = new System.Drawing.Size(85, 20);
			this.kryptonLabel3.TabIndex = 2;
			this.kryptonLabel3.Values.Text = "Device Name:";
			// 
			// kryptonLabel2
			// 
			this.kryptonLabel2.Location = new System.Drawing.Point(58, 27);
			this.kryptonLabel2.Name = "kryptonLabel2";
			this.kryptonLabel2.Size = new System.Drawing.Size(63, 20);
			this.kryptonLabel2.TabIndex = 1;
			this.kryptonLabel2.Values.Text = "Extension";
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.Location = new System.Drawing.Point(22, 6);
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Size = new System.Drawing.Size(86, 20);
			this.kryptonLabel1.TabIndex = 0;
			this.kryptonLabel1.Values.Text = "Access Device";
			// 
			// CellularManagementView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.kryptonPanel);
			this.Name = "CellularManagementView";
			this.Size = new System.Drawing.Size(442, 298);
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
			this.kryptonPanel.ResumeLayout(false);
			this.titleGroupBox.Panel.ResumeLayout(false);
			this.titleGroupBox.Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.titleGroupBox)).EndInit();
			this.titleGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

	}
}
