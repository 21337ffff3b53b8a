// ItemListController's part that hands work to the UI thread of the transfer list.
using System;
using System.Windows.Forms;

internal static partial class ItemListController
{
    /// <summary>Runs an action on the list's UI thread later; dropped when the list is gone.</summary>
    private static void RunOnUiThread(Action action)
    {
        Control target = invoker;
        if (target == null || target.IsDisposed || !target.IsHandleCreated)
        {
            return;
        }
        try
        {
            target.BeginInvoke(action);
        }
        catch (InvalidOperationException)
        {
        }
    }
}
