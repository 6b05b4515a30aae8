/*
 * Holds a user name, a code value and a text color as three strings, each behind a plain get/set
 * property with no checks.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.DSSKeys
{
	/// <summary>
	/// Lets runtime serialization copy the three private fields directly.
	/// </summary>
	[Serializable()]
	public class LorritorFeatureKeyColor
	{
		string _UserName;
		string _CodeValue;
		string _TextColor;

		/// <summary>
		/// All three properties stay null until a caller sets them.
		/// </summary>
		public LorritorFeatureKeyColor(){}

		public string UserName 
		{
			get { return this._UserName; }
			set { this._UserName = value; }
		}

		public string CodeValue 
		{
			get { return this._CodeValue; }
			set { this._CodeValue = value; }
		}

		public string TextColor 
		{
			get { return this._TextColor; }
			set { this._TextColor = value; }
		}
		
	}
}
