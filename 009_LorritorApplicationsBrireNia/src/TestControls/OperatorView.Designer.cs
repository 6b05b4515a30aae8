namespace Lorritor.Applications.BrireNia.TestControls
{
    partial class OperatorView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.operatorListView = new System.Windows.Forms.ListView();
            this.callIDColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.lineNumberColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.callStateColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.tenantIDColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.callOwnerColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.deptColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.numberColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.numberLabel = new System.Windows.Forms.Label();
            this.numberTextBox = new System.Windows.Forms.TextBox();
            this.transferButton = new System.Windows.Forms.Button();
            this.answerButton = new System.Windows.Forms.Button();
            this.queueButton = new System.Windows.Forms.Button();
            this.holdButton = new System.Windows.Forms.Button();
            this.exclHoldButton = new System.Windows.Forms.Button();
            this.queueTransferButton = new System.Windows.Forms.Button();
            this.holdTransferButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // operatorListView
            // 
            this.operatorListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.operatorListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.callIDColumnHeader,
            this.lineNumberColumnHeader,
            this.callStateColumnHeader,
            this.tenantIDColumnHeader,
            this.callOwnerColumnHeader,
            this.deptColumnHeader,
            this.numberColumnHeader,
            this.nameColumnHeader});
            this.operatorListView.FullRowSelect = true;
            this.operatorListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.operatorListView.HideSelection = false;
            this.operatorListView.Location = new System.Drawing.Point(0, 0);
            this.operatorListView.MultiSelect = false;
            this.operatorListView.Name = "operatorListView";
            this.operatorListView.Size = new System.Drawing.Size(410, 394);
            this.operatorListView.TabIndex = 0;
            this.operatorListView.UseCompatibleStateImageBehavior = false;
            this.operatorListView.View = System.Windows.Forms.View.Details;
            this.operatorListView.SelectedIndexChanged += new System.EventHandler(this.operatorListView_SelectedIndexChanged);
            // 
            // callIDColumnHeader
            // 
            this.callIDColumnHeader.Text = "Call ID";
            this.callIDColumnHeader.Width = 100;
            // 
            // lineNumberColumnHeader
            // 
            this.lineNumberColumnHeader.Text = "Line Number";
            this.lineNumberColumnHeader.Width = 100;
            // 
            // callStateColumnHeader
            // 
            this.callStateColumnHeader.Text = "Call State";
            this.callStateColumnHeader.Width = 120;
            // 
            // tenantIDColumnHeader
            // 
            this.tenantIDColumnHeader.Text = "Tenant";
            // 
            // callOwnerColumnHeader
            // 
            this.callOwnerColumnHeader.Text = "Call Owner";
            this.callOwnerColumnHeader.Width = 100;
            // 
            // deptColumnHeader
            // 
            this.deptColumnHeader.Text = "Department";
            this.deptColumnHeader.Width = 100;
            // 
            // numberColumnHeader
            // 
            this.numberColumnHeader.Text = "Number";
            this.numberColumnHeader.Width = 100;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 100;
            // 
            // numberLabel
            // 
            this.numberLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numberLabel.AutoSize = true;
            this.numberLabel.Location = new System.Drawing.Point(417, 4);
            this.numberLabel.Name = "numberLabel";
            this.numberLabel.Size = new System.Drawing.Size(44, 13);
            this.numberLabel.TabIndex = 1;
            this.numberLabel.Text = "Number";
            // 
            // numberTextBox
            // 
            this.numberTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numberTextBox.Location = new System.Drawing.Point(415, 26);
            this.numberTextBox.Name = "numberTextBox";
            this.numberTextBox.Size = new System.Drawing.Size(76, 20);
            this.numberTextBox.TabIndex = 2;
            // 
            // transferButton
            // 
            this.transferButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.transferButton.Location = new System.Drawing.Point(415, 82);
            this.transferButton.Name = "transferButton";
            this.transferButton.Size = new System.Drawing.Size(75, 23);
            this.transferButton.TabIndex = 3;
            this.transferButton.Text = "Transfer";
            this.transferButton.UseVisualStyleBackColor = true;
            this.transferButton.Click += new System.EventHandler(this.transferButton_Click);
            // 
            // answerButton
            // 
            this.answerButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.answerButton.Location = new System.Drawing.Point(415, 111);
            this.answerButton.Name = "answerButton";
            this.answerButton.Size = new System.Drawing.Size(75, 23);
            this.answerButton.TabIndex = 4;
            this.answerButton.Text = "Answer";
            this.answerButton.UseVisualStyleBackColor = true;
            this.answerButton.Click += new System.EventHandler(this.answerButton_Click);
            // 
            // queueButton
            // 
            this.queueButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.queueButton.Location = new System.Drawing.Point(415, 140);
            this.queueButton.Name = "queueButton";
            this.queueButton.Size = new System.Drawing.Size(75, 23);
            this.queueButton.TabIndex = 5;
            this.queueButton.Text = "Queue";
            this.queueButton.UseVisualStyleBackColor = true;
            this.queueButton.Click += new System.EventHandler(this.queueButton_Click);
            // 
            // holdButton
            // 
            this.holdButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.holdButton.Location = new System.Drawing.Point(415, 198);
            this.holdButton.Name = "holdButton";
            this.holdButton.Size = new System.Drawing.Size(75, 23);
            this.holdButton.TabIndex = 7;
            this.holdButton.Text = "Hold";
            this.holdButton.UseVisualStyleBackColor = true;
            this.holdButton.Click += new System.EventHandler(this.holdButton_Click);
            // 
            // exclHoldButton
            // 
            this.exclHoldButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.exclHoldButton.Location = new System.Drawing.Point(415, 227);
            this.exclHoldButton.Name = "exclHoldButton";
            this.exclHoldButton.Size = new System.Drawing.Size(75, 23);
            this.exclHoldButton.TabIndex = 8;
            this.exclHoldButton.Text = "Ex Hold";
            this.exclHoldButton.UseVisualStyleBackColor = true;
            this.exclHoldButton.Click += new System.EventHandler(this.exclHoldButton_Click);
            // 
            // queueTransferButton
            // 
            this.queueTransferButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.queueTransferButton.Location = new System.Drawing.Point(415, 169);
            this.queueTransferButton.Name = "queueTransferButton";
            this.queueTransferButton.Size = new System.Drawing.Size(75, 23);
            this.queueTransferButton.TabIndex = 6;
            this.queueTransferButton.Text = "Q Transfer";
            this.queueTransferButton.UseVisualStyleBackColor = true;
            this.queueTransferButton.Click += new System.EventHandler(this.queueTransferButton_Click);
            // 
            // holdTransferButton
            // 
            this.holdTransferButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.holdTransferButton.Location = new System.Drawing.Point(415, 254);
            this.holdTransferButton.Name = "holdTransferButton";
            this.holdTransferButton.Size = new System.Drawing.Size(75, 23);
            this.holdTransferButton.TabIndex = 9;
            this.holdTransferButton.Text = "H Transfer";
            this.holdTransferButton.UseVisualStyleBackColor = true;
            this.holdTransferButton.Click += new System.EventHandler(this.holdTransferButton_Click);
            // 
            // OperatorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.holdTransferButton);
            this.Controls.Add(this.queueTransferButton);
            this.Controls.Add(this.exclHoldButton);
            this.Controls.Add(this.holdButton);
            this.Controls.Add(this.queueButton);
            this.Controls.Add(this.answerButton);
            this.Controls.Add(this.transferButton);
            this.Controls.Add(this.numberTextBox);
            this.Controls.Add(this.numberLabel);
            this.Controls.Add(this.operatorListView);
            this.Name = "OperatorView";
            this.Size = new System.Drawing.Size(494, 394);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView operatorListView;
        private System.Windows.Forms.ColumnHeader callIDColumnHeader;
        private System.Windows.Forms.ColumnHeader lineNumberColumnHeader;
        private System.Windows.Forms.ColumnHeader callStateColumnHeader;
        private System.Windows.Forms.ColumnHeader tenantIDColumnHeader;
        private System.Windows.Forms.ColumnHeader callOwnerColumnHeader;
        private System.Windows.Forms.ColumnHeader deptColumnHeader;
        private System.Windows.Forms.ColumnHeader numberColumnHeader;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.Label numberLabel;
        private System.Windows.Forms.TextBox numberTextBox;
        private System.Windows.Forms.Button transferButton;
        private System.Windows.Forms.Button answerButton;
        private System.Windows.Forms.Button queueButton;
        private System.Windows.Forms.Button holdButton;
        private System.Windows.Forms.Button exclHoldButton;
        private System.Windows.Forms.Button queueTransferButton;
        private System.Windows.Forms.Button holdTransferButton;
    }
}
