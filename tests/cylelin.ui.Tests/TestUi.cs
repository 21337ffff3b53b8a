using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

// UI helpers of the tests: pumping messages, answering modal dialogs, reaching the forms' private members.
internal static class TestUi
{
    public static void Put(string path)
    {
        var request = (HttpWebRequest)WebRequest.Create(TestHost.S3Endpoint + path);
        request.Method = "PUT";
        request.ContentLength = 0;
        request.GetResponse().Close();
    }

    public static void Pump()
    {
        for (int i = 0; i < 20; i++) Application.DoEvents();
    }

    public static bool PumpUntil(Func<bool> done, int seconds = 10)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > end) return false;
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
        return true;
    }

    // Answers the next modal dialog (the handler returns true once it has dealt with a form); a handler that fails,
    // or a dialog still open after 10 s, closes the dialogs opened since so that a test can never hang on one.
    public static readonly List<string> responderErrors = new List<string>();

    public static void Respond(Func<Form, bool> handler)
    {
        var timer = new Timer { Interval = 100 };
        Form[] before = Application.OpenForms.Cast<Form>().ToArray();
        DateTime end = DateTime.UtcNow.AddSeconds(10);
        timer.Tick += (s, e) =>
        {
            try
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                {
                    if (form.Visible && handler(form)) { timer.Stop(); timer.Dispose(); return; }
                }
                if (DateTime.UtcNow < end) return;
                responderErrors.Add("no dialog answered within 10 s");
            }
            catch (Exception error)
            {
                responderErrors.Add(error.ToString());
            }
            timer.Stop();
            timer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().Except(before).ToArray()) form.Close();
        };
        timer.Start();
    }

    // The save/open dialog (Mono's managed file dialog): the file's full path typed as its name, then Save/Open.
    public static bool AnswerFileDialog(Form form, string path)
    {
        var dialog = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as FileDialog;
        if (dialog == null) return false;
        Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
        Field<Button>(dialog, "openSaveButton").PerformClick();
        return true;
    }

    public static void Click(ToolStripItem item)
    {
        item.PerformClick();
        Pump();
        Assert.True(responderErrors.Count == 0, string.Join("\n", responderErrors));
    }

    public static bool CloseMessageBox(Form form, ref int count)
    {
        if (!form.GetType().Name.Contains("MessageBox")) return false;
        count++;
        form.DialogResult = DialogResult.No;
        form.Close();
        return true;
    }

    // Mono's FolderBrowserDialog (a form of CommonDialog's): the folder is opened in its tree as a user does, from
    // "My Computer" down, and OK clicked.
    public static bool PickFolder(Form form, string path)
    {
        TreeView tree = Descendants(form).OfType<TreeView>().FirstOrDefault(t => t.GetType().Name == "FolderBrowserTreeView");
        if (tree == null) return false;
        Func<TreeNode, string> real = n => n.GetType().GetProperty("RealPath")?.GetValue(n) as string ?? "";
        TreeNode node = tree.Nodes[0];
        while (real(node) != path)
        {
            node.Expand();
            node = node.Nodes.Cast<TreeNode>().First(n => (path + "/").StartsWith(real(n).TrimEnd('/') + "/") || real(n) == "MyComputer://");
        }
        tree.SelectedNode = node;
        Descendants(form).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
        return true;
    }

    // The folder picker (BrowserForm2) once its loads have ended: the bucket opened, its folder chosen, OK.
    public static bool PickBucketFolder(Form form, string bucket, string folder)
    {
        if (!(form is BrowserForm2 picker)) return false;
        var tree = Field<TreeView>(picker, "folderTree");
        TreeNode node = Nodes(tree.Nodes).FirstOrDefault(n => n.Text == bucket);
        if (!tree.Enabled || node == null) return false;
        if (!node.IsExpanded) node.Expand();
        TreeNode child = node.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text.TrimEnd('/') == folder);
        if (child == null) return false;
        tree.SelectedNode = child;
        Button ok = Field<Button>(picker, "okButton");
        if (!ok.Enabled) return false;
        ok.PerformClick();
        return true;
    }

    public static T Field<T>(object owner, string name)
    {
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (field != null) return (T)field.GetValue(owner);
        }
        throw new MissingFieldException(owner.GetType().Name, name);
    }

    public static void Call(object owner, string name, params object[] args)
    {
        owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        Pump();
    }

    public static IEnumerable<Control> Descendants(Control parent)
    {
        foreach (Control child in parent.Controls)
        {
            yield return child;
            foreach (Control grandChild in Descendants(child)) yield return grandChild;
        }
    }

    public static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
    {
        foreach (TreeNode node in nodes)
        {
            yield return node;
            foreach (TreeNode child in Nodes(node.Nodes)) yield return child;
        }
    }

    // The main window stays subscribed to the program's static events for the life of the process; a test's window
    // is taken off them once it is closed.
    public static void DetachStaticHandlers(object target)
    {
        foreach (Type type in new[] { typeof(EntryStore), typeof(Refresher), typeof(ExportCommands), typeof(RuleChecker),
            typeof(DelegatingResolver), typeof(BaseRequest), typeof(ConfigItem3), typeof(EntryDetails) })
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            {
                var value = (Delegate)field.GetValue(null);
                if (value == null) continue;
                foreach (Delegate handler in value.GetInvocationList().Where(d => d.Target == target))
                    value = Delegate.Remove(value, handler);
                field.SetValue(null, value);
            }
        }
    }

    // A menu handler of the main window (MainForm2.PredicateCache, MainForm2.MenuCallbacks.cs).
    public static EventHandler Handler(string name)
    {
        Type cache = typeof(MainForm2).GetNestedType("PredicateCache", System.Reflection.BindingFlags.NonPublic);
        object instance = cache.GetField("Instance").GetValue(null);
        return (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), instance, name);
    }

    // Opens a dialog through the main window's handler and runs the script on it from a timer while the handler's
    // modal loop (or the test's pump, for a modeless form) runs; each yield names what the script waits for. The
    // dialog must close itself once the script ends; after 20 s it is closed and the test fails with the awaited step.
    public static T Drive<T>(EventHandler handler, Func<T, IEnumerable<string>> script) where T : Form
    {
        T form = null;
        IEnumerator<string> steps = null;
        string failure = null, waiting = "the dialog to open";
        bool ended = false;
        DateTime end = DateTime.UtcNow.AddSeconds(20);
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            try
            {
                if (form == null)
                {
                    form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (form != null) steps = script(form).GetEnumerator();
                }
                if (steps != null && !ended)
                {
                    if (steps.MoveNext()) waiting = steps.Current;
                    else { ended = true; waiting = "the dialog to close"; }
                }
                if (DateTime.UtcNow < end) return;
                failure = "timed out waiting for " + waiting;
            }
            catch (Exception error)
            {
                failure = error.ToString();
            }
            timer.Stop();
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f is T || f.GetType().Name.Contains("MessageBox")).ToArray())
                open.Close();
        };
        timer.Start();
        try
        {
            handler(null, EventArgs.Empty);
            PumpUntil(() => failure != null || (form != null && (form.IsDisposed || !form.Visible)), 25);
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }
        Assert.True(failure == null, failure);
        Assert.True(ended, "the dialog closed before its script ended, waiting for " + waiting);
        return form;
    }

    // The main window (a new one, or the one given) with the bucket picked in the tree.
    public static MainForm2 OpenBucket(string bucket, MainForm2 window = null)
    {
        responderErrors.Clear();
        window = window ?? new MainForm2(null);
        try
        {
            window.Show();
            var tree = Descendants(window).OfType<IconTreeView>().Single();
            Assert.True(PumpUntil(() => Nodes(tree.Nodes).Any(n => n.Text == bucket)), "bucket in the tree");
            TreeNode node = Nodes(tree.Nodes).First(n => n.Text == bucket);
            if (tree.SelectedNode != node)
                tree.SelectedNode = node;
            Pump();
            return window;
        }
        catch
        {
            Close(window);
            throw;
        }
    }

    // A click on an item of the main window's menu, both named by their texts ("&Buckets", "Default &Encryption...").
    public static EventHandler MenuItem(MainForm2 window, string menu, string item)
    {
        return (s, e) => window.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(m => m.Text == menu)
            .DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == item).PerformClick();
    }

    // The main window with the bucket picked in the tree and the folder opened from the list (Enter on its row).
    public static MainForm2 OpenFolder(string bucket, string folder, MainForm2 window = null)
    {
        window = OpenBucket(bucket, window);
        try
        {
            Assert.True(PumpUntil(() => ListedNames(window).Contains(folder)), "listed: " + string.Join(", ", ListedNames(window)));
            Select(window, folder);
            Field<DocumentService>(window, "documentService").RefreshAll();
            Assert.True(PumpUntil(() => ListedNames(window).Length > 0 && ListedNames(window).All(n => n.StartsWith(folder) && n != folder)),
                "listed: " + string.Join(", ", ListedNames(window)));
            return window;
        }
        catch
        {
            Close(window);
            throw;
        }
    }

    public static ListView List(MainForm2 window)
    {
        return Field<ScaledListView>(Field<DocumentService>(window, "documentService"), "listView");
    }

    public static string[] ListedNames(MainForm2 window)
    {
        Pump();
        return List(window).Items.Cast<ListViewItem>().Select(row => ((Cookie)row.Tag).Name).ToArray();
    }

    public static void Select(MainForm2 window, params string[] keys)
    {
        foreach (ListViewItem row in List(window).Items)
            row.Selected = keys.Contains(((Cookie)row.Tag).Name);
        Pump();
        Assert.Equal(keys.OrderBy(k => k), SessionState.Items.Select(i => i.Name).OrderBy(k => k));
    }

    public static void Close(MainForm2 window)
    {
        window.Dispose();
        DetachStaticHandlers(window);
    }

    [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(string name);
    [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
    [DllImport("libX11.so.6")] private static extern int XFlush(IntPtr display);
    [DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
    [DllImport("libXtst.so.6")] private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);
    [DllImport("libXtst.so.6")] private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, IntPtr delay);
    [DllImport("libXtst.so.6")] private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);

    // A drag with the mouse's left button between two points of the screen, with Shift held once it has started, sent
    // to the X server (XTEST) from another thread: the program's drag loop runs on the window's thread, which the
    // caller keeps pumping until the task ends.
    public static Task Drag(Point from, Point to, bool shift)
    {
        return Task.Run(() =>
        {
            IntPtr display = XOpenDisplay(null);
            uint shiftKey = XKeysymToKeycode(display, new IntPtr(0xffe1));   // Shift_L
            Action<Func<int>> step = send => { send(); XFlush(display); System.Threading.Thread.Sleep(150); };
            step(() => XTestFakeMotionEvent(display, -1, from.X, from.Y, IntPtr.Zero));
            step(() => XTestFakeButtonEvent(display, 1, true, IntPtr.Zero));
            for (int i = 1; i <= 8; i++)
            {
                if (i == 3 && shift) step(() => XTestFakeKeyEvent(display, shiftKey, true, IntPtr.Zero));
                step(() => XTestFakeMotionEvent(display, -1, from.X + (to.X - from.X) * i / 8, from.Y + (to.Y - from.Y) * i / 8, IntPtr.Zero));
            }
            System.Threading.Thread.Sleep(300);
            step(() => XTestFakeButtonEvent(display, 1, false, IntPtr.Zero));
            if (shift) step(() => XTestFakeKeyEvent(display, shiftKey, false, IntPtr.Zero));
            XCloseDisplay(display);
        });
    }
}
