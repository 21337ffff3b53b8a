/*
 * Defines tree node types for a lazily filled tree, plus a dialog that creates a bucket from a
 * typed name. Branch nodes can start with one placeholder child, so the tree shows an expand
 * button before any real children exist. The dialog normalizes and validates the text, then
 * rejects a name already registered under the current store's title. Text that parses as a
 * connection spec is resolved by a background task first. Every successful path opens the entry,
 * registers it, reloads the store and closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using cylelin.ui.Properties;

public abstract class BranchNode : TreeNode
{
	public BranchNode(string text, bool lazyLoading = true)
		: base(text)
	{
		// The TreeView draws an expand button only for a node that has children, so the
		// placeholder stands in until real children are added.
		if (lazyLoading)
		{
			Nodes.Add(new PlaceholderNode());
		}
	}
}
public class FolderNode : BranchNode
{
	public FolderNode(string text, bool lazyLoading = true)
		: base(text, lazyLoading)
	{
		ImageIndex = 2;
		SelectedImageIndex = 2;
	}
}
public class RootNode : BranchNode
{
	public RootNode(string text, bool lazyLoading = true)
		: base(text, lazyLoading)
	{
		ImageIndex = 0;
		SelectedImageIndex = 0;
	}
}
public class IconTreeNode : TreeNode
{
	public IconTreeNode(string text)
		: base(text)
	{
		// The same cache index is used for both states, so the icon does not change when the node
		// is selected.
		int imageIndexByFilename = IconCache.GetIconIndex(text);
		SelectedImageIndex = imageIndexByFilename;
		ImageIndex = imageIndexByFilename;
	}
}
public class PlaceholderNode : TreeNode
{
	public PlaceholderNode()
	{
		Text = Resources.S3_Browser_node_loading;
		ImageIndex = 4;
		SelectedImageIndex = ImageIndex;
	}
}
internal sealed class PathInputDialog : StatusDialog
{
	private IContainer components;

	private PictureBox _pictureBox1;

	private TextBox _textbox1;

	private ActionButton _createBucketButton;

	private ActionButton _button2;

	private TextLabel _titleLabel;

	private TextLabel _label1;

	private TextLabel _label2;

	private TextLabel _validationLabel;

	private SeparatorLine _separator;

	private HelpLinkLabel _helpLink;

	private HintLabel _hintLabel;

	private StatusStrip _statusStatusStrip;

	private ToolStripStatusLabel _statusStatusLabel;

	private PictureBox _statusPictureBox;

	private static readonly Size FormSize = new Size(555, 345);

	private static readonly Image[] serverIcons = new Image[8]
	{
		Resources.S3, Resources.WAST, Resources.GC, Resources.AZURE, Resources.WASABI, Resources.S3c,
		Resources.A1, Resources.D9
	};

	/// <summary>
	/// OnStop attaches every event handler here, so calling it a second time would attach each
	/// handler twice.
	/// </summary>
	public PathInputDialog()
		: base(FormSize, null)
	{
		InitializeComponent();
		OnStop();
	}

	private void OnShown(object sender, EventArgs e)
	{
		_textbox1.Focus();
	}

	private void _helpLink_Click(object sender, EventArgs e)
	{
		ShowHelpTopic(Endpoints.UserLinks.Verify);
	}

	private void _textbox1_TextChanged(object sender, EventArgs e)
	{
		// Enables Create only while the normalized text gives a name, so an empty box keeps it
		// disabled.
		_createBucketButton.Enabled = !CurrentPath.HasNoName;
	}

	private void _textbox1_KeyPress(object sender, KeyPressEventArgs e)
	{
		// Any keystroke hides the last error. Enter clicks Create, and PerformClick does nothing
		// while that button is disabled.
		_validationLabel.Visible = false;
		if (e.KeyChar == '\r')
		{
			_createBucketButton.PerformClick();
		}
	}

	private void _createBucketButton_Click(object sender, EventArgs e)
	{
		HandleCreateBucket();
	}

	private void _button2_Click(object sender, EventArgs e)
	{
		CloseWithResult(DialogResult.Cancel);
	}

	public NameValueEntry CurrentPath
	{
		get
		{
			// A new entry is built from the normalized text on every read and is never cached.
			return new NameValueEntry(TextNormalizer.Normalize(_textbox1.Text));
		}
	}

	private void HandleCreateBucket()
	{
		// Checks run in order: name format, then duplicates under the current store title, then
		// the choice of path. TryParse gets the raw text, not the normalized one.
		if (!InputValidator.Validate(CurrentPath.Key, out var error))
		{
			_validationLabel.Text = error;
			_validationLabel.Visible = true;
			return;
		}
		if (HandlerRegistry2.HasHandler(EntryStore.Current.Title, CurrentPath))
		{
			_validationLabel.Text = Resources.CreateBucket_S3_Browser_bucket_name_is_not_valid_;
			_validationLabel.Visible = true;
			return;
		}
		if (ConnectionSpec.TryParse(_textbox1.Text, out var spec))
		{
			BackgroundRunner.RunAsync(new ConnectionTask(spec) { Completed = OnConnectionCompleted });
		}
		else
		{
			PerformCreateBucket(CurrentPath);
		}
	}

	private void OnConnectionCompleted(object sender, EventArgs e)
	{
		// The task may complete on a worker thread, so the call is re-posted to the UI thread with
		// the same arguments.
		if (InvokeRequired)
		{
			BeginInvoke(new Action(() => OnConnectionCompleted(sender, e)));
			return;
		}
		ConnectionTask task = (ConnectionTask)sender;
		if (task.IsFailed)
		{
			// On failure the error goes to the status label and the dialog stays open.
			ErrorReporter.ShowErrorWithStatus(task, StatusLabel);
			return;
		}
		_textbox1.Text = task.Config.Title;
		PerformCreateBucket(new NameValueEntry(task.Config.Title));
	}

	private void PerformCreateBucket(NameValueEntry entry)
	{
		// Registering the entry here makes a later HasHandler check for the same name fail.
		EntryStore.Current.Open(entry);
		HandlerRegistry2.AddHandlers(EntryStore.Current.Title, new NameValueEntry[] { entry });
		EntryStore.Reload();
		CloseWithResult(DialogResult.OK);
	}

	protected override void OnStop()
	{
		Shown += OnShown;
		_textbox1.KeyPress += _textbox1_KeyPress;
		_helpLink.Click += _helpLink_Click;
		_createBucketButton.Click += _createBucketButton_Click;
		_button2.Click += _button2_Click;
		_textbox1.TextChanged += _textbox1_TextChanged;
	}

	protected override PictureBox LogoBox => _pictureBox1;

	protected override Image[] ButtonImages => serverIcons;

	protected override PictureBox FooterLogo => _statusPictureBox;

	protected override Size BaseMinimumSize => FormSize;

	protected override ToolStripStatusLabel StatusLabel => _statusStatusLabel;

	protected override void SetBusy(bool value)
	{
		_statusPictureBox.Visible = value;
		_textbox1.Enabled = !value;
		_createBucketButton.Enabled = !value;
		_label2.Enabled = !value;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Create starts disabled and is enabled only after TextChanged fires.
	/// </summary>
	private void InitializeComponent()
	{
		_pictureBox1 = new PictureBox();
		_label1 = new TextLabel();
		_titleLabel = new TextLabel();
		_label2 = new TextLabel();
		_textbox1 = new TextBox();
		_createBucketButton = new ActionButton();
		_button2 = new ActionButton();
		_separator = new SeparatorLine();
		_helpLink = new HelpLinkLabel();
		_validationLabel = new TextLabel();
		_hintLabel = new HintLabel();
		_statusStatusStrip = new StatusStrip();
		_statusStatusLabel = new ToolStripStatusLabel();
		_statusPictureBox = new PictureBox();
		((ISupportInitialize)_pictureBox1).BeginInit();
		_statusStatusStrip.SuspendLayout();
		((ISupportInitialize)_statusPictureBox).BeginInit();
		SuspendLayout();
		_pictureBox1.Image = Resources.S3;
		_pictureBox1.Location = new Point(16, 15);
		_pictureBox1.Margin = new Padding(4);
		_pictureBox1.Name = "_pictureBox1";
		_pictureBox1.Size = new Size(48, 48);
		_pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
		_pictureBox1.TabIndex = 0;
		_pictureBox1.TabStop = false;
		_label1.AutoSize = true;
		_label1.Location = new Point(79, 47);
		_label1.Margin = new Padding(4, 0, 4, 0);
		_label1.Name = ResourceStrings.GetString(97089);
		_label1.Size = new Size(339, 16);
		_label1.TabIndex = 4;
		_label1.Text = ResourceStrings.GetString(97137);
		_titleLabel.AutoSize = true;
		_titleLabel.Font = new Font("Segoe UI", 10.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
		_titleLabel.Location = new Point(79, 15);
		_titleLabel.Margin = new Padding(4, 0, 4, 0);
		_titleLabel.Name = ResourceStrings.GetString(34324);
		_titleLabel.Size = new Size(146, 16);
		_titleLabel.TabIndex = 14;
		_titleLabel.Text = "Create Bucket";
		_label2.AutoSize = true;
		_label2.Location = new Point(13, 97);
		_label2.Name = ResourceStrings.GetString(96574);
		_label2.Size = new Size(88, 16);
		_label2.TabIndex = 20;
		_label2.Text = ResourceStrings.GetString(96558);
		_textbox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		_textbox1.Location = new Point(33, 123);
		_textbox1.Name = ResourceStrings.GetString(96593);
		_textbox1.Size = new Size(494, 22);
		_textbox1.TabIndex = 0;
		_createBucketButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		_createBucketButton.Enabled = false;
		_createBucketButton.IconIndex = 1;
		_createBucketButton.ImageAlign = ContentAlignment.MiddleRight;
		_createBucketButton.Location = new Point(254, 244);
		_createBucketButton.Margin = new Padding(4);
		_createBucketButton.Name = ResourceStrings.GetString(97233);
		_createBucketButton.Size = new Size(166, 36);
		_createBucketButton.TabIndex = 2;
		_createBucketButton.Text = ResourceStrings.GetString(97226);
		_createBucketButton.TextAlign = ContentAlignment.MiddleLeft;
		_createBucketButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		_createBucketButton.UseVisualStyleBackColor = true;
		_button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		_button2.DialogResult = DialogResult.Cancel;
		_button2.IconIndex = 2;
		_button2.Location = new Point(428, 244);
		_button2.Margin = new Padding(4);
		_button2.Name = ResourceStrings.GetString(97186);
		_button2.Size = new Size(100, 36);
		_button2.TabIndex = 3;
		_button2.Text = ResourceStrings.GetString(97192);
		_button2.TextImageRelation = TextImageRelation.ImageBeforeText;
		_button2.UseVisualStyleBackColor = true;
		_separator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		_separator.Location = new Point(16, 81);
		_separator.Name = ResourceStrings.GetString(97031);
		_separator.Size = new Size(513, 2);
		_separator.TabIndex = 42;
		_separator.TabStop = false;
		_helpLink.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		_helpLink.AutoSize = true;
		_helpLink.Location = new Point(459, 9);
		_helpLink.Name = ResourceStrings.GetString(96634);
		_helpLink.RightToLeft = RightToLeft.No;
		_helpLink.Size = new Size(72, 16);
		_helpLink.TabIndex = 43;
		_helpLink.TabStop = true;
		_helpLink.Text = ResourceStrings.GetString(96618);
		_validationLabel.AutoSize = true;
		_validationLabel.ForeColor = Color.Red;
		_validationLabel.Location = new Point(108, 97);
		_validationLabel.Name = ResourceStrings.GetString(97254);
		_validationLabel.Size = new Size(124, 16);
		_validationLabel.TabIndex = 44;
		_validationLabel.Text = ResourceStrings.GetString(97259);
		_validationLabel.Highlighted = true;
		_validationLabel.Visible = false;
		_hintLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		_hintLabel.BackColor = SystemColors.Control;
		_hintLabel.BorderStyle = BorderStyle.None;
		_hintLabel.ForeColor = SystemColors.ControlDarkDark;
		_hintLabel.Location = new Point(33, 151);
		_hintLabel.Name = ResourceStrings.GetString(97109);
		_hintLabel.Size = new Size(494, 80);
		_hintLabel.TabIndex = 96;
		_hintLabel.Text = ResourceStrings.GetString(96933);
		_statusStatusStrip.Items.AddRange(new ToolStripItem[] { _statusStatusLabel });
		_statusStatusStrip.Location = new Point(0, 284);
		_statusStatusStrip.Name = ResourceStrings.GetString(97032);
		_statusStatusStrip.Size = new Size(539, 22);
		_statusStatusStrip.TabIndex = 97;
		_statusStatusStrip.Text = ResourceStrings.GetString(97032);
		_statusStatusLabel.Name = ResourceStrings.GetString(97083);
		_statusStatusLabel.Size = new Size(524, 17);
		_statusStatusLabel.Spring = true;
		_statusStatusLabel.TextAlign = ContentAlignment.MiddleLeft;
		_statusPictureBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		_statusPictureBox.Location = new Point(222, 250);
		_statusPictureBox.Name = ResourceStrings.GetString(96520);
		_statusPictureBox.Size = new Size(25, 25);
		_statusPictureBox.TabIndex = 98;
		_statusPictureBox.TabStop = false;
		_statusPictureBox.Visible = false;
		AutoScaleDimensions = new SizeF(96f, 96f);
		AutoScaleMode = AutoScaleMode.Dpi;
		ClientSize = new Size(539, 306);
		Controls.Add(_statusPictureBox);
		Controls.Add(_statusStatusStrip);
		Controls.Add(_hintLabel);
		Controls.Add(_validationLabel);
		Controls.Add(_helpLink);
		Controls.Add(_separator);
		Controls.Add(_createBucketButton);
		Controls.Add(_button2);
		Controls.Add(_textbox1);
		Controls.Add(_label2);
		Controls.Add(_titleLabel);
		Controls.Add(_label1);
		Controls.Add(_pictureBox1);
		Font = new Font("Segoe UI", 9.75f);
		Margin = new Padding(4);
		Name = "CreateBucketDialog";
		StartPosition = FormStartPosition.Manual;
		Text = "Create Bucket";
		((ISupportInitialize)_pictureBox1).EndInit();
		_statusStatusStrip.ResumeLayout(false);
		_statusStatusStrip.PerformLayout();
		((ISupportInitialize)_statusPictureBox).EndInit();
		ResumeLayout(false);
		PerformLayout();
	}
}
