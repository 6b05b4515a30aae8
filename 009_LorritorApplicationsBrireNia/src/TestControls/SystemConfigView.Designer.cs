namespace Lorritor.Applications.BrireNia.TestControls
{
    partial class SystemConfigView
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
            this.systemTypeDisplayLabel = new System.Windows.Forms.Label();
            this.systemTypeLabel = new System.Windows.Forms.Label();
            this.phoneTypeDisplayLabel = new System.Windows.Forms.Label();
            this.phoneTypeLabel = new System.Windows.Forms.Label();
            this.extensionDisplayLabel = new System.Windows.Forms.Label();
            this.extensionLabel = new System.Windows.Forms.Label();
            this.passwordDisplayLabel = new System.Windows.Forms.Label();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.nspipDisplayLabel = new System.Windows.Forms.Label();
            this.nspipLabel = new System.Windows.Forms.Label();
            this.unifiedDisplayLabel = new System.Windows.Forms.Label();
            this.unifiedMessaging = new System.Windows.Forms.Label();
            this.vipTypeDisplayLabel = new System.Windows.Forms.Label();
            this.vipTypeLabel = new System.Windows.Forms.Label();
            this.privacyDisplayLabel = new System.Windows.Forms.Label();
            this.privacyLabel = new System.Windows.Forms.Label();
            this.presenceDisplayLabel = new System.Windows.Forms.Label();
            this.presenceLabel = new System.Windows.Forms.Label();
            this.dss1DisplayLabel = new System.Windows.Forms.Label();
            this.dss1Label = new System.Windows.Forms.Label();
            this.dss2DisplayLabel = new System.Windows.Forms.Label();
            this.dss2Label = new System.Windows.Forms.Label();
            this.dateTimeStampLabel = new System.Windows.Forms.Label();
            this.updateDateTimeButton = new System.Windows.Forms.Button();
            this.systemGroupBox = new System.Windows.Forms.GroupBox();
            this.databaseOwnerLabel = new System.Windows.Forms.Label();
            this.databaseOwnerDisplayLabel = new System.Windows.Forms.Label();
            this.coEndLabel = new System.Windows.Forms.Label();
            this.coStartLabel = new System.Windows.Forms.Label();
            this.coLineRangeLabel = new System.Windows.Forms.Label();
            this.pageEndLabel = new System.Windows.Forms.Label();
            this.pageStartLabel = new System.Windows.Forms.Label();
            this.pageDisplayLabel = new System.Windows.Forms.Label();
            this.acdAdminEndLabel = new System.Windows.Forms.Label();
            this.acdAdminStartLabel = new System.Windows.Forms.Label();
            this.acdAdminDisplayLabel = new System.Windows.Forms.Label();
            this.acdLoginEndLabel = new System.Windows.Forms.Label();
            this.acdLoginStartLabel = new System.Windows.Forms.Label();
            this.acdLoginDisplayLabel = new System.Windows.Forms.Label();
            this.lorritorLinkEndLabel = new System.Windows.Forms.Label();
            this.lorritorLinkStartLabel = new System.Windows.Forms.Label();
            this.lorritorLinkDisplayLabel = new System.Windows.Forms.Label();
            this.remoteCabinetEndLabel = new System.Windows.Forms.Label();
            this.remoteCabinetStartLabel = new System.Windows.Forms.Label();
            this.remoteCabinetDisplayLabel = new System.Windows.Forms.Label();
            this.speedDialEndLabel = new System.Windows.Forms.Label();
            this.speedDialStartLabel = new System.Windows.Forms.Label();
            this.speedDialDisplayLabel = new System.Windows.Forms.Label();
            this.featureKeysEndLabel = new System.Windows.Forms.Label();
            this.featureKeysStartLabel = new System.Windows.Forms.Label();
            this.featureKeysDisplayLabel = new System.Windows.Forms.Label();
            this.cascadeEndLabel = new System.Windows.Forms.Label();
            this.cascadeStartLabel = new System.Windows.Forms.Label();
            this.cascadeDisplayLabel = new System.Windows.Forms.Label();
            this.groupEndLabel = new System.Windows.Forms.Label();
            this.groupStartLabel = new System.Windows.Forms.Label();
            this.groupDisplayLabel = new System.Windows.Forms.Label();
            this.qaEndLabel = new System.Windows.Forms.Label();
            this.qaStartLabel = new System.Windows.Forms.Label();
            this.qaDisplayLabel = new System.Windows.Forms.Label();
            this.guestInfo2EndLabel = new System.Windows.Forms.Label();
            this.guestInfo2StartLabel = new System.Windows.Forms.Label();
            this.guestInfo2DisplayLabel = new System.Windows.Forms.Label();
            this.guestInfo1EndLabel = new System.Windows.Forms.Label();
            this.guestInfo1StartLabel = new System.Windows.Forms.Label();
            this.guestInfo1DisplayLabel = new System.Windows.Forms.Label();
            this.departmentEndLabel = new System.Windows.Forms.Label();
            this.departmentStartLabel = new System.Windows.Forms.Label();
            this.deapartmentRangeDisplayLabel = new System.Windows.Forms.Label();
            this.stationEndLabel = new System.Windows.Forms.Label();
            this.stationStartLabel = new System.Windows.Forms.Label();
            this.stationRangeDisplayLabel = new System.Windows.Forms.Label();
            this.overheadLabel = new System.Windows.Forms.Label();
            this.overheadDisplayLabel = new System.Windows.Forms.Label();
            this.broadcastLabel = new System.Windows.Forms.Label();
            this.broadcastDisplayLabel = new System.Windows.Forms.Label();
            this.numberingPlanLabel = new System.Windows.Forms.Label();
            this.numberingPlanDisplaylabel = new System.Windows.Forms.Label();
            this.assocCordlessPhoneLabel = new System.Windows.Forms.Label();
            this.assocCordlessPhoneDisplayLabel = new System.Windows.Forms.Label();
            this.trunkToTrunkLabel = new System.Windows.Forms.Label();
            this.trunkToTrunkDisplayLabel = new System.Windows.Forms.Label();
            this.refreshButton = new System.Windows.Forms.Button();
            this.systemGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // systemTypeDisplayLabel
            // 
            this.systemTypeDisplayLabel.AutoSize = true;
            this.systemTypeDisplayLabel.Location = new System.Drawing.Point(19, 27);
            this.systemTypeDisplayLabel.Name = "systemTypeDisplayLabel";
            this.systemTypeDisplayLabel.Size = new System.Drawing.Size(71, 13);
            this.systemTypeDisplayLabel.TabIndex = 0;
            this.systemTypeDisplayLabel.Text = "System Type:";
            // 
            // systemTypeLabel
            // 
            this.systemTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.systemTypeLabel.Location = new System.Drawing.Point(134, 25);
            this.systemTypeLabel.Name = "systemTypeLabel";
            this.systemTypeLabel.Size = new System.Drawing.Size(100, 15);
            this.systemTypeLabel.TabIndex = 1;
            this.systemTypeLabel.Text = "Unknown";
            // 
            // phoneTypeDisplayLabel
            // 
            this.phoneTypeDisplayLabel.AutoSize = true;
            this.phoneTypeDisplayLabel.Location = new System.Drawing.Point(19, 54);
            this.phoneTypeDisplayLabel.Name = "phoneTypeDisplayLabel";
            this.phoneTypeDisplayLabel.Size = new System.Drawing.Size(68, 13);
            this.phoneTypeDisplayLabel.TabIndex = 3;
            this.phoneTypeDisplayLabel.Text = "Phone Type:";
            // 
            // phoneTypeLabel
            // 
            this.phoneTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.phoneTypeLabel.Location = new System.Drawing.Point(134, 52);
            this.phoneTypeLabel.Name = "phoneTypeLabel";
            this.phoneTypeLabel.Size = new System.Drawing.Size(100, 15);
            this.phoneTypeLabel.TabIndex = 4;
            this.phoneTypeLabel.Text = "Unknown";
            // 
            // extensionDisplayLabel
            // 
            this.extensionDisplayLabel.AutoSize = true;
            this.extensionDisplayLabel.Location = new System.Drawing.Point(19, 108);
            this.extensionDisplayLabel.Name = "extensionDisplayLabel";
            this.extensionDisplayLabel.Size = new System.Drawing.Size(56, 13);
            this.extensionDisplayLabel.TabIndex = 5;
            this.extensionDisplayLabel.Text = "Extension:";
            // 
            // extensionLabel
            // 
            this.extensionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.extensionLabel.Location = new System.Drawing.Point(134, 106);
            this.extensionLabel.Name = "extensionLabel";
            this.extensionLabel.Size = new System.Drawing.Size(100, 15);
            this.extensionLabel.TabIndex = 6;
            this.extensionLabel.Text = "Unknown";
            // 
            // passwordDisplayLabel
            // 
            this.passwordDisplayLabel.AutoSize = true;
            this.passwordDisplayLabel.Location = new System.Drawing.Point(19, 135);
            this.passwordDisplayLabel.Name = "passwordDisplayLabel";
            this.passwordDisplayLabel.Size = new System.Drawing.Size(56, 13);
            this.passwordDisplayLabel.TabIndex = 7;
            this.passwordDisplayLabel.Text = "Password:";
            // 
            // passwordLabel
            // 
            this.passwordLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.passwordLabel.Location = new System.Drawing.Point(134, 133);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(100, 15);
            this.passwordLabel.TabIndex = 8;
            this.passwordLabel.Text = "Unknown";
            // 
            // nspipDisplayLabel
            // 
            this.nspipDisplayLabel.AutoSize = true;
            this.nspipDisplayLabel.Location = new System.Drawing.Point(19, 81);
            this.nspipDisplayLabel.Name = "nspipDisplayLabel";
            this.nspipDisplayLabel.Size = new System.Drawing.Size(86, 13);
            this.nspipDisplayLabel.TabIndex = 9;
            this.nspipDisplayLabel.Text = "NSP IP Address:";
            // 
            // nspipLabel
            // 
            this.nspipLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.nspipLabel.Location = new System.Drawing.Point(134, 79);
            this.nspipLabel.Name = "nspipLabel";
            this.nspipLabel.Size = new System.Drawing.Size(100, 15);
            this.nspipLabel.TabIndex = 10;
            this.nspipLabel.Text = "Unknown";
            // 
            // unifiedDisplayLabel
            // 
            this.unifiedDisplayLabel.AutoSize = true;
            this.unifiedDisplayLabel.Location = new System.Drawing.Point(19, 162);
            this.unifiedDisplayLabel.Name = "unifiedDisplayLabel";
            this.unifiedDisplayLabel.Size = new System.Drawing.Size(97, 13);
            this.unifiedDisplayLabel.TabIndex = 11;
            this.unifiedDisplayLabel.Text = "Unified Messaging:";
            // 
            // unifiedMessaging
            // 
            this.unifiedMessaging.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.unifiedMessaging.Location = new System.Drawing.Point(134, 160);
            this.unifiedMessaging.Name = "unifiedMessaging";
            this.unifiedMessaging.Size = new System.Drawing.Size(100, 15);
            this.unifiedMessaging.TabIndex = 12;
            this.unifiedMessaging.Text = "Unknown";
            // 
            // vipTypeDisplayLabel
            // 
            this.vipTypeDisplayLabel.AutoSize = true;
            this.vipTypeDisplayLabel.Location = new System.Drawing.Point(19, 189);
            this.vipTypeDisplayLabel.Name = "vipTypeDisplayLabel";
            this.vipTypeDisplayLabel.Size = new System.Drawing.Size(52, 13);
            this.vipTypeDisplayLabel.TabIndex = 13;
            this.vipTypeDisplayLabel.Text = "Vip Type:";
            // 
            // vipTypeLabel
            // 
            this.vipTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.vipTypeLabel.Location = new System.Drawing.Point(134, 187);
            this.vipTypeLabel.Name = "vipTypeLabel";
            this.vipTypeLabel.Size = new System.Drawing.Size(100, 15);
            this.vipTypeLabel.TabIndex = 14;
            this.vipTypeLabel.Text = "Unknown";
            // 
            // privacyDisplayLabel
            // 
            this.privacyDisplayLabel.AutoSize = true;
            this.privacyDisplayLabel.Location = new System.Drawing.Point(19, 216);
            this.privacyDisplayLabel.Name = "privacyDisplayLabel";
            this.privacyDisplayLabel.Size = new System.Drawing.Size(45, 13);
            this.privacyDisplayLabel.TabIndex = 15;
            this.privacyDisplayLabel.Text = "Privacy:";
            // 
            // privacyLabel
            // 
            this.privacyLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.privacyLabel.Location = new System.Drawing.Point(134, 214);
            this.privacyLabel.Name = "privacyLabel";
            this.privacyLabel.Size = new System.Drawing.Size(100, 15);
            this.privacyLabel.TabIndex = 16;
            this.privacyLabel.Text = "Unknown";
            // 
            // presenceDisplayLabel
            // 
            this.presenceDisplayLabel.AutoSize = true;
            this.presenceDisplayLabel.Location = new System.Drawing.Point(19, 243);
            this.presenceDisplayLabel.Name = "presenceDisplayLabel";
            this.presenceDisplayLabel.Size = new System.Drawing.Size(55, 13);
            this.presenceDisplayLabel.TabIndex = 17;
            this.presenceDisplayLabel.Text = "Presence:";
            // 
            // presenceLabel
            // 
            this.presenceLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.presenceLabel.Location = new System.Drawing.Point(134, 241);
            this.presenceLabel.Name = "presenceLabel";
            this.presenceLabel.Size = new System.Drawing.Size(100, 15);
            this.presenceLabel.TabIndex = 18;
            this.presenceLabel.Text = "Unknown";
            // 
            // dss1DisplayLabel
            // 
            this.dss1DisplayLabel.AutoSize = true;
            this.dss1DisplayLabel.Location = new System.Drawing.Point(19, 270);
            this.dss1DisplayLabel.Name = "dss1DisplayLabel";
            this.dss1DisplayLabel.Size = new System.Drawing.Size(38, 13);
            this.dss1DisplayLabel.TabIndex = 19;
            this.dss1DisplayLabel.Text = "DSS1:";
            // 
            // dss1Label
            // 
            this.dss1Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dss1Label.Location = new System.Drawing.Point(134, 268);
            this.dss1Label.Name = "dss1Label";
            this.dss1Label.Size = new System.Drawing.Size(100, 15);
            this.dss1Label.TabIndex = 20;
            this.dss1Label.Text = "Unknown";
            // 
            // dss2DisplayLabel
            // 
            this.dss2DisplayLabel.AutoSize = true;
            this.dss2DisplayLabel.Location = new System.Drawing.Point(19, 297);
            this.dss2DisplayLabel.Name = "dss2DisplayLabel";
            this.dss2DisplayLabel.Size = new System.Drawing.Size(38, 13);
            this.dss2DisplayLabel.TabIndex = 21;
            this.dss2DisplayLabel.Text = "DSS2:";
            // 
            // dss2Label
            // 
            this.dss2Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dss2Label.Location = new System.Drawing.Point(134, 295);
            this.dss2Label.Name = "dss2Label";
            this.dss2Label.Size = new System.Drawing.Size(100, 15);
            this.dss2Label.TabIndex = 22;
            this.dss2Label.Text = "Unknown";
            // 
            // dateTimeStampLabel
            // 
            this.dateTimeStampLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dateTimeStampLabel.Location = new System.Drawing.Point(534, 21);
            this.dateTimeStampLabel.Name = "dateTimeStampLabel";
            this.dateTimeStampLabel.Size = new System.Drawing.Size(212, 18);
            this.dateTimeStampLabel.TabIndex = 24;
            this.dateTimeStampLabel.Text = "Unknown";
            // 
            // updateDateTimeButton
            // 
            this.updateDateTimeButton.Location = new System.Drawing.Point(752, 17);
            this.updateDateTimeButton.Name = "updateDateTimeButton";
            this.updateDateTimeButton.Size = new System.Drawing.Size(106, 23);
            this.updateDateTimeButton.TabIndex = 25;
            this.updateDateTimeButton.Text = "Update DateTime";
            this.updateDateTimeButton.Click += new System.EventHandler(this.updateDateTimeButton_Click);
            // 
            // systemGroupBox
            // 
            this.systemGroupBox.Controls.Add(this.refreshButton);
            this.systemGroupBox.Controls.Add(this.assocCordlessPhoneLabel);
            this.systemGroupBox.Controls.Add(this.assocCordlessPhoneDisplayLabel);
            this.systemGroupBox.Controls.Add(this.trunkToTrunkLabel);
            this.systemGroupBox.Controls.Add(this.trunkToTrunkDisplayLabel);
            this.systemGroupBox.Controls.Add(this.databaseOwnerLabel);
            this.systemGroupBox.Controls.Add(this.databaseOwnerDisplayLabel);
            this.systemGroupBox.Controls.Add(this.coEndLabel);
            this.systemGroupBox.Controls.Add(this.coStartLabel);
            this.systemGroupBox.Controls.Add(this.coLineRangeLabel);
            this.systemGroupBox.Controls.Add(this.pageEndLabel);
            this.systemGroupBox.Controls.Add(this.pageStartLabel);
            this.systemGroupBox.Controls.Add(this.pageDisplayLabel);
            this.systemGroupBox.Controls.Add(this.acdAdminEndLabel);
            this.systemGroupBox.Controls.Add(this.acdAdminStartLabel);
            this.systemGroupBox.Controls.Add(this.acdAdminDisplayLabel);
            this.systemGroupBox.Controls.Add(this.acdLoginEndLabel);
            this.systemGroupBox.Controls.Add(this.acdLoginStartLabel);
            this.systemGroupBox.Controls.Add(this.acdLoginDisplayLabel);
            this.systemGroupBox.Controls.Add(this.lorritorLinkEndLabel);
            this.systemGroupBox.Controls.Add(this.lorritorLinkStartLabel);
            this.systemGroupBox.Controls.Add(this.lorritorLinkDisplayLabel);
            this.systemGroupBox.Controls.Add(this.remoteCabinetEndLabel);
            this.systemGroupBox.Controls.Add(this.remoteCabinetStartLabel);
            this.systemGroupBox.Controls.Add(this.remoteCabinetDisplayLabel);
            this.systemGroupBox.Controls.Add(this.speedDialEndLabel);
            this.systemGroupBox.Controls.Add(this.speedDialStartLabel);
            this.systemGroupBox.Controls.Add(this.speedDialDisplayLabel);
            this.systemGroupBox.Controls.Add(this.featureKeysEndLabel);
            this.systemGroupBox.Controls.Add(this.featureKeysStartLabel);
            this.systemGroupBox.Controls.Add(this.featureKeysDisplayLabel);
            this.systemGroupBox.Controls.Add(this.cascadeEndLabel);
            this.systemGroupBox.Controls.Add(this.cascadeStartLabel);
            this.systemGroupBox.Controls.Add(this.cascadeDisplayLabel);
            this.systemGroupBox.Controls.Add(this.groupEndLabel);
            this.systemGroupBox.Controls.Add(this.groupStartLabel);
            this.systemGroupBox.Controls.Add(this.groupDisplayLabel);
            this.systemGroupBox.Controls.Add(this.qaEndLabel);
            this.systemGroupBox.Controls.Add(this.qaStartLabel);
            this.systemGroupBox.Controls.Add(this.qaDisplayLabel);
            this.systemGroupBox.Controls.Add(this.guestInfo2EndLabel);
            this.systemGroupBox.Controls.Add(this.guestInfo2StartLabel);
            this.systemGroupBox.Controls.Add(this.guestInfo2DisplayLabel);
            this.systemGroupBox.Controls.Add(this.guestInfo1EndLabel);
            this.systemGroupBox.Controls.Add(this.guestInfo1StartLabel);
            this.systemGroupBox.Controls.Add(this.guestInfo1DisplayLabel);
            this.systemGroupBox.Controls.Add(this.departmentEndLabel);
            this.systemGroupBox.Controls.Add(this.departmentStartLabel);
            this.systemGroupBox.Controls.Add(this.deapartmentRangeDisplayLabel);
            this.systemGroupBox.Controls.Add(this.stationEndLabel);
            this.systemGroupBox.Controls.Add(this.stationStartLabel);
            this.systemGroupBox.Controls.Add(this.stationRangeDisplayLabel);
            this.systemGroupBox.Controls.Add(this.overheadLabel);
            this.systemGroupBox.Controls.Add(this.overheadDisplayLabel);
            this.systemGroupBox.Controls.Add(this.broadcastLabel);
            this.systemGroupBox.Controls.Add(this.broadcastDisplayLabel);
            this.systemGroupBox.Controls.Add(this.numberingPlanLabel);
            this.systemGroupBox.Controls.Add(this.numberingPlanDisplaylabel);
            this.systemGroupBox.Controls.Add(this.systemTypeDisplayLabel);
            this.systemGroupBox.Controls.Add(this.updateDateTimeButton);
            this.systemGroupBox.Controls.Add(this.systemTypeLabel);
            this.systemGroupBox.Controls.Add(this.dateTimeStampLabel);
            this.systemGroupBox.Controls.Add(this.phoneTypeDisplayLabel);
            this.systemGroupBox.Controls.Add(this.dss2Label);
            this.systemGroupBox.Controls.Add(this.phoneTypeLabel);
            this.systemGroupBox.Controls.Add(this.dss2DisplayLabel);
            this.systemGroupBox.Controls.Add(this.extensionDisplayLabel);
            this.systemGroupBox.Controls.Add(this.dss1Label);
            this.systemGroupBox.Controls.Add(this.extensionLabel);
            this.systemGroupBox.Controls.Add(this.dss1DisplayLabel);
            this.systemGroupBox.Controls.Add(this.passwordDisplayLabel);
            this.systemGroupBox.Controls.Add(this.presenceLabel);
            this.systemGroupBox.Controls.Add(this.passwordLabel);
            this.systemGroupBox.Controls.Add(this.presenceDisplayLabel);
            this.systemGroupBox.Controls.Add(this.nspipDisplayLabel);
            this.systemGroupBox.Controls.Add(this.privacyLabel);
            this.systemGroupBox.Controls.Add(this.nspipLabel);
            this.systemGroupBox.Controls.Add(this.privacyDisplayLabel);
            this.systemGroupBox.Controls.Add(this.unifiedDisplayLabel);
            this.systemGroupBox.Controls.Add(this.vipTypeLabel);
            this.systemGroupBox.Controls.Add(this.unifiedMessaging);
            this.systemGroupBox.Controls.Add(this.vipTypeDisplayLabel);
            this.systemGroupBox.Location = new System.Drawing.Point(3, 3);
            this.systemGroupBox.Name = "systemGroupBox";
            this.systemGroupBox.Size = new System.Drawing.Size(867, 409);
            this.systemGroupBox.TabIndex = 26;
            this.systemGroupBox.TabStop = false;
            this.systemGroupBox.Text = "System Group";
            // 
            // databaseOwnerLabel
            // 
            this.databaseOwnerLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.databaseOwnerLabel.Location = new System.Drawing.Point(134, 318);
            this.databaseOwnerLabel.Name = "databaseOwnerLabel";
            this.databaseOwnerLabel.Size = new System.Drawing.Size(100, 15);
            this.databaseOwnerLabel.TabIndex = 78;
            this.databaseOwnerLabel.Text = "Unknown";
            // 
            // databaseOwnerDisplayLabel
            // 
            this.databaseOwnerDisplayLabel.AutoSize = true;
            this.databaseOwnerDisplayLabel.Location = new System.Drawing.Point(19, 320);
            this.databaseOwnerDisplayLabel.Name = "databaseOwnerDisplayLabel";
            this.databaseOwnerDisplayLabel.Size = new System.Drawing.Size(90, 13);
            this.databaseOwnerDisplayLabel.TabIndex = 77;
            this.databaseOwnerDisplayLabel.Text = "Database Owner:";
            // 
            // coEndLabel
            // 
            this.coEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.coEndLabel.Location = new System.Drawing.Point(477, 106);
            this.coEndLabel.Name = "coEndLabel";
            this.coEndLabel.Size = new System.Drawing.Size(75, 15);
            this.coEndLabel.TabIndex = 76;
            this.coEndLabel.Text = "Unknown";
            this.coEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // coStartLabel
            // 
            this.coStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.coStartLabel.Location = new System.Drawing.Point(390, 106);
            this.coStartLabel.Name = "coStartLabel";
            this.coStartLabel.Size = new System.Drawing.Size(75, 15);
            this.coStartLabel.TabIndex = 75;
            this.coStartLabel.Text = "Unknown";
            this.coStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // coLineRangeLabel
            // 
            this.coLineRangeLabel.AutoSize = true;
            this.coLineRangeLabel.Location = new System.Drawing.Point(283, 107);
            this.coLineRangeLabel.Name = "coLineRangeLabel";
            this.coLineRangeLabel.Size = new System.Drawing.Size(83, 13);
            this.coLineRangeLabel.TabIndex = 74;
            this.coLineRangeLabel.Text = "CO Line Range:";
            // 
            // pageEndLabel
            // 
            this.pageEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pageEndLabel.Location = new System.Drawing.Point(783, 184);
            this.pageEndLabel.Name = "pageEndLabel";
            this.pageEndLabel.Size = new System.Drawing.Size(75, 15);
            this.pageEndLabel.TabIndex = 73;
            this.pageEndLabel.Text = "Unknown";
            this.pageEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pageStartLabel
            // 
            this.pageStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pageStartLabel.Location = new System.Drawing.Point(696, 184);
            this.pageStartLabel.Name = "pageStartLabel";
            this.pageStartLabel.Size = new System.Drawing.Size(75, 15);
            this.pageStartLabel.TabIndex = 72;
            this.pageStartLabel.Text = "Unknown";
            this.pageStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pageDisplayLabel
            // 
            this.pageDisplayLabel.AutoSize = true;
            this.pageDisplayLabel.Location = new System.Drawing.Point(589, 186);
            this.pageDisplayLabel.Name = "pageDisplayLabel";
            this.pageDisplayLabel.Size = new System.Drawing.Size(35, 13);
            this.pageDisplayLabel.TabIndex = 71;
            this.pageDisplayLabel.Text = "Page:";
            // 
            // acdAdminEndLabel
            // 
            this.acdAdminEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.acdAdminEndLabel.Location = new System.Drawing.Point(783, 157);
            this.acdAdminEndLabel.Name = "acdAdminEndLabel";
            this.acdAdminEndLabel.Size = new System.Drawing.Size(75, 15);
            this.acdAdminEndLabel.TabIndex = 70;
            this.acdAdminEndLabel.Text = "Unknown";
            this.acdAdminEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // acdAdminStartLabel
            // 
            this.acdAdminStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.acdAdminStartLabel.Location = new System.Drawing.Point(696, 157);
            this.acdAdminStartLabel.Name = "acdAdminStartLabel";
            this.acdAdminStartLabel.Size = new System.Drawing.Size(75, 15);
            this.acdAdminStartLabel.TabIndex = 69;
            this.acdAdminStartLabel.Text = "Unknown";
            this.acdAdminStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // acdAdminDisplayLabel
            // 
            this.acdAdminDisplayLabel.AutoSize = true;
            this.acdAdminDisplayLabel.Location = new System.Drawing.Point(589, 159);
            this.acdAdminDisplayLabel.Name = "acdAdminDisplayLabel";
            this.acdAdminDisplayLabel.Size = new System.Drawing.Size(64, 13);
            this.acdAdminDisplayLabel.TabIndex = 68;
            this.acdAdminDisplayLabel.Text = "ACD Admin:";
            // 
            // acdLoginEndLabel
            // 
            this.acdLoginEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.acdLoginEndLabel.Location = new System.Drawing.Point(783, 130);
            this.acdLoginEndLabel.Name = "acdLoginEndLabel";
            this.acdLoginEndLabel.Size = new System.Drawing.Size(75, 15);
            this.acdLoginEndLabel.TabIndex = 67;
            this.acdLoginEndLabel.Text = "Unknown";
            this.acdLoginEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // acdLoginStartLabel
            // 
            this.acdLoginStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.acdLoginStartLabel.Location = new System.Drawing.Point(696, 130);
            this.acdLoginStartLabel.Name = "acdLoginStartLabel";
            this.acdLoginStartLabel.Size = new System.Drawing.Size(75, 15);
            this.acdLoginStartLabel.TabIndex = 66;
            this.acdLoginStartLabel.Text = "Unknown";
            this.acdLoginStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // acdLoginDisplayLabel
            // 
            this.acdLoginDisplayLabel.AutoSize = true;
            this.acdLoginDisplayLabel.Location = new System.Drawing.Point(589, 132);
            this.acdLoginDisplayLabel.Name = "acdLoginDisplayLabel";
            this.acdLoginDisplayLabel.Size = new System.Drawing.Size(61, 13);
            this.acdLoginDisplayLabel.TabIndex = 65;
            this.acdLoginDisplayLabel.Text = "ACD Login:";
            // 
            // lorritorLinkEndLabel
            // 
            this.lorritorLinkEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lorritorLinkEndLabel.Location = new System.Drawing.Point(783, 103);
            this.lorritorLinkEndLabel.Name = "lorritorLinkEndLabel";
            this.lorritorLinkEndLabel.Size = new System.Drawing.Size(75, 15);
            this.lorritorLinkEndLabel.TabIndex = 64;
            this.lorritorLinkEndLabel.Text = "Unknown";
            this.lorritorLinkEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lorritorLinkStartLabel
            // 
            this.lorritorLinkStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lorritorLinkStartLabel.Location = new System.Drawing.Point(696, 103);
            this.lorritorLinkStartLabel.Name = "lorritorLinkStartLabel";
            this.lorritorLinkStartLabel.Size = new System.Drawing.Size(75, 15);
            this.lorritorLinkStartLabel.TabIndex = 63;
            this.lorritorLinkStartLabel.Text = "Unknown";
            this.lorritorLinkStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lorritorLinkDisplayLabel
            // 
            this.lorritorLinkDisplayLabel.AutoSize = true;
            this.lorritorLinkDisplayLabel.Location = new System.Drawing.Point(589, 105);
            this.lorritorLinkDisplayLabel.Name = "lorritorLinkDisplayLabel";
            this.lorritorLinkDisplayLabel.Size = new System.Drawing.Size(47, 13);
            this.lorritorLinkDisplayLabel.TabIndex = 62;
            this.lorritorLinkDisplayLabel.Text = "LORRITOR-Link";
            // 
            // remoteCabinetEndLabel
            // 
            this.remoteCabinetEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.remoteCabinetEndLabel.Location = new System.Drawing.Point(783, 76);
            this.remoteCabinetEndLabel.Name = "remoteCabinetEndLabel";
            this.remoteCabinetEndLabel.Size = new System.Drawing.Size(75, 15);
            this.remoteCabinetEndLabel.TabIndex = 61;
            this.remoteCabinetEndLabel.Text = "Unknown";
            this.remoteCabinetEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // remoteCabinetStartLabel
            // 
            this.remoteCabinetStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.remoteCabinetStartLabel.Location = new System.Drawing.Point(696, 76);
            this.remoteCabinetStartLabel.Name = "remoteCabinetStartLabel";
            this.remoteCabinetStartLabel.Size = new System.Drawing.Size(75, 15);
            this.remoteCabinetStartLabel.TabIndex = 60;
            this.remoteCabinetStartLabel.Text = "Unknown";
            this.remoteCabinetStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // remoteCabinetDisplayLabel
            // 
            this.remoteCabinetDisplayLabel.AutoSize = true;
            this.remoteCabinetDisplayLabel.Location = new System.Drawing.Point(589, 78);
            this.remoteCabinetDisplayLabel.Name = "remoteCabinetDisplayLabel";
            this.remoteCabinetDisplayLabel.Size = new System.Drawing.Size(86, 13);
            this.remoteCabinetDisplayLabel.TabIndex = 59;
            this.remoteCabinetDisplayLabel.Text = "Remote Cabinet:";
            // 
            // speedDialEndLabel
            // 
            this.speedDialEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.speedDialEndLabel.Location = new System.Drawing.Point(477, 346);
            this.speedDialEndLabel.Name = "speedDialEndLabel";
            this.speedDialEndLabel.Size = new System.Drawing.Size(75, 15);
            this.speedDialEndLabel.TabIndex = 58;
            this.speedDialEndLabel.Text = "Unknown";
            this.speedDialEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // speedDialStartLabel
            // 
            this.speedDialStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.speedDialStartLabel.Location = new System.Drawing.Point(390, 346);
            this.speedDialStartLabel.Name = "speedDialStartLabel";
            this.speedDialStartLabel.Size = new System.Drawing.Size(75, 15);
            this.speedDialStartLabel.TabIndex = 57;
            this.speedDialStartLabel.Text = "Unknown";
            this.speedDialStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // speedDialDisplayLabel
            // 
            this.speedDialDisplayLabel.AutoSize = true;
            this.speedDialDisplayLabel.Location = new System.Drawing.Point(283, 348);
            this.speedDialDisplayLabel.Name = "speedDialDisplayLabel";
            this.speedDialDisplayLabel.Size = new System.Drawing.Size(62, 13);
            this.speedDialDisplayLabel.TabIndex = 56;
            this.speedDialDisplayLabel.Text = "Speed Dial:";
            // 
            // featureKeysEndLabel
            // 
            this.featureKeysEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.featureKeysEndLabel.Location = new System.Drawing.Point(477, 319);
            this.featureKeysEndLabel.Name = "featureKeysEndLabel";
            this.featureKeysEndLabel.Size = new System.Drawing.Size(75, 15);
            this.featureKeysEndLabel.TabIndex = 55;
            this.featureKeysEndLabel.Text = "Unknown";
            this.featureKeysEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // featureKeysStartLabel
            // 
            this.featureKeysStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.featureKeysStartLabel.Location = new System.Drawing.Point(390, 319);
            this.featureKeysStartLabel.Name = "featureKeysStartLabel";
            this.featureKeysStartLabel.Size = new System.Drawing.Size(75, 15);
            this.featureKeysStartLabel.TabIndex = 54;
            this.featureKeysStartLabel.Text = "Unknown";
            this.featureKeysStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // featureKeysDisplayLabel
            // 
            this.featureKeysDisplayLabel.AutoSize = true;
            this.featureKeysDisplayLabel.Location = new System.Drawing.Point(283, 321);
            this.featureKeysDisplayLabel.Name = "featureKeysDisplayLabel";
            this.featureKeysDisplayLabel.Size = new System.Drawing.Size(72, 13);
            this.featureKeysDisplayLabel.TabIndex = 53;
            this.featureKeysDisplayLabel.Text = "Feature Keys:";
            // 
            // cascadeEndLabel
            // 
            this.cascadeEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cascadeEndLabel.Location = new System.Drawing.Point(477, 292);
            this.cascadeEndLabel.Name = "cascadeEndLabel";
            this.cascadeEndLabel.Size = new System.Drawing.Size(75, 15);
            this.cascadeEndLabel.TabIndex = 52;
            this.cascadeEndLabel.Text = "Unknown";
            this.cascadeEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cascadeStartLabel
            // 
            this.cascadeStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cascadeStartLabel.Location = new System.Drawing.Point(390, 292);
            this.cascadeStartLabel.Name = "cascadeStartLabel";
            this.cascadeStartLabel.Size = new System.Drawing.Size(75, 15);
            this.cascadeStartLabel.TabIndex = 51;
            this.cascadeStartLabel.Text = "Unknown";
            this.cascadeStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cascadeDisplayLabel
            // 
            this.cascadeDisplayLabel.AutoSize = true;
            this.cascadeDisplayLabel.Location = new System.Drawing.Point(283, 294);
            this.cascadeDisplayLabel.Name = "cascadeDisplayLabel";
            this.cascadeDisplayLabel.Size = new System.Drawing.Size(71, 13);
            this.cascadeDisplayLabel.TabIndex = 50;
            this.cascadeDisplayLabel.Text = "Cascade MB:";
            // 
            // groupEndLabel
            // 
            this.groupEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.groupEndLabel.Location = new System.Drawing.Point(477, 265);
            this.groupEndLabel.Name = "groupEndLabel";
            this.groupEndLabel.Size = new System.Drawing.Size(75, 15);
            this.groupEndLabel.TabIndex = 49;
            this.groupEndLabel.Text = "Unknown";
            this.groupEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupStartLabel
            // 
            this.groupStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.groupStartLabel.Location = new System.Drawing.Point(390, 265);
            this.groupStartLabel.Name = "groupStartLabel";
            this.groupStartLabel.Size = new System.Drawing.Size(75, 15);
            this.groupStartLabel.TabIndex = 48;
            this.groupStartLabel.Text = "Unknown";
            this.groupStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupDisplayLabel
            // 
            this.groupDisplayLabel.AutoSize = true;
            this.groupDisplayLabel.Location = new System.Drawing.Point(283, 267);
            this.groupDisplayLabel.Name = "groupDisplayLabel";
            this.groupDisplayLabel.Size = new System.Drawing.Size(58, 13);
            this.groupDisplayLabel.TabIndex = 47;
            this.groupDisplayLabel.Text = "Group MB:";
            // 
            // qaEndLabel
            // 
            this.qaEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.qaEndLabel.Location = new System.Drawing.Point(477, 238);
            this.qaEndLabel.Name = "qaEndLabel";
            this.qaEndLabel.Size = new System.Drawing.Size(75, 15);
            this.qaEndLabel.TabIndex = 46;
            this.qaEndLabel.Text = "Unknown";
            this.qaEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // qaStartLabel
            // 
            this.qaStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.qaStartLabel.Location = new System.Drawing.Point(390, 238);
            this.qaStartLabel.Name = "qaStartLabel";
            this.qaStartLabel.Size = new System.Drawing.Size(75, 15);
            this.qaStartLabel.TabIndex = 45;
            this.qaStartLabel.Text = "Unknown";
            this.qaStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // qaDisplayLabel
            // 
            this.qaDisplayLabel.AutoSize = true;
            this.qaDisplayLabel.Location = new System.Drawing.Point(283, 240);
            this.qaDisplayLabel.Name = "qaDisplayLabel";
            this.qaDisplayLabel.Size = new System.Drawing.Size(44, 13);
            this.qaDisplayLabel.TabIndex = 44;
            this.qaDisplayLabel.Text = "QA MB:";
            // 
            // guestInfo2EndLabel
            // 
            this.guestInfo2EndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.guestInfo2EndLabel.Location = new System.Drawing.Point(477, 211);
            this.guestInfo2EndLabel.Name = "guestInfo2EndLabel";
            this.guestInfo2EndLabel.Size = new System.Drawing.Size(75, 15);
            this.guestInfo2EndLabel.TabIndex = 43;
            this.guestInfo2EndLabel.Text = "Unknown";
            this.guestInfo2EndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // guestInfo2StartLabel
            // 
            this.guestInfo2StartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.guestInfo2StartLabel.Location = new System.Drawing.Point(390, 211);
            this.guestInfo2StartLabel.Name = "guestInfo2StartLabel";
            this.guestInfo2StartLabel.Size = new System.Drawing.Size(75, 15);
            this.guestInfo2StartLabel.TabIndex = 42;
            this.guestInfo2StartLabel.Text = "Unknown";
            this.guestInfo2StartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // guestInfo2DisplayLabel
            // 
            this.guestInfo2DisplayLabel.AutoSize = true;
            this.guestInfo2DisplayLabel.Location = new System.Drawing.Point(283, 213);
            this.guestInfo2DisplayLabel.Name = "guestInfo2DisplayLabel";
            this.guestInfo2DisplayLabel.Size = new System.Drawing.Size(87, 13);
            this.guestInfo2DisplayLabel.TabIndex = 41;
            this.guestInfo2DisplayLabel.Text = "Guest Info MB 2:";
            // 
            // guestInfo1EndLabel
            // 
            this.guestInfo1EndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.guestInfo1EndLabel.Location = new System.Drawing.Point(477, 184);
            this.guestInfo1EndLabel.Name = "guestInfo1EndLabel";
            this.guestInfo1EndLabel.Size = new System.Drawing.Size(75, 15);
            this.guestInfo1EndLabel.TabIndex = 40;
            this.guestInfo1EndLabel.Text = "Unknown";
            this.guestInfo1EndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // guestInfo1StartLabel
            // 
            this.guestInfo1StartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.guestInfo1StartLabel.Location = new System.Drawing.Point(390, 184);
            this.guestInfo1StartLabel.Name = "guestInfo1StartLabel";
            this.guestInfo1StartLabel.Size = new System.Drawing.Size(75, 15);
            this.guestInfo1StartLabel.TabIndex = 39;
            this.guestInfo1StartLabel.Text = "Unknown";
            this.guestInfo1StartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // guestInfo1DisplayLabel
            // 
            this.guestInfo1DisplayLabel.AutoSize = true;
            this.guestInfo1DisplayLabel.Location = new System.Drawing.Point(283, 186);
            this.guestInfo1DisplayLabel.Name = "guestInfo1DisplayLabel";
            this.guestInfo1DisplayLabel.Size = new System.Drawing.Size(87, 13);
            this.guestInfo1DisplayLabel.TabIndex = 38;
            this.guestInfo1DisplayLabel.Text = "Guest Info MB 1:";
            // 
            // departmentEndLabel
            // 
            this.departmentEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.departmentEndLabel.Location = new System.Drawing.Point(477, 157);
            this.departmentEndLabel.Name = "departmentEndLabel";
            this.departmentEndLabel.Size = new System.Drawing.Size(75, 15);
            this.departmentEndLabel.TabIndex = 37;
            this.departmentEndLabel.Text = "Unknown";
            this.departmentEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // departmentStartLabel
            // 
            this.departmentStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.departmentStartLabel.Location = new System.Drawing.Point(390, 157);
            this.departmentStartLabel.Name = "departmentStartLabel";
            this.departmentStartLabel.Size = new System.Drawing.Size(75, 15);
            this.departmentStartLabel.TabIndex = 36;
            this.departmentStartLabel.Text = "Unknown";
            this.departmentStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // deapartmentRangeDisplayLabel
            // 
            this.deapartmentRangeDisplayLabel.AutoSize = true;
            this.deapartmentRangeDisplayLabel.Location = new System.Drawing.Point(283, 159);
            this.deapartmentRangeDisplayLabel.Name = "deapartmentRangeDisplayLabel";
            this.deapartmentRangeDisplayLabel.Size = new System.Drawing.Size(100, 13);
            this.deapartmentRangeDisplayLabel.TabIndex = 35;
            this.deapartmentRangeDisplayLabel.Text = "Department Range:";
            // 
            // stationEndLabel
            // 
            this.stationEndLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.stationEndLabel.Location = new System.Drawing.Point(477, 130);
            this.stationEndLabel.Name = "stationEndLabel";
            this.stationEndLabel.Size = new System.Drawing.Size(75, 15);
            this.stationEndLabel.TabIndex = 34;
            this.stationEndLabel.Text = "Unknown";
            this.stationEndLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // stationStartLabel
            // 
            this.stationStartLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.stationStartLabel.Location = new System.Drawing.Point(390, 130);
            this.stationStartLabel.Name = "stationStartLabel";
            this.stationStartLabel.Size = new System.Drawing.Size(75, 15);
            this.stationStartLabel.TabIndex = 33;
            this.stationStartLabel.Text = "Unknown";
            this.stationStartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // stationRangeDisplayLabel
            // 
            this.stationRangeDisplayLabel.AutoSize = true;
            this.stationRangeDisplayLabel.Location = new System.Drawing.Point(283, 132);
            this.stationRangeDisplayLabel.Name = "stationRangeDisplayLabel";
            this.stationRangeDisplayLabel.Size = new System.Drawing.Size(78, 13);
            this.stationRangeDisplayLabel.TabIndex = 32;
            this.stationRangeDisplayLabel.Text = "Station Range:";
            // 
            // overheadLabel
            // 
            this.overheadLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.overheadLabel.Location = new System.Drawing.Point(390, 79);
            this.overheadLabel.Name = "overheadLabel";
            this.overheadLabel.Size = new System.Drawing.Size(75, 15);
            this.overheadLabel.TabIndex = 31;
            this.overheadLabel.Text = "Unknown";
            this.overheadLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // overheadDisplayLabel
            // 
            this.overheadDisplayLabel.AutoSize = true;
            this.overheadDisplayLabel.Location = new System.Drawing.Point(283, 81);
            this.overheadDisplayLabel.Name = "overheadDisplayLabel";
            this.overheadDisplayLabel.Size = new System.Drawing.Size(57, 13);
            this.overheadDisplayLabel.TabIndex = 30;
            this.overheadDisplayLabel.Text = "Overhead:";
            // 
            // broadcastLabel
            // 
            this.broadcastLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.broadcastLabel.Location = new System.Drawing.Point(390, 52);
            this.broadcastLabel.Name = "broadcastLabel";
            this.broadcastLabel.Size = new System.Drawing.Size(75, 15);
            this.broadcastLabel.TabIndex = 29;
            this.broadcastLabel.Text = "Unknown";
            this.broadcastLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // broadcastDisplayLabel
            // 
            this.broadcastDisplayLabel.AutoSize = true;
            this.broadcastDisplayLabel.Location = new System.Drawing.Point(283, 54);
            this.broadcastDisplayLabel.Name = "broadcastDisplayLabel";
            this.broadcastDisplayLabel.Size = new System.Drawing.Size(58, 13);
            this.broadcastDisplayLabel.TabIndex = 28;
            this.broadcastDisplayLabel.Text = "Broadcast:";
            // 
            // numberingPlanLabel
            // 
            this.numberingPlanLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.numberingPlanLabel.Location = new System.Drawing.Point(390, 25);
            this.numberingPlanLabel.Name = "numberingPlanLabel";
            this.numberingPlanLabel.Size = new System.Drawing.Size(75, 15);
            this.numberingPlanLabel.TabIndex = 27;
            this.numberingPlanLabel.Text = "Unknown";
            this.numberingPlanLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numberingPlanDisplaylabel
            // 
            this.numberingPlanDisplaylabel.AutoSize = true;
            this.numberingPlanDisplaylabel.Location = new System.Drawing.Point(283, 27);
            this.numberingPlanDisplaylabel.Name = "numberingPlanDisplaylabel";
            this.numberingPlanDisplaylabel.Size = new System.Drawing.Size(85, 13);
            this.numberingPlanDisplaylabel.TabIndex = 26;
            this.numberingPlanDisplaylabel.Text = "Numbering Plan:";
            // 
            // assocCordlessPhoneLabel
            // 
            this.assocCordlessPhoneLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.assocCordlessPhoneLabel.Location = new System.Drawing.Point(134, 373);
            this.assocCordlessPhoneLabel.Name = "assocCordlessPhoneLabel";
            this.assocCordlessPhoneLabel.Size = new System.Drawing.Size(100, 15);
            this.assocCordlessPhoneLabel.TabIndex = 83;
            this.assocCordlessPhoneLabel.Text = "Unknown";
            this.assocCordlessPhoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // assocCordlessPhoneDisplayLabel
            // 
            this.assocCordlessPhoneDisplayLabel.AutoSize = true;
            this.assocCordlessPhoneDisplayLabel.Location = new System.Drawing.Point(19, 375);
            this.assocCordlessPhoneDisplayLabel.Name = "assocCordlessPhoneDisplayLabel";
            this.assocCordlessPhoneDisplayLabel.Size = new System.Drawing.Size(81, 13);
            this.assocCordlessPhoneDisplayLabel.TabIndex = 82;
            this.assocCordlessPhoneDisplayLabel.Text = "Cordless Phone";
            // 
            // trunkToTrunkLabel
            // 
            this.trunkToTrunkLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.trunkToTrunkLabel.Location = new System.Drawing.Point(134, 346);
            this.trunkToTrunkLabel.Name = "trunkToTrunkLabel";
            this.trunkToTrunkLabel.Size = new System.Drawing.Size(100, 15);
            this.trunkToTrunkLabel.TabIndex = 80;
            this.trunkToTrunkLabel.Text = "Unknown";
            this.trunkToTrunkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // trunkToTrunkDisplayLabel
            // 
            this.trunkToTrunkDisplayLabel.AutoSize = true;
            this.trunkToTrunkDisplayLabel.Location = new System.Drawing.Point(19, 348);
            this.trunkToTrunkDisplayLabel.Name = "trunkToTrunkDisplayLabel";
            this.trunkToTrunkDisplayLabel.Size = new System.Drawing.Size(82, 13);
            this.trunkToTrunkDisplayLabel.TabIndex = 79;
            this.trunkToTrunkDisplayLabel.Text = "Trunk-To-Trunk";
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(783, 380);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(75, 23);
            this.refreshButton.TabIndex = 84;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // SystemConfigView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.systemGroupBox);
            this.Name = "SystemConfigView";
            this.Size = new System.Drawing.Size(877, 424);
            this.Load += new System.EventHandler(this.SystemConfigView_Load);
            this.VisibleChanged += new System.EventHandler(this.SystemConfigView_VisibleChanged);
            this.systemGroupBox.ResumeLayout(false);
            this.systemGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label systemTypeDisplayLabel;
        private System.Windows.Forms.Label systemTypeLabel;
        private System.Windows.Forms.Label phoneTypeDisplayLabel;
        private System.Windows.Forms.Label phoneTypeLabel;
        private System.Windows.Forms.Label extensionDisplayLabel;
        private System.Windows.Forms.Label extensionLabel;
        private System.Windows.Forms.Label passwordDisplayLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.Label nspipDisplayLabel;
        private System.Windows.Forms.Label nspipLabel;
        private System.Windows.Forms.Label unifiedDisplayLabel;
        private System.Windows.Forms.Label unifiedMessaging;
        private System.Windows.Forms.Label vipTypeDisplayLabel;
        private System.Windows.Forms.Label vipTypeLabel;
        private System.Windows.Forms.Label privacyDisplayLabel;
        private System.Windows.Forms.Label privacyLabel;
        private System.Windows.Forms.Label presenceDisplayLabel;
        private System.Windows.Forms.Label presenceLabel;
        private System.Windows.Forms.Label dss1DisplayLabel;
        private System.Windows.Forms.Label dss1Label;
        private System.Windows.Forms.Label dss2DisplayLabel;
        private System.Windows.Forms.Label dss2Label;
        private System.Windows.Forms.Label dateTimeStampLabel;
        private System.Windows.Forms.Button updateDateTimeButton;
        private System.Windows.Forms.GroupBox systemGroupBox;
        private System.Windows.Forms.Label pageEndLabel;
        private System.Windows.Forms.Label pageStartLabel;
        private System.Windows.Forms.Label pageDisplayLabel;
        private System.Windows.Forms.Label acdAdminEndLabel;
        private System.Windows.Forms.Label acdAdminStartLabel;
        private System.Windows.Forms.Label acdAdminDisplayLabel;
        private System.Windows.Forms.Label acdLoginEndLabel;
        private System.Windows.Forms.Label acdLoginStartLabel;
        private System.Windows.Forms.Label acdLoginDisplayLabel;
        private System.Windows.Forms.Label lorritorLinkEndLabel;
        private System.Windows.Forms.Label lorritorLinkStartLabel;
        private System.Windows.Forms.Label lorritorLinkDisplayLabel;
        private System.Windows.Forms.Label remoteCabinetEndLabel;
        private System.Windows.Forms.Label remoteCabinetStartLabel;
        private System.Windows.Forms.Label remoteCabinetDisplayLabel;
        private System.Windows.Forms.Label speedDialEndLabel;
        private System.Windows.Forms.Label speedDialStartLabel;
        private System.Windows.Forms.Label speedDialDisplayLabel;
        private System.Windows.Forms.Label featureKeysEndLabel;
        private System.Windows.Forms.Label featureKeysStartLabel;
        private System.Windows.Forms.Label featureKeysDisplayLabel;
        private System.Windows.Forms.Label cascadeEndLabel;
        private System.Windows.Forms.Label cascadeStartLabel;
        private System.Windows.Forms.Label cascadeDisplayLabel;
        private System.Windows.Forms.Label groupEndLabel;
        private System.Windows.Forms.Label groupStartLabel;
        private System.Windows.Forms.Label groupDisplayLabel;
        private System.Windows.Forms.Label qaEndLabel;
        private System.Windows.Forms.Label qaStartLabel;
        private System.Windows.Forms.Label qaDisplayLabel;
        private System.Windows.Forms.Label guestInfo2EndLabel;
        private System.Windows.Forms.Label guestInfo2StartLabel;
        private System.Windows.Forms.Label guestInfo2DisplayLabel;
        private System.Windows.Forms.Label guestInfo1EndLabel;
        private System.Windows.Forms.Label guestInfo1StartLabel;
        private System.Windows.Forms.Label guestInfo1DisplayLabel;
        private System.Windows.Forms.Label departmentEndLabel;
        private System.Windows.Forms.Label departmentStartLabel;
        private System.Windows.Forms.Label deapartmentRangeDisplayLabel;
        private System.Windows.Forms.Label stationEndLabel;
        private System.Windows.Forms.Label stationStartLabel;
        private System.Windows.Forms.Label stationRangeDisplayLabel;
        private System.Windows.Forms.Label overheadLabel;
        private System.Windows.Forms.Label overheadDisplayLabel;
        private System.Windows.Forms.Label broadcastLabel;
        private System.Windows.Forms.Label broadcastDisplayLabel;
        private System.Windows.Forms.Label numberingPlanLabel;
        private System.Windows.Forms.Label numberingPlanDisplaylabel;
        private System.Windows.Forms.Label coEndLabel;
        private System.Windows.Forms.Label coStartLabel;
        private System.Windows.Forms.Label coLineRangeLabel;
        private System.Windows.Forms.Label databaseOwnerLabel;
        private System.Windows.Forms.Label databaseOwnerDisplayLabel;
        private System.Windows.Forms.Label assocCordlessPhoneLabel;
        private System.Windows.Forms.Label assocCordlessPhoneDisplayLabel;
        private System.Windows.Forms.Label trunkToTrunkLabel;
        private System.Windows.Forms.Label trunkToTrunkDisplayLabel;
        private System.Windows.Forms.Button refreshButton;
    }
}
