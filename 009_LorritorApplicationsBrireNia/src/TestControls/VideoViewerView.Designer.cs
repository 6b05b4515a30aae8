namespace Lorritor.Applications.BrireNia.TestControls
{
    partial class VideoViewerView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.videoViewerListView = new System.Windows.Forms.ListView();
            this.videoAdapterIDColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.macAddressColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.ipAddressColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.portColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.rfidColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.typeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.passwordColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.lastEventColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.authorizedColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.viewerTypeLabel = new System.Windows.Forms.Label();
            this.viewerTypeTextBox = new System.Windows.Forms.TextBox();
            this.refreshButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // videoViewerListView
            // 
            this.videoViewerListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.videoViewerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.videoAdapterIDColumnHeader,
            this.nameColumnHeader,
            this.macAddressColumnHeader,
            this.ipAddressColumnHeader,
            this.portColumnHeader,
            this.rfidColumnHeader,
            this.typeColumnHeader,
            this.passwordColumnHeader,
            this.lastEventColumnHeader,
            this.authorizedColumnHeader});
            this.videoViewerListView.FullRowSelect = true;
            this.videoViewerListView.Location = new System.Drawing.Point(3, 36);
            this.videoViewerListView.Name = "videoViewerListView";
            this.videoViewerListView.Size = new System.Drawing.Size(332, 211);
            this.videoViewerListView.TabIndex = 13;
            this.videoViewerListView.UseCompatibleStateImageBehavior = false;
            this.videoViewerListView.View = System.Windows.Forms.View.Details;
            // 
            // videoAdapterIDColumnHeader
            // 
            this.videoAdapterIDColumnHeader.Text = "ID";
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 100;
            // 
            // macAddressColumnHeader
            // 
            this.macAddressColumnHeader.Text = "Mac Address";
            this.macAddressColumnHeader.Width = 120;
            // 
            // ipAddressColumnHeader
            // 
            this.ipAddressColumnHeader.Text = "IP Address";
            this.ipAddressColumnHeader.Width = 100;
            // 
            // portColumnHeader
            // 
            this.portColumnHeader.Text = "Port";
            this.portColumnHeader.Width = 75;
            // 
            // rfidColumnHeader
            // 
            this.rfidColumnHeader.Text = "RfID";
            this.rfidColumnHeader.Width = 75;
            // 
            // typeColumnHeader
            // 
            this.typeColumnHeader.Text = "Type";
            this.typeColumnHeader.Width = 120;
            // 
            // passwordColumnHeader
            // 
            this.passwordColumnHeader.Text = "Password";
            this.passwordColumnHeader.Width = 100;
            // 
            // lastEventColumnHeader
            // 
            this.lastEventColumnHeader.Text = "Last Event";
            this.lastEventColumnHeader.Width = 125;
            // 
            // authorizedColumnHeader
            // 
            this.authorizedColumnHeader.Text = "Authorized";
            this.authorizedColumnHeader.Width = 75;
            // 
            // viewerTypeLabel
            // 
            this.viewerTypeLabel.AutoSize = true;
            this.viewerTypeLabel.Location = new System.Drawing.Point(10, 9);
            this.viewerTypeLabel.Name = "viewerTypeLabel";
            this.viewerTypeLabel.Size = new System.Drawing.Size(69, 13);
            this.viewerTypeLabel.TabIndex = 14;
            this.viewerTypeLabel.Text = "Viewer Type:";
            // 
            // viewerTypeTextBox
            // 
            this.viewerTypeTextBox.Location = new System.Drawing.Point(85, 6);
            this.viewerTypeTextBox.Name = "viewerTypeTextBox";
            this.viewerTypeTextBox.ReadOnly = true;
            this.viewerTypeTextBox.Size = new System.Drawing.Size(163, 20);
            this.viewerTypeTextBox.TabIndex = 15;
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(254, 5);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 24);
            this.refreshButton.TabIndex = 16;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // VideoViewerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.viewerTypeTextBox);
            this.Controls.Add(this.viewerTypeLabel);
            this.Controls.Add(this.videoViewerListView);
            this.Name = "VideoViewerView";
            this.Size = new System.Drawing.Size(338, 247);
            this.Load += new System.EventHandler(this.VideoViewerView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView videoViewerListView;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader videoAdapterIDColumnHeader;
        private System.Windows.Forms.ColumnHeader authorizedColumnHeader;
        private System.Windows.Forms.ColumnHeader macAddressColumnHeader;
        private System.Windows.Forms.ColumnHeader ipAddressColumnHeader;
        private System.Windows.Forms.ColumnHeader portColumnHeader;
        private System.Windows.Forms.ColumnHeader rfidColumnHeader;
        private System.Windows.Forms.ColumnHeader typeColumnHeader;
        private System.Windows.Forms.ColumnHeader passwordColumnHeader;
        private System.Windows.Forms.ColumnHeader lastEventColumnHeader;
        private System.Windows.Forms.Label viewerTypeLabel;
        private System.Windows.Forms.TextBox viewerTypeTextBox;
        private System.Windows.Forms.Button refreshButton;
    }
}
