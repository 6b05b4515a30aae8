namespace Lorritor.VIP7.PribeLor
{
    partial class StationProgrammingLauncher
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
            this.manageGreetingsButton = new System.Windows.Forms.Button();
            this.voiceMailSecurityButton = new System.Windows.Forms.Button();
            this.setRemindersButton = new System.Windows.Forms.Button();
            this.stationAudiblesButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.stationOptionsButton = new System.Windows.Forms.Button();
            this.featureKeysButton = new System.Windows.Forms.Button();
            this.entryExitButton = new System.Windows.Forms.Button();
            this.quietTimeButton = new System.Windows.Forms.Button();
            this.reachMeButton = new System.Windows.Forms.Button();
            this.cellularManagementButton = new System.Windows.Forms.Button();
            this.mobileMessagingButton = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // manageGreetingsButton
            // 
            this.manageGreetingsButton.Location = new System.Drawing.Point(25, 30);
            this.manageGreetingsButton.Name = "manageGreetingsButton";
            this.manageGreetingsButton.Size = new System.Drawing.Size(84, 42);
            this.manageGreetingsButton.TabIndex = 0;
            this.manageGreetingsButton.Text = "Manage Greetings";
            this.manageGreetingsButton.UseVisualStyleBackColor = true;
            this.manageGreetingsButton.Click += new System.EventHandler(this.manageGreetingsButton_Click);
            // 
            // voiceMailSecurityButton
            // 
            this.voiceMailSecurityButton.Location = new System.Drawing.Point(273, 30);
            this.voiceMailSecurityButton.Name = "voiceMailSecurityButton";
            this.voiceMailSecurityButton.Size = new System.Drawing.Size(84, 42);
            this.voiceMailSecurityButton.TabIndex = 1;
            this.voiceMailSecurityButton.Text = "Voice Mail Security";
            this.voiceMailSecurityButton.UseVisualStyleBackColor = true;
            this.voiceMailSecurityButton.Click += new System.EventHandler(this.voiceMailSecurityButton_Click);
            // 
            // setRemindersButton
            // 
            this.setRemindersButton.Location = new System.Drawing.Point(149, 30);
            this.setRemindersButton.Name = "setRemindersButton";
            this.setRemindersButton.Size = new System.Drawing.Size(84, 42);
            this.setRemindersButton.TabIndex = 2;
            this.setRemindersButton.Text = "Set Greeting Reminders";
            this.setRemindersButton.UseVisualStyleBackColor = true;
            this.setRemindersButton.Click += new System.EventHandler(this.setRemindersButton_Click);
            // 
            // stationAudiblesButton
            // 
            this.stationAudiblesButton.Location = new System.Drawing.Point(397, 30);
            this.stationAudiblesButton.Name = "stationAudiblesButton";
            this.stationAudiblesButton.Size = new System.Drawing.Size(84, 42);
            this.stationAudiblesButton.TabIndex = 3;
            this.stationAudiblesButton.Text = "Station Audibles";
            this.stationAudiblesButton.UseVisualStyleBackColor = true;
            this.stationAudiblesButton.Click += new System.EventHandler(this.stationAudiblesButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button9);
            this.groupBox1.Controls.Add(this.mobileMessagingButton);
            this.groupBox1.Controls.Add(this.cellularManagementButton);
            this.groupBox1.Controls.Add(this.reachMeButton);
            this.groupBox1.Controls.Add(this.quietTimeButton);
            this.groupBox1.Controls.Add(this.entryExitButton);
            this.groupBox1.Controls.Add(this.featureKeysButton);
            this.groupBox1.Controls.Add(this.stationOptionsButton);
            this.groupBox1.Controls.Add(this.stationAudiblesButton);
            this.groupBox1.Controls.Add(this.manageGreetingsButton);
            this.groupBox1.Controls.Add(this.setRemindersButton);
            this.groupBox1.Controls.Add(this.voiceMailSecurityButton);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(506, 252);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // stationOptionsButton
            // 
            this.stationOptionsButton.Location = new System.Drawing.Point(25, 107);
            this.stationOptionsButton.Name = "stationOptionsButton";
            this.stationOptionsButton.Size = new System.Drawing.Size(84, 42);
            this.stationOptionsButton.TabIndex = 4;
            this.stationOptionsButton.Text = "Station Options";
            this.stationOptionsButton.UseVisualStyleBackColor = true;
            this.stationOptionsButton.Click += new System.EventHandler(this.stationOptionsButton_Click);
            // 
            // featureKeysButton
            // 
            this.featureKeysButton.Location = new System.Drawing.Point(149, 107);
            this.featureKeysButton.Name = "featureKeysButton";
            this.featureKeysButton.Size = new System.Drawing.Size(84, 42);
            this.featureKeysButton.TabIndex = 5;
            this.featureKeysButton.Text = "Feature Keys";
            this.featureKeysButton.UseVisualStyleBackColor = true;
            this.featureKeysButton.Click += new System.EventHandler(this.featureKeysButton_Click);
            // 
            // entryExitButton
            // 
            this.entryExitButton.Location = new System.Drawing.Point(273, 107);
            this.entryExitButton.Name = "entryExitButton";
            this.entryExitButton.Size = new System.Drawing.Size(84, 42);
            this.entryExitButton.TabIndex = 6;
            this.entryExitButton.Text = "Entry / Exit";
            this.entryExitButton.UseVisualStyleBackColor = true;
            this.entryExitButton.Click += new System.EventHandler(this.entryExitButton_Click);
            // 
            // quietTimeButton
            // 
            this.quietTimeButton.Location = new System.Drawing.Point(397, 107);
            this.quietTimeButton.Name = "quietTimeButton";
            this.quietTimeButton.Size = new System.Drawing.Size(84, 42);
            this.quietTimeButton.TabIndex = 7;
            this.quietTimeButton.Text = "Quiet Time";
            this.quietTimeButton.UseVisualStyleBackColor = true;
            this.quietTimeButton.Click += new System.EventHandler(this.quietTimeButton_Click);
            // 
            // reachMeButton
            // 
            this.reachMeButton.Location = new System.Drawing.Point(25, 184);
            this.reachMeButton.Name = "reachMeButton";
            this.reachMeButton.Size = new System.Drawing.Size(84, 42);
            this.reachMeButton.TabIndex = 8;
            this.reachMeButton.Text = "Reach Me";
            this.reachMeButton.UseVisualStyleBackColor = true;
            this.reachMeButton.Click += new System.EventHandler(this.reachMeButton_Click);
            // 
            // cellularManagementButton
            // 
            this.cellularManagementButton.Location = new System.Drawing.Point(149, 184);
            this.cellularManagementButton.Name = "cellularManagementButton";
            this.cellularManagementButton.Size = new System.Drawing.Size(84, 42);
            this.cellularManagementButton.TabIndex = 9;
            this.cellularManagementButton.Text = "Cellular Management";
            this.cellularManagementButton.UseVisualStyleBackColor = true;
            this.cellularManagementButton.Click += new System.EventHandler(this.cellularManagementButton_Click);
            // 
            // mobileMessagingButton
            // 
            this.mobileMessagingButton.Location = new System.Drawing.Point(273, 184);
            this.mobileMessagingButton.Name = "mobileMessagingButton";
            this.mobileMessagingButton.Size = new System.Drawing.Size(84, 42);
            this.mobileMessagingButton.TabIndex = 10;
            this.mobileMessagingButton.Text = "Mobile Messaging";
            this.mobileMessagingButton.UseVisualStyleBackColor = true;
            this.mobileMessagingButton.Click += new System.EventHandler(this.mobileMessagingButton_Click);
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(397, 184);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(84, 42);
            this.button9.TabIndex = 11;
            this.button9.UseVisualStyleBackColor = true;
            // 
            // StationProgrammingLauncher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "StationProgrammingLauncher";
            this.Size = new System.Drawing.Size(515, 277);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button manageGreetingsButton;
        private System.Windows.Forms.Button voiceMailSecurityButton;
        private System.Windows.Forms.Button setRemindersButton;
        private System.Windows.Forms.Button stationAudiblesButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button mobileMessagingButton;
        private System.Windows.Forms.Button cellularManagementButton;
        private System.Windows.Forms.Button reachMeButton;
        private System.Windows.Forms.Button quietTimeButton;
        private System.Windows.Forms.Button entryExitButton;
        private System.Windows.Forms.Button featureKeysButton;
        private System.Windows.Forms.Button stationOptionsButton;
    }
}
