// PagedSettingsForm: a wizard that shows PageBase pages one at a time under a header (page title and description) with Back, Next, Finish and Cancel.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class PagedSettingsForm : MainForm6
{
    private static readonly Size MinimumFormSize = new Size(640, 520);

    private System.ComponentModel.IContainer components = null;
    private Panel headerPanel;
    private PictureBox pbLogo;
    private TextLabel lblTitle;
    private HintLabel lblDescription;
    private SeparatorLine separator;
    private Panel pagePanel;
    private HelpLinkLabel lnkHelp;
    private ActionButton btnBack;
    private ActionButton btnNext;
    private ActionButton btnFinish;
    private ActionButton btnCancel;

    private PageBase[] pages = new PageBase[0];
    private int current = -1;
    private Image[] headerImages;

    public PagedSettingsForm() : base(MinimumFormSize)
    {
        this.InitializeComponent();
        this.btnBack.Click += new EventHandler(this.btnBack_Click);
        this.btnNext.Click += new EventHandler(this.btnNext_Click);
        this.btnFinish.Click += new EventHandler(this.btnFinish_Click);
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
    }

    /// <summary>The help topic the help link opens.</summary>
    [DefaultValue("")]
    public string HelpTopic
    {
        get { return this.lnkHelp.HelpTopic; }
        set { this.lnkHelp.HelpTopic = value ?? string.Empty; this.lnkHelp.Visible = !string.IsNullOrEmpty(value); }
    }

    /// <summary>The image in the header, in the sizes available.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Image[] HeaderImages
    {
        get { return this.headerImages; }
        set { this.headerImages = value; this.ApplyDpiScaling(ControlDpi.Of(this)); }
    }

    /// <summary>The wizard's pages in their order; the first is shown.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PageBase[] Pages
    {
        get { return this.pages; }
        set
        {
            foreach (PageBase page in this.pages)
            {
                page.StateChanged -= new EventHandler(this.OnPageStateChanged);
                this.pagePanel.Controls.Remove(page);
            }
            this.pages = value ?? new PageBase[0];
            this.current = -1;
            foreach (PageBase page in this.pages)
            {
                page.Visible = false;
                page.Dock = DockStyle.Fill;
                page.StateChanged += new EventHandler(this.OnPageStateChanged);
                this.pagePanel.Controls.Add(page);
            }
            if (this.pages.Length > 0)
            {
                this.ShowPage(0);
            }
        }
    }

    protected override PictureBox LogoBox
    {
        get { return this.pbLogo; }
    }

    protected override Image[] ButtonImages
    {
        get { return this.headerImages; }
    }

    protected override Button DefaultButton
    {
        get { return this.btnNext.Enabled ? this.btnNext : this.btnFinish; }
    }

    private PageBase CurrentPage
    {
        get { return this.current >= 0 && this.current < this.pages.Length ? this.pages[this.current] : null; }
    }

    private void ShowPage(int index)
    {
        PageBase previous = this.CurrentPage;
        this.current = index;
        PageBase page = this.CurrentPage;
        page.Visible = true;
        if (previous != null && previous != page)
        {
            previous.Visible = false;
        }
        this.UpdateHeader();
        page.Focus();
    }

    private void UpdateHeader()
    {
        PageBase page = this.CurrentPage;
        if (page == null)
        {
            return;
        }
        this.lblTitle.Text = page.PageTitle;
        this.lblDescription.Text = page.PageDescription;
        this.btnBack.Enabled = page.BackEnabled && this.current > 0;
        this.btnNext.Enabled = page.NextEnabled && this.current < this.pages.Length - 1;
        this.btnFinish.Enabled = page.FinishEnabled;
    }

    private void OnPageStateChanged(object sender, EventArgs e)
    {
        if (sender == this.CurrentPage)
        {
            this.UpdateHeader();
        }
    }

    private void btnBack_Click(object sender, EventArgs e)
    {
        if (this.current > 0)
        {
            this.ShowPage(this.current - 1);
        }
    }

    private void btnNext_Click(object sender, EventArgs e)
    {
        if (this.CurrentPage != null && this.CurrentPage.Validate() && this.current < this.pages.Length - 1)
        {
            this.ShowPage(this.current + 1);
        }
    }

    /// <summary>Goes to the last page (after checking the current one) and lets it do the work; the page closes the wizard when done.</summary>
    private void btnFinish_Click(object sender, EventArgs e)
    {
        if (this.CurrentPage == null || !this.CurrentPage.Validate())
        {
            return;
        }
        if (this.current < this.pages.Length - 1)
        {
            this.ShowPage(this.pages.Length - 1);
        }
        this.CurrentPage.ReloadSource();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        this.CloseWithResult(DialogResult.Cancel);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.headerPanel = new System.Windows.Forms.Panel();
        this.pbLogo = new System.Windows.Forms.PictureBox();
        this.lblTitle = new TextLabel();
        this.lblDescription = new HintLabel();
        this.separator = new SeparatorLine();
        this.pagePanel = new System.Windows.Forms.Panel();
        this.lnkHelp = new HelpLinkLabel();
        this.btnBack = new ActionButton();
        this.btnNext = new ActionButton();
        this.btnFinish = new ActionButton();
        this.btnCancel = new ActionButton();
        this.headerPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
        this.SuspendLayout();
        //
        // headerPanel
        //
        this.headerPanel.Controls.Add(this.pbLogo);
        this.headerPanel.Controls.Add(this.lblTitle);
        this.headerPanel.Controls.Add(this.lblDescription);
        this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.headerPanel.Location = new System.Drawing.Point(0, 0);
        this.headerPanel.Name = "headerPanel";
        this.headerPanel.Size = new System.Drawing.Size(624, 72);
        this.headerPanel.TabIndex = 0;
        //
        // pbLogo
        //
        this.pbLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.pbLogo.Location = new System.Drawing.Point(564, 12);
        this.pbLogo.Name = "pbLogo";
        this.pbLogo.Size = new System.Drawing.Size(48, 48);
        this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.pbLogo.TabIndex = 0;
        this.pbLogo.TabStop = false;
        //
        // lblTitle
        //
        this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblTitle.Location = new System.Drawing.Point(12, 10);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new System.Drawing.Size(540, 24);
        this.lblTitle.TabIndex = 1;
        //
        // lblDescription
        //
        this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.lblDescription.Location = new System.Drawing.Point(24, 36);
        this.lblDescription.Name = "lblDescription";
        this.lblDescription.Size = new System.Drawing.Size(528, 32);
        this.lblDescription.TabIndex = 2;
        //
        // separator
        //
        this.separator.Dock = System.Windows.Forms.DockStyle.Top;
        this.separator.Location = new System.Drawing.Point(0, 72);
        this.separator.Name = "separator";
        this.separator.Size = new System.Drawing.Size(624, 2);
        this.separator.TabIndex = 1;
        //
        // pagePanel
        //
        this.pagePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.pagePanel.Location = new System.Drawing.Point(12, 80);
        this.pagePanel.Name = "pagePanel";
        this.pagePanel.Size = new System.Drawing.Size(600, 340);
        this.pagePanel.TabIndex = 2;
        //
        // lnkHelp
        //
        this.lnkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.lnkHelp.AutoSize = true;
        this.lnkHelp.Location = new System.Drawing.Point(12, 440);
        this.lnkHelp.Name = "lnkHelp";
        this.lnkHelp.TabIndex = 3;
        this.lnkHelp.Text = "Help";
        this.lnkHelp.Visible = false;
        //
        // btnBack
        //
        this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnBack.Location = new System.Drawing.Point(212, 432);
        this.btnBack.Name = "btnBack";
        this.btnBack.Size = new System.Drawing.Size(95, 30);
        this.btnBack.TabIndex = 4;
        this.btnBack.Text = "< &Back";
        //
        // btnNext
        //
        this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnNext.Location = new System.Drawing.Point(313, 432);
        this.btnNext.Name = "btnNext";
        this.btnNext.Size = new System.Drawing.Size(95, 30);
        this.btnNext.TabIndex = 5;
        this.btnNext.Text = "&Next >";
        //
        // btnFinish
        //
        this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnFinish.IconIndex = 1;
        this.btnFinish.Location = new System.Drawing.Point(414, 432);
        this.btnFinish.Name = "btnFinish";
        this.btnFinish.Size = new System.Drawing.Size(95, 30);
        this.btnFinish.TabIndex = 6;
        this.btnFinish.Text = "&Finish";
        this.btnFinish.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        //
        // btnCancel
        //
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.IconIndex = 2;
        this.btnCancel.Location = new System.Drawing.Point(515, 432);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(97, 30);
        this.btnCancel.TabIndex = 7;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        //
        // PagedSettingsForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(624, 474);
        this.Controls.Add(this.pagePanel);
        this.Controls.Add(this.separator);
        this.Controls.Add(this.headerPanel);
        this.Controls.Add(this.lnkHelp);
        this.Controls.Add(this.btnBack);
        this.Controls.Add(this.btnNext);
        this.Controls.Add(this.btnFinish);
        this.Controls.Add(this.btnCancel);
        this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "PagedSettingsForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.headerPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
