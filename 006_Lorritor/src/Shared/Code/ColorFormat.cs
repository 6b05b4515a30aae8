using Microsoft.Win32;
using System.Security.Principal;
using NetFwTypeLib;
using System.Drawing;
using Lorritor.Shared.Code;
using Ionic.Zip;
using System.Windows.Forms;
using System.Xml.Xsl;

namespace Lorritor.Shared.Code
{
    /// <summary>
    /// ARGBColor values are eight hex digits: two each for alpha, red, green and blue, for example
    /// FF00FF00.
    /// </summary>
    public  enum ColorFormat { NamedColor, ARGBColor };  //NamedColor is one of the Color enums, ARGBColor is base 16 alpha,red, green, blue eg.FF00FF00
}
