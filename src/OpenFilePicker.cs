/*
 * Opens a file dialog that applies the filter when one is set. The dialog starts in
 * InitialDirectory or, failing that, in the folder of the current Text. The chosen file replaces
 * Text.
 */
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

public class OpenFilePicker : PathPicker
{
    private string filter;
    /// <summary>
    /// Write-only: the value is read only when the dialog is built.
    /// </summary>
    public string Filter { set { this.filter = value; } }

    protected override bool SelectPath()
    {
        var openFileDialog1 = new OpenFileDialog();
        if (string.IsNullOrEmpty(this.filter) == false)
            openFileDialog1.Filter = this.filter;

        if (string.IsNullOrEmpty(this.InitialDirectory) == false)
            openFileDialog1.InitialDirectory = this.InitialDirectory;
        else if(string.IsNullOrEmpty(this.Text) == false)
                openFileDialog1.InitialDirectory = Path.GetDirectoryName(this.Text);

        // On cancel, Text stays unchanged and false is returned, so the base class raises no
        // PathSelected.
        if (DialogResult.OK != openFileDialog1.ShowDialog()) return false;
        this.Text = openFileDialog1.FileName;
        return true;
    }
}
