/*
 * Looks up the shell icon for a file name through the native file-info call, using the flag
 * combination chosen from the two options. It copies the result into a managed Icon and then frees
 * the native handle. The nested classes only declare the two native entry points and the result
 * structure that the call fills.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

internal sealed class FileIconLoader
{
    internal static Icon GetFileIcon(string fileName, int size, bool linkOverlay)
    {
        var info = default(ShellInterop.ShellFileInfo);

        // Icon, taken from the file attributes
        uint flags = 272u;
        if (linkOverlay)
        {
            // Shortcut overlay
            flags += 32768u;
        }
        // Only a size of exactly 1 selects the small icon; any other value keeps the default size.
        if (size == 1)
        {
            // Small icon
            flags++;
        }

        // Normal file attribute
        ShellInterop.SHGetFileInfo(fileName, 128u, ref info, (uint)Marshal.SizeOf(info), flags);
        // Icon.FromHandle does not take ownership of the handle, so the clone is what keeps the
        // image alive once the handle is destroyed on the next line.
        var icon = (Icon)Icon.FromHandle(info.IconHandle).Clone();
        // This must come after the clone; destroying the handle first would leave nothing valid to
        // copy.
        UserInterop.DestroyIcon(info.IconHandle);
        return icon;
    }

    internal class ShellInterop
    {
        [DllImport("Shell32.dll", EntryPoint = "SHGetFileInfo")]
        internal static extern IntPtr SHGetFileInfo(string path, uint fileAttributes, ref ShellFileInfo fileInfo, uint fileInfoSize, uint flags);

        /// <summary>
        /// Field order and the fixed string sizes of 256 and 80 characters must match the native
        /// layout, because the call writes into this structure by reference.
        /// </summary>
        internal struct ShellFileInfo
        {
            internal IntPtr IconHandle;
            internal int IconIndex;
            internal uint Attributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            internal string DisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            internal string TypeName;
        }
    }

    internal class UserInterop
    {
        [DllImport("User32.dll", EntryPoint = "DestroyIcon")]
        internal static extern int DestroyIcon(IntPtr iconHandle);
    }
}
