using System;
using System.Text;
using System.Windows.Forms;

internal sealed partial class EndpointSourcePanel : PageBase
{
	public EndpointSourcePanel(object context) : base(context)
	{
		this.InitializeComponent();
		this.LoadSettings();
		this.SubscribeEvents();
	}

	protected override void LoadSettings()
	{
		this.PageTitle = ResourceStrings.GetString(44685);
		this.PageDescription = ResourceStrings.GetString(38514);
		this.BackEnabled = false;
		this.FinishEnabled = false;
	}

	protected override void SubscribeEvents()
	{
		this.existingRadioButton.Click += new EventHandler(this.OnExistingRadioClick);
		this.customRadioButton.Click += new EventHandler(this.OnCustomRadioClick);
		this.existingSelector.PathSelected += new EventHandler(this.OnSelectorPathSelected);
		this.existingSelector.TextChanged += new EventHandler(this.OnSelectorTextChanged);
		this.addressTextBox.TextChanged += new EventHandler(this.OnAddressTextChanged);
		this.httpRadioButton.Click += new EventHandler(this.OnHttpRadioClick);
		this.httpsRadioButton.Click += new EventHandler(this.OnHttpsRadioClick);
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		base.OnVisibleChanged(e);

		var item = this.Data as PackageItem;

		if (this.Visible)
		{
			if (this.customRadioButton.Checked)
			{
				this.SetCustomMode(true);
				this.existingSelector.Enabled = false;
				this.customRadioButton.Enabled = true;
				this.addressTextBox.Enabled = true;
			}

			this.UpdateCanProceed();
		}
		else
		{
			item.Resource = null;
			if (this.existingRadioButton.Checked)
			{
				item.Resource = new TextResource(this.existingSelector.Text);
			}
			if (this.customRadioButton.Checked)
			{
				item.Resource = new SizedResource(this.addressTextBox.Text, !this.httpRadioButton.Checked ? ToggleState.On : ToggleState.Off, (int) this.httpPortUpDown.Value, (int) this.httpsPortUpDown.Value);
			}
			item.Tags = StringExtensions.SplitTrimmed(this.tagsTextBox.Text, new[] { '\r', '\n', ',' }, true);
		}
	}

	public override bool Validate()
	{
		if (this.existingRadioButton.Checked)
		{
			if (!InputValidator.Validate(this.existingSelector.Text, out var message))
			{
				System.Windows.Forms.MessageBox.Show(message, ResourceStrings.GetString(38077), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}
		}

		return true;
	}

	private void UpdateCanProceed()
	{
		if (this.existingRadioButton.Checked && !string.IsNullOrEmpty(this.existingSelector.Text) || this.customRadioButton.Checked && !string.IsNullOrEmpty(this.addressTextBox.Text))
		{
			this.SetNextEnabled(true);
			return;
		}

		this.SetNextEnabled(false);
	}

	private void SetCustomMode(bool enabled)
	{
		this.existingSelector.Enabled = !enabled;
		this.addressTextBox.Enabled = enabled;
		this.httpRadioButton.Enabled = enabled;
		this.httpsRadioButton.Enabled = enabled;
		this.protocolLabel.Enabled = enabled;
		this.httpsPortLabel.Enabled = enabled;
		this.httpPortLabel.Enabled = enabled;
		this.httpPortUpDown.Enabled = enabled;
		this.httpsPortUpDown.Enabled = enabled;
	}

	private void OnExistingRadioClick(object sender, EventArgs e)
	{
		if (!this.existingRadioButton.Checked)
		{
			this.existingRadioButton.Checked = !this.existingRadioButton.Checked;
			this.customRadioButton.Checked = !this.customRadioButton.Checked;
			this.SetCustomMode(!this.existingRadioButton.Checked);
		}

		this.UpdateCanProceed();
	}

	private void OnCustomRadioClick(object sender, EventArgs e)
	{
		if (!this.customRadioButton.Checked)
		{
			this.customRadioButton.Checked = !this.customRadioButton.Checked;
			this.existingRadioButton.Checked = !this.customRadioButton.Checked;
			this.SetCustomMode(this.customRadioButton.Checked);
		}

		this.UpdateCanProceed();
	}

	private void OnSelectorPathSelected(object sender, EventArgs e)
	{
		this.existingSelector.Text = new NameValueEntry(this.existingSelector.Text).Key;
	}

	private void OnSelectorTextChanged(object sender, EventArgs e)
	{
		this.UpdateCanProceed();
	}

	private void OnAddressTextChanged(object sender, EventArgs e)
	{
		this.UpdateCanProceed();
	}

	private void OnHttpRadioClick(object sender, EventArgs e)
	{
		if (!this.httpRadioButton.Checked)
		{
			this.httpRadioButton.Checked = !this.httpRadioButton.Checked;
			this.httpsRadioButton.Checked = !this.httpRadioButton.Checked;
		}
	}

	private void OnHttpsRadioClick(object sender, EventArgs e)
	{
		if (!this.httpsRadioButton.Checked)
		{
			this.httpsRadioButton.Checked = !this.httpsRadioButton.Checked;
			this.httpRadioButton.Checked = !this.httpsRadioButton.Checked;
		}
	}
}
