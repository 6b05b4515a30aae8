using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Lorritor.Shared.Code
{
    /// <summary>
    /// Static class so that UIThread and UIThreadInvoke can be extension methods on Control.
    /// </summary>
    public static class LorritorHelper
    {
        /// <summary>
        /// An empty string returns true because the loop never runs. A null string throws when the
        /// loop starts.
        /// </summary>
        public static bool IsNumeric(string numVal)
        {
            bool retVal = true;

            // Char array for the string
            foreach (char c in numVal)
            {
                // If the char is not a numeral...set false and break
                if (!IsNumeric(c))
                {
                    retVal = false;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Int32.TryParse on a single character succeeds only for '0' to '9'. A lone sign or a
        /// space does not parse.
        /// </summary>
        public static bool IsNumeric(char numVal)
        {
            bool retVal = true;

            // Convert char to a string
            string converter = new string(numVal, 1);

            int convertResult;

            // See if able to convert a string to an int..if so, return true, if not, false.
            if (!Int32.TryParse(converter, out convertResult))
                retVal = false;

            return retVal;
        }

        /// <summary>
        /// Allowed characters are digits, P, F (either case), '*' and '#'. An empty string passes.
        /// </summary>
        public static bool IsDialString(string numVal)
        {
            bool retVal = true;

            // Char array for the string
            foreach (char c in numVal)
            {
                // If the char is not a numeral...set to do not check on Windows Speed Dial Validation...set false and break


                if (!IsNumeric(c) && c != 'P' && c != 'F' && c != 'p' && c != 'f' && c != '*' && c != '#')
                {
                    retVal = false;
                    break;
                }
            }

            return retVal;
        }



        /// <summary>
        /// Only parentheses, hyphens and spaces are removed; dots, '+' and tabs stay. For example,
        /// "(555) 123-4567" becomes "5551234567".
        /// </summary>
        public static string CleanPhoneNumber(string number)
        {
            number = number.Replace("(", "");
            number = number.Replace(")", "");
            number = number.Replace("-", "");
            number = number.Replace(" ", "");
            return number;
        }


        /// <summary>
        /// Scales by the smaller of the two ratios, so the aspect ratio is kept and the result fits
        /// inside size without padding. For example, 800x600 into 200x200 gives ratios 0.25 and
        /// 0.333; 0.25 wins, so the result is 200x150.
        /// </summary>
        public static System.Drawing.Image ResizeImage(System.Drawing.Image imgToResize, Size size) 
        {
            
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            // The casts truncate. A ratio small enough to give 0 makes the Bitmap constructor
            // throw.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }


        /// <summary>
        /// The output is always exactly Width x Height. The picture is scaled to fit, centred, and
        /// the spare margin is filled with color. For example, 800x600 into 200x200 uses a scale of
        /// 0.25, draws 200x150 and sets destY to (200-150)/2 = 25.
        /// </summary>
        public static System.Drawing.Image FixedSize(System.Drawing.Image imgPhoto, int Width, int Height, Color color)
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            int sourceX = 0;
            int sourceY = 0;
            int destX = 0;
            int destY = 0;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)Width / (float)sourceWidth);
            nPercentH = ((float)Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
                // Convert.ToInt16 rounds half to even and throws OverflowException above 32767.
                destX = System.Convert.ToInt16((Width - (sourceWidth * nPercent)) / 2);
            }
            else
            {
                nPercent = nPercentW;
                destY = System.Convert.ToInt16((Height - (sourceHeight * nPercent)) / 2);
            }

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            // A 24bpp canvas has no alpha channel, so the result is always opaque.
            Bitmap bmPhoto = new Bitmap(Width, Height,System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // Copies the source DPI so the output reports the same resolution.
            bmPhoto.SetResolution(imgPhoto.HorizontalResolution, imgPhoto.VerticalResolution);


            Graphics grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.Clear(color);
            grPhoto.InterpolationMode = InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(imgPhoto, new Rectangle(destX, destY, destWidth, destHeight), new Rectangle(sourceX, sourceY, sourceWidth, sourceHeight), GraphicsUnit.Pixel);
            grPhoto.Dispose();

            return bmPhoto;
        }

        /// <summary>
        /// Convert a picture to a string
        /// </summary>
        /// <param name="image">picture to convert</param>
        /// <param name="errorMessage">(out, string) error message</param>
        /// <returns>string representing the image</returns>
        public static string ImageToString(System.Drawing.Image imageIn, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                MemoryStream ms = new MemoryStream();
                imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return System.Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception ex)
            {
                errorMessage = "Error encountered in imageToString. " + ex.Message;
                return string.Empty;
            }
        }

        /// <summary>
        /// Convert a string to an image
        /// </summary>
        /// <param name="picStr">picture as a string</param>
        /// <param name="errorMessage">(out, string) error message</param>
        /// <returns>a picture</returns>
        public static System.Drawing.Image StringToImage(string picStr, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                byte[] picByte = System.Convert.FromBase64String(picStr);
                // Image.FromStream needs its stream to stay open for the image's lifetime, so the
                // MemoryStream is not disposed here.
                System.Drawing.Image image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(picByte));
                return image;
            }
            catch (Exception ex)
            {
                errorMessage = "Error encountered in imageToString. " + ex.Message;
                return null;
            }
        }


        /// <summary>
        /// Given a string, change the string to title case
        /// </summary>
        /// <param name="text">string to change</param>
        /// <returns>string in title case</returns>
        public static string TitleCase(string text)
        {
            System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US", false);
            System.Globalization.TextInfo textInfo = cultureInfo.TextInfo;
            return textInfo.ToTitleCase(text.ToLower());
        }

        /// <summary>
        /// For a given IP Address get the corresponding subnet mask
        /// </summary>
        /// <param name="address">IP Address</param>
        /// <param name="subNetMask">(out, IP Address) corresponding subnet mask</param>
        /// <returns>true = success, false = no match</returns>
        public static bool GetSubnetMask(System.Net.IPAddress address, out System.Net.IPAddress subNetMask)
        {
            bool found = false;
            subNetMask = System.Net.IPAddress.Parse("0.0.0.0");
            foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (System.Net.NetworkInformation.UnicastIPAddressInformation unicastIPAddressInformation in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (unicastIPAddressInformation.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        if (address.Equals(unicastIPAddressInformation.Address))
                        {
                            subNetMask = unicastIPAddressInformation.IPv4Mask;
                            found = true;
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Given two IP Addresses and a SubNet Mask, verify the IP Addresses are in the same block based on the subnet
        /// </summary>
        /// <param name="firstIP">IP address to compare 1</param>
        /// <param name="subNet">subnet IP address</param>
        /// <param name="secondIP">IP address to compare 2</param>
        /// <returns>True = they are on the same subnet, false = they are not on the same subnet.</returns>
        public static bool VerifySameSubnet(string firstIP, string subNet, string secondIP)
        {

            uint subnetAddr = ConvertIPToUint(subNet);
            uint firstAddr = ConvertIPToUint(firstIP);
            uint secondAddr = ConvertIPToUint(secondIP);

            // All three values use the same byte packing, so the masked comparison is correct
            // despite the reversed order.
            uint networkAddr_1 = firstAddr & subnetAddr;

            uint networkAddr_2 = secondAddr & subnetAddr;

            if (networkAddr_1 == networkAddr_2)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Converts an IP address to an UINT (used in verifying the connection type from WinI to PBX
        /// </summary>
        /// <param name="ipAddress">IP address</param>
        /// <returns>uint Value</returns>
        public static uint ConvertIPToUint(string ipAddress)
        {
            System.Net.IPAddress ipaddress = System.Net.IPAddress.Parse(ipAddress);

            byte[] bytes = ipaddress.GetAddressBytes();
            uint value = (uint)bytes[3] << 24;
            value += (uint)bytes[2] << 16;
            value += (uint)bytes[1] << 8;
            value += bytes[0];

            return value;
        }

        /// <summary>
        /// Verify that two IP Addresses are on the same transport based on the first 3 byes of the IP address.
        /// </summary>
        /// <param name="ipAddressPrimary">IP Address to compare</param>
        /// <param name="ipAddressSecondary">IP Address to compare</param>
        /// <returns>true = same subnet, false = not on the same subnet</returns>
        public static bool VerifySameSubnet(string ipAddressPrimary, string ipAddressSecondary)
        {
            bool sameSubnet = false;

            if (VerifyIPAddress(ipAddressPrimary) && VerifyIPAddress(ipAddressSecondary))
            {
                string[] primaryParsed = ipAddressPrimary.Split('.');
                string[] secondaryParsed = ipAddressSecondary.Split('.');

                if (primaryParsed.Length == 4 && secondaryParsed.Length == 4)
                {
                    // See if the first three IP bytes are equal...
                    if(primaryParsed[0].Trim() == secondaryParsed[0].Trim())
                    {
                        if(primaryParsed[1].Trim() == secondaryParsed[1].Trim())
                        {
                            if(primaryParsed[2].Trim() == secondaryParsed[2].Trim())
                            {
                                // Since we are verifing on TCP/IP Transport, the fourth IP byte does not matter
                                // if we were to include the fourth IP byte give user a message that the ip's are 
                                // different, and they will not be able to connect.
                                sameSubnet = true;
                            }
                        }
                    }
                }
            }

            return sameSubnet;
        }


        /// <summary>
        /// Given an string (IP Address) verify it is a valid IP Address
        /// </summary>
        /// <param name="ipAddress">string to parse for valid IP Address</param>
        /// <returns>True = string is a valid IP Address, False = string is not a valid IP Address</returns>
        public static bool VerifyIPAddress(string ipAddress)
        {
            bool valid = true;

            string[] parsed = ipAddress.Split('.');

            // Valid IPAddress?  Check for 4 bytes...
            if (parsed.Length == 4)
            {
                // Loop thru the byes...
                for (int i = 0; i < 4; i++)
                {
                    // They will vary from 1 to 3 digits...
                    if (parsed[i].Length > 0 && parsed[i].Length < 4)
                    {
                        // Convert IP Address to an int now...
                        if (IsNumeric(parsed[i]))
                        {
                            // But there must be a value between 0 and 255 to be a valid IP Address
                            int foo = Int32.Parse(parsed[i]);

                            if (foo < 0 || foo > 255)
                            {
                                valid = false;
                                break;
                            }
                        }
                        else
                        {
                            valid = false;
                            break;
                        }
                    }
                    else
                    {
                        valid = false;
                        break;
                    }
                }
            }
            else
                valid = false;

            return valid;
        }


        /// <summary>
        /// Compare Two IP Addresses are the same.
        /// </summary>
        /// <param name="ipAddress1">IP address 1</param>
        /// <param name="ipAddress2">IP address 2</param>
        /// <returns>true = IP bytes all the same, false = IP bytes are different</returns>
        public static bool CompareIpAddress(string ipAddress1, string ipAddress2)
        {
            bool sameIp = false;


            string[] parsed1 = ipAddress1.Split('.');
            string[] parsed2 = ipAddress2.Split('.');

            // Valid IP Addresses?  Check for 4 bytes...
            if (parsed1.Length == 4 && parsed1.Length == parsed2.Length)
            {
                // Loop thru the byes...
                for (int i = 0; i < 4; i++)
                {
                    // Convert IP Address to an int now...
                    if (int.Parse(parsed1[i]) == int.Parse(parsed2[i]))
                    {
                        sameIp = true;
                    }
                    else
                    {
                        sameIp = false;
                        break;
                    }
                }
            }

            return sameIp;
        }

        public static bool IsInDesignMode()
        {
            // True only when the host process is named devenv.
            return System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv";
        }

        // static method which does a threadsafe invoke on the given control
        public static void UIThread(this Control control, Action code)
        {
            // Mono's InvokeRequired is false for a control without a handle yet (on a tab not shown),
            // and for one whose handle Mono made without noting the thread (a view added to a tab):
            // its top-level form is asked; for a view started before it is placed (009,
            // StationProgrammingDlg), the application's form.
            Control marshal = control;
            while (marshal.Parent != null)
                marshal = marshal.Parent;
            if (!marshal.IsHandleCreated && Application.OpenForms.Count > 0)
                marshal = Application.OpenForms[0];
            if (marshal.InvokeRequired)
                marshal.BeginInvoke(code);
            else
                code.Invoke();
        }

        // static method which does a threadsafe invoke on the given control
        public static void UIThreadInvoke(this Control control, Action code)
        {
            if (control.InvokeRequired)
                control.Invoke(code);
            else
                code.Invoke();
        }


        /// <summary>
        /// Open a Text File that contains &lt;CR&gt;&lt;LF&gt;'s to delimit line breaks
        /// </summary>
        public static string OpenTextFile(string strFilename, bool bDisplayErrorMessage)
        {
            string strResult = "";
            try
            {
                if (File.Exists(strFilename))
                {

                    FileStream fs = new FileStream(strFilename, FileMode.Open, FileAccess.Read);
                    StreamReader sr = new StreamReader(fs);

                    while (!sr.EndOfStream)
                        strResult += sr.ReadLine() + "\n";

                    sr.Close();
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                if (bDisplayErrorMessage)
                    System.Windows.Forms.MessageBox.Show("Error Loading Text File - " + ex.Message, System.Windows.Forms.Application.ProductName);
                Trace.WriteLine("Error Loading Text File - " + ex.Message);
                strResult = "";
            }
            return strResult;

        }


        /// <summary>
        /// Named colours (including system colours) are stored by name, for example
        /// "NamedColor:Red". All others become "ARGBColor:A:R:G:B", for example
        /// "ARGBColor:255:10:20:30".
        /// </summary>
        public static string SerializeColor(Color color)
        {
            if (color.IsNamedColor)
                return String.Format("{0}:{1}", ColorFormat.NamedColor, color.Name);

            return String.Format("{0}:{1}:{2}:{3}:{4}", ColorFormat.ARGBColor, color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// The prefix is matched case-insensitively. An unknown prefix, missing fields or a
        /// component outside 0-255 throws rather than returning Color.Empty.
        /// </summary>
        public static Color DeserializeColor(string color)
        {
            string[] fields = color.Split(':');
            ColorFormat format = (ColorFormat)Enum.Parse(typeof(ColorFormat), fields[0], true);

            switch (format)
            {
                case ColorFormat.NamedColor:
                    return Color.FromName(fields[1]);

                case ColorFormat.ARGBColor:
                    byte a = Byte.Parse(fields[1]);
                    byte r = Byte.Parse(fields[2]);
                    byte g = Byte.Parse(fields[3]);
                    byte b = Byte.Parse(fields[4]);
                    return Color.FromArgb(a, r, g, b);
    
                default:
                    return Color.Empty;
            }
        }

        /// <summary>
        /// Output a text file - &lt;CR&gt;&lt;LF&gt; in the Text File are translated to return linefeeds in the output file.
        /// </summary>
        /// <param name="bDisplayErrorMessage">set to true if you want an error message to appear on the screen if an error is encountered.</param>
        public static bool OutputTextFile(string strFilename, string strTextContent, bool bDisplayErrorMessage)
        {
            bool bResult = true;
            try
            {
                FileStream fs = new FileStream(strFilename, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);

                string strTmp = strTextContent;
                string strLine = "";
                int iLineFind = 0;
                while (strTmp.Length > 0)
                {
                    iLineFind = strTmp.IndexOf("\n");
                    if (iLineFind >= 0)
                    {
                        strLine = strTmp.Substring(0, iLineFind);
                        strTmp = strTmp.Substring(iLineFind + 1, strTmp.Length - iLineFind - 1);
                    }
                    else
                    {
                        strLine = strTmp;
                        strTmp = "";
                    }
                    sw.WriteLine(strLine);
                }
                sw.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                if (bDisplayErrorMessage)
                    System.Windows.Forms.MessageBox.Show("Error Output Text File - " + ex.Message, System.Windows.Forms.Application.ProductName);
                Trace.WriteLine("Error Output Text File - " + ex.Message);
                bResult = false;
            }
            finally
            {
                // Success also requires that the file exists after writing.
                FileInfo fi = new FileInfo(strFilename);

                if (bResult)
                    if (!fi.Exists)
                        bResult = false;
            }


            return bResult;
        }
    }
}
