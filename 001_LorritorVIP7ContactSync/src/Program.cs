/*
 * Registers the current Windows user as a client of the phone system, then turns the command-line
 * arguments into one contacts import, clean or sync action on a ContactsImportSync object, and
 * returns a numeric exit code. Failures are also recorded through ElroZoTapi.SetLastSyncError.
 * Registration must succeed before any argument is read. The finally block then waits, unregisters
 * the client and stops background logging, in that order, whether or not an exception was thrown.
 * GetApplicationObject attaches to a running Outlook process through COM or creates a new
 * instance, and the declarations after Program are locally embedded COM interfaces for the few
 * Outlook members this code names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Lorritor.CoreServices.ElroZo.Logging;
using Lorritor.CoreServices.ElroZo.Tapi;
using Lorritor.CoreServices.ElroZo;

namespace Lorritor.VIP7.ContactSync
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // Exit codes: 0 when nothing failed, 1 for an exception after registration, 2 for a
            // connection failure or an exception before registration, and 7 when no sync flag was
            // recognised. When none of these applies, the code comes from the sync object's
            // ExitCode.
            int intRetVal = 0;
            // Set only after RegisterClient succeeds; both the check after the inner try and the
            // outer catch read it to choose between code 2 and code 1.
            bool blnSyncSetup = false;

            try
            {
                // Started before anything else so every later message, including the ones written
                // in the finally block, goes through background logging until EndBackgroundLogging
                // closes it.
                Log.BeginBackgroundLogging();

                string SingleInstanceName = "Lorritor.ContactsSync";

                Log.LoggingApplicationName = "LORRITOR Contacts Syncing Application  - " + Log.Version;
                Log.OutputInfo("LORRITOR Contacts Syncing Application");

                // When IsSingleInstance is false the whole body is skipped and no error is set, so
                // Main goes straight to the finally block and returns 0.
                using (SingleInstance single = new SingleInstance(SingleInstanceName))
                {
                    if (single.IsSingleInstance)
                    {
                        try
                        {
                            // An empty user name skips registration and takes the else branch that
                            // sets code 2.
                            string ClientName = Environment.UserName;
                            if (!string.IsNullOrEmpty(ClientName))
                            {
                                // A false result takes the else branch that sets code 15, and
                                // blnSyncSetup stays false.
                                if (ElroZoTapi.RegisterClient(ClientName, "{2D560188-773E-4E65-9F09-BA1214FC84AB}"))
                                {
                                    Log.OutputInfo("LORRITOR Contacts Syncing Application - Connected");
                                    blnSyncSetup = true;

                                    // With no arguments the run only registers and unregisters,
                                    // and the exit code stays 0.
                                    if (args.Length != 0)
                                    {
                                        ContactsImportSync objSync = new ContactsImportSync();
                                        Log.OutputInfo("Created Contacts Syncing Object");

                                        string strCmd = args[0];
                                        // These prefix flags carry the file path joined to the
                                        // flag. Replace removes every occurrence of the prefix, so
                                        // "/outlookCSV-D:\in.csv" yields "D:\in.csv". The prefix
                                        // match is case-sensitive, and a path that does not exist
                                        // is skipped without an error, leaving the exit code to
                                        // objSync.ExitCode.
                                        if (args[0].StartsWith("/outlookCSV-"))
                                        {
                                            string filePath = args[0].Replace("/outlookCSV-", "");
                                            if (System.IO.File.Exists(filePath))
                                            {
                                                objSync.ImportCSV(LorritorContactsImportSyncType.OutlookCSV, filePath);
                                            }
                                        }
                                        else if (args[0].StartsWith("/yahooCSV-"))
                                        {
                                            string filePath = args[0].Replace("/yahooCSV-", "");
                                            if (System.IO.File.Exists(filePath))
                                            {
                                                objSync.ImportCSV(LorritorContactsImportSyncType.YahooCSV, filePath);
                                            }
                                        }
                                        else if (args[0].StartsWith("/googleCSV-"))
                                        {
                                            string filePath = args[0].Replace("/googleCSV-", "");
                                            if (System.IO.File.Exists(filePath))
                                            {
                                                objSync.ImportCSV(LorritorContactsImportSyncType.GoogleCSV, filePath);
                                            }
                                        }
                                        else if (args[0].StartsWith("/ESICSV-"))
                                        {
                                            string filePath = args[0].Replace("/ESICSV-", "");
                                            if (System.IO.File.Exists(filePath))
                                            {
                                                objSync.ImportCSV(LorritorContactsImportSyncType.LORRITORImport, filePath);
                                            }
                                        }

                                        else if (args[0] == "/outlookImport")
                                        {
                                            objSync.ImportOutlook();
                                        }
                                        else if (args[0] == "/yahooImport")
                                        {
                                            // Needs exactly three arguments: the flag, a user name
                                            // and a password. Any other count does nothing, and
                                            // the exit code still comes from ExitCode.
                                            if (args.Length == 3)
                                            {
                                                objSync.YahooUserName = args[1];
                                                objSync.YahooPassword = args[2];

                                                objSync.ImportYahoo();
                                            }
                                        }

                                        else if (args[0] == "/CleanOutlook")
                                        {
                                            objSync.CleanOutlook();
                                        }
                                        else if (args[0] == "/CleanYahoo")
                                        {
                                            objSync.CleanYahoo();
                                        }
                                        else if (args[0] == "/CleanGoogle")
                                        {
                                            objSync.CleanGoogle();
                                        }

                                        else
                                        {
                                            // Reached only when the first argument matched none of
                                            // the single commands above. The arguments are then
                                            // read as a list of sync flags that can be combined,
                                            // and /yahooSync and /googleSync each take a user name
                                            // and a password.
                                            bool blnSyncOutlook = false;
                                            bool blnSyncYahoo = false;
                                            bool blnSyncGoogle = false;

                                            int intCnt = args.Length;
                                            int i = 0;

                                            // Trace for ["/outlookSync","/yahooSync","u","p"]: at
                                            // i=0 the Outlook flag sets i=1; at i=1 the Yahoo flag
                                            // reads "u" and "p" and sets i=4; the check below then
                                            // breaks, and SetupSync gets (true, true, false).
                                            while (i < args.Length)
                                            {
                                                int intPrev = i;
                                                string strArg = args[i];
                                                // strArg is fixed for the whole pass, so at most one
                                                // of the three flag tests can match per iteration.
                                                if (strArg == "/outlookSync")
                                                {
                                                    blnSyncOutlook = true;
                                                    i++;
                                                }
                                                if (strArg == "/yahooSync")
                                                {
                                                    // The two values must exist after the flag. For
                                                    // three arguments ["/yahooSync","u","p"] at i=0 the
                                                    // test is 2 < 3. If they are missing, i is left
                                                    // unchanged and the checks below end the loop.
                                                    if ((i + 2) < intCnt)
                                                    {
                                                        objSync.YahooUserName = args[i + 1];
                                                        objSync.YahooPassword = args[i + 2];

                                                        blnSyncYahoo = true;
                                                        i = i + 3; //skip ahead to command after username/password
                                                    }
                                                }

                                                if (strArg == "/googleSync")
                                                {
                                                    if ((i + 2) < intCnt)
                                                    {
                                                        objSync.GoogleUserName = args[i + 1];
                                                        objSync.GooglePassword = args[i + 2];

                                                        blnSyncGoogle = true;
                                                        i = i + 3; //skip ahead to command after username/password
                                                    }
                                                }

                                                // Ends the loop once i has passed the last argument,
                                                // or when the first argument was not consumed and i
                                                // is still 0. When all three flags are already set,
                                                // this test is false and the while condition or the
                                                // check below stops the loop instead.
                                                if ((!blnSyncOutlook || !blnSyncYahoo || !blnSyncGoogle) && (i >= args.Length || (i == 0)))
                                                {
                                                    break;
                                                }

                                                // An unrecognised or incomplete flag after the first
                                                // one stops parsing, so later flags are ignored. For
                                                // example,
                                                // ["/outlookSync","/x","/yahooSync","u","p"] syncs
                                                // only Outlook.
                                                if (i == intPrev)
                                                {
                                                    break;
                                                }
                                            }

                                            // Only the flags that were parsed are passed on;
                                            // ExitCode is read from the same object afterwards.
                                            if (blnSyncOutlook || blnSyncYahoo || blnSyncGoogle)
                                            {
                                                objSync.SetupSync(blnSyncOutlook, blnSyncYahoo, blnSyncGoogle);
                                            }
                                            else
                                            {
                                                // Code 7 covers an unknown first argument and a
                                                // first /yahooSync or /googleSync that lacks its
                                                // user name and password.
                                                intRetVal = 7;
                                                Log.OutputError("Unable to connect to syncing application, please check connection settings");
                                                ElroZoTapi.SetLastSyncError("Unable to connect to syncing application, please check connection settings");
                                            }
                                        }

                                        // Keeps code 7 from the branch above; otherwise the sync
                                        // object decides the exit code.
                                        if (intRetVal == 0)
                                        {
                                            intRetVal = objSync.ExitCode;
                                        }
                                    }
                                }
                                else
                                {
                                    Log.OutputError("Unable to connect to LORRITOR Phone System.  Windows User Name unavailable");
                                    // Code 15 is set when RegisterClient returns false; the
                                    // blnSyncSetup check after the inner try later replaces it
                                    // with 2.
                                    intRetVal = 15;
                                    ElroZoTapi.SetLastSyncError("Unable to connect to LORRITOR Phone System.  Windows User Name unavailable");
                                }
                            }
                            else
                            {
                                Log.OutputError("Unable to connect to LORRITOR Phone System.");
                                // Code 2 is set here for an empty Windows user name.
                                intRetVal = 2;
                                ElroZoTapi.SetLastSyncError("Unable to connect to the phone system");
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.OutputFatal("Application Abend: " + ex.Message + " - " + ex.StackTrace);
                            // Rethrown after logging so that the outer catch still sets the exit
                            // code and the last sync error; since blnSyncSetup is already true
                            // when registration succeeded, that catch chooses code 1.
                            throw ex;
                        }

                        // Runs for any path that did not register, after the messages above. It
                        // overwrites their codes with 2, so a failed registration and an empty
                        // user name both end with 2.
                        if (!blnSyncSetup)
                        {
                            Log.OutputError("Unable to connect to LORRITOR Phone System.");
                            intRetVal = 2;
                            ElroZoTapi.SetLastSyncError("Unable to connect to the phone system");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Starts from the connection-failure code and message. It switches to code 1 and
                // the abend text only when registration had already succeeded.
                intRetVal = 2;
                ElroZoTapi.SetLastSyncError("Unable to connect to the phone system");

                if (blnSyncSetup)
                {
                    Log.OutputFatal("Application Abend - " + ex.Message + " - " + ex.StackTrace);
                    intRetVal = 1;
                    ElroZoTapi.SetLastSyncError("Application Abend - " + ex.Message + " - " + ex.StackTrace);
                }
                else
                {
                    Log.OutputFatal("Unable to connect to LORRITOR Phone System - " + ex.Message + " - " + ex.StackTrace);
                }
            }
            finally
            {
                Log.OutputInfo("Application Exit");

                // Processes pending window messages and sleeps twice, about one second in total,
                // before UnregisterClient and the end of background logging.
                Application.DoEvents();
                System.Threading.Thread.Sleep(500);
                Application.DoEvents();
                System.Threading.Thread.Sleep(500);

                // Called on every exit path, including runs where registration failed or was
                // skipped because IsSingleInstance was false.
                ElroZoTapi.UnregisterClient();

                Log.EndBackgroundLogging();
            }

            // Only a zero exit code reaches this call; every failure path above has already
            // written its own message.
            if (intRetVal == 0)
            {
                ElroZoTapi.SetLastSyncError("");
            }

            return intRetVal;
        }

        /// <summary>
        /// Returns true only when a new instance was created and GetNamespace returned. It returns
        /// false when it attached to a running process or when any step threw; in those cases
        /// application may hold the running instance, a new instance or null.
        /// </summary>
        internal static bool GetApplicationObject(out Microsoft.Office.Interop.Outlook.Application application)
        {
            bool blnWasAlreadyRunning = false;
            application = null;

            // Check whether there is an Outlook process running.
            try
            {
                // Matches the process name without its extension; any such process on the local
                // machine selects the attach path.
                if (System.Diagnostics.Process.GetProcessesByName("OUTLOOK").Length > 0)
                {
                    // If so, use the GetActiveObject method to obtain the process and cast it to an Application object.
                    application = Marshal.GetActiveObject("Outlook.Application")
                       as Microsoft.Office.Interop.Outlook.Application;

                    // Set to false on the attach path; callers read true as meaning a new instance
                    // was created here.
                    blnWasAlreadyRunning = false;
                }
                else // If not, create a new instance of Outlook and log on to the default profile.
                {
                    // The COM class with this CLSID is created and cast to the local Application
                    // interface; an InvalidCastException lands in the catch below.
                    Type oApp = System.Type.GetTypeFromCLSID(new Guid("0006F03A-0000-0000-C000-000000000046"));

                    application = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(oApp);

                    Microsoft.Office.Interop.Outlook.NameSpace nameSpace =
                               application.GetNamespace("MAPI");
                    // The NameSpace reference is dropped at once; only the GetNamespace call
                    // itself is needed.
                    nameSpace = null;

                    blnWasAlreadyRunning = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so callers must test application for
                // null as well as reading the return value.
                Log.OutputError("Unable to connect to Outlook - " + ex.Message + " - " + ex.StackTrace);
            }

            return blnWasAlreadyRunning;
        }
    }
}

namespace Microsoft.Office.Interop.Outlook
{
    //
    // Summary:
    //     Represents an Outlook folder.
    [Guid("00063006-0000-0000-C000-000000000046"), ComImport]
    [TypeIdentifier]
    public interface MAPIFolder
    {
        //
        // Summary:
        //     Gets the Outlook object model item collection for the folder.
        //
        // Returns:
        //     An Items object that represents the collection of all Outlook items in the folder.
        //
        // Remarks:
        //     This property is commonly used to iterate through the contents of a folder.
        [DispId(12544)]
        Items Items
        {
            // InternalCall with MethodCodeType.Runtime means the CLR supplies the getter body,
            // which becomes a COM call on the object; ComImport combined with TypeIdentifier lets
            // these local declarations be treated as equivalent to same-GUID types defined
            // elsewhere.
            [DispId(12544)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }


    //
    // Summary:
    //     Represents an unsorted collection of Outlook objects.
    [ComImport, Guid("00063041-0000-0000-C000-000000000046"), TypeIdentifier]
    [DefaultMember("Item")]
    public interface _Items : IEnumerable
    {
        //
        // Summary:
        //     Gets the number of objects in the collection.
        //
        // Returns:
        //     An Integer value representing the number of objects in the collection.
        //
        // Remarks:
        //     The most common use of the Count property is to inform the maximum value of
        //     an iteration loop. Note that Count returns the same value, regardless of whether
        //     the user has defined the IncludeRecurrences property as true or false.
        [DispId(80)]
        int Count
        {
            // Same runtime-supplied getter. Callers can bound a loop with Count or enumerate
            // through the inherited IEnumerable.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(80)]
            get;
        }

        //
        // Summary:
        //     Creates an item in the Items collection.
        //
        // Parameters:
        //   Type:
        //     Optional. An object that specifies the type of item to be added in the collection.
        //
        // Returns:
        //     An item.
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(95)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Type);
    }

    //
    // Summary:
    //     Represents the items of a folder (the coclass interface of _Items).
    [ComImport, Guid("00063041-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Items : _Items
    {
    }

    //
    // Summary:
    //     Represents the entire Outlook application.
    [ComImport, Guid("00063001-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface _Application
    {
        //
        // Summary:
        //     Returns a NameSpace object of the specified type ("MAPI" is the only one).
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8448)]
        [return: MarshalAs(UnmanagedType.Interface)]
        NameSpace GetNamespace([In][MarshalAs(UnmanagedType.BStr)] string Type);

        //
        // Summary:
        //     Closes Outlook.
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(275)]
        void Quit();
    }

    /// <summary>
    /// Shares its GUID with _Application and adds nothing, so casts and GetActiveObject results
    /// typed as Application still expose GetNamespace and Quit.
    /// </summary>
    [ComImport, Guid("00063001-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Application : _Application
    {
    }

    //
    // Summary:
    //     Represents the messaging (MAPI) namespace of Outlook.
    [ComImport, Guid("00063002-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface _NameSpace
    {
        //
        // Summary:
        //     Returns the default folder of the given type for the current profile.
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8459)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder GetDefaultFolder([In] OlDefaultFolders FolderType);
    }

    /// <summary>
    /// Same pattern as Application: an empty interface with the _NameSpace GUID, so GetNamespace
    /// can return it and callers can still reach GetDefaultFolder.
    /// </summary>
    [ComImport, Guid("00063002-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface NameSpace : _NameSpace
    {
    }

    /// <summary>
    /// The scope and identifier given here let the CLR treat this enum as equivalent to the enum of
    /// the same name in the full interop assembly.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlDefaultFolders")]
    public enum OlDefaultFolders
    {
        /// <summary>
        /// The only member declared, so GetDefaultFolder can be asked only for this folder without
        /// casting other numbers.
        /// </summary>
        olFolderContacts = 10
    }

    //
    // Summary:
    //     Represents a contact in a Contacts folder. Each DispId is the MAPI property the field is kept in.
    [ComImport, Guid("00063021-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface _ContactItem
    {
        /// <summary>
        /// Every property below declares a getter only, so through these interfaces contact fields
        /// can be read but not written.
        /// </summary>
        [DispId(61470)]
        string EntryID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(61470)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(14854)]
        string FirstName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14854)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(14865)]
        string LastName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14865)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(14870)]
        string CompanyName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14870)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(32899)]
        string Email1Address { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(32899)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(14857)]
        string HomeTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14857)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(14895)]
        string Home2TelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14895)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(14856)]
        string BusinessTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14856)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(14875)]
        string Business2TelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14875)][return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(14876)]
        string MobileTelephoneNumber { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][DispId(14876)][return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// Empty interface sharing the _ContactItem GUID, so an item from a contacts folder cast to
    /// ContactItem still exposes the read-only fields above.
    /// </summary>
    [ComImport, Guid("00063021-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface ContactItem : _ContactItem
    {
    }
}
