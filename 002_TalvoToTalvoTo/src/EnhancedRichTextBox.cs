/*
 * Extends RichTextBox with a configurable set of word-separator characters, a lookup for the word
 * at the caret, and a find-next/find-previous search that wraps around the document.
 * FindCurrentSelection takes the selected text, or the word at the caret when nothing is selected,
 * and stores it as the current find text. It then calls FindCurrentFindText, which raises
 * FindTextInDocument and calls FindText starting just past the current selection. The separator
 * list is filled with defaults in both constructors and is read by GetSelectedWord to find word
 * edges.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace TalvoTo.TalvoTo
{
	public class EnhancedRichTextBox : System.Windows.Forms.RichTextBox
	{
		/// <summary>
		/// Sequential layout keeps the fields in declared order, so the struct matches the native
		/// layout when marshaled to unmanaged code.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct CHARRANGE {
		  public int cpMin;       //First character of range (0 for start of doc)
		  public int cpMax;           //Last character of range (-1 for end of doc)
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct FORMATRANGE {
		  public IntPtr hdc;             //Actual DC to draw on
		  public IntPtr hdcTarget;       //Target DC for determining text formatting
		  public RECT rc;                //Region of the DC to draw to (in twips)
		  public RECT rcPage;            //Region of whole DC (page size) (in twips)
		  public CHARRANGE chrg;         //Range of text to draw (see earlier declaration)
		}
		[StructLayout(LayoutKind.Sequential)]
		private struct RECT {
		  public int Left;
		  public int Top;
		  public int Right;
		  public int Bottom;
		}

		[DllImport("USER32.dll", EntryPoint="SendMessage")]
		private static  extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

		private const double anInch = 14.4;	//Value used by Publishers clever conversion function
		
		/// <summary>
		/// Holds boxed chars; ArrayList.IndexOf and Contains compare them with Equals, so a
		/// separator is matched by its value.
		/// </summary>
		protected ArrayList m_aSeperators = new ArrayList();
		public EnhancedRichTextBox()
		{
			InitializeComponent();
			m_strCurrentFindText = "";
			ResetToDefaultSeperators();
		}
		public EnhancedRichTextBox(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
			m_strCurrentFindText = "";
			ResetToDefaultSeperators();
		}

		public bool IsSeperator(char cSeperator)
		{
			return (m_aSeperators.IndexOf(cSeperator) >= 0);
		}
		public int GetSeperatorCount()
		{
			return m_aSeperators.Count;
		}
		/// <summary>
		/// Returns '\0' when nIndex is outside 0..Count-1, so callers can loop up to
		/// GetSeperatorCount without checking bounds.
		/// </summary>
		public char GetSeperator(int nIndex)
		{
			char ch = (char)0;
			if((nIndex >= 0) && (nIndex < m_aSeperators.Count)){
				ch = (char)m_aSeperators[nIndex];
			}
			return ch;
		}
		public void ResetSeperators()
		{
			m_aSeperators.Clear();
		}
		public void ResetToDefaultSeperators()
		{
			ResetSeperators();

			AddSeperator(' ');
			AddSeperator('\n');
			AddSeperator('\r');
			AddSeperator('\t');
			AddSeperator(',');
			AddSeperator('.');
			AddSeperator('(');
			AddSeperator(')');
			AddSeperator('{');
			AddSeperator('}');
			AddSeperator('[');
			AddSeperator(']');
			AddSeperator(':');
			AddSeperator(';');
			AddSeperator('?');
			AddSeperator('+');
			AddSeperator('-');
			AddSeperator('=');
		}
		/// <summary>
		/// Adding a char that is already present does not create a duplicate; either way the char's
		/// index in the list is returned.
		/// </summary>
		public int AddSeperator(char cSeperator)
		{
			if(m_aSeperators.IndexOf(cSeperator) < 0)
				m_aSeperators.Add(cSeperator);
			return m_aSeperators.IndexOf(cSeperator);
		}

		public int Print(int charFrom, int charTo, PrintPageEventArgs e)
		{
			return 0;
		}
		public bool SearchOnF3
		{
			get
			{
				return m_bSearchOnF3;
			}
			set
			{
				m_bSearchOnF3 = value;
			}
		}

		private bool m_bSearchOnF3 = true;
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);
		}

		//Find
		public delegate void OnFindTextInDocument(string strText);
		/// <summary>
		/// Raised with the search text before every search that FindCurrentFindText starts.
		/// </summary>
		public event OnFindTextInDocument FindTextInDocument;

		private bool m_bFindMatchCase = false;
		private bool m_bFindWholeWord = false;
		private string m_strCurrentFindText = "";
		[DefaultValue(false)]
		public bool FindMatchCase
		{
			get
			{
				return m_bFindMatchCase;
			}
			set
			{
				m_bFindMatchCase = value;
			}
		}
		[DefaultValue(false)]
		public bool FindWholeWord
		{
			get
			{
				return m_bFindWholeWord;
			}
			set
			{
				m_bFindWholeWord = value;
			}
		}
		public string CurrentFindText
		{
			get
			{
				return m_strCurrentFindText;
			}
			set
			{
				m_strCurrentFindText = value;
			}
		}
		public void FindCurrentSelection(bool bReverse)
		{
			string strDocument = this.Text;
			string strSelection = "";
			// With no selection, GetSelectedWord also moves the selection onto the word it finds,
			// so the search below starts after that word.
			if(this.SelectionLength == 0)
			{
				strSelection = GetSelectedWord();
			}
			else if(this.SelectionLength > 0)
			{
				strSelection = strDocument.Substring(this.SelectionStart, this.SelectionLength);
			}
			if(strSelection.Length > 0)
			{
				m_strCurrentFindText = strSelection;
				FindCurrentFindText(bReverse);
			}
		}
		public void FindCurrentFindText(bool bReverse)
		{
			if(m_strCurrentFindText != null)
			{
				if(m_strCurrentFindText.Length > 0)
				{
					if(FindTextInDocument != null)
						FindTextInDocument(m_strCurrentFindText);
					// Starting at SelectionStart plus SelectionLength skips the current match, so
					// repeated calls move on to the next one. For example, "bar" selected at 4
					// gives a start of 7.
					int nAdjust = 0;
					if(SelectionLength > 0)
						nAdjust = SelectionLength;
					FindText(m_strCurrentFindText, (SelectionStart+nAdjust), false, m_bFindMatchCase, m_bFindWholeWord, bReverse);
				}
			}
		}
		private string GetSelectedWord()
		{
			string strWord = "";
			int nPos = this.SelectionStart;
			string strDocument = this.Text;

			//we start scanning back one character, since it may be a seperator
			nPos--;
			while(nPos > 0){
				if(m_aSeperators.Contains(strDocument[nPos]) == true)
				{
					break;
				}
				nPos--;
			}
			if(nPos > 0)
				nPos++;	//Adjust off of the space Seperator
			else
				nPos = 0;

			int nStart = nPos;
			// Scanning forward to the next separator or to the end of the text gives the word's
			// end. In the "foo bar" example this is 7, so "bar" (4, length 3) is returned and
			// selected.
			while(nPos < strDocument.Length){
				if(m_aSeperators.Contains(strDocument[nPos]) == true)
					break;
				nPos++;
			}
			int nEnd = nPos;
			if((nStart >= 0) && (nEnd <= strDocument.Length)){
				strWord = strDocument.Substring(nStart, (nEnd-nStart));
				this.SelectionStart = nStart;
				this.SelectionLength = (nEnd-nStart);
			}

			return strWord;
		}
		public int FindText(string strSelection, int nStart, bool bNoHighlight, bool bMatchCase, bool bWholeWord, bool bReverse)
		{
			int nIndex = -1;
			RichTextBoxFinds enumRTBFinds = RichTextBoxFinds.None;
			if(bNoHighlight)
				enumRTBFinds = enumRTBFinds | RichTextBoxFinds.NoHighlight;
			if(bMatchCase)
				enumRTBFinds = enumRTBFinds | RichTextBoxFinds.MatchCase;
			if(bWholeWord)
				enumRTBFinds = enumRTBFinds | RichTextBoxFinds.WholeWord;
			if(bReverse)
				enumRTBFinds = enumRTBFinds | RichTextBoxFinds.Reverse;
			if((bNoHighlight == false) && (bMatchCase == false) && (bWholeWord == false) && (bReverse == false))
				enumRTBFinds = RichTextBoxFinds.None;

			int aRetVal = -1;
			if(bReverse)
				aRetVal = Find(strSelection, 0, Math.Max(0, (nStart-strSelection.Length)), enumRTBFinds);
			else
				aRetVal = (this.TextLength < nStart)?(-1):(Find(strSelection, nStart, this.TextLength, enumRTBFinds));
			if(aRetVal >= 0)
			{
				nIndex = aRetVal;
				// Mono's Find does not select the match as Windows' does.
				if(bNoHighlight == false)
					Select(aRetVal, strSelection.Length);
			}else
			{
				// When nothing is found and the search did not start at 0, it wraps around once. A
				// forward search restarts at 0. A reverse search restarts from TextLength plus the
				// length of the search text, so its end bound becomes TextLength. The nStart
				// checks keep the wrapped call from wrapping again.
				if(nStart > 0)
				{
					if(bReverse)
					{
						if(nStart < (this.TextLength+strSelection.Length))
							FindText(strSelection, (this.TextLength+strSelection.Length), bNoHighlight, bMatchCase, bWholeWord, bReverse);
					}
					else
						FindText(strSelection, 0, bNoHighlight, bMatchCase, bWholeWord, bReverse);
				}
			}
			return nIndex;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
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
