/*
 * Edits one entry through three text boxes and a drop-down list, converting between the controls
 * and an EntryDetails object. The Cursor getter reads the controls into new details, and its
 * setter writes details back, with flags, children and metadata kept on hostForm. Subclasses
 * choose the concrete types through CreateDetails and CreateModel. Text edits raise
 * ContentChanged, and Enter raises Submitted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

internal class PageEditorForm : LoginPanelBase
{
    /// <summary>
    /// Holds the flag, children and metadata values that Cursor copies in and out. It is created
    /// once, in the constructor.
    /// </summary>
    private BaseForm hostForm;
    private System.ComponentModel.IContainer components = null;
    private HintLabel hintNamespace;
    private TextBox tbNamespace;
    private TextLabel lblNamespace;
    private HintLabel hintName;
    private ChoiceBox cbName;
    private TextLabel lblName;
    private HintLabel hintProfile;
    private TextBox tbProfile;
    private TextLabel lblProfile;
    private HintLabel hintOutputFolder;
    private TextLabel lblOutputFolder;
    private TextBox tbOutputFolder;

    public override Form HostForm => hostForm;

    public override event EventHandler ContentChanged;

    public override event EventHandler Submitted;

    /// <summary>
    /// The two subclasses override this with 47 and 48.
    /// </summary>
    public override int SortOrder => 46;

    /// <summary>
    /// Each read builds a new details object, so later changes to it reach the controls only when
    /// it is assigned back.
    /// </summary>
    public override ConfigItem3 Cursor
    {
        get
        {
            var ps = CreateModel();
            var node = CreateDetails();
            node.MaxCount = tbNamespace.Text.Trim();
            // The combo holds display text. FromDisplayName maps it back to the stored value and
            // reverses the setter's ToDisplayName.
            node.MinCount = ps.FromDisplayName(cbName.Text);
            node.ElementName = tbProfile.Text.Trim();
            node.Suffix = tbOutputFolder.Text.Trim();
            node.isOptional = hostForm.IsOptional;
            node.isRepeatable = hostForm.IsRepeatable;
            node.isSortable = hostForm.IsSortable;
            node.Visible = hostForm.IsVisible;
            node.Children = hostForm.Children;
            node.Metadata = hostForm.Metadata;

            return node;
        }
        set
        {
            // A value that is not an EntryDetails throws InvalidCastException, even though the
            // property type is ConfigItem3.
            var node = (EntryDetails)value;

            // The null-conditional calls pass null fields through instead of throwing on Trim.
            tbNamespace.Text = node.MaxCount?.Trim();
            cbName.Text = CreateModel().ToDisplayName(node.MinCount?.Trim());
            tbProfile.Text = node.ElementName?.Trim();
            tbOutputFolder.Text = node.Suffix?.Trim();

            hostForm.IsOptional = value.isOptional;
            hostForm.IsRepeatable = value.isRepeatable;
            hostForm.IsSortable = value.isSortable;
            hostForm.IsVisible = value.Visible;
            hostForm.Children = value.Children;
            hostForm.Metadata = value.Metadata;
        }
    }

    public override string Label => Endpoints.ItemLinks.ItemActions.Rename;

    public override bool CanSubmit
    {
        // Only the three text boxes are required, and spaces alone count as filled, although
        // Cursor trims them to empty.
        get => (!string.IsNullOrEmpty(tbNamespace.Text) &&
            !string.IsNullOrEmpty(tbProfile.Text) &&
            !string.IsNullOrEmpty(tbOutputFolder.Text));
    }

    protected override Size BaseSize => new Size(650, 345);

    protected virtual EntryDetails CreateDetails()
    {
        return new EntryDetails();
    }

    protected virtual ConfigItem3 CreateModel()
    {
        return new StandardRateSchedule();
    }

    /// <summary>
    /// InitializeComponent must create the controls before Start fills the combo and Stop attaches
    /// handlers.
    /// </summary>
    public PageEditorForm()
    {
        hostForm = new BaseForm { Description = Endpoints.ItemLinks.ItemActions.RenameAll };
        InitializeComponent();
        Start();
        Stop();
    }

    public override void Start()
    {
        // Calling this again appends the display names a second time, because AddRange adds to the
        // existing items.
        var data = CreateModel();

        var items = data.DisplayNames;
        cbName.Items.AddRange(items);

        cbName.Text = data.PrimaryEntry.Label;
    }

    public override void Stop()
    {
        // Each call attaches the handlers again, so the events fire once per call made.
        tbNamespace.TextChanged += HandleTextChanged;
        tbProfile.TextChanged += HandleFolderChanged;
        tbOutputFolder.TextChanged += HandleOutputFolderTextChanged;
        tbNamespace.KeyPress += HandleKeyPressed;
        tbProfile.KeyPress += HandleKeyPressed;
        tbOutputFolder.KeyPress += HandleKeyPressed;
    }

    public override void SetEnabled(bool enabled)
    {
    }

    private void HandleKeyPressed(object sender, KeyPressEventArgs e)
    {
        // Enter in any of the three text boxes raises Submitted, and other keys pass through.
        if ('\r' == e.KeyChar)
        {
            Submitted?.Invoke(this, new EventArgs());
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Nothing in this class assigns components, so normally only base.Dispose does work.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Four label, input and hint groups stack 90 pixels apart. Inputs sit at y 26, 116, 206 and
    /// 296, each hint sits 30 pixels below its input, and tab order runs 0 to 3.
    /// </summary>
    private void InitializeComponent()
    {
        this.hintNamespace = new HintLabel();
        this.tbNamespace = new TextBox();
        this.lblNamespace = new TextLabel();
        this.hintName = new HintLabel();
        this.cbName = new ChoiceBox();
        this.lblName = new TextLabel();
        this.hintProfile = new HintLabel();
        this.tbProfile = new TextBox();
        this.lblProfile = new TextLabel();
        this.hintOutputFolder = new HintLabel();
        this.lblOutputFolder = new TextLabel();
        this.tbOutputFolder = new TextBox();
        this.SuspendLayout();
        //
        // hintNamespace
        //
        this.hintNamespace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.hintNamespace.BackColor = SystemColors.Control;
        this.hintNamespace.BorderStyle = BorderStyle.None;
        this.hintNamespace.ForeColor = SystemColors.ControlDarkDark;
        this.hintNamespace.Location = new Point(20, 56);
        this.hintNamespace.Name = ResourceStrings.GetString(28617);
        this.hintNamespace.Size = new Size(625, 15);
        this.hintNamespace.TabIndex = 124;
        this.hintNamespace.TabStop = false;
        this.hintNamespace.Text = ResourceStrings.GetString(27147);
        //
        // tbNamespace
        //
        this.tbNamespace.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.tbNamespace.Location = new Point(20, 26);
        this.tbNamespace.Margin = new Padding(5);
        this.tbNamespace.Name = ResourceStrings.GetString(27160);
        this.tbNamespace.Size = new Size(625, 22);
        this.tbNamespace.TabIndex = 0;
        //
        // lblNamespace
        //
        this.lblNamespace.AutoSize = true;
        this.lblNamespace.Location = new Point(0, 0);
        this.lblNamespace.Margin = new Padding(5, 0, 5, 0);
        this.lblNamespace.Name = ResourceStrings.GetString(27026);
        this.lblNamespace.Size = new Size(68, 16);
        this.lblNamespace.TabIndex = 126;
        this.lblNamespace.Text = ResourceStrings.GetString(27012);
        //
        // hintName
        //
        this.hintName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.hintName.BackColor = SystemColors.Control;
        this.hintName.BorderStyle = BorderStyle.None;
        this.hintName.ForeColor = SystemColors.ControlDarkDark;
        this.hintName.Location = new Point(20, 146);
        this.hintName.Name = ResourceStrings.GetString(26900);
        this.hintName.Size = new Size(625, 15);
        this.hintName.TabIndex = 127;
        this.hintName.TabStop = false;
        this.hintName.Text = ResourceStrings.GetString(26819);
        //
        // cbName
        //
        this.cbName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.cbName.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbName.FormattingEnabled = true;
        this.cbName.Location = new Point(20, 116);
        this.cbName.Name = ResourceStrings.GetString(27258);
        this.cbName.Size = new Size(625, 24);
        this.cbName.TabIndex = 1;
        //
        // lblName
        //
        this.lblName.AutoSize = true;
        this.lblName.Location = new Point(0, 90);
        this.lblName.Margin = new Padding(5, 0, 5, 0);
        this.lblName.Name = ResourceStrings.GetString(27017);
        this.lblName.Size = new Size(86, 16);
        this.lblName.TabIndex = 129;
        this.lblName.Text = ResourceStrings.GetString(27066);
        //
        // hintProfile
        //
        this.hintProfile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.hintProfile.BackColor = SystemColors.Control;
        this.hintProfile.BorderStyle = BorderStyle.None;
        this.hintProfile.ForeColor = SystemColors.ControlDarkDark;
        this.hintProfile.Location = new Point(20, 236);
        this.hintProfile.Name = ResourceStrings.GetString(25981);
        this.hintProfile.Size = new Size(625, 15);
        this.hintProfile.TabIndex = 130;
        this.hintProfile.TabStop = false;
        this.hintProfile.Text = ResourceStrings.GetString(25683);
        //
        // tbProfile
        //
        this.tbProfile.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.tbProfile.Location = new Point(20, 206);
        this.tbProfile.Margin = new Padding(5);
        this.tbProfile.Name = ResourceStrings.GetString(25652);
        this.tbProfile.Size = new Size(625, 22);
        this.tbProfile.TabIndex = 2;
        //
        // lblProfile
        //
        this.lblProfile.AutoSize = true;
        this.lblProfile.Location = new Point(0, 180);
        this.lblProfile.Margin = new Padding(5, 0, 5, 0);
        this.lblProfile.Name = ResourceStrings.GetString(27538);
        this.lblProfile.Size = new Size(75, 16);
        this.lblProfile.TabIndex = 132;
        this.lblProfile.Text = ResourceStrings.GetString(27534);
        //
        // hintOutputFolder
        //
        this.hintOutputFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.hintOutputFolder.BackColor = SystemColors.Control;
        this.hintOutputFolder.BorderStyle = BorderStyle.None;
        this.hintOutputFolder.ForeColor = SystemColors.ControlDarkDark;
        this.hintOutputFolder.Location = new Point(20, 326);
        this.hintOutputFolder.Name = ResourceStrings.GetString(25606);
        this.hintOutputFolder.Size = new Size(625, 15);
        this.hintOutputFolder.TabIndex = 133;
        this.hintOutputFolder.TabStop = false;
        this.hintOutputFolder.Text = ResourceStrings.GetString(27559);
        //
        // lblOutputFolder
        //
        this.lblOutputFolder.AutoSize = true;
        this.lblOutputFolder.Location = new Point(0, 270);
        this.lblOutputFolder.Margin = new Padding(5, 0, 5, 0);
        this.lblOutputFolder.Name = ResourceStrings.GetString(27329);
        this.lblOutputFolder.Size = new Size(77, 16);
        this.lblOutputFolder.TabIndex = 135;
        this.lblOutputFolder.Text = ResourceStrings.GetString(28162);
        //
        // tbOutputFolder
        //
        this.tbOutputFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.tbOutputFolder.Location = new Point(20, 296);
        this.tbOutputFolder.Margin = new Padding(5);
        this.tbOutputFolder.Name = ResourceStrings.GetString(27247);
        this.tbOutputFolder.Size = new Size(625, 22);
        this.tbOutputFolder.TabIndex = 3;
        //
        // PageEditorForm
        //
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add(this.tbOutputFolder);
        this.Controls.Add(this.hintOutputFolder);
        this.Controls.Add(this.lblOutputFolder);
        this.Controls.Add(this.hintProfile);
        this.Controls.Add(this.tbProfile);
        this.Controls.Add(this.lblProfile);
        this.Controls.Add(this.hintName);
        this.Controls.Add(this.cbName);
        this.Controls.Add(this.lblName);
        this.Controls.Add(this.hintNamespace);
        this.Controls.Add(this.tbNamespace);
        this.Controls.Add(this.lblNamespace);
        this.Font = new Font(ResourceStrings.GetString(25863), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
        this.Margin = new Padding(4);
        this.Name = ResourceStrings.GetString(28215);
        this.Size = new Size(650, 345);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// All three change handlers send the form as sender, so listeners cannot tell which box
    /// changed.
    /// </summary>
    private void HandleTextChanged(object sender, EventArgs e)
    {
        ContentChanged?.Invoke(this, new EventArgs());
    }

    private void HandleFolderChanged(object sender, EventArgs e)
    {
        ContentChanged?.Invoke(this, new EventArgs());
    }

    private void HandleOutputFolderTextChanged(object sender, EventArgs e)
    {
        ContentChanged?.Invoke(this, new EventArgs());
    }
}
