/*
 * Sequential-layout copies of the Win32 SECURITY_ATTRIBUTES and SECURITY_DESCRIPTOR structs for
 * P/Invoke. Win32 expects nLength to hold the marshaled struct size. The descriptor's fields are
 * private, so managed code can only pass it as a whole.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorritor.CoreServices.ElroZo.NamedPipesClient
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SECURITY_ATTRIBUTES
    {
        public  int nLength;
        public  IntPtr lpSecurityDescriptor;
        public  bool bInheritHandle;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SECURITY_DESCRIPTOR
    {
        private  byte Revision;
        private  byte Sbz1;
        private  ushort Control;
        private  IntPtr Owner;
        private  IntPtr Group;
        private  IntPtr Sacl;
        private  IntPtr Dacl;       
    }
}
