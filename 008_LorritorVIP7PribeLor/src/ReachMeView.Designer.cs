namespace Lorritor.VIP7.PribeLor
{
    partial class ReachMeView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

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
            this.kryptonGroupBox2 = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.allNewMessagesadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.urgentOnlyRadioButton = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonLabel6 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.pagerTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.callTextBox = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.deliveryOptionsComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ( ( System.ComponentModel.ISupportInitialize )( this.kryptonPanel ) ).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.titleGroupBox ) ).BeginInit();
            this.titleGroupBox.Panel.SuspendLayout();
            this.titleGroupBox.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.kryptonGroupBox2 ) ).BeginInit();
            this.kryptonGroupBox2.Panel.SuspendLayout();
            this.kryptonGroupBox2.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.deliveryOptionsComboBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add( this.revertButton );
            this.kryptonPanel.Controls.Add( this.applyButton );
            this.kryptonPanel.Controls.Add( this.titleGroupBox );
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point( 0, 0 );
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size( 326, 299 );
            this.kryptonPanel.TabIndex = 3;
            // 
            // revertButton
            // 
            this.revertButton.Location = new System.Drawing.Point( 241, 265 );
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new System.Drawing.Size( 75, 25 );
            this.revertButton.TabIndex = 2;
            this.revertButton.Values.Text = "Revert";
            this.revertButton.Click += new System.EventHandler( this.revertButton_Click );
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point( 160, 265 );
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size( 75, 25 );
            this.applyButton.TabIndex = 1;
            this.applyButton.Values.Text = "Apply";
            this.applyButton.Click += new System.EventHandler( this.applyButton_Click );
            // 
            // titleGroupBox
            // 
            this.titleGroupBox.Location = new System.Drawing.Point( 3, 3 );
            this.titleGroupBox.Name = "titleGroupBox";
            // 
            // titleGroupBox.Panel
            // 
            this.titleGroupBox.Panel.Controls.Add( this.kryptonGroupBox2 );
            this.titleGroupBox.Panel.Controls.Add( this.kryptonLabel6 );
            this.titleGroupBox.Panel.Controls.Add( this.kryptonLabel5 );
            this.titleGroupBox.Panel.Controls.Add( this.pagerTextBox );
            this.titleGroupBox.Panel.Controls.Add( this.kryptonLabel4 );
            this.titleGroupBox.Panel.Controls.Add( this.callTextBox );
            this.titleGroupBox.Panel.Controls.Add( this.kryptonLabel3 );
            this.titleGroupBox.Panel.Controls.Add( this.kryptonLabel2 );
            this.titleGroupBox.Panel.Controls.Add( this.deliveryOptionsComboBox );
            this.titleGroupBox.Panel.Controls.Add( this.kryptonLabel1 );
            this.titleGroupBox.Size = new System.Drawing.Size( 313, 256 );
            this.titleGroupBox.TabIndex = 0;
            this.titleGroupBox.Values.Heading = "Reach Me";
            // 
            // kryptonGroupBox2
            // 
            this.kryptonGroupBox2.Location = new System.Drawing.Point( 119, 141 );
            this.kryptonGroupBox2.Name = "kryptonGroupBox2";
            // 
            // kryptonGroupBox2.Panel
            // 
            this.kryptonGroupBox2.Panel.Controls.Add( this.allNewMessagesadioButton );
            this.kryptonGroupBox2.Panel.Controls.Add( this.urgentOnlyRadioButton );
            this.kryptonGroupBox2.Size = new System.Drawing.Size( 176, 80 );
            this.kryptonGroupBox2.TabIndex = 9;
            this.kryptonGroupBox2.Values.Heading = "";
            // 
            // allNewMessagesadioButton
            // 
            this.allNewMessagesadioButton.Location = new System.Drawing.Point( 6, 29 );
            this.allNewMessagesadioButton.Name = "allNewMessagesadioButton";
            this.allNewMessagesadioButton.Size = new System.Drawing.Size( 118, 20 );
            this.allNewMessagesadioButton.TabIndex = 1;
            this.allNewMessagesadioButton.Values.Text = "All new messages";
            this.allNewMessagesadioButton.CheckedChanged += new System.EventHandler( this.allNewMessagesadioButton_CheckedChanged );
            // 
            // urgentOnlyRadioButton
            // 
            this.urgentOnlyRadioButton.Location = new System.Drawing.Point( 6, 3 );
            this.urgentOnlyRadioButton.Name = "urgentOnlyRadioButton";
            this.urgentOnlyRadioButton.Size = new System.Drawing.Size( 143, 20 );
            this.urgentOnlyRadioButton.TabIndex = 0;
            this.urgentOnlyRadioButton.Values.Text = "Urgent messages only";
            this.urgentOnlyRadioButton.CheckedChanged += new System.EventHandler( this.urgentOnlyRadioButton_CheckedChanged );
            // 
            // kryptonLabel6
            // 
            this.kryptonLabel6.AutoSize = false;
            this.kryptonLabel6.Location = new System.Drawing.Point( 114, 100 );
            this.kryptonLabel6.Name = "kryptonLabel6";
            this.kryptonLabel6.Size = new System.Drawing.Size( 206, 51 );
            this.kryptonLabel6.StateNormal.LongText.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.kryptonLabel6.TabIndex = 8;
            this.kryptonLabel6.Values.Text = "Choose the type of messages that \r\ntrigger the Reach-Me feature.";
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.Location = new System.Drawing.Point( 26, 106 );
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size( 91, 20 );
            this.kryptonLabel5.TabIndex = 7;
            this.kryptonLabel5.Values.Text = "Message types";
            // 
            // pagerTextBox
            // 
            this.pagerTextBox.Location = new System.Drawing.Point( 119, 79 );
            this.pagerTextBox.MaxLength = 24;
            this.pagerTextBox.Name = "pagerTextBox";
            this.pagerTextBox.Size = new System.Drawing.Size( 162, 20 );
            this.pagerTextBox.TabIndex = 6;
            this.pagerTextBox.TextChanged += new System.EventHandler( this.pagerTextBox_TextChanged );
            this.pagerTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.pagerTextBox_KeyPress );
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new System.Drawing.Point( 58, 79 );
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size( 44, 20 );
            this.kryptonLabel4.TabIndex = 5;
            this.kryptonLabel4.Values.Text = "Pager:";
            // 
            // callTextBox
            // 
            this.callTextBox.Location = new System.Drawing.Point( 119, 54 );
            this.callTextBox.MaxLength = 24;
            this.callTextBox.Name = "callTextBox";
            this.callTextBox.Size = new System.Drawing.Size( 162, 20 );
            this.callTextBox.TabIndex = 4;
            this.callTextBox.TextChanged += new System.EventHandler( this.callTextBox_TextChanged );
            this.callTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.callTextBox_KeyPress );
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point( 69, 54 );
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size( 33, 20 );
            this.kryptonLabel3.TabIndex = 3;
            this.kryptonLabel3.Values.Text = "Call:";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point( 18, 33 );
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size( 96, 20 );
            this.kryptonLabel2.TabIndex = 2;
            this.kryptonLabel2.Values.Text = "Phone numbers";
            // 
            // deliveryOptionsComboBox
            // 
            this.deliveryOptionsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.deliveryOptionsComboBox.DropDownWidth = 162;
            this.deliveryOptionsComboBox.FormattingEnabled = true;
            this.deliveryOptionsComboBox.Location = new System.Drawing.Point( 119, 8 );
            this.deliveryOptionsComboBox.Name = "deliveryOptionsComboBox";
            this.deliveryOptionsComboBox.Size = new System.Drawing.Size( 162, 21 );
            this.deliveryOptionsComboBox.TabIndex = 1;
            this.deliveryOptionsComboBox.SelectedIndexChanged += new System.EventHandler( this.deliveryOptionsComboBox_SelectedIndexChanged );
            this.deliveryOptionsComboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.deliveryOptionsComboBox_Format);
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point( 18, 8 );
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size( 99, 20 );
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Delivery options";
            // 
            // ReachMeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.kryptonPanel );
            this.Name = "ReachMeView";
            this.Size = new System.Drawing.Size( 326, 299 );
            ( ( System.ComponentModel.ISupportInitialize )( this.kryptonPanel ) ).EndInit();
            this.kryptonPanel.ResumeLayout( false );
            this.titleGroupBox.Panel.ResumeLayout( false );
            this.titleGroupBox.Panel.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.titleGroupBox ) ).EndInit();
            this.titleGroupBox.ResumeLayout( false );
            this.kryptonGroupBox2.Panel.ResumeLayout( false );
            this.kryptonGroupBox2.Panel.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize )( this.kryptonGroupBox2 ) ).EndInit();
            this.kryptonGroupBox2.ResumeLayout( false );
            ( ( System.ComponentModel.ISupportInitialize )( this.deliveryOptionsComboBox ) ).EndInit();
            this.ResumeLayout( false );

        }

        #endregion

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton revertButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton applyButton;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox titleGroupBox;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox2;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton allNewMessagesadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton urgentOnlyRadioButton;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel6;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox pagerTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox callTextBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox deliveryOptionsComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
    }
}
