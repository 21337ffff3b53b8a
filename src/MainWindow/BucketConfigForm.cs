// BucketConfigForm: edits one S3 bucket sub-resource (logging, website, versioning, replication, ...) as its XML document; and the Buckets menu's dialogs built on it.
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Xml;

internal class BucketConfigForm : StatusDialog
{
    private static readonly Size PreferredFormSize = new Size(610, 480);

    private readonly string subresource;
    private readonly bool deletable;
    private readonly bool keyedById;
    private bool hasDocument;

    private System.ComponentModel.IContainer components = null;
    private TextLabel titleLabel;
    private XmlTextBox documentTextBox;
    private ActionButton saveButton;
    private ActionButton deleteButton;
    private ActionButton cancelButton;
    private StatusStrip statusStrip;
    private ToolStripStatusLabel statusStripLabel;

    // bucket: the bucket (the dialog's caption); subresource: the query name of the configuration;
    // deletable: S3 has a DELETE for it; keyedById: one of several configurations, named by its <Id>.
    protected BucketConfigForm(string bucket, string subresource, string title, bool deletable, bool keyedById)
        : base(PreferredFormSize, bucket)
    {
        this.subresource = subresource;
        this.deletable = deletable;
        this.keyedById = keyedById;
        this.InitializeComponent();
        this.Text = title.Replace("&", string.Empty).TrimEnd('.') + " - " + bucket;
        this.titleLabel.Text = title.Replace("&", string.Empty).TrimEnd('.');
        this.deleteButton.Visible = deletable;
        this.OnStart();
        this.OnStop();
        this.Shown += new EventHandler(this.OnFormShown);
    }

    protected override ToolStripStatusLabel StatusLabel => this.statusStripLabel;

    protected override Size BaseMinimumSize => PreferredFormSize;

    protected override Button DefaultButton => this.saveButton;

    protected override void OnStop()
    {
        this.saveButton.Click += new EventHandler(this.OnSaveClick);
        this.deleteButton.Click += new EventHandler(this.OnDeleteClick);
        this.cancelButton.Click += new EventHandler(this.OnCancelClick);
        this.documentTextBox.TextChanged += new EventHandler(this.OnTextChanged);
    }

    protected override void SetBusy(bool busy)
    {
        this.documentTextBox.Enabled = !busy;
        this.deleteButton.Enabled = !busy && this.hasDocument;
        if (busy)
        {
            this.saveButton.Enabled = false;
        }
        else
        {
            this.OnInputChanged();
        }
    }

    protected override void OnInputChanged()
    {
        this.saveButton.Enabled = !string.IsNullOrWhiteSpace(this.documentTextBox.Text);
    }

    private void OnFormShown(object sender, EventArgs e)
    {
        this.SetBusy(true);
        this.EventBindings.DispatchWithCallback(new SubresourceRequest(this.Caption, this.subresource, null, null), new EventHandler(this.OnLoaded));
    }

    private void OnLoaded(object sender, EventArgs e)
    {
        if (this.InvokeRequired)
        {
            this.BeginInvoke(new Action(() => this.OnLoaded(sender, e)));
            return;
        }
        SubresourceRequest request = (SubresourceRequest)sender;
        this.SetBusy(false);
        if (request.IsSucceeded)
        {
            this.hasDocument = !string.IsNullOrEmpty(request.Text);
            this.documentTextBox.Text = request.Text;
            this.deleteButton.Enabled = this.hasDocument;
        }
        else
        {
            ErrorReporter.ShowErrorWithStatus(request, this.statusStripLabel);
        }
    }

    private void OnSaveClick(object sender, EventArgs e)
    {
        this.SetBusy(true);
        this.BindResult(new SubresourceRequest(this.Caption, this.subresource, this.ReadId(), this.documentTextBox.Text));
    }

    private void OnDeleteClick(object sender, EventArgs e)
    {
        if (!this.deletable)
        {
            return;
        }
        this.SetBusy(true);
        this.BindResult(new SubresourceRequest(this.Caption, this.subresource, this.ReadId(), null) { Delete = true });
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        this.CloseWithResult(DialogResult.Cancel);
    }

    private void OnTextChanged(object sender, EventArgs e)
    {
        this.OnInputChanged();
    }

    // The <Id> of the configuration in the text box, for the sub-resources that hold several.
    private string ReadId()
    {
        if (!this.keyedById)
        {
            return null;
        }
        try
        {
            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.LoadXml(this.documentTextBox.Text);
            XmlNodeList ids = document.GetElementsByTagName(ResourceStrings.GetString(131226));
            return ids.Count == 0 ? null : ids[0].InnerText;
        }
        catch (XmlException)
        {
            return null;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.titleLabel = new TextLabel();
        this.documentTextBox = new XmlTextBox();
        this.saveButton = new ActionButton();
        this.deleteButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.statusStrip = new StatusStrip();
        this.statusStripLabel = new ToolStripStatusLabel();
        this.statusStrip.SuspendLayout();
        this.SuspendLayout();
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new Font(ResourceStrings.GetString(50851), 10.75F, FontStyle.Bold, GraphicsUnit.Point, 204);
        this.titleLabel.Location = new Point(16, 12);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.TabIndex = 0;
        this.documentTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.documentTextBox.Font = new Font(ResourceStrings.GetString(51736), 9.75F, FontStyle.Regular, GraphicsUnit.Point, 204);
        this.documentTextBox.Location = new Point(16, 44);
        this.documentTextBox.Multiline = true;
        this.documentTextBox.Name = "documentTextBox";
        this.documentTextBox.ScrollBars = ScrollBars.Both;
        this.documentTextBox.Size = new Size(578, 330);
        this.documentTextBox.TabIndex = 1;
        this.documentTextBox.WordWrap = false;
        this.saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.saveButton.Location = new Point(318, 388);
        this.saveButton.Name = "saveButton";
        this.saveButton.Size = new Size(84, 30);
        this.saveButton.TabIndex = 2;
        this.saveButton.Text = ResourceStrings.GetString(51423);
        this.deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.deleteButton.Location = new Point(414, 388);
        this.deleteButton.Name = "deleteButton";
        this.deleteButton.Size = new Size(84, 30);
        this.deleteButton.TabIndex = 3;
        this.deleteButton.Text = ResourceStrings.GetString(74272);
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(510, 388);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(84, 30);
        this.cancelButton.TabIndex = 4;
        this.cancelButton.Text = ResourceStrings.GetString(51753);
        this.statusStrip.Items.Add(this.statusStripLabel);
        this.statusStrip.Name = "statusStrip";
        this.statusStripLabel.Spring = true;
        this.statusStripLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.CancelButton = this.cancelButton;
        this.ClientSize = PreferredFormSize;
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.documentTextBox);
        this.Controls.Add(this.saveButton);
        this.Controls.Add(this.deleteButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.statusStrip);
        this.Name = "BucketConfigForm";
        this.StartPosition = FormStartPosition.CenterParent;
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}

// GET (body == null), PUT (body set) or DELETE of a bucket sub-resource.
internal sealed class SubresourceRequest : BaseRequest
{
    private readonly string subresource;
    private readonly string body;

    public bool Delete;

    // The document read by a GET.
    public string Text;

    public SubresourceRequest(string bucket, string subresource, string id, string body)
    {
        Identifier = bucket;
        this.subresource = subresource;
        this.body = body;
        ResetHeader(subresource);
        if (!string.IsNullOrEmpty(id))
        {
            SetHeader(ResourceStrings.GetString(164819), id);
        }
    }

    protected override string BuildName()
    {
        return (this.Delete ? "Deleting " : this.body == null ? "Loading " : "Saving ") + this.subresource + " configuration of " + Identifier;
    }

    public override void Execute()
    {
        if (IsReady)
            return;
        LogDisplay();
        if (this.Delete)
        {
            SendDelete(null);
        }
        else if (this.body == null)
        {
            try
            {
                Text = FetchWithKey(null, null);
            }
            catch (WebException error) when ((error.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                HandleWebException(error); // none yet: the editor opens empty
            }
        }
        else
        {
            FetchPut(this.body, null);
        }
        LogAndSetInfo(BuildName() + ": done");
    }
}

// Buckets menu: Logging.
internal sealed class kv : BucketConfigForm
{
    public kv(string bucket) : base(bucket, ResourceStrings.GetString(148233), ResourceStrings.GetString(37068), false, false) { }
}

// Buckets menu: Website Configuration.
internal sealed class kp : BucketConfigForm
{
    public kp(string bucket) : base(bucket, ResourceStrings.GetString(137758), ResourceStrings.GetString(40904), true, false) { }
}

// Buckets menu: Versioning.
internal sealed class fy : BucketConfigForm
{
    public fy(string bucket) : base(bucket, ResourceStrings.GetString(186016), ResourceStrings.GetString(40734), false, false) { }
}

// Buckets menu: Intelligent-Tiering (one configuration per <Id>).
internal sealed class fu : BucketConfigForm
{
    public fu(string bucket) : base(bucket, "intelligent-tiering", ResourceStrings.GetString(35572), true, true) { }
}

// Buckets menu: Replication.
internal sealed class fw : BucketConfigForm
{
    public fw(string bucket) : base(bucket, ResourceStrings.GetString(153616), ResourceStrings.GetString(35381), true, false) { }
}

// Buckets menu: Inventory (one configuration per <Id>).
internal sealed class ItemListForm2 : BucketConfigForm
{
    public ItemListForm2(string bucket) : base(bucket, "inventory", ResourceStrings.GetString(95551), true, true) { }
}
