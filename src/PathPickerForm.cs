/*
 * A small fixed dialog lets the user choose a path through either a remote browser dialog or a
 * local file dialog, stores the choice in SelectedPath and closes with OK. The remote route also
 * replaces Settings with the container chosen in the browser, while the local route leaves
 * Settings as passed in. Cancelling either route leaves SelectedPath unchanged and the dialog
 * open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class PathPickerForm : MainForm6 {
    private ConfigItem3 settings;

    private IContainer components;

    private ActionButton remoteButton;

    private ActionButton localButton;

    public ConfigItem3 Settings {
        get {
            return this.settings;
        }

        private set {
            this.settings = value;
        }
    }

    /// <summary>
    /// Stays empty until one of the two routes succeeds.
    /// </summary>
    public string SelectedPath = string.Empty;

    public PathPickerForm(ConfigItem3 settings) : base(MinimumFormSize) {
        this.InitializeComponent();
        this.Settings = settings;
        this.HookEvents();
    }

    protected override Size BaseMinimumSize {
        get {
            return MinimumFormSize;
        }
    }

    /// <summary>
    /// Replaces both button images with the icon from each set closest to a size scaled from 48 for
    /// the given dpi.
    /// </summary>
    protected override void ApplyDpiScaling(int dpi) {
        base.ApplyDpiScaling(dpi);
        int size = DpiScaling.ScaleValue(48, dpi);
        this.remoteButton.h = DpiScaling.FindClosestImage(Icons2.IconSet3, size);
        this.localButton.h = DpiScaling.FindClosestImage(Icons2.IconSet4, size);
    }

    private void HookEvents() {
        this.remoteButton.Click += this.OnRemoteClick;
        this.localButton.Click += this.OnLocalClick;
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.remoteButton = new ActionButton();
        this.localButton = new ActionButton();
        this.SuspendLayout();
        this.remoteButton.h = cylelin.ui.Properties.Resources.ResourceImage060;
        this.remoteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.remoteButton.Location = new System.Drawing.Point(13, 14);
        this.remoteButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.remoteButton.Name = ResourceStrings.GetString(58800);
        this.remoteButton.Padding = new System.Windows.Forms.Padding(50, 0, 0, 0);
        this.remoteButton.Size = new System.Drawing.Size(323, 83);
        this.remoteButton.TabIndex = 0;
        this.remoteButton.Text = ResourceStrings.GetString(58823);
        this.remoteButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.remoteButton.UseVisualStyleBackColor = true;
        this.localButton.h = cylelin.ui.Properties.Resources.ResourceImage020;
        this.localButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.localButton.Location = new System.Drawing.Point(13, 107);
        this.localButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.localButton.Name = ResourceStrings.GetString(58873);
        this.localButton.Padding = new System.Windows.Forms.Padding(50, 0, 0, 0);
        this.localButton.Size = new System.Drawing.Size(323, 83);
        this.localButton.TabIndex = 1;
        this.localButton.Text = ResourceStrings.GetString(58870);
        this.localButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.localButton.UseVisualStyleBackColor = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(349, 206);
        this.Controls.Add(this.localButton);
        this.Controls.Add(this.remoteButton);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(58796), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(204));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.Name = ResourceStrings.GetString(59348);
        this.Text = ResourceStrings.GetString(59163);
        this.ResumeLayout(false);
    }

    private static readonly Size MinimumFormSize = new Size(365, 245);

    private void OnRemoteClick(object sender, EventArgs e) {
        using (BrowserForm2 browser = new BrowserForm2(this.Settings, (NameValueEntry)null, 0)) {
            if (DialogResult.OK == browser.ShowDialog()) {
                // The remote path is a resource prefix followed by the chosen location's full
                // text.
                this.SelectedPath = ResourceStrings.GetString(58523) + browser.SelectedLocation.FullText;
                this.Settings = browser.SelectedContainer;
                this.CloseWithResult(System.Windows.Forms.DialogResult.OK);
            }
        }
    }

    private void OnLocalClick(object sender, EventArgs e) {
        FileDialogWrapper dialog = new FileDialogWrapper();
        if (dialog.ShowDialog(this.Handle)) {
            // Only the first selected file is used.
            this.SelectedPath = dialog.FileNames[0];
            this.CloseWithResult(System.Windows.Forms.DialogResult.OK);
        }
    }
}
