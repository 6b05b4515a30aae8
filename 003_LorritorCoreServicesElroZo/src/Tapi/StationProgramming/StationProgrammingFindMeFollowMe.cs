/*
 * Handles find-me/follow-me data. FindMeFollowMe has static calls that request, refresh and update
 * the settings through ElroZoTapi, and it relays notification events to subscribers.
 * CheckForScheduleChange decides which of five data items is the active schedule.
 * FindMeFollowMeItems holds those data items and the list type. AddFromMessage builds the items
 * from a message's ENTRY1 to ENTRY5 values. CheckForScheduleChange acts only when exactly five
 * items exist, which is the count AddFromMessage produces whenever it rebuilds the list.
 */
using System;
using System.Collections;
using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.Shared.Code;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
	[Serializable]
	public class FindMeFollowMe : StationProgrammingBase
	{
		public FindMeFollowMe():base()
		{
		}


		#region Static Methods

		public static void RefreshCurrentFindMeFollowMe()
		{
			// Sends a passthrough request for user programming function 73, while Refresh below
			// goes through CoreTapi.
			ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.UserProgrammingRequest,
				new string[] { "FUNC", "73" });
		}


		/// <summary>
		/// Returns a new, empty find me - follow me object
		/// </summary>
		/// <returns>new object</returns>
		public override object Clone()
		{
			// Unlike PresenceManagement.Clone, this copies nothing: Items and the current data
			// item start empty in the result.
			FindMeFollowMe findMeFollowMe = new FindMeFollowMe();

			return findMeFollowMe;
		}


		public static void Refresh()
		{
			// Failures are logged and not rethrown, so callers get no signal that the refresh
			// failed.
			try
			{
				ElroZoTapi.CoreTapi.RefreshFindMeFollowMe();
			}
			catch (Exception ex)
			{
				Log.OutputError("Refresh Failed " + ex.Message + " - " + ex.StackTrace);
			}
		}

		public static bool UpdateFindMeFollowMe(FindMeFollowMe findMeFollowMe)
		{
			bool ret = false;
			try
			{
				ElroZoTapi.CoreTapi.UpdateFindMeFollowMe(findMeFollowMe);
				// Returns true only if the core update returned without throwing; an exception is
				// logged and reported as false.
				ret = true;
			}
			catch (Exception ex)
			{
				Log.OutputError("UpdateFindMeFollowMe Failed " + ex.Message + " - " + ex.StackTrace);
			}
			return ret;
		}

		#endregion Static Methods


		internal static bool ProcessFindMeFollowMeNotificationEvent(FindMeFollowMeNotificationEventArg lorritorEventArg)
		{
			bool ret = false;
			// Returns false when the event has no subscribers.
			if (FindMeFollowMeNotificationEvent != null)
			{
                Log.OutputDebug("Find Me Follow Me Notification Event");
				// If the target that ElroZoTapi.LastTarget returns is a Windows Forms control, the
				// event is raised through LorritorHelper.UIThread for that control; otherwise it
				// is raised on the calling thread. In the control case, ret is true only if
				// UIThread runs the delegate before it returns.
				if (ElroZoTapi.LastTarget(FindMeFollowMeNotificationEvent).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
				{
					System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(FindMeFollowMeNotificationEvent);
					LorritorHelper.UIThread(ctrl, delegate()
					{
						FindMeFollowMeNotificationEvent( lorritorEventArg );
						ret = true;
					});
				}
				else
				{
					FindMeFollowMeNotificationEvent( lorritorEventArg );
					ret = true;
				}
			}
			return ret;
		}

		public static event FindMeFollowMeNotificationEventHandler FindMeFollowMeNotificationEvent;

		ArrayList items = new ArrayList();
		public ArrayList Items
		{
			set { items = value; }
			get { return items; }
		}

		/// <summary>
		/// There is no setter, so this stays the instance created here.
		/// </summary>
		FindMeFollowMeItems currentFindMeFollowMeDataItem = new FindMeFollowMeItems();
		public FindMeFollowMeItems CurrentFindMeFollowMeDataItem
		{
			get { return currentFindMeFollowMeDataItem; }
		}

		public bool CheckForScheduleChange()
		{
			bool ret = false;
			// When the list does not hold exactly five items, this returns false and leaves every
			// item as it was; each item must be a FindMeFollowMeDataItem, or the casts throw.
			if (currentFindMeFollowMeDataItem != null &&
				currentFindMeFollowMeDataItem.DataItems.Count == 5)
			{
				int orig = -1;
				int active = -1;
				FindMeFollowMeDataItem item1 = (FindMeFollowMeDataItem)currentFindMeFollowMeDataItem.DataItems[0];
				FindMeFollowMeDataItem item2 = (FindMeFollowMeDataItem)currentFindMeFollowMeDataItem.DataItems[1];
				FindMeFollowMeDataItem item3 = (FindMeFollowMeDataItem)currentFindMeFollowMeDataItem.DataItems[2];
				FindMeFollowMeDataItem item4 = (FindMeFollowMeDataItem)currentFindMeFollowMeDataItem.DataItems[3];
				FindMeFollowMeDataItem item5 = (FindMeFollowMeDataItem)currentFindMeFollowMeDataItem.DataItems[4];

				// orig is the 1-based position of the first enabled item, or -1 if no item is
				// enabled.
				if (item1.Enabled)
				{
					orig = 1;
				}
				else if (item2.Enabled)
				{
					orig = 2;
				}
				else if (item3.Enabled)
				{
					orig = 3;
				}
				else if (item4.Enabled)
				{
					orig = 4;
				}
				else if (item5.Enabled)
				{
					orig = 5;
				}
				if (orig == -1)
				{
					Log.OutputInfo( "Active schedule - None" );
				}
				else
				{
					Log.OutputInfo( "Active schedule - " + orig.ToString() );
				}

				// Every item is cleared first, so at most one item ends up enabled: the first one,
				// from 1 to 5, whose IsScheduleActive returns true.
				item1.Enabled = false;
				item2.Enabled = false;
				item3.Enabled = false;
				item4.Enabled = false;
				item5.Enabled = false;

				if (item1.IsScheduleActive())
				{
					item1.Enabled = true;
					active = 1;
				}
				else if (item2.IsScheduleActive())
				{
					item2.Enabled = true;
					active = 2;
				}
				else if (item3.IsScheduleActive())
				{
					item3.Enabled = true;
					active = 3;
				}
				else if (item4.IsScheduleActive())
				{
					item4.Enabled = true;
					active = 4;
				}
				else if (item5.IsScheduleActive())
				{
					item5.Enabled = true;
					active = 5;
				}
				// Example: item 2 was enabled but only item 4's schedule is active now, so orig is
				// 2, active is 4, and the method returns true; an unchanged choice returns false.
				if (orig != active)
				{
					ret = true;
					if (active == -1)
					{
						Log.OutputInfo( "Switching to schedule - None" );
					}
					else
					{
						Log.OutputInfo( "Switching to schedule - " + active.ToString() );
					}
				}
			}
			return ret;
		}
	}

	[Serializable]
	public class FindMeFollowMeItems
	{
		public bool AddFromMessage(VspMessage vspMessage)
		{
			FindMeFollowMeDataItem sourceItem = null;
			FindMeFollowMeDataItem item = null;
			bool scheduleEquals = false;
			int count = 0;
			bool isNone = true;
			string entry = "";
			// The comparison runs only for a Schedule-type list that already holds five items; in
			// any other state the list is rebuilt.
			if (findMeFollowMeType == FindMeFollowMeType.Schedule &&
				dataItems.Count == 5)
			{
				scheduleEquals = true;
				while (count < 5)
				{
					entry = vspMessage.GetMessageValue("ENTRY" + (count + 1).ToString());
					if( entry != "~~~~~" )
					{
						isNone = false;
					}
					sourceItem = new FindMeFollowMeDataItem(entry, (count + 1));
					item = (FindMeFollowMeDataItem)dataItems[count];
					// The first entry that Compare reports as different ends the check and forces
					// a rebuild.
					if (!sourceItem.Compare(item, true))
					{
						scheduleEquals = false;
						break;
					}
					count++;
				}
			}
			if (!scheduleEquals)
			{
				// The rebuild replaces the list with five items parsed from ENTRY1 to ENTRY5 and
				// numbered 1 to 5.
				dataItems.Clear();
				count = 0;
				while (count < 5)
				{
					entry = vspMessage.GetMessageValue( "ENTRY" + (count + 1).ToString() );
					if( entry != "~~~~~" )
					{
						isNone = false;
					}
					sourceItem = new FindMeFollowMeDataItem(entry, (count + 1));
					dataItems.Add(sourceItem);
					count++;
				}

				// If every entry equals "~~~~~" the type becomes None, otherwise it becomes Rank;
				// this method never sets Schedule.
				if( isNone == true )
				{
					findMeFollowMeType = FindMeFollowMeType.None;
				}
				else
				{
					findMeFollowMeType = FindMeFollowMeType.Rank;
				}
			}
			// True means the stored Schedule list matched all five entries and was kept as it was;
			// false means the list was rebuilt.
			return scheduleEquals;

		}

		/// <summary>
		/// There is no setter, but callers can still add or clear items through the returned
		/// ArrayList.
		/// </summary>
		ArrayList dataItems = new ArrayList();
		public ArrayList DataItems
		{
			get { return dataItems; }
		}

		string id = "";
		public string Id
		{
			set { id = value; }
			get { return id; }
		}

		string name = "";
		public string Name
		{
			set { name = value; }
			get { return name; }
		}

		/// <summary>
		/// Only Schedule, with five items present, lets AddFromMessage keep the existing items.
		/// </summary>
		FindMeFollowMeType findMeFollowMeType = FindMeFollowMeType.None;
		public FindMeFollowMeType FindMeFollowMeType
		{
			set { findMeFollowMeType = value; }
			get { return findMeFollowMeType; }
		}
	}
}
