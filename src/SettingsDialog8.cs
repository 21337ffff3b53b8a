/*
 * Creates or edits a coded rule by pairing a channel-kind drop-down with a date/amount editor, and
 * turns their contents back into a rule object each time the value is read. The constructor fills
 * the kind list before it assigns CurrentValue, because the setter selects a kind by its name. A
 * null rule gives the add-mode captions and images and a default offset of 60. A non-null rule
 * gives the edit-mode captions and locks the kind list. Resizing and DPI changes both re-run
 * LayoutControls, the buttons close the dialog with the matching DialogResult, and Enter in the
 * editor presses OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

internal sealed class SettingsDialog8 : MainForm6
{
    private Image[] images;
    /// <summary>
    /// Set once in the constructor, this flag alone chooses the type the getter builds, so a
    /// passed-in rule is read back as ExactRule or PrefixRule by this flag, not by its own type.
    /// </summary>
    private readonly bool exactRule;
    private IContainer components;
    private PictureBox logoPictureBox;
    private TextLabel descriptionLabel;
    private TextLabel titleLabel;
    private ActionButton cancelButton;
    private ActionButton okButton;
    private SeparatorLine separatorLine;
    private HelpLinkLabel helpLinkLabel;
    private TextLabel kindLabel;
    private ChoiceBox kindComboBox;
    private DateModeEditor dateModeEditor;

    public SettingsDialog8(CodedRule rule, bool exact, IEnumerable<Category> kinds)
        : base(baseSize)
    {
        InitializeComponent();
        exactRule = exact;
        // Must run before CurrentValue is assigned: it selects index 0, so kindComboBox.Text
        // already names a valid kind when the default rule is built below.
        FillKinds(exact, kinds);
        HookEvents();

        if (rule == null)
        {
            CurrentValue = new ExactRule
            {
                Kind = ChannelKindCatalog.Current[kindComboBox.Text],
                Offset = 60L
            };
            Text = ResourceStrings.GetString(63817);
            titleLabel.Text = ResourceStrings.GetString(58730);
            descriptionLabel.Text = ResourceStrings.GetString(63750);
            okButton.Text = ResourceStrings.GetString(63846);
            images = ImageGroups.TertiaryImageSet;
            logoPictureBox.Image = images[0];
        }
        else
        {
            CurrentValue = rule;
            Text = ResourceStrings.GetString(58503);
            titleLabel.Text = ResourceStrings.GetString(58503);
            descriptionLabel.Text = ResourceStrings.GetString(53621);
            okButton.Text = ResourceStrings.GetString(60376);
            images = ImageGroups.QuaternaryImageSet;
            logoPictureBox.Image = images[0];
            // In edit mode the kind is fixed; only the editor's amount and date can change.
            kindComboBox.Enabled = false;
        }
    }

    public CodedRule CurrentValue
    {
        // Each read builds a fresh rule from the current control values; only the exact variant
        // carries the editor's Date.
        get
        {
            if (exactRule)
            {
                return new ExactRule
                {
                    Offset = dateModeEditor.Amount,
                    Date = dateModeEditor.Date,
                    Kind = ChannelKindCatalog.Current[this.kindComboBox.Text]
                };
            }
            else
            {
                return new PrefixRule
                {
                    Offset = dateModeEditor.Amount,
                    Kind = ChannelKindCatalog.Current[this.kindComboBox.Text]
                };
            }
        }
        set
        {
            dateModeEditor.Amount = value.Offset;
            dateModeEditor.Date = value.Date;
            // The catalog indexer maps both ways: Category to display name here, and name back to
            // Category in the getter.
            string kindName = ChannelKindCatalog.Current[value.Kind];
            // Adding a missing name lets a rule whose kind is not among the listed kinds still be
            // shown and selected.
            if (!kindComboBox.Items.Contains(kindName))
                kindComboBox.Items.Add(kindName);
            kindComboBox.Text = kindName;
        }
    }

    protected override void ApplyDpiScaling(int dpi)
    {
        base.ApplyDpiScaling(dpi);
        LayoutControls(dpi);
    }

    protected override PictureBox LogoBox
    {
        get
        {
            return logoPictureBox;
        }
    }

    protected override System.Drawing.Image[] ButtonImages
    {
        get
        {
            return images;
        }
    }

    protected override Size BaseMinimumSize
    {
        get
        {
            return baseSize;
        }
    }

    private void FillKinds(bool modeChoices, IEnumerable<Category> kinds)
    {
        dateModeEditor.ModeChoices = modeChoices;
        if (kinds == null)
            kinds = ChannelKindCatalog.Current.VisibleKinds;
        foreach (Category kind in kinds)
            kindComboBox.Items.Add(ChannelKindCatalog.Current[kind]);
        // Needs at least one kind in the list, since index 0 must exist.
        kindComboBox.SelectedIndex = 0;
    }

    private void HookEvents()
    {
        Resize += new EventHandler(OnFormResize);
        helpLinkLabel.Click += new EventHandler(OnHelpClick);
        dateModeEditor.ForwardedKeyPress += new KeyPressEventHandler(OnEditorKeyPress);
        okButton.Click += new EventHandler(OnOkClick);
        cancelButton.Click += new EventHandler(OnCancelClick);
    }

    private void OnEditorKeyPress(object sender, KeyPressEventArgs e)
    {
        // A carriage return forwarded from the editor submits the dialog through the OK button's
        // normal click path.
        if ('\r' == e.KeyChar)
            okButton.PerformClick();
    }

    private void LayoutControls(int dpi)
    {
        // At 96 dpi with a client width of 474, cancel goes to 474 - 13 - 100 = 361 and OK to 361
        // - 8 - 148 = 205, which matches the designer positions.
        int margin = DpiScaling.ScaleValue(13, dpi);
        separatorLine.Width = ClientSize.Width - separatorLine.Left - margin;
        kindComboBox.Width = ClientSize.Width - kindComboBox.Left - margin;
        // Uses 10 rather than 13 because the editor starts 3 px further left; 474 - 13 - 10 = 451
        // restores its designer width.
        dateModeEditor.Width = ClientSize.Width - dateModeEditor.Left - DpiScaling.ScaleValue(10, dpi);
        cancelButton.Left = ClientSize.Width - margin - cancelButton.Width;
        okButton.Left = cancelButton.Left - DpiScaling.ScaleValue(8, dpi) - okButton.Width;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        logoPictureBox = new PictureBox();
        descriptionLabel = new TextLabel();
        titleLabel = new TextLabel();
        cancelButton = new ActionButton();
        okButton = new ActionButton();
        separatorLine = new SeparatorLine();
        helpLinkLabel = new HelpLinkLabel();
        kindLabel = new TextLabel();
        kindComboBox = new ChoiceBox();
        dateModeEditor = new DateModeEditor();
        ((ISupportInitialize)logoPictureBox).BeginInit();
        SuspendLayout();

        logoPictureBox.Image = cylelin.ui.Properties.Resources.Image1292;
        logoPictureBox.Location = new Point(16, 15);
        logoPictureBox.Margin = new Padding(4);
        logoPictureBox.Name = ResourceStrings.GetString(54923);
        logoPictureBox.Size = new Size(48, 48);
        logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
        logoPictureBox.TabIndex = 0;
        logoPictureBox.TabStop = false;

        descriptionLabel.AutoSize = true;
        descriptionLabel.Location = new Point(79, 47);
        descriptionLabel.Margin = new Padding(4, 0, 4, 0);
        descriptionLabel.Name = ResourceStrings.GetString(55052);
        descriptionLabel.Size = new Size(163, 16);
        descriptionLabel.TabIndex = 4;
        descriptionLabel.Text = ResourceStrings.GetString(53350);

        titleLabel.AutoSize = true;
        titleLabel.Font = new Font(ResourceStrings.GetString(55196), 10.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        titleLabel.Location = new Point(79, 15);
        titleLabel.Margin = new Padding(4, 0, 4, 0);
        titleLabel.Name = ResourceStrings.GetString(53289);
        titleLabel.Size = new Size(187, 16);
        titleLabel.TabIndex = 14;
        titleLabel.Text = ResourceStrings.GetString(53327);

        cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cancelButton.IconIndex = 2;
        cancelButton.Location = new Point(361, 240);
        cancelButton.Margin = new Padding(4);
        cancelButton.Name = ResourceStrings.GetString(49907);
        cancelButton.Size = new Size(100, 36);
        cancelButton.TabIndex = 16;
        cancelButton.Text = ResourceStrings.GetString(55065);
        cancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        cancelButton.UseVisualStyleBackColor = true;

        okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        okButton.IconIndex = 1;
        okButton.Location = new Point(205, 240);
        okButton.Margin = new Padding(4);
        okButton.Name = ResourceStrings.GetString(55057);
        okButton.Size = new Size(148, 36);
        okButton.TabIndex = 15;
        okButton.Text = ResourceStrings.GetString(55242);
        okButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        okButton.UseVisualStyleBackColor = true;

        separatorLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        separatorLine.Location = new Point(16, 81);
        separatorLine.Name = ResourceStrings.GetString(55257);
        separatorLine.Size = new Size(445, 2);
        separatorLine.TabIndex = 35;
        separatorLine.TabStop = false;

        helpLinkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        helpLinkLabel.AutoSize = true;
        helpLinkLabel.Location = new Point(389, 9);
        helpLinkLabel.Name = ResourceStrings.GetString(55086);
        helpLinkLabel.Size = new Size(73, 16);
        helpLinkLabel.TabIndex = 17;
        helpLinkLabel.TabStop = true;
        helpLinkLabel.Text = ResourceStrings.GetString(55294);

        kindLabel.AutoSize = true;
        kindLabel.Location = new Point(13, 101);
        kindLabel.Name = ResourceStrings.GetString(54955);
        kindLabel.Size = new Size(131, 16);
        kindLabel.TabIndex = 36;
        kindLabel.Text = ResourceStrings.GetString(49960);

        kindComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        kindComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        kindComboBox.FormattingEnabled = true;
        kindComboBox.Location = new Point(16, 126);
        kindComboBox.Name = ResourceStrings.GetString(55266);
        kindComboBox.Size = new Size(445, 24);
        kindComboBox.TabIndex = 37;

        dateModeEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        dateModeEditor.Date = new DateTime(0L);
        dateModeEditor.Amount = -1L;
        dateModeEditor.Font = new Font(ResourceStrings.GetString(55196), 9.75f);
        dateModeEditor.Location = new Point(13, 157);
        dateModeEditor.Margin = new Padding(4);
        dateModeEditor.Name = ResourceStrings.GetString(55100);
        dateModeEditor.Size = new Size(451, 59);
        dateModeEditor.TabIndex = 38;

        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;
        ClientSize = new Size(474, 289);
        Controls.Add(dateModeEditor);
        Controls.Add(kindComboBox);
        Controls.Add(kindLabel);
        Controls.Add(helpLinkLabel);
        Controls.Add(separatorLine);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        Controls.Add(titleLabel);
        Controls.Add(descriptionLabel);
        Controls.Add(logoPictureBox);
        Font = new Font(ResourceStrings.GetString(55196), 9.75f);
        Margin = new Padding(4);
        Name = ResourceStrings.GetString(55223);
        StartPosition = FormStartPosition.Manual;
        Text = ResourceStrings.GetString(55215);
        ((ISupportInitialize)logoPictureBox).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Passed to the base constructor and returned as BaseMinimumSize, so both use the same
    /// unscaled size.
    /// </summary>
    private static readonly Size baseSize = new Size(490, 327);

    private void OnFormResize(object sender, EventArgs e)
    {
        // Reads the form's current DPI so that margins scale the same way as in ApplyDpiScaling.
        LayoutControls(ControlDpi.Of(this));
    }

    private void OnHelpClick(object sender, EventArgs e)
    {
        ShowHelpTopic(Endpoints.UserLinks.Teams.Invites);
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        CloseWithResult(DialogResult.OK);
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        CloseWithResult(DialogResult.Cancel);
    }
}
