/*
 * A RichTextBox that appends lines of output and decides from the caret where the view goes
 * afterwards. When the caret sits at the very end with nothing selected, each append scrolls to
 * the new end. Otherwise the user's selection and first visible line are put back after the
 * append. StopScroll, GotoTop and GotoBottom move the caret to switch between these two modes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TalvoTo.TalvoTo
{
	public class AutoScrollTextBox : System.Windows.Forms.RichTextBox
	{
		const int WM_SETREDRAW = 11;
		const int WM_GETFIRSTVISIBLELINE = 206;
		const int EM_LINESCROLL = 182;
		[DllImport("USER32.DLL", EntryPoint = "SendMessage")]
		static extern int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, ref Point pt); 
		[DllImport("user32", EntryPoint = "SendMessage")]
		private static extern int SendMessage(IntPtr hwnd,int wMsg, int wParam, int lParam);
		
		[DllImport("user32", EntryPoint = "PostMessage")]
		private static extern int PostMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
		
		private System.ComponentModel.IContainer components = null;
		public AutoScrollTextBox()
		{
			InitializeComponent();
		}
		public AutoScrollTextBox(System.ComponentModel.IContainer container)
		{ 
			container.Add(this); 
			InitializeComponent(); 
		}
		/// <summary>
		/// Appends textOutput followed by CRLF. The whole append runs with redrawing switched off,
		/// so the reset, the restore and the scroll show as one repaint.
		/// </summary>
		public void TextOutput(string textOutput)
		{
			SendMessage(this.Handle,WM_SETREDRAW,0,0);
			bool bScrolling=false;

			int iSelectionStart=0;
			int iSelectionLength=0;
			// Auto-scroll applies only when the caret is at the end and nothing is selected. Any
			// other caret position means the user is reading earlier text, so that view is kept.
			if( this.SelectionStart == this.Text.Length &&
				this.SelectionLength == 0)
			{
				bScrolling = true;
			}
			else
			{
				iSelectionStart = this.SelectionStart;
				iSelectionLength = this.SelectionLength;
			}

			int iFirstLine = GetFirstVisibleLine();				
			// Assigning Text replaces the entire content, which resets the selection and scroll
			// position. That is why they were captured first.
			this.Text = this.Text + textOutput+"\r\n";
			if(bScrolling)
			{
				this.SelectionStart = this.Text.Length;
				this.ScrollToCaret();
			}
			else
			{
				this.SelectionStart = iSelectionStart;
				this.SelectionLength = iSelectionLength; 
				int iFirstLine2 = GetFirstVisibleLine();
				LineScroll(iFirstLine-iFirstLine2);
			}
			SendMessage(this.Handle,WM_SETREDRAW,1,0);
			// Invalidate forces the repaint that was held back while redrawing was off.
			this.Invalidate();
		}
		public void ToggleWordWrap()
		{
			if(this.WordWrap)
				this.WordWrap = false;
			else
				this.WordWrap = true;
		}
		public void GotoTop()
		{
			this.SelectionStart=0;
			this.ScrollToCaret();
		}
		/// <summary>
		/// Puts the caret one character before the end so the next TextOutput no longer
		/// auto-scrolls. With a length of 5, SelectionStart becomes 4. When the text is empty, the
		/// caret is left where it is.
		/// </summary>
		public void StopScroll()
		{
			if(this.Text.Length > 0)
				this.SelectionStart = this.Text.Length-1;
			this.ScrollToCaret();
		}
		/// <summary>
		/// Putting the caret exactly at Text.Length turns auto-scroll back on.
		/// </summary>
		public void GotoBottom()
		{
			this.SelectionStart = this.Text.Length;
			this.ScrollToCaret();
		}
		
		private int LineScroll(int lines)
		{
			return SendMessage(this.Handle, EM_LINESCROLL,0,lines);
		}
		private int GetFirstVisibleLine()
		{
			return SendMessage(this.Handle,WM_GETFIRSTVISIBLELINE,0,0);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
