/*
 * Edits one rule section in a dialog with four tabs: a path and item list, two entry lists each
 * with a toggle, and an offset and a flag option. The Model setter sorts a section's children onto
 * these controls by rule type, and the getter builds a new section from the controls on every
 * read. The constructor loads either a blank section or the given one and picks titles, images and
 * help topic to match. Each input change goes through OnInputChanged, which enables OK only while
 * at least one rule would be produced, and resize, layout and DPI changes recompute widths from
 * the client area.
 */
using cylelin.ui;
using System.Linq;

internal sealed class SettingsDialog9 : MainForm6
{
    /// <summary>
    /// Passed to the base constructor and also returned by BaseMinimumSize, so both report the same
    /// minimum.
    /// </summary>
    private static readonly System.Drawing.Size InitialMinimumSize = new System.Drawing.Size(700, 780);
    /// <summary>
    /// Chosen by the constructor: element 0 becomes the logo and the whole array is handed to the
    /// base class through ButtonImages.
    /// </summary>
    private System.Drawing.Image[] images;
    /// <summary>
    /// Kept by the Model setter so the getter writes the same Id back. For a new rule it is
    /// whatever Id the blank section carries.
    /// </summary>
    private string ruleId;
    private readonly string basePath;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox logoPictureBox;
    private TextLabel subtitleLabel;
    private TextLabel titleLabel;
    private ActionButton cancelButton;
    private ActionButton okButton;
    private SeparatorLine separatorLine;
    private HelpLinkLabel helpLinkLabel;
    private System.Windows.Forms.CheckBox enabledCheckBox;
    private HintLabel footerHintLabel;
    private OwnerDrawTabControl tabControl;
    private System.Windows.Forms.TabPage primaryTabPage;
    private System.Windows.Forms.TabPage secondaryTabPage;
    private System.Windows.Forms.TabPage cleanupTabPage;
    private System.Windows.Forms.TabPage filterTabPage;
    private HintLabel filterHintLabel;
    private TextLabel entriesLabel;
    private OptionalPathSelector pathSelector;
    private TextLabel pathLabel;
    private HintLabel pathHintLabel;
    private EntryListPanel entryListPanel;
    private TitledGroupBox primaryGroupBox;
    private EntryListControl primaryEntryList;
    private HintLabel primaryHintLabel;
    private TitledGroupBox secondaryGroupBox;
    private HintLabel secondaryHintLabel;
    private EntryListControl secondaryEntryList;
    private SettingToggleControl primaryToggle;
    private SettingToggleControl secondaryToggle;
    private TitledGroupBox offsetGroupBox;
    private System.Windows.Forms.CheckBox offsetCheckBox;
    private HintLabel offsetHintLabel;
    private TitledGroupBox flagGroupBox;
    private System.Windows.Forms.CheckBox flagCheckBox;
    private HintLabel flagHintLabel;
    private System.Windows.Forms.NumericUpDown offsetNumericUpDown;
    private HintLabel conflictWarningLabel;

    public Section Model
    {
        get
        {
            // A new Section is built on each read, so changes to a returned object never flow back
            // into the dialog. The enabled checkbox maps to IsPrimary.
            Section model = new Section() { Id = ruleId, Metadata = new RuleSet2() { Title = pathSelector.Text, Items = new ItemSet(entryListPanel.Entries) }, IsPrimary = enabledCheckBox.Checked };
            // Children are appended in a fixed order: primary entries, secondary entries, the two
            // toggles, the offset rule, then the flag rule.
            model.AddChildren(primaryEntryList.Entries);
            model.AddChildren(secondaryEntryList.Entries);
            if (primaryToggle.Setting.HasValue)
            {
                model.AddChild(primaryToggle.Setting);
            }

            if (secondaryToggle.Setting.HasValue)
            {
                model.AddChild(secondaryToggle.Setting);
            }

            if (offsetCheckBox.Checked)
            {
                // The decimal value is cast to long. The control's Minimum and Maximum keep it in
                // range.
                model.AddChild(new PlainRule() { Offset = (long)offsetNumericUpDown.Value });
            }

            if (flagCheckBox.Checked)
            {
                // A flagged ActiveRule stands for the flag checkbox. The setter tells it apart
                // from the primary toggle's rule by IsFlagged.
                model.AddChild(new ActiveRule() { IsFlagged = true });
            }

            return model;
        }

        set
        {
            ruleId = value.Id;
            pathSelector.Text = value.Metadata.Title;
            // Items and entries are appended to what the controls already hold. Nothing is cleared
            // first, so a second assignment adds to the first.
            CommonExtensions.ForEach<ProfileRecord2>(value.Metadata.Items.Items, AddEntryItem);
            foreach (Rule rule in value.Children)
            {
                ExactRule exactRule = rule as ExactRule;
                if (exactRule != null)
                {
                    primaryEntryList.AddEntry(exactRule);
                    continue;
                }

                ActiveRule activeRule = rule as ActiveRule;
                // Checked before the plain ActiveRule case, so a flagged rule sets the checkbox
                // and never replaces the primary toggle's setting.
                if (activeRule != null && activeRule.IsFlagged)
                {
                    flagCheckBox.Checked = true;
                    continue;
                }

                if (rule is ActiveRule)
                {
                    primaryToggle.Setting = rule;
                    continue;
                }

                // A prefix rule is added without continue, so it also passes through the
                // PassiveRule and PlainRule checks below.
                PrefixRule prefixRule = rule as PrefixRule;
                if (prefixRule != null)
                {
                    secondaryEntryList.AddEntry(prefixRule);
                }

                if (rule is PassiveRule)
                {
                    secondaryToggle.Setting = rule;
                }
                else
                {
                    PlainRule plainRule = rule as PlainRule;
                    if (plainRule != null)
                    {
                        offsetCheckBox.Checked = true;
                        // NumericUpDown throws ArgumentOutOfRangeException if the offset is
                        // outside its Minimum and Maximum.
                        offsetNumericUpDown.Value = plainRule.Offset;
                    }
                }
            }

            enabledCheckBox.Checked = value.IsPrimary;
        }
    }

    /// <summary>
    /// Order matters here. Controls must exist before basePath and the path are set, and handlers
    /// are attached before Model is assigned, so checkbox changes made while loading already run
    /// their handlers (for example, enabling the offset input).
    /// </summary>
    public SettingsDialog9(string basePath, Section section) : base(InitialMinimumSize)
    {
        InitializeComponent();
        this.basePath = basePath;
        InitializePath();
        AttachEventHandlers();
        if (section == null)
        {
            // A blank section starts with empty metadata and IsPrimary true, so the enabled
            // checkbox starts checked.
            Model = new Section() { Metadata = new RuleSet2(), IsPrimary = true };
            Text = ResourceStrings.GetString(70003);
            titleLabel.Text = ResourceStrings.GetString(69970);
            subtitleLabel.Text = ResourceStrings.GetString(69788);
            okButton.Text = ResourceStrings.GetString(69889);
            images = ImageGroups.TertiaryImageSet;
            logoPictureBox.Image = images[0];
            helpLinkLabel.Click += ShowNewRuleHelp;
        }
        else
        {
            Model = section;
            Text = ResourceStrings.GetString(73255);
            titleLabel.Text = ResourceStrings.GetString(73255);
            subtitleLabel.Text = ResourceStrings.GetString(73445);
            okButton.Text = ResourceStrings.GetString(69855);
            images = ImageGroups.QuaternaryImageSet;
            logoPictureBox.Image = images[0];
            helpLinkLabel.Click += ShowEditRuleHelp;
        }
    }

    /// <summary>
    /// The base scaling runs first, then the widths are recomputed for the new dpi.
    /// </summary>
    protected override void ApplyDpiScaling(int dpi)
    {
        base.ApplyDpiScaling(dpi);
        LayoutControls(dpi);
    }

    protected override System.Windows.Forms.PictureBox LogoBox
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

    protected override System.Drawing.Size BaseMinimumSize
    {
        get
        {
            return InitialMinimumSize;
        }
    }

    private void InitializePath()
    {
        pathSelector.AllowEdit = false;
        // Model here is the getter, which rebuilds a section from the controls, so the title comes
        // from the selector's current text.
        pathSelector.InitialDirectory = basePath + ResourceStrings.GetString(72988) + Model.Metadata.Title;
        // Sets the OK button's initial state from the designer defaults before any section is
        // loaded.
        OnInputChanged();
    }

    private void AttachEventHandlers()
    {
        Resize += OnFormResize;
        enabledCheckBox.CheckedChanged += OnEnabledCheckedChanged;
        okButton.Click += OnOkClick;
        secondaryToggle.ValueChangedCallback += OnSecondaryToggleChanged;
        tabControl.Layout += OnTabControlLayout;
        secondaryEntryList.Changed += OnSecondaryEntriesChanged;
        flagCheckBox.CheckedChanged += OnFlagCheckedChanged;
        primaryToggle.KeyPressCallback += OnToggleKeyPress;
        secondaryToggle.KeyPressCallback += OnToggleKeyPress;
        cancelButton.Click += OnCancelClick;
        primaryEntryList.Changed += OnPrimaryEntriesChanged;
        primaryToggle.ValueChangedCallback += OnPrimaryToggleChanged;
        offsetCheckBox.CheckedChanged += OnOffsetCheckedChanged;
    }

    protected override System.Windows.Forms.Button DefaultButton
    {
        get
        {
            return okButton;
        }
    }

    private void LayoutControls(int dpi)
    {
        // At a scale of 1 with a 725-wide client: cancel.Left = 725 - 13 - 100 = 612 and ok.Left =
        // 612 - 8 - 148 = 456, which match the designer positions.
        int margin = DpiScaling.ScaleValue(13, dpi);
        cancelButton.Left = ClientSize.Width - margin - cancelButton.Width;
        okButton.Left = cancelButton.Left - DpiScaling.ScaleValue(8, dpi) - okButton.Width;
        tabControl.Width = ClientSize.Width - tabControl.Left - margin;
        separatorLine.Width = ClientSize.Width - separatorLine.Left - margin;
        LayoutTabPages(dpi);
    }

    /// <summary>
    /// Each call passes unscaled left and right margins that match the designer layout. Controls
    /// nested in group boxes fit to the group box, not the tab page.
    /// </summary>
    private void LayoutTabPages(int dpi)
    {
        FitToParent(pathSelector, 28, 6, dpi);
        FitToParent(secondaryGroupBox, 18, 7, dpi);
        FitToParent(secondaryHintLabel, 15, 6, dpi);
        FitToParent(secondaryEntryList, 6, 6, dpi);
        FitToParent(primaryGroupBox, 18, 7, dpi);
        FitToParent(primaryEntryList, 6, 6, dpi);
        FitToParent(primaryHintLabel, 15, 6, dpi);
        FitToParent(primaryToggle, 18, 7, dpi);
        FitToParent(secondaryToggle, 18, 7, dpi);
        FitToParent(entryListPanel, 28, 6, dpi);
        FitToParent(filterHintLabel, 28, 6, dpi);
        FitToParent(offsetGroupBox, 18, 6, dpi);
        FitToParent(offsetHintLabel, 15, 6, dpi);
        FitToParent(flagHintLabel, 15, 6, dpi);
        FitToParent(offsetNumericUpDown, 15, 6, dpi);
        FitToParent(conflictWarningLabel, 18, 6, dpi);
        FitToParent(flagGroupBox, 18, 6, dpi);
    }

    /// <summary>
    /// Sets width and left from the parent's client width. With scaled margins of 28 and 6 and a
    /// parent 688 wide, the width is 654 and left is 28. Max clamps the width at 0 when the parent
    /// is narrower than both margins.
    /// </summary>
    private void FitToParent(System.Windows.Forms.Control control, int leftMargin, int rightMargin, int dpi)
    {
        int left = DpiScaling.ScaleValue(leftMargin, dpi);
        int right = DpiScaling.ScaleValue(rightMargin, dpi);
        control.Width = System.Math.Max(0, control.Parent.ClientSize.Width - left - right);
        control.Left = left;
        // The right anchor is removed so that only this method sizes the control, rather than the
        // anchor also stretching it on later resizes.
        control.Anchor &= ~System.Windows.Forms.AnchorStyles.Right;
    }

    protected override void OnInputChanged()
    {
        // The path, the item list and the enabled checkbox don't count here. OK needs at least one
        // entry, toggle setting, or checked offset or flag option.
        okButton.Enabled = (System.Linq.Enumerable.Any(primaryEntryList.Entries) || System.Linq.Enumerable.Any(secondaryEntryList.Entries) || primaryToggle.Setting.HasValue || secondaryToggle.Setting.HasValue || offsetCheckBox.Checked || flagCheckBox.Checked);
    }

    private void OnToggleKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        // Enter in either toggle presses OK. The check below still runs afterwards, even if the
        // dialog is closing.
        if (e.KeyChar == '\r')
        {
            okButton.PerformClick();
        }

        OnInputChanged();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            components?.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Positions and sizes are laid out for 96 dpi. Widths of the fitted controls are overwritten
    /// later by LayoutControls and LayoutTabPages.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog9));
        logoPictureBox = new System.Windows.Forms.PictureBox();
        subtitleLabel = new TextLabel();
        titleLabel = new TextLabel();
        cancelButton = new ActionButton();
        okButton = new ActionButton();
        separatorLine = new SeparatorLine();
        helpLinkLabel = new HelpLinkLabel();
        enabledCheckBox = new System.Windows.Forms.CheckBox();
        footerHintLabel = new HintLabel();
        tabControl = new OwnerDrawTabControl();
        filterTabPage = new System.Windows.Forms.TabPage();
        entryListPanel = new EntryListPanel();
        filterHintLabel = new HintLabel();
        entriesLabel = new TextLabel();
        pathSelector = new OptionalPathSelector();
        pathLabel = new TextLabel();
        pathHintLabel = new HintLabel();
        primaryTabPage = new System.Windows.Forms.TabPage();
        primaryToggle = new SettingToggleControl();
        primaryGroupBox = new TitledGroupBox();
        primaryHintLabel = new HintLabel();
        primaryEntryList = new EntryListControl();
        secondaryTabPage = new System.Windows.Forms.TabPage();
        secondaryToggle = new SettingToggleControl();
        secondaryGroupBox = new TitledGroupBox();
        secondaryHintLabel = new HintLabel();
        secondaryEntryList = new EntryListControl();
        cleanupTabPage = new System.Windows.Forms.TabPage();
        conflictWarningLabel = new HintLabel();
        flagGroupBox = new TitledGroupBox();
        flagCheckBox = new System.Windows.Forms.CheckBox();
        flagHintLabel = new HintLabel();
        offsetGroupBox = new TitledGroupBox();
        offsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
        offsetCheckBox = new System.Windows.Forms.CheckBox();
        offsetHintLabel = new HintLabel();
        ((System.ComponentModel.ISupportInitialize)logoPictureBox).BeginInit();
        tabControl.SuspendLayout();
        filterTabPage.SuspendLayout();
        primaryTabPage.SuspendLayout();
        primaryGroupBox.SuspendLayout();
        secondaryTabPage.SuspendLayout();
        secondaryGroupBox.SuspendLayout();
        cleanupTabPage.SuspendLayout();
        flagGroupBox.SuspendLayout();
        offsetGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)offsetNumericUpDown).BeginInit();
        SuspendLayout();
        logoPictureBox.Image = cylelin.ui.Properties.Resources.Image1292;
        logoPictureBox.Location = new System.Drawing.Point(16, 15);
        logoPictureBox.Margin = new System.Windows.Forms.Padding(4);
        logoPictureBox.Name = ResourceStrings.GetString(115278);
        logoPictureBox.Size = new System.Drawing.Size(48, 48);
        logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        logoPictureBox.TabIndex = 0;
        logoPictureBox.TabStop = false;
        subtitleLabel.AutoSize = true;
        subtitleLabel.Location = new System.Drawing.Point(79, 47);
        subtitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        subtitleLabel.Name = ResourceStrings.GetString(114948);
        subtitleLabel.Size = new System.Drawing.Size(162, 16);
        subtitleLabel.TabIndex = 4;
        subtitleLabel.Text = ResourceStrings.GetString(115002);
        titleLabel.AutoSize = true;
        titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 10.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)204));
        titleLabel.Location = new System.Drawing.Point(79, 15);
        titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        titleLabel.Name = ResourceStrings.GetString(111617);
        titleLabel.Size = new System.Drawing.Size(186, 16);
        titleLabel.TabIndex = 14;
        titleLabel.Text = ResourceStrings.GetString(113538);
        cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        cancelButton.IconIndex = 2;
        cancelButton.Location = new System.Drawing.Point(612, 693);
        cancelButton.Margin = new System.Windows.Forms.Padding(4);
        cancelButton.Name = ResourceStrings.GetString(113593);
        cancelButton.Size = new System.Drawing.Size(100, 36);
        cancelButton.TabIndex = 16;
        cancelButton.Text = ResourceStrings.GetString(113581);
        cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        cancelButton.UseVisualStyleBackColor = true;
        okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        okButton.IconIndex = 1;
        okButton.Location = new System.Drawing.Point(456, 693);
        okButton.Margin = new System.Windows.Forms.Padding(4);
        okButton.Name = ResourceStrings.GetString(113528);
        okButton.Size = new System.Drawing.Size(148, 36);
        okButton.TabIndex = 15;
        okButton.Text = ResourceStrings.GetString(113298);
        okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        okButton.UseVisualStyleBackColor = true;
        separatorLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        separatorLine.Location = new System.Drawing.Point(16, 81);
        separatorLine.Name = ResourceStrings.GetString(113286);
        separatorLine.Size = new System.Drawing.Size(696, 2);
        separatorLine.TabIndex = 35;
        separatorLine.TabStop = false;
        helpLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        helpLinkLabel.AutoSize = true;
        helpLinkLabel.Location = new System.Drawing.Point(640, 9);
        helpLinkLabel.Name = ResourceStrings.GetString(130704);
        helpLinkLabel.Size = new System.Drawing.Size(72, 16);
        helpLinkLabel.TabIndex = 17;
        helpLinkLabel.TabStop = true;
        helpLinkLabel.Text = ResourceStrings.GetString(130688);
        enabledCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        enabledCheckBox.AutoSize = true;
        enabledCheckBox.Location = new System.Drawing.Point(16, 628);
        enabledCheckBox.Margin = new System.Windows.Forms.Padding(0);
        enabledCheckBox.Name = ResourceStrings.GetString(130740);
        enabledCheckBox.Size = new System.Drawing.Size(77, 20);
        enabledCheckBox.TabIndex = 14;
        enabledCheckBox.Text = ResourceStrings.GetString(130727);
        enabledCheckBox.BackColor = System.Drawing.Color.Transparent;
        enabledCheckBox.UseVisualStyleBackColor = true;
        footerHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        footerHintLabel.AutoSize = true;
        footerHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        footerHintLabel.Location = new System.Drawing.Point(13, 653);
        footerHintLabel.Name = ResourceStrings.GetString(123010);
        footerHintLabel.Size = new System.Drawing.Size(522, 16);
        footerHintLabel.TabIndex = 66;
        footerHintLabel.Text = ResourceStrings.GetString(115491);
        tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        tabControl.Controls.Add(filterTabPage);
        tabControl.Controls.Add(primaryTabPage);
        tabControl.Controls.Add(secondaryTabPage);
        tabControl.Controls.Add(cleanupTabPage);
        tabControl.Location = new System.Drawing.Point(16, 89);
        tabControl.Name = ResourceStrings.GetString(115340);
        tabControl.SelectedIndex = 0;
        tabControl.Size = new System.Drawing.Size(696, 522);
        tabControl.TabIndex = 3;
        filterTabPage.BackColor = System.Drawing.SystemColors.Control;
        filterTabPage.Controls.Add(entryListPanel);
        filterTabPage.Controls.Add(filterHintLabel);
        filterTabPage.Controls.Add(entriesLabel);
        filterTabPage.Controls.Add(pathSelector);
        filterTabPage.Controls.Add(pathLabel);
        filterTabPage.Controls.Add(pathHintLabel);
        filterTabPage.Location = new System.Drawing.Point(4, 25);
        filterTabPage.Name = ResourceStrings.GetString(110886);
        filterTabPage.Padding = new System.Windows.Forms.Padding(3);
        filterTabPage.Size = new System.Drawing.Size(688, 493);
        filterTabPage.TabIndex = 3;
        filterTabPage.Text = ResourceStrings.GetString(112489);
        entryListPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        entryListPanel.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)204));
        entryListPanel.Location = new System.Drawing.Point(28, 140);
        entryListPanel.Name = ResourceStrings.GetString(112139);
        entryListPanel.Size = new System.Drawing.Size(654, 186);
        entryListPanel.TabIndex = 74;
        filterHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        filterHintLabel.BackColor = System.Drawing.SystemColors.Control;
        filterHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        filterHintLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)204));
        filterHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        filterHintLabel.Location = new System.Drawing.Point(28, 343);
        filterHintLabel.Name = ResourceStrings.GetString(130729);
        filterHintLabel.Size = new System.Drawing.Size(654, 132);
        filterHintLabel.TabIndex = 73;
        filterHintLabel.Text = resources.GetString(ResourceStrings.GetString(130804));
        entriesLabel.AutoSize = true;
        entriesLabel.Location = new System.Drawing.Point(18, 112);
        entriesLabel.Name = ResourceStrings.GetString(130799);
        entriesLabel.Size = new System.Drawing.Size(42, 16);
        entriesLabel.TabIndex = 71;
        entriesLabel.Text = ResourceStrings.GetString(130581);
        pathSelector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        pathSelector.Location = new System.Drawing.Point(28, 50);
        pathSelector.Name = ResourceStrings.GetString(123199);
        pathSelector.Size = new System.Drawing.Size(654, 22);
        pathSelector.TabIndex = 70;
        pathLabel.AutoSize = true;
        pathLabel.Location = new System.Drawing.Point(18, 22);
        pathLabel.Name = ResourceStrings.GetString(123215);
        pathLabel.Size = new System.Drawing.Size(43, 16);
        pathLabel.TabIndex = 69;
        pathLabel.Text = ResourceStrings.GetString(123236);
        pathHintLabel.AutoSize = true;
        pathHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        pathHintLabel.Location = new System.Drawing.Point(25, 79);
        pathHintLabel.Name = ResourceStrings.GetString(123244);
        pathHintLabel.Size = new System.Drawing.Size(593, 16);
        pathHintLabel.TabIndex = 68;
        pathHintLabel.Text = ResourceStrings.GetString(112010);
        primaryTabPage.BackColor = System.Drawing.SystemColors.Control;
        primaryTabPage.Controls.Add(primaryToggle);
        primaryTabPage.Controls.Add(primaryGroupBox);
        primaryTabPage.Location = new System.Drawing.Point(4, 25);
        primaryTabPage.Name = ResourceStrings.GetString(111887);
        primaryTabPage.Padding = new System.Windows.Forms.Padding(3);
        primaryTabPage.Size = new System.Drawing.Size(688, 493);
        primaryTabPage.TabIndex = 0;
        primaryTabPage.Text = ResourceStrings.GetString(111931);
        primaryToggle.Setting = new ActiveRule();
        primaryToggle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        primaryToggle.IsOn = true;
        primaryToggle.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f);
        primaryToggle.Location = new System.Drawing.Point(18, 358);
        primaryToggle.Margin = new System.Windows.Forms.Padding(4);
        primaryToggle.Name = ResourceStrings.GetString(111937);
        primaryToggle.Size = new System.Drawing.Size(663, 122);
        primaryToggle.TabIndex = 75;
        primaryGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
        primaryGroupBox.Controls.Add(primaryHintLabel);
        primaryGroupBox.Controls.Add(primaryEntryList);
        primaryGroupBox.Location = new System.Drawing.Point(18, 18);
        primaryGroupBox.Name = ResourceStrings.GetString(68132);
        primaryGroupBox.Size = new System.Drawing.Size(663, 327);
        primaryGroupBox.TabIndex = 72;
        primaryGroupBox.TabStop = false;
        primaryGroupBox.Text = ResourceStrings.GetString(68198);
        primaryHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        primaryHintLabel.BackColor = System.Drawing.SystemColors.Control;
        primaryHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        primaryHintLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)204));
        primaryHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        primaryHintLabel.Location = new System.Drawing.Point(15, 191);
        primaryHintLabel.Name = ResourceStrings.GetString(68405);
        primaryHintLabel.Size = new System.Drawing.Size(642, 130);
        primaryHintLabel.TabIndex = 74;
        primaryHintLabel.Text = resources.GetString(ResourceStrings.GetString(68478));
        primaryEntryList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        primaryEntryList.AllowEdit = true;
        primaryEntryList.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)204));
        primaryEntryList.Location = new System.Drawing.Point(6, 21);
        primaryEntryList.Name = ResourceStrings.GetString(68253);
        primaryEntryList.Size = new System.Drawing.Size(651, 164);
        primaryEntryList.TabIndex = 0;
        secondaryTabPage.BackColor = System.Drawing.SystemColors.Control;
        secondaryTabPage.Controls.Add(secondaryToggle);
        secondaryTabPage.Controls.Add(secondaryGroupBox);
        secondaryTabPage.Location = new System.Drawing.Point(4, 25);
        secondaryTabPage.Name = ResourceStrings.GetString(68148);
        secondaryTabPage.Padding = new System.Windows.Forms.Padding(3);
        secondaryTabPage.Size = new System.Drawing.Size(688, 493);
        secondaryTabPage.TabIndex = 1;
        secondaryTabPage.Text = ResourceStrings.GetString(130450);
        secondaryToggle.Setting = new PassiveRule();
        secondaryToggle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        secondaryToggle.IsOn = false;
        secondaryToggle.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f);
        secondaryToggle.Location = new System.Drawing.Point(18, 358);
        secondaryToggle.Margin = new System.Windows.Forms.Padding(4);
        secondaryToggle.Name = ResourceStrings.GetString(130520);
        secondaryToggle.Size = new System.Drawing.Size(663, 122);
        secondaryToggle.TabIndex = 74;
        secondaryGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        secondaryGroupBox.Controls.Add(secondaryHintLabel);
        secondaryGroupBox.Controls.Add(secondaryEntryList);
        secondaryGroupBox.Location = new System.Drawing.Point(18, 18);
        secondaryGroupBox.Name = ResourceStrings.GetString(130307);
        secondaryGroupBox.Size = new System.Drawing.Size(663, 327);
        secondaryGroupBox.TabIndex = 73;
        secondaryGroupBox.TabStop = false;
        secondaryGroupBox.Text = ResourceStrings.GetString(68198);
        secondaryHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        secondaryHintLabel.BackColor = System.Drawing.SystemColors.Control;
        secondaryHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        secondaryHintLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)204));
        secondaryHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        secondaryHintLabel.Location = new System.Drawing.Point(15, 191);
        secondaryHintLabel.Name = ResourceStrings.GetString(113643);
        secondaryHintLabel.Size = new System.Drawing.Size(642, 130);
        secondaryHintLabel.TabIndex = 74;
        secondaryHintLabel.Text = resources.GetString(ResourceStrings.GetString(113420));
        secondaryEntryList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        secondaryEntryList.AllowEdit = false;
        secondaryEntryList.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)204));
        secondaryEntryList.Location = new System.Drawing.Point(6, 21);
        secondaryEntryList.Name = ResourceStrings.GetString(113622);
        secondaryEntryList.Size = new System.Drawing.Size(651, 164);
        secondaryEntryList.TabIndex = 0;
        cleanupTabPage.BackColor = System.Drawing.SystemColors.Control;
        cleanupTabPage.Controls.Add(conflictWarningLabel);
        cleanupTabPage.Controls.Add(flagGroupBox);
        cleanupTabPage.Controls.Add(offsetGroupBox);
        cleanupTabPage.Location = new System.Drawing.Point(4, 25);
        cleanupTabPage.Name = ResourceStrings.GetString(113611);
        cleanupTabPage.Padding = new System.Windows.Forms.Padding(3);
        cleanupTabPage.Size = new System.Drawing.Size(688, 493);
        cleanupTabPage.TabIndex = 2;
        cleanupTabPage.Text = ResourceStrings.GetString(113657);
        conflictWarningLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        conflictWarningLabel.BackColor = System.Drawing.SystemColors.Control;
        conflictWarningLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        conflictWarningLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)204));
        conflictWarningLabel.ForeColor = System.Drawing.Color.Tomato;
        conflictWarningLabel.Location = new System.Drawing.Point(18, 443);
        conflictWarningLabel.Name = ResourceStrings.GetString(111158);
        conflictWarningLabel.Size = new System.Drawing.Size(664, 44);
        conflictWarningLabel.TabIndex = 76;
        conflictWarningLabel.Highlighted = true;
        conflictWarningLabel.Text = ResourceStrings.GetString(111213);
        conflictWarningLabel.Visible = false;
        flagGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        flagGroupBox.Controls.Add(flagCheckBox);
        flagGroupBox.Controls.Add(flagHintLabel);
        flagGroupBox.Location = new System.Drawing.Point(18, 231);
        flagGroupBox.Name = ResourceStrings.GetString(110863);
        flagGroupBox.Size = new System.Drawing.Size(664, 162);
        flagGroupBox.TabIndex = 74;
        flagGroupBox.TabStop = false;
        flagGroupBox.Text = ResourceStrings.GetString(67996);
        flagCheckBox.AutoSize = true;
        flagCheckBox.Location = new System.Drawing.Point(15, 32);
        flagCheckBox.Margin = new System.Windows.Forms.Padding(0);
        flagCheckBox.Name = ResourceStrings.GetString(68003);
        flagCheckBox.Size = new System.Drawing.Size(259, 20);
        flagCheckBox.TabIndex = 75;
        flagCheckBox.Text = ResourceStrings.GetString(130899);
        flagCheckBox.BackColor = System.Drawing.Color.Transparent;
        flagCheckBox.UseVisualStyleBackColor = true;
        flagHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
        flagHintLabel.BackColor = System.Drawing.SystemColors.Control;
        flagHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        flagHintLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)204));
        flagHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        flagHintLabel.Location = new System.Drawing.Point(15, 58);
        flagHintLabel.Name = ResourceStrings.GetString(130942);
        flagHintLabel.Size = new System.Drawing.Size(643, 98);
        flagHintLabel.TabIndex = 74;
        flagHintLabel.Text = resources.GetString(ResourceStrings.GetString(115405));
        offsetGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        offsetGroupBox.Controls.Add(offsetNumericUpDown);
        offsetGroupBox.Controls.Add(offsetCheckBox);
        offsetGroupBox.Controls.Add(offsetHintLabel);
        offsetGroupBox.Location = new System.Drawing.Point(18, 18);
        offsetGroupBox.Name = ResourceStrings.GetString(115244);
        offsetGroupBox.Size = new System.Drawing.Size(664, 200);
        offsetGroupBox.TabIndex = 73;
        offsetGroupBox.TabStop = false;
        offsetGroupBox.Text = ResourceStrings.GetString(115391);
        offsetNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        offsetNumericUpDown.Enabled = false;
        offsetNumericUpDown.Location = new System.Drawing.Point(15, 58);
        offsetNumericUpDown.Maximum = new decimal(new int[] { 276447232, 23283, 0, 0 });
        offsetNumericUpDown.Name = ResourceStrings.GetString(111976);
        offsetNumericUpDown.Size = new System.Drawing.Size(643, 22);
        offsetNumericUpDown.TabIndex = 77;
        offsetNumericUpDown.Value = new decimal(new int[] { 91, 0, 0, 0 });
        offsetCheckBox.AutoSize = true;
        offsetCheckBox.Location = new System.Drawing.Point(15, 32);
        offsetCheckBox.Margin = new System.Windows.Forms.Padding(0);
        offsetCheckBox.Name = ResourceStrings.GetString(111753);
        offsetCheckBox.Size = new System.Drawing.Size(524, 20);
        offsetCheckBox.TabIndex = 75;
        offsetCheckBox.Text = ResourceStrings.GetString(111784);
        offsetCheckBox.BackColor = System.Drawing.Color.Transparent;
        offsetCheckBox.UseVisualStyleBackColor = true;
        offsetHintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
        offsetHintLabel.BackColor = System.Drawing.SystemColors.Control;
        offsetHintLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
        offsetHintLabel.Enabled = false;
        offsetHintLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)204));
        offsetHintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        offsetHintLabel.Location = new System.Drawing.Point(15, 86);
        offsetHintLabel.Name = ResourceStrings.GetString(112220);
        offsetHintLabel.Size = new System.Drawing.Size(643, 108);
        offsetHintLabel.TabIndex = 74;
        offsetHintLabel.Text = resources.GetString(ResourceStrings.GetString(112253));
        AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        ClientSize = new System.Drawing.Size(725, 742);
        Controls.Add(tabControl);
        Controls.Add(footerHintLabel);
        Controls.Add(enabledCheckBox);
        Controls.Add(helpLinkLabel);
        Controls.Add(separatorLine);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        Controls.Add(titleLabel);
        Controls.Add(subtitleLabel);
        Controls.Add(logoPictureBox);
        Font = new System.Drawing.Font(ResourceStrings.GetString(72724), 9.75f);
        Margin = new System.Windows.Forms.Padding(4);
        Name = ResourceStrings.GetString(68605);
        StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        Text = ResourceStrings.GetString(68379);
        ((System.ComponentModel.ISupportInitialize)logoPictureBox).EndInit();
        tabControl.ResumeLayout(false);
        filterTabPage.ResumeLayout(false);
        filterTabPage.PerformLayout();
        primaryTabPage.ResumeLayout(false);
        primaryGroupBox.ResumeLayout(false);
        primaryGroupBox.PerformLayout();
        secondaryTabPage.ResumeLayout(false);
        secondaryGroupBox.ResumeLayout(false);
        secondaryGroupBox.PerformLayout();
        cleanupTabPage.ResumeLayout(false);
        cleanupTabPage.PerformLayout();
        flagGroupBox.ResumeLayout(false);
        flagGroupBox.PerformLayout();
        offsetGroupBox.ResumeLayout(false);
        offsetGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)offsetNumericUpDown).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    private void AddEntryItem(ProfileRecord2 item) => entryListPanel.AddItem(item);
    /// <summary>
    /// Bound only when the dialog opens without a section. The edit case binds the other topic.
    /// </summary>
    private void ShowNewRuleHelp(object sender, System.EventArgs e) => ShowHelpTopic(Endpoints.UserLinks.Teams.Invites);
    private void ShowEditRuleHelp(object sender, System.EventArgs e) => ShowHelpTopic(Endpoints.UserLinks.Teams.Roles);
    /// <summary>
    /// Each resize reads the form's current dpi and re-fits the buttons, tab control and separator,
    /// which in turn re-fits the tab pages.
    /// </summary>
    private void OnFormResize(object sender, System.EventArgs e) => LayoutControls(ControlDpi.Of(this));
    private void OnTabControlLayout(object sender, System.Windows.Forms.LayoutEventArgs e) => LayoutTabPages(ControlDpi.Of(this));
    private void OnPrimaryEntriesChanged(object sender, System.EventArgs e) => OnInputChanged();
    private void OnSecondaryEntriesChanged(object sender, System.EventArgs e) => OnInputChanged();

    /// <summary>
    /// A primary toggle setting excludes the flag option: the flag group is disabled and unchecked,
    /// and the warning is shown. Unchecking fires OnFlagCheckedChanged, so OnInputChanged runs
    /// twice here.
    /// </summary>
    private void OnPrimaryToggleChanged(object sender, System.EventArgs e)
    {
        bool isSet = primaryToggle.Setting.HasValue;
        flagGroupBox.Enabled = !isSet;
        if (isSet)
        {
            flagCheckBox.Checked = false;
        }

        OnInputChanged();
        conflictWarningLabel.Visible = isSet;
    }

    private void OnSecondaryToggleChanged(object sender, System.EventArgs e) => OnInputChanged();

    private void OnOffsetCheckedChanged(object sender, System.EventArgs e)
    {
        // The numeric input and its hint are enabled only while the offset checkbox is checked.
        // The getter reads the value only in that case too.
        offsetNumericUpDown.Enabled = offsetHintLabel.Enabled = offsetCheckBox.Checked;
        OnInputChanged();
    }

    private void OnFlagCheckedChanged(object sender, System.EventArgs e) => OnInputChanged();
    private void OnEnabledCheckedChanged(object sender, System.EventArgs e) => OnInputChanged();
    /// <summary>
    /// Both buttons close through the base class with the matching result. The caller then reads
    /// Model to get the edited section.
    /// </summary>
    private void OnOkClick(object sender, System.EventArgs e) => CloseWithResult(System.Windows.Forms.DialogResult.OK);
    private void OnCancelClick(object sender, System.EventArgs e) => CloseWithResult(System.Windows.Forms.DialogResult.Cancel);
}
