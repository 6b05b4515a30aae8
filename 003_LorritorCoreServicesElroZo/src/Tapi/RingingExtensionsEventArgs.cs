/*
 * Reads a ringing list from a VspMessage. It takes the first of EXT_LIST, DEPT_LIST and CO_LIST
 * that GetMessageValue reports present, records which kind it was, and splits the '~'-separated
 * text into NumbersList.
 */
using System;
using Lorritor.CoreServices.ElroZo.Logging;
using System.Collections;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    [Serializable]
	public class RingingExtensionsEventArgs : LorritorEventArgs
	{
		private LorritorRingingExtensionEventType ringingExtensionEventType = LorritorRingingExtensionEventType.Extension;
		private ArrayList numbersList = new ArrayList();

		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool returnValue = false;
			try
			{
				// Extension List
				string valueString = "";
				string[] valueList = null;
				// The order of these checks decides the type when more than one key is present. If
				// none is present, returnValue stays false and the type keeps its previous value.
				if(vspMessage.GetMessageValue("EXT_LIST", out valueString))
				{
					ringingExtensionEventType = LorritorRingingExtensionEventType.Extension;
					returnValue = true;
				}
				// Department List
				else if(vspMessage.GetMessageValue("DEPT_LIST", out valueString))
				{
					ringingExtensionEventType = LorritorRingingExtensionEventType.Department;
					returnValue = true;
				}
				// CO List
				else if(vspMessage.GetMessageValue("CO_LIST", out valueString))
				{
					ringingExtensionEventType = LorritorRingingExtensionEventType.COLine;
					returnValue = true;
				}

				// The list is cleared on every call, so it holds only this message's entries;
				// empty tokens from doubled or trailing '~' are dropped.
				NumbersList.Clear();
				if(!string.IsNullOrEmpty(valueString))
				{
					valueList = valueString.Split('~');
					foreach(string value in valueList)
					{
						if(!string.IsNullOrEmpty(value))
						{
							NumbersList.Add(value);
						}
					}
				}
			}
			catch(Exception ex)
			{
				Log.OutputError("LCDChangedEventArg error - " + ex.Message + " - " + ex.StackTrace);
			}
			return returnValue;
		}

		public LorritorRingingExtensionEventType RingingExtensionEventType
		{
			get{return ringingExtensionEventType;}
			set{ringingExtensionEventType = value;}
		}

		public ArrayList NumbersList
		{
			get{return numbersList;}
			set{numbersList = value;}
		}
	}
}
