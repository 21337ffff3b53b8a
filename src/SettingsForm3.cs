using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

/// <summary>A dialog to edit, save or remove a text template.</summary>
internal sealed class SettingsForm3 : StatusDialog {
    #region Fields

    /// <summary>A flag to indicate that a template was loaded.</summary>
    private bool hasTemplate;

    /// <summary>A component collection for the form.</summary>
    private IContainer components;

    /// <summary>The form dialog icon.</summary>
    private PictureBox iconPictureBox;

    /// <summary>A description label for the title.</summary>
    private TextLabel titleLabel;

    /// <summary>A description label.</summary>
    private TextLabel descriptionLabel;

    /// <summary>A button to save or remove the template.</summary>
    private ActionButton createButton;

    /// <summary>A button to cancel the modal dialog.</summary>
    private ActionButton cancelButton;

    /// <summary>A link label to show the example help.</summary>
    private HelpLinkLabel useExampleLink;

    /// <summary>The user-interface progress animation.</summary>
    private PictureBox spinnerPictureBox;

    /// <summary>A status strip control for the dialog.</summary>
    private StatusStrip statusStrip;

    /// <summary>The status update label element.</summary>
    private ToolStripStatusLabel statusStripLabel;

    /// <summary>A horizontal divider.</summary>
    private SeparatorLine divider;

    /// <summary>A text-box for the template.</summary>
    private XmlTextBox templateTextBox;

    /// <summary>A description label for the example.</summary>
    private TextLabel infoLabel;

    /// <summary>A link label for samples.</summary>
    private HelpLinkLabel manualLink;

    /// <summary>A link label to clear.</summary>
    private HelpLinkLabel clearLink;

    #endregion
    #region Constructor

    /// <summary>Initializes a new instance of the <see cref="SettingsForm3" /> class.</summary>
    /// <param name="caption">A text string containing the caption.</param>
    public SettingsForm3(string caption)
        : base(PreferredFormSize, caption) {
        // 
        // Form initialization
        // 
        InitializeComponents();
        // 
        // Set any configuration or data
        // 
        OnStart();
        // 
        // Set up any event handling
        // 
        OnStop();
        Shown += OnLoad;
    }
    #endregion
    #region Functions
    /// <summary>Loads the template in the background.</summary>
    private void LoadTemplate() {
        BackgroundRunner.RunAsync(new TextLoader(Caption), new EventHandler(OnComplete));
    }
    /// <summary>Shows the loaded template or the load error.</summary>
    /// <param name="sender">Sender/Caller control.</param>
    /// <param name="e">A <see cref="EventArgs" /> containing the event data.</param>
    private void OnComplete(object sender, EventArgs e) {
        if (InvokeRequired) {
            BeginInvoke(new Action(() => OnComplete(sender, e)));
        }
        else {
            var loader = sender as TextLoader;
            if (loader.IsSucceeded) {
                hasTemplate = !string.IsNullOrEmpty(loader.Text);
                templateTextBox.Text = loader.Text;
            }
            else {
                ErrorReporter.ShowErrorWithStatus(loader, statusStripLabel);
            }
        }
    }
    /// <summary>Saves the template text.</summary>
    /// <param name="text">A text string containing the template.</param>
    private void CreateTemplate(string text) {
        BindResult(new TextUploader(Caption, text));
    }
    /// <summary>Removes the template.</summary>
    private void DeleteTemplate() {
        BindResult(new ItemDeleter(Caption));
    }
    #endregion
    #region Overrides

    /// <summary>Initializes as a user-interface.</summary>
    protected override void OnStart() {
        descriptionLabel.Text = ResourceStrings.GetString(50965) + Caption + ResourceStrings.GetString(51026);
    }
    /// <summary>Assign event handlers.</summary>
    protected override void OnStop() {
        useExampleLink.Click += OnUseExample;
        clearLink.Click += OnClear;
        createButton.Click += OnCreate;
        cancelButton.Click += OnCancel;
        manualLink.Click += OnShowSamples;
    }

    /// <summary>Gets the status element.</summary>
    /// <value>The <see cref="ToolStripStatusLabel" />.</value>
    protected override ToolStripStatusLabel StatusLabel { get { return statusStripLabel; } }

    /// <summary>Gets the icon control.</summary>
    /// <value>The <see cref="PictureBox" />.</value>
    protected override PictureBox LogoBox { get { return iconPictureBox; } }

    /// <summary>Gets the icons.</summary>
    /// <value>The <see cref="Image" />.</value>
    protected override Image[] ButtonImages { get { return ToolbarImages2.SecondaryImages; } }

    /// <summary>Gets the busy animation control.</summary>
    /// <value>The <see cref="PictureBox" />.</value>
    protected override PictureBox FooterLogo { get { return spinnerPictureBox; } }

    /// <summary>Gets the mode preferred size.</summary>
    /// <value>The <see cref="Size" />.</value>
    protected override Size BaseMinimumSize { get { return PreferredFormSize; } }

    /// <summary>Sets a value indicating whether busy mode is active.</summary>
    /// <param name="busy"><c>true</c> if enabled; false if not.</param>
    protected override void SetBusy(bool busy) {
        spinnerPictureBox.Visible = busy;
        templateTextBox.Enabled = !busy;
        manualLink.Enabled = !busy;
        useExampleLink.Enabled = !busy;
        clearLink.Enabled = !busy;
        // 
        // Update depended modes
        // 
        if (busy) {
            DefaultButton.Enabled = false;
        }
        else {
            OnInputChanged();
        }
    }

    /// <summary>Gets the create control.</summary>
    /// <value>The <see cref="Button" />.</value>
    protected override Button DefaultButton { get { return createButton; } }

    /// <summary>Tests whether is ready to operate.</summary>
    protected override void OnInputChanged() {
        createButton.Enabled = !string.IsNullOrEmpty(templateTextBox.Text) || hasTemplate;
        clearLink.Enabled = !string.IsNullOrEmpty(templateTextBox.Text);
    }
    #endregion
    #region Designer

    /// <summary>Clean up any resources being used.</summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (components != null) {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>The preferred form size.</summary>
    private static readonly Size PreferredFormSize = new Size(610, 500);

    /// <summary>Initialize the local user components.</summary>
    private void InitializeComponents() {
        this.iconPictureBox = new System.Windows.Forms.PictureBox();
        this.titleLabel = new TextLabel();
        this.templateTextBox = new XmlTextBox();
        this.descriptionLabel = new TextLabel();
        this.createButton = new ActionButton();
        this.cancelButton = new ActionButton();
        this.useExampleLink = new HelpLinkLabel();
        this.spinnerPictureBox = new System.Windows.Forms.PictureBox();
        this.statusStrip = new System.Windows.Forms.StatusStrip();
        this.statusStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.divider = new SeparatorLine();
        this.infoLabel = new TextLabel();
        this.manualLink = new HelpLinkLabel();
        this.clearLink = new HelpLinkLabel();
        ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.spinnerPictureBox)).BeginInit();
        this.statusStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // pictureBox1
        // 
        this.iconPictureBox.Image = global::cylelin.ui.Properties.Resources.wd;
        this.iconPictureBox.Location = new System.Drawing.Point(16, 15);
        this.iconPictureBox.Margin = new System.Windows.Forms.Padding(4);
        this.iconPictureBox.Name = ResourceStrings.GetString(51417);
        this.iconPictureBox.Size = new System.Drawing.Size(48, 48);
        this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.iconPictureBox.TabIndex = 0;
        this.iconPictureBox.TabStop = false;
        // 
        // label1
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new System.Drawing.Font(ResourceStrings.GetString(50851), 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.titleLabel.Location = new System.Drawing.Point(79, 15);
        this.titleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.titleLabel.Size = new System.Drawing.Size(190, 16);
        this.titleLabel.TabIndex = 14;
        this.titleLabel.Text = ResourceStrings.GetString(50829);
        this.titleLabel.Name = ResourceStrings.GetString(51724);
        // 
        // textBoxEx1
        // 
        this.templateTextBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.templateTextBox.Font = new System.Drawing.Font(ResourceStrings.GetString(51736), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.templateTextBox.Location = new System.Drawing.Point(16, 125);
        this.templateTextBox.Multiline = true;
        this.templateTextBox.Name = ResourceStrings.GetString(51405);
        this.templateTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.templateTextBox.Size = new System.Drawing.Size(565, 308);
        this.templateTextBox.TabIndex = 30;
        // 
        // label2
        // 
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.Location = new System.Drawing.Point(13, 97);
        this.descriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.descriptionLabel.Name = ResourceStrings.GetString(51488);
        this.descriptionLabel.Size = new System.Drawing.Size(94, 16);
        this.descriptionLabel.TabIndex = 31;
        this.descriptionLabel.Text = ResourceStrings.GetString(51522);
        // 
        // buttonCreate
        // 
        this.createButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.createButton.Enabled = false;
        this.createButton.IconIndex = 1;
        this.createButton.Location = new System.Drawing.Point(373, 440);
        this.createButton.Margin = new System.Windows.Forms.Padding(4);
        this.createButton.Name = ResourceStrings.GetString(40985);
        this.createButton.Size = new System.Drawing.Size(100, 36);
        this.createButton.TabIndex = 34;
        this.createButton.Text = ResourceStrings.GetString(51423);
        this.createButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.createButton.UseVisualStyleBackColor = true;
        // 
        // buttonCancel
        // 
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.Location = new System.Drawing.Point(481, 440);
        this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
        this.cancelButton.Name = ResourceStrings.GetString(51747);
        this.cancelButton.IconIndex = 2;
        this.cancelButton.Size = new System.Drawing.Size(100, 36);
        this.cancelButton.TabIndex = 33;
        this.cancelButton.Text = ResourceStrings.GetString(51753);
        this.cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // linkUseExample
        // 
        this.useExampleLink.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.useExampleLink.AutoSize = true;
        this.useExampleLink.Location = new System.Drawing.Point(397, 97);
        this.useExampleLink.Name = ResourceStrings.GetString(50894);
        this.useExampleLink.Size = new System.Drawing.Size(184, 16);
        this.useExampleLink.TabIndex = 36;
        this.useExampleLink.TabStop = true;
        this.useExampleLink.Text = ResourceStrings.GetString(50917);
        // 
        // iconsSpinner
        // 
        this.spinnerPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.spinnerPictureBox.Location = new System.Drawing.Point(341, 445);
        this.spinnerPictureBox.Name = ResourceStrings.GetString(51787);
        this.spinnerPictureBox.Size = new System.Drawing.Size(25, 25);
        this.spinnerPictureBox.TabIndex = 37;
        this.spinnerPictureBox.TabStop = false;
        this.spinnerPictureBox.Visible = false;
        // 
        // statusStrip2
        // 
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.statusStripLabel});
        this.statusStrip.Location = new System.Drawing.Point(0, 480);
        this.statusStrip.Name = ResourceStrings.GetString(53122);
        this.statusStrip.Size = new System.Drawing.Size(594, 22);
        this.statusStrip.TabIndex = 42;
        this.statusStrip.Text = ResourceStrings.GetString(53122);
        // 
        // Label1
        // 
        this.statusStripLabel.Name = ResourceStrings.GetString(53181);
        this.statusStripLabel.Size = new System.Drawing.Size(579, 17);
        this.statusStripLabel.Spring = true;
        this.statusStripLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // divider1
        // 
        this.divider.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
        this.divider.Location = new System.Drawing.Point(16, 81);
        this.divider.Name = ResourceStrings.GetString(51572);
        this.divider.Size = new System.Drawing.Size(565, 2);
        this.divider.TabIndex = 45;
        this.divider.TabStop = false;
        // 
        // label3
        // 
        this.infoLabel.AutoSize = true;
        this.infoLabel.Location = new System.Drawing.Point(79, 47);
        this.infoLabel.Name = ResourceStrings.GetString(50910);
        this.infoLabel.Size = new System.Drawing.Size(498, 36);
        this.infoLabel.TabIndex = 94;
        this.infoLabel.Text = ResourceStrings.GetString(51557);
        // 
        // buttonManual
        // 
        this.manualLink.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.manualLink.AutoSize = true;
        this.manualLink.Location = new System.Drawing.Point(509, 9);
        this.manualLink.Name = ResourceStrings.GetString(51375);
        this.manualLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.manualLink.Size = new System.Drawing.Size(73, 16);
        this.manualLink.TabIndex = 95;
        this.manualLink.TabStop = true;
        this.manualLink.Text = ResourceStrings.GetString(51436);
        // 
        // buttonClear
        // 
        this.clearLink.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.clearLink.AutoSize = true;
        this.clearLink.Location = new System.Drawing.Point(14, 436);
        this.clearLink.Name = ResourceStrings.GetString(51211);
        this.clearLink.Size = new System.Drawing.Size(93, 16);
        this.clearLink.TabIndex = 96;
        this.clearLink.TabStop = true;
        this.clearLink.Text = ResourceStrings.GetString(51761);
        // 
        // UI
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(594, 502);
        this.Controls.Add(this.clearLink);
        this.Controls.Add(this.manualLink);
        this.Controls.Add(this.infoLabel);
        this.Controls.Add(this.divider);
        this.Controls.Add(this.statusStrip);
        this.Controls.Add(this.spinnerPictureBox);
        this.Controls.Add(this.useExampleLink);
        this.Controls.Add(this.createButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.templateTextBox);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.iconPictureBox);
        this.Font = new System.Drawing.Font(ResourceStrings.GetString(50851), 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = ResourceStrings.GetString(50846);
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.GetString(50829);
        ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.spinnerPictureBox)).EndInit();
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
    #region Form events

    /// <summary>Executes the load action.</summary>
    /// <param name="sender">Sender/Caller control.</param>
    /// <param name="e">A <see cref="EventArgs" /> containing the event data.</param>
    private void OnLoad(object sender, EventArgs e) {
        LoadTemplate();
    }

    /// <summary>Executes the link-label link-clicked action.</summary>
    /// <param name="sender">Sender/Caller control.</param>
    /// <param name="e">A <see cref="EventArgs" /> containing the event data.</param>
    private void OnUseExample(object sender, EventArgs e) {
        ShowHelpTopic(Endpoints.UserLinks.Friends.Requests);
    }

    /// <summary>Executes the link-label link-clicked action.</summary>
    /// <param name="sender">Sender/Caller control.</param>
    /// <param name="e">A <see cref="EventArgs" /> containing the event data.</param>
    private void OnShowSamples(object sender, EventArgs e) {
        ShowHelpTopic(Endpoints.UserLinks.Friends.List);
    }

    /// <summary>Executes the link-label link-clicked action.</summary>
    /// <param name="sender">Sender/Caller control.</param>
    /// <param name="e">A <see cref="EventArgs" /> containing the event data.</param>
    private void OnClear(object sender, EventArgs e) {
        templateTextBox.Text = string.Empty;
    }

    /// <summary>Executes the click action.</summary>
    /// <param name="sender">Sender/Caller control.</param>
    /// <param name="e">A <see cref="EventArgs" /> containing the event data.</param>
    private void OnCreate(object sender, EventArgs e) {
        if (string.IsNullOrEmpty(templateTextBox.Text)) {
            DeleteTemplate();
        }
        else {
            CreateTemplate(templateTextBox.Text);
        }
    }

    /// <summary>Executes the click action.</summary>
    /// <param name="sender">Sender/Caller control.</param>
    /// <param name="e">A <see cref="EventArgs" /> containing the event data.</param>
    private void OnCancel(object sender, EventArgs e) {
        CloseWithResult(DialogResult.Cancel);
    }
    #endregion
}
