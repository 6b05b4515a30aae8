/*
 * Shows video adapters in a detail list with each one's last event and authorization, driven by
 * static events on DynamicList, LorritorVideoViewer and ElroZoTapi. The constructor subscribes and
 * asks for the adapter list, as do a configuration update and the Refresh button. A list update
 * rebuilds the adapter dictionary and then requests the authorized set, whose reply marks rows and
 * redraws. Each later video event for a known adapter updates that row and redraws. The adapters
 * dictionary is the state all handlers share, and LoadVideoList renders it wholesale.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Lorritor.Shared.Code;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo.Tapi.VideoViewer;
using Lorritor.CoreServices.ElroZo.Tapi.DynamicLists;

namespace Lorritor.Applications.BrireNia.TestControls
{
	public partial class VideoViewerView : UserControl
	{
        /// <summary>
        /// Shown in the read-only text box; stays BasicMode until the first authorization reply
        /// replaces it.
        /// </summary>
        LorritorVideoViewerMode viewerType = LorritorVideoViewerMode.BasicMode;

        /// <summary>
        /// Keyed by VideoAdapterID; the handlers change each row's Authorized flag and EventState
        /// in place.
        /// </summary>
        Dictionary<int, VideoViewerDynamicListRow> adapters = new Dictionary<int, VideoViewerDynamicListRow>();

		public VideoViewerView()
		{
            InitializeComponent();

			// Skipped in design mode so the designer neither hooks the static service events nor
			// sends a refresh request.
			if( !LorritorHelper.IsInDesignMode() )
			{
                DynamicList.DynamicListUpdate += new DynamicListUpdateEventHandler(ElroZoTapi_DynamicListUpdate);
                LorritorVideoViewer.AuthorizedVideoAdapterUpdate += new AuthorizedVideoAdapterEventHandler(ElroZoTapi_AuthorizedVideoAdapterUpdate);
                LorritorVideoViewer.VideoViewerEvent += new VideoViewerEventHandler(ElroZoTapi_VideoViewerEvent);
                ElroZoTapi.SystemConfigUpdate += new SystemConfigUpdateEventHandler(ElroZoTapi_SystemConfigUpdate);

                // Starts the chain: the resulting VideoAdapterList update fills the dictionary and
                // requests authorization, whose reply finally draws the list.
                DynamicList.RefreshDynamicList(DynamicListType.VideoAdapterList, true);

			}
		}

        private void VideoViewerView_Load(object sender, EventArgs e)
        {
            if (LorritorHelper.IsInDesignMode() == false)
            {
            }

        }

        void ElroZoTapi_SystemConfigUpdate(SystemConfigEventArg arg)
        {
            DynamicList.RefreshDynamicList(DynamicListType.VideoAdapterList, true);
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            DynamicList.RefreshDynamicList(DynamicListType.VideoAdapterList, true);
        }

        void ElroZoTapi_DynamicListUpdate(DynamicListEventArg arg)
        {
            if (arg.DynamicList.DynamicListType == DynamicListType.VideoAdapterList)
            {
                // Clearing drops every row's Authorized flag and EventState. The view is not
                // redrawn here, so it shows the old rows until the authorization reply calls
                // LoadVideoList.
                adapters.Clear();

                foreach (DynamicListRow row in arg.DynamicList.DynamicListDataDictionary.Values)
                {
                    VideoViewerDynamicListRow newRow = new VideoViewerDynamicListRow(row);
                    // Dictionary.Add throws if two rows share a VideoAdapterID.
                    adapters.Add(newRow.VideoAdapterID, newRow);
                }
                LorritorVideoViewer.RequestAuthorizedVideoAdapters();
            }
        }

        void ElroZoTapi_AuthorizedVideoAdapterUpdate(AuthorizedVideoAdapterEventArg arg)
        {
            viewerType = arg.ViewerMode;

            // Resetting every flag first means an adapter missing from AuthorizedEvidList shows
            // "NO" rather than keeping an earlier "Yes".
            foreach (VideoViewerDynamicListRow row in adapters.Values)
            {
                row.Authorized = false;
            }

            foreach (int videoID in arg.AuthorizedEvidList)
            {
                // An authorized ID that matches no loaded adapter is skipped.
                VideoViewerDynamicListRow row;
                if (adapters.TryGetValue(videoID, out row))
                    row.Authorized = true;
            }

            LoadVideoList();

        }

        void ElroZoTapi_VideoViewerEvent(VideoViewerEventArg arg)
        {
            // An event whose VideoID matches no loaded adapter is ignored.
            VideoViewerDynamicListRow row;
            if (!adapters.TryGetValue(arg.VideoID, out row))
                return;
            row.EventState = arg.EventType;

            LoadVideoList();
        }

        private void requestAuthorizedAdaptersButton_Click(object sender, EventArgs e)
        {
            LorritorVideoViewer.RequestAuthorizedVideoAdapters();
        }

        private void LoadVideoList()
        {
            // Rebuilds from scratch on every call, so the view mirrors the dictionary and keeps no
            // stale items.
            videoViewerListView.Items.Clear();

            viewerTypeTextBox.Text = viewerType.ToString();

            foreach (VideoViewerDynamicListRow row in adapters.Values)
            {
                ListViewItem item = null;

                // Subitem order must match the designer's column order: ID, Name, Mac Address, IP
                // Address, Port, RfID, Type, Password, Last Event, Authorized. Adding or moving a
                // column means changing both places.
                item = videoViewerListView.Items.Add(row.VideoAdapterID.ToString());
                item.SubItems.Add(row.Name);
                item.SubItems.Add(row.MacAddress);
                item.SubItems.Add(row.IpAddress);
                item.SubItems.Add(row.Port);
                item.SubItems.Add(row.RfID);
                item.SubItems.Add(row.AdapterType.ToString());
                item.SubItems.Add(row.Password);
                // Unknown shows as an empty Last Event cell, as for a row that has seen no event
                // since the list was rebuilt.
                if (row.EventState == LorritorVideoViewerEvent.Unknown)
                    item.SubItems.Add("");
                else
                    item.SubItems.Add(row.EventState.ToString());
                if (row.Authorized == true)
                    item.SubItems.Add("Yes");
                else
                    item.SubItems.Add("NO");

                // Red for fob denial or invalid card, green for connect or button press, orange
                // for waiting, goldenrod for disconnect, no longer ringing or flash hold, blue for
                // a DSS key press, black otherwise, including Unknown.
                if ((row.EventState == LorritorVideoViewerEvent.FobAccessDenied) || (row.EventState == LorritorVideoViewerEvent.FobInvalidCard))
                    item.ForeColor = System.Drawing.Color.Red;
                else if ((row.EventState == LorritorVideoViewerEvent.CallConnect) || (row.EventState == LorritorVideoViewerEvent.CallButtonPress))
                    item.ForeColor = System.Drawing.Color.Green;
                else if (row.EventState == LorritorVideoViewerEvent.CallWaiting)
                    item.ForeColor = System.Drawing.Color.Orange;
                else if ((row.EventState == LorritorVideoViewerEvent.CallDisconnect) || (row.EventState == LorritorVideoViewerEvent.VideoCallDisconnect)
                    || (row.EventState == LorritorVideoViewerEvent.NoLongerRinging) || (row.EventState == LorritorVideoViewerEvent.FlashHold))
                    item.ForeColor = System.Drawing.Color.Goldenrod;
                else if (row.EventState == LorritorVideoViewerEvent.DSSKeyPress)
                    item.ForeColor = System.Drawing.Color.Blue;
                else
                    item.ForeColor = System.Drawing.Color.Black;
            }

        }

	}
}
