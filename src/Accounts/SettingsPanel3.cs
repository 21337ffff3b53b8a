// SettingsPanel3: base of the account editor's credential panels: access key and secret key (LoginPanel), endpoint for S3-compatible storage, HTTPS.
using System;
using System.Drawing;
using System.Windows.Forms;

internal abstract class SettingsPanel3 : LoginPanelBase
{
    private readonly bool showsEndpoint;
    private System.ComponentModel.IContainer components;
    private LoginPanel loginPanel;
    private TextLabel endpointLabel;
    private TextBox endpointTextBox;
    private HintLabel endpointHintLabel;
    private CheckBox httpsCheckBox;
    private ConfigItem3 original;
    private string id;

    public override event EventHandler ContentChanged;

    public override event EventHandler Submitted;

    protected SettingsPanel3() : this(false)
    {
    }

    protected SettingsPanel3(bool showsEndpoint)
    {
        this.showsEndpoint = showsEndpoint;
        InitializeComponent();
        endpointLabel.Visible = showsEndpoint;
        endpointTextBox.Visible = showsEndpoint;
        endpointHintLabel.Visible = showsEndpoint;
        if (!showsEndpoint)
        {
            httpsCheckBox.Top = endpointLabel.Top;
        }

        Start();
        Stop();
    }

    /// <summary>The account kind (cylelin.lib.AccountType) the panel edits.</summary>
    public abstract int PageId { get; }

    public override int SortOrder => PageId;

    protected override Size BaseSize => new Size(650, showsEndpoint ? 310 : 220);

    public override bool CanSubmit => loginPanel.CanSubmit && (!showsEndpoint || !string.IsNullOrEmpty(endpointTextBox.Text.Trim()));

    /// <summary>An account of the panel's kind with the keys, endpoint and HTTPS setting entered.</summary>
    public override ConfigItem3 Cursor
    {
        get
        {
            // An edited account keeps its other settings; one with still-encrypted secrets is made anew from the input.
            ConfigItem3 entry = null != original && original.Kind == PageId && !original.IsUnset ? original.Clone() : ConfigItem3.Create(PageId);
            entry.Pattern = loginPanel.UserName;
            entry.Filter = loginPanel.Password;
            entry.Id = id;
            entry.Active = httpsCheckBox.Checked;
            ClientSession session = entry as ClientSession;
            if (null != session)
            {
                ClientSession parsed = ClientSession.FromEndpoint(null, endpointTextBox.Text, null, null);
                session.Address = parsed.Address;
                session.Port = parsed.Port;
                session.Active = parsed.Active || httpsCheckBox.Checked;
            }

            return entry;
        }
        set
        {
            original = value;
            id = value?.Id;
            loginPanel.UserName = value?.Pattern;
            loginPanel.Password = value?.Filter;
            httpsCheckBox.Checked = null == value || value.Active;
            ClientSession session = value as ClientSession;
            endpointTextBox.Text = null != session ? session.Unit : string.Empty;
        }
    }

    public override void Start()
    {
    }

    public override void Stop()
    {
        loginPanel.Changed += OnContentChanged;
        loginPanel.Submitted += OnSubmitted;
        endpointTextBox.TextChanged += OnContentChanged;
        endpointTextBox.KeyPress += OnKeyPress;
        httpsCheckBox.CheckedChanged += OnContentChanged;
    }

    /// <summary>Read-only use: the keys stay masked.</summary>
    public override void SetEnabled(bool enabled)
    {
        if (!enabled)
        {
            loginPanel.SetPasswordMasked(true);
        }
    }

    private void OnContentChanged(object sender, EventArgs e)
    {
        ContentChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnSubmitted(object sender, EventArgs e)
    {
        Submitted?.Invoke(this, EventArgs.Empty);
    }

    private void OnKeyPress(object sender, KeyPressEventArgs e)
    {
        if ('\r' == e.KeyChar)
        {
            Submitted?.Invoke(this, EventArgs.Empty);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.loginPanel = new LoginPanel();
        this.endpointLabel = new TextLabel();
        this.endpointTextBox = new TextBox();
        this.endpointHintLabel = new HintLabel();
        this.httpsCheckBox = new CheckBox();
        this.SuspendLayout();
        // loginPanel
        this.loginPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.loginPanel.Location = new Point(0, 0);
        this.loginPanel.Margin = new Padding(0);
        this.loginPanel.Name = "loginPanel";
        this.loginPanel.Size = new Size(650, 180);
        this.loginPanel.TabIndex = 0;
        // endpointLabel
        this.endpointLabel.AutoSize = true;
        this.endpointLabel.Location = new Point(0, 185);
        this.endpointLabel.Margin = new Padding(5, 0, 5, 0);
        this.endpointLabel.Name = "endpointLabel";
        this.endpointLabel.Size = new Size(120, 16);
        this.endpointLabel.TabIndex = 10;
        this.endpointLabel.Text = "&REST endpoint:";
        // endpointTextBox
        this.endpointTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.endpointTextBox.Location = new Point(20, 211);
        this.endpointTextBox.Margin = new Padding(5);
        this.endpointTextBox.Name = "endpointTextBox";
        this.endpointTextBox.Size = new Size(625, 22);
        this.endpointTextBox.TabIndex = 1;
        // endpointHintLabel
        this.endpointHintLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.endpointHintLabel.ForeColor = SystemColors.ControlDarkDark;
        this.endpointHintLabel.Location = new Point(20, 241);
        this.endpointHintLabel.Name = "endpointHintLabel";
        this.endpointHintLabel.Size = new Size(625, 18);
        this.endpointHintLabel.TabIndex = 11;
        this.endpointHintLabel.Text = "Host name or IP address of the storage, with the port if it is not the default one (host:port).";
        // httpsCheckBox
        this.httpsCheckBox.AutoSize = true;
        this.httpsCheckBox.Checked = true;
        this.httpsCheckBox.CheckState = CheckState.Checked;
        this.httpsCheckBox.Location = new Point(0, 275);
        this.httpsCheckBox.Name = "httpsCheckBox";
        this.httpsCheckBox.Size = new Size(250, 20);
        this.httpsCheckBox.TabIndex = 2;
        this.httpsCheckBox.Text = "Use secure transfer (&HTTPS)";
        this.httpsCheckBox.UseVisualStyleBackColor = true;
        // SettingsPanel3
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add(this.loginPanel);
        this.Controls.Add(this.endpointLabel);
        this.Controls.Add(this.endpointTextBox);
        this.Controls.Add(this.endpointHintLabel);
        this.Controls.Add(this.httpsCheckBox);
        this.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.Margin = new Padding(4);
        this.Name = "SettingsPanel3";
        this.Size = new Size(650, 310);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
