/*
 * Lets tests reach X11 windows through Xlib over a single display connection that is opened once
 * and shared by all methods. TopWindows lists the children of the root window, IsViewable and Name
 * inspect a window, and Close asks a window to close by sending it WM_PROTOCOLS/WM_DELETE_WINDOW.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Lorritor.Tests
{
	/// <summary>
	/// The few Xlib calls that find the top-level windows of the display, name them and close one.
	/// </summary>
	internal static class X11Windows
	{
		/// <summary>
		/// The fields mirror Xlib's XWindowAttributes in order and in native widths, so that
		/// map_state is read at the right offset.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct XWindowAttributes
		{
			public int x, y, width, height, border_width, depth;
			public IntPtr visual, root;
			public int c_class, bit_gravity, win_gravity, backing_store;
			public IntPtr backing_planes, backing_pixel;
			public int save_under;
			public IntPtr colormap;
			public int map_installed, map_state;
			public IntPtr all_event_masks, your_event_mask, do_not_propagate_mask;
			public int override_redirect;
			public IntPtr screen;
		}

		/// <summary>
		/// A size of 192 bytes matches Xlib's XEvent union on 64-bit, so XSendEvent can read a full
		/// event; l0 to l4 are the five long data slots.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 192)]
		private struct XClientMessageEvent
		{
			public int type;
			public IntPtr serial;
			public int send_event;
			public IntPtr display, window, message_type;
			public int format;
			public IntPtr l0, l1, l2, l3, l4;
		}

		private const string Lib = "libX11.so.6";
		[DllImport(Lib)] private static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport(Lib)] private static extern IntPtr XDefaultRootWindow(IntPtr display);
		[DllImport(Lib)] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
		[DllImport(Lib)] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
		[DllImport(Lib)] private static extern int XGetWindowAttributes(IntPtr display, IntPtr window, out XWindowAttributes attributes);
		[DllImport(Lib)] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
		[DllImport(Lib)] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, ref XClientMessageEvent e);
		[DllImport(Lib)] private static extern int XFlush(IntPtr display);
		[DllImport(Lib)] private static extern int XFree(IntPtr data);

		/// <summary>
		/// A zero name makes Xlib use the DISPLAY environment variable.
		/// </summary>
		private static readonly IntPtr Display = XOpenDisplay(IntPtr.Zero);

		public static List<IntPtr> TopWindows()
		{
			List<IntPtr> windows = new List<IntPtr>();
			IntPtr root, parent, children;
			int count;
			// A zero return means the query failed, and a null children pointer means there are no
			// children, so the list stays empty.
			if (XQueryTree(Display, XDefaultRootWindow(Display), out root, out parent, out children, out count) != 0 && children != IntPtr.Zero)
			{
				for (int i = 0; i < count; i++)
					windows.Add(Marshal.ReadIntPtr(children, i * IntPtr.Size));
				XFree(children);
			}
			return windows;
		}

		public static bool IsViewable(IntPtr window)
		{
			XWindowAttributes attributes;
			// Xlib's map_state value 2 is IsViewable: the window is mapped and all its ancestors
			// are mapped.
			return XGetWindowAttributes(Display, window, out attributes) != 0 && attributes.map_state == 2;
		}

		/// <summary>
		/// WM_NAME, or null where the window has none.
		/// </summary>
		public static string Name(IntPtr window)
		{
			IntPtr name;
			if (XFetchName(Display, window, out name) == 0 || name == IntPtr.Zero)
				return null;
			string text = Marshal.PtrToStringAnsi(name);
			// Xlib allocates the name, so it is copied into a managed string before XFree releases
			// it.
			XFree(name);
			return text;
		}

		public static void Close(IntPtr window)
		{
			XClientMessageEvent e = new XClientMessageEvent();
			e.type = 33;	// ClientMessage
			e.window = window;
			e.message_type = XInternAtom(Display, "WM_PROTOCOLS", false);
			// Format 32 makes the data slots longs; l0 carries the WM_DELETE_WINDOW atom as the
			// requested protocol.
			e.format = 32;
			e.l0 = XInternAtom(Display, "WM_DELETE_WINDOW", false);
			// An empty event mask sends the event to the client that created the window; XFlush
			// pushes it out without waiting for another request.
			XSendEvent(Display, window, false, IntPtr.Zero, ref e);
			XFlush(Display);
		}
	}
}
