// MessageDialog: shows an information message (text and caption) over the active window.
using System.Windows.Forms;

internal static class MessageDialog
{
    public static DialogResult Show(string text, string caption)
    {
        return MessageBox.Show(Form.ActiveForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
}
