/*
 * Shows a three-line phone display by keeping a 56-character text buffer that
 * ElroZoTapi.LCDChanged events patch in place. Each event overwrites one span of the buffer.
 * RefreshLCD then splits the buffer into 16, 16 and 24 characters for the three labels, and the
 * Load event draws it once at start. RefreshDisplay asks ElroZoTapi.RefreshLCD for fresh data
 * instead of redrawing the local buffer.
 */
namespace Lorritor.CoreServices.ElroZo.Tapi.GUI
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Lorritor.Shared.Code;

    public class ExtensionDisplayCtrl : UserControl
    {
        private Container components = null;
        private string Lcd = "                                                        ";
        private string LcdBlank = "                                                        ";
        private Panel panelLCD;
        private Label LCD3Label;
        private Label LCD1Label;
        private Label LCD2Label;

        public ExtensionDisplayCtrl()
        {
            this.InitializeComponent();
            Lcd = LcdBlank;
            ElroZoTapi.LCDChanged += new LCDChangedEventHandler(ElroZoTapi_LCDChanged);
        }

        private void ExtensionDisplayCtrl_Load(object sender, EventArgs e) 
        {
            RefreshLCD();
        }

        public void RefreshDisplay()
        {
            ElroZoTapi.RefreshLCD();
        }

        /// <summary>
        /// Writes Message into the span that starts at Start and runs for Length characters,
        /// padding with spaces or cutting it to fit. For example, Start 16, Length 4 and Message
        /// "AB" replace positions 16 to 19 with "AB  ", the start of the second label. Start plus
        /// Length must lie within the buffer.
        /// </summary>
        private void ElroZoTapi_LCDChanged(LCDChangedEventArgs EventArg) 
        {
            string tempLcd = "";

            string s = EventArg.Message;
            if (EventArg.Message.Length < EventArg.Length)
            {
                s = EventArg.Message + new string(' ', EventArg.Length - EventArg.Message.Length);
            }
            else if (EventArg.Message.Length > EventArg.Length)
            {
                s = EventArg.Message.Substring(0, EventArg.Length);
            }
            tempLcd = Lcd.Remove(EventArg.Start, EventArg.Length);
            // A message longer than Length is cut to Length so the buffer keeps its 56-character
            // length.
            tempLcd = tempLcd.Insert(EventArg.Start, s);

            Lcd = tempLcd;

            RefreshLCD();
        }

        private void RefreshLCD()
        {
            try
            {
                // If the buffer has any other length, the labels keep their previous text.
                if (Lcd.Length == 56)
                {
                    string lcd1 = Lcd.Substring(0, 16);
                    string lcd2 = Lcd.Substring(16, 16);
                    string lcd3 = Lcd.Substring(32, 24);

                    LCD1Label.Text = lcd1;
                    LCD2Label.Text = lcd2;
                    LCD3Label.Text = lcd3;
                }
                else
                {
                }
            }
            catch (Exception e)
            {
                Lorritor.CoreServices.ElroZo.Logging.Log.OutputError("LCD Error - " + e.Message + " - " + e.StackTrace);
            }
            
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The third label holds the 24-character segment, so it gets a smaller font than the two
        /// 16-character lines.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelLCD = new Panel();
            this.LCD3Label = new Label();
            this.LCD1Label = new Label();
            this.LCD2Label = new Label();
            this.panelLCD.SuspendLayout();
            base.SuspendLayout();
            this.panelLCD.BackColor = System.Drawing.Color.White;
            this.panelLCD.BorderStyle = BorderStyle.Fixed3D;
            this.panelLCD.Controls.Add(this.LCD3Label);
            this.panelLCD.Controls.Add(this.LCD1Label);
            this.panelLCD.Controls.Add(this.LCD2Label);
            this.panelLCD.Dock = DockStyle.Fill;
            this.panelLCD.Location = new System.Drawing.Point(0, 0);
            this.panelLCD.Name = "panelLCD";
            this.panelLCD.Size = new System.Drawing.Size(0x171, 80);
            this.panelLCD.TabIndex = 1;
            this.LCD3Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LCD3Label.Font = new System.Drawing.Font("Verdana", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LCD3Label.Location = new System.Drawing.Point(3, 0x31);
            this.LCD3Label.Name = "LCD3Label";
            this.LCD3Label.Size = new System.Drawing.Size(0x16c, 0x17);
            this.LCD3Label.TabIndex = 2;
            this.LCD3Label.Text = "LCD3";
            this.LCD1Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LCD1Label.Font = new System.Drawing.Font("Verdana", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LCD1Label.Location = new System.Drawing.Point(3, 2);
            this.LCD1Label.Name = "LCD1Label";
            this.LCD1Label.Size = new System.Drawing.Size(0x16c, 0x18);
            this.LCD1Label.TabIndex = 0;
            this.LCD1Label.Text = "LCD1";
            this.LCD2Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LCD2Label.Font = new System.Drawing.Font("Verdana", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.LCD2Label.Location = new System.Drawing.Point(3, 0x1a);
            this.LCD2Label.Name = "LCD2Label";
            this.LCD2Label.Size = new System.Drawing.Size(0x16c, 0x17);
            this.LCD2Label.TabIndex = 1;
            this.LCD2Label.Text = "LCD2";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.panelLCD);
            base.Name = "ExtensionDisplayCtrl";
            base.Size = new System.Drawing.Size(0x171, 80);
            base.Load += new EventHandler(this.ExtensionDisplayCtrl_Load);
            this.panelLCD.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
