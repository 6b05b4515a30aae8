// Stands in for the ComponentFactory Krypton Toolkit (Component Factory, v4), which no package
// registry here serves. Each Krypton control is a thin subclass of the WinForms control it stands
// for, so that control does the real work; the palette and style settings are kept but only the
// few that map onto a WinForms property change the look. Only the types and members that 005
// (PribeVel) and 008 (PribeLor) use. The Navigator stand-in is in Navigator.cs, same assembly.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    /// <summary>
    /// Mirrors the Krypton Toolkit types in use as thin subclasses of WinForms controls; the Values
    /// objects and the label text and image settings keep a reference to their owning control and
    /// read and write its Text, Image, alignment or Padding instead of holding values of their own.
    /// </summary>
    public enum InheritBool { Inherit, True, False }
    public enum LabelStyle { NormalControl, BoldPanel, SuperTip }
    public enum PaletteBackStyle { PanelClient, PanelAlternate, GridCustom2 }
    public enum PaletteBorderStyle { ControlClient, HeaderPrimary }
    public enum PaletteButtonStyle { Standalone }
    public enum PaletteButtonSpecStyle { Generic, ArrowUp, ArrowDown }
    public enum PaletteRelativeAlign { Inherit, Near, Center, Far }
    public enum PaletteModeManager { Office2007Blue, Custom }
    public enum PaletteMode { Global, Office2007Silver }
    public enum PaletteColorStyle { Inherit, Solid, SolidDiagonalEnd }

    public class KryptonForm : Form
    {
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The client panel of a KryptonGroupBox.</summary>
    public class KryptonGroupPanel : KryptonPanel
    {
    }

    /// <summary>A group box whose children go in Panel; Values.Heading is the caption (Text).</summary>
    public class KryptonGroupBox : GroupBox, ISupportInitialize
    {
        private readonly KryptonGroupPanel panel = new KryptonGroupPanel();
        private readonly CaptionValues values;

        public KryptonGroupBox()
        {
            values = new CaptionValues(this);
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
        }

        public KryptonGroupPanel Panel { get { return panel; } }
        public CaptionValues Values { get { return values; } }
        /// <summary>
        /// Stored only; Krypton uses it when drawing the caption, while here GroupBox draws its
        /// Text.
        /// </summary>
        public double CaptionOverlap { get; set; } = 0.5;
        public LabelStyle CaptionStyle { get; set; } = LabelStyle.NormalControl;
        public PaletteBackStyle GroupBackStyle { get; set; } = PaletteBackStyle.PanelClient;
        public PaletteBorderStyle GroupBorderStyle { get; set; } = PaletteBorderStyle.ControlClient;

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class CaptionValues
    {
        private readonly Control owner;
        internal CaptionValues(Control owner) { this.owner = owner; }
        public string Heading { get { return owner.Text; } set { owner.Text = value; } }
    }

    /// <summary>Text and image of a button or check control; Text is the control's Text.</summary>
    public class ButtonValues
    {
        private readonly ButtonBase owner;
        private string extraText = "";
        internal ButtonValues(ButtonBase owner) { this.owner = owner; }
        public string Text { get { return owner.Text; } set { owner.Text = value; } }
        public string ExtraText { get { return extraText; } set { extraText = value ?? ""; owner.Invalidate(); } }
        public Image Image
        {
            get { return owner.Image; }
            set { owner.Image = value; owner.TextImageRelation = TextImageRelation.ImageBeforeText; }
        }
    }

    public class KryptonButton : Button
    {
        private readonly ButtonValues values;
        public KryptonButton() { values = new ButtonValues(this); }
        public ButtonValues Values { get { return values; } }

        // ExtraText is drawn after the text, at the right edge, as Krypton does.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (values.ExtraText.Length > 0)
            {
                TextRenderer.DrawText(e.Graphics, values.ExtraText, Font, ClientRectangle, SystemColors.GrayText,
                    TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            }
        }
    }

    public class KryptonCheckBox : CheckBox
    {
        private readonly ButtonValues values;
        public KryptonCheckBox() { values = new ButtonValues(this); AutoSize = true; }
        public ButtonValues Values { get { return values; } }
    }

    public class KryptonRadioButton : RadioButton
    {
        private readonly ButtonValues values;
        public KryptonRadioButton() { values = new ButtonValues(this); AutoSize = true; }
        public ButtonValues Values { get { return values; } }
    }

    public class LabelValues
    {
        private readonly Label owner;
        internal LabelValues(Label owner) { this.owner = owner; }
        public string Text { get { return owner.Text; } set { owner.Text = value; } }
        /// <summary>The image sits before the text, which is padded past it.</summary>
        public Image Image
        {
            get { return owner.Image; }
            set
            {
                owner.Image = value;
                owner.ImageAlign = ContentAlignment.MiddleLeft;
                owner.Padding = new Padding(value == null ? 0 : value.Width + 2, 0, 0, 0);
            }
        }
    }

    /// <summary>Text settings of a label state; TextH aligns the label's text.</summary>
    public class PaletteContentText
    {
        private readonly Label owner;
        private PaletteRelativeAlign textH = PaletteRelativeAlign.Inherit;
        internal PaletteContentText(Label owner) { this.owner = owner; }
        public InheritBool MultiLine { get; set; } = InheritBool.Inherit;
        public PaletteRelativeAlign TextH
        {
            get { return textH; }
            set
            {
                textH = value;
                // ShortText and LongText, under StateCommon or StateNormal, all set the one
                // Label.TextAlign, so the last set wins; Krypton aligns short and long text apart
                // and lets StateNormal override StateCommon.
                owner.TextAlign = value == PaletteRelativeAlign.Far ? ContentAlignment.MiddleRight
                    : value == PaletteRelativeAlign.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            }
        }
    }

    /// <summary>Image settings of a label state; ImageH places the label's image.</summary>
    public class PaletteContentImage
    {
        private readonly Label owner;
        private PaletteRelativeAlign imageH = PaletteRelativeAlign.Inherit;
        internal PaletteContentImage(Label owner) { this.owner = owner; }
        public PaletteRelativeAlign ImageH
        {
            get { return imageH; }
            set
            {
                imageH = value;
                owner.ImageAlign = value == PaletteRelativeAlign.Far ? ContentAlignment.MiddleRight
                    : value == PaletteRelativeAlign.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            }
        }
    }

    public class PaletteContent
    {
        internal PaletteContent(Label owner)
        {
            ShortText = new PaletteContentText(owner);
            LongText = new PaletteContentText(owner);
            Image = new PaletteContentImage(owner);
        }
        public PaletteContentText ShortText { get; private set; }
        public PaletteContentText LongText { get; private set; }
        public PaletteContentImage Image { get; private set; }
    }

    public class KryptonLabel : Label
    {
        private readonly LabelValues values;
        private readonly PaletteContent stateCommon;
        private readonly PaletteContent stateNormal;

        public KryptonLabel()
        {
            values = new LabelValues(this);
            stateCommon = new PaletteContent(this);
            stateNormal = new PaletteContent(this);
            AutoSize = true;
        }

        public LabelValues Values { get { return values; } }
        public PaletteContent StateCommon { get { return stateCommon; } }
        public PaletteContent StateNormal { get { return stateNormal; } }
    }

    public class KryptonTextBox : TextBox
    {
        /// <summary>
        /// Only held: nothing is shown in the text box and Click fires only through PerformClick,
        /// whereas Krypton draws each spec inside the control and raises Click when it is pressed.
        /// </summary>
        private readonly ButtonSpecAnyCollection buttonSpecs = new ButtonSpecAnyCollection();
        public ButtonSpecAnyCollection ButtonSpecs { get { return buttonSpecs; } }
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonListBox : ListBox
    {
    }

    public class KryptonDateTimePicker : DateTimePicker
    {
    }

    public class KryptonNumericUpDown : NumericUpDown
    {
    }

    public class KryptonTrackBar : TrackBar
    {
        /// <summary>
        /// Stored only; Krypton uses it to decide whether the background is painted, while here the
        /// TrackBar paints as WinForms always does.
        /// </summary>
        public bool DrawBackground { get; set; } = true;
    }

    public class KryptonDataGridView : DataGridView
    {
    }

    public class KryptonDataGridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
    }

    /// <summary>A button shown inside a Krypton control; Click is raised by the control.</summary>
    public class ButtonSpec : Component
    {
        public Image Image { get; set; }
        public PaletteButtonSpecStyle Type { get; set; } = PaletteButtonSpecStyle.Generic;
        public string UniqueName { get; set; } = "";
        public event EventHandler Click;

        public void PerformClick()
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }
    }

    public class ButtonSpecAny : ButtonSpec
    {
        public PaletteButtonStyle Style { get; set; } = PaletteButtonStyle.Standalone;
        public LabelStyle ToolTipStyle { get; set; } = LabelStyle.SuperTip;
    }

    public class ButtonSpecAnyCollection : Collection<ButtonSpecAny>
    {
        public void AddRange(ButtonSpecAny[] specs)
        {
            foreach (ButtonSpecAny spec in specs)
            {
                Add(spec);
            }
        }
    }

    /// <summary>Background colours of a palette element.</summary>
    public class PaletteBack
    {
        internal Action Changed;
        private Color color1 = Color.Empty;
        public Color Color1 { get { return color1; } set { color1 = value; if (Changed != null) Changed(); } }
        public Color Color2 { get; set; } = Color.Empty;
        public PaletteColorStyle ColorStyle { get; set; } = PaletteColorStyle.Inherit;
    }

    public class PaletteContentColor
    {
        public Color Color1 { get; set; } = Color.Empty;
    }

    public class PaletteDataGridViewCell
    {
        public PaletteBack Back { get; } = new PaletteBack();
        public PaletteContentColor Content { get; } = new PaletteContentColor();
    }

    public class PaletteDataGridViewCommon
    {
        public PaletteBack Background { get; } = new PaletteBack();
        public PaletteBackStyle BackStyle { get; set; } = PaletteBackStyle.PanelClient;
    }

    public class PaletteDataGridViewState
    {
        public PaletteDataGridViewCell DataCell { get; } = new PaletteDataGridViewCell();
    }

    public class KryptonPaletteGrid
    {
        public PaletteDataGridViewCommon StateCommon { get; } = new PaletteDataGridViewCommon();
        public PaletteDataGridViewState StateNormal { get; } = new PaletteDataGridViewState();
        public PaletteDataGridViewState StateSelected { get; } = new PaletteDataGridViewState();
    }

    public class KryptonPaletteGrids
    {
        public KryptonPaletteGrid GridList { get; } = new KryptonPaletteGrid();
    }

    /// <summary>Palette settings; kept, nothing here is drawn with them.</summary>
    public class KryptonPalette : Component
    {
        public KryptonPalette() { }
        public KryptonPalette(IContainer container) { container.Add(this); }
        public PaletteMode BasePaletteMode { get; set; } = PaletteMode.Office2007Silver;
        public KryptonPaletteGrids GridStyles { get; } = new KryptonPaletteGrids();
    }

    public class KryptonManager : Component
    {
        public KryptonManager() { }
        public KryptonManager(IContainer container) { container.Add(this); }
        /// <summary>
        /// Stored only; Krypton applies the global palette to every Krypton control, while here it
        /// changes nothing.
        /// </summary>
        public KryptonPalette GlobalPalette { get; set; }
        public PaletteModeManager GlobalPaletteMode { get; set; } = PaletteModeManager.Office2007Blue;
    }
}
