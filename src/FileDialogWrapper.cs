/*
 * Shows a file dialog that falls back to a folder browser. ShowDialog first probes through a
 * DialogInvoker. If that probe throws MissingMemberException, it shows a FolderBrowserDialog and
 * stores the chosen path. Otherwise it uses the invoker to drive a dialog object obtained from the
 * wrapped OpenFileDialog: it sets options, registers events and shows the dialog. FileNames
 * returns the stored folder path when there is one, otherwise the OpenFileDialog's names.
 */
using System;
using System.Windows.Forms;

public class FileDialogWrapper
{
    public string          InitialDirectory
    {
        get { return _ofd.InitialDirectory; }
        set { _ofd.InitialDirectory = value; }
    }

    public string[]      FileNames
    {
        // Once the folder fallback has stored a path, that path takes precedence over the
        // OpenFileDialog's selection.
        get { return _folder ?? _ofd.FileNames; }
    }

    public bool          Multiselect
    {
        get { return _ofd.Multiselect; }
        set { _ofd.Multiselect = value; }
    }

    private readonly System.Windows.Forms.OpenFileDialog _ofd = new System.Windows.Forms.OpenFileDialog();
    private string[]     _folder;

    public FileDialogWrapper()
    {
        // Lets the dialog accept names of files that do not exist.
        _ofd.CheckFileExists = false;
    }

    public bool          ShowDialog(IntPtr owner)
    {
        Type dialogType = null;
        object dialog = null;
        uint options = 0;
        uint cookie = 0;
        object events = null;
        object[] adviseArgs = null;
        DialogInvoker invoker = new DialogInvoker(ResourceStrings.GetString(57265));

        try { dialogType = invoker.a(ResourceStrings.GetString(50656)); }
        catch (MissingMemberException)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog { SelectedPath = _ofd.InitialDirectory };
            _folder = folderDialog.ShowDialog(Control.FromHandle(owner)) == DialogResult.OK ? new string[] { folderDialog.SelectedPath } : null;
            // A cancelled folder browser leaves _folder null, so this returns false.
            return _folder != null;
        }
        dialog = invoker.c(_ofd, ResourceStrings.GetString(57122), Array.Empty<object>());
        invoker.c(_ofd, ResourceStrings.GetString(50604), new object[] { dialog });
        options = (uint)invoker.e(typeof(System.Windows.Forms.FileDialog), _ofd, ResourceStrings.GetString(50478), Array.Empty<object>());
        options |= (uint)invoker.i(ResourceStrings.GetString(50435), ResourceStrings.GetString(50494));
        invoker.e(dialogType, dialog, ResourceStrings.GetString(50683), new object[] { options });
        cookie = 0;
        events = invoker.b(ResourceStrings.GetString(50648), new object[] { _ofd });
        adviseArgs = new object[] { events, cookie };
        invoker.f(dialogType, dialog, ResourceStrings.GetString(57136), adviseArgs);
        // The call writes into the array's second slot, and that value is read back here so the
        // finally block passes the same cookie.
        cookie = (uint)adviseArgs[1];

        bool result;
        try
        {
            // The dialog counts as accepted only when this call returns 0.
            result = (int)invoker.e(dialogType, dialog, ResourceStrings.GetString(50515), new object[] { owner }) == 0;
        }
        finally
        {
            invoker.e(dialogType, dialog, ResourceStrings.GetString(50526), new object[] { cookie });
            // Keeps the events object reachable until the finally call has run.
            GC.KeepAlive(events);
        }
        return result;
    }
}
