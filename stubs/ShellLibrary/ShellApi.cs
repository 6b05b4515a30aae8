// Stands in for ShellLibrary's ShellApi, a wrapper around Windows shell32 SHGetFolderPath, which
// 006's LorritorShortcuts uses to find the Programs menu and the common desktop folders. Mono has
// no such folders on Linux, so the menu folders (CSIDL_PROGRAMS, CSIDL_COMMON_PROGRAMS) are the
// user's menu-entry folder (~/.local/share/applications) and the common desktop folder
// (CSIDL_COMMON_DESKTOPDIRECTORY) the user's desktop folder. As on
// Windows, where these folders always exist, a missing one is created.
using System;
using System.IO;
using System.Text;

namespace ShellLibrary
{
    public static class ShellApi
    {
        private const int S_OK = 0;
        private const int E_FAIL = unchecked((int)0x80004005);

        public static int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, StringBuilder pszPath)
        {
            string path;
            switch (nFolder)
            {
                case 2:     // CSIDL_PROGRAMS
                case 23:    // CSIDL_COMMON_PROGRAMS
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "applications");
                    break;
                case 25:    // CSIDL_COMMON_DESKTOPDIRECTORY
                    path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    break;
                default:
                    return E_FAIL;
            }

            Directory.CreateDirectory(path);
            pszPath.Append(path);
            return S_OK;
        }
    }
}
