// Stand-in for the Yahoo and Google web accounts whose contacts ContactSync.exe (001) imports and
// syncs. Their sign-in services are not rebuilt: this answers on loopback as each account, with the
// account's contacts in its provider's CSV export layout, from files in a folder:
//   <folder>/<provider>/<user>.csv        the contacts (provider is yahoo or google)
//   <folder>/<provider>/<user>.password   the account's password
// GET <prefix><provider>/contacts with basic authorization answers the CSV, else 401.
// Run: mono ContactsAccounts.exe <folder> [prefix]   (prefix default http://127.0.0.1:15080/)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Lorritor.Stubs.ContactsAccounts
{
    public class ContactsAccountsStandIn
    {
        private HttpListener listener = new HttpListener();
        private string folder;

        public ContactsAccountsStandIn(string folder, string prefix)
        {
            this.folder = folder;
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }

                byte[] body = Answer(context.Request);
                if (body == null)
                {
                    context.Response.StatusCode = 401;
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"contacts\"");
                    body = new byte[0];
                }
                else
                {
                    context.Response.ContentType = "text/csv; charset=utf-8";
                }
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        // The account's CSV file, or null when the path, user or password does not fit.
        private byte[] Answer(HttpListenerRequest request)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            string authorization = request.Headers["Authorization"];
            if (path.Length != 2 || path[1] != "contacts" || authorization == null || !authorization.StartsWith("Basic "))
            {
                return null;
            }

            string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new char[] { ':' }, 2);
            if (credentials.Length != 2 || credentials[0].IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || path[0].IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return null;
            }

            string account = Path.Combine(Path.Combine(folder, path[0]), credentials[0]);
            if (!File.Exists(account + ".csv") || !File.Exists(account + ".password") ||
                File.ReadAllText(account + ".password").Trim() != credentials[1])
            {
                return null;
            }
            return File.ReadAllBytes(account + ".csv");
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("ContactsAccounts <folder> [prefix]");
                return;
            }
            new ContactsAccountsStandIn(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:15080/").Start();
            Console.WriteLine("Contacts accounts from " + args[0] + " - Ctrl+C stops");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
