/*
 * A credentials dialog that lets the user edit an account name and key, then either creates an
 * account or runs a two-stage background lookup and shows its result in a report panel. The
 * constructor fills the fields through OnStart and wires the close button through OnStop. The save
 * button's handler depends on the mode. SaveChangesButton_Click starts the work. ShowResult swaps
 * the handler to ResetButton_Click. ResetButton_Click restores the input view through
 * SetupAccountSettings. Background completions may arrive off the UI thread, so each one re-posts
 * itself with BeginInvoke before touching controls.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

internal sealed partial class CredentialsDialog2 : StatusDialog
{
    /// <summary>
    /// Passed to the base constructor as the starting size, while BaseAdvancedSize is reported as
    /// the minimum size.
    /// </summary>
    private static readonly Size BaseDialogSize = new Size(666, 400);
    private static readonly Size BaseAdvancedSize = new Size(666, 420);

    /// <summary>
    /// Null until the Report property first builds it; UpdateReportBounds does nothing while it is
    /// null.
    /// </summary>
    private ReportForm reportPanel;
    public bool IsConnecting;
    private readonly bool isNewAccount;
    private readonly string origAccName;
    private readonly string origAccKey;
    private Image[] logoImages;

    /// <summary>
    /// InitializeComponent must run first because OnStart writes into the text boxes it creates.
    /// </summary>
    public CredentialsDialog2(bool isNew, string name, string key)
        : base(BaseDialogSize, null)
    {
        this.InitializeComponent();
        this.isNewAccount = isNew;
        this.origAccName = name;
        this.origAccKey = key;
        this.OnStart();
        this.OnStop();
    }

    private ReportForm Report
    {
        get
        {
            if (this.reportPanel == null)
            {
                // The panel is built on first use and anchored on all sides, so it resizes with
                // the dialog.
                this.reportPanel = new ReportForm
                {
                    Parent = this,
                    BackColor = this.BackColor,
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
                };
                this.UpdateReportBounds(ControlDpi.Of(this));
                // Keeps the panel above the input controls it overlaps.
                this.reportPanel.BringToFront();
            }
            return this.reportPanel;
        }
    }

    private void StartLogin()
    {
        // Uses the current box contents; OnSearchCompleted receives the request as sender.
        BackgroundRunner.RunAsync(new SearchRequest(this.accountNameTextBox.Text, this.accountKeyTextBox.Text), new EventHandler(this.OnSearchCompleted));
    }

    private void OnSearchCompleted(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            // Re-enters this method on the UI thread, so the code below always runs there.
            this.BeginInvoke(new Action(() => this.OnSearchCompleted(sender, e)));
            return;
        }
        SearchRequest request = (SearchRequest)sender;
        // On failure the error goes to the status label and the chain stops before any fetch.
        if (request.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(request, this.statusMessage);
            return;
        }
        // Second stage: fetch using the query produced by the search.
        this.FetchItem(request.Query);
    }

    private void FetchItem(string query)
    {
        BackgroundRunner.RunAsync(new ResourceItemFetchOperation(query), new EventHandler(this.OnItemFetched));
    }

    private void OnItemFetched(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnItemFetched(sender, e)));
            return;
        }
        ResourceItemFetchOperation operation = (ResourceItemFetchOperation)sender;
        if (operation.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(operation, this.statusMessage);
            return;
        }
        // Set only after both background stages succeed.
        this.IsConnecting = true;
        this.ShowResult(operation.Item.Url, operation.Item.Label);
    }

    private void CreateAccount()
    {
        // Sends the original name together with the edited name and key.
        this.BindResult(new CreateRequest(this.origAccName, this.accountNameTextBox.Text, this.accountKeyTextBox.Text));
    }

    protected override void OnStart()
    {
        this.accountKeyTextBox.Text = this.origAccKey;
        this.accountNameTextBox.Text = this.origAccName;
        // Runs after the original values are loaded, so it only fills fields that are still empty.
        this.GenerateAccountName();
        // Sets the save button's enabled state for the loaded name.
        this.OnInputChanged();
        this.SetupAccountSettings(this.isNewAccount);
    }

    protected override void OnStop()
    {
        this.closeButton.Click += this.Button1_Click;
    }

    protected override void ApplyDpiScaling(int dpi)
    {
        base.ApplyDpiScaling(dpi);
        // Base scaling runs first, then the report panel is re-laid out for the new DPI.
        this.UpdateReportBounds(dpi);
    }

    protected override PictureBox LogoBox
    {
        get { return this.logoPicture; }
    }
    protected override Image[] ButtonImages
    {
        get { return this.logoImages; }
    }
    protected override PictureBox FooterLogo
    {
        get { return this.busyIndicator; }
    }
    protected override Size BaseMinimumSize
    {
        get { return BaseAdvancedSize; }
    }

    private void UpdateReportBounds(int dpi)
    {
        if (this.reportPanel == null)
        {
            return;
        }

        // The top margin matches the account name label's Y position, so the panel covers the
        // input area. For example, with a 650-pixel client width and unscaled margins of 13 and
        // 15, the panel is 622 wide. It extends down to the save button's top.
        int left = DpiScaling.ScaleValue(13, dpi);
        int top = DpiScaling.ScaleValue(97, dpi);
        int right = DpiScaling.ScaleValue(15, dpi);

        this.reportPanel.Bounds = new Rectangle(
            left,
            top,
            this.ClientSize.Width - left - right,
            this.saveChangesButton.Top - top);
    }

    protected override ToolStripStatusLabel StatusLabel
    {
        get { return this.statusMessage;  }
    }

    protected override Button DefaultButton
    {
        get { return this.saveChangesButton; }
    }

    protected override void OnInputChanged()
    {
        // Only the name is required; an empty key still allows saving.
        this.saveChangesButton.Enabled = !string.IsNullOrEmpty(this.accountNameTextBox.Text);
    }

    protected override void SetBusy(bool busy)
    {
        this.busyIndicator.Visible = busy;
        this.accountNameLabel.Enabled = !busy;
        this.accountNameTextBox.Enabled = !busy;
        this.accountKeyLabel.Enabled = !busy;
        this.accountKeyTextBox.Enabled = !busy;
        this.saveChangesButton.Enabled = !busy;
    }

    private void GenerateAccountName()
    {
        // Generate a name only if user have not set it
        if (string.IsNullOrEmpty(this.accountNameTextBox.Text))
        {
            // Default name is a fixed prefix plus the next generated id.
            this.accountNameTextBox.Text = ResourceStrings.GetString(91683) + IdGenerator.Instance.NextId();
        }
        if (string.IsNullOrEmpty(this.accountKeyTextBox.Text))
        {
            this.accountKeyTextBox.Text = ResourceStrings.GetString(91715);
        }
    }

    private void SetupAccountSettings(bool isNew)
    {
        // Stored so that the ButtonImages override returns the same image set.
        this.logoImages = isNew ? LazyImageSets.FourthImages : LazyImageSets.ThirdImages;
        DpiScaling.SetPictureBoxImage(this.logoPicture, 48, ControlDpi.Of(this), this.logoImages);
        this.saveChangesButton.Text = (isNew ? ResourceStrings.GetString(91571) : ResourceStrings.GetString(91761));
        this.Text = (isNew ? ResourceStrings.GetString(91456) : ResourceStrings.GetString(91414));
        this.titleLabel.Text = (isNew ? ResourceStrings.GetString(91456) : ResourceStrings.GetString(91414));
        // Reads the button text assigned just above, so that assignment must come first.
        this.subtitleLabel.Text = (isNew ? ResourceStrings.GetString(91276) : ResourceStrings.GetString(91506)) + this.saveChangesButton.Text;
        this.SetInputsEnabled(true);
        // Both handlers are removed before one is added, so repeated calls leave exactly one
        // handler attached. Removing a handler that is not attached has no effect.
        this.saveChangesButton.Click -= this.ResetButton_Click;
        this.saveChangesButton.Click -= this.SaveChangesButton_Click;
        this.saveChangesButton.Click += this.SaveChangesButton_Click;
    }

    private void ShowResult(string first, string second)
    {
        this.titleLabel.Text = ReportForm.DefaultTitle;
        this.subtitleLabel.Text = ReportForm.DefaultCaption;
        this.Report.Visible = true;
        this.Report.FirstText = first;
        this.Report.SecondText = second;
        this.saveChangesButton.Text = ResourceStrings.GetString(93108);
        // Whether the inputs stay editable over the report depends on the application-wide flag.
        this.SetInputsEnabled(AppState.AllowEditing);
        this.saveChangesButton.Click -= this.SaveChangesButton_Click;
        this.saveChangesButton.Click -= this.ResetButton_Click;
        // From now on, the save button resets the dialog instead of saving.
        this.saveChangesButton.Click += this.ResetButton_Click;
        this.closeButton.Text = ResourceStrings.GetString(93097);
        this.closeButton.IconIndex = 1;
    }

    private void SaveChangesButton_Click(object sender, EventArgs e)
    {
        // Creating an account skips the search-and-fetch chain entirely.
        if (this.isNewAccount)
        {
            this.CreateAccount();
            return;
        }
        this.StartLogin();
    }

    private void ResetButton_Click(object sender, EventArgs e)
    {
        this.Report.Visible = false;
        // Always switches to the non-new layout. The readonly isNewAccount still decides what the
        // next save does.
        this.SetupAccountSettings(false);
        // Clearing both fields lets GenerateAccountName refill them with defaults.
        this.accountNameTextBox.Text = this.accountKeyTextBox.Text = null;
        this.GenerateAccountName();
        this.closeButton.Text = ResourceStrings.GetString(93175);
        this.closeButton.IconIndex = 2;
    }

    private void SetInputsEnabled(bool enabled)
    {
        this.accountNameTextBox.Enabled = this.accountKeyTextBox.Enabled = enabled;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void Button1_Click(object sender, EventArgs e)
    {
        // The close button always ends the dialog with Cancel.
        base.CloseWithResult(DialogResult.Cancel);
    }
}
