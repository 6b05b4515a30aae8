/*
 * Collects the native imports and inline helpers behind an audio packet module. The imports are
 * extern declarations for the Win32 waveform, mixer, timer, registry, socket, COM and MFC
 * functions. A G.726-style ADPCM codec is built from small steps that read and write 16-bit values
 * through pointers and wrap every intermediate to a fixed bit width; g726_reset_state seeds a
 * G726_state block with their starting values. Capture and playback helpers work on static fields
 * such as the microphone ring indexes and the playback and capture objects. The ATL-style helpers
 * manage reference-counted BSTR blocks, growable pointer arrays, parallel-array maps,
 * inline-or-heap buffers and registry keys, mostly by fixed byte offsets that assume 4-byte
 * pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(uint p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveInStop(HWAVEIN__* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveInStart(HWAVEIN__* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveOutWrite(HWAVEOUT__* p0, wavehdr_tag* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveOutClose(HWAVEOUT__* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveOutReset(HWAVEOUT__* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveOutPrepareHeader(HWAVEOUT__* p0, wavehdr_tag* p1, uint p2);
	/// <summary>
	/// The opened handle comes back through the double pointer. The uint result is an MMRESULT,
	/// where zero means the device opened.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveOutOpen(HWAVEOUT__** p0, uint p1, tWAVEFORMATEX* p2, uint p3, uint p4, uint p5);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveOutUnprepareHeader(HWAVEOUT__* p0, wavehdr_tag* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReleaseMutex(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetEvent(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveInClose(HWAVEIN__* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveInUnprepareHeader(HWAVEIN__* p0, wavehdr_tag* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveInReset(HWAVEIN__* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern uint GetLastError();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int QueryPerformanceCounter(_LARGE_INTEGER* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int AfxMessageBox(sbyte* p0, uint p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveInAddBuffer(HWAVEIN__* p0, wavehdr_tag* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveInPrepareHeader(HWAVEIN__* p0, wavehdr_tag* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ResetEvent(void* p0);
	/// <summary>
	/// Same shape as waveOutOpen: the capture handle is written through p0, and zero is returned on
	/// success.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveInOpen(HWAVEIN__** p0, uint p1, tWAVEFORMATEX* p2, uint p3, uint p4, uint p5);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern uint GetCurrentThreadId();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern uint timeEndPeriod(uint p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern uint timeKillEvent(uint p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern uint timeBeginPeriod(uint p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint timeGetDevCaps(timecaps_tag* p0, uint p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetThreadPriority(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetCurrentThread();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetThreadPriority(void* p0, int p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _vsnprintf_s(sbyte* p0, uint p1, uint p2, sbyte* p3, sbyte* p4);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* FindString(sbyte* p0, sbyte* p1);
	/// <summary>
	/// Waits on an array of p0 handles. p2 chooses between waiting for all of them or any one, and
	/// p3 is the timeout in milliseconds.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint WaitForMultipleObjects(uint p0, void** p1, int p2, uint p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* OperatorNewArray(uint p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HWND__* GetDesktopWindow();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LockResource(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LoadResource(HINSTANCE__* p0, HRSRC__* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HRSRC__* FindResourceA(HINSTANCE__* p0, sbyte* p1, sbyte* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* GetModuleHandleA(sbyte* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DirectSoundCreate(_GUID* p0, IDirectSound** p1, IUnknown* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern void CoUninitialize();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CloseHandle(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int TerminateThread(void* p0, uint p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetExitCodeThread(void* p0, uint* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void OperatorDeleteArray(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CoInitialize(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DirectSoundCaptureCreate(_GUID* p0, IDirectSoundCapture** p1, IUnknown* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint WSASocketA(int p0, int p1, int p2, _WSAPROTOCOL_INFOA* p3, uint p4, uint p5);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WSAStartup(ushort p0, WSAData* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern ushort htons(ushort p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint inet_addr(sbyte* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegCloseKey(HKEY__* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegSetValueExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, byte* p4, uint p5);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegOpenKeyExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, HKEY__** p4);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint mixerSetControlDetails(HMIXEROBJ__* p0, tMIXERCONTROLDETAILS* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint mixerGetControlDetailsA(HMIXEROBJ__* p0, tMIXERCONTROLDETAILS* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint mixerGetLineInfoA(HMIXEROBJ__* p0, tagMIXERLINEA* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint mixerClose(HMIXER__* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint mixerGetDevCapsA(uint p0, tagMIXERCAPSA* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint mixerOpen(HMIXER__** p0, uint p1, uint p2, uint p3, uint p4);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern uint mixerGetNumDevs();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int strncmp(sbyte* p0, sbyte* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint waveOutGetDevCapsA(uint p0, tagWAVEOUTCAPSA* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern uint waveOutGetNumDevs();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint mixerGetLineControlsA(HMIXEROBJ__* p0, tagMIXERLINECONTROLSA* p1, uint p2);
	/// <summary>
	/// ThisCall binding that takes the template as a pointer. The managed DialogCreate overload
	/// further down converts a numeric template ID into this form.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DialogCreate(CDialog* p0, sbyte* p1, CWnd* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int EnableWindow(HWND__* p0, int p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern void AfxOleUnlockApp();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern void AfxOleLockApp();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void WndDestruct(CWnd* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int UnregisterDeviceNotification(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WndDestroyWindow(CWnd* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WndPostMessage(CWnd* p0, uint p1, uint p2, int p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint FormatMessageA(uint p0, void* p1, uint p2, uint p3, sbyte* p4, uint p5, sbyte** p6);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LocalAlloc(uint p0, uint p1);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* ConvertBSTRToString(char* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	internal static extern void _com_issue_error(int p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SysFreeString(char* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _com_issue_errorex(int p0, IUnknown* p1, _GUID* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* RegisterDeviceNotificationA(void* p0, void* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DialogDoModal(CDialog* p0);
	/// <summary>
	/// Constructs the dialog in place in the memory at p0 and returns that same pointer, so the
	/// caller owns the storage.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CDialog* DialogConstruct(CDialog* p0, uint p1, CWnd* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern void DebugBreak();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int memmove_s(void* p0, uint p1, void* p2, uint p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int StringFromCLSID(_GUID* p0, char** p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegQueryValueExA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, byte* p4, uint* p5);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void OutputDebugStringA(sbyte* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int PostMessageA(HWND__* p0, uint p1, uint p2, int p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DialogEndDialog(CDialog* p0, int p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DialogOnInitDialog(CDialog* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DialogDestruct(CDialog* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InterlockedIncrement(int* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InterlockedDecrement(int* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InitializeCriticalSectionAndSpinCount(_RTL_CRITICAL_SECTION* p0, uint p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _recalloc(void* p0, uint p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* LoadLibraryExA(sbyte* p0, void* p1, uint p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SizeofResource(HINSTANCE__* p0, HRSRC__* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* CoTaskMemAlloc(uint p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe byte* _mbsstr(byte* p0, byte* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lstrlenW(char* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* CoTaskMemRealloc(void* p0, uint p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegDeleteValueA(HKEY__* p0, sbyte* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegCreateKeyExA(HKEY__* p0, sbyte* p1, uint p2, sbyte* p3, uint p4, uint p5, _SECURITY_ATTRIBUTES* p6, HKEY__** p7, uint* p8);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern int IsDBCSLeadByte(byte p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern int _resetstkoflw();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VarUI4FromStr(char* p0, uint p1, uint p2, uint* p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* malloc(uint p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowOleException(int p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ExceptionDelete(CException* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowMemoryException();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowInvalidArgException();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _mbsnbcpy_s(byte* p0, uint p1, byte* p2, uint p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lstrcmpiA(sbyte* p0, sbyte* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegEnumKeyExA(HKEY__* p0, uint p1, sbyte* p2, uint* p3, uint* p4, sbyte* p5, uint* p6, _FILETIME* p7);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegQueryInfoKeyW(HKEY__* p0, char* p1, uint* p2, uint* p3, uint* p4, uint* p5, uint* p6, uint* p7, uint* p8, uint* p9, uint* p10, _FILETIME* p11);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegDeleteKeyA(HKEY__* p0, sbyte* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int lstrlenA(sbyte* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* CharNextA(sbyte* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CoTaskMemFree(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int FreeLibrary(HINSTANCE__* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RaiseException(uint p0, uint p1, uint p2, uint* p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int strcat_s(sbyte* p0, uint p1, sbyte* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int QueryPerformanceFrequency(_LARGE_INTEGER* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern void _endthread();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int QueuePutEvent(CQueue* p0, EVENT_MSG* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int QueueGetCount(CQueue* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int QueuePutUpdate(CQueue* p0, GUPDATE* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int QueueInitialize(CQueue* p0, int p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int CreatePipe(void** p0, void** p1, _SECURITY_ATTRIBUTES* p2, uint p3);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* CreateMutexA(_SECURITY_ATTRIBUTES* p0, int p1, sbyte* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MaintainStateRestore(AFX_MAINTAIN_STATE2* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MODULE_STATE* AfxGetStaticModuleState();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe AFX_MAINTAIN_STATE2* MaintainStateConstruct(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WinAppInitInstance(CWinApp* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern int CoRevokeClassObject(uint p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetCurrentProcess();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetPriorityClass(void* p0, uint p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern int AfxMessageBox(uint p0, uint p1, uint p2);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int AfxSocketInit(WSAData* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern int AfxOleInit();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CWinApp* WinAppConstruct(CWinApp* p0, sbyte* p1);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CRuntimeClass* GetWinAppRuntimeClass();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void WinAppDestruct(CWinApp* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SocketClose(CAsyncSocket* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SocketSendTo(CAsyncSocket* p0, void* p1, int p2, uint p3, sbyte* p4, int p5);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SocketGetPeerName(CAsyncSocket* p0, ATL.gh* p1, uint* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StringGetText(ATL.hf* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SocketGetSockName(CAsyncSocket* p0, ATL.gh* p1, uint* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SocketReceiveFrom(CAsyncSocket* p0, void* p1, int p2, ATL.gh* p3, uint* p4, int p5);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SocketDestruct(CAsyncSocket* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CAsyncSocket* SocketConstruct(CAsyncSocket* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StringDestruct(ATL.gh* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ATL.gh* StringConstruct(ATL.gh* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SocketCreate(CAsyncSocket* p0, uint p1, int p2, int p3, sbyte* p4);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ioctlsocket(uint p0, int p1, uint* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern int WSAGetLastError();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int setsockopt(uint p0, int p1, int p2, sbyte* p3, int p4);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* LocalFree(void* p0);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetVersionExA(_OSVERSIONINFOA* p0);
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern int AfxIsModuleDll();
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* AfxGetInstanceHandleHelper();
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);

	/// <summary>
	/// Maintains a small counter nm from two other globals and always reports 1.
	/// </summary>
	internal static int UpdateVoiceCounter()
	{
		// While nl is below 110, nm is reset to zero on every call, so nm can only climb while nl
		// stays at 110 or more.
		if (Module1.nl < 110U)
		{
			Module1.nm = 0U;
		}
		else if (Module1.nm < 63U && Module1.no != 0)
		{
			// Steps by one per call, capped at 63, and only while no is nonzero; StartCapture
			// clears no, which freezes the count. Example: with nl=120, no=1 and nm=62, one call
			// makes nm 63, and later calls leave it at 63.
			Module1.nm = Module1.nm + 1U;
		}
		// The result is constant, so callers learn nothing from it about whether nm changed.
		return 1;
	}

	/// <summary>
	/// Restarts microphone capture. The device is enabled first, the capture flags and ring indexes
	/// are cleared, and only then is the waveIn device started and the event set.
	/// </summary>
	internal static unsafe void StartCapture()
	{
		// Called before any state is reset, so the device is ready by the time waveInStart runs.
		Module1.EnableAudioDevice();
		Module1.nq = 1;
		Module1.no = 0;
		// Tail, head and depth are cleared together. A stale value in any one of them would make
		// the ring appear to hold samples from an earlier session.
		Module1.gdwMicTail = 0U;
		Module1.gdwMicHead = 0U;
		Module1.gdwMicDepth = 0U;
		// Runs only if a waveIn handle exists. Setting ghMicEvent after the start wakes anything
		// waiting on it, and the waiter then sees the reset indexes.
		if (Module1.ghMicWaveIn != null)
		{
			Module1.waveInStart(Module1.ghMicWaveIn);
			Module1.SetEvent(Module1.ghMicEvent);
		}
		if (Module1.pCapture != null)
		{
			// The second capture path is started after the waveIn path and is skipped when
			// pCapture is null.
			Module1.ati(Module1.pCapture);
		}
	}

	/// <summary>
	/// Does nothing when pPlayback is null; otherwise it passes the object and 1 to asv.
	/// </summary>
	internal static unsafe void StopReceiveAudio()
	{
		if (Module1.pPlayback != null)
		{
			Module1.asv(Module1.pPlayback, 1);
		}
	}

	/// <summary>
	/// The destination size is fixed at 2048 bytes whatever _MaxCount is, so _Dest must point to at
	/// least that much. _MaxCount only limits how many characters are written, and _Args is a
	/// native va_list pointer.
	/// </summary>
	internal static unsafe int FormatToBuffer(a.cn* _Dest, uint _MaxCount, sbyte* _Format, sbyte* _Args)
	{
		return Module1._vsnprintf_s((sbyte*)_Dest, 2048U, _MaxCount, _Format, _Args);
	}

	internal static unsafe sbyte* strstr(sbyte* _Str, sbyte* _SubStr)
	{
		return Module1.FindString(_Str, _SubStr);
	}

	/// <summary>
	/// Forwards the block to asr with a trailing 0 only when IsPlaybackReady passes and the int at
	/// byte 40 of the object is nonzero; otherwise the data is silently dropped.
	/// </summary>
	internal static unsafe void PlaySoundData(CDirectSound* b, byte* pSoundData, uint dwSoundSize)
	{
		if (Module1.IsPlaybackReady(b) != 0 && *(int*)((byte*)b + 40) != 0)
		{
			Module1.asr(b, pSoundData, dwSoundSize, 0);
		}
	}

	/// <summary>
	/// Needs both the global pr to be non-null and the int at byte 24 of the object to be nonzero.
	/// It returns 1 or 0 as a native-style BOOL.
	/// </summary>
	internal static unsafe int IsPlaybackReady(CDirectSound* b)
	{
		int num;
		if (Module1.pr != null && *(int*)((byte*)b + 24) != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num;
	}

	/// <summary>
	/// Same test as IsPlaybackReady, but against the global ql and the int at byte 24 of the
	/// capture object.
	/// </summary>
	internal static unsafe int IsCaptureReady(CDirectSoundCapture* b)
	{
		int num;
		if (Module1.ql != null && *(int*)((byte*)b + 24) != 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num;
	}

	/// <summary>
	/// Decodes an 8-bit logarithmic code into a linear value in 14-bit two's complement form.
	/// </summary>
	internal static unsafe void G726_expand(short* s, short* sl)
	{
		// Flipping bit 7 splits the codes in two: results of 128 or more carry the sign 8192 (bit
		// 13), and the rest are positive. The low seven bits are then inverted.
		short num = (short)(*s ^ 128);
		short sign;
		if (num >= 128)
		{
			num = (short)((num - 128) ^ 127);
			sign = 8192;
		}
		else
		{
			sign = 0;
			num = (short)(num ^ 127);
		}
		// The upper bits give a segment from 0 to 7 and the low four bits a step. Segment 0 is
		// linear (2*step).
		int num2 = num / 16;
		int num4 = num - (num2 << 4);
		int num5;
		if (num2 == 0)
		{
			num5 = (short)(num4 << 1) + sign;
		}
		else
		{
			// Other segments scale (2*step+33) by 2 to the segment number and remove the 33 bias.
			// Example: segment 7, step 15 gives 63*128-33 = 8031.
			num5 = sign + ((short)(num4 << 1) + 33) * (short)(1 << num2) - 33;
		}
		short num3 = (short)num5;
		// Converts sign plus magnitude into 14-bit two's complement: when bit 13 is set, the
		// magnitude is negated and masked to 14 bits. Trace for *s=0: flipping gives 128, so
		// sign=8192 and num=127; num5=8192+8031=16223, the magnitude is 8031, and the result is
		// 8353 (-8031 in 14 bits). Codes 255 and 127 both give 0.
		short num6 = (short)(num3 & 8191);
		int num7;
		if ((short)(num3 / 8192) == 0)
		{
			num7 = num6;
		}
		else
		{
			num7 = -num6 & 16383;
		}
		*sl = (short)num7;
	}

	/// <summary>
	/// Widens sl from 14 bits and se from 15 bits to 16-bit two's complement by filling the top
	/// bits when their sign bits are set, then subtracts; the short cast wraps the result. Example:
	/// sl=8353 has bit 13 set, becomes 57505, and with se=0, d is (short)57505 = -8031.
	/// </summary>
	internal static unsafe void G726_subta(short* sl, short* se, short* d)
	{
		short num = *sl;
		int num2 = num;
		short num3 = *se;
		int num4 = num3;
		int num5;
		if ((num & -8192) == 0)
		{
			num5 = num2;
		}
		else
		{
			num5 = num2 + 49152;
		}
		int num6;
		if ((num3 & -16384) == 0)
		{
			num6 = num4;
		}
		else
		{
			num6 = num4 + 32768;
		}
		*d = (short)(num5 - num6);
	}

	/// <summary>
	/// Splits d into a sign and a 15-bit magnitude, then builds a base-2 log. The sign is ds: 0, or
	/// -1 from the arithmetic shift. The log is the position of the highest set bit (0 for
	/// magnitudes 0 and 1) in bits 7 and up, with the seven bits just below the leading one as a
	/// fraction.
	/// </summary>
	internal static unsafe void G726_log(short* d, short* dl, short* ds)
	{
		short num = (short)(*d >> 15);
		*ds = num;
		int num2 = (int)(*d);
		int num3;
		if (num != 0)
		{
			num3 = -num2 & 32767;
		}
		else
		{
			num3 = num2;
		}
		// Trace for d=-8031: ds=-1, and the magnitude 8031 falls in the 4096 band, so the exponent
		// is 12. (8031<<7)>>12 = 250, keeping seven bits gives 122, and dl = 12*128+122 = 1658.
		int num4;
		if (num3 >= 16384)
		{
			num4 = 14;
		}
		else if (num3 >= 8192)
		{
			num4 = 13;
		}
		else if (num3 >= 4096)
		{
			num4 = 12;
		}
		else if (num3 >= 2048)
		{
			num4 = 11;
		}
		else if (num3 >= 1024)
		{
			num4 = 10;
		}
		else if (num3 >= 512)
		{
			num4 = 9;
		}
		else if (num3 >= 256)
		{
			num4 = 8;
		}
		else if (num3 >= 128)
		{
			num4 = 7;
		}
		else if (num3 >= 64)
		{
			num4 = 6;
		}
		else if (num3 >= 32)
		{
			num4 = 5;
		}
		else if (num3 >= 16)
		{
			num4 = 4;
		}
		else if (num3 >= 8)
		{
			num4 = 3;
		}
		else if (num3 >= 4)
		{
			num4 = 2;
		}
		else
		{
			int num5;
			if (num3 >= 2)
			{
				num5 = 1;
			}
			else
			{
				num5 = 0;
			}
			num4 = num5;
		}
		*dl = (short)((num3 << 7 >> (int)num4 & 127) + num4 * 128);
	}

	/// <summary>
	/// Maps the normalized log value dln onto a 4-bit code through thresholds. dln is 12 bits wide,
	/// and 2048 and above stands for a negative log. Values of 3972 and up give 1, the range
	/// 2048..3971 gives 15, and dln=300 falls in the 300..348 band, giving 5.
	/// </summary>
	internal static unsafe void G726_quan(short* dln, short* ds, short* i)
	{
		short num = *dln;
		if (num >= 3972)
		{
			*i = 1;
		}
		else if (num >= 2048)
		{
			*i = 15;
		}
		else if (num >= 400)
		{
			*i = 7;
		}
		else if (num >= 349)
		{
			*i = 6;
		}
		else if (num >= 300)
		{
			*i = 5;
		}
		else if (num >= 246)
		{
			*i = 4;
		}
		else if (num >= 178)
		{
			*i = 3;
		}
		else
		{
			short* ptr = i;
			short num2;
			if (num >= 80)
			{
				num2 = 2;
			}
			else
			{
				num2 = 1;
			}
			*ptr = num2;
		}
		// A negative difference mirrors the code as 15-i, so positive codes and their negatives
		// sit symmetrically. With dln=300 and ds set, i becomes 10.
		if (*ds != 0)
		{
			*i = (short)(15 - *i);
		}
		// Only reached when ds is set and the band gave 15. Code 0 is never produced; it is folded
		// into 15.
		if (*i == 0)
		{
			*i = 15;
		}
	}

	/// <summary>
	/// Normalizes the log value by the scale factor. y carries two extra fraction bits, so
	/// y&gt;&gt;2 matches the scale of dl, and the result wraps to 12 bits. Example: dl=1658 with
	/// y=544 gives 1658-136 = 1522.
	/// </summary>
	internal static unsafe void G726_subtb(short* dl, short* y, short* dln)
	{
		*dln = (short)(*dl - (*y >> 2) & 4095);
	}

	/// <summary>
	/// Inverse of G726_subtb: adds y&gt;&gt;2 back and wraps to 12 bits. The addition happens
	/// before the mask because + binds tighter than &amp;.
	/// </summary>
	internal static unsafe void G726_adda(short* dqln, short* y, short* dql)
	{
		*dql = (short)((*y >> 2) + *dqln & 4095);
	}

	/// <summary>
	/// Turns a 12-bit log value back into a sign-magnitude linear value: dqs (0 or -1) times 32768
	/// sets bit 15 for negatives, and the low 15 bits hold the magnitude.
	/// </summary>
	internal static unsafe void G726_antilog(short* dql, short* dqs, short* dq)
	{
		short num = *dql;
		int num2;
		// Any set bit from 11 up marks a negative log, meaning a magnitude below one, which is
		// flushed to zero.
		if ((num & -2048) != 0)
		{
			num2 = 0;
		}
		else
		{
			// Restores the hidden leading bit (+128) of the 7-bit mantissa, then shifts right by
			// 14 minus the 4-bit exponent; the shift applies after the subtraction. Example:
			// dql=1522 has exponent 11 and mantissa 114, so (242*128)>>3 = 3872.
			num2 = ((num & 127) + 128) * 128 >> 14 - (num >> 7 & 15);
		}
		*dq = (short)(*dqs * 32768 + num2);
	}

	/// <summary>
	/// Moves y toward wi by one thirty-second of the gap: yut = y + (wi*32 - y)/32 in fixed point,
	/// with every intermediate wrapped to a fixed width and the result kept to 13 bits.
	/// </summary>
	internal static unsafe void G726_filtd(short* wi, short* y, short* yut)
	{
		int num2 = (int)(*y);
		int num = *wi * 32 - num2 & 131071;
		int num3;
		// The 17-bit difference is shifted right by 5. When its bit 16 is set, adding 4096
		// restores the sign in bit 12, so negative steps stay negative in the 13-bit sum.
		if ((num & -65536) == 0)
		{
			num3 = num >> 5;
		}
		else
		{
			num3 = (num >> 5) + 4096;
		}
		*yut = (short)(num3 + num2 & 8191);
	}

	/// <summary>
	/// yl carries six more fraction bits than yup, so yup - yl/64 is the gap, and adding it to yl
	/// moves yl by one sixty-fourth of the gap. Starting from 1048576 - yl keeps the value
	/// non-negative before the shift, and the step wraps to 14 bits.
	/// </summary>
	internal static unsafe void G726_filte(short* yup, int* yl, int* ylp)
	{
		int num2 = *yl;
		int num = (1048576 - num2 >> 6) + *yup & 16383;
		int num3;
		// Bit 13 set means the 14-bit step is negative. Adding 507904 fills bits 14 to 18,
		// sign-extending the step into the 19-bit width that ylp is masked to.
		if ((num & -8192) == 0)
		{
			num3 = num;
		}
		else
		{
			num3 = num + 507904;
		}
		*ylp = (num2 + num3 & 524287);
	}

	/// <summary>
	/// Clamps yut to 544..5120 by testing bit 13 of yut-544 and of yut-5120 instead of comparing
	/// directly. Examples: 400 gives 544, 6000 gives 5120, and 1000 stays 1000.
	/// </summary>
	internal static unsafe void G726_limb(short* yut, short* yup)
	{
		short num = *yut;
		short num2 = (short)((num - 5120 >> 13) & 1);
		if (((num - 544 >> 13) & 1) == 1)
		{
			*yup = 544;
		}
		else if (num2 == 0)
		{
			*yup = 5120;
		}
		else
		{
			*yup = num;
		}
	}

	/// <summary>
	/// Blends yu and yl into y = yl/64 + (yu - yl/64)*al/64. The difference is held in 14-bit two's
	/// complement, its magnitude is multiplied, and the sign is put back after the shift. Example:
	/// yu=1000, yl=34816 (544 after &gt;&gt;6) and al=64 give 1000; al=0 gives 544.
	/// </summary>
	internal static unsafe void G726_mix(short* al, short* yu, int* yl, short* y)
	{
		int num = (int)(*al);
		int num3 = *yl >> 6;
		int num2 = (*yu - num3) & 16383;
		int num4 = num2 >> 13;
		int num5;
		if (num4 == 0)
		{
			num5 = num2;
		}
		else
		{
			num5 = -num2 & 8191;
		}
		int num6 = num5 * num >> 6;
		int num7;
		if (num4 == 0)
		{
			num7 = num6;
		}
		else
		{
			num7 = -num6 & 16383;
		}
		*y = (short)(num3 + num7 & 8191);
	}

	/// <summary>
	/// Short-term average: dmsp = dms + (fi*512 - dms)/32, wrapped to 12 bits.
	/// </summary>
	internal static unsafe void G726_filta(short* fi, short* dms, short* dmsp)
	{
		short num = *dms;
		short num2 = (short)(*fi * 512 - (int)num & 8191);
		int num3;
		// The 13-bit difference is negative when bit 12 is set. After the shift by 5, adding 3840
		// fills bits 8 to 11 so the step stays negative in 12 bits.
		if ((num2 & -4096) == 0)
		{
			num3 = num2 >> 5;
		}
		else
		{
			num3 = (int)(num2 >> 5) + 3840;
		}
		*dmsp = (short)((short)num3 + num & 4095);
	}

	/// <summary>
	/// Long-term average: dmlp = dml + (fi*2048 - dml)/128, wrapped to 14 bits. When the 15-bit
	/// difference has bit 14 set, adding 16128 after the shift fills bits 8 to 13.
	/// </summary>
	internal static unsafe void G726_filtb(short* fi, short* dml, short* dmlp)
	{
		int num2 = (int)(*dml);
		int num = (int)(*fi) * 2048 - num2 & 32767;
		int num3;
		if ((num & -16384) == 0)
		{
			num3 = num >> 7;
		}
		else
		{
			num3 = (num >> 7) + 16128;
		}
		*dmlp = (short)(num3 + num2 & 16383);
	}

	/// <summary>
	/// app = ap + (ax*512 - ap)/16, wrapped to 10 bits. When the 11-bit difference is negative,
	/// adding 896 fills bits 7 to 9 after the shift by 4.
	/// </summary>
	internal static unsafe void G726_filtc(short* ax, short* ap, short* app)
	{
		short num = *ap;
		short num2 = (short)(*ax * 512 - (int)num & 2047);
		int num3;
		if ((num2 & -1024) == 0)
		{
			num3 = num2 >> 4;
		}
		else
		{
			num3 = (num2 >> 4) + 896;
		}
		*app = (short)((short)num3 + num & 1023);
	}

	/// <summary>
	/// Caps al at 64: ap of 256 or more gives 64, otherwise ap/4, so ap=100 gives 25. G726_mix uses
	/// al/64 as its weight.
	/// </summary>
	internal static unsafe void G726_lima(short* ap, short* al)
	{
		short num = *ap;
		int num2;
		if (num >= 256)
		{
			num2 = 64;
		}
		else
		{
			num2 = (num >> 2);
		}
		*al = (short)num2;
	}

	/// <summary>
	/// Sets ax to 0 only when all three hold: y is at least 1536, tdp is 0, and the gap between
	/// 4*dmsp and dmlp is under one eighth of dmlp. Any other case gives 1, which G726_filtc then
	/// averages into ap.
	/// </summary>
	internal static unsafe void G726_subtc(short* dmsp, short* dmlp, short* tdp, short* y, short* ax)
	{
		int num = (int)(*dmlp);
		// The difference is 15-bit two's complement. When bit 14 is set, the magnitude is
		// recovered by negating and masking to 14 bits.
		int num2 = (int)(*dmsp << 2) - num & 32767;
		int num3;
		if ((num2 & -16384) == 0)
		{
			num3 = num2;
		}
		else
		{
			num3 = -num2 & 16383;
		}
		int num4;
		if (*y >= 1536 && num3 < num >> 3 && *tdp == 0)
		{
			num4 = 0;
		}
		else
		{
			num4 = 1;
		}
		*ax = (short)num4;
	}

	/// <summary>
	/// A flagged transition (tr nonzero) forces apr to 256, which G726_lima turns into the largest
	/// weight, 64; otherwise app passes through.
	/// </summary>
	internal static unsafe void G726_triga(short* tr, short* app, short* apr)
	{
		int num;
		if (*tr == 0)
		{
			num = (int)(*app);
		}
		else
		{
			num = 256;
		}
		*apr = (short)num;
	}

	/// <summary>
	/// Adds the six wb values, then the two wa values, in 16-bit wraparound arithmetic on unsigned
	/// values. Halving gives 15-bit results: sez from the wb terms alone, se from all eight.
	/// </summary>
	internal static unsafe void G726_accum(short* wa1, short* wa2, short* wb1, short* wb2, short* wb3, short* wb4, short* wb5, short* wb6, short* se, short* sez)
	{
		uint num = ((uint)((ushort)((uint)(*wb2) + (uint)(*wb3) + (uint)(*wb4) + (uint)(*wb5) + (uint)(*wb6) + (uint)(*wb1))) & 65535U);
		uint num2 = ((uint)((ushort)((uint)(*wa2) + num + (uint)(*wa1))) & 65535U);
		*sez = (short)(num >> 1);
		*se = (short)(num2 >> 1);
	}

	/// <summary>
	/// Converts dq from sign-magnitude (bit 15 is the sign) to two's complement, sign-extends se
	/// from 15 bits, and adds; the short cast wraps to 16 bits. Example: dq with the sign bit and
	/// magnitude 3872 becomes 61664, and with se=0, sr is (short)61664 = -3872.
	/// </summary>
	internal static unsafe void G726_addb(short* dq, short* se, short* sr)
	{
		short num = *dq;
		uint num2 = (uint)(num & 65535);
		short num3 = *se;
		uint num4 = (uint)num3;
		uint num5;
		if (((num >> 15) & 1) == 0)
		{
			num5 = num2;
		}
		else
		{
			num5 = ((uint)(-(int)(num2 & 32767U)) & 65535U);
		}
		uint num6;
		if ((num3 & -16384) == 0)
		{
			num6 = num4;
		}
		else
		{
			num6 = num4 + 32768U;
		}
		*sr = (short)(num6 + num5);
	}

	/// <summary>
	/// Same sum as G726_addb, but with sez. pk0 gets bit 15 of the 16-bit sum, and sigpk is 1 only
	/// when the sum is exactly zero; G726_upa1 and G726_upa2 use that to skip their sign-driven
	/// step.
	/// </summary>
	internal static unsafe void G726_addc(short* dq, short* sez, short* pk0, short* sigpk)
	{
		short num = *dq;
		uint num2 = (uint)(num & 65535);
		short num3 = *sez;
		uint num4 = (uint)num3;
		uint num5;
		if (((num >> 15) & 1) == 0)
		{
			num5 = num2;
		}
		else
		{
			num5 = ((uint)(-(int)(num2 & 32767U)) & 65535U);
		}
		uint num6;
		if ((num3 & -16384) == 0)
		{
			num6 = num4;
		}
		else
		{
			num6 = num4 + 32768U;
		}
		uint num7 = (num6 + num5 & 65535U);
		*pk0 = (short)(num7 >> 15);
		int num8;
		if (num7 == 0U)
		{
			num8 = 1;
		}
		else
		{
			num8 = 0;
		}
		*sigpk = (short)num8;
	}

	/// <summary>
	/// Encodes the 15-bit magnitude of dq as an 11-bit float: sign in bit 10, exponent (the bit
	/// length, 0..15) in bits 6 to 9, and six mantissa bits in 0 to 5. Example: magnitude 3872 has
	/// exponent 12 and mantissa (3872&lt;&lt;6)&gt;&gt;12 = 60, so dq0 = 828, or 1852 with the sign
	/// set.
	/// </summary>
	internal static unsafe void G726_floata(short* dq, short* dq0)
	{
		short num = *dq;
		int num2 = (int)(num >> 15 & 1);
		short num3 = (short)((int)num & 32767);
		int num4;
		if (num3 >= 16384)
		{
			num4 = 15;
		}
		else if (num3 >= 8192)
		{
			num4 = 14;
		}
		else if (num3 >= 4096)
		{
			num4 = 13;
		}
		else if (num3 >= 2048)
		{
			num4 = 12;
		}
		else if (num3 >= 1024)
		{
			num4 = 11;
		}
		else if (num3 >= 512)
		{
			num4 = 10;
		}
		else if (num3 >= 256)
		{
			num4 = 9;
		}
		else if (num3 >= 128)
		{
			num4 = 8;
		}
		else if (num3 >= 64)
		{
			num4 = 7;
		}
		else if (num3 >= 32)
		{
			num4 = 6;
		}
		else if (num3 >= 16)
		{
			num4 = 5;
		}
		else if (num3 >= 8)
		{
			num4 = 4;
		}
		else if (num3 >= 4)
		{
			num4 = 3;
		}
		else if (num3 >= 2)
		{
			num4 = 2;
		}
		else if (num3 == 1)
		{
			num4 = 1;
		}
		else
		{
			num4 = 0;
		}
		int num5;
		// A zero magnitude is stored as exponent 0 with mantissa 32, so positive zero encodes as
		// 32. g726_reset_state uses this value to fill its float-form fields.
		if (num3 == 0)
		{
			num5 = 32;
		}
		else
		{
			num5 = ((int)num3 << 6 >> num4);
		}
		*dq0 = (short)((num2 * 16 + num4) * 64 + num5);
	}

	/// <summary>
	/// Same encoding as G726_floata, but sr is 16-bit two's complement: the sign comes from the
	/// unsigned top bit, and negatives become a magnitude through -sr &amp; 32767. Example:
	/// sr=-3872 gives sign 1, magnitude 3872, and sr0 = (16+12)*64+60 = 1852.
	/// </summary>
	internal static unsafe void G726_floatb(short* sr, short* sr0)
	{
		short num = (short)((ushort)(*sr) >> 15);
		int num2 = (int)(*sr);
		int num3;
		if (num == 0)
		{
			num3 = num2;
		}
		else
		{
			num3 = -num2 & 32767;
		}
		int num4;
		if (num3 >= 16384)
		{
			num4 = 15;
		}
		else if (num3 >= 8192)
		{
			num4 = 14;
		}
		else if (num3 >= 4096)
		{
			num4 = 13;
		}
		else if (num3 >= 2048)
		{
			num4 = 12;
		}
		else if (num3 >= 1024)
		{
			num4 = 11;
		}
		else if (num3 >= 512)
		{
			num4 = 10;
		}
		else if (num3 >= 256)
		{
			num4 = 9;
		}
		else if (num3 >= 128)
		{
			num4 = 8;
		}
		else if (num3 >= 64)
		{
			num4 = 7;
		}
		else if (num3 >= 32)
		{
			num4 = 6;
		}
		else if (num3 >= 16)
		{
			num4 = 5;
		}
		else if (num3 >= 8)
		{
			num4 = 4;
		}
		else if (num3 >= 4)
		{
			num4 = 3;
		}
		else if (num3 >= 2)
		{
			num4 = 2;
		}
		else if (num3 == 1)
		{
			num4 = 1;
		}
		else
		{
			num4 = 0;
		}
		int num5;
		if (num3 == 0)
		{
			num5 = 32;
		}
		else
		{
			num5 = (num3 << 6 >> num4);
		}
		*sr0 = (short)((num * 16 + num4) * 64 + num5);
	}

	/// <summary>
	/// Multiplies a 16-bit two's complement coefficient An by a float-format SRn, giving a 16-bit
	/// two's complement product. An is reduced to a 13-bit magnitude and put into the same exponent
	/// and mantissa form. The signs are then XORed, the exponents added, and the six-bit mantissas
	/// multiplied with rounding (+48, then &gt;&gt;4).
	/// </summary>
	internal static unsafe void G726_fmult(short* An, short* SRn, short* WAn)
	{
		int num = (int)((ushort)(*An));
		int num2 = (int)((ushort)(*SRn));
		// Bit 15 of An is its sign. A negative coefficient is negated and masked, so num4 always
		// holds the magnitude >>2, at most 8191.
		int num3 = (num >> 15) & 1;
		int num4;
		if (num3 == 0)
		{
			num4 = num >> 2;
		}
		else
		{
			num4 = -(num >> 2) & 8191;
		}
		int num5;
		if (num4 >= 4096)
		{
			num5 = 13;
		}
		else if (num4 >= 2048)
		{
			num5 = 12;
		}
		else if (num4 >= 1024)
		{
			num5 = 11;
		}
		else if (num4 >= 512)
		{
			num5 = 10;
		}
		else if (num4 >= 256)
		{
			num5 = 9;
		}
		else if (num4 >= 128)
		{
			num5 = 8;
		}
		else if (num4 >= 64)
		{
			num5 = 7;
		}
		else if (num4 >= 32)
		{
			num5 = 6;
		}
		else if (num4 >= 16)
		{
			num5 = 5;
		}
		else if (num4 >= 8)
		{
			num5 = 4;
		}
		else if (num4 >= 4)
		{
			num5 = 3;
		}
		else if (num4 >= 2)
		{
			num5 = 2;
		}
		else if (num4 == 1)
		{
			num5 = 1;
		}
		else
		{
			num5 = 0;
		}
		int num6;
		if (num4 == 0)
		{
			num6 = 32;
		}
		else
		{
			num6 = num4 << 6 >> num5;
		}
		int num7 = num2 >> 10 ^ num3;
		int num8 = (num2 >> 6 & 15) + num5;
		int num9 = (num2 & 63) * num6 + 48 >> 4;
		int num10;
		// An exponent sum of 26 is the break-even point: smaller sums shift right, and larger ones
		// shift left and are masked to 15 bits. Example: An=0 and SRn=32 give mantissa
		// (32*32+48)>>4 = 67 with exponent 0, so 67<<7>>26 = 0.
		if (num8 <= 26)
		{
			num10 = num9 << 7 >> 26 - num8;
		}
		else
		{
			num10 = num9 << 7 << num8 - 26 & 32767;
		}
		int num11;
		if (num7 == 0)
		{
			num11 = num10;
		}
		else
		{
			num11 = -num10 & 65535;
		}
		*WAn = (short)num11;
	}

	/// <summary>
	/// Limits the 16-bit two's complement a2t to plus or minus 12288. Unsigned values 32768..53248
	/// become 53248 (-12288), and 12288..32767 become 12288. Example: 40000 (-25536) gives 53248,
	/// and 5000 is unchanged.
	/// </summary>
	internal static unsafe void G726_limc(short* a2t, short* a2p)
	{
		int num = (int)((ushort)(*a2t));
		int num2;
		if (num >= 32768 && num <= 53248)
		{
			num2 = 53248;
		}
		else if (num >= 12288 && num <= 32767)
		{
			num2 = 12288;
		}
		else
		{
			num2 = num;
		}
		*a2p = (short)num2;
	}

	/// <summary>
	/// Limits a1t to plus or minus (15360 - a2p) in 16-bit two's complement; num3 is the positive
	/// bound and num4 its negative mirror. Example: a2p=0 gives bounds 15360 and 50176 (-15360), so
	/// a1t=20000 becomes 15360.
	/// </summary>
	internal static unsafe void G726_limd(short* a1t, short* a2p, short* a1p)
	{
		int num = (int)((ushort)(*a1t));
		int num2 = (int)((ushort)(*a2p));
		int num3 = 15360 - num2 & 65535;
		int num4 = num2 - 15360 & 65535;
		int num5;
		if (num >= 32768 && num <= num4)
		{
			num5 = num4;
		}
		else if (num >= num3 && num <= 32767)
		{
			num5 = num3;
		}
		else
		{
			num5 = num;
		}
		*a1p = (short)num5;
	}

	/// <summary>
	/// A flagged transition (tr nonzero) resets the coefficient to 0; otherwise ap passes through
	/// unchanged.
	/// </summary>
	internal static unsafe void G726_trigb(short* tr, short* ap, short* ar)
	{
		int num;
		if (*tr == 0)
		{
			num = (int)(*ap);
		}
		else
		{
			num = 0;
		}
		*ar = (short)num;
	}

	/// <summary>
	/// a1t = a1 - a1/256 + g. g is +192 when pk0 equals pk1, -192 (65344) when they differ, and 0
	/// when sigpk is 1. The sum is formed on unsigned 16-bit values and truncated by the short
	/// cast. Example: a1=0, pk0 equal to pk1, sigpk=0 gives 192.
	/// </summary>
	internal static unsafe void G726_upa1(short* pk0, short* pk1, short* a1, short* sigpk, short* a1t)
	{
		int num = (int)((ushort)(*a1));
		int num3;
		if (*sigpk == 1)
		{
			num3 = 0;
		}
		else
		{
			int num2;
			if ((*pk0 ^ *pk1) != 0)
			{
				num2 = 65344;
			}
			else
			{
				num2 = 192;
			}
			num3 = num2;
		}
		int num4 = num >> 8;
		int num5;
		// num4 comes from an unsigned shift, so for a negative a1, 256 - num4 is the negated
		// arithmetic shift. For a positive a1, 65536 - num4 keeps the subtraction non-negative
		// until the mask.
		if ((num & -32768) == 0)
		{
			num5 = 65536 - num4;
		}
		else
		{
			num5 = 256 - num4;
		}
		*a1t = (short)((num5 + num3 & 65535) + num);
	}

	/// <summary>
	/// a2t = a2 - a2/128 plus a step built from whether pk0 agrees with pk1 and with pk2. The step
	/// is formed in 17 bits, shifted down by 7, and dropped when sigpk is 1.
	/// </summary>
	internal static unsafe void G726_upa2(short* pk0, short* pk1, short* pk2, short* a2, short* a1, short* sigpk, short* a2t)
	{
		int num = (int)((ushort)(*a1));
		short num2 = *a2;
		int num3 = (int)((ushort)num2);
		short num4 = *pk0;
		short num5 = (short)(*pk1 ^ num4);
		short num6 = (short)(*pk2 ^ num4);
		int num7;
		// Forms 4*a1 in 17-bit two's complement, saturated to plus or minus 32764. Positives above
		// 8191 become 32764, and negatives below -8191 (unsigned under 57345) become 98308, which
		// is -32764 in 17 bits.
		if ((num & -32768) == 0)
		{
			int num8;
			if (num <= 8191)
			{
				num8 = num << 2;
			}
			else
			{
				num8 = 32764;
			}
			num7 = num8;
		}
		else
		{
			int num10;
			if (num >= 57345)
			{
				int num9 = num & 32767;
				num10 = num9 << 2;
			}
			else
			{
				num10 = 98308;
			}
			num7 = num10;
		}
		int num11;
		// When pk0 and pk1 agree, the scaled a1 is negated. Then +16384, or -16384 (114688), is
		// added depending on whether pk0 and pk2 agree.
		if (num5 != 0)
		{
			num11 = num7;
		}
		else
		{
			num11 = -num7 & 131071;
		}
		int num13;
		if (num6 != 0)
		{
			num13 = 114688;
		}
		else
		{
			num13 = 16384;
		}
		int num14 = num13;
		int num15 = num11 + num14 & 131071;
		int num17;
		if (*sigpk == 1)
		{
			num17 = 0;
		}
		else
		{
			int num16;
			// The 17-bit sum is shifted down by 7. When bit 16 was set, 64512 fills bits 10 to 15,
			// giving a 16-bit two's complement step.
			if ((num15 & -65536) != 0)
			{
				num16 = (num15 >> 7) + 64512;
			}
			else
			{
				num16 = num15 >> 7;
			}
			num17 = num16;
		}
		int num18 = num17;
		int num19;
		// Leak term -(a2>>7) in 16 bits. For a negative a2, 512 - (a2>>7) corrects for the
		// unsigned shift, as in G726_upa1.
		if ((num2 & -32768) == 0)
		{
			num19 = -(num3 >> 7) & 65535;
		}
		else
		{
			num19 = 512 - (num3 >> 7) & 65535;
		}
		*a2t = (short)((num19 + num18 & 65535) + num3);
	}

	/// <summary>
	/// bp = b - b/256 + g. g is +128 when u is 0, -128 (65408) when u is nonzero, and 0 when the
	/// magnitude of dq is zero. Example: b=0, u=0 and a nonzero dq give 128.
	/// </summary>
	internal static unsafe void G726_upb(short* u, short* b, short* dq, short* bp)
	{
		int num = (int)((ushort)(*b));
		int num3;
		if ((*dq & 32767) == 0)
		{
			num3 = 0;
		}
		else
		{
			int num2;
			if (*u != 0)
			{
				num2 = 65408;
			}
			else
			{
				num2 = 128;
			}
			num3 = num2;
		}
		int num4;
		if ((num & -32768) == 0)
		{
			num4 = -(num >> 8) & 65535;
		}
		else
		{
			num4 = 256 - (num >> 8) & 65535;
		}
		*bp = (short)((num4 + num3 & 65535) + num);
	}

	/// <summary>
	/// u is 1 when the sign bit of dq (bit 15) differs from the sign bit of the float-format dqn
	/// (bit 10). The shift is not masked, so dqn must hold only the 11 bits that G726_floata
	/// produces.
	/// </summary>
	internal static unsafe void G726_xor(short* dqn, short* dq, short* u)
	{
		*u = (short)((*dq >> 15) & 1 ^ *dqn >> 10);
	}

	/// <summary>
	/// tdp is 1 only when a2p read as unsigned lies in 32768..53759, that is, a signed a2p of
	/// -11777 or lower. Smaller unsigned values make the subtraction negative, and the uint cast
	/// turns that into a huge number, giving 0. Example: 53248, the floor set by G726_limc, gives
	/// 1.
	/// </summary>
	internal static unsafe void G726_tone(short* a2p, short* tdp)
	{
		int num;
		if ((uint)((ushort)(*a2p) - 32768) > 20991U)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		int num2 = num;
		*tdp = (short)num2;
	}

	/// <summary>
	/// Builds a threshold from yl: exponent yl&gt;&gt;15, and a five-bit mantissa from bits 10 to
	/// 14 with its leading 32 restored; exponents above 9 use 31744. tr is 1 only when td is 1 and
	/// the magnitude of dq exceeds three quarters of that value. Example: yl=34816 gives
	/// (2+32)&lt;&lt;1 = 68 and a cut of 51.
	/// </summary>
	internal static unsafe void G726_trans(short* td, int* yl, short* dq, short* tr)
	{
		short num = (short)(*dq & 32767);
		int num2 = *yl;
		short num3 = (short)(num2 >> 15);
		int num4;
		if (num3 > 9)
		{
			num4 = 31744;
		}
		else
		{
			num4 = (((num2 >> 10) & 31) + 32 << (int)num3);
		}
		int num5;
		if (num > (num4 >> 1) + num4 >> 1 && *td == 1)
		{
			num5 = 1;
		}
		else
		{
			num5 = 0;
		}
		*tr = (short)num5;
	}

	/// <summary>
	/// Encodes a 16-bit linear sr into an 8-bit logarithmic code, the opposite direction of
	/// G726_expand. The magnitude is clipped to 8158 and biased by 1, then placed in one of eight
	/// segments whose upper bounds are 31, 95, 223, 479, 991, 2015, 4063 and 8159. Negatives add 8
	/// to the segment, and all bits are inverted at the end.
	/// </summary>
	internal static unsafe void G726_compress(short* sr, short* sp)
	{
		short num = *sr;
		short num2 = (short)(num >> 15);
		short num3 = num;
		int num4;
		if (num2 == 0)
		{
			num4 = num3;
		}
		else
		{
			num4 = -num3 & 32767;
		}
		short num5 = (short)num4;
		if (num5 > 8158)
		{
			num5 = 8158;
		}
		num5 = (short)(num5 + 1);
		short num6 = 0;
		short num7 = 31;
		// Example: sr=100 gives 101, which passes 31 and 95 but fits under 223, so the segment is
		// 2. The offset 101-95-1 = 5 divided by 8 gives step 0, so the code is 32 XOR 255 = 223.
		// sr=0 gives 255, which G726_expand maps back to 0.
		if (num5 > 31)
		{
			num6 = 1;
			short num8;
			do
			{
				num8 = num7;
				num7 = (short)((1 << num6 + 5) + num7);
				if (num5 <= num7)
				{
					break;
				}
				num6 = (short)(num6 + 1);
			}
			while (num6 <= 8);
			num5 = (short)(num5 - num8 - 1);
		}
		num5 = (short)(num5 / (1 << num6 + 1));
		int num9;
		if (num2 == 0)
		{
			num9 = num6 * 16 + num5;
		}
		else
		{
			num9 = (num6 + 8) * 16 + num5;
		}
		*sp = (short)((short)num9 ^ 255);
	}

	/// <summary>
	/// Nudges the 8-bit code sp by at most one step so that it agrees with the 4-bit code i. i is
	/// first put in monotonic order (0..7 become 8..15, 8..15 become 0..7). dlnx is requantized in
	/// that same order, mirrored when dsx is set, with 8 folded to 7. Equal orders leave sp
	/// unchanged.
	/// </summary>
	internal static unsafe void G726_sync(short* i, short* sp, short* dlnx, short* dsx, short* sd)
	{
		short num = *i;
		short num2;
		if ((num & -8) == 0)
		{
			int num3 = num + 8;
			num2 = (short)num3;
		}
		else
		{
			int num3 = num & 7;
			num2 = (short)num3;
		}
		short num5;
		short num7 = *dlnx;
		if (num7 >= 3972)
		{
			num5 = 9;
		}
		else if (num7 >= 2048)
		{
			num5 = 7;
		}
		else if (num7 >= 400)
		{
			num5 = 15;
		}
		else if (num7 >= 349)
		{
			num5 = 14;
		}
		else if (num7 >= 300)
		{
			num5 = 13;
		}
		else if (num7 >= 246)
		{
			num5 = 12;
		}
		else if (num7 >= 178)
		{
			num5 = 11;
		}
		else
		{
			short num6;
			if (num7 >= 80)
			{
				num6 = 10;
			}
			else
			{
				num6 = 9;
			}
			num5 = num6;
		}
		if (*dsx != 0)
		{
			num5 = (short)(15 - num5);
		}
		if (num5 == 8)
		{
			num5 = 7;
		}
		short num8 = *sp;
		short num10 = (short)((short)(num8 & 128) >> 7);
		short num9 = (short)(num8 & 127);
		// The code is a sign bit (bit 7) plus a seven-bit field. Steps past 0 or 127 stop or cross
		// to the other sign instead of wrapping. Example: with the sign bit set and the field at
		// 127, an upward step gives sign 0 and field 126.
		if (num5 > num2)
		{
			if (num10 == 1)
			{
				if (num9 == 127)
				{
					num10 = 0;
					num9 = 126;
				}
				else
				{
					num9 += 1;
				}
			}
			else if (num10 == 0 && num9 != 0)
			{
				num9 -= 1;
			}
		}
		else if (num5 < num2)
		{
			if (num10 == 1)
			{
				if (num9 != 0)
				{
					num9 -= 1;
				}
			}
			else if (num10 == 0)
			{
				if (num9 == 127)
				{
					num10 = 1;
				}
				else
				{
					num9 += 1;
				}
			}
		}
		*sd = ((short)(num10 * 128 + num9));
	}

	/// <summary>
	/// Writes the starting state by raw byte offsets. Most 16-bit fields become zero. The short at
	/// +38 becomes 544 and the int at +48 becomes 34816, which is 544&lt;&lt;6, so the two start
	/// equal in their fixed-point scales. The fields at +2 and +20 to +28 get 32, the float form of
	/// zero.
	/// </summary>
	internal static unsafe void g726_reset_state(G726_state* state)
	{
		*(short*)((byte*)state + 4) = 0;
		*(short*)((byte*)state + 6) = 0;
		*(short*)((byte*)state + 8) = 0;
		*(short*)((byte*)state + 10) = 0;
		*(short*)((byte*)state + 12) = 0;
		*(short*)((byte*)state + 14) = 0;
		*(short*)((byte*)state + 16) = 0;
		*(short*)((byte*)state + 18) = 0;
		*(short*)((byte*)state + 32) = 0;
		*(short*)((byte*)state + 34) = 0;
		*(short*)((byte*)state + 36) = 0;
		*(short*)((byte*)state + 40) = 0;
		*(short*)((byte*)state + 44) = 0;
		*(short*)((byte*)state + 38) = 544;
		*(int*)((byte*)state + 48) = 34816;
		*(short*)((byte*)state + 2) = 32;
		*(short*)((byte*)state + 28) = 32;
		*(short*)((byte*)state + 26) = 32;
		*(short*)((byte*)state + 24) = 32;
		*(short*)((byte*)state + 22) = 32;
		*(short*)((byte*)state + 20) = 32;
	}

	/// <summary>
	/// GetTypeInfoCount, GetTypeInfo and GetIDsOfNames all return the same fixed negative HRESULT
	/// and never write their out parameters, so callers must not read *d, *ppTInfo or rgDispId
	/// after a call.
	/// </summary>
	internal static unsafe int GetTypeInfoCount(CDeviceEvents* b, uint* d)
	{
		return -2147467263;
	}

	internal static unsafe int GetTypeInfo(CDeviceEvents* b, uint iTInfo, uint lcid, ITypeInfo** ppTInfo)
	{
		return -2147467263;
	}

	internal static unsafe int GetIDsOfNames(CDeviceEvents* b, _GUID* riid, char** rgszNames, uint cNames, uint lcid, int* rgDispId)
	{
		return -2147467263;
	}

	/// <summary>
	/// Empty, so no control values move between the dialog and the object.
	/// </summary>
	internal static unsafe void DoDataExchange(CMixerHook* b, CDataExchange* pDX)
	{
	}

	internal static unsafe AFX_MSGMAP* GetMessageMap(CMixerHook* b)
	{
		return Module1.aug();
	}

	/// <summary>
	/// The int at byte 156 is the hook flag; EnableHook and DisableHook only set it to 1 or 0, and
	/// nothing else changes.
	/// </summary>
	internal static unsafe void EnableHook(CMixerHook* b)
	{
		*(int*)((byte*)b + 156) = 1;
	}

	internal static unsafe void DisableHook(CMixerHook* b)
	{
		*(int*)((byte*)b + 156) = 0;
	}

	/// <summary>
	/// Atomically increments the count at byte 4 and returns the new value, so concurrent callers
	/// each see a distinct count.
	/// </summary>
	internal static unsafe uint AddRef(ATL.ed* b)
	{
		return (uint)Module1.InterlockedIncrement((int*)((byte*)b + 4));
	}

	/// <summary>
	/// Passes the template ID as a pointer whose value is the ID truncated to 16 bits, the Windows
	/// convention for naming a resource by number. Higher bits of nIDTemplate are lost.
	/// </summary>
	internal static unsafe int DialogCreate(CDialog* b, uint nIDTemplate, CWnd* pParentWnd)
	{
		return Module1.DialogCreate(b, (sbyte*)(ushort)nIDTemplate, pParentWnd);
	}

	/// <summary>
	/// The window handle is read from byte 32 of the CWnd. EnableWnd and DisableWnd ignore the
	/// previous-state result of EnableWindow.
	/// </summary>
	internal static unsafe void EnableWnd(CWnd* b)
	{
		Module1.EnableWindow(*(HWND__**)((byte*)b + 32), 1);
	}

	internal static unsafe void DisableWnd(CWnd* b)
	{
		Module1.EnableWindow(*(HWND__**)((byte*)b + 32), 0);
	}

	/// <summary>
	/// Dump, AssertValid and Serialize are empty, so dumping, validating or archiving these objects
	/// has no effect.
	/// </summary>
	internal static unsafe void Dump(CObject* b, CDumpContext* dc)
	{
	}

	internal static unsafe void AssertValid(CObject* b)
	{
	}

	internal static unsafe void Serialize(CObject* b, CArchive* ar)
	{
	}

	/// <summary>
	/// ModuleUnlock and ModuleLock return the fixed values 0 and 1, not a resulting lock count; the
	/// count is kept by the MFC OLE lock calls.
	/// </summary>
	internal static unsafe int ModuleUnlock(CComPktDrvModule* b)
	{
		Module1.AfxOleUnlockApp();
		return 0;
	}

	internal static unsafe int ModuleLock(CComPktDrvModule* b)
	{
		Module1.AfxOleLockApp();
		return 1;
	}

	/// <summary>
	/// Converts lazily. The first call turns the wide BSTR at offset 0 of the shared data block
	/// into an ANSI copy cached at offset 4, and later calls return that cache. The cache is freed
	/// with the block in BstrDataRelease, so the caller must neither free the result nor use it
	/// after the last release. Null data gives null.
	/// </summary>
	internal static unsafe sbyte* BstrToAnsi(_bstr_t* b)
	{
		_bstr_t.Data_t* data = *(_bstr_t.Data_t**)b;
		sbyte* result;
		if (data != null)
		{
			if (*(sbyte**)((byte*)data + 4) == null)
			{
				*(sbyte**)((byte*)data + 4) = Module1.ConvertBSTRToString(*(char**)data);
			}
			result = *(sbyte**)((byte*)data + 4);
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Extracts a 16-bit code from HRESULTs in 0x80040200..0x8004FFFF by subtracting 0x80040200
	/// (adding 2147220992 wraps to that). Anything outside the range gives 0. Example: 0x80040201
	/// gives 1, and 0x80004005 gives 0.
	/// </summary>
	internal static unsafe ushort ComErrorWCode(_com_error* b)
	{
		int hr = *(int*)((byte*)b + 4);
		int num;
		if ((uint)(hr + 2147220992) <= 65023U)
		{
			num = (ushort)(hr + 2147220992);
		}
		else
		{
			num = 0;
		}
		return (ushort)num;
	}

	/// <summary>
	/// Same lazy conversion as BstrToAnsi; both read and fill the same cached field, so either one
	/// sees a copy made by the other.
	/// </summary>
	internal static unsafe sbyte* BstrToAnsiConst(_bstr_t* b)
	{
		_bstr_t.Data_t* data = *(_bstr_t.Data_t**)b;
		sbyte* result;
		if (data != null)
		{
			if (*(sbyte**)((byte*)data + 4) == null)
			{
				*(sbyte**)((byte*)data + 4) = Module1.ConvertBSTRToString(*(char**)data);
			}
			result = *(sbyte**)((byte*)data + 4);
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Shares the source's data block instead of copying it. The target's old block is released
	/// first, then the pointer is copied and the count at +8 incremented. The b != s test stops
	/// self-assignment from releasing the block before re-adding it.
	/// </summary>
	internal static unsafe _bstr_t* BstrAssign(_bstr_t* b, _bstr_t* s)
	{
		if (b != s)
		{
			_bstr_t.Data_t* data = *(_bstr_t.Data_t**)b;
			if (data != null)
			{
				Module1.BstrDataRelease(data);
				*(_bstr_t.Data_t**)b = null;
			}
			_bstr_t.Data_t* source = *(_bstr_t.Data_t**)s;
			*(_bstr_t.Data_t**)b = source;
			if (source != null)
			{
				Module1.InterlockedIncrement((int*)((byte*)source + 8));
			}
		}
		return b;
	}

	/// <summary>
	/// Drops one reference. At zero it frees the wide string with SysFreeString, the cached ANSI
	/// copy with array delete, and the block with delete. It returns the new count, so 0 means the
	/// block no longer exists.
	/// </summary>
	internal static unsafe uint BstrDataRelease(_bstr_t.Data_t* b)
	{
		uint num = (uint)Module1.InterlockedDecrement((int*)((byte*)b + 8));
		if (num == 0U && b != null)
		{
			char* wide = *(char**)b;
			if (wide != null)
			{
				Module1.SysFreeString(wide);
			}
			sbyte* ansi = *(sbyte**)((byte*)b + 4);
			if (ansi != null)
			{
				Module1.OperatorDeleteArray(ansi);
			}
			Module1.delete(b);
		}
		return num;
	}

	/// <summary>
	/// Releases the shared block and nulls the pointer, so a repeated call finds null and does
	/// nothing.
	/// </summary>
	internal static unsafe void BstrFree(_bstr_t* b)
	{
		_bstr_t.Data_t* data = *(_bstr_t.Data_t**)b;
		if (data != null)
		{
			Module1.BstrDataRelease(data);
			*(_bstr_t.Data_t**)b = null;
		}
	}

	/// <summary>
	/// The critical section sits at +4 and its initialized flag in the byte just after it. The flag
	/// is cleared before DeleteCriticalSection, so a second call deletes nothing.
	/// </summary>
	internal static unsafe void CritSecHolderTerm(ATL.ea* b)
	{
		_RTL_CRITICAL_SECTION* section = (_RTL_CRITICAL_SECTION*)((byte*)b + 4);
		byte* initialized = (byte*)section + 24;
		if (*initialized != 0)
		{
			*initialized = 0;
			Module1.DeleteCriticalSection(section);
		}
	}

	/// <summary>
	/// Compares the four 32-bit words of the GUID with fixed constants, which needs no second GUID
	/// pointer; it returns 1 or 0.
	/// </summary>
	internal static unsafe int IsEqualUnknown(_GUID* rguid1)
	{
		int num;
		if (*(int*)rguid1 == 0 && *(int*)((byte*)rguid1 + 4) == 0 && *(int*)((byte*)rguid1 + 8) == 192 && *(int*)((byte*)rguid1 + 12) == 1174405120)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num;
	}

	/// <summary>
	/// Compares the 16 bytes as four 32-bit words, stopping at the first mismatch; it returns 1 or
	/// 0.
	/// </summary>
	internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		int num;
		if (*(int*)rguid1 == *(int*)rguid2 && *(int*)((byte*)rguid1 + 4) == *(int*)((byte*)rguid2 + 4) && *(int*)((byte*)rguid1 + 8) == *(int*)((byte*)rguid2 + 8) && *(int*)((byte*)rguid1 + 12) == *(int*)((byte*)rguid2 + 12))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num;
	}

	/// <summary>
	/// Leaves the critical section pointed to at offset 0 only while the locked flag at +4 is set,
	/// then clears the flag, so a second call does nothing.
	/// </summary>
	internal static unsafe void CritSecLockUnlock(ATL.fa* b)
	{
		if (*((byte*)b + 4) != 0)
		{
			Module1.LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)b);
			*((byte*)b + 4) = 0;
		}
	}

	/// <summary>
	/// Layout shared by the array helpers: element pointer at +0, count at +4, capacity at +8, with
	/// 4-byte elements. Negative or out-of-range indexes return 0 and change nothing.
	/// </summary>
	internal static unsafe int ArrayRemoveAt(ATL.fb* b, int nIndex)
	{
		if (nIndex >= 0)
		{
			int count = *(int*)((byte*)b + 4);
			if (nIndex < count)
			{
				// Example: count 5 and nIndex 1 give a 16-byte span from slot 1, and 12 bytes
				// (slots 2 to 4) move down one slot. Removing the last element needs no move.
				if (nIndex != count - 1)
				{
					uint size = (uint)((count - nIndex) * 4);
					byte* dest = *(byte**)b + nIndex * 4;
					int error = Module1.memmove_s(dest, size, dest + 4, size - 4U);
					// memmove_s result 12 becomes a memory exception, and any other nonzero result
					// except 80 an invalid-argument exception; 80 is treated like success. Both
					// throws leave the method, so the count is only reduced after the move.
					if (error != 0 && error != 80)
					{
						if (error == 12)
						{
							Module1.AfxThrowMemoryException();
						}
						Module1.AfxThrowInvalidArgException();
					}
				}
				*(int*)((byte*)b + 4) = *(int*)((byte*)b + 4) - 1;
				return 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Frees the element buffer and zeroes both count and capacity, so the next ArrayAdd starts
	/// again from a capacity of 1.
	/// </summary>
	internal static unsafe void ArrayRemoveAll(ATL.fb* b)
	{
		void* data = *(void**)b;
		if (data != null)
		{
			Module1.free(data);
			*(void**)b = null;
		}
		*(int*)((byte*)b + 4) = 0;
		*(int*)((byte*)b + 8) = 0;
	}

	/// <summary>
	/// An out-of-range index raises a structured exception with flag 1 (noncontinuable) rather than
	/// returning a bad slot pointer.
	/// </summary>
	internal static unsafe ATL._QIThunk** ArrayGetAt(ATL.fb* b, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((byte*)b + 4))
		{
			return (ATL._QIThunk**)(*(byte**)b + nIndex * 4);
		}
		Module1.RaiseException(3221225612U, 1U, 0U, null);
		return null;
	}

	internal static unsafe void ArrayDestroyElement(void* b, ATL._QIThunk** d)
	{
	}

	/// <summary>
	/// Stores *t in slot nIndex with no bounds check, so ArrayAdd makes room first. The finally
	/// calls ArrayDestroyElement only if the store did not finish, and that routine is empty.
	/// </summary>
	internal static unsafe void ArraySetAtIndex(ATL.fb* b, int nIndex, ATL._QIThunk** t)
	{
		ATL._QIThunk** slot = (ATL._QIThunk**)(*(byte**)b + nIndex * 4);
		bool flag = false;
		try
		{
			if (slot == null)
			{
				flag = true;
				return;
			}
			*slot = *t;
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				Module1.ArrayDestroyElement(slot, slot);
			}
		}
	}

	/// <summary>
	/// Appends one element, doubling the capacity when full: 0 to 1, then 2, 4, 8 and so on.
	/// Returns 0 with the array unchanged on size overflow or allocation failure, and 1 on success.
	/// </summary>
	internal static unsafe int ArrayAdd(ATL.fb* b, ATL._QIThunk** t)
	{
		int count = *(int*)((byte*)b + 4);
		int allocated = *(int*)((byte*)b + 8);
		if (count == allocated)
		{
			byte* data = *(byte**)b;
			// If t points into the current buffer, reallocating would leave it dangling, so that
			// case throws through ThrowHresult before any growth.
			if (!((byte*)t < data) && !((byte*)t >= data + allocated * 4))
			{
				Module1.ThrowHresult(-2147467259);
			}
			int newSize;
			if (allocated == 0)
			{
				newSize = 1;
			}
			else
			{
				newSize = count << 1;
				// Caps the new capacity at 536870911 so that newSize*4 bytes still fits in 32
				// bits; a negative value means the doubling itself overflowed.
				if (newSize < 0 || (uint)newSize > 536870911U)
				{
					return 0;
				}
			}
			// _recalloc keeps the old elements and zeroes the new slots. On failure the old buffer
			// is left in place and still belongs to the array.
			ATL._QIThunk** grown = (ATL._QIThunk**)Module1._recalloc(data, (uint)newSize, 4U);
			if (grown == null)
			{
				return 0;
			}
			*(int*)((byte*)b + 8) = newSize;
			*(ATL._QIThunk***)b = grown;
		}
		Module1.ArraySetAtIndex(b, *(int*)((byte*)b + 4), t);
		*(int*)((byte*)b + 4) = *(int*)((byte*)b + 4) + 1;
		return 1;
	}

	/// <summary>
	/// Hands the module to bar, which receives it as a CAtlModule pointer.
	/// </summary>
	internal static unsafe void AtlModuleTerm(ATL.fg* b)
	{
		Module1.bar((ATL.CAtlModule*)b);
	}

	/// <summary>
	/// The lock count lives at +8. Lock and Unlock change it atomically and return the new value,
	/// while AtlModuleGetLockCount reads it without synchronization, so its result can be stale by
	/// the time it is used.
	/// </summary>
	internal static unsafe int AtlModuleLock(ATL.CAtlModule* b)
	{
		return Module1.InterlockedIncrement((int*)((byte*)b + 8));
	}

	internal static unsafe int AtlModuleUnlock(ATL.CAtlModule* b)
	{
		return Module1.InterlockedDecrement((int*)((byte*)b + 8));
	}

	internal static unsafe int AtlModuleGetLockCount(ATL.CAtlModule* b)
	{
		return *(int*)((byte*)b + 8);
	}

	/// <summary>
	/// Both D overloads return a fixed negative HRESULT without touching the registry; only the S
	/// overloads below forward to axo.
	/// </summary>
	internal static unsafe int UpdateRegistryFromResourceD(ATL.CComModule* b, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return -2147467259;
	}

	internal static unsafe int UpdateRegistryFromResourceD(ATL.CComModule* b, sbyte* lpszRes, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return -2147467259;
	}

	/// <summary>
	/// Forwards the resource ID, the register flag and the replacement map to axo, and returns its
	/// result.
	/// </summary>
	internal static unsafe int UpdateRegistryFromResourceS(ATL.CComModule* b, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return Module1.axo((ATL.CAtlModule*)b, nResID, bRegister, pMapEntries);
	}

	internal static unsafe int UpdateRegistryFromResourceS(ATL.CComModule* b, sbyte* lpszRes, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return Module1.axo((ATL.CAtlModule*)b, lpszRes, bRegister, pMapEntries);
	}

	/// <summary>
	/// Refuses every interface with a fixed negative HRESULT and leaves *h unwritten. The AddRef
	/// and Release below return the constants 1 and 0 and keep no count, so the owner decides this
	/// object's lifetime.
	/// </summary>
	internal static unsafe int RegObjectQueryInterface(ATL.CRegObject* b, _GUID* d, void** h)
	{
		return -2147467263;
	}

	internal static unsafe uint RegObjectAddRef(ATL.CRegObject* b)
	{
		return 1U;
	}

	internal static unsafe uint RegObjectRelease(ATL.CRegObject* b)
	{
		return 0U;
	}

	/// <summary>
	/// The map keeps keys at +0 and values at +4 as parallel arrays of 4-byte entries, with one
	/// shared count at +8. Both arrays are freed and nulled, and the count is zeroed.
	/// </summary>
	internal static unsafe void MapRemoveAll(ATL.fl* b)
	{
		void* keys = *(void**)b;
		if (keys != null)
		{
			Module1.free(keys);
			*(void**)b = null;
		}
		void* values = *(void**)((byte*)b + 4);
		if (values != null)
		{
			Module1.free(values);
			*(void**)((byte*)b + 4) = null;
		}
		*(int*)((byte*)b + 8) = 0;
	}

	/// <summary>
	/// Here the critical section starts at offset 0 and its initialized flag is the byte at +24.
	/// Clearing the flag first makes a repeat call do nothing.
	/// </summary>
	internal static unsafe void AutoDeleteCritSecTerm(ATL.CComAutoDeleteCriticalSection* b)
	{
		byte* initialized = (byte*)b + 24;
		if (*initialized != 0)
		{
			*initialized = 0;
			Module1.DeleteCriticalSection((_RTL_CRITICAL_SECTION*)b);
		}
	}

	/// <summary>
	/// Holds the critical section at +16 while axy works on the vector at +4, so
	/// RegObjectFinalConstruct must have initialized that section first.
	/// </summary>
	internal static unsafe int ClearReplacements(ATL.CRegObject* b)
	{
		_RTL_CRITICAL_SECTION* section = (_RTL_CRITICAL_SECTION*)((byte*)b + 16);
		Module1.EnterCriticalSection(section);
		int result = Module1.axy((ATL.CExpansionVector*)((byte*)b + 4));
		Module1.LeaveCriticalSection(section);
		return result;
	}

	/// <summary>
	/// Initializes the critical section at +16 with spin count 0. The initialized flag is the byte
	/// 24 bytes into that section, the same layout the teardown helpers test.
	/// </summary>
	internal static unsafe int RegObjectFinalConstruct(ATL.CRegObject* b)
	{
		ATL.CComSafeDeleteCriticalSection* section = (ATL.CComSafeDeleteCriticalSection*)((byte*)b + 16);
		int result = 0;
		if (Module1.InitializeCriticalSectionAndSpinCount((_RTL_CRITICAL_SECTION*)section, 0U) == 0)
		{
			uint error = Module1.GetLastError();
			int hr;
			// Converts the Win32 error to an HRESULT the same way HresultFromWin32 does. Only a
			// negative HRESULT returns before the flag is set. Example: error 8 becomes
			// 0x80070008.
			if ((int)error <= 0)
			{
				hr = (int)error;
			}
			else
			{
				hr = (int)(error & 65535U) | -2147024896;
			}
			result = hr;
			if (hr < 0)
			{
				return result;
			}
		}
		*((byte*)section + 24) = 1;
		return result;
	}

	/// <summary>
	/// Copies a wide string including its terminator. maxSize counts characters and is doubled into
	/// bytes, and the copy is (length+1)*2 bytes. Example: "ab" copies 6 bytes and needs a maxSize
	/// of at least 3. Returns true only when memcpy_s reports 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ocscpy_s(char* dest, uint maxSize, char* src)
	{
		int num = Module1.lstrlenW(src);
		return Module1.memcpy_s(dest, maxSize << 1, src, (uint)(num * 2 + 2)) == 0;
	}

	/// <summary>
	/// AutoVectorFreeA and AutoVectorFreeW release with array delete and null the pointer, so a
	/// second call passes null.
	/// </summary>
	internal static unsafe void AutoVectorFreeA(ATL.fq* b)
	{
		Module1.OperatorDeleteArray(*(void**)b);
		*(void**)b = null;
	}

	internal static unsafe void AutoVectorFreeW(ATL.fr* b)
	{
		Module1.OperatorDeleteArray(*(void**)b);
		*(void**)b = null;
	}

	/// <summary>
	/// MapDestroyKey and MapDestroyValue are empty, so the map never frees the strings its entries
	/// point to; MapRemoveAll frees only the two arrays.
	/// </summary>
	internal static unsafe void MapDestroyKey(void* b, sbyte** d)
	{
	}

	internal static unsafe void MapDestroyValue(void* b, char** d)
	{
	}

	/// <summary>
	/// Writes the key and value at the same index of both parallel arrays, each with its own
	/// finally that would call the empty destroy routine. There is no bounds check, so MapAdd grows
	/// both arrays first.
	/// </summary>
	internal static unsafe void MapSetAtIndex(ATL.fl* b, int nIndex, sbyte** key, char** val)
	{
		int offset = nIndex * 4;
		sbyte** keySlot = (sbyte**)(*(byte**)b + offset);
		bool keyDone = false;
		try
		{
			if (keySlot == null)
			{
				keyDone = true;
			}
			else
			{
				*keySlot = *key;
				keyDone = true;
			}
		}
		finally
		{
			if (!keyDone)
			{
				Module1.MapDestroyKey(keySlot, keySlot);
			}
		}
		char** valueSlot = (char**)(*(byte**)((byte*)b + 4) + offset);
		bool valueDone = false;
		try
		{
			if (valueSlot == null)
			{
				valueDone = true;
			}
			else
			{
				*valueSlot = *val;
				valueDone = true;
			}
		}
		finally
		{
			if (!valueDone)
			{
				Module1.MapDestroyValue(valueSlot, valueSlot);
			}
		}
	}

	/// <summary>
	/// Grows both arrays by exactly one entry per call, so n additions cost n reallocations. The
	/// key array is stored before the value array grows. If the second _recalloc fails, 0 is
	/// returned with the larger key array kept and the count unchanged.
	/// </summary>
	internal static unsafe int MapAdd(ATL.fl* b, sbyte** key, char** val)
	{
		sbyte** keys = (sbyte**)Module1._recalloc(*(void**)b, (uint)(*(int*)((byte*)b + 8) + 1), 4U);
		if (keys == null)
		{
			return 0;
		}
		*(sbyte***)b = keys;
		char** values = (char**)Module1._recalloc(*(void**)((byte*)b + 4), (uint)(*(int*)((byte*)b + 8) + 1), 4U);
		if (values == null)
		{
			return 0;
		}
		*(char***)((byte*)b + 4) = values;
		Module1.MapSetAtIndex(b, *(int*)((byte*)b + 8), key, val);
		*(int*)((byte*)b + 8) = *(int*)((byte*)b + 8) + 1;
		return 1;
	}

	internal static unsafe void LargeBufferFreeHeap(ATL.fs* b)
	{
		Module1.free(*(void**)b);
	}

	/// <summary>
	/// The struct holds a pointer at +0 and an inline buffer from +4. Only a pointer that differs
	/// from the inline address came from malloc and is freed.
	/// </summary>
	internal static unsafe void LargeBufferFree(ATL.fs* b)
	{
		if (*(byte**)b != (byte*)b + 4)
		{
			Module1.LargeBufferFreeHeap(b);
		}
	}

	/// <summary>
	/// Values that are zero or negative as signed ints (0, and codes that already carry the high
	/// bit) pass through unchanged. Others keep their low 16 bits under the 0x80070000 prefix.
	/// Example: error 5 gives 0x80070005.
	/// </summary>
	internal static int HresultFromLastError()
	{
		uint lastError = Module1.GetLastError();
		uint num;
		if ((int)lastError <= 0)
		{
			num = lastError;
		}
		else
		{
			num = ((lastError & 65535U) | 2147942400U);
		}
		return (int)num;
	}

	/// <summary>
	/// A malloc failure goes to ThrowHresult with the value it maps to an MFC memory exception. The
	/// throw leaves the method, so the store below never writes null.
	/// </summary>
	internal static unsafe void LargeBufferAllocateHeap(ATL.fs* b, uint nBytes)
	{
		sbyte* ptr = (sbyte*)Module1.malloc(nBytes);
		if (ptr == null)
		{
			Module1.ThrowHresult(-2147024882);
		}
		*(sbyte**)b = ptr;
	}

	/// <summary>
	/// Requests of up to 1024 elements use the inline buffer at +4, and larger ones go to the heap.
	/// The chosen pointer is stored at +0, which LargeBufferFree compares with the inline address.
	/// nElements is passed to malloc directly as a byte count.
	/// </summary>
	internal static unsafe sbyte* LargeBufferAllocate(ATL.fs* b, uint nElements)
	{
		uint num = nElements;
		if (num > 1024U)
		{
			Module1.LargeBufferAllocateHeap(b, num);
		}
		else
		{
			*(sbyte**)b = (sbyte*)((byte*)b + 4);
		}
		return *(sbyte**)b;
	}

	/// <summary>
	/// Layout: current length at +0, capacity at +4, CoTaskMem buffer at +8. Requests below 100
	/// become 1000, so 50 gives 1000 and 200 stays 200. If the allocation fails, the pointer is
	/// null but the capacity still records nInitial.
	/// </summary>
	internal static unsafe ATL.CRegParser.CParseBuffer* ParseBufferInit(ATL.CRegParser.CParseBuffer* b, int nInitial)
	{
		if (nInitial < 100)
		{
			nInitial = 1000;
		}
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = nInitial;
		sbyte* buffer = (sbyte*)Module1.CoTaskMemAlloc((uint)nInitial);
		*(sbyte**)((byte*)b + 8) = buffer;
		if (buffer != null)
		{
			*buffer = 0;
		}
		return b;
	}

	/// <summary>
	/// Frees only the buffer at +8; the length and capacity fields keep their old values.
	/// </summary>
	internal static unsafe void ParseBufferTerm(ATL.CRegParser.CParseBuffer* b)
	{
		Module1.CoTaskMemFree(*(void**)((byte*)b + 8));
	}

	/// <summary>
	/// Searches with _mbsstr, so double-byte characters are matched as whole characters rather than
	/// as single bytes.
	/// </summary>
	internal static unsafe sbyte* _tcsstr(sbyte* _S, sbyte* _P)
	{
		return (sbyte*)Module1._mbsstr((byte*)_S, (byte*)_P);
	}

	/// <summary>
	/// Multiplies in 64 bits and returns null when the byte count does not fit in 32 bits, leaving
	/// pvMemory in place and still owned by the caller. Example: 65536 by 65536 is 4294967296 and
	/// gives null; 1000 by 4 reallocates to 4000 bytes.
	/// </summary>
	internal static unsafe void* CoTaskReallocArray(void* pvMemory, uint nCount, uint nSize)
	{
		ulong total = (ulong)nCount * (ulong)nSize;
		if (total > 4294967295UL)
		{
			return null;
		}
		return Module1.CoTaskMemRealloc(pvMemory, (uint)total);
	}

	/// <summary>
	/// Same error mapping as ArrayRemoveAt: 0 and 80 return normally, 12 throws a memory exception,
	/// and anything else an invalid-argument exception.
	/// </summary>
	internal static unsafe void CheckedMemcpy(void* _S1, uint _S1max, void* _S2, uint _N)
	{
		int error = Module1.memcpy_s(_S1, _S1max, _S2, _N);
		if (error != 0 && error != 80)
		{
			if (error == 12)
			{
				Module1.AfxThrowMemoryException();
			}
			Module1.AfxThrowInvalidArgException();
		}
	}

	/// <summary>
	/// Measures one character with CharNextA (1 byte, or 2 after a lead byte), so ayx receives a
	/// whole character and never half of a pair.
	/// </summary>
	internal static unsafe int ParseBufferAddChar(ATL.CRegParser.CParseBuffer* b, sbyte* pch)
	{
		int length = (int)(Module1.CharNextA(pch) - pch);
		return Module1.ayx(b, pch, length);
	}

	/// <summary>
	/// Steps with CharNextA so that a trail byte of a double-byte character is never compared with
	/// ch. Returns the first match, or null for a null string, no match, or ch of 0, because the
	/// loop stops at the terminator.
	/// </summary>
	internal static unsafe sbyte* FindChar(sbyte* lpsz, sbyte ch)
	{
		if (lpsz == null)
		{
			return null;
		}
		while (*lpsz != 0)
		{
			if (*lpsz == ch)
			{
				return lpsz;
			}
			lpsz = Module1.CharNextA(lpsz);
		}
		return null;
	}

	/// <summary>
	/// A null value returns 13 without calling the registry. The stored size includes the
	/// terminator, so "abc" is written as 4 bytes; the key handle is read from offset 0.
	/// </summary>
	internal static unsafe int RegKeySetStringValue(ATL.CRegKey* b, sbyte* pszValueName, sbyte* pszValue, uint dwType)
	{
		if (pszValue == null)
		{
			return 13;
		}
		return Module1.RegSetValueExA(*(HKEY__**)b, pszValueName, 0U, dwType, (byte*)pszValue, (uint)(Module1.lstrlenA(pszValue) + 1));
	}

	internal static unsafe void CharBufferFreeHeap(ATL.fv* b)
	{
		Module1.free(*(void**)b);
	}

	internal static unsafe void CharBufferFree(ATL.fv* b)
	{
		if (*(byte**)b != (byte*)b + 4)
		{
			Module1.CharBufferFreeHeap(b);
		}
	}

	internal static unsafe void CharBufferAllocateHeap(ATL.fv* b, uint nBytes)
	{
		sbyte* ptr = (sbyte*)Module1.malloc(nBytes);
		if (ptr == null)
		{
			Module1.ThrowHresult(-2147024882);
		}
		*(sbyte**)b = ptr;
	}

	/// <summary>
	/// Same inline-or-heap scheme as LargeBufferAllocate, with a 256-element limit. CharBufferFree
	/// compares the stored pointer with the inline address at +4 to decide whether to free it.
	/// </summary>
	internal static unsafe sbyte* CharBufferAllocate(ATL.fv* b, uint nElements)
	{
		uint num = nElements;
		if (num > 256U)
		{
			Module1.CharBufferAllocateHeap(b, num);
		}
		else
		{
			*(sbyte**)b = (sbyte*)((byte*)b + 4);
		}
		return *(sbyte**)b;
	}

	/// <summary>
	/// Writes type 7 with a size covering every string, its terminator and the closing empty
	/// string. The loop adds each length+1 and stops after the empty string (length 1). Example:
	/// "a\0bc\0\0" gives 2+3+1 = 6 bytes. A null value returns 13.
	/// </summary>
	internal static unsafe int RegKeySetMultiStringValue(ATL.CRegKey* b, sbyte* pszValueName, sbyte* pszValue)
	{
		if (pszValue == null)
		{
			return 13;
		}
		uint length;
		sbyte* current = pszValue;
		uint total = 0U;
		do
		{
			length = (uint)(Module1.lstrlenA(current) + 1);
			current += length;
			total += length;
		}
		while (length != 1U);
		return Module1.RegSetValueExA(*(HKEY__**)b, pszValueName, 0U, 7U, (byte*)pszValue, total);
	}

	/// <summary>
	/// Multiplies in 64 bits and accepts the product only if adding 2^31 leaves it within
	/// 0..2^32-1. Example: 65536*32768 = 2^31 fails and leaves *piResult untouched, while
	/// -65536*32768 = -2^31 fits.
	/// </summary>
	internal static unsafe int MultiplyChecked(int* piResult, int iLeft, int iRight)
	{
		long product = (long)iLeft * (long)iRight;
		if ((ulong)(product + 2147483648L) <= 4294967295UL)
		{
			*piResult = (int)product;
			return 0;
		}
		return -2147024362;
	}

	/// <summary>
	/// Checks the headroom before adding, so no wrap occurs. Example: 4294967295 plus 1 fails and
	/// leaves *ptResult untouched, while 10 plus 20 stores 30.
	/// </summary>
	internal static unsafe int AddChecked(uint* ptResult, uint tLeft, uint tRight)
	{
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*ptResult = tLeft + tRight;
		return 0;
	}

	/// <summary>
	/// Each block gets an 8-byte header linked at the head of the list rooted at offset 0 of b, so
	/// every block stays reachable from b. The caller receives the address just past the header. A
	/// size overflow throws, while a failed malloc returns null.
	/// </summary>
	internal static unsafe void* SafeAllocate(ATL._ATL_SAFE_ALLOCA_IMPL.fw* b, uint nRequestedSize)
	{
		uint num = 0U;
		if (uint.MaxValue - nRequestedSize >= 8U)
		{
			num = nRequestedSize + 8U;
		}
		else
		{
			Module1.ThrowHresult(-2147024362);
		}
		ATL._ATL_SAFE_ALLOCA_IMPL.fw.CAtlSafeAllocBufferNode* ptr = (ATL._ATL_SAFE_ALLOCA_IMPL.fw.CAtlSafeAllocBufferNode*)Module1.malloc(num);
		if (ptr == null)
		{
			return null;
		}
		*(void**)ptr = *(void**)b;
		*(void**)b = ptr;
		return (byte*)ptr + 8;
	}

	internal static unsafe void ByteBufferFreeHeap(ATL.fx* b)
	{
		Module1.free(*(void**)b);
	}

	internal static unsafe void ByteBufferFree(ATL.fx* b)
	{
		if (*(byte**)b != (byte*)b + 4)
		{
			Module1.ByteBufferFreeHeap(b);
		}
	}

	internal static unsafe void ByteBufferAllocateHeap(ATL.fx* b, uint nBytes)
	{
		byte* ptr = (byte*)Module1.malloc(nBytes);
		if (ptr == null)
		{
			Module1.ThrowHresult(-2147024882);
		}
		*(byte**)b = ptr;
	}

	/// <summary>
	/// Never returns. The value -2147024882 becomes an MFC memory exception, and any other value an
	/// OLE exception. The heap allocators depend on this to skip their store after a failed malloc.
	/// </summary>
	internal static void ThrowHresult(int hr)
	{
		if (hr == -2147024882)
		{
			Module1.AfxThrowMemoryException();
		}
		Module1.AfxThrowOleException(hr);
	}

	internal static unsafe byte* ByteBufferAllocate(ATL.fx* b, uint nElements)
	{
		uint num = nElements;
		if (num > 256U)
		{
			Module1.ByteBufferAllocateHeap(b, num);
		}
		else
		{
			*(byte**)b = (byte*)b + 4;
		}
		return *(byte**)b;
	}

	/// <summary>
	/// '0'..'9' map to 0..9, and 'A'..'F' and 'a'..'f' to 10..15 (65-55 and 97-87 are both 10).
	/// Anything else also returns 0, so a bad character cannot be told apart from '0'.
	/// </summary>
	internal static byte HexDigitValue(sbyte ch)
	{
		if (ch >= 48 && ch <= 57)
		{
			return (byte)(ch - 48);
		}
		if (ch >= 65 && ch <= 70)
		{
			return (byte)(ch - 55);
		}
		if (ch >= 97 && ch <= 102)
		{
			return (byte)(ch - 87);
		}
		return 0;
	}

	/// <summary>
	/// Returns 0 or 80 from _mbsnbcpy_s. Other results throw: 12 as a memory exception, the rest as
	/// invalid-argument exceptions, so the final return 0 is never reached.
	/// </summary>
	internal static unsafe int CheckedMbsnbcpy(sbyte* _Dest, uint _SizeInChars, sbyte* _Source, uint _Count)
	{
		int num = Module1._mbsnbcpy_s((byte*)_Dest, _SizeInChars, (byte*)_Source, _Count);
		if (num == 0 || num == 80)
		{
			return num;
		}
		if (num == 12)
		{
			Module1.AfxThrowMemoryException();
		}
		Module1.AfxThrowInvalidArgException();
		return 0;
	}

	/// <summary>
	/// Closes the handle at +0 if present and returns the RegCloseKey result, or 0 when there was
	/// nothing to close. The field at +4 is zeroed either way; RegKeyTerm does the same but
	/// discards the result.
	/// </summary>
	internal static unsafe int RegKeyClose(ATL.CRegKey* b)
	{
		int num = 0;
		HKEY__* key = *(HKEY__**)b;
		if (key != null)
		{
			num = Module1.RegCloseKey(key);
			*(HKEY__**)b = null;
		}
		*(int*)((byte*)b + 4) = 0;
		return num;
	}

	internal static unsafe void RegKeyTerm(ATL.CRegKey* b)
	{
		HKEY__* key = *(HKEY__**)b;
		if (key != null)
		{
			Module1.RegCloseKey(key);
			*(HKEY__**)b = null;
		}
		*(int*)((byte*)b + 4) = 0;
	}

	/// <summary>
	/// When the field at +8 is nonzero, the call goes to baf with that value and the key handle
	/// passed as an int; otherwise RegDeleteKeyA runs on the handle at +0.
	/// </summary>
	internal static unsafe int RegKeyDeleteSubKey(ATL.CRegKey* b, sbyte* lpszSubKey)
	{
		uint num = (uint)(*(int*)((byte*)b + 8));
		if (num != 0U)
		{
			return Module1.baf(num, *(int*)b, lpszSubKey);
		}
		return Module1.RegDeleteKeyA(*(HKEY__**)b, lpszSubKey);
	}

	/// <summary>
	/// Same mapping as HresultFromLastError, applied to a given code: values that are zero or
	/// negative as signed ints pass through, and the rest get the 0x80070000 prefix on their low 16
	/// bits. Example: 2 gives 0x80070002.
	/// </summary>
	internal static int HresultFromWin32(uint nError)
	{
		uint num;
		if ((int)nError <= 0)
		{
			num = nError;
		}
		else
		{
			num = (nError & 65535U | 2147942400U);
		}
		return (int)num;
	}

	internal static unsafe void AppTerm(CPktDLLApp* b)
	{
		Module1.WinAppDestruct((CWinApp*)b);
	}

	internal static unsafe void QueueTerm(CQueue* b)
	{
	}

	internal static unsafe CRuntimeClass* GetAppRuntimeClass()
	{
		return Module1.GetWinAppRuntimeClass();
	}

	internal static unsafe AFX_MSGMAP* GetMessageMap(CPktDLLApp* b)
	{
		return Module1.bbe();
	}

	/// <summary>
	/// Adding 255 in byte arithmetic gives bKey-1 with wraparound, so exactly 1..12 pass. 0 wraps
	/// to 255 and fails, 12 gives 11 and passes, and 13 gives 12 and fails.
	/// </summary>
	internal static int IsHotKey(byte bKey)
	{
		int num;
		if ((byte)(bKey + 255) <= 11)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num;
	}

	/// <summary>
	/// Accepts key codes 49 through 112 inclusive and returns 1 or 0.
	/// </summary>
	internal static int IsDssKey(byte bKey)
	{
		int result;
		if (bKey >= 49 && bKey <= 112)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	internal static unsafe void IgnoreKeyStatus(_STATE_STATUS_TAG* pStat)
	{
	}

	/// <summary>
	/// Skips the status only when byte 0 is 5 and byte 2 is not 2. Byte 1 holds the key, and keys
	/// 1..12 also trigger PlayDtmf. Byte 3 is set to 3 before the status is passed to
	/// LorritorSendPktResponse, so the reply carries that value.
	/// </summary>
	internal static unsafe void HandleKeyStatus(_STATE_STATUS_TAG* pStat)
	{
		if (*(byte*)pStat != 5 || *((byte*)pStat + 2) == 2)
		{
			byte bKey = *((byte*)pStat + 1);
			if (Module1.IsHotKey(bKey) != 0)
			{
				Module1.PlayDtmf(bKey);
			}
			*((sbyte*)pStat + 3) = 3;
			Module1.LorritorSendPktResponse(pStat);
		}
	}

	/// <summary>
	/// Like FormatToBuffer, this assumes a 2048-byte destination whatever the actual buffer is.
	/// </summary>
	internal static unsafe int AppendToBuffer(a.cn* _Dest, sbyte* _Source)
	{
		return Module1.strcat_s((sbyte*)_Dest, 2048U, _Source);
	}

	/// <summary>
	/// GetTimeout, GetResourceHandle and GetDefaultValue return fixed values (5000, null, 0) and
	/// never read the application object.
	/// </summary>
	internal static unsafe uint GetTimeout(CWinApp* b)
	{
		return 5000U;
	}

	internal static unsafe void* GetResourceHandle(CWinApp* b)
	{
		return null;
	}

	internal static unsafe uint GetDefaultValue(CWinApp* b)
	{
		return 0U;
	}

	/// <summary>
	/// Each HasFlag helper tests one bit of the int at +172 and returns the masked bit itself, not
	/// 1; HasFlag32 yields 32 or 0, so callers should test for nonzero.
	/// </summary>
	internal static unsafe int HasFlag32(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 32;
	}

	internal static unsafe int HasFlag16(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 16;
	}

	internal static unsafe int HasFlag8(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 8;
	}

	internal static unsafe int HasFlag4(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 4;
	}

	internal static unsafe int HasFlag2(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 2;
	}

	internal static unsafe int HasFlag1(CWinApp* b)
	{
		return *(int*)((byte*)b + 172) & 1;
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	internal static unsafe void DeletePointer(void* p)
	{
		Module1.delete(p);
	}

	/// <summary>
	/// The voice payload starts 34 bytes into the packet. While gbDelayVoice is nonzero, incoming
	/// voice is dropped rather than passed to SetWavePkt.
	/// </summary>
	internal static unsafe void HandleVoicePacket(_MESSAGE_PACKET* pMsg)
	{
		if (Module1.gbDelayVoice == 0)
		{
			Module1.SetWavePkt((byte*)pMsg + 34);
		}
	}

	/// <summary>
	/// Returns the global aqi as it is; this call starts no tone itself.
	/// </summary>
	internal static int ToneOn()
	{
		return Module1.aqi;
	}

	/// <summary>
	/// Stores the is-DLL result at +0 and the instance handle at +4, then, only for a DLL, runs
	/// InternalDllMain with reason 1 (process attach). PostDllMainTerm reads the same fields to
	/// send reason 0 (detach) with the same handle.
	/// </summary>
	internal static unsafe PostDllMain* PostDllMainConstruct(PostDllMain* b)
	{
		*(int*)b = Module1.AfxIsModuleDll();
		HINSTANCE__* instance = Module1.AfxGetInstanceHandleHelper();
		*(HINSTANCE__**)((byte*)b + 4) = instance;
		if (*(int*)b != 0)
		{
			Module1.InternalDllMain(instance, 1U, null);
		}
		return b;
	}

	internal static unsafe void PostDllMainTerm(PostDllMain* b)
	{
		if (*(int*)b != 0)
		{
			Module1.InternalDllMain(*(HINSTANCE__**)((byte*)b + 4), 0U, null);
		}
	}

	/// <summary>
	/// Calls RawDllMain with reason 1 and null instance and reserved arguments, ignores its result,
	/// and returns b unchanged.
	/// </summary>
	internal static unsafe PostRawDllMain* PostRawDllMainConstruct(PostRawDllMain* b)
	{
		Module1.RawDllMain(null, 1U, null);
		return b;
	}
}
