// FilterEditorForm: adds or edits one condition (FilterState) of a sync filter: what to test, the comparison and the value.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

internal sealed class FilterEditorForm : MainForm6
{
    private static readonly Size MinimumFormSize = new Size(500, 330);

    private Image[] logoImages;
    private FilterBase editor;
    private int[] comparisons = new int[0];

    protected override PictureBox LogoBox { get { return pbLogo; } }
    protected override Image[] ButtonImages { get { return logoImages; } }
    protected override Size BaseMinimumSize { get { return MinimumFormSize; } }
    protected override Button DefaultButton { get { return btnSave; } }

    /// <summary>The condition as entered.</summary>
    public FilterState Selection
    {
        get
        {
            return new FilterState(this.SelectedKind, this.SelectedComparison, this.editor.Pattern);
        }
    }

    private int SelectedKind => NameTable.Names[this.cmbKind.Text];

    private int SelectedComparison => this.comparisons[Math.Max(0, this.cmbComparison.SelectedIndex)];

    public FilterEditorForm(FilterState data)
        : base(MinimumFormSize)
    {
        InitializeComponent();
        bool isNew = data == null;
        this.Text = isNew ? "Condition - New" : "Condition - Edit";
        this.logoImages = isNew ? ImageSets.ThirdImages : ImageSets.FourthImages;
        this.pbLogo.Image = this.logoImages[0];
        this.lblTitle.Text = this.Text;
        this.btnSave.Text = isNew ? "&Add" : "&Update";
        this.cmbKind.Items.AddRange(NameTable.Names.Values);

        FilterState state = isNew ? new FilterState(0, 2, string.Empty) : data.Clone();
        this.cmbKind.Text = NameTable.Names[state.Kind];
        this.SetEditor(state.Kind);
        this.cmbComparison.SelectedIndex = Math.Max(0, Array.IndexOf(this.comparisons, state.Comparison));
        if (!isNew || 0 != state.Value.Length)
        {
            try
            {
                this.editor.Pattern = state.Value;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException)
            {
                Logger.LogWarning("Invalid filter value: " + state.Value);
            }
        }

        this.cmbKind.SelectedIndexChanged += (a, b) => this.SetEditor(this.SelectedKind);
        this.btnSave.Click += (a, b) => CloseWithResult(DialogResult.OK);
        this.btnCancel.Click += (a, b) => CloseWithResult(DialogResult.Cancel);
        this.Shown += (a, b) => { this.UpdateControlStatus(); this.editor.Control.Focus(); };

        ApplyThemeToForm(this);
        ApplyDarkModeIfActive(this);
    }

    /// <summary>Puts the editor of the kind's value in place.</summary>
    private void SetEditor(int kind)
    {
        if (this.editor != null)
        {
            this.pnlEditor.Controls.Remove(this.editor.Control);
            this.editor.Control.Dispose();
        }

        switch (kind)
        {
            case 1:
                this.editor = new NumericSizeFilter();
                break;
            case 2:
                this.editor = new DateFilter();
                break;
            case 3:
                this.editor = new LookupFilter();
                break;
            case 4:
                this.editor = new TextFilter(NameTable.Names[4], "The item name, without its folder. Wildcards * and ? are supported.");
                break;
            default:
                this.editor = new TextPatternFilter();
                break;
        }

        this.comparisons = FilterState.ComparisonsOf(kind);
        this.cmbComparison.Items.Clear();
        this.cmbComparison.Items.AddRange(this.comparisons.Select(comparison => (object)FilterState.ComparisonNameOf(kind, comparison)).ToArray());
        this.cmbComparison.SelectedIndex = Array.IndexOf(this.comparisons, 2);

        Control control = this.editor.Control;
        control.Dock = DockStyle.Top;
        control.Font = this.Font;
        this.pnlEditor.Controls.Add(control);
        this.lblHint.Text = this.editor.Hint;
        this.editor.FilterChanged += (a, b) => this.UpdateControlStatus();
        this.editor.KeyUp += (a, b) => { if (Keys.Return == b.KeyCode && this.btnSave.Enabled) this.btnSave.PerformClick(); };
        if (this.editor is DpiAwareFilterEditor scaled)
        {
            scaled.ScaleDpiDependentControls(ControlDpi.Of(this));
        }
        ApplyThemeToForm(control);
        this.UpdateControlStatus();
    }

    private void UpdateControlStatus()
    {
        this.btnSave.Enabled = this.editor != null && this.editor.Ready;
    }

    protected override void OnInputChanged()
    {
        this.UpdateControlStatus();
    }

    protected override void ApplyDpiScaling(int a)
    {
        base.ApplyDpiScaling(a);
        if (this.editor is DpiAwareFilterEditor scaled)
        {
            scaled.ScaleDpiDependentControls(a);
        }
    }

    protected override void Dispose(bool a)
    {
        if (a && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(a);
    }

    private void InitializeComponent()
    {
        this.pbLogo = new PictureBox();
        this.lblTitle = new TextLabel();
        this.lblDescription = new TextLabel();
        this.sepTop = new SeparatorLine();
        this.lblKind = new TextLabel();
        this.cmbKind = new ChoiceBox();
        this.lblComparison = new TextLabel();
        this.cmbComparison = new ChoiceBox();
        this.lblValue = new TextLabel();
        this.pnlEditor = new Panel();
        this.lblHint = new HintLabel();
        this.btnSave = new ActionButton();
        this.btnCancel = new ActionButton();
        ((ISupportInitialize)(this.pbLogo)).BeginInit();
        this.SuspendLayout();
        //
        // pbLogo
        //
        this.pbLogo.Location = new Point(16, 15);
        this.pbLogo.Margin = new Padding(4);
        this.pbLogo.Name = "pbLogo";
        this.pbLogo.Size = new Size(48, 48);
        this.pbLogo.SizeMode = PictureBoxSizeMode.AutoSize;
        this.pbLogo.TabStop = false;
        //
        // lblTitle
        //
        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new Font("Microsoft Sans Serif", 10.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
        this.lblTitle.Location = new Point(79, 15);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Text = "Condition";
        //
        // lblDescription
        //
        this.lblDescription.AutoSize = true;
        this.lblDescription.Location = new Point(79, 47);
        this.lblDescription.Name = "lblDescription";
        this.lblDescription.Text = "Choose what to test, how to compare it, and the value.";
        //
        // sepTop
        //
        this.sepTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.sepTop.Location = new Point(16, 81);
        this.sepTop.Name = "sepTop";
        this.sepTop.Size = new Size(454, 2);
        this.sepTop.TabStop = false;
        //
        // lblKind
        //
        this.lblKind.AutoSize = true;
        this.lblKind.Location = new Point(13, 97);
        this.lblKind.Name = "lblKind";
        this.lblKind.Text = "Test";
        //
        // cmbKind
        //
        this.cmbKind.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbKind.Location = new Point(16, 120);
        this.cmbKind.Name = "cmbKind";
        this.cmbKind.Size = new Size(210, 24);
        this.cmbKind.TabIndex = 0;
        //
        // lblComparison
        //
        this.lblComparison.AutoSize = true;
        this.lblComparison.Location = new Point(243, 97);
        this.lblComparison.Name = "lblComparison";
        this.lblComparison.Text = "Comparison";
        //
        // cmbComparison
        //
        this.cmbComparison.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.cmbComparison.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbComparison.Location = new Point(246, 120);
        this.cmbComparison.Name = "cmbComparison";
        this.cmbComparison.Size = new Size(224, 24);
        this.cmbComparison.TabIndex = 1;
        //
        // lblValue
        //
        this.lblValue.AutoSize = true;
        this.lblValue.Location = new Point(13, 157);
        this.lblValue.Name = "lblValue";
        this.lblValue.Text = "Value";
        //
        // pnlEditor
        //
        this.pnlEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.pnlEditor.Location = new Point(16, 180);
        this.pnlEditor.Name = "pnlEditor";
        this.pnlEditor.Size = new Size(454, 30);
        this.pnlEditor.TabIndex = 2;
        //
        // lblHint
        //
        this.lblHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lblHint.ForeColor = SystemColors.ControlDarkDark;
        this.lblHint.Location = new Point(16, 216);
        this.lblHint.Name = "lblHint";
        this.lblHint.Size = new Size(454, 36);
        //
        // btnSave
        //
        this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnSave.IconIndex = 1;
        this.btnSave.Location = new Point(262, 262);
        this.btnSave.Name = "btnSave";
        this.btnSave.Size = new Size(100, 36);
        this.btnSave.TabIndex = 3;
        this.btnSave.Text = "&Add";
        this.btnSave.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.btnSave.UseVisualStyleBackColor = true;
        //
        // btnCancel
        //
        this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCancel.IconIndex = 2;
        this.btnCancel.Location = new Point(370, 262);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new Size(100, 36);
        this.btnCancel.TabIndex = 4;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.btnCancel.UseVisualStyleBackColor = true;
        //
        // FilterEditorForm
        //
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.ClientSize = new Size(484, 311);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnSave);
        this.Controls.Add(this.lblHint);
        this.Controls.Add(this.pnlEditor);
        this.Controls.Add(this.lblValue);
        this.Controls.Add(this.cmbComparison);
        this.Controls.Add(this.lblComparison);
        this.Controls.Add(this.cmbKind);
        this.Controls.Add(this.lblKind);
        this.Controls.Add(this.sepTop);
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.lblTitle);
        this.Controls.Add(this.pbLogo);
        this.Font = new Font("Microsoft Sans Serif", 9.75F);
        this.Name = "FilterEditorForm";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Condition";
        ((ISupportInitialize)(this.pbLogo)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private IContainer components;

    private PictureBox pbLogo;
    private TextLabel lblTitle;
    private TextLabel lblDescription;
    private SeparatorLine sepTop;
    private TextLabel lblKind;
    private ChoiceBox cmbKind;
    private TextLabel lblComparison;
    private ChoiceBox cmbComparison;
    private TextLabel lblValue;
    private Panel pnlEditor;
    private HintLabel lblHint;
    private ActionButton btnSave;
    private ActionButton btnCancel;
}
