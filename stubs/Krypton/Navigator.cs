// Stands in for the ComponentFactory Krypton Navigator (Component Factory, v4), which no package
// registry here serves. A KryptonNavigator is a panel with a header bar (the selected page's
// text and the ButtonSpecs as buttons) over the selected page; in HeaderBarCheckButtonOnly mode
// only the header shows. Only the types and members that 005 (PribeVel) uses.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace ComponentFactory.Krypton.Navigator
{
    public enum NavigatorMode { HeaderBarCheckButtonGroup, HeaderBarCheckButtonOnly, CustomPanel }
    public enum PaletteNavButtonSpecStyle { ArrowUp, ArrowDown, Close }
    public enum ButtonDisplayLogic { Context, None }
    public enum ButtonDisplay { Logic, Hide }
    public enum PopupPageAllow { OnlyCompatibleModes, Never }
    public enum PopupPagePosition { NearTop }

    public class KryptonPage : Panel, ISupportInitialize
    {
        public Size AutoHiddenSlideSize { get; set; } = new Size(200, 200);
        public int Flags { get; set; }
        public bool LastVisibleSet { get; set; }
        public string ToolTipTitle { get; set; } = "";
        public string UniqueName { get; set; } = "";

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            KryptonNavigator navigator = Parent as KryptonNavigator;
            if (navigator != null)
            {
                navigator.UpdatePages();
            }
        }
    }

    public class ButtonSpecNavigator : ButtonSpec
    {
        internal Button View;
        private PaletteNavButtonSpecStyle typeRestricted = PaletteNavButtonSpecStyle.ArrowUp;

        public PaletteNavButtonSpecStyle TypeRestricted
        {
            get { return typeRestricted; }
            set
            {
                typeRestricted = value;
                if (View != null)
                {
                    View.Text = ArrowText();
                }
            }
        }

        internal string ArrowText()
        {
            if (typeRestricted == PaletteNavButtonSpecStyle.Close)
            {
                return "\u00D7";
            }
            return typeRestricted == PaletteNavButtonSpecStyle.ArrowDown ? "\u25BC" : "\u25B2";
        }
    }

    public class NavigatorButtonSpecCollection : Collection<ButtonSpecNavigator>
    {
        private readonly KryptonNavigator owner;
        internal NavigatorButtonSpecCollection(KryptonNavigator owner) { this.owner = owner; }

        public void AddRange(ButtonSpecNavigator[] specs)
        {
            foreach (ButtonSpecNavigator spec in specs)
            {
                Add(spec);
            }
        }

        /// <summary>
        /// Only insertion is hooked here, so a spec removed from the collection keeps its header
        /// button, unlike Krypton, where the button goes with its spec.
        /// </summary>
        protected override void InsertItem(int index, ButtonSpecNavigator item)
        {
            base.InsertItem(index, item);
            owner.AddHeaderButton(item);
        }
    }

    public class NavigatorButton
    {
        internal NavigatorButton(KryptonNavigator owner) { ButtonSpecs = new NavigatorButtonSpecCollection(owner); }
        /// <summary>
        /// These display settings are stored but never read in this stub, so the close and context
        /// buttons that Krypton shows or hides by them never appear.
        /// </summary>
        public ButtonDisplayLogic ButtonDisplayLogic { get; set; } = ButtonDisplayLogic.Context;
        public NavigatorButtonSpecCollection ButtonSpecs { get; private set; }
        public ButtonDisplay CloseButtonDisplay { get; set; } = ButtonDisplay.Logic;
        public ButtonDisplay ContextButtonDisplay { get; set; } = ButtonDisplay.Logic;
    }

    public class NavigatorPopupPages
    {
        /// <summary>
        /// Stored only: this stub never pops a page up, unlike Krypton, which can show a page in a
        /// popup from its header button in header-only modes.
        /// </summary>
        public PopupPageAllow AllowPopupPages { get; set; } = PopupPageAllow.OnlyCompatibleModes;
        public PopupPagePosition Position { get; set; } = PopupPagePosition.NearTop;
    }

    public class PaletteHeaderBar
    {
        public PaletteBack Back { get; } = new PaletteBack();
    }

    public class PaletteHeaderGroup
    {
        public PaletteHeaderBar HeaderBar { get; } = new PaletteHeaderBar();
    }

    public class PaletteNavigator
    {
        public PaletteHeaderGroup HeaderGroup { get; } = new PaletteHeaderGroup();
    }

    public class KryptonPageCollection : Collection<KryptonPage>
    {
        private readonly KryptonNavigator owner;
        internal KryptonPageCollection(KryptonNavigator owner) { this.owner = owner; }

        public void AddRange(KryptonPage[] pages)
        {
            foreach (KryptonPage page in pages)
            {
                Add(page);
            }
        }

        protected override void InsertItem(int index, KryptonPage item)
        {
            base.InsertItem(index, item);
            item.Dock = DockStyle.Fill;
            owner.Controls.Add(item);
            owner.Controls.SetChildIndex(item, 0);
            owner.UpdatePages();
        }

        protected override void RemoveItem(int index)
        {
            owner.Controls.Remove(this[index]);
            base.RemoveItem(index);
            owner.UpdatePages();
        }
    }

    public class KryptonNavigator : Panel, ISupportInitialize
    {
        private readonly Panel header = new Panel();
        private readonly Label headerText = new Label();
        private readonly KryptonPageCollection pages;
        private readonly NavigatorButton button;
        private readonly NavigatorPopupPages popupPages = new NavigatorPopupPages();
        private readonly PaletteNavigator stateCommon = new PaletteNavigator();
        private NavigatorMode navigatorMode = NavigatorMode.HeaderBarCheckButtonGroup;
        private int selectedIndex = -1;

        public KryptonNavigator()
        {
            pages = new KryptonPageCollection(this);
            button = new NavigatorButton(this);
            headerText.Dock = DockStyle.Fill;
            headerText.TextAlign = ContentAlignment.MiddleLeft;
            headerText.Font = new Font(Font, FontStyle.Bold);
            headerText.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
            header.Dock = DockStyle.Top;
            header.Height = 26;
            header.Controls.Add(headerText);
            Controls.Add(header);
            stateCommon.HeaderGroup.HeaderBar.Back.Changed = delegate() { header.BackColor = stateCommon.HeaderGroup.HeaderBar.Back.Color1; };
        }

        public KryptonPageCollection Pages { get { return pages; } }
        public NavigatorButton Button { get { return button; } }
        public NavigatorPopupPages PopupPages { get { return popupPages; } }
        public PaletteNavigator StateCommon { get { return stateCommon; } }

        public NavigatorMode NavigatorMode
        {
            get { return navigatorMode; }
            set { navigatorMode = value; UpdatePages(); }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; UpdatePages(); }
        }

        public KryptonPage SelectedPage
        {
            get { return (selectedIndex >= 0 && selectedIndex < pages.Count) ? pages[selectedIndex] : null; }
        }

        public void BeginInit() { }
        public void EndInit() { }

        // AutoSize: the header, and below it the selected page at its own size while it shows.
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = new Size(MinimumSize.Width, header.Height);
            KryptonPage selected = SelectedPage;
            if (selected != null && navigatorMode != NavigatorMode.HeaderBarCheckButtonOnly)
            {
                Size page = selected.GetPreferredSize(Size.Empty);
                size.Width = Math.Max(size.Width, page.Width);
                size.Height += page.Height;
            }
            return size;
        }

        // Only the selected page shows, and none while the mode shows the header alone.
        internal void UpdatePages()
        {
            KryptonPage selected = SelectedPage;
            foreach (KryptonPage page in pages)
            {
                page.Visible = page == selected && navigatorMode != NavigatorMode.HeaderBarCheckButtonOnly;
            }
            // The header shows only the selected page's text, with no check button per page as
            // Krypton's header bar modes draw, so clicking the header never selects a page here.
            headerText.Text = selected == null ? "" : selected.Text;
        }

        internal void AddHeaderButton(ButtonSpecNavigator spec)
        {
            Button view = new Button();
            view.Text = spec.ArrowText();
            view.Width = 24;
            view.Dock = DockStyle.Right;
            view.FlatStyle = FlatStyle.Flat;
            view.Click += delegate(object sender, EventArgs e) { spec.PerformClick(); };
            spec.View = view;
            header.Controls.Add(view);
        }
    }
}
