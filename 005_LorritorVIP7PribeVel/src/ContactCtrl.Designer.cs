namespace Lorritor.VIP7.PribeVel
{
    partial class ContactCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal bool onExtension = false;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactCtrl));
            this.name = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.contextMenuState = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshStateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.sortByNameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByExtMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortByStateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quote = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.contextMenuPicture = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.refreshPictureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.extensionCtrl = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.contextMenuState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.contextMenuPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(201, 6);
            // 
            // name
            // 
            this.name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.name.AutoSize = false;
            this.name.ContextMenuStrip = this.contextMenuState;
            this.name.Location = new System.Drawing.Point(-2, 3);
            this.name.Name = "name";
            this.name.Size = new System.Drawing.Size(153, 26);
            this.name.TabIndex = 6;
            this.name.Values.Image = global::Lorritor.VIP7.PribeVel.Properties.Resources.unavailable_mdpi;
            this.name.Values.Text = "Name";
            this.name.DoubleClick += new System.EventHandler(this.contact_DoubleClick);
            this.name.MouseDown += new System.Windows.Forms.MouseEventHandler(this.contactCtrl_MouseDown);
            this.name.MouseLeave += new System.EventHandler(this.contact_MouseLeave);
            this.name.MouseHover += new System.EventHandler(this.contact_MouseHover);
            // 
            // contextMenuState
            // 
            this.contextMenuState.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuState.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshStateMenuItem,
            toolStripSeparator3,
            this.sortByNameMenuItem,
            this.sortByExtMenuItem,
            this.sortByStateMenuItem});
            this.contextMenuState.Name = "contextMenuState";
            this.contextMenuState.Size = new System.Drawing.Size(205, 98);
            // 
            // refreshStateMenuItem
            // 
            this.refreshStateMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.refreshStateMenuItem.Name = "refreshStateMenuItem";
            this.refreshStateMenuItem.Size = new System.Drawing.Size(204, 22);
            this.refreshStateMenuItem.Text = "Refresh";
            this.refreshStateMenuItem.ToolTipText = "Query the target state to refresh it";
            this.refreshStateMenuItem.Click += new System.EventHandler(this.refreshState_Click);
            // 
            // sortByNameMenuItem
            // 
            this.sortByNameMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sortByNameMenuItem.Name = "sortByNameMenuItem";
            this.sortByNameMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.sortByNameMenuItem.Size = new System.Drawing.Size(204, 22);
            this.sortByNameMenuItem.Text = "Sort by name";
            this.sortByNameMenuItem.ToolTipText = "Sort by name";
            this.sortByNameMenuItem.Click += new System.EventHandler(this.sortByOption_Click);
            // 
            // sortByExtMenuItem
            // 
            this.sortByExtMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sortByExtMenuItem.Name = "sortByExtMenuItem";
            this.sortByExtMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.sortByExtMenuItem.Size = new System.Drawing.Size(204, 22);
            this.sortByExtMenuItem.Text = "Sort by extension";
            this.sortByExtMenuItem.ToolTipText = "Sort by extension";
            this.sortByExtMenuItem.Click += new System.EventHandler(this.sortByOption_Click);
            // 
            // sortByStateMenuItem
            // 
            this.sortByStateMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.sortByStateMenuItem.Name = "sortByStateMenuItem";
            this.sortByStateMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.sortByStateMenuItem.Size = new System.Drawing.Size(204, 22);
            this.sortByStateMenuItem.Text = "Sort by state";
            this.sortByStateMenuItem.ToolTipText = "Sort by state";
            this.sortByStateMenuItem.Click += new System.EventHandler(this.sortByOption_Click);
            // 
            // quote
            // 
            this.quote.ContextMenuStrip = this.contextMenuState;
            this.quote.Location = new System.Drawing.Point(-2, 28);
            this.quote.Name = "quote";
            this.quote.Size = new System.Drawing.Size(89, 20);
            this.quote.TabIndex = 8;
            this.quote.Values.Text = "Favorite quote";
            this.quote.DoubleClick += new System.EventHandler(this.contact_DoubleClick);
            this.quote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.contactCtrl_MouseDown);
            this.quote.MouseLeave += new System.EventHandler(this.contact_MouseLeave);
            this.quote.MouseHover += new System.EventHandler(this.contact_MouseHover);
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.ContextMenuStrip = this.contextMenuPicture;
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(231, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(48, 48);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 7;
            this.pictureBox.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBox, "Contact\'s picture. Right click to refresh it.");
            this.pictureBox.DoubleClick += new System.EventHandler(this.contact_DoubleClick);
            this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.contactCtrl_MouseDown);
            this.pictureBox.MouseLeave += new System.EventHandler(this.contact_MouseLeave);
            this.pictureBox.MouseHover += new System.EventHandler(this.contact_MouseHover);
            // 
            // contextMenuPicture
            // 
            this.contextMenuPicture.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.contextMenuPicture.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshPictureMenuItem});
            this.contextMenuPicture.Name = "contextMenuState";
            this.contextMenuPicture.Size = new System.Drawing.Size(149, 26);
            // 
            // refreshPictureMenuItem
            // 
            this.refreshPictureMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.refreshPictureMenuItem.Name = "refreshPictureMenuItem";
            this.refreshPictureMenuItem.Size = new System.Drawing.Size(148, 22);
            this.refreshPictureMenuItem.Text = "Refresh Photo";
            this.refreshPictureMenuItem.ToolTipText = "Query the target state to refresh it";
            this.refreshPictureMenuItem.Click += new System.EventHandler(this.refreshPicture_Click);
            // 
            // extensionCtrl
            // 
            this.extensionCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.extensionCtrl.ContextMenuStrip = this.contextMenuState;
            this.extensionCtrl.Location = new System.Drawing.Point(147, 3);
            this.extensionCtrl.Name = "extensionCtrl";
            this.extensionCtrl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.extensionCtrl.Size = new System.Drawing.Size(88, 26);
            this.extensionCtrl.StateCommon.Image.ImageH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.extensionCtrl.StateCommon.ShortText.TextH = ComponentFactory.Krypton.Toolkit.PaletteRelativeAlign.Far;
            this.extensionCtrl.TabIndex = 10;
            this.toolTip.SetToolTip(this.extensionCtrl, "Extension Number");
            this.extensionCtrl.Values.Image = ((System.Drawing.Image)(resources.GetObject("extensionCtrl.Values.Image")));
            this.extensionCtrl.Values.Text = "Extension";
            this.extensionCtrl.DoubleClick += new System.EventHandler(this.contact_DoubleClick);
            this.extensionCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.contactCtrl_MouseDown);
            this.extensionCtrl.MouseLeave += new System.EventHandler(this.contact_MouseLeave);
            this.extensionCtrl.MouseHover += new System.EventHandler(this.contact_MouseHover);
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.pictureBox);
            this.kryptonPanel1.Controls.Add(this.extensionCtrl);
            this.kryptonPanel1.Controls.Add(this.name);
            this.kryptonPanel1.Controls.Add(this.quote);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(279, 48);
            this.kryptonPanel1.TabIndex = 11;
            // 
            // ContactCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CausesValidation = false;
            this.Controls.Add(this.kryptonPanel1);
            this.Name = "ContactCtrl";
            this.Size = new System.Drawing.Size(279, 48);
            this.toolTip.SetToolTip(this, "A contact");
            this.Load += new System.EventHandler(this.ContactCtrl_Load);
            this.DoubleClick += new System.EventHandler(this.contact_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.contactCtrl_MouseDown);
            this.contextMenuState.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.contextMenuPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonLabel name;
        private System.Windows.Forms.PictureBox pictureBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel quote;
        private System.Windows.Forms.ToolStripMenuItem refreshStateMenuItem;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ContextMenuStrip contextMenuPicture;
        private System.Windows.Forms.ToolStripMenuItem refreshPictureMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortByNameMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortByExtMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortByStateMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuState;
        internal ComponentFactory.Krypton.Toolkit.KryptonLabel extensionCtrl;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
    }
}
