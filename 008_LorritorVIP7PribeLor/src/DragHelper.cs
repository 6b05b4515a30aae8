/*
 * Each public wrapper sends its native call through Call. The first DllNotFoundException or
 * EntryPointNotFoundException clears available for the whole process, and from then on every
 * wrapper skips its native call. The bool wrappers start from true, so a skipped call reads as
 * success and the caller's drag logic carries on unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorritor.VIP7.PribeLor
{
    /// <summary>
    /// The comctl32 drag image calls (ImageList_BeginDrag and friends) that show a key under the
    /// pointer while it is dragged. Where comctl32 is missing (Mono) there is no drag image, and
    /// BeginDrag still answers true so that the drag itself goes on.
    /// </summary>
    public static class DragHelper
    {
        [DllImport("comctl32.dll", EntryPoint = "ImageList_BeginDrag")]
        private static extern bool NativeBeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_EndDrag")]
        private static extern void NativeEndDrag();

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragEnter")]
        private static extern bool NativeDragEnter(IntPtr hwndLock, int x, int y);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragMove")]
        private static extern bool NativeDragMove(int x, int y);

        [DllImport("comctl32.dll", EntryPoint = "ImageList_DragLeave")]
        private static extern bool NativeDragLeave(IntPtr hwndLock);

        /// <summary>
        /// This flag is shared by all wrappers, and once it is false it is never set back to true,
        /// so later drags don't try to load the library again.
        /// </summary>
        private static bool available = true;

        public static bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot)
        {
            // This stays true when the native call is skipped or fails with one of the two
            // exceptions Call catches.
            bool result = true;
            Call(delegate() { result = NativeBeginDrag(himlTrack, iTrack, dxHotspot, dyHotspot); });
            return result;
        }

        public static void ImageList_EndDrag()
        {
            Call(delegate() { NativeEndDrag(); });
        }

        public static bool ImageList_DragEnter(IntPtr hwndLock, int x, int y)
        {
            bool result = true;
            Call(delegate() { result = NativeDragEnter(hwndLock, x, y); });
            return result;
        }

        public static bool ImageList_DragMove(int x, int y)
        {
            bool result = true;
            Call(delegate() { result = NativeDragMove(x, y); });
            return result;
        }

        public static bool ImageList_DragLeave(IntPtr hwndLock)
        {
            bool result = true;
            Call(delegate() { result = NativeDragLeave(hwndLock); });
            return result;
        }

        /// <summary>
        /// Only a missing library or a missing entry point is caught. Any other exception from the
        /// native call reaches the caller and leaves available true.
        /// </summary>
        private static void Call(Action nativeCall)
        {
            if (available)
            {
                try
                {
                    nativeCall();
                }
                catch (DllNotFoundException)
                {
                    available = false;
                }
                catch (EntryPointNotFoundException)
                {
                    available = false;
                }
            }
        }
    }
}
