// ControlDpi: the DPI of a control, read through Control.DeviceDpi where the runtime has it (.NET 4.7+) and from the screen otherwise (Mono).
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

internal static class ControlDpi
{
    private static readonly PropertyInfo deviceDpi = typeof(Control).GetProperty("DeviceDpi", BindingFlags.Instance | BindingFlags.Public);

    /// <summary>The control's current DPI.</summary>
    public static int Of(Control aControl)
    {
        if (deviceDpi != null)
        {
            return (int)deviceDpi.GetValue(aControl, null);
        }
        using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
        {
            return (int)Math.Round(graphics.DpiX);
        }
    }
}
