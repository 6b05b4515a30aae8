namespace Lorritor.Applications.BrireNia.TestControls
{
    partial class StationProgrammingView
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
            this.labelStationSelection = new System.Windows.Forms.Label();
            this.componentComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelStationSelection
            // 
            this.labelStationSelection.AutoSize = true;
            this.labelStationSelection.Location = new System.Drawing.Point(5, 10);
            this.labelStationSelection.Name = "labelStationSelection";
            this.labelStationSelection.Size = new System.Drawing.Size(97, 13);
            this.labelStationSelection.TabIndex = 0;
            this.labelStationSelection.Text = "Select Component:";
            // 
            // componentComboBox
            // 
            this.componentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.componentComboBox.FormattingEnabled = true;
            this.componentComboBox.Location = new System.Drawing.Point(108, 7);
            this.componentComboBox.Name = "componentComboBox";
            this.componentComboBox.Size = new System.Drawing.Size(257, 21);
            this.componentComboBox.TabIndex = 1;
            this.componentComboBox.SelectedIndexChanged += new System.EventHandler(this.componentComboBox_SelectedIndexChanged);
            // 
            // StationProgrammingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.componentComboBox);
            this.Controls.Add(this.labelStationSelection);
            this.Name = "StationProgrammingView";
            this.Size = new System.Drawing.Size(417, 367);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelStationSelection;
        private System.Windows.Forms.ComboBox componentComboBox;
    }
}
