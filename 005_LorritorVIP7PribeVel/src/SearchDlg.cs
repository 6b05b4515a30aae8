/*
 * Shows a modal search dialog in which the user picks either an extension number or a name and
 * enters a value for the chosen mode. Selecting a radio button enables its input box and disables
 * the other one. Pressing Search checks that the active box is not empty, then sets DialogResult
 * to OK and closes the form. After that, callers read SearchOption, SearchExtension and
 * SearchName. The form opens in extension mode, with the name box disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lorritor.VIP7.PribeVel
{
	public class SearchDlg : ComponentFactory.Krypton.Toolkit.KryptonForm
	{
		private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton byNameRB;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton byExtRB;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox nameTB;
        private NumericTextBox extensionTB;
        private ComponentFactory.Krypton.Toolkit.KryptonButton searchBtn;
        private ComponentFactory.Krypton.Toolkit.KryptonButton cancelBtn;
		private System.Windows.Forms.ErrorProvider errorProvider;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel1;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox kryptonGroupBox;
		
		public SearchDlg()
		{
			InitializeComponent();
		}

		#region Properties
		/// <summary>
		/// Only byExtRB is tested, so any state in which it is unchecked reports ByName.
		/// </summary>
		public SearchOptions SearchOption
		{
			get { 
				if (byExtRB.Checked)
					return SearchOptions.ByExt;
				else
					return SearchOptions.ByName;
			}
		}
		public int SearchExtension
		{
			get { return extensionTB.IntValue; }
		}
		public string SearchName
		{
			get { return nameTB.Text; }
		}
		#endregion	//Properties

		/// <summary>
		/// Shared by the CheckedChanged events of both radio buttons. It enables and focuses the
		/// input box for the button that raised the event and disables the other box.
		/// </summary>
		private void byOptionRB_CheckedChanged(object sender, EventArgs e)
		{
			if (sender == byExtRB)
			{
				extensionTB.Enabled = true;
				extensionTB.Focus();
				nameTB.Enabled = false;
			}
			else
			{
				nameTB.Enabled = true;
				nameTB.Focus();
				extensionTB.Enabled = false;
			}
		}

		/// <summary>
		/// Only the box for the current mode is checked. If it is empty, that control gets an error
		/// mark and the method returns without closing, so DialogResult stays unset and the dialog
		/// stays open.
		/// </summary>
		private void searchBtn_Click(object sender, EventArgs e)
		{
			if (byExtRB.Checked)
			{
				if (extensionTB.Text == string.Empty)
				{
					errorProvider.SetError(extensionTB, "Please enter an extension number.");
					return;
				}
			}
			else
			{
				if (nameTB.Text == string.Empty)
				{
					errorProvider.SetError(nameTB, "Please enter a name.");
					return;
				}
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion	//Dispose

		#region Windows Form Designer generated code
		/// <summary>
		/// Because cancelBtn carries DialogResult.Cancel and is the form's CancelButton, Cancel or
		/// Escape closes the dialog without running searchBtn_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchDlg));
            this.kryptonGroupBox = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.nameTB = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.extensionTB = new NumericTextBox();
            this.byNameRB = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.byExtRB = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.searchBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.cancelBtn = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox)).BeginInit();
            this.kryptonGroupBox.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
            this.kryptonPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // kryptonGroupBox
            //
            this.kryptonGroupBox.CaptionStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            this.kryptonGroupBox.GroupBackStyle = ComponentFactory.Krypton.Toolkit.PaletteBackStyle.PanelAlternate;
            this.kryptonGroupBox.GroupBorderStyle = ComponentFactory.Krypton.Toolkit.PaletteBorderStyle.HeaderPrimary;
            this.kryptonGroupBox.Location = new System.Drawing.Point(11, 7);
            this.kryptonGroupBox.Name = "kryptonGroupBox";
            this.kryptonGroupBox.Size = new System.Drawing.Size(260, 190);
            this.kryptonGroupBox.TabIndex = 0;
            this.kryptonGroupBox.Values.Heading = "Search Criteria";
            //
            // kryptonGroupBox.Panel
            //
            this.kryptonGroupBox.Panel.Controls.Add(this.nameTB);
            this.kryptonGroupBox.Panel.Controls.Add(this.extensionTB);
            this.kryptonGroupBox.Panel.Controls.Add(this.byNameRB);
            this.kryptonGroupBox.Panel.Controls.Add(this.byExtRB);
            //
            // nameTB
            //
            this.nameTB.Enabled = false;
            this.nameTB.Location = new System.Drawing.Point(40, 110);
            this.nameTB.Name = "nameTB";
            this.nameTB.Size = new System.Drawing.Size(183, 20);
            this.nameTB.TabIndex = 1;
            //
            // extensionTB
            //
            this.extensionTB.AllowSpace = false;
            this.extensionTB.Location = new System.Drawing.Point(40, 43);
            this.extensionTB.Name = "extensionTB";
            this.extensionTB.TabIndex = 1;
            //
            // byNameRB
            //
            this.byNameRB.Location = new System.Drawing.Point(21, 84);
            this.byNameRB.Name = "byNameRB";
            this.byNameRB.Size = new System.Drawing.Size(72, 20);
            this.byNameRB.TabIndex = 2;
            this.byNameRB.Values.Text = "By Name";
            this.byNameRB.CheckedChanged += new System.EventHandler(this.byOptionRB_CheckedChanged);
            //
            // byExtRB
            //
            this.byExtRB.Checked = true;
            this.byExtRB.Location = new System.Drawing.Point(21, 17);
            this.byExtRB.Name = "byExtRB";
            this.byExtRB.Size = new System.Drawing.Size(91, 20);
            this.byExtRB.TabIndex = 1;
            this.byExtRB.Values.Text = "By Extension";
            this.byExtRB.CheckedChanged += new System.EventHandler(this.byOptionRB_CheckedChanged);
            //
            // searchBtn
            //
            this.searchBtn.Location = new System.Drawing.Point(34, 215);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.TabIndex = 1;
            this.searchBtn.Values.Text = "Search";
            this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
            //
            // cancelBtn
            //
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(164, 215);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Values.Text = "Cancel";
            //
            // errorProvider
            //
            this.errorProvider.ContainerControl = this;
            //
            // kryptonPanel1
            //
            this.kryptonPanel1.Controls.Add(this.kryptonGroupBox);
            this.kryptonPanel1.Controls.Add(this.cancelBtn);
            this.kryptonPanel1.Controls.Add(this.searchBtn);
            this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel1.Name = "kryptonPanel1";
            this.kryptonPanel1.Size = new System.Drawing.Size(284, 257);
            this.kryptonPanel1.TabIndex = 3;
            //
            // SearchDlg
            //
            this.AcceptButton = this.searchBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(284, 257);
            this.Controls.Add(this.kryptonPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Search";
            this.kryptonGroupBox.Panel.ResumeLayout(false);
            this.kryptonGroupBox.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonGroupBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
            this.kryptonPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion		
	} /* END CLASS DEFINITION SearchDlg */
}
