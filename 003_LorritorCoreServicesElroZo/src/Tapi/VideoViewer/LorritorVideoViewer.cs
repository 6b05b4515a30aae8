using System;
using System.Collections;
using System.Xml.Serialization;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Logging;

namespace Lorritor.CoreServices.ElroZo.Tapi.VideoViewer
{
    /// <summary>
    /// Sends video adapter requests and narrows incoming viewer events down to this workstation and
    /// extension.
    /// </summary>
    public class LorritorVideoViewer
    {
        #region Event Handling
        public static event AuthorizedVideoAdapterEventHandler AuthorizedVideoAdapterUpdate = null;
        public static event VideoViewerEventHandler VideoViewerEvent = null;
        #endregion

        #region Public Methods

        public static void RequestAuthorizedVideoAdapters()
        {
            // Both requests share one message type and differ only in APP_TYP. The array holds
            // alternating key and value entries.
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.AuthorizedVideoAdapterRequest, new string[] { "APP_TYP", "VIEWER" });
        }
        public static void RequestAuthorizedMediaManager()
        {
            ElroZoTapi.SendPassthroughMessage(PassthroughMessageType.AuthorizedVideoAdapterRequest, new string[] { "APP_TYP", "MEDIA_MGMT" });
        }

        #endregion


        #region Notify methods

        /// <summary>
        /// An event is raised only when parsing succeeds, the message IP matches this extension's
        /// NspPrivateIPAddress, and either all authorized extensions are targeted or this extension
        /// is listed. Anything else is dropped without logging.
        /// </summary>
        internal static void VideoViewerNotify(VspMessage vspMessage, ExtensionSettings extSettings)
        {
            if (VideoViewerEvent != null)
            {
                VideoViewerEventArg videoViewerEventArg = new VideoViewerEventArg();
                if (videoViewerEventArg.InitializeMessage(vspMessage))
                {
                    if (Shared.Code.LorritorHelper.CompareIpAddress(videoViewerEventArg.IpAddress, extSettings.NspPrivateIPAddress))
                    {
                        bool bSendEvent = false;
                        if (videoViewerEventArg.AllAuthorizedExtensions == true)
                        {
                            bSendEvent = true;
                        }
                        else
                        {
                            string myExt = extSettings.Extension;
                            // Extensions are compared as exact strings, so "0101" does not match
                            // "101".
                            foreach (string ext in videoViewerEventArg.EventExtensions)
                            {
                                if (ext == myExt)
                                {
                                    bSendEvent = true;
                                    break;
                                }
                            }
                        }
                        if (bSendEvent == true)
                        {
                            Log.OutputDebug("Video Viewer Event Message");
                            // Same rule as the other notifiers: the last subscriber's Target
                            // decides whether UIThread is used.
                            if (ElroZoTapi.LastTarget(VideoViewerEvent).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
                            {
                                System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(VideoViewerEvent);
                                Shared.Code.LorritorHelper.UIThread(ctrl, () =>
                                    {
                                        VideoViewerEvent(videoViewerEventArg);
                                    });
                            }
                            else
                            {
                                VideoViewerEvent(videoViewerEventArg);
                            }
                        }
                    }
                }
            }
        }
        internal static void ProcessAuthorizedVideoAdapterUpdate(VspMessage vspMessage)
        {
            if (AuthorizedVideoAdapterUpdate != null)
            {
                Log.OutputDebug("Authorized Video Adapter Response Message");
                AuthorizedVideoAdapterEventArg authorizedVideoAdapterEventArg = new AuthorizedVideoAdapterEventArg();
                if (authorizedVideoAdapterEventArg.InitializeMessage(vspMessage))
                {
                    if (ElroZoTapi.LastTarget(AuthorizedVideoAdapterUpdate).GetType().IsSubclassOf(typeof(System.Windows.Forms.Control)))
                    {
                        System.Windows.Forms.Control ctrl = (System.Windows.Forms.Control)ElroZoTapi.LastTarget(AuthorizedVideoAdapterUpdate);
                        Shared.Code.LorritorHelper.UIThread(ctrl, () =>
                            {
							AuthorizedVideoAdapterUpdate(authorizedVideoAdapterEventArg);
						});
					}
					else
					{
						AuthorizedVideoAdapterUpdate(authorizedVideoAdapterEventArg);
					}
				}
			}
		}

		#endregion
    }

    /// <summary>
    /// Parsed reply to an authorized video adapter request.
    /// </summary>
    [Serializable]
	public class AuthorizedVideoAdapterEventArg : LorritorEventArgs
	{

		/// <summary>
		/// InitializeMessage 
		/// This method takes the message string passed and populates the objects properties. 
		/// Parsing of the message properties is managed internally.
		/// </summary>
		/// <param name="vspMessage">The incomming VsMessage object.</param>
		/// <returns>True if we were able to succesfully initalize the message.</returns>
		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool ret = false;

			// Any exception while parsing is logged and reported as false.
			try 
			{
                string viewer_typ = vspMessage.GetMessageValue("VIEWER_TYP");
                authorizedEvids = vspMessage.GetMessageValue("AUTH_EVIDS");

                // Only the exact upper-case "ADV" selects AdvancedMode. Anything else, including a
                // missing value, gives BasicMode.
                if (viewer_typ == "ADV")
                {
                    viewerMode = LorritorVideoViewerMode.AdvancedMode;
                }
                else
                {
                    viewerMode = LorritorVideoViewerMode.BasicMode;
                }
                int nVal = 0;
                // Non-numeric pieces are skipped, e.g. "3~x~7" gives 3 and 7. Items are appended,
                // so calling this twice on one object keeps the earlier ones.
                string[] evids = authorizedEvids.Split(new Char[] { '~' });
                foreach (string evid in evids)
                {
                    if (Int32.TryParse(evid, out nVal) == true)
                    {
                        authorizedEvidList.Add(nVal);
                    }
                }
                ret = true;
			}
			catch (Exception e)
			{
				Log.OutputError("AuthorizedVideoAdapterEventArg error - " + e.Message + " - " + e.StackTrace);
			}

			return ret;
		}
		
		/// <summary>
		/// ViewerMode
		/// What application type has been authorized to view videos, Basic or Advanced.
		/// </summary>
		public LorritorVideoViewerMode ViewerMode
		{
			get { return viewerMode; }
			set { viewerMode = value; }
		}

		/// <summary>
		/// AuthorizedEvids
		/// The xml order number for the available adapters that have workstation access.
		/// </summary>
		public string AuthorizedEvids
		{
			get { return authorizedEvids; }
			set { authorizedEvids = value; }
		}

		/// <summary>
		/// AuthorizedEvidList
		/// The int version of AuthorizedEvids.
		/// </summary>
		public ArrayList AuthorizedEvidList
		{
			get { return authorizedEvidList; }
		}

		private LorritorVideoViewerMode		viewerMode			= LorritorVideoViewerMode.BasicMode;
		private ArrayList				authorizedEvidList	= new ArrayList();
		private string					authorizedEvids		= "";

	}

	[Serializable]
	public class VideoViewerEventArg : LorritorEventArgs
	{

		/// <summary>
		/// InitializeMessage 
		/// This method takes the message string passed and populates the objects properties. 
		/// Parsing of the message properties is managed internally.
		/// </summary>
		/// <param name="vspMessage">The incomming VsMessage object.</param>
		/// <returns>True if we were able to succesfully initalize the message.</returns>
		public override bool InitializeMessage(VspMessage vspMessage)
		{
			bool ret = false;

			try 
			{
				string exts = vspMessage.GetMessageValue("EXTS");
                string videoid = vspMessage.GetMessageValue("VIDEOID");
                int nVal = 0;
                // A missing or non-numeric VIDEOID leaves VideoID at its previous value, 0 for a
                // new object.
                if (Int32.TryParse(videoid, out nVal) == true)
                {
                    videoID = nVal;
                }
                videoName = vspMessage.GetMessageValue("VIDEONAME");
				string evt = vspMessage.GetMessageValue("EVENTTYP");
				eventType = ConvertTextRfidToEvent(evt);
                ipAddress = vspMessage.GetMessageValue("IP");
				
				string[] extValStrings = exts.Split(new Char[] {'~'});
				// Exactly "ALL_AUTH_EXTS" sets the flag and leaves EventExtensions empty.
				// Otherwise every piece is added, empty ones included, e.g. "101~102" gives two
				// entries and "" gives one empty entry.
				if (exts == "ALL_AUTH_EXTS")
				{
					allAuthorizedExtensions = true;
				}
				else
				{
					foreach(string extItem in extValStrings)
					{
						eventExtensions.Add(extItem);
					}
				}
				
				ret = true;
			}
			catch (Exception e)
			{
				Log.OutputError("VideoViewerEventArg error - " + e.Message + " - " + e.StackTrace);
			}

			return ret;
		}

        
		/// <summary>
        /// IpAddress 
		/// This is the remote ip address that originated the message. it will be compared to determine
        /// if this workstation has requested video messages.
		/// </summary>
        public string IpAddress
		{
            get { return ipAddress; }
            set { ipAddress = value; }
		}
		
        /// <summary>
        /// VideoID 
        /// This is the effected video id for the event.
        /// </summary>
        public int VideoID
        {
            get { return videoID; }
            set { videoID = value; }
        }

		/// <summary>
		/// VideoName 
		/// This is the effected video name for the event.
		/// </summary>
		public string VideoName
		{
			get { return videoName; }
			set { videoName = value; }
		}

		/// <summary>
		/// EventExtensions 
		/// This is the list of extensions that are effected by the event, and
		/// may need to be redrawn.
		/// </summary>
        public ArrayList EventExtensions
		{
			get { return eventExtensions; }
			set { eventExtensions = value; }
		}
		
		/// <summary>
		/// AllAuthorizedExtensions 
		/// This states if all the authorized extensions are effected by the event,
		/// and may need to be redrawn.
		/// </summary>
		public bool AllAuthorizedExtensions
		{
			get { return allAuthorizedExtensions; }
			set { allAuthorizedExtensions = value; }
		}

		/// <summary>
		/// EventType 
		/// This is the kind of event that occured.
		/// </summary>
        public LorritorVideoViewerEvent EventType
		{
			get { return eventType; }
			set { eventType = value; }
		}


		#region Private Methods

        /// <summary>
        /// Surrounding spaces are trimmed first. Empty or non-numeric text gives Unknown. Any
        /// integer is cast, so a number with no named member still passes.
        /// </summary>
        private LorritorVideoViewerEvent ConvertTextRfidToEvent(string eventText)
		{
            LorritorVideoViewerEvent ret = LorritorVideoViewerEvent.Unknown;
			try 
			{
				int val = 0;
                eventText = eventText.Trim();
				if (eventText.Length > 0)
				{
					if (Int32.TryParse(eventText, out val) == true)
					{
                        ret = (LorritorVideoViewerEvent)val;
					}
				}
			}
			catch (Exception e)
			{
				Log.OutputError("ConvertTextRfidToEvent error - " + e.Message + " - " + e.StackTrace);
			}
			return ret;
		}


		#endregion

		

		private string		ipAddress			= "";
        private int videoID = 0;
		private string		videoName			= "";
        private LorritorVideoViewerEvent eventType = LorritorVideoViewerEvent.Unknown;
		private ArrayList	eventExtensions		= new ArrayList();
		private bool		allAuthorizedExtensions = false;
	}
    
}
