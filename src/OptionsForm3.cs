using System;
using System.Windows.Forms;

internal sealed class OptionsForm3 : MainForm6
{
    private static readonly System.Drawing.Size MinimumFormSize = new System.Drawing.Size(645, 579);

    private System.ComponentModel.IContainer components = null;
    private ActionButton btnOk;
    private ActionButton btnCancel;
    private TitledGroupBox m_credentialsSettings;
    private TitledGroupBox m_preferencesSettings;
    private TitledGroupBox m_passwordSettings;
    private RadioButton rbEncryptSecretKey;
    private RadioButton rbClearSecretKey;
    private RadioButton rbNoSecretKey;
    private CheckBox chkEnableOpenedAccounts;
    private HintLabel m_openedAccountsDescription;
    private HintLabel m_secretKeyDescription;
    private CheckBox chkRememberCredentials;
    private HintLabel m_passwordDescription;
    private CheckBox chkEncryptPasswords;
    private HintLabel m_rememberPasswordsDescription;
    private CheckBox chkRememberPasswordsEncrypted;
    private CheckBox chkEnableContextHelp;
    private HintLabel m_contextHelpDescription;

    public FormOptions Options
    {
        get
        {
            FormOptions data = new FormOptions();

            if (this.rbNoSecretKey.Checked)
                data.SourceMode = 0;
            else if (this.rbClearSecretKey.Checked)
                data.SourceMode = 1;
            else if (this.rbEncryptSecretKey.Checked)
                data.SourceMode = 2;
            else
                Logger.LogWarning("Unkown option");

            data.rememberCredentials = this.chkRememberCredentials.Checked;
            data.TargetEnabled = this.chkEnableOpenedAccounts.Checked;
            data.enableContextHelp = this.chkEnableContextHelp.Checked;
            data.disablePasswordEncryption = !this.chkEncryptPasswords.Checked;
            data.rememberPasswordEncrypted = this.chkEncryptPasswords.Checked && this.chkRememberPasswordsEncrypted.Checked;
            return data;
        }
        set
        {
            if (0 == value.SourceMode)
                this.rbNoSecretKey.Checked = true;
            else if (1 == value.SourceMode)
                this.rbClearSecretKey.Checked = true;
            else if (2 == value.SourceMode)
                this.rbEncryptSecretKey.Checked = true;
            else
                Logger.LogWarning("Unkown option");

            this.chkRememberCredentials.Checked = value.rememberCredentials;
            this.chkEnableOpenedAccounts.Checked = value.TargetEnabled;
            this.chkEnableContextHelp.Checked = value.enableContextHelp;
            this.chkEncryptPasswords.Checked = !value.disablePasswordEncryption;

            // No encryption flag -> no remember encrypted pass
            this.chkRememberPasswordsEncrypted.Checked = !value.disablePasswordEncryption && value.rememberPasswordEncrypted;
            this.UpdatePasswordControls();
        }
    }

    public OptionsForm3(FormOptions options) : base(MinimumFormSize)
    {
        this.InitializeComponent();
        Options = options;
        this.HookEvents();
    }

    protected override void ApplyDpiScaling(int dpi)
    {
        this.MinimumSize = new System.Drawing.Size(DpiScaling.ScaleValue(MinimumFormSize.Width, dpi), DpiScaling.ScaleValue(MinimumFormSize.Height, dpi));
    }

    private void HookEvents()
    {
        this.btnOk.Click += new EventHandler(this.btnOk_Click);
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        this.chkEncryptPasswords.CheckedChanged += new EventHandler(this.chkEncryptPasswords_CheckedChanged);
    }

    private void UpdatePasswordControls()
    {
        this.chkRememberPasswordsEncrypted.Enabled = this.chkEncryptPasswords.Checked;
        this.m_rememberPasswordsDescription.Enabled = this.chkEncryptPasswords.Checked;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.btnOk = new ActionButton();
        this.btnCancel = new ActionButton();
        this.m_credentialsSettings = new TitledGroupBox();
        this.m_preferencesSettings = new TitledGroupBox();
        this.m_passwordSettings = new TitledGroupBox();
        this.rbEncryptSecretKey = new System.Windows.Forms.RadioButton();
        this.rbClearSecretKey = new System.Windows.Forms.RadioButton();
        this.rbNoSecretKey = new System.Windows.Forms.RadioButton();
        this.chkEnableOpenedAccounts = new System.Windows.Forms.CheckBox();
        this.m_openedAccountsDescription = new HintLabel();
        this.m_secretKeyDescription = new HintLabel();
        this.chkRememberCredentials = new System.Windows.Forms.CheckBox();
        this.m_passwordDescription = new HintLabel();
        this.chkEncryptPasswords = new System.Windows.Forms.CheckBox();
        this.m_rememberPasswordsDescription = new HintLabel();
        this.chkRememberPasswordsEncrypted = new System.Windows.Forms.CheckBox();
        this.chkEnableContextHelp = new System.Windows.Forms.CheckBox();
        this.m_contextHelpDescription = new HintLabel();
        this.m_credentialsSettings.SuspendLayout();
        this.m_preferencesSettings.SuspendLayout();
        this.m_passwordSettings.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnOk
        // 
        this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnOk.IconIndex = 1;
        this.btnOk.Location = new System.Drawing.Point(408, 491);
        this.btnOk.Margin = new System.Windows.Forms.Padding(4);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(100, 36);
        this.btnOk.TabIndex = 3;
        this.btnOk.Text = "&OK";
        this.btnOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnOk.UseVisualStyleBackColor = true;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.IconIndex = 2;
        this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.btnCancel.Location = new System.Drawing.Point(516, 491);
        this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(100, 36);
        this.btnCancel.TabIndex = 4;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // m_credentialsSettings
        // 
        this.m_credentialsSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_credentialsSettings.Controls.Add(this.rbEncryptSecretKey);
        this.m_credentialsSettings.Controls.Add(this.rbClearSecretKey);
        this.m_credentialsSettings.Controls.Add(this.rbNoSecretKey);
        this.m_credentialsSettings.Controls.Add(this.chkRememberCredentials);
        this.m_credentialsSettings.Controls.Add(this.m_secretKeyDescription);
        this.m_credentialsSettings.Location = new System.Drawing.Point(12, 12);
        this.m_credentialsSettings.Name = "m_credentialsSettings";
        this.m_credentialsSettings.Size = new System.Drawing.Size(604, 169);
        this.m_credentialsSettings.TabIndex = 0;
        this.m_credentialsSettings.TabStop = false;
        this.m_credentialsSettings.Text = "Credentials";
        // 
        // m_preferencesSettings
        // 
        this.m_preferencesSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_preferencesSettings.Controls.Add(this.chkEnableOpenedAccounts);
        this.m_preferencesSettings.Controls.Add(this.m_openedAccountsDescription);
        this.m_preferencesSettings.Controls.Add(this.chkEnableContextHelp);
        this.m_preferencesSettings.Controls.Add(this.m_contextHelpDescription);
        this.m_preferencesSettings.Location = new System.Drawing.Point(12, 193);
        this.m_preferencesSettings.Name = "m_preferencesSettings";
        this.m_preferencesSettings.Size = new System.Drawing.Size(604, 138);
        this.m_preferencesSettings.TabIndex = 1;
        this.m_preferencesSettings.TabStop = false;
        this.m_preferencesSettings.Text = "Preferences";
        // 
        // m_passwordSettings
        // 
        this.m_passwordSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_passwordSettings.Controls.Add(this.chkEncryptPasswords);
        this.m_passwordSettings.Controls.Add(this.m_passwordDescription);
        this.m_passwordSettings.Controls.Add(this.chkRememberPasswordsEncrypted);
        this.m_passwordSettings.Controls.Add(this.m_rememberPasswordsDescription);
        this.m_passwordSettings.Location = new System.Drawing.Point(12, 343);
        this.m_passwordSettings.Name = "m_passwordSettings";
        this.m_passwordSettings.Size = new System.Drawing.Size(604, 138);
        this.m_passwordSettings.TabIndex = 2;
        this.m_passwordSettings.TabStop = false;
        this.m_passwordSettings.Text = "Passwords";
        // 
        // rbEncryptSecretKey
        // 
        this.rbEncryptSecretKey.AutoSize = true;
        this.rbEncryptSecretKey.Location = new System.Drawing.Point(15, 79);
        this.rbEncryptSecretKey.Name = "rbEncryptSecretKey";
        this.rbEncryptSecretKey.Size = new System.Drawing.Size(233, 20);
        this.rbEncryptSecretKey.TabIndex = 2;
        this.rbEncryptSecretKey.TabStop = true;
        this.rbEncryptSecretKey.Text = "Store encrypted secret key";
        this.rbEncryptSecretKey.UseVisualStyleBackColor = true;
        // 
        // rbClearSecretKey
        // 
        this.rbClearSecretKey.AutoSize = true;
        this.rbClearSecretKey.Location = new System.Drawing.Point(15, 53);
        this.rbClearSecretKey.Name = "rbClearSecretKey";
        this.rbClearSecretKey.Size = new System.Drawing.Size(179, 20);
        this.rbClearSecretKey.TabIndex = 1;
        this.rbClearSecretKey.TabStop = true;
        this.rbClearSecretKey.Text = "Store without encryption";
        this.rbClearSecretKey.UseVisualStyleBackColor = true;
        // 
        // rbNoSecretKey
        // 
        this.rbNoSecretKey.AutoSize = true;
        this.rbNoSecretKey.Location = new System.Drawing.Point(15, 27);
        this.rbNoSecretKey.Name = "rbNoSecretKey";
        this.rbNoSecretKey.Size = new System.Drawing.Size(150, 20);
        this.rbNoSecretKey.TabIndex = 0;
        this.rbNoSecretKey.TabStop = true;
        this.rbNoSecretKey.Text = "Never store secret key";
        this.rbNoSecretKey.UseVisualStyleBackColor = true;
        // 
        // chkEnableOpenedAccounts
        // 
        this.chkEnableOpenedAccounts.AutoSize = true;
        this.chkEnableOpenedAccounts.AutoCheck = true;
        this.chkEnableOpenedAccounts.Checked = false;
        this.chkEnableOpenedAccounts.CheckState = System.Windows.Forms.CheckState.Unchecked;
        this.chkEnableOpenedAccounts.Location = new System.Drawing.Point(15, 27);
        this.chkEnableOpenedAccounts.Margin = new System.Windows.Forms.Padding(0);
        this.chkEnableOpenedAccounts.Name = "chkEnableOpenedAccounts";
        this.chkEnableOpenedAccounts.Size = new System.Drawing.Size(198, 20);
        this.chkEnableOpenedAccounts.TabIndex = 0;
        this.chkEnableOpenedAccounts.Text = "Open connected accounts";
        this.chkEnableOpenedAccounts.TabStop = true;
        this.chkEnableOpenedAccounts.BackColor = System.Drawing.Color.Transparent;
        this.chkEnableOpenedAccounts.UseVisualStyleBackColor = true;
        // 
        // m_openedAccountsDescription
        // 
        this.m_openedAccountsDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_openedAccountsDescription.BackColor = System.Drawing.SystemColors.Control;
        this.m_openedAccountsDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.m_openedAccountsDescription.Location = new System.Drawing.Point(12, 50);
        this.m_openedAccountsDescription.Name = "m_openedAccountsDescription";
        this.m_openedAccountsDescription.Size = new System.Drawing.Size(309, 18);
        this.m_openedAccountsDescription.TabIndex = 1;
        this.m_openedAccountsDescription.Text = "Automatically open connected account at the program start.";
        // 
        // m_secretKeyDescription
        // 
        this.m_secretKeyDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_secretKeyDescription.BackColor = System.Drawing.SystemColors.Control;
        this.m_secretKeyDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.m_secretKeyDescription.Location = new System.Drawing.Point(12, 139);
        this.m_secretKeyDescription.Name = "m_secretKeyDescription";
        this.m_secretKeyDescription.Size = new System.Drawing.Size(575, 18);
        this.m_secretKeyDescription.TabIndex = 4;
        this.m_secretKeyDescription.Text = "The way how secret key should be stored.";
        // 
        // chkRememberCredentials
        // 
        this.chkRememberCredentials.AutoSize = true;
        this.chkRememberCredentials.AutoCheck = true;
        this.chkRememberCredentials.Checked = false;
        this.chkRememberCredentials.CheckState = System.Windows.Forms.CheckState.Unchecked;
        this.chkRememberCredentials.Location = new System.Drawing.Point(15, 116);
        this.chkRememberCredentials.Margin = new System.Windows.Forms.Padding(0);
        this.chkRememberCredentials.Name = "chkRememberCredentials";
        this.chkRememberCredentials.Size = new System.Drawing.Size(150, 20);
        this.chkRememberCredentials.TabIndex = 3;
        this.chkRememberCredentials.Text = "Remember sign-in";
        this.chkRememberCredentials.TabStop = true;
        this.chkRememberCredentials.BackColor = System.Drawing.Color.Transparent;
        this.chkRememberCredentials.UseVisualStyleBackColor = true;
        // 
        // m_passwordDescription
        // 
        this.m_passwordDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_passwordDescription.BackColor = System.Drawing.SystemColors.Control;
        this.m_passwordDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.m_passwordDescription.Location = new System.Drawing.Point(12, 50);
        this.m_passwordDescription.Name = "m_passwordDescription";
        this.m_passwordDescription.Size = new System.Drawing.Size(580, 18);
        this.m_passwordDescription.TabIndex = 1;
        this.m_passwordDescription.Text = "Saved account passwords are encrypted.";
        // 
        // chkEncryptPasswords
        // 
        this.chkEncryptPasswords.AutoSize = true;
        this.chkEncryptPasswords.AutoCheck = true;
        this.chkEncryptPasswords.Checked = false;
        this.chkEncryptPasswords.CheckState = System.Windows.Forms.CheckState.Unchecked;
        this.chkEncryptPasswords.Location = new System.Drawing.Point(15, 27);
        this.chkEncryptPasswords.Margin = new System.Windows.Forms.Padding(0);
        this.chkEncryptPasswords.Name = "chkEncryptPasswords";
        this.chkEncryptPasswords.Size = new System.Drawing.Size(173, 20);
        this.chkEncryptPasswords.TabIndex = 0;
        this.chkEncryptPasswords.Text = "Encrypt passwords before save";
        this.chkEncryptPasswords.TabStop = true;
        this.chkEncryptPasswords.BackColor = System.Drawing.Color.Transparent;
        this.chkEncryptPasswords.UseVisualStyleBackColor = true;
        // 
        // m_rememberPasswordsDescription
        // 
        this.m_rememberPasswordsDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_rememberPasswordsDescription.BackColor = System.Drawing.SystemColors.Control;
        this.m_rememberPasswordsDescription.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.m_rememberPasswordsDescription.Location = new System.Drawing.Point(12, 108);
        this.m_rememberPasswordsDescription.Name = "m_rememberPasswordsDescription";
        this.m_rememberPasswordsDescription.Size = new System.Drawing.Size(580, 18);
        this.m_rememberPasswordsDescription.TabIndex = 3;
        this.m_rememberPasswordsDescription.Text = "Account passwords are stored encrypted.";
        // 
        // chkRememberPasswordsEncrypted
        // 
        this.chkRememberPasswordsEncrypted.AutoSize = true;
        this.chkRememberPasswordsEncrypted.AutoCheck = true;
        this.chkRememberPasswordsEncrypted.Checked = false;
        this.chkRememberPasswordsEncrypted.CheckState = System.Windows.Forms.CheckState.Unchecked;
        this.chkRememberPasswordsEncrypted.Location = new System.Drawing.Point(15, 85);
        this.chkRememberPasswordsEncrypted.Margin = new System.Windows.Forms.Padding(0);
        this.chkRememberPasswordsEncrypted.Name = "chkRememberPasswordsEncrypted";
        this.chkRememberPasswordsEncrypted.Size = new System.Drawing.Size(210, 20);
        this.chkRememberPasswordsEncrypted.TabIndex = 2;
        this.chkRememberPasswordsEncrypted.Text = "Remember account passwords";
        this.chkRememberPasswordsEncrypted.TabStop = true;
        this.chkRememberPasswordsEncrypted.BackColor = System.Drawing.Color.Transparent;
        this.chkRememberPasswordsEncrypted.UseVisualStyleBackColor = true;
        // 
        // chkEnableContextHelp
        // 
        this.chkEnableContextHelp.AutoSize = true;
        this.chkEnableContextHelp.BackColor = System.Drawing.Color.Transparent;
        this.chkEnableContextHelp.Location = new System.Drawing.Point(15, 85);
        this.chkEnableContextHelp.Margin = new System.Windows.Forms.Padding(0);
        this.chkEnableContextHelp.Name = "chkEnableContextHelp";
        this.chkEnableContextHelp.Size = new System.Drawing.Size(139, 20);
        this.chkEnableContextHelp.TabIndex = 2;
        this.chkEnableContextHelp.Text = "Fetch context help from the web";
        this.chkEnableContextHelp.UseVisualStyleBackColor = true;
        // 
        // m_contextHelpDescription
        // 
        this.m_contextHelpDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.m_contextHelpDescription.Location = new System.Drawing.Point(12, 108);
        this.m_contextHelpDescription.Name = "m_contextHelpDescription";
        this.m_contextHelpDescription.Size = new System.Drawing.Size(580, 18);
        this.m_contextHelpDescription.TabIndex = 3;
        this.m_contextHelpDescription.Text = "Allows to download help snippets from the web.";
        // 
        // OptionsForm3
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(629, 540);
        this.Controls.Add(this.m_credentialsSettings);
        this.Controls.Add(this.m_preferencesSettings);
        this.Controls.Add(this.m_passwordSettings);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.btnCancel);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = "OptionsForm3";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Settings";
        this.m_credentialsSettings.ResumeLayout(false);
        this.m_credentialsSettings.PerformLayout();
        this.m_preferencesSettings.ResumeLayout(false);
        this.m_preferencesSettings.PerformLayout();
        this.m_passwordSettings.ResumeLayout(false);
        this.m_passwordSettings.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        this.CloseWithResult(DialogResult.OK);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        this.CloseWithResult(DialogResult.Cancel);
    }

    private void chkEncryptPasswords_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdatePasswordControls();
    }
}
