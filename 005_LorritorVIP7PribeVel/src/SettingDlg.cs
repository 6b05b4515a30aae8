/*
 * Edits chat settings: a save directory, a play-sound flag, a send-after-select flag and a list of
 * quick-message quotes. Properties read and write the controls directly, except Quotes, which
 * holds a list supplied by the caller. On load, the list box is filled from that list. Add,
 * Delete, Enter and selection then edit only the list box and the edit box. OK requires a
 * non-empty save directory and copies the list box back into the same list object before closing,
 * so a cancelled dialog leaves the caller's list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ComponentFactory.Krypton.Toolkit;
using System.IO;

namespace Lorritor.VIP7.PribeVel
{
    public class SettingDlg : ComponentFactory.Krypton.Toolkit.KryptonForm
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Read on Load and overwritten in place on OK, so the caller's own List object receives
        /// the edited quotes.
        /// </summary>
        private List<string> quotes;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox saveDirTB;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox playSoundChk;
        private ComponentFactory.Krypton.Toolkit.KryptonButton cancelBtn;
        private ComponentFactory.Krypton.Toolkit.KryptonButton okBtn;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton deleteBtn;
        private ComponentFactory.Krypton.Toolkit.KryptonButton addBtn;
        private ComponentFactory.Krypton.Toolkit.KryptonListBox quotesLB;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox quoteEdit;
        private ButtonSpecAny quoteBtn;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox sendAfterSelect;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox generalGB;
        private ComponentFactory.Krypton.Toolkit.KryptonButton browseBtn;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox notificationGB;

        public SettingDlg()
        {
            InitializeComponent();
        }

        #region Properties
        public string SaveDir
        {
            get { return saveDirTB.Text; }
            set { saveDirTB.Text = value; }
        }
        public bool PlaySound
        {
            get { return playSoundChk.Checked; }
            set { playSoundChk.Checked = value; }
        }
        public bool SendAfterSelect
        {
            get { return sendAfterSelect.Checked; }
            set { sendAfterSelect.Checked = value; }
        }
        /// <summary>
        /// Must hold a non-null list before the form loads, because SettingDlg_Load enumerates it.
        /// </summary>
        public List<string> Quotes
        {
            get { return quotes; }
            set { quotes = value; }
        }
        #endregion //Properties

        /// <summary>
        /// Requires a non-empty save directory. On failure it marks saveDirTB and returns, leaving
        /// the dialog open and the quotes untouched.
        /// </summary>
        private void okBtn_Click(object sender, EventArgs e)
        {
            if (saveDirTB.Text == string.Empty)
            {
                errorProvider.SetError(saveDirTB, "Please enter an extension number.");
                return;
            }
            else
            {
                // The list is cleared and refilled so it matches the list box's contents and
                // order, including deletions. For example, a list box holding [A, C] replaces an
                // earlier [A, B, C].
                quotes.Clear();
                foreach (string item in quotesLB.Items)
                    quotes.Add(item);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// The folder browser starts at the current text and writes back only when the user
        /// confirms. Cancelling leaves SaveDir as it was.
        /// </summary>
        private void browseBtn_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = "Select a save directory for chats";
            fd.SelectedPath = SaveDir;
            fd.ShowNewFolderButton = true;
            if (fd.ShowDialog() == DialogResult.OK)
            {
                SaveDir = fd.SelectedPath;
            }
        }

        /// <summary>
        /// Empty text is ignored and duplicates are allowed. Selecting the new index fires
        /// quotesLB_SelectedIndexChanged, which copies the same text back into quoteEdit.
        /// </summary>
        private void addBtn_Click(object sender, EventArgs e)
        {
            if (quoteEdit.Text != string.Empty)
            {
                int index = quotesLB.Items.Add(quoteEdit.Text);
                quotesLB.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Does nothing when no item is selected, that is, when SelectedIndex is -1.
        /// </summary>
        private void deleteBtn_Click(object sender, EventArgs e)
        {
            if (quotesLB.SelectedIndex >= 0)
            {
                quotesLB.Items.RemoveAt(quotesLB.SelectedIndex);
            }
        }

        /// <summary>
        /// Copies the selected quote into the editor so it can be changed and added again. An index
        /// of -1 leaves the editor text unchanged.
        /// </summary>
        private void quotesLB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (quotesLB.SelectedIndex >= 0)
            {
                quoteEdit.Text = quotesLB.Items[quotesLB.SelectedIndex] as string;
            }
        }

        /// <summary>
        /// Enter appends the current text as a new item and selects it.
        /// </summary>
        private void quoteEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                int index = quotesLB.Items.Add(quoteEdit.Text);
                quotesLB.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Rebuilds the list box from quotes each time the form loads. Edits stay in the list box
        /// until okBtn_Click copies them back.
        /// </summary>
        private void SettingDlg_Load(object sender, EventArgs e)
        {
            quotesLB.Items.Clear();
            foreach (string item in quotes)
                quotesLB.Items.Add(item);
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion	//Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// cancelBtn carries DialogResult.Cancel and is the form's CancelButton, so Cancel or
        /// Escape closes without running okBtn_Click and discards quote edits. quoteEdit accepts at
        /// most 1024 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingDlg));
            this.generalGB = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.browseBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.saveDirTB = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.notificationGB = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.playSoundChk = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.cancelBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.okBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.kryptonGroupBox1 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.sendAfterSelect = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.deleteBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.addBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.quotesLB = new ComponentFactory.Krypton.Toolkit.KryptonListBox();
            this.quoteEdit = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.quoteBtn = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            ((System.ComponentModel.ISupportInitialize)(this.generalGB)).BeginInit();
            this.generalGB.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.notificationGB)).BeginInit();
            this.notificationGB.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).BeginInit();
            this.kryptonGroupBox1.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // generalGB
            //
            this.generalGB.CaptionStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            this.generalGB.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            this.generalGB.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.HeaderPrimary;
            this.generalGB.Location = new System.Drawing.Point(125, 284);
            this.generalGB.Name = "generalGB";
            this.generalGB.Size = new System.Drawing.Size(362, 81);
            this.generalGB.TabIndex = 0;
            this.generalGB.Values.Heading = "General";
            //
            // generalGB.Panel
            //
            this.generalGB.Panel.Controls.Add(this.browseBtn);
            this.generalGB.Panel.Controls.Add(this.saveDirTB);
            this.generalGB.Panel.Controls.Add(this.kryptonLabel1);
            //
            // browseBtn
            //
            this.browseBtn.Location = new System.Drawing.Point(329, 15);
            this.browseBtn.Name = "browseBtn";
            this.browseBtn.Size = new System.Drawing.Size(22, 25);
            this.browseBtn.TabIndex = 2;
            this.browseBtn.Values.Text = "...";
            this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
            //
            // saveDirTB
            //
            this.saveDirTB.Location = new System.Drawing.Point(6, 20);
            this.saveDirTB.Name = "saveDirTB";
            this.saveDirTB.Size = new System.Drawing.Size(317, 20);
            this.saveDirTB.TabIndex = 1;
            //
            // kryptonLabel1
            //
            this.kryptonLabel1.Location = new System.Drawing.Point(3, 3);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(92, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Save Directory:";
            //
            // notificationGB
            //
            this.notificationGB.CaptionStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            this.notificationGB.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            this.notificationGB.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.HeaderPrimary;
            this.notificationGB.Location = new System.Drawing.Point(4, 284);
            this.notificationGB.Name = "notificationGB";
            this.notificationGB.Size = new System.Drawing.Size(115, 81);
            this.notificationGB.TabIndex = 1;
            this.notificationGB.Values.Heading = "Notification";
            //
            // notificationGB.Panel
            //
            this.notificationGB.Panel.Controls.Add(this.playSoundChk);
            //
            // playSoundChk
            //
            this.playSoundChk.Location = new System.Drawing.Point(15, 23);
            this.playSoundChk.Name = "playSoundChk";
            this.playSoundChk.Size = new System.Drawing.Size(83, 20);
            this.playSoundChk.TabIndex = 2;
            this.playSoundChk.Values.Text = "Play sound";
            //
            // cancelBtn
            //
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(397, 393);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.TabIndex = 4;
            this.cancelBtn.Values.Text = "Cancel";
            //
            // okBtn
            //
            this.okBtn.Location = new System.Drawing.Point(278, 393);
            this.okBtn.Name = "okBtn";
            this.okBtn.TabIndex = 3;
            this.okBtn.Values.Text = "OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            //
            // errorProvider
            //
            this.errorProvider.ContainerControl = this;
            //
            // kryptonGroupBox1
            //
            this.kryptonGroupBox1.CaptionStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            this.kryptonGroupBox1.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            this.kryptonGroupBox1.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.HeaderPrimary;
            this.kryptonGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.kryptonGroupBox1.Name = "kryptonGroupBox1";
            this.kryptonGroupBox1.Size = new System.Drawing.Size(484, 275);
            this.kryptonGroupBox1.TabIndex = 5;
            this.kryptonGroupBox1.Values.Heading = "Quick Messages";
            //
            // kryptonGroupBox1.Panel
            //
            this.kryptonGroupBox1.Panel.Controls.Add(this.sendAfterSelect);
            this.kryptonGroupBox1.Panel.Controls.Add(this.deleteBtn);
            this.kryptonGroupBox1.Panel.Controls.Add(this.addBtn);
            this.kryptonGroupBox1.Panel.Controls.Add(this.quotesLB);
            this.kryptonGroupBox1.Panel.Controls.Add(this.quoteEdit);
            //
            // sendAfterSelect
            //
            this.sendAfterSelect.Location = new System.Drawing.Point(408, 110);
            this.sendAfterSelect.Name = "sendAfterSelect";
            this.sendAfterSelect.Size = new System.Drawing.Size(56, 52);
            this.sendAfterSelect.TabIndex = 15;
            this.sendAfterSelect.Values.Text = "Send\r\nafter\r\nSelect\r\n";
            //
            // deleteBtn
            //
            this.deleteBtn.Location = new System.Drawing.Point(408, 49);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(67, 25);
            this.deleteBtn.TabIndex = 14;
            this.deleteBtn.Values.Text = "Delete";
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            //
            // addBtn
            //
            this.addBtn.Location = new System.Drawing.Point(407, 18);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(67, 25);
            this.addBtn.TabIndex = 13;
            this.addBtn.Values.Text = "Add";
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            //
            // quotesLB
            //
            this.quotesLB.Location = new System.Drawing.Point(14, 49);
            this.quotesLB.Name = "quotesLB";
            this.quotesLB.Size = new System.Drawing.Size(387, 185);
            this.quotesLB.TabIndex = 12;
            this.quotesLB.SelectedIndexChanged += new System.EventHandler(this.quotesLB_SelectedIndexChanged);
            //
            // quoteEdit
            //
            this.quoteEdit.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
            this.quoteBtn});
            this.quoteEdit.Location = new System.Drawing.Point(14, 11);
            this.quoteEdit.MaxLength = 1024;
            this.quoteEdit.MinimumSize = new System.Drawing.Size(0, 24);
            this.quoteEdit.Name = "quoteEdit";
            this.quoteEdit.Size = new System.Drawing.Size(387, 32);
            this.quoteEdit.TabIndex = 11;
            this.quoteEdit.WordWrap = false;
            this.quoteEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.quoteEdit_KeyDown);
            //
            // quoteBtn
            //
            this.quoteBtn.Image = ((System.Drawing.Image)(resources.GetObject("quoteBtn.Image")));
            this.quoteBtn.Style = ComponentFactory.Krypton.Toolkit.PaletteButtonStyle.Standalone;
            this.quoteBtn.ToolTipStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.SuperTip;
            this.quoteBtn.Type = ComponentFactory.Krypton.Toolkit.PaletteButtonSpecStyle.Generic;
            this.quoteBtn.UniqueName = "85A3025A02924A2A4BAC3F42CBD37F58";
            //
            // kryptonPanel1
            //
            this.kryptonPanel1.Controls.Add(this.kryptonGroupBox1);
            this.kryptonPanel1.Controls.Add(this.generalGB);
            this.kryptonPanel1.Controls.Add(this.cancelBtn);
            this.kryptonPanel1.Controls.Add(this.notificationGB);
            this.kryptonPanel1.Controls.Add(this.okBtn);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(494, 430);
            this.kryptonPanel1.TabIndex = 6;
            //
            // SettingDlg
            //
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(494, 430);
            this.Controls.Add(this.kryptonPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingDlg_Load);
            this.generalGB.Panel.ResumeLayout(false);
            this.generalGB.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.generalGB)).EndInit();
            this.notificationGB.Panel.ResumeLayout(false);
            this.notificationGB.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.notificationGB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.kryptonGroupBox1.Panel.ResumeLayout(false);
            this.kryptonGroupBox1.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion	
    } /* END CLASS DEFINITION SettingDlg */
}
