/*
 * Declares P/Invoke entry points into uxtheme, kernel32, comdlg32, user32 and advapi32, together
 * with the constants and sequential-layout types marshalled to them. RECT carries window and theme
 * rectangles. MSG receives PeekMessage output. OPENFILENAME, with its FileDlgHookProc and
 * OFNOTIFY, describes the common file dialogs. Field order and field types in these types set the
 * native layout, so each must match the structure the called function reads.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DRAVEVIO.Robotics.Process.UIControls
{
	/// <summary>
	/// Represents the win32 api methods.
	/// </summary>
    public class Win32
	{
		/// <summary>
		/// Scroll bar parts of the theme API, for DrawThemeBackground.
		/// </summary>
		internal const int SBP_THUMBBTNHORZ = 2;
		/// <summary>
		/// Scroll bar part id used alongside SBP_THUMBBTNHORZ in the theme drawing calls.
		/// </summary>
		internal const int SBP_GRIPPERHORZ = 8;

		/// <summary>
		/// Mouse button message ids for client and non-client areas, for comparing against
		/// MSG.message or for passing to SendMessage and PostMessage.
		/// </summary>
		internal const int WM_LBUTTONDOWN = 0x201;
		internal const int WM_NCLBUTTONDOWN = 0xA1;
		internal const int WM_RBUTTONDOWN = 0x204;
		internal const int WM_NCRBUTTONDOWN = 0xA4;

		/// <summary>
		/// Four ints in left, top, right, bottom order, matching the native RECT; right and bottom
		/// are edges, not a width and a height.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;

			/// <summary>
			/// Takes a width and a height and turns them into edges: RECT(10, 20, 100, 50) gives
			/// right 110 and bottom 70.
			/// </summary>
			public RECT(int left, int top, int width, int height)
			{
				this.left = left;
				this.top = top;
				this.right = left + width;
				this.bottom = top + height;
			}

			public RECT(Rectangle rect)
			{
				this.left = rect.Left;
				this.top = rect.Top;
				this.right = rect.Right;
				this.bottom = rect.Bottom;
			}


			/// <summary>
			/// FromLTRB rebuilds the width and height, so the example above yields a Rectangle at
			/// (10, 20) of size 100 by 50.
			/// </summary>
			public Rectangle Rectangle
			{
				get
				{
					return Rectangle.FromLTRB(left, top, right, bottom);
				}
			}
		}

		/// <summary>
		/// Returns a theme handle for the class list, or IntPtr.Zero when no theme data is
		/// available.
		/// </summary>
		[DllImport("uxtheme.dll", CharSet=CharSet.Unicode, ExactSpelling=true)]
		internal static extern IntPtr OpenThemeData(IntPtr hWnd,
			[MarshalAs(UnmanagedType.LPTStr)] string classList);


		[DllImport("uxtheme", ExactSpelling=true)]
		internal static extern int DrawThemeEdge(IntPtr hTheme, IntPtr hdc,
			int iPartId, int iStateId, ref Win32.RECT pDestRect, uint egde, uint flags, out Win32.RECT pRect);


		/// <summary>
		/// This overload takes the content rectangle as an int so that 0 can be passed when it is
		/// not wanted; the overload above receives it in pRect.
		/// </summary>
		[DllImport("uxtheme", ExactSpelling=true)]
		internal static extern int DrawThemeEdge(IntPtr hTheme, IntPtr hdc,
			int iPartId, int iStateId, ref Win32.RECT pDestRect, uint egde, uint flags, int pRect);


		/// <summary>
		/// Both rectangles are passed by ref, so this declaration always requires a clip rectangle.
		/// </summary>
		[DllImport("uxtheme", ExactSpelling=true)]
		internal static extern int DrawThemeBackground(IntPtr hTheme, IntPtr hdc, 
			int iPartId, int iStateId, ref RECT pRect, ref RECT pClipRect);


		/// <summary>
		/// Returns an int used as a Win32 BOOL, where non-zero means the application is themed.
		/// </summary>
		[DllImport("uxtheme", ExactSpelling=true)]
		internal static extern int IsAppThemed();


		[DllImport("kernel32.dll", CharSet=CharSet.Auto)]
		internal static extern IntPtr GetModuleHandle(string modName);


		/// <summary>
		/// OPENFILENAME is a class, so it is already passed by reference; [In, Out] makes the
		/// marshaller copy the fields the dialog changed back into the object. Returns false on
		/// cancel or error.
		/// </summary>
		[DllImport("comdlg32.dll", CharSet=CharSet.Auto)]
		internal static extern bool GetOpenFileName([In, Out] OPENFILENAME ofn);


		[DllImport("comdlg32.dll", CharSet = CharSet.Auto)]
		internal static extern bool GetSaveFileName([In, Out] OPENFILENAME ofn);


		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
        internal static extern IntPtr GetParent(IntPtr hWnd);


		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
		internal static extern bool IsChild(IntPtr hWndParent, IntPtr hWnd);


		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
		internal static extern bool GetWindowRect(IntPtr hWnd, [In, Out] ref RECT rect);


		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
		internal static extern bool GetClientRect(IntPtr hWnd, [In, Out] ref RECT rect);


		[DllImport("user32.dll")]
		internal static extern bool SetWindowPos(IntPtr hWnd,IntPtr hWndInsertAfter,int X,
			int Y,int cx,int cy,uint uFlags);


		[DllImport("user32.dll", ExactSpelling=true, CharSet=CharSet.Auto)]
		internal static extern IntPtr SetParent(IntPtr hWnd, IntPtr hWndParent);


		/// <summary>
		/// SendMessage waits for the window procedure to handle the message and returns its result;
		/// PostMessage below only queues the message.
		/// </summary>
		[DllImport("user32.dll")]
		internal static extern int SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);


		[DllImport("user32.dll")]
		internal static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);			


		/// <summary>
		/// These registry functions return a Win32 error code, with zero meaning success.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true)]
		internal static extern int RegOverridePredefKey(IntPtr hKey,IntPtr hNewHKey);


		[DllImport("advapi32.dll", SetLastError=true)]
		internal static extern int RegCreateKey(IntPtr hKey,string subKey,ref IntPtr hKeyNew);

		[DllImport("advapi32.dll", SetLastError=true)]
		internal static extern int RegCloseKey(IntPtr hKey);


		/// <summary>
		/// cbData is a byte count, so for the int[] overload it is four bytes per element.
		/// </summary>
		[DllImport("advapi32.dll", CharSet=CharSet.Auto)]
		internal static extern int RegSetValueEx(IntPtr hKey,string lpValueName,
			int Reserved ,int dwType, int[] lpData, int cbData);
		
		
		[DllImport("advapi32.dll", CharSet=CharSet.Auto)]
		internal static extern int RegSetValueEx(IntPtr hKey,string lpValueName,
			int Reserved ,int dwType,string lpData, int cbData);

        /// <summary>
        /// Signature of the hook procedure stored in OPENFILENAME.lpfnHook; the delegate instance
        /// must stay referenced while the dialog runs, since only a function pointer reaches native
        /// code.
        /// </summary>
        public delegate IntPtr FileDlgHookProc(
         IntPtr hWnd,
         int msg,
         IntPtr wParam,
         IntPtr lParam);


		[DllImport("advapi32.dll", CharSet=CharSet.Auto)]
		internal static extern int RegDeleteKey(IntPtr hKey,string lpSubKey);


		[DllImport("User32.dll")]
		internal static extern IntPtr GetDlgItem(IntPtr hWnd, int ctlID);

		/// <summary>
		/// Passing IntPtr.Zero for both lprcUpdate and hrgnUpdate acts on the whole client area.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool RedrawWindow(IntPtr hWnd,
			[In] IntPtr lprcUpdate, 
			IntPtr hrgnUpdate, 
			uint flags
			);

		/// <summary>
		/// remove holds the PM_ flags that decide whether the message is taken off the queue; on
		/// success msg holds the message.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool PeekMessage([In,Out] ref MSG msg, IntPtr hwnd,  
			int msgMin, int msgMax, int remove );

		public struct MSG 
		{
			public IntPtr hwnd;
			public int message;
			public IntPtr wParam;
			public IntPtr lParam;
			public int time;
			/// <summary>
			/// pt_x and pt_y take the place of the native POINT member and give the same layout.
			/// </summary>
			public int  pt_x;
			public int  pt_y;
		}

		/// <summary>
		/// Natural packing with lStructSize taken from the marshalled size: the size value and the
		/// packing must agree with what the dialog expects, so adding, removing or reordering
		/// fields changes the layout the dialog reads.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public class OPENFILENAME 
		{
			public int lStructSize = Marshal.SizeOf(typeof(OPENFILENAME));
			public IntPtr hwndOwner = IntPtr.Zero;
			public IntPtr hInstance = IntPtr.Zero;
			public string lpstrFilter = null; 
			public IntPtr lpstrCustomFilter = IntPtr.Zero;
			public int nMaxCustFilter = 0;
			public int nFilterIndex = 0;
			/// <summary>
			/// lpstrFile is an IntPtr, so the caller allocates the buffer for the chosen path, and
			/// nMaxFile must give that buffer's capacity in characters.
			/// </summary>
			public IntPtr lpstrFile = IntPtr.Zero;
			public int nMaxFile = 260;
			public IntPtr lpstrFileTitle = IntPtr.Zero;
			public int nMaxFileTitle = 0;
			public string lpstrInitialDir = null;
			public string lpstrTitle = null;
			public int Flags = 0;
			public short nFileOffset = 0;
			public short nFileExtension = 0;
			public string lpstrDefExt = null;
			public IntPtr lCustData = IntPtr.Zero;
			/// <summary>
			/// Marshalled as a function pointer; the hook runs only when Flags request it.
			/// </summary>
			public FileDlgHookProc lpfnHook = null;
            public string lpTemplateName = null;
			public IntPtr pvReserved = IntPtr.Zero;
			public int dwReserved = 0;
			public int FlagsEx = 0;
		}
        
		/// <summary>
		/// The hdr_ fields lay out the notification header inline, followed by pointers to the
		/// OPENFILENAME and the file name.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class OFNOTIFY 
		{ 
			public IntPtr	hdr_hwndFrom = IntPtr.Zero; 
			public int		hdr_idFrom = 0; 
			public int		hdr_code = 0; 
			public IntPtr	lpOFN = IntPtr.Zero;
			public IntPtr	pszFile = IntPtr.Zero;
		} 
	}
}
