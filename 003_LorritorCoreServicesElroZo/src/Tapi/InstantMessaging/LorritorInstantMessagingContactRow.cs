using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.ElroZo.Tapi.InstantMessaging
{
	/// <summary>A row representing a specific instant messaging contact</summary>
	[Serializable()]
	public class LorritorInstantMessagingContactRow: ISerializable
	{
		private string extNumber;

		private IPEndPoint ipEndPoint;

		private string name = String.Empty;

		private string quote = String.Empty;

		private LorritorInstantMessagingContactState state = LorritorInstantMessagingContactState.Idle;

		private bool stale = false;

		private bool inMyContacts = false;


		/// <summary>A default constructor for serialization.</summary>
		public LorritorInstantMessagingContactRow() : base()
		{
		}


		#region ISerializable Members

		/// <summary>
		/// A serialization constructor that constructs an object using the proper serialization data object.
		/// </summary>
		/// <param name="info">The serialization data.</param>
		/// <param name="ctxt">The streaming context.</param>
		public LorritorInstantMessagingContactRow(SerializationInfo info, StreamingContext ctxt)
		{
			// Field initializers have already run, so a failure partway leaves earlier fields
			// restored and later ones at their defaults. The error is logged, not rethrown, so the
			// row is still created.
			try
			{
				// These keys must match those written in GetObjectData. Stale and InMyContacts are
				// not stored, so they come back false.
				extNumber = (string)info.GetValue("Ext", typeof(string));
				name = (string)info.GetValue("Name", typeof(string));
				ipEndPoint = (IPEndPoint)info.GetValue("TEXTIP", typeof(IPEndPoint));
				quote = (string)info.GetValue("Quote", typeof(string));
				LorritorInstantMessagingContactState contactState = (LorritorInstantMessagingContactState)info.GetValue("State", typeof(LorritorInstantMessagingContactState));
				state = contactState;
			}
			catch (Exception e)
			{
				Log.OutputError("Deserialize error. Contact info can not be retrieved. " + e.Message + " - " + e.StackTrace);
			}

		}

		/// <summary>A custom serialization routine for the object.</summary>
		/// <param name="info">The serialization data.</param>
		/// <param name="ctxt">The streaming context.</param>
		public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
		{
			try
			{
				// Renaming a key here stops rows saved under the old name from being read.
				info.AddValue("Ext", extNumber);
				info.AddValue("Name", name);
				info.AddValue("TEXTIP", ipEndPoint);
				info.AddValue("Quote", quote);
				info.AddValue("State", state);
			} 
			catch (Exception e)
			{
				Log.OutputError("Serialize error. Contact Info is not saved. " + e.Message + " - " + e.StackTrace);
			}
		}
		#endregion

		/// <summary>The LorritorInstantMessagingContactRow's display name.</summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>This contact's extension number.</summary>
		public string ExtNumber
		{
			get { return extNumber; }
			set { extNumber = value; }
		}

		/// <summary>
		/// This contact's quote.</summary>
		public string Quote
		{
			get { return (quote); }
			set { quote = value; }
		}

		/// <summary>The LorritorInstantMessagingContactRow's state.</summary>
		public LorritorInstantMessagingContactState State
		{
			get { return (state); }
			set { state = value; }
		}

		/// <summary>This contact's stale flag.</summary>
		public bool Stale
		{
			get { return (stale); }
			set { stale = value; }
		}

		/// <summary>This contact's IP Endpoint.</summary>
		public IPEndPoint IpEndPoint
		{
			get { return ipEndPoint; }
			set { ipEndPoint = value; }
		}

		public bool InMyContacts
		{
			get { return inMyContacts; }
			set { inMyContacts = value; }
		}


		#region "IEqualityComparer"

		/// <summary>Identity Comparer - just compares the extension</summary>
		public class IdentityComparer : IEqualityComparer<LorritorInstantMessagingContactRow>
		{

			/// <summary>
			/// Equality uses only the extension, compared ordinally and case-sensitively. Name,
			/// state and endpoint are ignored, so rows with the same extension collapse into one in
			/// hashed sets.
			/// </summary>
			public bool Equals(LorritorInstantMessagingContactRow c1, LorritorInstantMessagingContactRow c2)
			{
				// Two null rows count as equal, and a null row never equals a non-null one.
				if (c1 == null && c2 == null)
				{
					return(true);
				}
				else if (c1 == null || c2 == null)
				{
					return(false);
				}
				else return(c1.extNumber == c2.extNumber);
			}

			public int GetHashCode(LorritorInstantMessagingContactRow obj)
			{
				// Null rows and null extensions share hash 0, which keeps this consistent with
				// Equals treating two null extensions as equal.
				if (obj == null || obj.extNumber == null)
				{
					return(0);
				}
				return(obj.extNumber.GetHashCode());
			}
		}
		#endregion

	}
}
