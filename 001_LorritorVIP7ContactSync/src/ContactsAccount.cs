using System;
using System.Net;
using System.Text;

namespace Lorritor.VIP7.ContactSync
{
    /// <summary>
    /// Reaches a web account's contacts (Yahoo, Google) at the address from the program's settings.
    /// The account answers with its contacts in its provider's CSV export layout; the user name and
    /// password go along as basic authorization.
    /// </summary>
    class ContactsAccount
    {
        public static string DownloadContacts(string url, string userName, string password)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.Authorization] =
                    "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
                return client.DownloadString(url);
            }
        }
    }
}
