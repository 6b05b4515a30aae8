/*
 * Sends log lines as UDP datagrams to a single remote address, for entries at or above a minimum
 * level. The constructor accepts an address string with an optional ":port" suffix and turns
 * mirroring on only if the address parses. MirrorLogEntry prefixes the site name and caps the text
 * at 1000 characters. It then sends the UTF-8 bytes; if encoding throws EncoderFallbackException,
 * it strips the text with StringtoUTF8String and sends it again. Every other failure is swallowed,
 * so callers never see an exception from a send.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net;

namespace Lorritor.CoreServices.ElroZo.Logging
{
    public class LogMirror : MarshalByRefObject
    {
        /// <summary>
        /// One UdpClient per instance, reused for every send; each send calls Connect first so that
        /// Send(bytes, length) has a default remote endpoint.
        /// </summary>
        private UdpClient udpClient = new UdpClient();
        /// <summary>
        /// Default port, replaced by the constructor whenever the address string contains a colon.
        /// </summary>
        public int MirrorLogPort = 13492;

        /// <summary>
        /// Becomes true only after the address parses; while false, MirrorLogEntry sends nothing.
        /// </summary>
        private bool mirrorLog = false;
        private IPAddress mirrorLogIpAddress;
        public LogEntryType MirrorLogLevel = LogEntryType.Warning;
        /// <summary>
        /// Put in front of every mirrored line, separated by "~".
        /// </summary>
        public string SiteName = System.Environment.MachineName;

        public LogMirror(string ipAddress)
        {
            if (ipAddress.Contains(":"))
            {
                string portString = ipAddress.Substring(ipAddress.LastIndexOf(":") + 1).Trim();
                // If the port text does not parse, TryParse writes 0 into MirrorLogPort, replacing
                // the default.
                Int32.TryParse(portString, out MirrorLogPort);
                ipAddress = ipAddress.Substring(0, ipAddress.IndexOf(":")).Trim();
            }
            else
            {
                ipAddress = ipAddress.Trim();
            }
            // A parse failure is swallowed and leaves mirrorLog false, so the instance exists but
            // mirrors nothing.
            try
            {
                mirrorLogIpAddress = System.Net.IPAddress.Parse(ipAddress);
                mirrorLog = true;
            }
            catch (Exception)
            {

            }
        }

        private static string StringtoUTF8String(string inputString)
        {
            try
            {
                // The encoder replaces characters it cannot encode with an empty string, so such
                // characters are dropped rather than throwing.
                System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("UTF-8",
                    new System.Text.EncoderReplacementFallback(string.Empty),
                    new System.Text.DecoderExceptionFallback());
                char[] charArray = inputString.ToCharArray();
                return utf8.GetString(utf8.GetBytes(charArray));
            }
            catch (Exception)
            {
                // Any failure yields an empty string, which MirrorLogEntry replaces with a fixed
                // notice.
                return string.Empty;
            }

        }

        public void MirrorLogEntry(string logText, LogEntryType mirrorLogLevel)
        {
            // Compares enum values, so an entry is sent when its level is equal to or later in
            // LogEntryType than MirrorLogLevel.
            if (mirrorLog && mirrorLogLevel >= MirrorLogLevel)
            {
                logText = SiteName + "~" + logText;
                //trunicate out the message to 1,000 characters
                if (logText.Length > 1000)
                {
                    // The site prefix counts toward the limit; a 1500-character line becomes its
                    // first 1000 characters plus the suffix, 1022 characters in all.
                    logText = logText.Substring(0, 1000) + " [remainder truncated]";
                }
                Byte[] sendBytes;
                try
                {
                    udpClient.Connect(mirrorLogIpAddress, MirrorLogPort);
                    sendBytes = Encoding.UTF8.GetBytes(logText);
                    udpClient.Send(sendBytes, sendBytes.Length);
                }
                catch (EncoderFallbackException)
                {
                    //invalid char for UTF8 encoding found, attempt to convert to utf8
                    string convertedString = StringtoUTF8String(logText);
                    if (convertedString == string.Empty)
                    {
                        convertedString = "Failed to convert output string to UTF8 for logging purposes!";
                    }
                    // Connect failure is ignored here; the following Send then fails inside its
                    // own try and is dropped.
                    try
                    {
                        udpClient.Connect(mirrorLogIpAddress, MirrorLogPort);
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        sendBytes = Encoding.UTF8.GetBytes(convertedString);
                        udpClient.Send(sendBytes, sendBytes.Length);
                    }
                    catch (Exception)
                    {
                    }

                }
                catch (Exception)
                {
                }
            }
        }
    }
}
