/*
 * Wraps Service Control Manager and service-dispatcher calls from advapi32 with matching
 * constants, enums and structures, and builds three static helpers on them: IsInstalled, Install
 * and Uninstall. Each helper checks the name before its try block, so length and character checks
 * throw, while every failure inside the try, exceptions included, comes back as false. Each helper
 * opens a manager handle on the local machine and then a service handle. Install then writes the
 * description into the registry after its handles are closed. Strings marshal as ANSI, the default
 * for these imports.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;


namespace Lorritor.CoreServices.ElroZo
{
    public class ServicesAPI
    {


        // Delegates
        public delegate void ServiceMainProc(int argc, [MarshalAs(UnmanagedType.LPArray)] string[] argv);
        /// <summary>
        /// Both delegates reach native code as function pointers, through SERVICE_TABLE_ENTRY and
        /// RegisterServiceCtrlHandler, so the caller must keep each delegate instance referenced
        /// for as long as Windows may call it; a collected delegate leaves a dangling pointer.
        /// </summary>
        public delegate void ServiceCtrlHandlerProc(int Opcode);

        // Constants
        public const int STANDARD_RIGHTS_REQUIRED = 983040;
        /// <summary>
        /// 0x80000000 does not fit in a positive int, so the high bit shows up as int.MinValue;
        /// cast to ACCESS_TYPE or int, it still passes the same 32 bits to native code.
        /// </summary>
        public const int GENERIC_READ = -2147483648;
        public const int ERROR_INSUFFICIENT_BUFFER = 122;
        /// <summary>
        /// -1 is the Win32 marker for leaving a setting unchanged when a service is reconfigured;
        /// the enums below repeat it as their *_NO_CHANGE members.
        /// </summary>
        public const int SERVICE_NO_CHANGE = -1;
        public const int GENERIC_WRITE = 1073741824;
        public const int DELETE = 65536;
        /// <summary>
        /// These accept, state and control values are plain ints to match the int fields of
        /// SERVICE_STATUS, and they duplicate the ServiceControlAccepted, ServiceState and
        /// ServiceControlType enum values below.
        /// </summary>
        public const int SERVICE_ACCEPT_STOP = 1;
        public const int SERVICE_ACCEPT_PAUSE_CONTINUE = 2;
        public const int SERVICE_ACCEPT_SHUTDOWN = 4;
        public const int SERVICE_STOPPED = 1;
        public const int SERVICE_START_PENDING = 2;
        public const int SERVICE_STOP_PENDING = 3;
        public const int SERVICE_RUNNING = 4;
        public const int SERVICE_CONTINUE_PENDING = 5;
        public const int SERVICE_PAUSE_PENDING = 6;
        public const int SERVICE_PAUSED = 7;
        public const int SERVICE_INTERROGATE = 128;
        public const int SERVICE_CONTROL_STOP = 1;
        public const int SERVICE_CONTROL_PAUSE = 2;
        public const int SERVICE_CONTROL_CONTINUE = 3;
        public const int SERVICE_CONTROL_INTERROGATE = 4;
        public const int SERVICE_CONTROL_SHUTDOWN = 5;
        /// <summary>
        /// 48 is 16 | 32, the own-process and share-process bits of ServiceType combined.
        /// </summary>
        public const int SERVICE_WIN32 = 48;
        public const int ERROR_FAILED_SERVICE_CONTROLLER_CONNECT = 1063;
        public const int ERROR_INVALID_DATA = 13;
        public const int ERROR_SERVICE_ALREADY_RUNNING = 1057;

        // The Win32 APIs being called.
        [DllImport("advapi32.dll")]
        
        public static extern IntPtr RegisterServiceCtrlHandler(string lpServiceName,
                         [MarshalAs(UnmanagedType.FunctionPtr)] ServiceCtrlHandlerProc lpHandlerProc);
        /// <summary>
        /// Only SetServiceStatus and StartServiceCtrlDispatcher set SetLastError, so
        /// Marshal.GetLastWin32Error is meaningful after these two; after the other imports here,
        /// the error value may already be overwritten.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        
        public static extern int SetServiceStatus(IntPtr hServiceStatus, ref SERVICE_STATUS lpServiceStatus);
        /// <summary>
        /// The table passed in has to end with an entry whose name and procedure are both null, and
        /// the call blocks the calling thread until every service in the process has stopped.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        
        public static extern int StartServiceCtrlDispatcher(SERVICE_TABLE_ENTRY[] lpServiceStartTable);
        /// <summary>
        /// CreateService and OpenService carry no A suffix; with the default ANSI character set the
        /// runtime also looks for the A-suffixed export, so they resolve to the ANSI entry points
        /// like the others.
        /// </summary>
        [DllImport("advapi32.dll")]
        
        public static extern IntPtr CreateService(IntPtr SC_HANDLE, string lpSvcName, string lpDisplayName, int
                    dwDesiredAccess, int dwServiceType, int dwStartType, int dwErrorControl,
                    string lpPathName, string lpLoadOrderGroup, int lpdwTagId, string lpDependencies, string lpServiceStartName,
                    string lpPassword);
        /// <summary>
        /// Handles appear as int in some imports and as IntPtr in others; the three helper methods
        /// at the end of the class use only the IntPtr forms.
        /// </summary>
        [DllImport("advapi32.dll")]
        
        public static extern int LockServiceDatabase(int hSCManager);
        [DllImport("advapi32.dll")]
        
        public static extern bool UnlockServiceDatabase(int hSCManager);
        [DllImport("advapi32.dll")]
        
        public static extern int DeleteService(IntPtr svHandle);
        /// <summary>
        /// ByteLen is a byte count, and SC_ACTION holds two 4-byte ints, so n actions need n times
        /// 8 bytes; three actions, for example, need 24.
        /// </summary>
        [DllImport("kernel32.dll")]
        
        public static extern void CopyMemory(IntPtr pDst, SC_ACTION[] pSrc, int ByteLen);
        [DllImport("advapi32.dll")]
        
        public static extern bool ChangeServiceConfigA(int hService, ServiceType dwServiceType, int dwStartType,
                    int dwErrorControl, string lpBinaryPathName, string lpLoadOrderGroup, int lpdwTagId,
                    string lpDependencies, string lpServiceStartName, string lpPassword, string lpDisplayName);
        /// <summary>
        /// The InfoLevel value tells the API how to read lpInfo, so it must agree with the overload
        /// chosen: SERVICE_CONFIG_DESCRIPTION with SERVICE_DESCRIPTION, and
        /// SERVICE_CONFIG_FAILURE_ACTIONS with SERVICE_FAILURE_ACTIONS.
        /// </summary>
        [DllImport("advapi32.dll")]
        
        public static extern bool ChangeServiceConfig2A(int hService, InfoLevel dwInfoLevel,
                                        [MarshalAs(UnmanagedType.Struct)]  ref SERVICE_DESCRIPTION
                                        lpInfo);
        [DllImport("advapi32.dll")]
        
        public static extern bool ChangeServiceConfig2A(int hService, InfoLevel dwInfoLevel,
                                        [MarshalAs(UnmanagedType.Struct)]  ref SERVICE_FAILURE_ACTIONS
                                        lpInfo);
        [DllImport("advapi32.dll")]
        
        public static extern int OpenServiceA(int hSCManager, string lpServiceName, ACCESS_TYPE
                    dwDesiredAccess);
        [DllImport("advapi32.dll")]
        
        public static extern IntPtr OpenService(IntPtr hSCManager, string serviceName, ACCESS_TYPE
                    desiredAccess);
        /// <summary>
        /// A null machine name targets the local computer and a null database name opens the
        /// default services database; this overload takes the access mask as the typed enum, the
        /// next one as a raw int such as GENERIC_WRITE.
        /// </summary>
        [DllImport("advapi32.dll")]
        
        public static extern IntPtr OpenSCManagerA(string lpMachineName, string lpDatabaseName, ServiceControlManagerType
                    dwDesiredAccess);
        [DllImport("advapi32.dll")]
        
        public static extern IntPtr OpenSCManagerA(string lpMachineName, string lpSCDB, int
                    scParameter);
        [DllImport("advapi32.dll")]
        
        public static extern Boolean CloseServiceHandle(int hSCObject);
        [DllImport("advapi32.dll")]
        
        public static extern Boolean CloseServiceHandle(IntPtr hSCObject);
        /// <summary>
        /// The config structure is passed by reference with a fixed layout, so the string data the
        /// API appends after the structure has no room here; the size it needs comes back in
        /// pcbBytesNeeded.
        /// </summary>
        [DllImport("advapi32.dll")]
        
        public static extern bool QueryServiceConfigA(int hService, [MarshalAs(UnmanagedType.Struct)] ref 
                    QUERY_SERVICE_CONFIG lpServiceConfig, int cbBufSize, out int pcbBytesNeeded);

        #region Enums
        public enum ACCESS_TYPE : int
        {
            SERVICE_QUERY_CONFIG = 1,
            SERVICE_CHANGE_CONFIG = 2,
            SERVICE_QUERY_STATUS = 4,
            SERVICE_ENUMERATE_DEPENDENTS = 8,
            SERVICE_START = 16,
            SERVICE_STOP = 32,
            SERVICE_PAUSE_CONTINUE = 64,
            SERVICE_INTERROGATE = 128,
            SERVICE_USER_DEFINED_CONTROL = 256,
            /// <summary>
            /// 983551 is STANDARD_RIGHTS_REQUIRED (983040) plus 511, the sum of the nine specific
            /// rights above.
            /// </summary>
            SERVICE_ALL_ACCESS = 983551
        } // ACCESS_TYPE


        public enum InfoLevel : int
        {
            SERVICE_CONFIG_DESCRIPTION = 1,
            SERVICE_CONFIG_FAILURE_ACTIONS = 2
        } // InfoLevel

        public enum SC_ACTION_TYPE : int
        {
            SC_ACTION_NONE = 0,
            SC_ACTION_RESTART = 1,
            SC_ACTION_REBOOT = 2,
            SC_ACTION_RUN_COMMAND = 3
        } // SC_ACTION_TYPE

        /// <summary>
        /// Flags meant to be OR'ed into SERVICE_STATUS.dwControlsAccepted; accepting stop and
        /// shutdown, for example, gives 1 | 4 = 5.
        /// </summary>
        public enum ServiceControlAccepted : int
        {
            SERVICE_ACCEPT_STOP = 1,
            SERVICE_ACCEPT_PAUSE_CONTINUE = 2,
            SERVICE_ACCEPT_SHUTDOWN = 4,
            SERVICE_ACCEPT_PARAMCHANGE = 8,
            SERVICE_ACCEPT_NETBINDCHANGE = 0x10,
            SERVICE_ACCEPT_HARDWAREPROFILECHANGE = 0x20,
            SERVICE_ACCEPT_POWEREVENT = 0x40,
            SERVICE_ACCEPT_SESSIONCHANGE = 0x80
        } // ServiceControlAccepted

        public enum ServiceControlManagerType : int
        {
            SC_MANAGER_CONNECT = 1,
            SC_MANAGER_CREATE_SERVICE = 2,
            SC_MANAGER_ENUMERATE_SERVICE = 4,
            SC_MANAGER_LOCK = 8,
            SC_MANAGER_QUERY_LOCK_STATUS = 16,
            SC_MANAGER_MODIFY_BOOT_CONFIG = 32,
            /// <summary>
            /// 983103 is STANDARD_RIGHTS_REQUIRED (983040) plus 63, the six manager rights above
            /// added together.
            /// </summary>
            SC_MANAGER_ALL_ACCESS = 983103
        } // ServiceControlManagerType

        public enum ServiceControlType : int
        {
            SERVICE_CONTROL_STOP = 1,
            SERVICE_CONTROL_PAUSE = 2,
            SERVICE_CONTROL_CONTINUE = 3,
            SERVICE_CONTROL_INTERROGATE = 4,
            SERVICE_CONTROL_SHUTDOWN = 5,
            SERVICE_CONTROL_PARAMCHANGE = 6,
            SERVICE_CONTROL_NETBINDADD = 7,
            SERVICE_CONTROL_NETBINDREMOVE = 8,
            SERVICE_CONTROL_NETBINDENABLE = 9,
            SERVICE_CONTROL_NETBINDDISABLE = 10,
            SERVICE_CONTROL_DEVICEEVENT = 11,
            SERVICE_CONTROL_HARDWAREPROFILECHANGE = 12,
            SERVICE_CONTROL_POWEREVENT = 13,
            SERVICE_CONTROL_SESSIONCHANGE = 14
        } // ServiceControlType

        public enum ServiceErrorControl : int
        {
            SERVICE_ERROR_IGNORE = 0,
            SERVICE_ERROR_NORMAL = 1,
            SERVICE_ERROR_SEVERE = 2,
            SERVICE_ERROR_CRITICAL = 3,
            msidbServiceInstallErrorControlVital = 32768,
            SERVICEERRORCONTROL_NO_CHANGE = -1
        } // ServiceErrorControl

        public enum ServiceStartType : int
        {
            SERVICE_BOOT_START = 0,
            SERVICE_SYSTEM_START = 1,
            SERVICE_AUTO_START = 2,
            SERVICE_DEMAND_START = 3,
            SERVICE_DISABLED = 4,
            SERVICESTARTTYPE_NO_CHANGE = -1
        } // ServiceStartType

        public enum ServiceState : int
        {
            SERVICE_STOPPED = 1,
            SERVICE_START_PENDING = 2,
            SERVICE_STOP_PENDING = 3,
            SERVICE_RUNNING = 4,
            SERVICE_CONTINUE_PENDING = 5,
            SERVICE_PAUSE_PENDING = 6,
            SERVICE_PAUSED = 7
        } // ServiceState

        public enum ServiceStateRequest : int
        {
            SERVICE_ACTIVE = 1,
            SERVICE_INACTIVE = 2,
            /// <summary>
            /// SERVICE_STATE_ALL is 1 | 2, the active and inactive selections together.
            /// </summary>
            SERVICE_STATE_ALL = 3
        } // ServiceStateRequest

        public enum ServiceType : int
        {
            SERVICE_KERNEL_DRIVER = 1,
            SERVICE_FILE_SYSTEM_DRIVER = 2,
            SERVICE_WIN32_OWN_PROCESS = 16,
            SERVICE_WIN32_SHARE_PROCESS = 32,
            SERVICE_INTERACTIVE_PROCESS = 256,
            SERVICETYPE_NO_CHANGE = -1
        } // ServiceType
        #endregion

        #region Structures or classes
        /// <summary>
        /// Field order and int widths follow the native SERVICE_STATUS layout, since the struct
        /// goes by reference to SetServiceStatus; while a state is pending, dwCheckPoint is raised
        /// on each report and dwWaitHint gives the milliseconds until the next report is expected.
        /// </summary>
        public struct SERVICE_STATUS
        {
            public int dwServiceType;
            public int dwCurrentState;
            public int dwControlsAccepted;
            public int dwWin32ExitCode;
            public int dwServiceSpecificExitCode;
            public int dwCheckPoint;
            public int dwWaitHint;
        } // SERVICE_STATUS

        public struct SERVICE_TABLE_ENTRY
        {
            public string lpServiceName;
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public ServiceMainProc lpServiceProc;
        } // SERVICE_TABLE_ENTRY

        public struct SC_ACTION
        {
            public SC_ACTION_TYPE SCActionType;
            public int Delay;
        } // SC_ACTION

        public struct SERVICE_DESCRIPTION
        {
            public string lpDescription;
        } // SERVICE_DESCRIPTION

        /// <summary>
        /// lpsaActions is an int holding the address of an SC_ACTION array in unmanaged memory,
        /// with cActions as its element count; a managed array cannot be placed here directly.
        /// </summary>
        public struct SERVICE_FAILURE_ACTIONS
        {
            public int dwResetPeriod;
            public string lpRebootMsg;
            public string lpCommand;
            public int cActions;
            public int lpsaActions;
        } // SERVICE_FAILURE_ACTIONS

        public struct QUERY_SERVICE_CONFIG
        {
            public int dwServiceType;
            public int dwStartType;
            public int dwErrorControl;
            public string lpBinaryPathName;
            public string lpLoadOrderGroup;
            public int dwTagId;
            public string lpDependencies;
            public string lpServiceStartName;
            public string lpDisplayName;
        } // QUERY_SERVICE_CONFIG
        #endregion


        //This function checks whether an NT service exists on the system or not.
        public static bool IsInstalled(string Name)
        {

            // The length check sits outside the try, so an over-long name throws
            // ServiceStartupException and a null Name throws NullReferenceException instead of
            // yielding false.
            if (Name.Length > 256)
            {
                throw new ServiceStartupException("The maximum length for a service name is 256 characters.");
            }

            bool bRet = false;

            IntPtr hscm = IntPtr.Zero;
            IntPtr svc = IntPtr.Zero;

            try
            {
                // The manager is opened with connect access only, since this only reads; an
                // account that cannot connect gets false here, the same as a missing service.
                hscm = OpenSCManagerA(null, null, ServiceControlManagerType.SC_MANAGER_CONNECT);

                if (hscm == IntPtr.Zero)
                {
                    return false;
                }

                // GENERIC_READ goes through the ACCESS_TYPE cast because the enum has no generic
                // member; any OpenService failure, not only a missing service, leaves svc at zero
                // and makes the result false.
                svc = OpenService(hscm, Name, (ACCESS_TYPE)GENERIC_READ);

                bRet = (svc != IntPtr.Zero) ? true : false;
            }
            catch
            {
                bRet = false;
            }
            finally
            {
                // The service handle is closed before the manager handle it came from; this block
                // also runs on the early return above, where both are still zero and nothing is
                // closed.
                if (svc != IntPtr.Zero)
                {
                    CloseServiceHandle(svc);
                }
                if (hscm != IntPtr.Zero)
                {
                    CloseServiceHandle(hscm);
                }
            }

            return bRet;
        }


        //This function installs an NT service from the specified path with specific name,
        //description and attributes.
        public static bool Install(string ServicePath, string Name, string DisplayName, string Description, ServiceType ServType,
                            ServiceAccessType ServAccessType, ServiceStartType ServStartType, ServiceErrorControl ServErrorControl)
        {
            // These checks run before the try, so invalid names throw ServiceInstallException
            // rather than returning false, and a null Name or DisplayName throws
            // NullReferenceException here.
            if (Name.Length > 256)
            {
                throw new ServiceInstallException("The maximum length for a service name is 256 characters.");
            }

            if (Name.IndexOf("\\") >= 0 || Name.IndexOf("/") >= 0)
            {
                throw new ServiceInstallException("Service names cannot contain \\ or / characters.");
            }

            if (DisplayName.Length > 256)
            {
                throw new ServiceInstallException("The maximum length for a display name is 256 characters.");
            }

            try
            {
                // Create the service database entry
                IntPtr sHandle = OpenSCManagerA(null, null, ServiceControlManagerType.SC_MANAGER_CREATE_SERVICE);
                if (sHandle == IntPtr.Zero)
                {
                    return false;
                }
                // Null load order group, dependencies, account and password mean the service runs
                // as LocalSystem with no dependencies; ServAccessType becomes the access requested
                // on the returned handle, which is closed straight away.
                IntPtr handle = CreateService(sHandle, Name, DisplayName, (int)ServAccessType,
                    (int)ServType, (int)ServStartType,
                    (int)ServErrorControl, ServicePath, null, 0, null, null,
                    null);
                // Nothing has been created at this point, so only the manager handle needs closing
                // before false is returned.
                if (handle == IntPtr.Zero)
                {
                    CloseServiceHandle(sHandle);
                    return false;
                }

                // Close the handles
                CloseServiceHandle(handle);
                CloseServiceHandle(sHandle);

                // Open the service's registry key
                if (Description != null && Description != "")
                {
                    // The description goes straight into the service's key under
                    // HKLM\System\CurrentControlSet\Services\<Name> rather than through
                    // ChangeServiceConfig2A; the key is opened writable, so this step needs write
                    // access to that hive.
                    try
                    {
                        using (RegistryKey system = Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Services\\" + Name,
                                           true))
                        {
                            // If OpenSubKey returns null, the call on system throws and the catch
                            // returns false, but the service created above stays registered, so a
                            // false result does not mean nothing was installed.
                            system.SetValue("Description", Description);
                        }
                    }
                    catch
                    {
                        return false;
                    }

                }

                // Done
                return true;
            }
            catch
            {
                return false;
            }
        }


        //This function removes a service from the system.
        public static bool Uninstall(string Name)
        {

            // As in Install, the length check throws before the try; after it, every failure is
            // reported only as false, with no sign of which step failed.
            if (Name.Length > 256)
            {
                throw new ServiceInstallException("The maximum length for a service name is 256 characters.");
            }


            try
            {
                // A caller without GENERIC_WRITE on the manager or DELETE on the service gets a
                // zero handle from the matching open, and the method returns false.
                IntPtr sHandle = OpenSCManagerA(null, null, GENERIC_WRITE);

                if (sHandle != IntPtr.Zero)
                {

                    IntPtr handle = OpenService(sHandle, Name, (ACCESS_TYPE)DELETE);

                    if (handle != IntPtr.Zero)
                    {

                        // DeleteService returns nonzero on success but only marks the service for
                        // deletion; the entry goes once every handle to it is closed and the
                        // service has stopped, so closing the handle right away lets the removal
                        // proceed.
                        int i = DeleteService(handle);
                        CloseServiceHandle(handle);

                        if (i != 0)
                        {
                            CloseServiceHandle(sHandle);
                            return true;
                        }
                        else
                        {
                            CloseServiceHandle(sHandle);
                            return false;
                        }
                    }
                    else
                    {
                        CloseServiceHandle(sHandle);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            catch
            {
                return false;
            }
        }
    }
}
