using System;
using System.IO;
using System.Net;

namespace Lorritor.Installation.SyveNor
{
    /// <summary>
    /// Fetches one file from a URL (http, https or file) into a folder, under the file name the URL
    /// ends with. StartProcess blocks until the transfer ends.
    /// </summary>
    public class FileDownloader
    {
        private string url = "";
        private string downloadDirectory = "";
        private bool downloadSuccessful = false;

        public FileDownloader(string url, string downloadDirectory)
        {
            this.url = url;
            this.downloadDirectory = downloadDirectory;
        }

        public void StartProcess()
        {
            downloadSuccessful = false;

            try
            {
                string fileName = downloadDirectory + Path.DirectorySeparatorChar + url.Substring(url.LastIndexOf('/') + 1);

                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, fileName);
                }
                downloadSuccessful = true;
            }
            catch (Exception e)
            {
                QuickLog.LogError("Download of " + url + " failed - " + e.Message);
            }
        }

        public bool IsDownloadSuccessful
        {
            get { return downloadSuccessful; }
        }
    }
}
