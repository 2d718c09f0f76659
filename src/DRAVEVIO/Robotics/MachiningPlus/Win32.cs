/*
 * Declares P/Invoke entry points for theme drawing, the common open and save file dialogs, window
 * handling, message sending and polling, and registry writes, along with the managed layouts those
 * calls exchange. OPENFILENAME is passed as a class to GetOpenFileName or GetSaveFileName, and its
 * hook delegate together with OFNOTIFY lets a caller customise the dialog. RECT converts between
 * the native edge form and System.Drawing.Rectangle.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.MachiningPlus
{
	public class Win32
	{
		/// <summary>
		/// Natural packing and the field order must mirror the native OPENFILENAME layout.
		/// CharSet.Auto marshals the string fields as Unicode on current Windows.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet= CharSet.Auto)]
		public class OPENFILENAME
		{
			/// <summary>
			/// comdlg32 rejects the call when lStructSize differs from the size it expects, so it
			/// is taken from the marshalled size: 88 with 4-byte pointers, 152 with 8-byte ones.
			/// </summary>
			public int lStructSize = Marshal.SizeOf(typeof(OPENFILENAME));
			public IntPtr hwndOwner = IntPtr.Zero;
			public IntPtr hInstance = IntPtr.Zero;
			public string lpstrFilter = null;
			public IntPtr lpstrCustomFilter = IntPtr.Zero;
			public int nMaxCustFilter = 0;
			public int nFilterIndex = 0;
			/// <summary>
			/// lpstrFile is a raw pointer, so the caller owns a buffer of at least nMaxFile
			/// characters; with Unicode marshalling, 260 characters need 520 bytes, and the chosen
			/// path comes back in that buffer.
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
			/// This is marshalled as a native function pointer, so the delegate must stay
			/// referenced while the dialog can call it, or the garbage collector may free it.
			/// </summary>
			public FileDlgHookProc lpfnHook;
			public string lpTemplateName = null;
			public IntPtr pvReserved = IntPtr.Zero;
			public int dwReserved = 0;
			public int FlagsEx = 0;
		}
		/// <summary>
		/// The native notify header is flattened into the three hdr_ fields, so lpOFN and pszFile
		/// sit at the offsets that follow it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class OFNOTIFY
		{
			public IntPtr hdr_hwndFrom;
			public int hdr_idFrom;
			public int hdr_code;
			public IntPtr lpOFN;
			public IntPtr pszFile;
		}
		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
		internal static extern IntPtr OpenThemeData(IntPtr hWnd,string classList);

		[DllImport("uxtheme", ExactSpelling = true)]
		internal static extern int DrawThemeEdge(IntPtr hTheme,IntPtr hdc,int iPartId,int iStateId,ref Win32.RECT pDestRect,uint egde,uint flags,out Win32.RECT pRect);

		/// <summary>
		/// This overload takes an int in place of the output rectangle, so callers can pass 0 when
		/// they do not want the content rectangle back.
		/// </summary>
		[DllImport("uxtheme", ExactSpelling = true)]
		internal static extern int DrawThemeEdge(IntPtr hTheme,IntPtr hdc,int iPartId,int iStateId,ref Win32.RECT pDestRect,uint egde,uint flags,int pRect);

		[DllImport("uxtheme", ExactSpelling = true)]
		internal static extern int DrawThemeBackground(IntPtr hTheme,IntPtr hdc,int iPartId,int iStateId,ref Win32.RECT pRect,ref Win32.RECT pClipRect);

		[DllImport("uxtheme", ExactSpelling = true)]
		internal static extern int IsAppThemed();

		[DllImport("kernel32.dll",CharSet = CharSet.Auto)]
		internal static extern IntPtr GetModuleHandle(string modName);
		[DllImport("comdlg32.dll",CharSet = CharSet.Auto)]
		internal static extern bool GetOpenFileName([In, Out] OPENFILENAME ofn);
		[DllImport("comdlg32.dll",CharSet = CharSet.Auto)]
		internal static extern bool GetSaveFileName([In, Out] OPENFILENAME ofn);

		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr GetParent(IntPtr hWnd);
		
		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern bool IsChild(IntPtr hWndParent,IntPtr hWnd);
		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern bool GetWindowRect(IntPtr hWnd,[In, Out] ref Win32.RECT rect);
		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern bool GetClientRect(IntPtr hWnd,[In, Out] ref Win32.RECT rect);
		[DllImport("user32.dll")]
		internal static extern bool SetWindowPos(IntPtr hWnd,IntPtr hWndInsertAfter,int X,int Y,int cx,int cy,uint uFlags);

		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr SetParent(IntPtr hWnd, IntPtr hWndParent);

		[DllImport("user32.dll")]
		internal static extern int SendMessage(IntPtr hWnd,int msg,IntPtr wParam,IntPtr lParam);
		[DllImport("user32.dll")]
		internal static extern bool PostMessage(IntPtr hWnd,int msg,IntPtr wParam,IntPtr lParam);

		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int RegOverridePredefKey(IntPtr hKey,IntPtr hNewHKey);
		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int RegCreateKey(IntPtr hKey,string subKey,ref IntPtr hKeyNew);
		[DllImport("advapi32.dll", SetLastError = true)]
		internal static extern int RegCloseKey(IntPtr hKey);

		/// <summary>
		/// cbData is a byte count: 4 for a single DWORD in the int[] overload, and for the string
		/// overload it must cover the characters and terminator at the marshalled width.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		internal static extern int RegSetValueEx(IntPtr hKey, string lpValueName, int Reserved, int dwType, int[] lpData, int cbData);

		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		internal static extern int RegSetValueEx(IntPtr hKey, string lpValueName, int Reserved, int dwType, string lpData, int cbData);

		[DllImport("advapi32.dll", CharSet = CharSet.Auto)]
		internal static extern int RegDeleteKey(IntPtr hKey,string lpSubKey);

		[DllImport("user32.dll")]
		internal static extern IntPtr GetDlgItem(IntPtr hWnd,int ctlID);
		
		[DllImport("user32.dll")]
		public static extern bool RedrawWindow(IntPtr hWnd, [In] IntPtr lprcUpdate, IntPtr hrgnUpdate, uint flags);
		/// <summary>
		/// The field order matches the native RECT, and right and bottom are coordinates, not
		/// sizes.
		/// </summary>
		internal struct RECT
		{
			/// <summary>
			/// Converts a size to edges: left 10 with width 20 gives right 30.
			/// </summary>
			public RECT(int left, int top, int width, int height)
			{
				this.left=left;
				this.top=top;
				this.right=left+width;
				this.bottom=top+height;
			}
			public RECT(Rectangle rect)
			{
				this.left=rect.Left;
				this.top=rect.Top;
				this.right=rect.Right;
				this.bottom=rect.Bottom;
			}
			/// <summary>
			/// Round-trips through Rectangle.FromLTRB, so width and height are recomputed as right
			/// minus left and bottom minus top.
			/// </summary>
			public Rectangle Rectangle{get{return Rectangle.FromLTRB(this.left, this.top, this.right, this.bottom);}}
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
		
		internal const int WM_LBUTTONDOWN = 0x0201;
		internal const int WM_NCLBUTTONDOWN = 0x00A1;
		internal const int WM_RBUTTONDOWN = 0x204;
		internal const int WM_NCRBUTTONDOWN = 0xa4;
		/// <summary>
		/// Has the window-procedure shape needed for it to be marshalled into
		/// OPENFILENAME.lpfnHook.
		/// </summary>
		public delegate IntPtr FileDlgHookProc(IntPtr hWnd,int msg,IntPtr wParam,IntPtr lParam);
		/// <summary>
		/// pt_x and pt_y lay out the native POINT inline, so the field order must stay as declared
		/// for PeekMessage to fill it correctly.
		/// </summary>
		public struct MSG
		{
			public IntPtr  hwnd;
			public int     message;
			public IntPtr  wParam;
			public IntPtr  lParam;
			public int     time;
			public int     pt_x;
			public int     pt_y;
		}
		/// <summary>
		/// remove chooses whether the message is taken off the queue or left in place, and msgMin
		/// and msgMax of 0 accept any message.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool PeekMessage(
			[In, Out] ref MSG msg, 
			IntPtr hwnd, 
			int msgMin, 
			int msgMax, 
			int remove);
	}
}
