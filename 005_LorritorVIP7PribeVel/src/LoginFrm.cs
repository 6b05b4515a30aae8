/*
 * Shows a login dialog for an extension number and password. On load it prefills both fields from
 * the current user's LORRITOR\ASTRO registry key. On login it writes them back to that key, then
 * checks them against the extension settings from ElroZoTapi. The dialog result becomes OK when
 * the stored settings already match or ElroZoTapi accepts an update; otherwise a failure message
 * appears and the form stays open. The options bar holding the fields starts expanded and is
 * collapsed on load only when both registry values exist.
 */
namespace Lorritor.VIP7.PribeVel
{
    using ComponentFactory.Krypton.Navigator;
    using ComponentFactory.Krypton.Toolkit;
    using Lorritor.CoreServices.ElroZo.Logging;
    using Lorritor.CoreServices.ElroZo.Tapi;
    using System;
    using System.ComponentModel;
    using System.Resources;
    using System.Windows.Forms;

    public class LoginFrm : KryptonForm
    {
        /// <summary>
        /// Static, so the values outlive the form; both are overwritten on every login click that
        /// passes the empty-field checks, whether or not the login succeeded.
        /// </summary>
        internal static string loginExtension = string.Empty;
        internal static string loginPassword = string.Empty;
        private ErrorProvider errorProvider;
        private ButtonSpecNavigator buttonTopArrow;
        private KryptonPage optionsPage;
        private KryptonNavigator optionsBar;
        private KryptonPanel panel1;
        private KryptonLabel kryptonLabel2;
        private KryptonTextBox txPassword;
        private NumericTextBox txExtension = null;
        private KryptonButton exitBtn;
        private KryptonButton loginBtn;
        private KryptonPanel panel2;
        private IContainer components = null;
        private KryptonManager kryptonManager;
        private KryptonPalette kryptonPalette;

        public LoginFrm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// An empty extension is reported before the password is checked, so each click sets at
        /// most one error.
        /// </summary>
        private void loginBtn_Click(object sender, EventArgs e)
        {
            if (this.txExtension.Text.Length == 0)
            {
                this.errorProvider.SetError(this.txExtension, "Please enter a valid extension number.");
            }
            else if (this.txPassword.Text.Length == 0)
            {
                this.errorProvider.SetError(this.txPassword, "Please enter a password.");
            }
            else
            {
                // A registry write failure is shown and logged but does not stop the login; the
                // ElroZoTapi check below still runs. OpenSubKey with true requests the write
                // access SetValue needs.
                try
                {
                    Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("LORRITOR", true);
                    Microsoft.Win32.RegistryKey key2 = key.OpenSubKey("ASTRO", true);
                    key2.SetValue("Extension", this.txExtension.Text);
                    key2.SetValue("Password", this.txPassword.Text);
                    key2.Close();
                    key.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(("Exception:" + ex.Message));
                    Log.OutputError(("Exception:" + ex.Message + " - " + ex.StackTrace));
                }
                ExtensionSettings extensionSettings = ElroZoTapi.GetExtensionSettings();
                // The extension is compared trimmed but the password as typed, so "101 " matches a
                // stored "101", while a password with a trailing space does not match.
                if ((extensionSettings.Extension == this.txExtension.Text.Trim()) && ((extensionSettings.Password == this.txPassword.Text)))
                {
                    // Setting DialogResult on a form shown with ShowDialog closes it and returns
                    // OK to the caller.
                    base.DialogResult = DialogResult.OK;
                }
                else
                {
                    extensionSettings.Extension = this.txExtension.Text;
                    extensionSettings.Password = this.txPassword.Text;
                    string strErr = "";
                    // A false return leaves DialogResult unset, so the dialog stays open for
                    // another attempt; strErr is not used afterwards.
                    if (ElroZoTapi.UpdateExtensionSettings(extensionSettings, ref strErr))
                    {
                        base.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show("Login failed. Please check the extension and password.");
                        Log.OutputError("Login failed. Please check the extension and password.");
                    }
                }
                loginExtension = this.txExtension.Text;
                loginPassword = this.txPassword.Text;
            }
        }

        /// <summary>
        /// Switches the options bar between showing the page with the input fields and showing only
        /// its header button. The arrow points up while expanded and down while collapsed. The
        /// handler is wired to the arrow button, a navigator double-click and a page click.
        /// </summary>
        private void buttonTopArrow_Click(object sender, EventArgs e)
        {
            if (this.optionsBar.NavigatorMode == NavigatorMode.HeaderBarCheckButtonGroup)
            {
                this.optionsBar.NavigatorMode = NavigatorMode.HeaderBarCheckButtonOnly;
                this.buttonTopArrow.TypeRestricted = PaletteNavButtonSpecStyle.ArrowDown;
            }
            else
            {
                this.optionsBar.NavigatorMode = NavigatorMode.HeaderBarCheckButtonGroup;
                this.buttonTopArrow.TypeRestricted = PaletteNavButtonSpecStyle.ArrowUp;
            }
        }

        /// <summary>
        /// Creates the key and subkey on first run, so the later write in loginBtn_Click finds
        /// them.
        /// </summary>
        private void LoginFrm_Load(object sender, EventArgs e)
        {
            try
            {
                // Set when either stored value is missing or empty; the bar then stays expanded so
                // the user can type them.
                bool flag = false;
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("LORRITOR");
                if (key == null)
                {
                    key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("LORRITOR", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                Microsoft.Win32.RegistryKey key2 = key.OpenSubKey("ASTRO");
                if (key2 == null)
                {
                    key2 = key.CreateSubKey("ASTRO", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree);
                }
                object valueIn = key2.GetValue("Extension");
                if ((valueIn == null) || (((string)valueIn).Length == 0))
                {
                    flag = true;
                }
                else
                {
                    this.txExtension.Text = (string)valueIn;
                }
                valueIn = key2.GetValue("Password");
                if ((valueIn == null) || (((string)valueIn).Length == 0))
                {
                    flag = true;
                }
                else
                {
                    this.txPassword.Text = (string)valueIn;
                }
                key2.Close();
                key.Close();
                // Collapses the bar into the same state buttonTopArrow_Click sets.
                if (!flag)
                {
                    this.optionsBar.NavigatorMode = NavigatorMode.HeaderBarCheckButtonOnly;
                    this.buttonTopArrow.TypeRestricted = PaletteNavButtonSpecStyle.ArrowDown;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(("Exception:" + ex.Message));
                Log.OutputError(("Exception:" + ex.Message + " - " + ex.StackTrace));
            }
        }

        /// <summary>
        /// Disposes the container owning the error provider, manager and palette before the base
        /// form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Exit closes the dialog through its Cancel DialogResult with no handler, while Login
        /// closes it only from loginBtn_Click. The password box accepts at most 8 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginFrm));
            this.panel2 = new KryptonPanel();
            this.exitBtn = new KryptonButton();
            this.loginBtn = new KryptonButton();
            this.optionsBar = new KryptonNavigator();
            this.buttonTopArrow = new ButtonSpecNavigator();
            this.optionsPage = new KryptonPage();
            this.panel1 = new KryptonPanel();
            this.kryptonLabel2 = new KryptonLabel();
            this.txPassword = new KryptonTextBox();
            this.txExtension = new NumericTextBox();
            KryptonLabel kryptonLabel = new KryptonLabel();
            PictureBox pictureBox = new PictureBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.kryptonPalette = new ComponentFactory.Krypton.Toolkit.KryptonPalette(this.components);
            ((ISupportInitialize)pictureBox).BeginInit();
            ((ISupportInitialize)this.panel2).BeginInit();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)this.optionsBar).BeginInit();
            this.optionsBar.SuspendLayout();
            ((ISupportInitialize)this.optionsPage).BeginInit();
            this.optionsPage.SuspendLayout();
            ((ISupportInitialize)this.panel1).BeginInit();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.errorProvider).BeginInit();
            base.SuspendLayout();
            pictureBox.Image = Lorritor.VIP7.PribeVel.Properties.Resources.lorritorLogo;
            pictureBox.Location = new System.Drawing.Point(13, 4);
            pictureBox.Name = "pictureBox1";
            pictureBox.Size = new System.Drawing.Size(105, 84);
            pictureBox.TabIndex = 14;
            pictureBox.TabStop = false;
            this.panel2.Controls.Add(pictureBox);
            this.panel2.Controls.Add(this.exitBtn);
            this.panel2.Controls.Add(this.loginBtn);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(313, 89);
            this.panel2.TabIndex = 9;
            this.exitBtn.DialogResult = DialogResult.Cancel;
            this.exitBtn.Location = new System.Drawing.Point(229, 38);
            this.exitBtn.Name = "exitBtn";
            this.exitBtn.Size = new System.Drawing.Size(71, 25);
            this.exitBtn.TabIndex = 13;
            this.exitBtn.Values.Text = "Exit";
            this.loginBtn.Location = new System.Drawing.Point(138, 38);
            this.loginBtn.Name = "loginBtn";
            this.loginBtn.Size = new System.Drawing.Size(0x49, 0x19);
            this.loginBtn.TabIndex = 12;
            this.loginBtn.Values.Text = "Login";
            this.loginBtn.Click += new EventHandler(this.loginBtn_Click);
            this.optionsBar.AutoSize = true;
            this.optionsBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.optionsBar.Button.ButtonDisplayLogic = ButtonDisplayLogic.None;
            this.optionsBar.Button.ButtonSpecs.AddRange(new ButtonSpecNavigator[] { this.buttonTopArrow });
            this.optionsBar.Button.CloseButtonDisplay = ButtonDisplay.Hide;
            this.optionsBar.Button.ContextButtonDisplay = ButtonDisplay.Hide;
            this.optionsBar.Location = new System.Drawing.Point(12, 0x5e);
            this.optionsBar.MinimumSize = new System.Drawing.Size(0x11f, 0x20);
            this.optionsBar.Name = "optionsBar";
            this.optionsBar.NavigatorMode = NavigatorMode.HeaderBarCheckButtonGroup;
            this.optionsBar.Pages.AddRange(new KryptonPage[] { this.optionsPage });
            this.optionsBar.PopupPages.AllowPopupPages = PopupPageAllow.Never;
            this.optionsBar.PopupPages.Position = PopupPagePosition.NearTop;
            this.optionsBar.SelectedIndex = 0;
            this.optionsBar.Size = new System.Drawing.Size(0x11f, 0x80);
            this.optionsBar.TabIndex = 8;
            this.optionsBar.Text = "kryptonNavigator";
            this.optionsBar.DoubleClick += new EventHandler(this.buttonTopArrow_Click);
            this.buttonTopArrow.Type = PaletteButtonSpecStyle.ArrowUp;
            this.buttonTopArrow.TypeRestricted = PaletteNavButtonSpecStyle.ArrowUp;
            this.buttonTopArrow.UniqueName = "0F20CC33A266491AC287F2A070D375FD";
            this.buttonTopArrow.Click += new EventHandler(this.buttonTopArrow_Click);
            this.optionsPage.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.optionsPage.Controls.Add(this.panel1);
            this.optionsPage.Flags = 0xfffe;
            this.optionsPage.LastVisibleSet = true;
            this.optionsPage.MinimumSize = new System.Drawing.Size(50, 50);
            this.optionsPage.Name = "optionsPage";
            this.optionsPage.Size = new System.Drawing.Size(0x11d, 0x5f);
            this.optionsPage.Text = "Options";
            this.optionsPage.ToolTipTitle = "Page ToolTip";
            this.optionsPage.UniqueName = "735B4BCAA25B4CFAE5A9DC0CD45005FC";
            this.optionsPage.Click += new EventHandler(this.buttonTopArrow_Click);
            this.panel1.Controls.Add(kryptonLabel);
            this.panel1.Controls.Add(this.kryptonLabel2);
            this.panel1.Controls.Add(this.txPassword);
            this.panel1.Controls.Add(this.txExtension);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(0x11a, 0x5b);
            this.panel1.TabIndex = 0;
            kryptonLabel.Location = new System.Drawing.Point(0x13, 20);
            kryptonLabel.Name = "kryptonLabel1";
            kryptonLabel.Size = new System.Drawing.Size(0x72, 20);
            kryptonLabel.TabIndex = 8;
            kryptonLabel.Values.Text = "Extension Number:";
            this.kryptonLabel2.Location = new System.Drawing.Point(0x13, 0x37);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(0x7d, 20);
            this.kryptonLabel2.TabIndex = 10;
            this.kryptonLabel2.Values.Text = "Voice Mail Password:";
            this.txExtension.Location = new System.Drawing.Point(0x9b, 20);
            this.txExtension.Name = "txExtension";
            this.txExtension.Size = new System.Drawing.Size(100, 20);
            this.txExtension.TabIndex = 9;
            this.txPassword.Location = new System.Drawing.Point(0x9b, 0x37);
            this.txPassword.MaxLength = 8;
            this.txPassword.Name = "txPassword";
            this.txPassword.PasswordChar = '●';
            this.txPassword.Size = new System.Drawing.Size(100, 20);
            this.txPassword.TabIndex = 11;
            this.txPassword.UseSystemPasswordChar = true;
            this.txPassword.WordWrap = false;
            this.errorProvider.ContainerControl = this;
            this.kryptonManager.GlobalPalette = this.kryptonPalette;
            this.kryptonManager.GlobalPaletteMode = PaletteModeManager.Custom;
            this.kryptonPalette.BasePaletteMode = PaletteMode.Office2007Silver;
            this.kryptonPalette.GridStyles.GridList.StateCommon.Background.Color1 = System.Drawing.Color.Black;
            this.kryptonPalette.GridStyles.GridList.StateCommon.BackStyle = PaletteBackStyle.GridCustom2;
            this.kryptonPalette.GridStyles.GridList.StateNormal.DataCell.Back.Color1 = System.Drawing.Color.Black;
            this.kryptonPalette.GridStyles.GridList.StateNormal.DataCell.Content.Color1 = System.Drawing.Color.White;
            this.kryptonPalette.GridStyles.GridList.StateSelected.DataCell.Back.Color1 = System.Drawing.Color.Gold;
            this.kryptonPalette.GridStyles.GridList.StateSelected.DataCell.Back.Color2 = System.Drawing.Color.DarkKhaki;
            this.kryptonPalette.GridStyles.GridList.StateSelected.DataCell.Back.ColorStyle = PaletteColorStyle.SolidDiagonalEnd;
            base.AccessibleRole = AccessibleRole.MenuBar;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.ClientSize = new System.Drawing.Size(0x137, 0xe2);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.optionsBar);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "LoginFrm";
            this.Text = "LORRITOR Talk Login";
            base.Load += new EventHandler(this.LoginFrm_Load);
            ((ISupportInitialize)pictureBox).EndInit();
            ((ISupportInitialize)this.panel2).EndInit();
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)this.optionsBar).EndInit();
            this.optionsBar.ResumeLayout(false);
            ((ISupportInitialize)this.optionsPage).EndInit();
            this.optionsPage.ResumeLayout(false);
            ((ISupportInitialize)this.panel1).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)this.errorProvider).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
