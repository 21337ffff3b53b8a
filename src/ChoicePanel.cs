using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

sealed class ChoicePanel : DpiScalingUserControl
{
    ServerSettings2 proxy;
    IContainer components;
    TextLabel lblMode;
    ChoiceBox cbLevel;
    HintLabel lblModeHint;
    TextLabel lblProxy;
    TextBox bcTextBoxEditor;
    ActionButton bctBtnCaptionEditor;
    HintLabel lblProxyHint;
    ToolTip toolTip;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public RequestSettings State
    {
        get
        {
            return new RequestSettings { RetryCount = LabelCatalog.Modes[cbLevel.Text], ProxyConfig = proxy };
        }
        set
        {
            cbLevel.Text = LabelCatalog.Modes[value.RetryCount];
            proxy = value.ProxyConfig;
            UpdateDescription();
        }
    }
    public ChoicePanel()
    {
        InitializeComponent();
        cbLevel.Items.AddRange(LabelCatalog.Modes.Values);
        State = new RequestSettings();
        CaptureInitialLayout(96);
        bctBtnCaptionEditor.Click += new EventHandler(btn_Browse);
        bcTextBoxEditor.Click += new EventHandler(edt_Browse);
        cbLevel.SelectedIndexChanged += new EventHandler(cbLevel_SelectedIndexChanged);
        VisibleChanged += new EventHandler(wnd_VisibleChanged);
    }
    protected override void OnLayout(LayoutEventArgs e)
    {
        base.OnLayout(e);
        if (bctBtnCaptionEditor == null || bcTextBoxEditor == null)
            return;
        bctBtnCaptionEditor.Size = new Size(bcTextBoxEditor.Height, bcTextBoxEditor.Height);
        bctBtnCaptionEditor.Left = ClientSize.Width - bctBtnCaptionEditor.Width;
        bctBtnCaptionEditor.Top = bcTextBoxEditor.Top;
        bcTextBoxEditor.Width = bctBtnCaptionEditor.Left - bcTextBoxEditor.Left - DpiScaling.ScaleValue(8, ControlDpi.Of(this));
    }
    void UpdateDescription()
    {
        bcTextBoxEditor.Text = ProxySettingsPanel.DescribeProxy(proxy);
        int mode = LabelCatalog.Modes[cbLevel.Text];
        string text;
        if (0 == mode)
            text = string.Concat(ResourceStrings.GetString(29432), AppSettings.Instance.Encrypted.Value ? ResourceStrings.GetString(22166) : ResourceStrings.GetString(22397));
        else if (2 == mode)
            text = ResourceStrings.GetString(22199);
        else
            text = ResourceStrings.GetString(22262);
        lblModeHint.Text = text;
    }
    void EditProxy()
    {
        using (ProxyDialog dlg = new ProxyDialog(proxy))
        {
            if (DialogResult.OK != dlg.ShowDialog())
                return;
            proxy = dlg.Result;
            UpdateDescription();
        }
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
    void InitializeComponent()
    {
        components = new Container();
        lblMode = new TextLabel();
        cbLevel = new ChoiceBox();
        lblModeHint = new HintLabel();
        lblProxy = new TextLabel();
        bcTextBoxEditor = new TextBox();
        bctBtnCaptionEditor = new ActionButton();
        lblProxyHint = new HintLabel();
        toolTip = new ToolTip(components);
        SuspendLayout();
        lblMode.Name = ResourceStrings.GetString(21932);
        lblMode.Text = ResourceStrings.GetString(21953);
        lblMode.AutoSize = true;
        lblMode.BackColor = Color.Transparent;
        lblMode.Location = new Point(0, 0);
        cbLevel.Name = ResourceStrings.GetString(19237);
        cbLevel.DropDownStyle = ComboBoxStyle.DropDownList;
        cbLevel.Location = new Point(20, 26);
        cbLevel.Size = new Size(490, 24);
        cbLevel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        cbLevel.TabIndex = 0;
        lblModeHint.Name = ResourceStrings.GetString(22124);
        lblModeHint.BackColor = Color.Transparent;
        lblModeHint.Location = new Point(17, 56);
        lblModeHint.Size = new Size(493, 16);
        lblModeHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        lblProxy.Name = ResourceStrings.GetString(21985);
        lblProxy.Text = ResourceStrings.GetString(21782);
        lblProxy.AutoSize = true;
        lblProxy.BackColor = Color.Transparent;
        lblProxy.Location = new Point(0, 90);
        bcTextBoxEditor.Name = ResourceStrings.GetString(17634);
        bcTextBoxEditor.ReadOnly = true;
        bcTextBoxEditor.Cursor = Cursors.Hand;
        bcTextBoxEditor.Location = new Point(20, 116);
        bcTextBoxEditor.Size = new Size(460, 22);
        bcTextBoxEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        bcTextBoxEditor.TabStop = false;
        bctBtnCaptionEditor.Name = ResourceStrings.GetString(17408);
        bctBtnCaptionEditor.AccessibleName = ResourceStrings.GetString(21791);
        bctBtnCaptionEditor.IconIndex = 5;
        bctBtnCaptionEditor.ImageAlign = ContentAlignment.MiddleCenter;
        bctBtnCaptionEditor.Location = new Point(488, 116);
        bctBtnCaptionEditor.Size = new Size(22, 22);
        bctBtnCaptionEditor.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        bctBtnCaptionEditor.TabIndex = 1;
        toolTip.SetToolTip(bctBtnCaptionEditor, ResourceStrings.GetString(21791));
        lblProxyHint.Name = ResourceStrings.GetString(21775);
        lblProxyHint.Text = ResourceStrings.GetString(21797);
        lblProxyHint.BackColor = Color.Transparent;
        lblProxyHint.Location = new Point(17, 146);
        lblProxyHint.Size = new Size(493, 16);
        lblProxyHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.None;
        BackColor = Color.Transparent;
        Name = ResourceStrings.GetString(21901);
        Size = new Size(510, 180);
        Controls.AddRange(new Control[] { lblMode, cbLevel, lblModeHint, lblProxy, bcTextBoxEditor, bctBtnCaptionEditor, lblProxyHint });
        ResumeLayout(false);
        PerformLayout();
    }

    #region Event handling

    void btn_Browse(object sender, EventArgs e)
    {
        EditProxy();
    }
    void edt_Browse(object sender, EventArgs e)
    {
        EditProxy();
    }
    void cbLevel_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateDescription();
    }
    void wnd_VisibleChanged(object sender, EventArgs e)
    {
        UpdateDescription();
    }

    #endregion
}
