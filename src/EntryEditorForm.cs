/*
 * A dialog for creating or editing one entry. The user types a label, picks a kind from a combo
 * box, and fills in one of several panels hosted in panelHost. Only the panel whose SortOrder
 * equals the selected kind is visible. The constructor builds the panels, adds them hidden to the
 * host and measures the space around the host. Loading the entry and wiring the controls wait
 * until the Load event. After that, each kind change re-runs ArrangePanels, which sizes the form
 * from the visible panel and re-checks whether OK can be pressed.
 */
using System.Linq;

internal sealed class EntryEditorForm : MainForm6
{
        /// <summary>
        /// CurrentPanel takes the first panel whose SortOrder matches the selected kind, so if two
        /// panels share a SortOrder, the earlier one in this array wins.
        /// </summary>
        private readonly LoginPanelBase[] panels;

        /// <summary>
        /// Title, description and notes have no controls on the form; they are kept here so
        /// CurrentEntry can write them back unchanged.
        /// </summary>
        private string title;

        private string description;

        private string notes;

        private readonly bool enablePanel;

        private readonly bool alternateImages;

        private static readonly System.Drawing.Size FormMinimumSize = new System.Drawing.Size(700, 600);

        /// <summary>
        /// Measured once at design size and scaled for the form's DPI each time it is used; with
        /// the designer sizes (client 709x573, host 684x240) it is 25x333.
        /// </summary>
        private readonly System.Drawing.Size panelPadding;

        private System.ComponentModel.IContainer components;

        private HelpLinkLabel refreshLink;

        private ActionButton okButton;

        private ActionButton cancelButton;

        private System.Windows.Forms.TextBox labelTextBox;

        private TextLabel labelCaption;

        private HelpLinkLabel helpLink;

        private SeparatorLine separator;

        private TextLabel headerLabel;

        private TextLabel subheaderLabel;

        private System.Windows.Forms.PictureBox logoPictureBox;

        private HintLabel labelHint;

        private HintLabel typeHint;

        private TextLabel typeCaption;

        private ChoiceBox typeComboBox;

        private System.Windows.Forms.Panel panelHost;

        public EntryEditorForm(ConfigItem3 entry, bool restricted) : base(FormMinimumSize)
        {
            panels = new LoginPanelBase[] { new AccountPanel(0), new AccountPanel(1), new AccountPanel(2), new SettingsDialog5(), new AccountPanel(33), new PageEditorForm(), new ReviewPageEditor(), new DraftPageEditor() };
            // Applied only when an existing entry is loaded; new entries always keep an enabled
            // panel.
            enablePanel = !restricted;
            // True when editing an existing entry; ButtonImages then returns EighthSet instead of
            // SeventhSet.
            alternateImages = null != entry;
            InitializeComponent();
            panelPadding = new System.Drawing.Size(ClientSize.Width - panelHost.Width, ClientSize.Height - panelHost.Height);
            SetupPanels();
            // Running LoadEntry before WireEvents means setting the kind during loading does not
            // fire OnTypeChanged; LoadEntry lays out the form itself through UpdateLayout.
            Load += new EntryClickHandler { owner = this, entry = entry }.OnEntryClicked;
        }

        public ConfigItem3 CurrentEntry
        {
            get
            {
                // Copies the form-held fields onto the object the current panel returns from
                // Cursor, and returns that same object; the label is trimmed here but not in
                // OnInputChanged.
                ConfigItem3 entry = CurrentPanel.Cursor;
                entry.Title = title;
                entry.Label = labelTextBox.Text.Trim();
                entry.Description = description;
                entry.Notes = notes;
                return entry;
            }
            set
            {
                // The kind is set first so that CurrentPanel already resolves to the panel for
                // value.Kind when Cursor is assigned at the end.
                SelectedKind = value.Kind;
                title = value.Title;
                labelTextBox.Text = value.Label;
                description = value.Description;
                notes = value.Notes;
                value.Validate(false);
                CurrentPanel.Cursor = value;
            }
        }

        private int SelectedKind
        {
            get
            {
                // SelectorItems maps in both directions: a display name to a kind number here, and
                // a kind number to a name in the setter.
                return SelectorItems.Instance[typeComboBox.Text];
            }
            set
            {
                typeComboBox.Text = SelectorItems.Instance[value];
            }
        }

        private LoginPanelBase CurrentPanel
        {
            get
            {
                return panels.FirstOrDefault(IsSelectedPanel);
            }
        }

        private bool IsSelectedPanel(LoginPanelBase panel) => SelectedKind == panel.SortOrder;

        private void OnPanelChanged(object sender, System.EventArgs e) => OnInputChanged();

        private void OnPanelSubmitted(object sender, System.EventArgs e) => DefaultButton.PerformClick();

        private void OnPanelHostResize(object sender, System.EventArgs e) => ResizePanels();

        /// <summary>
        /// Shows the current panel's Label as the help topic when EntryStore holds any entries,
        /// otherwise Endpoints.LogoutUrl.
        /// </summary>
        private void OnHelpLinkClicked(object sender, System.EventArgs e) => ShowHelpTopic(EntryStore.Entries.Any() ? CurrentPanel.Label : Endpoints.LogoutUrl);

        private void OnRefreshLinkClicked(object sender, System.EventArgs e) => CurrentPanel.Refresh();

        private void OnTypeChanged(object sender, System.EventArgs e) => UpdateLayout();

        private void OnOkClicked(object sender, System.EventArgs e) => CloseWithResult(System.Windows.Forms.DialogResult.OK);

        private void OnCancelClicked(object sender, System.EventArgs e) => CloseWithResult(System.Windows.Forms.DialogResult.Cancel);

        protected override void ApplyDpiScaling(int dpi)
        {
            base.ApplyDpiScaling(dpi);
            // Before LoadEntry runs, every panel is hidden, so DPI changes only rearrange once a
            // panel is shown; false keeps the height the user chose.
            LoginPanelBase panel = panels.FirstOrDefault(IsShownPanel);
            if (panel == null)
            {
                return;
            }

            ArrangePanels(false);
        }

        private bool IsShownPanel(LoginPanelBase panel) => Equals(panel.Parent, panelHost) && panel.Visible;

        private void LoadEntry(ConfigItem3 entry)
        {
            FillTypes();
            // A null entry means create mode: a StandardRateSchedule is built with a default label
            // and a fresh id from IdGenerator as its title, and the subheader ends with the OK
            // button's text.
            if (null == entry)
            {
                Text = ResourceStrings.GetString(74682);
                headerLabel.Text = Text;
                okButton.Text = ResourceStrings.GetString(76577);
                subheaderLabel.Text = ResourceStrings.GetString(76758) + okButton.Text;
                CurrentEntry = new StandardRateSchedule
                {
                    Label = ResourceStrings.GetString(74722),
                    Title = IdGenerator.Instance.NextId(),
                };
            }
            else
            {
                Text = ResourceStrings.GetString(76445);
                headerLabel.Text = Text;
                okButton.Text = ResourceStrings.GetString(76207);
                subheaderLabel.Text = ResourceStrings.GetString(76364) + okButton.Text;
                CurrentEntry = entry;
                CurrentPanel.SetEnabled(enablePanel);
            }

            UpdateLayout();
        }

        protected override System.Windows.Forms.PictureBox LogoBox => logoPictureBox;

        protected override System.Drawing.Image[] ButtonImages => !alternateImages ? ImageSets4.SeventhSet : ImageSets4.EighthSet;

        protected override System.Drawing.Size BaseMinimumSize => FormMinimumSize;

        private void FillTypes()
        {
            // Leaves the first kind selected so a panel matches before CurrentEntry overrides the
            // kind.
            typeComboBox.Items.AddRange(SelectorItems.Instance.Names);
            typeComboBox.Text = SelectorItems.Instance[0];
        }

        private void SetupPanels()
        {
            panelHost.AutoScroll = true;
            for (int index = 0; index < panels.Length; index++)
            {
                LoginPanelBase panel = panels[index];
                panel.ContentChanged += OnPanelChanged;
                panel.Submitted += OnPanelSubmitted;
                HookKeyDown(panel);
                // Panels sit at the host's origin; the host's AutoScroll handles any overflow
                // instead of anchoring stretching them.
                panel.Location = global::System.Drawing.Point.Empty;
                panel.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left;
                panel.Visible = false;
                panelHost.Controls.Add(panel);
            }

            panelHost.Resize += OnPanelHostResize;
            ResizePanels();
        }

        private void WireEvents()
        {
            helpLink.Click += OnHelpLinkClicked;
            refreshLink.Click += OnRefreshLinkClicked;
            typeComboBox.SelectedIndexChanged += OnTypeChanged;
            okButton.Click += OnOkClicked;
            cancelButton.Click += OnCancelClicked;
        }

        protected override System.Windows.Forms.Button DefaultButton => okButton;

        protected override void OnInputChanged()
        {
            ActionButton button = okButton;
            // OK is enabled only when a kind is chosen, a panel matches it, that panel reports
            // CanSubmit and the label text is not empty.
            bool enabled = !string.IsNullOrEmpty(typeComboBox.Text) && CurrentPanel != null && CurrentPanel.CanSubmit && !string.IsNullOrEmpty(labelTextBox.Text);
            button.Enabled = enabled;
        }

        private void UpdateLayout() => ArrangePanels(true);

        private void ArrangePanels(bool resetHeight)
        {
            System.Drawing.Size size = new System.Drawing.Size();
            for (int index = 0; index < panels.Length; index++)
            {
                LoginPanelBase panel = panels[index];
                // Shows only the panel matching the selected kind and takes its MinimumSize as the
                // size the form must fit.
                panel.Visible = CurrentPanel.SortOrder == panel.SortOrder;
                if (panel.Visible)
                {
                    size = panel.MinimumSize;
                }
            }

            ApplyMinimumSize(size);
            if (resetHeight)
            {
                // True only from UpdateLayout, which shrinks the form to its new minimum height on
                // each kind change.
                Height = MinimumSize.Height;
            }

            // The host fills the client area minus the scaled padding, matching the constructor's
            // measurement.
            panelHost.Size = new System.Drawing.Size(ClientSize.Width - DpiScaling.ScaleValue(panelPadding.Width, ControlDpi.Of(this)), ClientSize.Height - DpiScaling.ScaleValue(panelPadding.Height, ControlDpi.Of(this)));
            // Scrollbars appear when the host is smaller than the visible panel's minimum size.
            panelHost.AutoScrollMinSize = size;
            ResizePanels();
            // Scrolls back to the top so a newly shown panel is not left at an old panel's scroll
            // offset.
            panelHost.AutoScrollPosition = global::System.Drawing.Point.Empty;
            CurrentPanel.Focus();
            OnInputChanged();
        }

        private void ApplyMinimumSize(System.Drawing.Size size)
        {
            // Minimum size is the window border plus the panel's minimum plus scaled padding; for
            // example, a 16-pixel border, a 600-wide panel and 25 padding give a minimum width of
            // 641.
            MinimumSize = new System.Drawing.Size(Width - ClientSize.Width + size.Width + DpiScaling.ScaleValue(panelPadding.Width, ControlDpi.Of(this)), Height - ClientSize.Height + size.Height + DpiScaling.ScaleValue(panelPadding.Height, ControlDpi.Of(this)));
        }

        private void ResizePanels()
        {
            LoginPanelBase[] list = panels;
            foreach (LoginPanelBase panel in list)
            {
                System.Drawing.Size minimum = panel.MinimumSize;
                System.Drawing.Size client = panelHost.ClientSize;
                // Width stretches to the host's client width but never drops below the panel's
                // minimum, and height stays at the minimum: a host 684 wide with a 600x300 minimum
                // gives 684x300, while an 800-wide minimum gives 800x300.
                panel.Size = new System.Drawing.Size(global::System.Math.Max(client.Width, minimum.Width), minimum.Height);
            }

            panelHost.PerformLayout();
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
        /// Lays out every control at 96-DPI design positions; OK starts disabled, and the kind box
        /// is a DropDownList, so its Text can only take one of the listed names.
        /// </summary>
        private void InitializeComponent()
        {
            refreshLink = new HelpLinkLabel();
            okButton = new ActionButton();
            cancelButton = new ActionButton();
            labelTextBox = new System.Windows.Forms.TextBox();
            labelCaption = new TextLabel();
            helpLink = new HelpLinkLabel();
            separator = new SeparatorLine();
            headerLabel = new TextLabel();
            subheaderLabel = new TextLabel();
            logoPictureBox = new System.Windows.Forms.PictureBox();
            labelHint = new HintLabel();
            typeHint = new HintLabel();
            typeCaption = new TextLabel();
            typeComboBox = new ChoiceBox();
            panelHost = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(logoPictureBox)).BeginInit();
            SuspendLayout();

            // refreshLink
            refreshLink.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
            refreshLink.AutoSize = true;
            refreshLink.Location = new System.Drawing.Point(13, 544);
            refreshLink.Name = ResourceStrings.GetString(69735);
            refreshLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
            refreshLink.Size = new System.Drawing.Size(222, 16);
            refreshLink.TabIndex = 9;
            refreshLink.TabStop = true;
            refreshLink.Text = ResourceStrings.GetString(71458);

            // okButton
            okButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            okButton.AutoSize = true;
            okButton.Enabled = false;
            okButton.IconIndex = 1;
            okButton.Location = new System.Drawing.Point(438, 524);
            okButton.Margin = new System.Windows.Forms.Padding(4);
            okButton.Name = ResourceStrings.GetString(75979);
            okButton.Size = new System.Drawing.Size(150, 36);
            okButton.TabIndex = 10;
            okButton.Text = ResourceStrings.GetString(76019);
            okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            okButton.UseVisualStyleBackColor = true;

            // cancelButton
            cancelButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right;
            cancelButton.IconIndex = 2;
            cancelButton.Location = new System.Drawing.Point(596, 524);
            cancelButton.Margin = new System.Windows.Forms.Padding(4);
            cancelButton.Name = ResourceStrings.GetString(75975);
            cancelButton.Size = new System.Drawing.Size(100, 36);
            cancelButton.TabIndex = 11;
            cancelButton.Text = ResourceStrings.GetString(75922);
            cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            cancelButton.UseVisualStyleBackColor = true;

            // labelTextBox
            labelTextBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            labelTextBox.Location = new System.Drawing.Point(33, 123);
            labelTextBox.Margin = new System.Windows.Forms.Padding(5);
            labelTextBox.Name = ResourceStrings.GetString(71474);
            labelTextBox.Size = new System.Drawing.Size(662, 22);
            labelTextBox.TabIndex = 0;

            // labelCaption
            labelCaption.AutoSize = true;
            labelCaption.Location = new System.Drawing.Point(13, 97);
            labelCaption.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            labelCaption.Name = ResourceStrings.GetString(71441);
            labelCaption.Size = new System.Drawing.Size(94, 16);
            labelCaption.TabIndex = 16;
            labelCaption.Text = ResourceStrings.GetString(71424);

            // helpLink
            helpLink.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Right;
            helpLink.AutoSize = true;
            helpLink.Location = new System.Drawing.Point(624, 9);
            helpLink.Name = ResourceStrings.GetString(71640);
            helpLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
            helpLink.Size = new System.Drawing.Size(73, 16);
            helpLink.TabIndex = 12;
            helpLink.TabStop = true;
            helpLink.Text = ResourceStrings.GetString(71624);

            // separator
            separator.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            separator.Location = new System.Drawing.Point(16, 81);
            separator.Name = ResourceStrings.GetString(71639);
            separator.Size = new System.Drawing.Size(679, 2);
            separator.TabIndex = 43;
            separator.TabStop = false;

            // headerLabel
            headerLabel.AutoSize = true;
            headerLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(75835), 10.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
            headerLabel.Location = new System.Drawing.Point(79, 15);
            headerLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            headerLabel.Name = ResourceStrings.GetString(69723);
            headerLabel.Size = new System.Drawing.Size(162, 16);
            headerLabel.TabIndex = 42;
            headerLabel.Text = ResourceStrings.GetString(69709);

            // subheaderLabel
            subheaderLabel.AutoSize = true;
            subheaderLabel.Location = new System.Drawing.Point(79, 47);
            subheaderLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            subheaderLabel.Name = ResourceStrings.GetString(71568);
            subheaderLabel.Size = new System.Drawing.Size(168, 16);
            subheaderLabel.TabIndex = 41;
            subheaderLabel.Text = ResourceStrings.GetString(71601);

            // logoPictureBox
            logoPictureBox.Image = cylelin.ui.Properties.Resources.Image0123;
            logoPictureBox.Location = new System.Drawing.Point(16, 15);
            logoPictureBox.Margin = new System.Windows.Forms.Padding(4);
            logoPictureBox.Name = ResourceStrings.GetString(69876);
            logoPictureBox.Size = new System.Drawing.Size(48, 48);
            logoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            logoPictureBox.TabIndex = 40;
            logoPictureBox.TabStop = false;

            // labelHint
            labelHint.AutoSize = true;
            labelHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            labelHint.Location = new System.Drawing.Point(30, 153);
            labelHint.Name = ResourceStrings.GetString(76001);
            labelHint.Size = new System.Drawing.Size(207, 16);
            labelHint.TabIndex = 49;
            labelHint.Text = ResourceStrings.GetString(75804);

            // typeHint
            typeHint.AutoSize = true;
            typeHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            typeHint.Location = new System.Drawing.Point(30, 243);
            typeHint.Name = ResourceStrings.GetString(69880);
            typeHint.Size = new System.Drawing.Size(436, 16);
            typeHint.TabIndex = 100;
            typeHint.Text = ResourceStrings.GetString(69651);

            // typeCaption
            typeCaption.AutoSize = true;
            typeCaption.Location = new System.Drawing.Point(13, 187);
            typeCaption.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            typeCaption.Name = ResourceStrings.GetString(75841);
            typeCaption.Size = new System.Drawing.Size(88, 16);
            typeCaption.TabIndex = 99;
            typeCaption.Text = ResourceStrings.GetString(69826);

            // typeComboBox
            typeComboBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            typeComboBox.FormattingEnabled = true;
            typeComboBox.Location = new System.Drawing.Point(33, 213);
            typeComboBox.Name = ResourceStrings.GetString(71518);
            typeComboBox.Size = new System.Drawing.Size(662, 24);
            typeComboBox.TabIndex = 1;

            // panelHost
            panelHost.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            panelHost.Location = new System.Drawing.Point(13, 277);
            panelHost.Margin = new System.Windows.Forms.Padding(0);
            panelHost.Name = ResourceStrings.GetString(71676);
            panelHost.Size = new System.Drawing.Size(684, 240);
            panelHost.TabIndex = 2;

            // EntryEditorForm
            AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(709, 573);
            Controls.Add(panelHost);
            Controls.Add(typeComboBox);
            Controls.Add(typeHint);
            Controls.Add(typeCaption);
            Controls.Add(labelHint);
            Controls.Add(separator);
            Controls.Add(headerLabel);
            Controls.Add(subheaderLabel);
            Controls.Add(logoPictureBox);
            Controls.Add(helpLink);
            Controls.Add(labelTextBox);
            Controls.Add(labelCaption);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            Controls.Add(refreshLink);
            Font = new System.Drawing.Font(ResourceStrings.GetString(75835), 9.75f);
            Margin = new System.Windows.Forms.Padding(4);
            Name = ResourceStrings.GetString(75862);
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = ResourceStrings.GetString(71537);
            ((System.ComponentModel.ISupportInitialize)(logoPictureBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private sealed class EntryClickHandler
        {
            /// <summary>
            /// Holds the form and the entry passed to the constructor until the Load event fires.
            /// </summary>
            public EntryEditorForm owner;

            public ConfigItem3 entry;

            internal void OnEntryClicked(object sender, System.EventArgs e)
            {
                // Loads the entry and wires the controls first, then applies the theme and dark
                // mode to the fully populated form.
                owner.LoadEntry(entry);
                owner.WireEvents();
                MainForm6.ApplyThemeToForm(owner);
                MainForm6.ApplyDarkModeIfActive(owner);
            }
        }
}
