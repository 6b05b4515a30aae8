namespace Lorritor.Applications.BrireNia.TestControls
{
  partial class NspMessageView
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NspMessageView));
      this.nspMessageToolStrip = new System.Windows.Forms.ToolStrip();
      this.clearTextToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.moveTopToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.stopScrollToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.moveBottomToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.activeToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.autoScrollRichTextBox = new System.Windows.Forms.RichTextBox();
      this.nspMessageToolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // nspMessageToolStrip
      // 
      this.nspMessageToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.clearTextToolStripButton,
        this.toolStripSeparator1,
        this.moveTopToolStripButton,
        this.stopScrollToolStripButton,
        this.moveBottomToolStripButton,
        this.activeToolStripButton});
      this.nspMessageToolStrip.Location = new System.Drawing.Point(0, 0);
      this.nspMessageToolStrip.Name = "nspMessageToolStrip";
      this.nspMessageToolStrip.Size = new System.Drawing.Size(366, 25);
      this.nspMessageToolStrip.TabIndex = 0;
      this.nspMessageToolStrip.Text = "toolStrip1";
      // 
      // clearTextToolStripButton
      // 
      this.clearTextToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.clearTextToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("clearTextToolStripButton.Image")));
      this.clearTextToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.clearTextToolStripButton.Name = "clearTextToolStripButton";
      this.clearTextToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.clearTextToolStripButton.Text = "Clear Output";
      this.clearTextToolStripButton.Click += new System.EventHandler(this.clearTextToolStripButton_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // moveTopToolStripButton
      // 
      this.moveTopToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.moveTopToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("moveTopToolStripButton.Image")));
      this.moveTopToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.moveTopToolStripButton.Name = "moveTopToolStripButton";
      this.moveTopToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.moveTopToolStripButton.Text = "Move Top";
      this.moveTopToolStripButton.Click += new System.EventHandler(this.moveTopToolStripButton_Click);
      // 
      // stopScrollToolStripButton
      // 
      this.stopScrollToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.stopScrollToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("stopScrollToolStripButton.Image")));
      this.stopScrollToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.stopScrollToolStripButton.Name = "stopScrollToolStripButton";
      this.stopScrollToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.stopScrollToolStripButton.Text = "Stop Scroll";
      this.stopScrollToolStripButton.Click += new System.EventHandler(this.stopScrollToolStripButton_Click);
      // 
      // moveBottomToolStripButton
      // 
      this.moveBottomToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.moveBottomToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("moveBottomToolStripButton.Image")));
      this.moveBottomToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.moveBottomToolStripButton.Name = "moveBottomToolStripButton";
      this.moveBottomToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.moveBottomToolStripButton.Text = "Move Bottom";
      this.moveBottomToolStripButton.Click += new System.EventHandler(this.moveBottomToolStripButton_Click);
      // 
      // activeToolStripButton
      // 
      this.activeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.activeToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("activeToolStripButton.Image")));
      this.activeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.activeToolStripButton.Name = "activeToolStripButton";
      this.activeToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.activeToolStripButton.Text = "Active";
      this.activeToolStripButton.Click += new System.EventHandler(this.activeToolStripButton_Click);
      // 
      // autoScrollRichTextBox
      // 
      this.autoScrollRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.autoScrollRichTextBox.Location = new System.Drawing.Point(0, 25);
      this.autoScrollRichTextBox.Name = "autoScrollRichTextBox";
      this.autoScrollRichTextBox.ReadOnly = true;
      this.autoScrollRichTextBox.Size = new System.Drawing.Size(366, 291);
      this.autoScrollRichTextBox.TabIndex = 1;
      this.autoScrollRichTextBox.Text = "";
      this.autoScrollRichTextBox.WordWrap = false;
      this.autoScrollRichTextBox.EnabledChanged += new System.EventHandler(this.autoScrollRichTextBox_EnabledChanged);
      // 
      // NspMessageView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.autoScrollRichTextBox);
      this.Controls.Add(this.nspMessageToolStrip);
      this.Name = "NspMessageView";
      this.Size = new System.Drawing.Size(366, 316);
      this.Load += new System.EventHandler(this.NspMessageView_Load);
      this.nspMessageToolStrip.ResumeLayout(false);
      this.nspMessageToolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.ToolStrip nspMessageToolStrip;
    private System.Windows.Forms.ToolStripButton clearTextToolStripButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton moveTopToolStripButton;
    private System.Windows.Forms.ToolStripButton stopScrollToolStripButton;
    private System.Windows.Forms.ToolStripButton moveBottomToolStripButton;
    private System.Windows.Forms.RichTextBox autoScrollRichTextBox;
    private System.Windows.Forms.ToolStripButton activeToolStripButton;
  }
}
