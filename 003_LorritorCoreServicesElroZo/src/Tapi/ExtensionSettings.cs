/*
 * Holds the configuration of one extension: its number, a numeric password, NSP addresses, a set
 * of port numbers and mode flags, with defaults set on the fields. Setting Password also stores a
 * reversible per-character encoding of it, made by EncodePassword and undone by DecodePassword.
 * ValidateExtensionSettings checks some of these values in a fixed order and reports the first
 * failure. The class can be serialized by the runtime serializer and by XmlSerializer; some
 * properties are left out of XML, and some log when they are read or written.
 */
using System;
using System.Xml.Serialization;

namespace Lorritor.CoreServices.ElroZo.Tapi
{
    /// <summary>
    /// XmlSerializer writes only public properties that have both a getter and a setter, so
    /// EncodedPassword is left out and is rebuilt when the Password setter runs on load; the
    /// [Serializable] path copies all fields instead.
    /// </summary>
    [Serializable]
    public class ExtensionSettings
    {
        private string extension = "100";
        private string password = "1234";
        /// <summary>
        /// Starts empty because the field defaults bypass the Password setter, so EncodedPassword
        /// stays empty until Password is assigned.
        /// </summary>
        private string encodedPassword = "";
        private string nspPrivateIPAddress = "192.168.2.255";
        private string nspPublicIPAddress = "192.168.100.251";
        /// <summary>
        /// Of all the port values, only this prefix and vipPort are range-checked by
        /// ValidateExtensionSettings (10 to 65 and 10000 to 65000).
        /// </summary>
        private int portNumberPrefix = 59;
        private int portTSPForwardPrefix = 57;
        private int vipPort = 58000;
        private bool localOperatingMode = true;
        private int commandPort = 5;
        private int commandPortTSP = 5;
        private int vmCommandPort = 4;
        private int statusPort = 91;
        private int statusPortTSP = 91;
        private int addInPort = 90;
        private int wavXferPort = 6;
        private int wavXferListenPort = 92;
        private int mpxPort = 20;
        private int imPort = 59096;
        private string localIPAddress = "0.0.0.0";
        private LorritorNotificationMode lorritorNotificationMode = LorritorNotificationMode.Local;
        private string notificationRemoteEmail = "user@localhost.com";
        private bool pcPhone = false;
        private string pcMacAddress = "";
        private string localAddress = "";
        private string sourcePort = "";
        private string ksuAddress = "";
        private string ksuPublicAddress = "";
        private string destPort = "";
        private string pcPhoneExtension = "";
        private string acdDatabaseLocation = "";
        private bool scheduleMode = false;
        private bool lorritorAPIMode = false;

        /// <summary>
        /// Longest password accepted, and the exact length of every non-empty encoded password,
        /// since EncodePassword pads shorter input up to it.
        /// </summary>
        private const int maxPassword = 8;

        /// <summary>
        /// Encodes a 1 to 8 character string that passes LorritorHelper.IsNumeric as exactly 8
        /// characters; input that fails either check gives an empty string. The input is padded
        /// with ':' (one above '9', so it counts as digit value 10), then each position adds a mask
        /// ('f' at positions 0, 3 and 6, 'C' elsewhere) plus 8 minus the position. Example: "12"
        /// gives 'f'+8+1 = 'o' at position 0 and 'C'+7+2 = 'L' at position 1.
        /// </summary>
        public static string EncodePassword(string password)
        {
            string EncodedPwd = "";
            string encryptedPwd = "";
            if (password.Length > 0 && password.Length <= maxPassword)
            {
                if (Lorritor.Shared.Code.LorritorHelper.IsNumeric(password))
                {
                    encryptedPwd = password;

                    // Padding gives a fixed length, which DecodePassword requires before it
                    // decodes anything.
                    while (encryptedPwd.Length < maxPassword)
                         encryptedPwd += ":";

                    int count = 0;
                    foreach (char passwordChar in encryptedPwd)
                    {
                        char alphaMask = ((count % 3) > 0) ? 'C' : 'f';
                        EncodedPwd = EncodedPwd + ((char)(alphaMask + (maxPassword - count) + (encryptedPwd[count] - '0')));
                        count++;
                    }
                }
            }
            return EncodedPwd;
        }

        /// <summary>
        /// Reverses EncodePassword position by position by subtracting the same mask and shift and
        /// adding '0': 'o' at position 0 gives 111 - 102 - 8 + 48 = 49, which is '1'. Padding ':'
        /// characters are dropped wherever they appear. The result is returned only if it is 1 to 8
        /// characters and passes IsNumeric; input that is not exactly 8 characters long, or that
        /// decodes to anything else, gives an empty string.
        /// </summary>
        public static string DecodePassword(string encodedPassword)
        {
            string EncodedPwd = "";
            if (encodedPassword.Length == maxPassword)
            {
                string DecodedPwd = "";
                int count = 0;
                foreach (char encodedChar in encodedPassword)
                {
                    char alphaMask = ((count % 3) > 0) ? 'C' : 'f';
                    char decodedChar = (char)(encodedPassword[count] - alphaMask - (maxPassword - count) + '0');
                    if (decodedChar != ':')
                        DecodedPwd = DecodedPwd + (decodedChar);

                    count++;
                }

                if (DecodedPwd.Length > 0 && DecodedPwd.Length <= maxPassword)
                {
                    if (Lorritor.Shared.Code.LorritorHelper.IsNumeric(DecodedPwd))
                    {
                        EncodedPwd = DecodedPwd;
                    }
                }
            }

            return EncodedPwd;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first one that fails, so errorMessage
        /// holds at most one message and stays empty when the result is true. Fields not checked
        /// here, such as the other ports, the addresses and the flags, are accepted as they are.
        /// </summary>
        public bool ValidateExtensionSettings(out string errorMessage)
        {
            bool extensionValid = true;
            errorMessage = "";
            int extensionInt = 0;
            // Extension and extension read the same field; the length test comes first, so the
            // later checks only see 3 or 4 characters.
            if (this.Extension.Length != 3 && this.extension.Length != 4)
            {
                errorMessage = "Invalid Extension Length";
                extensionValid = false;
            }
            else if (!Lorritor.Shared.Code.LorritorHelper.IsNumeric(this.extension))
            {
                errorMessage = "Extension not numeric";
                extensionValid = false;
            }
            else if (!int.TryParse(this.extension, out extensionInt))
            {
                errorMessage = "Invalid extension format";
                extensionValid = false;
            }
            else if (((extensionInt < 100) || (extensionInt > 699)) && ((extensionInt < 1000) || (extensionInt > 6999)))
            {
                errorMessage = "Invalid Extension - " + this.extension + ".  Extension must be in Range 100 to 483 or 1000 to 6999.";
                extensionValid = false;
            }
            else if ((this.Password.Length < 2) || (this.Password.Length > maxPassword))
            {
                errorMessage = "Invalid Password Length, Password must be Two to Eight Digits without leading zeros";
                extensionValid = false;
            }
            else if (!Lorritor.Shared.Code.LorritorHelper.IsNumeric(this.Password))
            {
                errorMessage = "Password not numeric";
                extensionValid = false;
            }
            else if (this.Password[0] == '0')
            {
                errorMessage = "Invalid Password - " + this.Password + ". Password must be Two to Eight Digits without leading zeros";
                extensionValid = false;
            }
            else if (!Lorritor.Shared.Code.LorritorHelper.VerifyIPAddress(this.NspPrivateIPAddress))
            {
                errorMessage = "Invalid Private NSP IP Address - " + this.NspPrivateIPAddress;
                extensionValid = false;
            }
            else if (!Lorritor.Shared.Code.LorritorHelper.VerifyIPAddress(this.NspPublicIPAddress))
            {
                errorMessage = "Invalid Public NSP IP Address - " + this.NspPublicIPAddress;
                extensionValid = false;
            }
            else if ((this.PortNumberPrefix < 10) || (this.PortNumberPrefix > 65))
            {
                errorMessage = "Invalid Port prefix - " + this.PortNumberPrefix.ToString() + ".  Port prefix must be in range 10 to 65.";
                extensionValid = false;
            }
            else if ((this.VipPort < 10000) || (this.vipPort > 65000))
            {
                errorMessage = "Invalid VIP Port - " + this.VipPort.ToString() + ".  Vip Port Must be in range 10000 to 65000.";
                extensionValid = false;
            }
            return extensionValid;
        }
 
        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }

        public string Password
        {
            get { return password; }
            // Every assignment recomputes encodedPassword so the two stay in step; a value that
            // EncodePassword rejects leaves EncodedPassword empty.
            set
            {
                password = value;
                encodedPassword = EncodePassword(password);
            }
        }

        /// <summary>
        /// Read-only; it changes only through the Password setter.
        /// </summary>
        public string EncodedPassword
        {
            get { return encodedPassword; }
        }

        public string NspPrivateIPAddress
        {
            get { return nspPrivateIPAddress; }
            set { nspPrivateIPAddress = value; }
        }

        public string NspPublicIPAddress
        {
            get { return nspPublicIPAddress; }
            set { nspPublicIPAddress = value; }
        }

        public int PortNumberPrefix
        {
            get { return portNumberPrefix; }
            set { portNumberPrefix = value; }
        }

        public int PortTSPForwardPrefix
        {
            get { return portTSPForwardPrefix; }
            set { portTSPForwardPrefix = value; }
        }

        public int VipPort
        {
            get { return vipPort; }
            set { vipPort = value; }
        }

        public bool LocalOperatingMode
        {
            get { return localOperatingMode; }
            set { localOperatingMode = value; }
        }

        public int CommandPort
        {
            get { return commandPort; }
            set { commandPort = value; }
        }

        public int CommandPortTSP
        {
            get { return commandPortTSP; }
            set { commandPortTSP = value; }
        }

        public int VmCommandPort
        {
            get { return vmCommandPort; }
            set { vmCommandPort = value; }
        }

        public int StatusPort
        {
            get { return statusPort; }
            set { statusPort = value; }
        }

        public int StatusPortTSP
        {
            get { return statusPortTSP; }
            set { statusPortTSP = value; }
        }

        public int AddInPort
        {
            get { return addInPort; }
            set { addInPort = value; }
        }

        public int WavXferPort
        {
            get { return wavXferPort; }
            set { wavXferPort = value; }
        }

        public int WavXferListenPort
        {
            get { return wavXferListenPort; }
            set { wavXferListenPort = value; }
        }

        public int ImPort
        {
            get { return imPort; }
            set { imPort = value; }
        }
        
        public string LocalIPAddress
        {
            get { return localIPAddress; }
            set { localIPAddress = value; }
        }

        public LorritorNotificationMode NotificationMode
        {
            get { return lorritorNotificationMode; }
            set { lorritorNotificationMode = value; }
        }

        public string NotificationRemoteEmail
        {
            get { return notificationRemoteEmail; }
            set { notificationRemoteEmail = value; }
        }

        public bool PcPhone
        {
            get { return pcPhone; }
            set { pcPhone = value; }
        }

        public string PcMacAddress
        {
            get { return pcMacAddress; }
            set { pcMacAddress = value; }
        }

        public string LocalAddress
        {
            get { return localAddress; }
            set { localAddress = value; }
        }

        public string SourcePort
        {
            get { return sourcePort; }
            set { sourcePort = value; }
        }

        public string KsuAddress
        {
            get { return ksuAddress; }
            set { ksuAddress = value; }
        }

        public string KsuPublicAddress
        {
            get { return ksuPublicAddress; }
            set { ksuPublicAddress = value; }
        }

        public string DestPort
        {
            get { return destPort; }
            set { destPort = value; }
        }

        public string PcPhoneExtension
        {
            get { return pcPhoneExtension; }
            set { pcPhoneExtension = value; }
        }

        public int MpxPort
        {
            get { return mpxPort; }
            set { mpxPort = value; }
        }

        public string AcdDatabaseLocation
        {
            // Both accessors write a warning-level log line on every get and set, including those
            // made by XmlSerializer.
            get { Lorritor.CoreServices.ElroZo.Logging.Log.OutputWarning("!!!Diagnostic!!! (5): Getting from ExtensionSettings.cs AcdDatabaseLocation : " + acdDatabaseLocation); 
                  return acdDatabaseLocation; }
            set {Lorritor.CoreServices.ElroZo.Logging.Log.OutputWarning("!!!Diagnostic!!! (6): Setting to ExtensionSettings.cs AcdDatabaseLocation : " + value); 
                 acdDatabaseLocation = value;
                 Lorritor.CoreServices.ElroZo.Logging.Log.OutputWarning("!!!Diagnostic!!! (7): Setting to ExtensionSettings.cs AcdDatabaseLocation : " + acdDatabaseLocation); }
        }

        /// <summary>
        /// Left out of XML, so after XML deserialization this keeps its field default of false.
        /// </summary>
        [XmlIgnore]
        public bool LorritorAPIMode
        {
            get { return lorritorAPIMode; }
            set { lorritorAPIMode = value; }
        }

        /// <summary>
        /// Also left out of XML; the setter logs the new state on every assignment, even when the
        /// value is unchanged.
        /// </summary>
        [XmlIgnore]
        public bool ScheduleMode
        {
            get { return scheduleMode; }
            set 
            { 
                scheduleMode = value;
                if (scheduleMode) Lorritor.CoreServices.ElroZo.Logging.Log.OutputInfo("Schedule Mode - On");
                else Lorritor.CoreServices.ElroZo.Logging.Log.OutputInfo("Schedule Mode - Off");
            }
        }
    }
}
