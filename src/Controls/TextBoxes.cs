// TextBoxes: the program's small text box variants: EditBox, InputTextBox, PasswordTextBox and PathTextBox.
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>A text box that shows a value to read or copy (usually read-only); it selects its text when focused.</summary>
internal class EditBox : TextBox
{
    protected override void OnEnter(EventArgs e)
    {
        base.OnEnter(e);
        if (ReadOnly)
        {
            BeginInvoke((Action)SelectAll);
        }
    }
}

/// <summary>A text box for a name or path the user types.</summary>
internal class InputTextBox : TextBox
{
}

/// <summary>A text box for a password: masked unless UseSystemPasswordChar is turned off.</summary>
internal class PasswordTextBox : TextBox
{
    public PasswordTextBox()
    {
        UseSystemPasswordChar = true;
    }

    [DefaultValue(true)]
    public new bool UseSystemPasswordChar
    {
        get { return base.UseSystemPasswordChar; }
        set { base.UseSystemPasswordChar = value; }
    }
}

/// <summary>A text box for a local folder path, with a button that opens a folder browser.</summary>
internal class PathTextBox : ResizableControl
{
    public PathTextBox()
    {
        NormalImages = ImageArrayCatalog.ImageArray33;
        HoverImages = ImageArrayCatalog.ImageArray34;
    }

    protected override void PictureClicked()
    {
        using (var dialog = new FolderBrowserDialog { SelectedPath = Text, ShowNewFolderButton = true })
        {
            if (DialogResult.OK == dialog.ShowDialog(FindForm()))
            {
                Text = dialog.SelectedPath;
            }
        }
    }
}
