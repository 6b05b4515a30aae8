/*
 * A single-column TableLayoutPanel that stacks one chat control per row with absolute row heights,
 * and grows or shrinks both itself and its parent as rows are added, collapsed, expanded or
 * closed. savedHeights runs parallel to RowStyles and holds each row's expanded height. addChat
 * and ClosePage also register and unregister the chat in MainChatForm.MyChats.opened and
 * matchChats. The mouse handlers track a press on the gap between rows and, on release, hand the
 * drag distance to MyTableLayout_SplitterResize, which moves height between rows. skipAdjust is
 * raised while these methods change sizes, so that OnResize only records the new size instead of
 * redistributing it across rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging;

namespace Lorritor.VIP7.PribeVel
{
    public class MyTableLayout : TableLayoutPanel
    {
        /// <summary>
        /// Extra height counted for each row when a row is added or closed, and the height of the
        /// band above a row's top edge where a press grabs the splitter.
        /// </summary>
        public const int EDGEHEIGHT = 3;
        /// <summary>
        /// Height a collapsed row gets and the floor below which no row is shrunk; also the top and
        /// bottom margin inside which mouse presses are ignored.
        /// </summary>
        public const int HEADERHEIGHT = 41;

        private readonly Point LEFTTOP = new Point(3, 3);
        private readonly Size DEFAULTSIZE = new Size(301, 231);

        /// <summary>
        /// Height of a new row, kept as float because RowStyle.Height is a float.
        /// </summary>
        public const float FRAMEHEIGHT = 231;

        /// <summary>
        /// One entry per row, at the same index as RowStyles: the height to restore on ActivatePage
        /// and the height to subtract on ClosePage.
        /// </summary>
        private List<Int32> savedHeights = new List<int>();
        /// <summary>
        /// Last size OnResize accepted; the gap between it and the current height is what OnResize
        /// hands out to rows.
        /// </summary>
        private Size savedSize = Size.Empty;

        /// <summary>
        /// While true, OnResize records the size and leaves row heights alone.
        /// </summary>
        internal bool skipAdjust = false;

        private Pen myPen;
        /// <summary>
        /// Makes the first addChat call close its control and add the chat again once.
        /// </summary>
        private bool first = true;

        private System.ComponentModel.IContainer components = null;

        public MyTableLayout()
        {
            // Raised around InitializeComponent so any resize during setup only sets savedSize.
            skipAdjust = true;
            this.InitializeComponent();

            this.AutoScroll = false;
            skipAdjust = false;

            myPen = new Pen(Color.Yellow);
        }


        /// <summary>
        /// Expands the chat's row back to its saved height and grows the parent and this panel by
        /// the same amount, e.g. saved 231 minus header 41 adds 190 pixels to each. Needs a parent
        /// and a savedHeights entry for the row.
        /// </summary>
        internal void ActivatePage(ChatCtrl chatCtrl)
        {
            skipAdjust = true;
            int current = this.GetRow(chatCtrl);
            this.RowStyles[current].Height = (float)savedHeights[current];
            Size sz = this.Parent.Size;
            sz.Height = sz.Height + (savedHeights[current] - MyTableLayout.HEADERHEIGHT);
            this.Parent.Size = sz;
            sz = this.Size;
            sz.Height = sz.Height + (savedHeights[current] - MyTableLayout.HEADERHEIGHT);
            this.Size = sz;
            skipAdjust = false;
            this.Invalidate();
        }

        /// <summary>
        /// Collapses the chat's row to HEADERHEIGHT after storing its current height, and shrinks
        /// the parent and this panel by the difference, e.g. 231 to 41 removes 190 pixels from
        /// each.
        /// </summary>
        internal void DeactivatePage(ChatCtrl chatCtrl)
        {
            skipAdjust = true;
            int current = this.GetRow(chatCtrl);
            savedHeights[current] = (int)this.RowStyles[current].Height;
            this.RowStyles[current].Height = MyTableLayout.HEADERHEIGHT;
            Size sz = this.Parent.Size;
            sz.Height = sz.Height + (MyTableLayout.HEADERHEIGHT - savedHeights[current]);
            this.Parent.Size = sz;
            sz = this.Size;
            sz.Height = sz.Height + (MyTableLayout.HEADERHEIGHT - savedHeights[current]);
            this.Size = sz;
            skipAdjust = false;
            this.Invalidate();
        }

        internal void ClosePage(ChatCtrl chatCtrl)
        {
            ChatCtrl savedChatCtrl;
            // Closes only the control registered for this buddy; a different or unregistered
            // control makes the method return without changes.
            if (MainChatForm.MyChats.opened.TryGetValue(chatCtrl.Buddy, out savedChatCtrl))
            {
                if (savedChatCtrl != chatCtrl)
                    return;

                MainChatForm.MyChats.opened.Remove(chatCtrl.Buddy);
                MainChatForm.MyChats.matchChats.Remove(chatCtrl.Buddy.ExtNumber);

                skipAdjust = true;
                int current = this.GetRow(chatCtrl);
                // Current height is stored so the shrink below removes the row's real height, not
                // a stale one.
                savedHeights[current] = (int)this.RowStyles[current].Height;

                this.SuspendLayout();
                // Relies on Controls[i] sitting in row i. Every control is taken out and re-added
                // with an explicit row, so those below the closed row move up by one.
                List<ChatCtrl> tempchats = new List<ChatCtrl>();
                for (int i=0 ;i < this.RowCount; i++)
                    tempchats.Add(this.Controls[i] as ChatCtrl);

                for (int i = this.RowCount-1; i >= 0 ; i--)
                    this.Controls.RemoveAt(i);

                // The style at the same index is removed so the remaining styles stay matched to
                // the shifted controls.
                this.RowStyles.RemoveAt(current);
                tempchats.RemoveAt(current);

                for (int i=0 ;i < tempchats.Count; i++)
                {
                    this.Controls.Add(tempchats[i], 0, i);
                }

                this.ResumeLayout();

                Size sz = this.Parent.Size;
                // Mirrors addChat's growth: row height plus EDGEHEIGHT, e.g. 231 + 3 = 234 pixels
                // removed from the parent and from this panel.
                sz.Height = sz.Height - (savedHeights[current] + MyTableLayout.EDGEHEIGHT);
                this.Parent.Size = sz;
                sz = this.Size;
                sz.Height = sz.Height - (savedHeights[current] + MyTableLayout.EDGEHEIGHT);
                this.Size = sz;
                // RowCount and savedHeights are reduced only after the size change, because the
                // steps above still index the closed row by current.
                this.RowCount--;
                savedHeights.RemoveAt(current);

                chatCtrl.Dispose();

                skipAdjust = false;
                this.Invalidate();
            }//if
        }

        /// <summary>
        /// Returns null for a null buddy. Otherwise builds a ChatCtrl, writes the buddy's name,
        /// state, a timestamp and any quote into its display, registers it, and appends it as a new
        /// last row. The parent and this panel each grow by FRAMEHEIGHT + EDGEHEIGHT = 234 pixels.
        /// </summary>
        internal ChatCtrl addChat(LorritorInstantMessagingContactRow buddy)
        {
            if (buddy == null)
                return null;

            ChatCtrl newChatCtrl = null;

            skipAdjust = true;

            newChatCtrl = new ChatCtrl(buddy, this);

            newChatCtrl.AutoSize = true;
            newChatCtrl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            newChatCtrl.AutoValidate = AutoValidate.Disable;
            newChatCtrl.Dock = DockStyle.Fill;
            newChatCtrl.Location = this.LEFTTOP;

            // An empty Name falls back to the extension number as the page caption.
            newChatCtrl.callPage.Text = buddy.Name == string.Empty ? buddy.ExtNumber : buddy.Name;

            newChatCtrl.Size = this.DEFAULTSIZE;
            newChatCtrl.TabIndex = 0;
            newChatCtrl.chatDisplay.AppendTextAsRtf(buddy.Name, newChatCtrl.fromNameFont);

            newChatCtrl.callBar.StateCommon.HeaderGroup.HeaderBar.Back.Color1 = Color.Transparent;

            // The state line and timestamp are green for Available and red for any other state.
            if (buddy.State == LorritorInstantMessagingContactState.Available)
            {
                newChatCtrl.chatDisplay.AppendTextAsRtf(" is " + buddy.State.ToString(), newChatCtrl.chatDisplay.Font, RtfColor.Green);
                newChatCtrl.chatDisplay.AppendTextAsRtf(DateTime.Now.ToString(" yyyy.MM.dd hh:mm:ss") + "\n", newChatCtrl.chatDisplay.Font, RtfColor.Green);
            }
            else
            {
                newChatCtrl.chatDisplay.AppendTextAsRtf(" is " + buddy.State.ToString(), newChatCtrl.chatDisplay.Font, RtfColor.Red);
                newChatCtrl.chatDisplay.AppendTextAsRtf(DateTime.Now.ToString(" yyyy.MM.dd hh:mm:ss") + "\n", newChatCtrl.chatDisplay.Font, RtfColor.Red);
            }

            // The quote line is written only when the quote is not empty.
            if (buddy.Quote != string.Empty)
            {
                newChatCtrl.chatDisplay.AppendTextAsRtf(buddy.Name, newChatCtrl.fromNameFont);
                newChatCtrl.chatDisplay.AppendTextAsRtf(" : " + buddy.Quote + "\n", newChatCtrl.chatDisplay.Font, RtfColor.Gray);
            }

            MainChatForm.MyChats.opened.Add(buddy, newChatCtrl);
            MainChatForm.MyChats.matchChats.Add(buddy.ExtNumber, newChatCtrl);

            // The entry is appended before the row exists so its index matches the new last row.
            this.savedHeights.Add((int)FRAMEHEIGHT);

            Size sz = this.Parent.Size;
            sz.Height = sz.Height + ((int)FRAMEHEIGHT + MyTableLayout.EDGEHEIGHT);
            this.Parent.Size = sz;
            sz = this.Size;
            sz.Height = sz.Height + ((int)FRAMEHEIGHT + MyTableLayout.EDGEHEIGHT);
            this.Size = sz;

            // RowCount follows the number of open chats, so the new control goes into the last
            // row.
            this.RowCount = MainChatForm.MyChats.opened.Count;

            // A style is added only when none exists yet for the new row.
            if (this.RowStyles.Count < MainChatForm.MyChats.opened.Count)
                this.RowStyles.Add(new RowStyle(SizeType.Absolute, FRAMEHEIGHT));

            this.Controls.Add(newChatCtrl, 0, this.RowCount - 1);
            skipAdjust = false;

            // On the very first call the new control is closed and addChat runs again; first is
            // already false, so the recursion stops after one level and the re-created control is
            // returned.
            if (first)
            {
                first = false;
                this.ClosePage(newChatCtrl);
                newChatCtrl = this.addChat(buddy); 
            }

            return newChatCtrl;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {

            base.OnPaint(pe);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Resets any splitter cursor set by the move and down handlers.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Index of the row above the grabbed gap, or -1 when the press hit no gap.
        /// </summary>
        int nSplitter = -1;
        /// <summary>
        /// Point.Empty means no drag is in progress.
        /// </summary>
        Point origClickPoint = Point.Empty;

        /// <summary>
        /// Within the inner area, scans rows from the bottom for one whose top edge lies 0 to
        /// EDGEHEIGHT pixels below the press. Row 0 is skipped because no gap lies above it. For
        /// example, row 1 with its top at y=237 and a press at y=235 sets nSplitter to 0.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Location.X > this.LEFTTOP.X &&
                e.Location.X < this.LEFTTOP.X + this.Size.Width - 2 * MyTableLayout.EDGEHEIGHT - 2 &&
                e.Location.Y > HEADERHEIGHT &&
                e.Location.Y < this.Size.Height - HEADERHEIGHT)
            {
                nSplitter = -1;
                for (int i = this.RowCount - 1; i > 0; i--)
                {
                    ChatCtrl ctrl = this.GetControlFromPosition(0, i) as ChatCtrl;
                    if (e.Location.Y <= ctrl.Location.Y &&
                        e.Location.Y >= ctrl.Location.Y - MyTableLayout.EDGEHEIGHT)
                    {
                        nSplitter = i - 1;
                        break;
                    }
                }

                // Set even when no gap was hit; the release then passes -1, and
                // MyTableLayout_SplitterResize ignores it.
                origClickPoint = e.Location;
                Cursor.Current = Cursors.HSplit;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // During a drag nothing changes until release. Otherwise the split cursor is shown
            // anywhere in the inner area.
            if (origClickPoint != Point.Empty) 
            {
            }
            else if (e.Location.X > this.LEFTTOP.X &&
              e.Location.X < this.LEFTTOP.X + this.Size.Width - 2 * MyTableLayout.EDGEHEIGHT - 2 &&
              e.Location.Y > HEADERHEIGHT &&
              e.Location.Y < this.Size.Height - HEADERHEIGHT)
            {
                Cursor.Current = Cursors.HSplit;
            }

        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (origClickPoint != Point.Empty)
            {
                Point newPoint = e.Location;
                MyTableLayout_SplitterResize(nSplitter, origClickPoint, ref newPoint);
            }

            // Cleared on every release so the next press starts a new drag.
            origClickPoint = Point.Empty;
        }

        /// <summary>
        /// Takes the current size as the OnResize baseline and copies every row height into
        /// savedHeights, which must already hold RowCount entries.
        /// </summary>
        internal void ResetSavedSize()
        {
            savedSize = this.Size;

            for (int i = 0; i < this.RowCount; i++)
                savedHeights[i] = (int)this.RowStyles[i].Height;
        }

        /// <summary>
        /// Moves the gap below row index by end.Y - begin.Y. Dragging down shrinks rows from
        /// index+1 downward, each no lower than HEADERHEIGHT. The height actually freed goes to the
        /// nearest CustomPanel row at or above index, or else to row index. Dragging up works the
        /// other way round. end is pulled back by the height actually moved.
        /// </summary>
        internal void MyTableLayout_SplitterResize(int index, Point begin, ref Point end)
        {
            if (index < 0 || begin.Y == end.Y)
                return;

            skipAdjust = true;

            int delta = end.Y - begin.Y;
            int nPixelsLeftToAdjust;
            float oldHeight, deltaHeight;

            // change upper controls
            // start from index+ 1

            if (delta > 0)
            {
                nPixelsLeftToAdjust = delta;
                for (int i = index + 1; i < this.RowCount && nPixelsLeftToAdjust > 0; i++)
                {
                    ChatCtrl nxtCtrl = this.GetControlFromPosition(0, i) as ChatCtrl;

                    oldHeight = this.RowStyles[i].Height;
                    // Example: a row of 60 with 50 to take is clamped to 41, so only 19 is taken
                    // and 31 is left for the next row.
                    this.RowStyles[i].Height = Math.Max(this.RowStyles[i].Height- nPixelsLeftToAdjust, MyTableLayout.HEADERHEIGHT);
                    deltaHeight = oldHeight - this.RowStyles[i].Height;

                    Size sz = this.Size;
                    sz.Height -= (int)deltaHeight;
                    this.Size = sz;

                    nPixelsLeftToAdjust -= (int)deltaHeight;
                }

                // now we have to check if there is any window in 'Normal' state left to the focused window
                // if it exists, change the height of the last one
                delta = delta - nPixelsLeftToAdjust;
                bool moved = false;
                for (int i = index;  i >= 0 && delta > 0; i--)
                {
                    ChatCtrl prevCtrl = this.GetControlFromPosition(0, i) as ChatCtrl;
                    if (prevCtrl.callBar.NavigatorMode == ComponentFactory.Krypton.Navigator.NavigatorMode.CustomPanel)
                    {
                        // Adding back what was removed below leaves the panel's total height
                        // unchanged.
                        this.RowStyles[i].Height += delta;
                        Size sz = this.Size;
                        sz.Height += delta;
                        this.Size = sz;

                        moved = true;
                        break;
                    }
                }

                if (!moved)
                {
                    // With no CustomPanel row above, row index takes the height.
                    ChatCtrl nextCtrl = this.GetControlFromPosition(0, index) as ChatCtrl;
                    this.RowStyles[index].Height += delta;
                    Size sz = this.Size;
                    sz.Height += delta;
                    this.Size = sz;
                }

                end.Y-= delta;
            }
            else
            {
                // Dragging up: rows from index upward are shrunk, each to no less than
                // HEADERHEIGHT.
                nPixelsLeftToAdjust = -delta;
                for (int i = index; i >= 0 && nPixelsLeftToAdjust > 0; i--)
                {
                    ChatCtrl prevCtrl = this.GetControlFromPosition(0, i) as ChatCtrl;

                    oldHeight = this.RowStyles[i].Height;
                    this.RowStyles[i].Height = Math.Max(this.RowStyles[i].Height - nPixelsLeftToAdjust, MyTableLayout.HEADERHEIGHT);
                    deltaHeight = oldHeight - this.RowStyles[i].Height;

                    Size sz = this.Size;
                    sz.Height -= (int)deltaHeight;
                    this.Size = sz;

                    nPixelsLeftToAdjust -= (int)deltaHeight;
                }

                // now we have to check if there is any window in 'Normal' state right to the focused window
                // if it exists, change the height of the last one
                delta = delta + nPixelsLeftToAdjust;
                bool moved = false;
                for (int i = index + 1; i < this.RowCount && delta < 0; i++)
                {
                    ChatCtrl nxtCtrl = this.GetControlFromPosition(0, i) as ChatCtrl;
                    if (nxtCtrl.callBar.NavigatorMode == ComponentFactory.Krypton.Navigator.NavigatorMode.CustomPanel)
                    {
                        this.RowStyles[i].Height -= delta;
                        Size sz = this.Size;
                        sz.Height -= delta;
                        this.Size = sz;

                        moved = true;
                        break;
                    }
                }

                if (!moved)
                {
                    // With no CustomPanel row below, the row just under the gap takes the height.
                    ChatCtrl prevCtrl = this.GetControlFromPosition(0, index + 1) as ChatCtrl;
                    this.RowStyles[index + 1].Height -= delta;
                    Size sz = this.Size;
                    sz.Height -= delta;
                    this.Size = sz;
                }

                end.Y += delta;
            }

            // Resynced so later expand and close steps use the dragged heights.
            for (int i = 0; i < this.RowCount; i++)
                savedHeights[i] = (int)this.RowStyles[i].Height;

            skipAdjust = false;
        }

        /// <summary>
        /// When skipAdjust is false and the height changed, the gain goes to the lowest CustomPanel
        /// row. A loss is taken from rows bottom-up, each down to HEADERHEIGHT. Example: shrinking
        /// by 100 with a last row of 120 takes 79 from it and the remaining 21 from the row above.
        /// A zero height skips all redistribution.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (skipAdjust)
            {
                savedSize = this.Size;
                base.OnResize(e);
            }
            else
            {
                if (this.Size.Height == 0)
                {
                    base.OnResize(e);
                }
                else
                {
                    Size newSize = this.Size;
                    if (savedSize.Height != newSize.Height)
                    {
                        skipAdjust = true;

                        // distribute the additional height to the normal size child
                        int diffHeight = newSize.Height - savedSize.Height;

                        if (diffHeight > 0)
                        {
                            for (int i = this.RowCount - 1; i >= 0; i--)
                            {
                                ChatCtrl ctrl = this.GetControlFromPosition(0, i) as ChatCtrl;
                                // Cells without a ChatCtrl are skipped.
                                if (ctrl == null)
                                    continue;

                                if (ctrl.callBar.NavigatorMode == ComponentFactory.Krypton.Navigator.NavigatorMode.CustomPanel)
                                {
                                    this.RowStyles[i].Height += diffHeight;
                                    newSize.Height += diffHeight;
                                    break;
                                }
                            }
                            // add diff height to the lowest normal window
                        }
                        else
                        {
                            diffHeight = -diffHeight;
                            for (int i = this.RowCount - 1; i >= 0 && diffHeight > 0; i--)
                            {
                                ChatCtrl ctrl = this.GetControlFromPosition(0, i) as ChatCtrl;
                                if (ctrl == null)
                                    continue;

                                float oldHeight = this.RowStyles[i].Height;
                                this.RowStyles[i].Height = Math.Max(this.RowStyles[i].Height - diffHeight, MyTableLayout.HEADERHEIGHT);
                                float changed = oldHeight - this.RowStyles[i].Height;
                                newSize.Height -= (int)changed;
                                diffHeight -= (int)changed;
                            }
                        }

                        skipAdjust = false;
                    }

                    // The baseline moves to the current size whether or not any row could absorb
                    // the change.
                    savedSize = this.Size;
                    base.OnResize(e);
                }
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container along with the panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
