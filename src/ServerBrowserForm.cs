using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using cylelin.ui.Properties;

internal sealed class ServerBrowserForm : StatusDialog
{
    private static readonly Size MinimumFormSize = new Size(640, 480);

    private IContainer components;
    private ActionButton btCancel;
    private ActionButton btRefresh;
    private ActionButton btOpenAndCheckAll;
    private ColumnHeader colValue;
    private ScaledListView lvResults;
    private SeparatorLine sepLine;
    private TextLabel lblTitle;
    private TextLabel lblDescription;
    private PictureBox pboxLogo;
    private ColumnHeader colName;
    private TextLabel lblHint;
    private StatusStrip statusStrip;
    private ToolStripStatusLabel lblStatus;
    private PictureBox cpbox;
    private HelpLinkLabel lnkHelp;

    public ServerBrowserForm() : base(MinimumFormSize, null)
    {
        InitializeComponent();
        OnStart();
        OnStop();
        EventBindings.MaxWorkers = AppSettings.Instance.TransferCount;
        Shown += (sender, e) => StartCheck();
    }

    private void StartCheck()
    {
        lvResults.Items.Clear();

        EventBindings.DispatchWithCallback(new DataLoadJob(), OnDataLoaded);
    }

    private void OnDataLoaded(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(() => OnDataLoaded(sender, e)));
            return;
        }

        var result = (DataLoadJob) sender;

        if (result.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(result, lblStatus);
            return;
        }

        var counter = new RefCounter {RefCount = result.Data.Entries.Length * 2};

        EventBindings.DispatchRangeWithCallback(result.Data.Entries.Select(entry => new DetailsLoader(entry.Note) {Connection = counter}).ToArray(), OnItemChecked);
        EventBindings.DispatchRangeWithCallback(result.Data.Entries.Select(entry => new StatusChecker(entry.Note) {Connection = counter}).ToArray(), OnItemChecked);
    }

    private void OnItemChecked(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(() => OnItemChecked(sender, e)));
            return;
        }

        var result = (BaseRequest) sender;

        if (result.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(result, lblStatus);
            return;
        }

        var result1 = (IVersionedItem) sender;

        if (result1.IsVersioned)
        {
            AddResult(result.Identifier, result1.VersionId);
        }

        lock (result.Connection.SyncRoot)
        {
            result.Connection.Release();

            if (result.Connection.IsZero && lvResults.Items.Count < 1)
            {
                MessageBox.Show(ResourceStrings.GetString(34516), Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }

    private void FixSelected()
    {
        foreach (ListViewItem item in lvResults.SelectedItemArray)
        {
            EventBindings.DispatchWithCallback(new FeatureUpdateJob(item.Text,
                new FeatureFlags {IsPrimary = true, IsSecondary = true, IsTertiary = true, IsDefault = true}), OnItemFixed);
        }

        lvResults.SelectNone();
    }

    private void OnItemFixed(object sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            BeginInvoke(new Action(() => OnItemFixed(sender, e)));
            return;
        }

        var result = (BaseRequest) sender;

        if (result.IsFailed)
        {
            ErrorReporter.ShowErrorWithStatus(result, lblStatus);
            return;
        }

        var item = lvResults.FindItem(result.Identifier);

        if (item != null)
        {
            item.BackColor = Color.PaleGreen;
        }
        else
        {
            Logger.LogWarning(ResourceStrings.GetString(91921) + result.Identifier);
        }
    }

    protected override void ApplyDpiScaling(int a)
    {
        base.ApplyDpiScaling(a);

        if (lvResults.ContextMenuStrip != null)
        {
            DpiScaling.ScaleToolStripItems(lvResults.ContextMenuStrip, 16, a);
        }
    }

    protected override PictureBox LogoBox => pboxLogo;
    protected override Image[] ButtonImages => IconSets4.IconSetSeven;
    protected override PictureBox FooterLogo => cpbox;
    protected override Size BaseMinimumSize => MinimumFormSize;

    protected override void OnStart()
    {
        lvResults.ContextMenuStrip = CreateContextMenu();
    }

    protected override void OnStop()
    {
        FormClosing += (sender, e) => EventBindings.ShutdownAsync();
        lnkHelp.Click += (sender, e) => ShowHelpTopic(Endpoints.StatusUrl);
        lvResults.SelectedIndexChanged += (sender, e) => btOpenAndCheckAll.Enabled = lvResults.HasSelection;
        lvResults.SizeChanged += (sender, e) =>
        {
            var width = lvResults.Width - 20;

            lvResults.Columns[0].Width = (int) (0.25 * width);
            lvResults.Columns[1].Width = (int) (0.75 * width);
        };
        btRefresh.Click += (sender, e) => StartCheck();
        btOpenAndCheckAll.Click += (sender, e) => FixSelected();
        btCancel.Click += (sender, e) => CloseWithResult(DialogResult.Cancel);
    }

    protected override ToolStripStatusLabel StatusLabel => lblStatus;

    protected override void SetBusy(bool a)
    {
        cpbox.Visible = a;
        btRefresh.Enabled = !a;
        btOpenAndCheckAll.Enabled = !a && lvResults.HasSelection;
        lvResults.Enabled = !a;
    }

    private void AddResult(string name, string version)
    {
        lock (lvResults)
        {
            var item = lvResults.FindItem(name);

            if (item != null)
            {
                var subItem = item.SubItems[1];
                subItem.Text += ResourceStrings.GetString(91969) + version;
            }
            else
            {
                lvResults.Items.Add(new ListViewItem(new[] {name, version}) {BackColor = Color.Coral});
            }
        }
    }

    private ContextMenuStrip CreateContextMenu()
    {
        return new ContextMenu
        {
            MenuItems = new ToolStripItem[]
            {
                new AppMenuItem {
                    Text = ResourceStrings.GetString(92000), 
                    ImagesProvider = () => ImageArrayCatalog.ImageArray40, 
                    ClickHandler = (sender, e) =>
                    {
                        var dialog = new SaveFileDialog
                        {
                            Filter = ResourceStrings.GetString(93168)
                        };

                        if (DialogResult.OK != dialog.ShowDialog())
                        {
                            return;
                        }

                        var data = string.Join(ResourceStrings.GetString(92952),
                            lvResults.AllItems.Select(item => string.Join(ResourceStrings.GetString(92933), item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(subItem => subItem.Text))));

                        try
                        {
                            File.WriteAllText(dialog.FileName, data);
                        }
                        catch (IOException ex)
                        {
                            ExportCommands.ReportExportError(dialog.FileName, ex);
                        }
                        catch (UnauthorizedAccessException ex)
                        {
                            ExportCommands.ReportExportError(dialog.FileName, ex);
                        }
                    }
                }
            }
        };
    }

    protected override void Dispose(bool a)
    {
        if (a)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(a);
    }

    private void InitializeComponent()
    {
        btCancel = new ActionButton();
        btRefresh = new ActionButton();
        btOpenAndCheckAll = new ActionButton();
        colValue = new ColumnHeader();
        lvResults = new ScaledListView();
        colName = new ColumnHeader();
        sepLine = new SeparatorLine();
        lblTitle = new TextLabel();
        lblDescription = new TextLabel();
        pboxLogo = new PictureBox();
        lblHint = new TextLabel();
        statusStrip = new StatusStrip();
        lblStatus = new ToolStripStatusLabel();
        cpbox = new PictureBox();
        lnkHelp = new HelpLinkLabel();
        ((ISupportInitialize) pboxLogo).BeginInit();
        statusStrip.SuspendLayout();
        ((ISupportInitialize) cpbox).BeginInit();
        SuspendLayout();

        btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btCancel.IconIndex = 1;
        btCancel.Location = new Point(580, 459);
        btCancel.Margin = new Padding(4);
        btCancel.Name = ResourceStrings.GetString(91868);
        btCancel.Size = new Size(100, 36);
        btCancel.TabIndex = 16;
        btCancel.Text = ResourceStrings.GetString(91840);
        btCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
        btCancel.UseVisualStyleBackColor = true;

        btRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btRefresh.IconIndex = 9;
        btRefresh.Location = new Point(13, 459);
        btRefresh.g = 24;
        btRefresh.Margin = new Padding(4);
        btRefresh.Name = ResourceStrings.GetString(91678);
        btRefresh.Size = new Size(220, 36);
        btRefresh.TabIndex = 17;
        btRefresh.Text = ResourceStrings.GetString(91368);
        btRefresh.TextAlign = ContentAlignment.MiddleRight;
        btRefresh.TextImageRelation = TextImageRelation.ImageBeforeText;
        btRefresh.UseVisualStyleBackColor = true;

        btOpenAndCheckAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        btOpenAndCheckAll.Enabled = false;
        btOpenAndCheckAll.IconIndex = 1;
        btOpenAndCheckAll.Location = new Point(241, 459);
        btOpenAndCheckAll.g = 24;
        btOpenAndCheckAll.Margin = new Padding(4);
        btOpenAndCheckAll.Name = ResourceStrings.GetString(91247);
        btOpenAndCheckAll.Size = new Size(220, 36);
        btOpenAndCheckAll.TabIndex = 18;
        btOpenAndCheckAll.Text = ResourceStrings.GetString(91897);
        btOpenAndCheckAll.TextAlign = ContentAlignment.MiddleRight;
        btOpenAndCheckAll.TextImageRelation = TextImageRelation.ImageBeforeText;
        btOpenAndCheckAll.UseVisualStyleBackColor = true;

        colValue.Text = ResourceStrings.GetString(91669);
        colValue.Width = 435;

        lvResults.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        lvResults.Columns.AddRange(new[] {colName, colValue});
        lvResults.FullRowSelect = true;
        lvResults.GridLines = true;
        lvResults.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        lvResults.HideSelection = false;
        lvResults.Location = new Point(13, 109);
        lvResults.Margin = new Padding(4);
        lvResults.Name = ResourceStrings.GetString(91652);
        lvResults.ShowItemToolTips = true;
        lvResults.Size = new Size(666, 336);
        lvResults.TabIndex = 0;
        lvResults.UseCompatibleStateImageBehavior = false;
        lvResults.View = View.Details;

        colName.Text = ResourceStrings.GetString(91703);
        colName.Width = 212;

        sepLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        sepLine.Location = new Point(16, 92);
        sepLine.Name = ResourceStrings.GetString(93078);
        sepLine.Size = new Size(664, 2);
        sepLine.TabIndex = 39;
        sepLine.TabStop = false;

        lblTitle.AutoSize = true;
        lblTitle.Font = new Font(ResourceStrings.GetString(91539), 10.75f, FontStyle.Bold, GraphicsUnit.Point, 204);
        lblTitle.Location = new Point(79, 15);
        lblTitle.Margin = new Padding(4, 0, 4, 0);
        lblTitle.Name = ResourceStrings.GetString(91534);
        lblTitle.Size = new Size(139, 16);
        lblTitle.TabIndex = 38;
        lblTitle.Text = ResourceStrings.GetString(91394);

        lblDescription.AutoSize = true;
        lblDescription.Location = new Point(79, 47);
        lblDescription.Margin = new Padding(4, 0, 4, 0);
        lblDescription.Name = ResourceStrings.GetString(91366);
        lblDescription.Size = new Size(514, 16);
        lblDescription.TabIndex = 37;
        lblDescription.Text = ResourceStrings.GetString(91151);

        pboxLogo.Image = Resources.cox;
        pboxLogo.Location = new Point(16, 15);
        pboxLogo.Margin = new Padding(4);
        pboxLogo.Name = ResourceStrings.GetString(91258);
        pboxLogo.Size = new Size(48, 48);
        pboxLogo.SizeMode = PictureBoxSizeMode.AutoSize;
        pboxLogo.TabIndex = 36;
        pboxLogo.TabStop = false;

        lblHint.AutoSize = true;
        lblHint.Location = new Point(80, 63);
        lblHint.Margin = new Padding(4, 0, 4, 0);
        lblHint.Name = ResourceStrings.GetString(91850);
        lblHint.Size = new Size(479, 16);
        lblHint.TabIndex = 40;
        lblHint.Text = ResourceStrings.GetString(91558);

        statusStrip.Items.AddRange(new ToolStripItem[] {lblStatus});
        statusStrip.Location = new Point(0, 499);
        statusStrip.Name = ResourceStrings.GetString(91696);
        statusStrip.Size = new Size(692, 22);
        statusStrip.TabIndex = 41;
        statusStrip.Text = ResourceStrings.GetString(91696);

        lblStatus.Name = ResourceStrings.GetString(91689);
        lblStatus.Size = new Size(677, 17);
        lblStatus.Spring = true;
        lblStatus.TextAlign = ContentAlignment.MiddleLeft;

        cpbox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cpbox.Location = new Point(548, 464);
        cpbox.Name = ResourceStrings.GetString(91891);
        cpbox.Size = new Size(25, 25);
        cpbox.TabIndex = 42;
        cpbox.TabStop = false;
        cpbox.Visible = false;

        lnkHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        lnkHelp.AutoSize = true;
        lnkHelp.Location = new Point(601, 9);
        lnkHelp.Name = ResourceStrings.GetString(91713);
        lnkHelp.Size = new Size(79, 16);
        lnkHelp.TabIndex = 43;
        lnkHelp.TabStop = true;
        lnkHelp.Text = ResourceStrings.GetString(91745);

        AutoScaleDimensions = new SizeF(96f, 96f);
        AutoScaleMode = AutoScaleMode.Dpi;
        ClientSize = new Size(692, 521);
        Controls.Add(lnkHelp);
        Controls.Add(cpbox);
        Controls.Add(statusStrip);
        Controls.Add(lblHint);
        Controls.Add(sepLine);
        Controls.Add(lblTitle);
        Controls.Add(lblDescription);
        Controls.Add(pboxLogo);
        Controls.Add(btOpenAndCheckAll);
        Controls.Add(btRefresh);
        Controls.Add(btCancel);
        Controls.Add(lvResults);
        Font = new Font(ResourceStrings.GetString(91539), 9.75f);
        Margin = new Padding(4);
        Name = ResourceStrings.GetString(93063);
        StartPosition = FormStartPosition.Manual;
        Text = ResourceStrings.GetString(91394);
        ((ISupportInitialize) pboxLogo).EndInit();
        statusStrip.ResumeLayout(false);
        statusStrip.PerformLayout();
        ((ISupportInitialize) cpbox).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
