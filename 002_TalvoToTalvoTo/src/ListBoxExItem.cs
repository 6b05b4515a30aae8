using System;
using System.Drawing;
using System.Windows.Forms;

namespace TalvoTo.TalvoTo
{
	/// <summary>
	/// An item of ListBoxEx: it draws itself and carries a user object. The list sorts by
	/// ToString, which is the item's text. Derive and override DrawItem/ItemHeight for other looks.
	/// </summary>
	public class ListBoxExItem
	{
		private string m_strText;
		private object m_objUserObject;
		private bool m_bEnabled = true;

		public ListBoxExItem(string strText, object userObject)
		{
			m_strText = strText;
			m_objUserObject = userObject;
		}

		public object UserObject
		{
			get
			{
				return m_objUserObject;
			}
		}
		public bool Enabled
		{
			get
			{
				return m_bEnabled;
			}
			set
			{
				m_bEnabled = value;
			}
		}

		/// <summary>
		/// One line of text plus the list box's default margin of 3 above and below.
		/// </summary>
		public virtual int ItemHeight()
		{
			return Control.DefaultFont.Height + 6;
		}
		public virtual void DrawItem(DrawItemEventArgs e, Padding margin)
		{
			e.DrawBackground();
			Rectangle rc = new Rectangle(e.Bounds.Left + margin.Left, e.Bounds.Top + margin.Top,
				e.Bounds.Width - margin.Horizontal, e.Bounds.Height - margin.Vertical);
			// A disabled item is drawn gray; a selected one in the highlight text colour.
			Color clrText = m_bEnabled ? e.ForeColor : SystemColors.GrayText;
			using(SolidBrush brush = new SolidBrush(clrText))
			using(StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
			{
				sf.LineAlignment = StringAlignment.Center;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				e.Graphics.DrawString(m_strText, e.Font, brush, rc, sf);
			}
			e.DrawFocusRectangle();
		}

		public override string ToString()
		{
			return m_strText;
		}
	}
}
