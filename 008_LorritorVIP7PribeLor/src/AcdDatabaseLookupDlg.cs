/*
 * Lets the user pick or type the name of a database server in a modal dialog. A caller can preset
 * SelectedDB, and Load copies it into the combo box. Refresh calls GetSQLDetails, which lists SQL
 * Server entries through SQLInfoEnumerator. It tries the Native Client driver first and uses the
 * plain SQL Server driver only if that pass throws or returns nothing. OK copies the combo box
 * text back into selectedDB and sets DialogResult.OK, while Cancel leaves the value unchanged.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ComponentFactory.Krypton.Toolkit;

using TalvoTo;

#endregion

namespace Lorritor.VIP7.PribeLor
{
    public class AcdDatabaseLookupDlg : KryptonForm
    {
        #region =====  PUBLIC  ======

        public AcdDatabaseLookupDlg()
        {
            InitializeComponent();

            // Do not change the following text message
            acdDatabaseKryptonLabel.Text = "Please press the Refresh button to retrieve database server results\nlist or type in name of database server.";
        }

        /// <summary>
        /// Callers read this after DialogResult.OK to get the chosen server. Setting it before the
        /// dialog is shown fills in the combo box text.
        /// </summary>
        public string SelectedDB
        {
            get
            {
                return selectedDB;
            }
            set 
            { 
                selectedDB = value; 
            }
        }

        #endregion
        #region =====  PRIVATE  =====

        /// <summary>
        /// Starts as an empty string, so a caller that never sets it reads "" rather than null.
        /// </summary>
        private string selectedDB = "";

        /// <summary>
        /// The list is empty until Refresh, so the preset name goes into the editable text instead
        /// of matching a list item.
        /// </summary>
        private void AcdDatabaseLookupDlg_Load(object sender, EventArgs e)
        {
            acdDatabaseKryptonComboBox.SelectedText = SelectedDB;
        }

        private void refreshKryptonButton_Click(object sender, EventArgs e)
        {
            GetSQLDetails();
        }
         
        private void acdDatabaseKryptonListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The text need not match a listed entry, because a typed name is accepted as is. Empty
        /// text shows a message and sets no DialogResult, so the dialog stays open.
        /// </summary>
        private void okKryptonButton_Click(object sender, EventArgs e)
        {
            if ( string.IsNullOrEmpty(acdDatabaseKryptonComboBox.Text) )
            {
                MessageBox.Show("Please type in name of database server\nor select a database server from the dropdown list.");
            }
            else
            {
                selectedDB = acdDatabaseKryptonComboBox.Text;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void cancelKryptonButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clears the list, tries each provider in turn, and then writes a status line based on how
        /// many entries were added.
        /// </summary>
        private void GetSQLDetails()
        {
            SQLInfoEnumerator LocalSQLInfo = new SQLInfoEnumerator(); 

            try
            {
                acdDatabaseKryptonLabel.Text = "Please wait while retrieving database list . . .";
                acdDatabaseKryptonComboBox.Items.Clear(); 

                // Pumping pending messages lets the new label text and the cleared list repaint
                // before the enumeration call blocks the UI thread.
                Application.DoEvents();
                Application.DoEvents();

                // Becomes true when a provider returns any entries at all. It decides whether the
                // fallback provider runs.
                bool SQLNativeFound = false;
                string SQLMssgT = "";

                #region SQL Server Native Provider

                // Native SQL Server Provider
                try
                {

                    string[] Servers = LocalSQLInfo.EnumerateSQLServersDatabases("DRIVER=SQL SERVER Native Client 10.0");

                    foreach (string server in Servers)
                    {
                        // "(local)" entries are skipped. An instance ending in \ESIACD is listed
                        // by machine name alone, so "SRV01\ESIACD" becomes "SRV01".
                        if (server != "(local)")
                        {
                            string newServerName = server;
                            if (server.EndsWith("\\ESIACD"))
                            {
                                newServerName = server.Replace("\\ESIACD", "");
                            }

                            acdDatabaseKryptonComboBox.Items.Add(newServerName);
                        }
                    }

                    // This tests the raw array length, not the items added. A result holding only
                    // "(local)" therefore still prevents the fallback and leaves the list empty.
                    if (Servers.Length > 0)
                    {
                        SQLNativeFound = true;
                    }
                }
                catch
                {
                }

                #endregion
                #region SQL Server Provider

                // SQL Server Provider
                if (!SQLNativeFound)
                {
                    // Runs only when the native pass threw or returned an empty array. Any
                    // exception here is also swallowed, which leaves the list as it is.
                    try
                    {

                        string[] Servers = LocalSQLInfo.EnumerateSQLServersDatabases("DRIVER=SQL SERVER");

                        foreach (string server in Servers)
                        {
                            if (server != "(local)")
                            {
                                string newServerName = server;
                                if (server.EndsWith("\\ESIACD"))
                                {
                                    newServerName = server.Replace("\\ESIACD", "");
                                }

                                acdDatabaseKryptonComboBox.Items.Add(newServerName);
                            }
                        }


                        if (Servers.Length > 0)
                        {
                            SQLNativeFound = true;
                        }
                    }
                    catch
                    {
                    }
                }
                #endregion

                #region Check for Items

                // The label text depends on the item count. For example, 0 gives "No Databases
                // Found", 1 gives "1 Database Found", and 3 gives "3 Databases Found" through
                // String.Format. SQLMssgT is prefixed each time and, as shown, stays empty.
                if (acdDatabaseKryptonComboBox.Items.Count <= 0)
                {
                    acdDatabaseKryptonLabel.Text = SQLMssgT + "No Databases Found\n" + 
                        "Please press the Refresh button to retrieve database server\n" + 
                        "results list or type in name of database server.";
                }
                else if (acdDatabaseKryptonComboBox.Items.Count == 1)
                {
                    acdDatabaseKryptonLabel.Text = SQLMssgT + "1 Database Found\nMake selection from the database server results list\nor type in name of database server.";
                }
                else
                {
                    acdDatabaseKryptonLabel.Text = String.Format(SQLMssgT + "{0} Databases Found\nMake selection from the database server results list\nor type in name of database server.", acdDatabaseKryptonComboBox.Items.Count);
                }

                #endregion
            }
            catch (Exception err)
            {
                // Catches failures outside the two provider blocks and shows the full exception
                // text. The user can still type a name by hand.
                MessageBox.Show("Please enter the database location manually.\n\nUnable to retrieve the database list due to the following reason\n\n" + err.ToString());
            }        
        }

        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.acdDatabaseKryptonComboBox = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.refreshKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.cancelKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.okKryptonButton = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.acdDatabaseKryptonLabel = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.acdDatabaseKryptonComboBox)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel1
            // 
            this.kryptonPanel1.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel1.Controls.Add(this.acdDatabaseKryptonComboBox);
            this.kryptonPanel1.Controls.Add(this.refreshKryptonButton);
            this.kryptonPanel1.Controls.Add(this.cancelKryptonButton);
            this.kryptonPanel1.Controls.Add(this.okKryptonButton);
            this.kryptonPanel1.Controls.Add(this.acdDatabaseKryptonLabel);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(395, 178);
            this.kryptonPanel1.TabIndex = 0;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(8, 14);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(167, 20);
            this.kryptonLabel1.TabIndex = 6;
            this.kryptonLabel1.Values.Text = "LORRITOR ACD Database Server List";
            // 
            // acdDatabaseKryptonComboBox
            // 
            this.acdDatabaseKryptonComboBox.DropDownWidth = 220;
            this.acdDatabaseKryptonComboBox.Location = new System.Drawing.Point(12, 40);
            this.acdDatabaseKryptonComboBox.Name = "acdDatabaseKryptonComboBox";
            this.acdDatabaseKryptonComboBox.Size = new System.Drawing.Size(275, 21);
            this.acdDatabaseKryptonComboBox.TabIndex = 5;
            // 
            // refreshKryptonButton
            // 
            this.refreshKryptonButton.Location = new System.Drawing.Point(293, 38);
            this.refreshKryptonButton.Name = "refreshKryptonButton";
            this.refreshKryptonButton.Size = new System.Drawing.Size(90, 25);
            this.refreshKryptonButton.TabIndex = 4;
            this.refreshKryptonButton.Values.Text = "Refresh";
            this.refreshKryptonButton.Click += new System.EventHandler(this.refreshKryptonButton_Click);
            // 
            // cancelKryptonButton
            // 
            this.cancelKryptonButton.Location = new System.Drawing.Point(293, 141);
            this.cancelKryptonButton.Name = "cancelKryptonButton";
            this.cancelKryptonButton.Size = new System.Drawing.Size(90, 25);
            this.cancelKryptonButton.TabIndex = 3;
            this.cancelKryptonButton.Values.Text = "Cancel";
            this.cancelKryptonButton.Click += new System.EventHandler(this.cancelKryptonButton_Click);
            // 
            // okKryptonButton
            // 
            this.okKryptonButton.Location = new System.Drawing.Point(197, 141);
            this.okKryptonButton.Name = "okKryptonButton";
            this.okKryptonButton.Size = new System.Drawing.Size(90, 25);
            this.okKryptonButton.TabIndex = 2;
            this.okKryptonButton.Values.Text = "OK";
            this.okKryptonButton.Click += new System.EventHandler(this.okKryptonButton_Click);
            // 
            // acdDatabaseKryptonLabel
            // 
            this.acdDatabaseKryptonLabel.AutoSize = false;
            this.acdDatabaseKryptonLabel.Location = new System.Drawing.Point(12, 68);
            this.acdDatabaseKryptonLabel.Name = "acdDatabaseKryptonLabel";
            this.acdDatabaseKryptonLabel.Size = new System.Drawing.Size(371, 67);
            this.acdDatabaseKryptonLabel.StateCommon.LongText.MultiLine = ComponentFactory.Krypton.Toolkit.InheritBool.True;
            this.acdDatabaseKryptonLabel.TabIndex = 0;
            this.acdDatabaseKryptonLabel.Values.Text = "Please wait retrieving Database List . . .\r\n";
            // 
            // AcdDatabaseLookupDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(395, 178);
            this.Controls.Add(this.kryptonPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AcdDatabaseLookupDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ACD Database Server Lookup";
            this.Load += new System.EventHandler(this.AcdDatabaseLookupDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.kryptonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.acdDatabaseKryptonComboBox)).EndInit();
            this.ResumeLayout(false);
        }
        #region Private Members

        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonButton cancelKryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonButton okKryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel acdDatabaseKryptonLabel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton refreshKryptonButton;
        private ComponentFactory.Krypton.Toolkit.KryptonComboBox acdDatabaseKryptonComboBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #endregion
    }
}
