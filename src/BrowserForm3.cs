/*
 * Shows a dialog that loads the text body tied to Caption once it is first shown, lets the user
 * edit it, then uploads the new text or, if the box was emptied, removes the stored body. Loading
 * goes through a dispatched ContentFetcher whose callback marshals back to the UI thread. Saving
 * and removal both go through BindResult. m_HasContent remembers whether a non-empty body was
 * loaded, and OnInputChanged and SetBusy use it to decide when Save is enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using cylelin.ui.Properties;

internal sealed class BrowserForm3 : StatusDialog
{
  /// <summary>
  /// The same size is passed to the base constructor and returned as BaseMinimumSize.
  /// </summary>
  private static readonly Size WindowSize = new Size(600, 500);

  /// <summary>
  /// Set only after a successful fetch, so an emptied box can still be saved as a removal.
  /// </summary>
  private bool m_HasContent;

  private IContainer components;
  private PictureBox pictureBox;
  private TextLabel label2;
  private TextLabel lb_Title;
  private PasteFilterTextBox tb_Content;
  private TextLabel lblInstructions;
  private ActionButton bt_Save;
  private ActionButton bt_Cancel;
  private HelpLinkLabel lnk_Members;
  private PictureBox pb_working;
  private StatusStrip statusStrip;
  private ToolStripStatusLabel tsws_Label;
  private HelpLinkLabel lnk_Share;
  private SeparatorLine separator;
  private HelpLinkLabel lnk_Help;
  private HelpLinkLabel lnk_Clear;

  public BrowserForm3(string caption) : base(WindowSize, caption)
  {
    // Must run first, because OnStart and OnStop read and wire controls created here.
    InitializeComponent();

    OnStart();
    OnStop();

    Shown += OnShown;
  }

  private void FetchContent()
  {
    EventBindings.DispatchWithCallback(new ContentFetcher(Caption), new EventHandler(OnContentFetched));
  }

  private void OnContentFetched(object sender, EventArgs e)
  {
    // The callback may arrive on a worker thread, so it re-posts itself to the UI thread before
    // touching controls.
    if (InvokeRequired)
    {
      BeginInvoke(new Action(() => OnContentFetched(sender, e)));
      return;
    }

    ContentFetcher fetcher = (ContentFetcher)sender;

    // On failure m_HasContent stays as it was and the box is left unchanged.
    if (fetcher.IsFailed)
    {
      ErrorReporter.ShowErrorWithStatus(fetcher, tsws_Label);
      return;
    }

    m_HasContent = !string.IsNullOrEmpty(fetcher.Body);
    tb_Content.SetFilteredText(fetcher.Body);
  }

  private void SaveContent(string content)
  {
    BindResult(new PayloadUploader(Caption, content));
  }

  private void RemoveContent()
  {
    BindResult(new ChangeApplier(Caption));
  }

  protected override void OnStart()
  {
    tb_Content.ReplacementValue = Caption;
    // The instruction text is two resource strings joined around Caption.
    lblInstructions.Text = string.Concat(ResourceStrings.GetString(87496), Caption, ResourceStrings.GetString(87524));
    OnInputChanged();
  }

  protected override void OnStop()
  {
    lnk_Help.Click += Lnk_Help_Click;
    lnk_Members.Click += Lnk_Members_Click;
    lnk_Share.Click += Lnk_Share_Click;
    lnk_Clear.Click += Lnk_Clear_Click;
    bt_Save.Click += Bt_Save_Click;
    bt_Cancel.Click += Bt_Cancel_Click;
  }

  protected override PictureBox LogoBox => pictureBox;
  protected override Image[] ButtonImages => ImageCatalog.ImageSet08;
  protected override PictureBox FooterLogo => pb_working;

  protected override Size BaseMinimumSize => WindowSize;

  protected override void SetBusy(bool value)
  {
    pb_working.Visible = value;

    lnk_Help.Enabled = !value;
    lnk_Share.Enabled = !value;
    lnk_Members.Enabled = !value;
    lnk_Clear.Enabled = !value;
    tb_Content.Enabled = !value;

    // Ending a busy state re-runs the input rules instead of enabling Save outright.
    if (value)
      bt_Save.Enabled = false;
    else
      OnInputChanged();
  }

  protected override ToolStripStatusLabel StatusLabel => tsws_Label;

  protected override Button DefaultButton => bt_Save;

  protected override void OnInputChanged()
  {
    // For example, if the fetched body was "x" and the user clears the box, the text is empty but
    // m_HasContent is true, so Save stays enabled while Clear is disabled.
    bt_Save.Enabled = !string.IsNullOrEmpty(tb_Content.Text) || m_HasContent;

    lnk_Clear.Enabled = !string.IsNullOrEmpty(tb_Content.Text);
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
      components?.Dispose();

    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    pictureBox = new PictureBox();
    label2 = new TextLabel();
    lb_Title = new TextLabel();
    tb_Content = new PasteFilterTextBox();
    lblInstructions = new TextLabel();
    bt_Save = new ActionButton();
    bt_Cancel = new ActionButton();
    lnk_Members = new HelpLinkLabel();
    pb_working = new PictureBox();
    statusStrip = new StatusStrip();
    tsws_Label = new ToolStripStatusLabel();
    lnk_Share = new HelpLinkLabel();
    separator = new SeparatorLine();
    lnk_Help = new HelpLinkLabel();
    lnk_Clear = new HelpLinkLabel();
    ((ISupportInitialize)pictureBox).BeginInit();
    ((ISupportInitialize)pb_working).BeginInit();
    statusStrip.SuspendLayout();
    SuspendLayout();
    pictureBox.Image = Resources.Image1483;
    pictureBox.Location = new Point(16, 15);
    pictureBox.Margin = new Padding(4);
    pictureBox.Name = ResourceStrings.GetString(71964);
    pictureBox.Size = new Size(48, 48);
    pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
    pictureBox.TabIndex = 0;
    pictureBox.TabStop = false;
    label2.AutoSize = true;
    label2.Location = new Point(79, 47);
    label2.Name = ResourceStrings.GetString(87048);
    label2.Size = new Size(425, 16);
    label2.TabIndex = 4;
    label2.Text = ResourceStrings.GetString(87145);
    lb_Title.AutoSize = true;
    lb_Title.Font = new Font(ResourceStrings.GetString(89044), 10.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
    lb_Title.Location = new Point(79, 15);
    lb_Title.Margin = new Padding(4, 0, 4, 0);
    lb_Title.Name = ResourceStrings.GetString(89336);
    lb_Title.Size = new Size(146, 16);
    lb_Title.TabIndex = 14;
    lb_Title.Text = ResourceStrings.GetString(89293);
    tb_Content.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    tb_Content.Font = new Font(ResourceStrings.GetString(89323), 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
    tb_Content.Location = new Point(16, 125);
    tb_Content.Multiline = true;
    tb_Content.Name = ResourceStrings.GetString(87225);
    tb_Content.ScrollBars = ScrollBars.Both;
    tb_Content.Size = new Size(563, 272);
    tb_Content.TabIndex = 30;
    lblInstructions.AutoSize = true;
    lblInstructions.Location = new Point(13, 97);
    lblInstructions.Margin = new Padding(4, 0, 4, 0);
    lblInstructions.Name = ResourceStrings.GetString(87259);
    lblInstructions.Size = new Size(93, 16);
    lblInstructions.TabIndex = 31;
    lblInstructions.Text = ResourceStrings.GetString(87282);
    bt_Save.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    bt_Save.Enabled = false;
    bt_Save.IconIndex = 1;
    bt_Save.Location = new Point(371, 404);
    bt_Save.Margin = new Padding(4);
    bt_Save.Name = ResourceStrings.GetString(77830);
    bt_Save.Size = new Size(100, 36);
    bt_Save.TabIndex = 34;
    bt_Save.Text = ResourceStrings.GetString(82839);
    bt_Save.TextImageRelation = TextImageRelation.ImageBeforeText;
    bt_Save.UseVisualStyleBackColor = true;
    bt_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    bt_Cancel.IconIndex = 2;
    bt_Cancel.Location = new Point(479, 404);
    bt_Cancel.Margin = new Padding(4);
    bt_Cancel.Name = ResourceStrings.GetString(78057);
    bt_Cancel.Size = new Size(100, 36);
    bt_Cancel.TabIndex = 33;
    bt_Cancel.Text = ResourceStrings.GetString(77853);
    bt_Cancel.TextImageRelation = TextImageRelation.ImageBeforeText;
    bt_Cancel.UseVisualStyleBackColor = true;
    lnk_Members.Anchor = AnchorStyles.Top | AnchorStyles.Right;
    lnk_Members.AutoSize = true;
    lnk_Members.Location = new Point(350, 97);
    lnk_Members.Name = ResourceStrings.GetString(89696);
    lnk_Members.Size = new Size(101, 16);
    lnk_Members.TabIndex = 36;
    lnk_Members.TabStop = true;
    lnk_Members.Text = ResourceStrings.GetString(89497);
    pb_working.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    pb_working.Location = new Point(339, 409);
    pb_working.Name = ResourceStrings.GetString(87186);
    pb_working.Size = new Size(25, 25);
    pb_working.TabIndex = 37;
    pb_working.TabStop = false;
    pb_working.Visible = false;
    statusStrip.Items.AddRange(new ToolStripItem[] { tsws_Label });
    statusStrip.Location = new Point(0, 444);
    statusStrip.Name = ResourceStrings.GetString(89529);
    statusStrip.Size = new Size(592, 22);
    statusStrip.TabIndex = 42;
    statusStrip.Text = ResourceStrings.GetString(89529);
    tsws_Label.Name = ResourceStrings.GetString(89593);
    tsws_Label.Size = new Size(577, 17);
    tsws_Label.Spring = true;
    tsws_Label.TextAlign = ContentAlignment.MiddleLeft;
    lnk_Share.Anchor = AnchorStyles.Top | AnchorStyles.Right;
    lnk_Share.AutoSize = true;
    lnk_Share.Location = new Point(474, 97);
    lnk_Share.Name = ResourceStrings.GetString(72021);
    lnk_Share.Size = new Size(105, 16);
    lnk_Share.TabIndex = 43;
    lnk_Share.TabStop = true;
    lnk_Share.Text = ResourceStrings.GetString(77835);
    separator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
    separator.Location = new Point(16, 81);
    separator.Name = ResourceStrings.GetString(77880);
    separator.Size = new Size(563, 2);
    separator.TabIndex = 45;
    separator.TabStop = false;
    lnk_Help.Anchor = AnchorStyles.Top | AnchorStyles.Right;
    lnk_Help.AutoSize = true;
    lnk_Help.Location = new Point(507, 9);
    lnk_Help.Name = ResourceStrings.GetString(89481);
    lnk_Help.Size = new Size(72, 16);
    lnk_Help.TabIndex = 46;
    lnk_Help.TabStop = true;
    lnk_Help.Text = ResourceStrings.GetString(87255);
    lnk_Clear.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
    lnk_Clear.AutoSize = true;
    lnk_Clear.Location = new Point(13, 404);
    lnk_Clear.Name = ResourceStrings.GetString(78027);
    lnk_Clear.Size = new Size(92, 16);
    lnk_Clear.TabIndex = 47;
    lnk_Clear.TabStop = true;
    lnk_Clear.Text = ResourceStrings.GetString(78055);
    AutoScaleDimensions = new SizeF(96F, 96F);
    AutoScaleMode = AutoScaleMode.Dpi;
    ClientSize = new Size(592, 466);
    Controls.Add(lnk_Clear);
    Controls.Add(lnk_Help);
    Controls.Add(separator);
    Controls.Add(lnk_Share);
    Controls.Add(statusStrip);
    Controls.Add(pb_working);
    Controls.Add(lnk_Members);
    Controls.Add(bt_Save);
    Controls.Add(bt_Cancel);
    Controls.Add(lblInstructions);
    Controls.Add(tb_Content);
    Controls.Add(lb_Title);
    Controls.Add(label2);
    Controls.Add(pictureBox);
    Font = new Font(ResourceStrings.GetString(89044), 9.75F);
    Margin = new Padding(4);
    Name = ResourceStrings.GetString(89346);
    StartPosition = FormStartPosition.Manual;
    Text = ResourceStrings.GetString(89293);
    ((ISupportInitialize)pictureBox).EndInit();
    ((ISupportInitialize)pb_working).EndInit();
    statusStrip.ResumeLayout(false);
    statusStrip.PerformLayout();
    ResumeLayout(false);
    PerformLayout();
  }

  private void OnShown(object sender, EventArgs e)
  {
    FetchContent();
  }

  private void Lnk_Help_Click(object sender, EventArgs e)
  {
    ShowHelpTopic(Endpoints.UserLinks.Groups.All);
  }

  private void Lnk_Members_Click(object sender, EventArgs e)
  {
    ShowHelpTopic(Endpoints.UserLinks.Groups.Members);
  }

  private void Lnk_Share_Click(object sender, EventArgs e)
  {
    ShowHelpTopic(Endpoints.ShareLinks.Share);
  }

  private void Lnk_Clear_Click(object sender, EventArgs e)
  {
    tb_Content.Text = string.Empty;
  }

  private void Bt_Save_Click(object sender, EventArgs e)
  {
    // An empty box is sent as a removal, not as an upload of an empty string.
    if (string.IsNullOrEmpty(tb_Content.Text))
    {
      RemoveContent();
      return;
    }

    SaveContent(tb_Content.Text);
  }

  private void Bt_Cancel_Click(object sender, EventArgs e)
  {
    CloseWithResult(DialogResult.Cancel);
  }
}
