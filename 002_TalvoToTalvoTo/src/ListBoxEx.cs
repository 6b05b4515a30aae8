using System;
using System.Windows.Forms;

namespace TalvoTo.TalvoTo
{
	/// <summary>
	/// Items must be ListBoxExItem. Any other item makes the casts below throw.
	/// </summary>
	public class ListBoxEx : System.Windows.Forms.ListBox
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ListBoxEx(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}
		public ListBoxEx()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		
		#region Functionality Methods
		public void UpdateSort()
		{
			this.Sort();
		}
		/// <summary>
		/// Matches by reference and selects only the first hit. Returns false and leaves the
		/// selection as it is when nothing matches.
		/// </summary>
		public bool SelectUserObject(object selectedUserObject)
		{
			bool bRetVal = false;
			foreach(ListBoxExItem itemX in this.Items)
			{
				if(itemX.UserObject == selectedUserObject)
				{
					this.SelectedItem = itemX;
					bRetVal = true;
					break;
				}
			}
			return bRetVal;
		}

		#endregion
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ListBoxEx
			// 
			this.EnabledChanged += new System.EventHandler(this.ListBoxEx_EnabledChanged);
			this.Resize += new System.EventHandler(this.ListBoxEx_Resize);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Every item takes the control's enabled state, then the list repaints.
		/// </summary>
		private void ListBoxEx_EnabledChanged(object sender, EventArgs e)
		{
			foreach(ListBoxExItem itemX in this.Items)
			{
				itemX.Enabled = this.Enabled;
			}
			this.Invalidate();
		}

		private void ListBoxEx_Resize(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// An Index of -1 comes when there is no item to draw.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if(this.Items.Count > 0){
				if(e.Index >= 0){
					ListBoxExItem itemX = (ListBoxExItem)this.Items[e.Index];
					// Enabled is set again before each draw so items added later follow the
					// control's state.
					itemX.Enabled = this.Enabled;
					itemX.DrawItem(e, this.Margin);
				}
			}
		}
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			if((this.Items.Count > 0) && (e.Index >= 0)){
				ListBoxExItem itemX = (ListBoxExItem)this.Items[e.Index];
				e.ItemHeight = itemX.ItemHeight();
			}else
			{
				// Without an item to ask, a plain list box line height is used.
				e.ItemHeight = 13;	//Make it small like the listbox when we don't have items
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}

	}
}
