// The start routine (DynamicInvoker id 3622175): creates the main window, hands it the "s3:" start argument, runs it.
using System.Windows.Forms;

internal static class StartRoutine
{
    // argument: the path of the "s3:" start argument, or null.
    private static void Run(NameValueEntry argument)
    {
        using (var mainForm = new MainForm2(argument))
        {
            Application.Run(mainForm);
        }
    }
}
