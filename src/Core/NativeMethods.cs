// Win32 declarations (user32, kernel32, gdi32, shell taskbar) used by the program. The kernel32 file functions
// serve only paths of 248 characters or more (LongPathFile); shorter paths go through System.IO.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

internal static class NativeMethods
{
    public const string LongPathPrefix = @"\\?\";
    public const string LongUncPathPrefix = @"\\?\UNC\";

    // ---- windows and messages (user32)

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, ref HDITEM lParam);

    [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage")]
    public static extern IntPtr SendItemMessage(IntPtr hWnd, uint msg, IntPtr wParam, ref ListItemInfo lParam);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, ref HeaderInfo lParam);

    [DllImport("user32.dll", SetLastError = true, EntryPoint = "ShowScrollBar")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool ShowScrollBarNative(IntPtr hWnd, int bar, [MarshalAs(UnmanagedType.Bool)] bool show);

    public static bool ShowScrollBar(IntPtr hWnd, int bar, bool show)
    {
        try { return ShowScrollBarNative(hWnd, bar, show); }
        catch (Exception ex) when (Missing(ex)) { return false; }
    }

    [DllImport("user32.dll", SetLastError = true, EntryPoint = "GetScrollInfo")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool GetScrollInfoNative(IntPtr hWnd, int bar, ref SCROLLINFO info);

    public static bool GetScrollInfo(IntPtr hWnd, int bar, ref SCROLLINFO info)
    {
        try { return GetScrollInfoNative(hWnd, bar, ref info); }
        catch (Exception ex) when (Missing(ex)) { return false; }
    }

    // SCROLLINFO of GetScrollInfo: which fields to read (fMask) and the scroll bar's range, page and position.
    [StructLayout(LayoutKind.Sequential)]
    public struct SCROLLINFO
    {
        public uint cbSize;
        public uint fMask;
        public int nMin;
        public int nMax;
        public uint nPage;
        public int nPos;
        public int nTrackPos;
    }

    // Where the system has no such function (Mono answers only SendMessage of user32), a wrapper below
    // answers as the function does when it fails.
    private static bool Missing(Exception ex) => ex is EntryPointNotFoundException || ex is DllNotFoundException;

    [DllImport("user32.dll", SetLastError = true, EntryPoint = "PostMessageW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool PostMessageNative(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

    public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
    {
        try { return PostMessageNative(hWnd, msg, wParam, lParam); }
        catch (Exception ex) when (Missing(ex)) { return false; }
    }

    [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "RegisterWindowMessageW")]
    private static extern uint RegisterWindowMessageNative(string name);

    // Registers the window message named by the format filled with args. Without user32, a stable id from the
    // name in the same range (0xC000-0xFFFF).
    public static int RegisterWindowMessage(string format, object[] args)
    {
        string name = string.Format(format, args);
        try
        {
            return (int)RegisterWindowMessageNative(name);
        }
        catch (Exception ex) when (Missing(ex))
        {
            int hash = 0;
            foreach (char c in name)
                hash = unchecked(hash * 31 + c);
            return 0xC000 + (hash & 0x3FFF);
        }
    }

    [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool GetWindowRectNative(IntPtr hWnd, out HeaderInfo rect);

    public static bool GetWindowRect(IntPtr hWnd, out HeaderInfo rect)
    {
        rect = default(HeaderInfo);
        try { return GetWindowRectNative(hWnd, out rect); }
        catch (Exception ex) when (Missing(ex)) { return false; }
    }

    [DllImport("user32.dll", EntryPoint = "GetClientRect")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool GetClientRectNative(IntPtr hWnd, out HeaderInfo rect);

    // GetClientRect: the window's client area (left and top are 0, so bottom is the height).
    public static bool TryGetHeaderInfo(IntPtr hWnd, out HeaderInfo rect)
    {
        rect = default(HeaderInfo);
        try { return GetClientRectNative(hWnd, out rect); }
        catch (Exception ex) when (Missing(ex)) { return false; }
    }

    [DllImport("user32.dll", EntryPoint = "IsWindow")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool IsWindowNative(IntPtr hWnd);

    // IsWindow: the handle names an existing window.
    public static bool ah(IntPtr hWnd)
    {
        try { return IsWindowNative(hWnd); }
        catch (Exception ex) when (Missing(ex)) { return false; }
    }

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool ShowWindow(IntPtr hWnd, int command);

    // Restores the window if minimized and brings it to the front.
    public static void ActivateWindow(IntPtr hWnd)
    {
        const int SW_RESTORE = 9;
        try
        {
            ShowWindow(hWnd, SW_RESTORE);
            SetForegroundWindow(hWnd);
        }
        catch (Exception ex) when (Missing(ex))
        {
            System.Windows.Forms.Control.FromHandle(hWnd)?.FindForm()?.Activate();
        }
    }

    [DllImport("user32.dll")]
    private static extern IntPtr GetClipboardOwner();

    [DllImport("user32.dll")]
    private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

    // The process whose window owns the clipboard, or null.
    public static Process GetClipboardOwnerProcess()
    {
        try
        {
            IntPtr owner = GetClipboardOwner();
            if (IntPtr.Zero == owner)
                return null;
            GetWindowThreadProcessId(owner, out uint processId);
            return 0 == processId ? null : Process.GetProcessById((int)processId);
        }
        catch (Exception)
        {
            return null;
        }
    }

    [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool DeleteObjectNative(IntPtr hObject);

    // DeleteObject: frees a GDI object (a font handle).
    public static bool ag(IntPtr hObject)
    {
        try { return DeleteObjectNative(hObject); }
        catch (Exception ex) when (Missing(ex)) { return false; }
    }

    // ---- power (kernel32)

    [Flags]
    public enum ServiceFlagSet : uint
    {
        SystemRequired = 0x00000001,
        DisplayRequired = 0x00000002,
        Continuous = 0x80000000
    }

    [DllImport("kernel32.dll", SetLastError = true, EntryPoint = "SetThreadExecutionState")]
    private static extern ServiceFlagSet SetThreadExecutionStateNative(ServiceFlagSet flags);

    // The previous state, or 0 when it failed (or the system has no such function).
    public static ServiceFlagSet SetThreadExecutionState(ServiceFlagSet flags)
    {
        try { return SetThreadExecutionStateNative(flags); }
        catch (Exception ex) when (Missing(ex)) { return 0; }
    }

    // ---- files with long paths (kernel32)

    [Flags]
    public enum FileAccess : uint
    {
        Read = 0x80000000,
        Write = 0x40000000,
        All = 0x10000000
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FileTime
    {
        public uint LowDateTime;
        public uint HighDateTime;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct FindData
    {
        public uint FileAttributes;
        public uint CreationTimeLow;
        public uint CreationTimeHigh;
        public uint LastAccessTimeLow;
        public uint LastAccessTimeHigh;
        public uint LastWriteTimeLow;
        public uint LastWriteTimeHigh;
        public uint FileSizeHigh;
        public uint FileSizeLow;
        public uint Reserved0;
        public uint Reserved1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string FileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string AlternateFileName;
    }

    public sealed class SafeFindHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeFindHandle() : base(true) { }

        protected override bool ReleaseHandle() => FindClose(this.handle);
    }

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool FindClose(IntPtr handle);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "FindFirstFileW")]
    public static extern SafeFindHandle FindFirstFile(string fileName, out FindData data);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "FindNextFileW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool FindNextFile(SafeFindHandle handle, out FindData data);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "CreateFileW")]
    public static extern SafeFileHandle CreateFile(string fileName, FileAccess access, FileShare share, IntPtr security, FileMode mode, FileAttributes attributes, IntPtr template);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool GetFileSizeEx(SafeFileHandle handle, out long size);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool GetFileTime(SafeFileHandle handle, ref FileTime creation, ref FileTime access, ref FileTime write);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool SetFileTime(SafeFileHandle handle, ref FileTime creation, IntPtr access, IntPtr write);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool SetFileTime(SafeFileHandle handle, IntPtr creation, ref FileTime access, IntPtr write);

    [DllImport("kernel32.dll", SetLastError = true)]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool SetFileTime(SafeFileHandle handle, IntPtr creation, IntPtr access, ref FileTime write);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetFileAttributesW")]
    public static extern uint GetFileAttributes(string fileName);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "SetFileAttributesW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool SetFileAttributes(string fileName, uint attributes);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "CreateDirectoryW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool CreateDirectory(string path, IntPtr security);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "RemoveDirectoryW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool RemoveDirectory(string path);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "DeleteFileW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool DeleteFile(string path);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "CopyFileW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool CopyFile(string source, string target, [MarshalAs(UnmanagedType.Bool)] bool failIfExists);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "MoveFileW")]
    [return: MarshalAs(UnmanagedType.Bool)]
    public static extern bool MoveFile(string source, string target);

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetLongPathNameW")]
    public static extern int GetLongPathName(string shortPath, StringBuilder longPath, int bufferLength);

    // The MIME type registered for a file extension (HKEY_CLASSES_ROOT\.ext "Content Type"), else application/octet-stream.
    public static string GetFileTypeName(string extension)
    {
        const string Fallback = "application/octet-stream";
        if (string.IsNullOrEmpty(extension))
            return Fallback;
        try
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension.StartsWith(".") ? extension : "." + extension))
                return (key?.GetValue("Content Type") as string) ?? Fallback;
        }
        catch (Exception)
        {
            return Fallback;
        }
    }

    // ---- list view and header controls (comctl32 messages)

    [StructLayout(LayoutKind.Sequential)]
    public struct HeaderInfo
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct HDITEM
    {
        [Flags]
        public enum Mask : uint
        {
            Format = 0x0004
        }

        [Flags]
        public enum Format : int
        {
            SortDown = 0x0200,
            SortUp = 0x0400
        }

        public Mask mask;
        public int cxy;
        public IntPtr pszText;
        public IntPtr hbm;
        public int cchTextMax;
        public Format fmt;
        public IntPtr lParam;
        public int iImage;
        public int iOrder;
        public uint type;
        public IntPtr pvFilter;
        public uint state;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct ListItemInfo
    {
        public uint Mask;
        public int Item;
        public int SubItem;
        public uint State;
        public uint StateMask;
        public IntPtr Text;
        public int TextMax;
        public int Image;
        public IntPtr Param;
        public int Indent;
        public int GroupId;
        public uint Columns;
        public IntPtr ColumnFormats;
        public int Group;
    }

    // ---- taskbar progress (ITaskbarList3)

    private static readonly Lazy<TaskbarList> taskbar = new Lazy<TaskbarList>(() => new TaskbarList());

    // The shell taskbar (created on first use; fails where there is no Windows shell).
    public static TaskbarList dte => taskbar.Value;

    public sealed class TaskbarList
    {
        private readonly ITaskbarList3 list;

        public TaskbarList()
        {
            this.list = (ITaskbarList3)new TaskbarListClass();
            this.list.HrInit();
        }

        // SetProgressState: 0 none, 1 indeterminate, 2 normal, 4 error, 8 paused.
        public void a(IntPtr hWnd, int state) => this.list.SetProgressState(hWnd, state);

        // SetProgressValue.
        public void b(IntPtr hWnd, ulong completed, ulong total) => this.list.SetProgressValue(hWnd, completed, total);
    }

    [ComImport, Guid("56FDF344-FD6D-11d0-958A-006097C9A090"), ClassInterface(ClassInterfaceType.None)]
    private class TaskbarListClass
    {
    }

    [ComImport, Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    private interface ITaskbarList3
    {
        [PreserveSig] void HrInit();
        [PreserveSig] void AddTab(IntPtr hWnd);
        [PreserveSig] void DeleteTab(IntPtr hWnd);
        [PreserveSig] void ActivateTab(IntPtr hWnd);
        [PreserveSig] void SetActiveAlt(IntPtr hWnd);
        [PreserveSig] void MarkFullscreenWindow(IntPtr hWnd, [MarshalAs(UnmanagedType.Bool)] bool fullscreen);
        [PreserveSig] void SetProgressValue(IntPtr hWnd, ulong completed, ulong total);
        [PreserveSig] void SetProgressState(IntPtr hWnd, int state);
    }
}
