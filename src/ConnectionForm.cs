/*
 * Collects a name and a region, plus optional throttle, header and footer settings, and on OK
 * turns them into an ItemSaver passed to BindResult. The constructor fills in defaults (OnStart)
 * before wiring event handlers (OnStop), so the initial assignments to the name and region fields
 * do not trigger the handlers or write the region back to settings. The advanced link switches
 * between a compact and an expanded layout. Each layout's base size is scaled for the current DPI
 * and applied as the minimum size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using cylelin.ui.Properties;

namespace cylelin.ui
{
    sealed partial class ConnectionForm : StatusDialog
    {
        /// <summary>
        /// Base sizes before DPI scaling; ResizeForm picks compactSize while the advanced options
        /// are hidden and expandedSize while they are shown.
        /// </summary>
        private static readonly Size compactSize;
        private static readonly Size expandedSize;
        private static readonly Image[] buttonImages;
        /// <summary>
        /// Handed to ItemSaver through ViewSettings; replaced by EditThrottle when the profile
        /// dialog returns OK.
        /// </summary>
        private Throttle throttle = new Throttle();
		
		/// <summary>
		/// ApplyDpiScaling sets this to true just before its ResizeForm call, so that call passes
		/// false and updates only MinimumSize, leaving the current Size alone.
		/// </summary>
		private bool dpiApplied = false;		
        private bool showAdvanced = false;

        static ConnectionForm()
        {
            compactSize = new Size(650, 385);
            expandedSize = new Size(650, 590);
            buttonImages = new Image[] { Resources.Image0683, Resources.Image0693, Resources.Image0703, Resources.Image0713, Resources.Image0723, Resources.Image0653, Resources.Image0663, Resources.Image0673 };
        }

        public ConnectionForm()
			: base(compactSize, null)
        {
            InitializeComponent();
            OnStart();
            OnStop();
        }
		
		public string PathText 
		{
			get
			{
				return this.nameTextBox.Text;
			}
		}

        protected override PictureBox LogoBox
        {
            get
            {
                return this.logoPicture;
            }
        }

        protected override Image[] ButtonImages
        {
            get
            {
                return buttonImages;
            }
        }

        protected override PictureBox FooterLogo
        {
            get
            {
                return this.progressPicture;
            }
        }

        protected override bool RestoresPosition
        {
            get
            {
                return false;
            }
        }

        protected override ToolStripStatusLabel StatusLabel
        {
            get
            {
                return this.statusLabel;
            }
        }

        protected override void OnStart()
        {
			// Default name is a resource prefix followed by the next generated id; SelectAll plus
			// Focus lets typing replace it outright.
			this.nameTextBox.Text = ResourceStrings.GetString(96271) + IdGenerator.Instance.NextId();

            this.regionComboBox.Items.AddRange(EntryStore.Current.DisplayNames);

            this.nameTextBox.SelectAll();

            this.nameTextBox.Focus();

            // Preselects the region matching the saved locale; this runs before
            // OnRegionTextChanged is attached, so it does not write the locale back.
            this.regionComboBox.Text = EntryStore.Current.ToDisplayName(AppSettings.Instance.Locale.Value);
        }

        /// <summary>
        /// Must run after OnStart, otherwise the default name and region assignments would fire
        /// these handlers.
        /// </summary>
        protected override void OnStop()
        {
            FormClosing += OnFormClosing;

            okButton.Click += OnOkClick;

            cancelButton.Click += OnCancelClick;

            nameTextBox.TextChanged += OnNameTextChanged;

            nameTextBox.KeyPress += OnNameKeyPress;

            regionComboBox.TextChanged += OnRegionTextChanged;

            advancedLink.Click += OnAdvancedLinkClick;

            throttleCheckBox.CheckedChanged += OnThrottleCheckedChanged;

            throttleLink.Click += OnThrottleLinkClick;

            helpLink.Click += OnHelpLinkClick;

        }

        private void OnFormClosing(object a, FormClosingEventArgs b)
        {
            // Only an OK result requests a refresh; cancelling closes without one.
            if (DialogResult.OK == DialogResult)
            {
                bool ret = true;

                Refresher.RequestRefresh(ret);
            }
        }

        private void OnHelpLinkClick(object a, EventArgs b)
        {
            this.ShowHelpTopic(Endpoints.UserLinks.Login);
        }

        private void OnNameTextChanged(object a, EventArgs b)
        {
            // Keeps OK disabled while the name is empty.
            okButton.Enabled = (string.IsNullOrEmpty(nameTextBox.Text) == false);
        }

        private void OnNameKeyPress(object a, KeyPressEventArgs b)
        {
            errorLabel.Visible = false;

            // Any keystroke hides a previous validation error; Enter submits through the OK button
            // so the same validation runs.
            if ('\r' == b.KeyChar) { okButton.PerformClick(); }
        }

        private void OnRegionTextChanged(object a, EventArgs b)
        {
            // Every region change is stored in settings immediately, not only on OK.
            AppSettings.Instance.Locale.Value = EntryStore.Current.FromDisplayName(regionComboBox.Text);
        }

        private void OnAdvancedLinkClick(object a, EventArgs b)
        {
            this.ToggleAdvanced();
        }

        private void OnThrottleCheckedChanged(object a, EventArgs b)
        {
            this.throttle.IsEnabled = throttleCheckBox.Checked;
        }

        private void OnThrottleLinkClick(object a, EventArgs b)
        {
            this.EditThrottle();
        }

        private void OnOkClick(object a, EventArgs b)
        {
            string s;

            // On failure the message from the validator is shown and the dialog stays open; on
            // success the region display name is converted back before building the ItemSaver.
            if (InputValidator.Validate(nameTextBox.Text, out s) == false)
            {
                errorLabel.Text = s;

                errorLabel.Visible = true;
            }
            else
            {
                BindResult(new ItemSaver(nameTextBox.Text, EntryStore.Current.FromDisplayName(regionComboBox.Text), ViewSettings));
            }
        }

        private void OnCancelClick(object a, EventArgs b)
        {
            this.CloseWithResult(DialogResult.Cancel);
        }


		private ViewOptions ViewSettings
		{
			get
			{
				// Built fresh on each read from the current checkbox states and throttle.
				return new ViewOptions{Data = throttle, ShowHeader = headerCheckBox.Checked, ShowFooter = footerCheckBox.Checked};
			}
		}

        private void EditThrottle()
        {
            using (ProfileDialog dialog = new ProfileDialog(PathText, false))
            {
                dialog.Options = this.throttle;
                // Cancelling leaves the throttle unchanged; on OK the checkbox is synced, which
                // also fires OnThrottleCheckedChanged and sets IsEnabled on the new options.
                if (DialogResult.OK != dialog.ShowDialog())
                {
                    return;
                }

                this.throttle = dialog.Options;
                this.throttleCheckBox.Checked = dialog.Options.IsEnabled;
            }
        }
        
		protected override void Dispose(bool a)
		{
			if (a)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(a);
		}

		private void ToggleAdvanced()
        {
            this.showAdvanced = !this.showAdvanced;

            // Link text is a prefix, one of two state strings chosen by showAdvanced, and a
            // suffix.
            this.advancedLink.Text = ResourceStrings.GetString(98176) + (this.showAdvanced ? ResourceStrings.GetString(98268) : ResourceStrings.GetString(98220)) + ResourceStrings.GetString(98247);

            // Runs after showAdvanced flips, so the size matches the new layout; passing true
            // resizes the form, not just its minimum.
            this.ResizeForm(ControlDpi.Of(this), true);

            this.throttleCheckBox.Visible = this.showAdvanced;

            this.headerCheckBox.Visible = this.showAdvanced;

            this.footerHintLabel.Visible = this.showAdvanced;

            this.footerCheckBox.Visible = this.showAdvanced;

            this.headerHintLabel.Visible = this.showAdvanced;

            this.throttleLink.Visible = this.showAdvanced;

            this.throttleHintLabel.Visible = this.showAdvanced;
        }

        protected override void ApplyDpiScaling(int a)
        {
            base.ApplyDpiScaling(a);

            this.dpiApplied = true;

            this.ResizeForm(a, !this.dpiApplied);

            // The checkbox auto-sizes, so after scaling the link is moved to sit against its new
            // right edge.
            this.throttleLink.Left = throttleCheckBox.Right;
        }

        /// <summary>
        /// Cancel is not disabled here, so the user can still close the dialog while busy.
        /// </summary>
        protected override void SetBusy(bool a)
        {
            progressPicture.Visible = a;

            okButton.Enabled = !a;

            nameLabel.Enabled = !a;

            regionLabel.Enabled = !a;

            nameTextBox.Enabled = !a;

            regionComboBox.Enabled = !a;
        }

        /// <summary>
        /// Scales the chosen base size, for example 650x590 when expanded, by DpiScaling.ScaleValue
        /// for dpi a; b decides whether Size is set as well as MinimumSize.
        /// </summary>
        private void ResizeForm(int a, bool b)
        {
            System.Drawing.Size wm = this.showAdvanced ? expandedSize : compactSize;

            Size scaled = new Size(DpiScaling.ScaleValue(wm.Width, a), DpiScaling.ScaleValue(wm.Height, a));

            MinimumSize = scaled;

            if (b)
            {
                Size = scaled;
            }
        }
    }

}
