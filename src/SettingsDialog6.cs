using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class SettingsDialog6 : MainForm6
{
    private static readonly Size MinimumFormSize = new Size(695, 615);

    private Image[] buttonImages;
    private IContainer components;
    private PictureBox logoBox;
    private TextLabel descriptionLabel;
    private TextLabel titleLabel;
    private ActionButton cancelButton;
    private ActionButton okButton;
    private SeparatorLine separatorLine;
    private TextBox nameBox;
    private TextLabel nameLabel;
    private HintLabel nameHint;
    private AutoCompletePathSelector sourcePathBox;
    private TextLabel sourceLabel;
    private HintLabel sourceHint;
    private TextBox valueBox;
    private TextLabel valueLabel;
    private HintLabel valueHint;
    private HelpLinkLabel helpLink;
    private AutoCompletePathSelector targetPathBox;
    private TextLabel targetLabel;
    private HintLabel targetHint;
    private HintLabel enabledHint;
    private CheckBox enabledBox;

    public EncodedProfileEntry Settings
    {
        get
        {
            return new EncodedProfileEntry
            {
                Primary = new WildcardPattern
                {
                    Pattern = sourcePathBox.Text
                },
                Secondary = new WildcardPattern
                {
                    Pattern = targetPathBox.Text
                },
                Profile = new ProfileRecord2
                {
                    Name = nameBox.Text,
                    Value = valueBox.Text
                },
                IsEnabled = enabledBox.Checked
            };
        }
        set
        {
            sourcePathBox.Text = value.Primary.Pattern;
            sourcePathBox.InitialDirectory = new NameValueEntry(
                ResourceStrings.GetString(8020) == value.Primary.Pattern
                ? SessionState.Path
                : value.Primary.Pattern.Trim(new[] {'*'}), value.Secondary.Pattern.Trim(new[] {'*'})).FullText;
            targetPathBox.Text = value.Secondary.Pattern;
            targetPathBox.InitialDirectory = sourcePathBox.InitialDirectory;
            nameBox.Text = value.Profile.Name;
            valueBox.Text = value.Profile.Value;
            enabledBox.Checked = value.IsEnabled;
        }
    }

    public SettingsDialog6(EncodedProfileEntry data_)
        : base(MinimumFormSize)
    {
        InitializeComponent();
        if (null == data_)
        {
            Settings = new EncodedProfileEntry();
            Text = ResourceStrings.GetString(644);
            titleLabel.Text = ResourceStrings.GetString(882);
            descriptionLabel.Text = ResourceStrings.GetString(697);
            okButton.Text = ResourceStrings.GetString(419);
            buttonImages = ButtonIconSets.SecondIcons;
            logoBox.Image = buttonImages[0];
            helpLink.Click += delegate(object a, EventArgs b)
            {
                ShowHelpTopic(Endpoints.ReportLinks.Webhooks.WebhookActions.Rotate);
            };
        }
        else
        {
            Settings = data_;
            Text = ResourceStrings.GetString(60363);
            titleLabel.Text = ResourceStrings.GetString(60363);
            descriptionLabel.Text = ResourceStrings.GetString(58126);
            okButton.Text = ResourceStrings.GetString(58130);
            buttonImages = ButtonIconSets.ThirdIcons;
            logoBox.Image = buttonImages[0];
            helpLink.Click += delegate(object a, EventArgs b)
            {
                ShowHelpTopic(Endpoints.ReportLinks.Webhooks.WebhookActions.Revoke);
            };
        }
        sourcePathBox.PathBox = sourcePathBox;
        sourcePathBox.NameBox = targetPathBox;
        targetPathBox.PathBox = sourcePathBox;
        targetPathBox.NameBox = targetPathBox;
        OnResetButton();
        sourcePathBox.TextChanged += delegate(object a, EventArgs b)
        {
            OnResetButton();
        };
        targetPathBox.KeyUp += (a, b) => OnKeysPressedOnTextBox(a, b);
        sourcePathBox.KeyUp += (a, b) => OnKeysPressedOnTextBox(a, b);
        nameBox.KeyUp += (a, b) => OnKeysPressedOnTextBox(a, b);
        valueBox.KeyUp += (a, b) => OnKeysPressedOnTextBox(a, b);
        nameBox.TextChanged += (a, b) => OnResetButton();
        valueBox.TextChanged += (a, b) => OnResetButton();
        targetPathBox.PathSelected += delegate(object a, EventArgs b)
        {
            targetPathBox.Text = targetPathBox.Text + ResourceStrings.GetString(35229);
        };
        sourcePathBox.PathSelected += delegate(object a, EventArgs b)
        {
            targetPathBox.Text = targetPathBox.Text + ResourceStrings.GetString(35440);
        };
        targetPathBox.TextChanged += (a, b) => OnResetButton();
        okButton.Click += delegate(object a, EventArgs b)
        {
            CloseWithResult(DialogResult.OK);
        };
        cancelButton.Click += delegate(object a, EventArgs b)
        {
            CloseWithResult(DialogResult.Cancel);
        };
    }

    private void OnResetButton()
    {
        okButton.Enabled = !string.IsNullOrEmpty(nameBox.Text) && !string.IsNullOrEmpty(valueBox.Text);
    }

    protected override PictureBox LogoBox
    {
        get
        {
            return logoBox;
        }
    }

    protected override Image[] ButtonImages
    {
        get
        {
            return buttonImages;
        }
    }

    protected override Size BaseMinimumSize
    {
        get
        {
            return MinimumFormSize;
        }
    }

    private void OnKeysPressedOnTextBox(object sender, KeyEventArgs e)
    {
        if (Keys.Return == e.KeyCode)
        {
            okButton.PerformClick();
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
        logoBox = new PictureBox();
        descriptionLabel = new TextLabel();
        titleLabel = new TextLabel();
        cancelButton = new ActionButton();
        okButton = new ActionButton();
        separatorLine = new SeparatorLine();
        nameBox = new TextBox();
        nameLabel = new TextLabel();
        nameHint = new HintLabel();
        sourcePathBox = new AutoCompletePathSelector();
        sourceLabel = new TextLabel();
        sourceHint = new HintLabel();
        valueBox = new TextBox();
        valueLabel = new TextLabel();
        valueHint = new HintLabel();
        helpLink = new HelpLinkLabel();
        targetPathBox = new AutoCompletePathSelector();
        targetLabel = new TextLabel();
        targetHint = new HintLabel();
        enabledHint = new HintLabel();
        enabledBox = new CheckBox();
        ((ISupportInitialize)logoBox).BeginInit();
        SuspendLayout();
        logoBox.Image = cylelin.ui.Properties.Resources.ResourceImage084;
        logoBox.Location = new Point(16, 15);
        logoBox.Margin = new Padding(4);
        logoBox.Name = ResourceStrings.GetString(34236);
        logoBox.Size = new Size(48, 48);
        logoBox.SizeMode = PictureBoxSizeMode.AutoSize;
        logoBox.TabIndex = 0;
        logoBox.TabStop = false;
        descriptionLabel.AutoSize = true;
        descriptionLabel.Location = new Point(79, 47);
        descriptionLabel.Margin = new Padding(4, 0, 4, 0);
        descriptionLabel.Name = ResourceStrings.GetString(55382);
        descriptionLabel.Size = new Size(163, 16);
        descriptionLabel.TabIndex = 4;
        descriptionLabel.Text = ResourceStrings.GetString(55366);
        titleLabel.AutoSize = true;
        titleLabel.Font = new Font(ResourceStrings.GetString(57260), 10.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        titleLabel.Location = new Point(79, 15);
        titleLabel.Margin = new Padding(4, 0, 4, 0);
        titleLabel.Name = ResourceStrings.GetString(57101);
        titleLabel.Size = new Size(187, 16);
        titleLabel.TabIndex = 14;
        titleLabel.Text = ResourceStrings.GetString(55420);
        cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cancelButton.IconIndex = 2;
        cancelButton.Location = new Point(566, 528);
        cancelButton.Margin = new Padding(4);
        cancelButton.Name = ResourceStrings.GetString(49425);
        cancelButton.Size = new Size(100, 36);
        cancelButton.TabIndex = 8;
        cancelButton.Text = ResourceStrings.GetString(51120);
        cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        cancelButton.UseVisualStyleBackColor = true;
        okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        okButton.IconIndex = 1;
        okButton.Location = new Point(410, 528);
        okButton.Margin = new Padding(4);
        okButton.Name = ResourceStrings.GetString(34265);
        okButton.Size = new Size(148, 36);
        okButton.TabIndex = 7;
        okButton.Text = ResourceStrings.GetString(34241);
        okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        okButton.UseVisualStyleBackColor = true;
        separatorLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        separatorLine.Location = new Point(16, 81);
        separatorLine.Name = ResourceStrings.GetString(60019);
        separatorLine.Size = new Size(650, 2);
        separatorLine.TabIndex = 35;
        separatorLine.TabStop = false;
        nameBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        nameBox.Location = new Point(34, 307);
        nameBox.Name = ResourceStrings.GetString(34209);
        nameBox.Size = new Size(632, 22);
        nameBox.TabIndex = 4;
        nameLabel.AutoSize = true;
        nameLabel.Location = new Point(13, 281);
        nameLabel.Name = ResourceStrings.GetString(34262);
        nameLabel.Size = new Size(62, 16);
        nameLabel.TabIndex = 58;
        nameLabel.Text = ResourceStrings.GetString(35499);
        nameHint.AutoSize = true;
        nameHint.ForeColor = SystemColors.ControlDarkDark;
        nameHint.Location = new Point(31, 337);
        nameHint.Name = ResourceStrings.GetString(35525);
        nameHint.Size = new Size(154, 16);
        nameHint.TabIndex = 57;
        nameHint.Text = ResourceStrings.GetString(35564);
        sourcePathBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        sourcePathBox.PathBox = null;
        sourcePathBox.Location = new Point(34, 123);
        sourcePathBox.Name = ResourceStrings.GetString(34173);
        sourcePathBox.Size = new Size(632, 22);
        sourcePathBox.TabIndex = 0;
        sourceLabel.AutoSize = true;
        sourceLabel.Location = new Point(13, 97);
        sourceLabel.Name = ResourceStrings.GetString(33949);
        sourceLabel.Size = new Size(140, 16);
        sourceLabel.TabIndex = 53;
        sourceLabel.Text = ResourceStrings.GetString(34293);
        sourceHint.AutoSize = true;
        sourceHint.ForeColor = SystemColors.ControlDarkDark;
        sourceHint.Location = new Point(31, 153);
        sourceHint.Name = ResourceStrings.GetString(34272);
        sourceHint.Size = new Size(572, 16);
        sourceHint.TabIndex = 52;
        sourceHint.Text = ResourceStrings.GetString(34076);
        valueBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        valueBox.Location = new Point(34, 399);
        valueBox.Name = ResourceStrings.GetString(38949);
        valueBox.Size = new Size(632, 22);
        valueBox.TabIndex = 5;
        valueLabel.AutoSize = true;
        valueLabel.Location = new Point(13, 373);
        valueLabel.Name = ResourceStrings.GetString(40526);
        valueLabel.Size = new Size(72, 16);
        valueLabel.TabIndex = 61;
        valueLabel.Text = ResourceStrings.GetString(59820);
        valueHint.AutoSize = true;
        valueHint.ForeColor = SystemColors.ControlDarkDark;
        valueHint.Location = new Point(31, 429);
        valueHint.Name = ResourceStrings.GetString(59843);
        valueHint.Size = new Size(111, 16);
        valueHint.TabIndex = 60;
        valueHint.Text = ResourceStrings.GetString(55352);
        helpLink.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        helpLink.AutoSize = true;
        helpLink.Location = new Point(594, 9);
        helpLink.Name = ResourceStrings.GetString(34200);
        helpLink.Size = new Size(73, 16);
        helpLink.TabIndex = 9;
        helpLink.TabStop = true;
        helpLink.Text = ResourceStrings.GetString(34184);
        targetPathBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        targetPathBox.PathBox = null;
        targetPathBox.Location = new Point(34, 215);
        targetPathBox.Name = ResourceStrings.GetString(35738);
        targetPathBox.Size = new Size(632, 22);
        targetPathBox.TabIndex = 2;
        targetLabel.AutoSize = true;
        targetLabel.Location = new Point(13, 189);
        targetLabel.Name = ResourceStrings.GetString(35758);
        targetLabel.Size = new Size(167, 16);
        targetLabel.TabIndex = 72;
        targetLabel.Text = ResourceStrings.GetString(35813);
        targetHint.AutoSize = true;
        targetHint.ForeColor = SystemColors.ControlDarkDark;
        targetHint.Location = new Point(31, 245);
        targetHint.Name = ResourceStrings.GetString(35611);
        targetHint.Size = new Size(620, 16);
        targetHint.TabIndex = 71;
        targetHint.Text = ResourceStrings.GetString(35644);
        enabledHint.AutoSize = true;
        enabledHint.ForeColor = SystemColors.ControlDarkDark;
        enabledHint.Location = new Point(13, 493);
        enabledHint.Name = ResourceStrings.GetString(33806);
        enabledHint.Size = new Size(513, 16);
        enabledHint.TabIndex = 74;
        enabledHint.Text = ResourceStrings.GetString(33853);
        enabledBox.AutoSize = true;
        enabledBox.Location = new Point(16, 468);
        enabledBox.Margin = new Padding(0);
        enabledBox.Name = ResourceStrings.GetString(40550);
        enabledBox.Size = new Size(78, 20);
        enabledBox.TabIndex = 6;
        enabledBox.Text = ResourceStrings.GetString(34192);
        enabledBox.BackColor = Color.Transparent;
        enabledBox.UseVisualStyleBackColor = true;
        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;
        ClientSize = new Size(679, 577);
        Controls.Add(enabledHint);
        Controls.Add(enabledBox);
        Controls.Add(targetPathBox);
        Controls.Add(targetLabel);
        Controls.Add(targetHint);
        Controls.Add(helpLink);
        Controls.Add(valueBox);
        Controls.Add(valueLabel);
        Controls.Add(valueHint);
        Controls.Add(nameBox);
        Controls.Add(nameLabel);
        Controls.Add(nameHint);
        Controls.Add(sourcePathBox);
        Controls.Add(sourceLabel);
        Controls.Add(sourceHint);
        Controls.Add(separatorLine);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        Controls.Add(titleLabel);
        Controls.Add(descriptionLabel);
        Controls.Add(logoBox);
        Font = new Font(ResourceStrings.GetString(57260), 9.75f);
        Margin = new Padding(4);
        Name = ResourceStrings.GetString(33933);
        StartPosition = FormStartPosition.Manual;
        Text = ResourceStrings.GetString(33812);
        ((ISupportInitialize)logoBox).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
