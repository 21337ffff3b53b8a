// The main window's CloudFront distributions: listing them per bucket (TrackLookup, PageListOperation), invalidations (MessageBus), details (EntryInfoForm).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;

// A request to the CloudFront API of the current account (signed for the cloudfront service).
internal abstract class CloudFrontRequest : BaseRequest
{
    private const string Service = "cloudfront";
    private const string SigningRegion = "us-east-1";
    private const string ApiHost = "cloudfront.amazonaws.com";
    protected const string ApiVersion = "2011-11-11";

    // The API path below the version, e.g. "distribution".
    protected abstract string Resource { get; }

    protected override HttpWebRequest CreateRequest2(string method, string bodyHash = null, int? timeout = null, string prefix = null)
    {
        string hash = string.IsNullOrEmpty(bodyHash) ? BaseRequest.DefaultMethod : bodyHash;
        DateTime date = ServerClock.ApplyOffset(DateTime.Now);
        Uri uri = new Uri(UriScheme + "://" + (this.session is ClientSession ? this.session.GetEndpoint(Service, null) : ApiHost) + "/" + ApiVersion + "/" + this.Resource);
        this.RemoveFormValue(ResourceStrings.GetString(139874));
        this.AddFormValue(ResourceStrings.GetString(139668), ServerClock.ToUtcTimestamp(date));
        this.PutFormValue(ResourceStrings.GetString(139756), CommonExtensions.GetHostAndPort(uri));
        this.PutFormValue(ResourceStrings.GetString(139681), Messages.DefaultText);
        this.PutFormValue(ResourceStrings.GetString(139673), hash);
        if (!string.IsNullOrEmpty(this.session.SecurityToken))
            this.AddFormValue(ResourceStrings.GetString(139545), this.session.SecurityToken);
        this.AddFormValue(ResourceStrings.GetString(139874), Signer.CreateAuthorization(this.session, SigningRegion, Service, method, uri, Headers, date, FormData, hash));
        this.RemoveFormValue(ResourceStrings.GetString(139756));
        this.RemoveFormValue(ResourceStrings.GetString(139681));
        HttpWebRequest request = this.BuildRequest(uri, method, true);
        if (timeout.HasValue)
            request.Timeout = timeout.Value;
        return request;
    }
}

// Lists the account's distributions and stores them in TrackLookup.
internal sealed class PageListOperation : CloudFrontRequest
{
    private string marker;

    // The distributions found (UrlBatchForm offers those of its bucket as link hosts).
    public EntryDefinition[] Pages = new EntryDefinition[0];

    protected override string Resource => "distribution" + (string.IsNullOrEmpty(this.marker) ? string.Empty : "?Marker=" + Uri.EscapeDataString(this.marker));

    protected override string BuildName()
    {
        return "Listing CloudFront distributions";
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;
        if (this.session == null)
            this.session = EntryStore.Current;
        this.LogDisplay();
        List<EntryDefinition> found = new List<EntryDefinition>();
        this.marker = null;
        do
        {
            XmlElement root = XmlLoader.CreateXmlDocument(this.FetchWithKey(null, null)).DocumentElement;
            if (root == null)
                break;
            foreach (XmlNode node in root.ChildNodes)
                if (node.Name == "DistributionSummary")
                    found.Add(EntryDefinition.Parse(node));
            bool truncated = string.Equals(root["IsTruncated"]?.InnerText, "true", StringComparison.OrdinalIgnoreCase);
            this.marker = truncated ? root["NextMarker"]?.InnerText : null;
        }
        while (!string.IsNullOrEmpty(this.marker) && !this.IsReady);
        this.Pages = found.ToArray();
        TrackLookup.Store(this.Pages);
        this.LogAndSetInfo(found.Count + " CloudFront distribution(s) found");
    }
}

// The distributions of the current account, by the bucket they serve.
internal static class TrackLookup
{
    private static EntryDefinition[] entries = new EntryDefinition[0];

    public static void Store(EntryDefinition[] found)
    {
        entries = found ?? new EntryDefinition[0];
    }

    // path: a bucket, optionally followed by a folder.
    public static EntryDefinition[] FindByName(string path)
    {
        string bucket = BucketOf(path);
        return entries.Where(entry => entry.Resource != null && string.Equals(OriginBucket(entry), bucket, StringComparison.OrdinalIgnoreCase)).ToArray();
    }

    public static bool HasName(string path)
    {
        return FindByName(path).Length != 0;
    }

    private static string BucketOf(string path)
    {
        string text = (path ?? string.Empty).TrimStart('/');
        int slash = text.IndexOf('/');
        return slash < 0 ? text : text.Substring(0, slash);
    }

    // The bucket of an S3 origin ("bucket.s3.amazonaws.com" and regional forms).
    private static string OriginBucket(EntryDefinition entry)
    {
        string host = entry.Resource.FileName ?? string.Empty;
        int index = host.IndexOf(".s3", StringComparison.OrdinalIgnoreCase);
        return index < 0 ? host : host.Substring(0, index);
    }
}

// Invalidates objects in a distribution's edge caches.
internal static class MessageBus
{
    public static readonly InvalidationPublisher MessagePublisher = new InvalidationPublisher();

    internal sealed class InvalidationPublisher
    {
        // All objects of the open folder.
        public void SendNotification(string distributionId, string path)
        {
            this.Publish(distributionId, new[] { "/" + SessionState.Title + "*" });
        }

        // The selected objects (a folder stands for everything below it).
        public void PublishBatch(string distributionId, Cookie[] items)
        {
            this.Publish(distributionId, items.Select(item => "/" + item.Name + (item.IsFolder ? "*" : string.Empty)).ToArray());
        }

        private void Publish(string distributionId, string[] paths)
        {
            HookRegistry.HookFive.Dispatch(new InvalidationRequest(distributionId, paths) { session = EntryStore.Current });
        }
    }
}

internal sealed class InvalidationRequest : CloudFrontRequest
{
    private readonly string distributionId;
    private readonly string[] paths;

    public InvalidationRequest(string distributionId, string[] paths)
    {
        this.distributionId = distributionId;
        this.paths = paths;
    }

    protected override string Resource => "distribution/" + this.distributionId + "/invalidation";

    protected override string BuildName()
    {
        return "Invalidating " + this.paths.Length + " path(s) in CloudFront distribution " + this.distributionId;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;
        this.LogDisplay();
        StringBuilder body = new StringBuilder();
        body.Append("<InvalidationBatch xmlns=\"http://cloudfront.amazonaws.com/doc/" + ApiVersion + "/\">");
        foreach (string path in this.paths)
            body.Append("<Path>" + SecurityElementEscape(path) + "</Path>");
        body.Append("<CallerReference>" + DateTime.UtcNow.Ticks + "</CallerReference>");
        body.Append("</InvalidationBatch>");
        this.FetchPost(body.ToString(), null);
        this.LogAndSetInfo("Invalidation created in CloudFront distribution " + this.distributionId);
    }

    private static string SecurityElementEscape(string text)
    {
        return System.Security.SecurityElement.Escape(text);
    }
}

// Reads one distribution.
internal sealed class DistributionFetch : CloudFrontRequest
{
    private readonly string distributionId;

    public ProjectFile Result { get; private set; }

    public DistributionFetch(string distributionId)
    {
        this.distributionId = distributionId;
    }

    protected override string Resource => "distribution/" + this.distributionId;

    protected override string BuildName()
    {
        return "Reading CloudFront distribution " + this.distributionId;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;
        this.LogDisplay();
        string answer = this.FetchWithKey(null, null);
        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(answer)))
            this.Result = new ProjectFile(stream);
        this.LogAndSetInfo("Read CloudFront distribution " + this.distributionId);
    }
}

// The details of a distribution (or a note that the bucket has none).
internal sealed class EntryInfoForm : MainForm6
{
    private static readonly Size baseSize = new Size(480, 260);

    private ScaledListView listView;
    private readonly string distributionId;

    public EntryInfoForm(string distributionId)
        : base(baseSize)
    {
        this.distributionId = distributionId;
        this.InitializeComponent();
        this.Shown += new EventHandler(this.OnFormShown);
    }

    protected override Size BaseMinimumSize => baseSize;

    private void OnFormShown(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(this.distributionId))
        {
            this.AddRow(ResourceStrings.GetString(107157).Trim(), SessionState.Path);
            return;
        }
        HookRegistry.HookFive.DispatchWithCallback(new DistributionFetch(this.distributionId) { session = EntryStore.Current }, new EventHandler(this.OnLoaded));
    }

    private void OnLoaded(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnLoaded(sender, e)));
            return;
        }
        DistributionFetch fetch = (DistributionFetch)sender;
        if (fetch.IsFailed || fetch.Result == null)
        {
            this.AddRow(fetch.DisplayName, fetch.ErrorSummary);
            return;
        }
        this.AddRow("Id", fetch.Result.Name);
        this.AddRow("Status", fetch.Result.Value);
        this.AddRow("DomainName", fetch.Result.Description);
        this.AddRow("InProgressInvalidationBatches", fetch.Result.Version.ToString());
        this.AddRow("LastModifiedTime", fetch.Result.Author);
    }

    private void AddRow(string name, string value)
    {
        this.listView.Items.Add(new ListViewItem(new[] { name, value ?? string.Empty }));
    }

    private void InitializeComponent()
    {
        this.listView = new ScaledListView();
        this.SuspendLayout();
        this.listView.Dock = DockStyle.Fill;
        this.listView.View = View.Details;
        this.listView.FullRowSelect = true;
        this.listView.ColumnHeaders = new ColumnHeader[]
        {
            new ColumnHeader { Text = ResourceStrings.GetString(41558), Width = 200 },
            new ColumnHeader { Text = ResourceStrings.GetString(77716), Width = 260 }
        };
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = baseSize;
        this.Controls.Add(this.listView);
        this.Name = "EntryInfoForm";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = ResourceStrings.GetString(90333).Replace("&", string.Empty).TrimEnd('.');
        this.ResumeLayout(false);
    }
}

// Reads (Body == null) or writes a distribution's configuration; a write must name the ETag of the read.
internal sealed class DistributionConfigRequest : CloudFrontRequest
{
    private readonly string distributionId;

    public string Body;
    public string ETag;

    public DistributionConfigRequest(string distributionId)
    {
        this.distributionId = distributionId;
    }

    protected override string Resource => "distribution/" + this.distributionId + "/config";

    protected override string BuildName()
    {
        return (this.Body == null ? "Reading" : "Saving") + " the configuration of CloudFront distribution " + this.distributionId;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;
        this.LogDisplay();
        if (this.Body == null)
        {
            using (HttpWebResponse response = this.GetValidResponse(this.CreateRequest2(ResourceStrings.GetString(250256))))
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                this.ETag = response.Headers[ResourceStrings.GetString(146646)];
                this.Config = reader.ReadToEnd();
            }
        }
        else
        {
            this.PutFormValue("If-Match", this.ETag);
            this.FetchPut(this.Body, null);
        }
        this.LogAndSetInfo(this.BuildName() + ": done");
    }

    // The configuration document read.
    public string Config;
}

// Edits a distribution: whether it is enabled, and its comment.
internal sealed class EntryEditForm : MainForm6
{
    private static readonly Size baseSize = new Size(440, 170);

    private CheckBox enabledCheckBox;
    private TextLabel commentLabel;
    private TextBox commentTextBox;
    private ActionButton okButton;
    private ActionButton cancelButton;
    private readonly EntryDefinition entry;
    private DistributionConfigRequest loaded;

    public EntryEditForm(EntryDefinition entry)
        : base(baseSize)
    {
        this.entry = entry;
        this.InitializeComponent();
        this.Text = entry.Label + " (" + entry.Key + ")";
        this.okButton.Enabled = false;
        this.okButton.Click += new EventHandler(this.OnOkClick);
        this.Shown += new EventHandler(this.OnFormShown);
    }

    protected override Size BaseMinimumSize => baseSize;

    protected override Button DefaultButton => this.okButton;

    private void OnFormShown(object sender, EventArgs e)
    {
        HookRegistry.HookFive.DispatchWithCallback(new DistributionConfigRequest(this.entry.Key) { session = EntryStore.Current }, new EventHandler(this.OnLoaded));
    }

    private void OnLoaded(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnLoaded(sender, e)));
            return;
        }
        DistributionConfigRequest request = (DistributionConfigRequest)sender;
        if (request.IsFailed || string.IsNullOrEmpty(request.Config))
        {
            MessageBox.Show(this, request.ErrorSummary, request.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        this.loaded = request;
        XmlElement root = XmlLoader.CreateXmlDocument(request.Config).DocumentElement;
        this.enabledCheckBox.Checked = string.Equals(root[ResourceStrings.GetString(132811)]?.InnerText, "true", StringComparison.OrdinalIgnoreCase);
        this.commentTextBox.Text = root[ResourceStrings.GetString(132830)]?.InnerText ?? string.Empty;
        this.okButton.Enabled = true;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        XmlDocument document = XmlLoader.CreateXmlDocument(this.loaded.Config);
        XmlElement root = document.DocumentElement;
        if (root[ResourceStrings.GetString(132811)] != null)
            root[ResourceStrings.GetString(132811)].InnerText = this.enabledCheckBox.Checked ? "true" : "false";
        if (root[ResourceStrings.GetString(132830)] != null)
            root[ResourceStrings.GetString(132830)].InnerText = this.commentTextBox.Text;
        DistributionConfigRequest save = new DistributionConfigRequest(this.entry.Key)
        {
            session = EntryStore.Current,
            ETag = this.loaded.ETag,
            Body = document.OuterXml
        };
        HookRegistry.HookFive.DispatchWithCallback(save, new EventHandler(this.OnSaved));
        this.okButton.Enabled = false;
    }

    private void OnSaved(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnSaved(sender, e)));
            return;
        }
        DistributionConfigRequest request = (DistributionConfigRequest)sender;
        if (request.IsFailed)
        {
            this.okButton.Enabled = true;
            MessageBox.Show(this, request.ErrorSummary, request.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        this.CloseWithResult(DialogResult.OK);
    }

    private void InitializeComponent()
    {
        this.enabledCheckBox = new CheckBox();
        this.commentLabel = new TextLabel();
        this.commentTextBox = new TextBox();
        this.okButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.SuspendLayout();
        this.enabledCheckBox.AutoSize = true;
        this.enabledCheckBox.Location = new Point(16, 16);
        this.enabledCheckBox.Name = "enabledCheckBox";
        this.enabledCheckBox.TabIndex = 0;
        this.enabledCheckBox.Text = ResourceStrings.GetString(34192);
        this.commentLabel.AutoSize = true;
        this.commentLabel.Location = new Point(16, 52);
        this.commentLabel.Name = "commentLabel";
        this.commentLabel.Text = ResourceStrings.GetString(47120);
        this.commentTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.commentTextBox.Location = new Point(110, 49);
        this.commentTextBox.Name = "commentTextBox";
        this.commentTextBox.Size = new Size(314, 24);
        this.commentTextBox.TabIndex = 1;
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.Location = new Point(244, 120);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(84, 30);
        this.okButton.TabIndex = 2;
        this.okButton.Text = ResourceStrings.GetString(51423);
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(340, 120);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(84, 30);
        this.cancelButton.TabIndex = 3;
        this.cancelButton.Text = ResourceStrings.GetString(51753);
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.CancelButton = this.cancelButton;
        this.ClientSize = baseSize;
        this.Controls.Add(this.enabledCheckBox);
        this.Controls.Add(this.commentLabel);
        this.Controls.Add(this.commentTextBox);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Name = "EntryEditForm";
        this.StartPosition = FormStartPosition.CenterParent;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
