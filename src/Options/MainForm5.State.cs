// MainForm5 (licence key dialog), its state part: shows the licence state of AppState and sends an entered key
// to the licence server. Only AppState decides whether this copy is licensed; a key never changes it here.
using System;
using System.Windows.Forms;

internal sealed partial class MainForm5
{
    private void InitializeState()
    {
        this.accountLinkLabel.HelpTopic = Endpoints.HomePage;
        this.ReloadState();
    }

    // Reads the licence state again and shows it.
    private void ReloadState()
    {
        this.nameTextBox.Text = AppState.dtx.i;
        bool unlicensed = !AppState.IsLicensed;
        this.hintLabel.Visible = unlicensed;
        this.accountLinkLabel.Visible = unlicensed;
        this.RefreshStatus();
    }

    private void RefreshStatus()
    {
        this.statusLabel.Text = AppState.IsLicensed
            ? string.Format(ResourceText.LoadText(1), AppState.dtx.i)
            : ResourceText.LoadText(0);
    }

    private void SubmitKey(string key)
    {
        if (string.IsNullOrEmpty(key) || 24 != key.Length || !key.StartsWith(ResourceStrings.GetString(67003)))
            return;
        this.EventBindings.DispatchWithCallback(new LicenseKeyTask(this.nameTextBox.Text.Trim(), key), this.OnKeyChecked);
    }

    private void OnKeyChecked(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke((Action)(() => this.OnKeyChecked(sender, e)));
            return;
        }
        var task = (LicenseKeyTask)sender;
        if (!task.IsSucceeded)
        {
            // Refused, or the server could not be reached: the reason is shown, the copy stays as it is.
            this.ShowRequestError(task);
            return;
        }
        this.ReloadState();
        if (AppState.IsLicensed)
        {
            this.CloseWithResult(DialogResult.OK);
            return;
        }
        this.statusLabel.Text = ResourceText.LoadText(5);
    }
}
