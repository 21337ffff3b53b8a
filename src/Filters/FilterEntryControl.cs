// FilterEntryControl: one condition row of the filter dialog (what to compare, how, and the value), edits a ListingFilter.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using cylelin.lib;

internal sealed class FilterEntryControl : UserControl
{
    private static readonly ListingFilterOperation[] TextOperations =
    {
        ListingFilterOperation.MatchesPattern, ListingFilterOperation.DoesNotMatchPattern,
        ListingFilterOperation.Equals, ListingFilterOperation.DoesNotEqual,
        ListingFilterOperation.Contains, ListingFilterOperation.DoesNotContain,
        ListingFilterOperation.StartsWith, ListingFilterOperation.EndsWith
    };

    private static readonly ListingFilterOperation[] DateOperations =
    {
        ListingFilterOperation.OnDate, ListingFilterOperation.OnOrBefore, ListingFilterOperation.OnOrAfter, ListingFilterOperation.Between
    };

    private static readonly ListingFilterOperation[] TimeOperations =
    {
        ListingFilterOperation.TimeEquals, ListingFilterOperation.TimeOnOrBefore, ListingFilterOperation.TimeOnOrAfter, ListingFilterOperation.TimeBetween
    };

    private static readonly ListingFilterOperation[] SizeOperations =
    {
        ListingFilterOperation.SizeEquals, ListingFilterOperation.SizeAtLeast, ListingFilterOperation.SizeAtMost, ListingFilterOperation.SizeBetween
    };

    private static readonly ListingFilterOperation[] CategoryOperations =
    {
        ListingFilterOperation.CategoryEquals, ListingFilterOperation.CategoryDoesNotEqual
    };

    private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

    private readonly SelectionOption[] options;
    private readonly int level;
    private readonly int mode;
    private readonly int[] kinds;
    private bool loading;
    private bool lastActive;

    private FlowLayoutPanel flpRow;
    private Label lblIndex;
    private ChoiceBox cmbKind;
    private ChoiceBox cmbOperation;
    private TextBox txtText;
    private ChoiceBox cmbCategory;
    private DateTimePicker dtpStart;
    private Label lblAnd;
    private DateTimePicker dtpEnd;
    private NumericUpDown numMin;
    private NumericUpDown numMax;
    private Label lblBytes;
    private CheckBox chkCase;
    private CheckBox chkLocalTime;
    private Button btnRemove;

    /// <summary>Raised when the user asks to remove this condition.</summary>
    public event EventHandler RemoveRequested;

    /// <summary>Raised when the shown value controls change (another kind or operation).</summary>
    public event EventHandler LayoutChanged;

    public FilterEntryControl(ListingFilter filter, string[] suggestions, SelectionOption[] options, int level, int mode)
    {
        this.options = options ?? new SelectionOption[0];
        this.level = level;
        this.mode = mode;
        this.kinds = this.BuildKinds(filter.Kind);

        this.InitializeComponent();
        this.SetSuggestions(suggestions);
        this.LoadFilter(filter);
        this.HookEvents();
        this.lastActive = this.IsActive;
    }

    /// <summary>The condition as the user entered it.</summary>
    public ListingFilter Filter
    {
        get
        {
            ListingFilterOperation operation = this.SelectedOperation;
            int kind = this.SelectedKind;
            switch (kind)
            {
                case 1:
                    return new ListingFilter(operation, string.Empty, this.dtpStart.Value, this.dtpEnd.Value);
                case 5:
                    return new ListingFilter(operation, string.Empty, this.dtpStart.Value, this.dtpEnd.Value, kind, 0L, 0L, false, this.chkLocalTime.Checked);
                case 3:
                    return new ListingFilter(operation, string.Empty, DateTime.Today, DateTime.Today, kind, (long)this.numMin.Value, (long)this.numMax.Value);
                case 2:
                    return new ListingFilter(operation, this.cmbCategory.Text, DateTime.Today, DateTime.Today, kind);
                default:
                    return new ListingFilter(operation, this.txtText.Text, DateTime.Today, DateTime.Today, kind, 0L, 0L, this.chkCase.Checked);
            }
        }
    }

    /// <summary>Why the condition cannot be used, or null when it can.</summary>
    public string ValidationError
    {
        get
        {
            ListingFilterOperation operation = this.SelectedOperation;
            switch (this.SelectedKind)
            {
                case 1:
                case 5:
                    if ((ListingFilterOperation.Between == operation || ListingFilterOperation.TimeBetween == operation) && this.dtpEnd.Value < this.dtpStart.Value)
                        return "The end of the range cannot be before its start.";
                    return null;
                case 3:
                    if (ListingFilterOperation.SizeBetween == operation && this.numMax.Value < this.numMin.Value)
                        return "The maximum size cannot be less than the minimum size.";
                    return null;
                case 2:
                    return null;
                default:
                    if (string.IsNullOrWhiteSpace(this.txtText.Text))
                        return "Please enter the text to compare with.";
                    return null;
            }
        }
    }

    /// <summary>True when the condition has what it needs to filter.</summary>
    public bool IsActive => null == this.ValidationError;

    /// <summary>True when the row holds no condition: a text comparison left empty.</summary>
    public bool IsBlank => (0 == this.SelectedKind || 4 == this.SelectedKind || 6 == this.SelectedKind) && string.IsNullOrWhiteSpace(this.txtText.Text);

    private int SelectedKind => this.kinds[Math.Max(0, this.cmbKind.SelectedIndex)];

    private ListingFilterOperation SelectedOperation
    {
        get
        {
            ListingFilterOperation[] operations = OperationsOf(this.SelectedKind);
            return operations[Math.Max(0, Math.Min(operations.Length - 1, this.cmbOperation.SelectedIndex))];
        }
    }

    /// <summary>Sets the pattern suggestions of the text box.</summary>
    public void SetSuggestions(string[] suggestions)
    {
        AutoCompleteStringCollection source = new AutoCompleteStringCollection();
        source.AddRange(suggestions ?? new string[0]);
        this.txtText.AutoCompleteCustomSource = source;
    }

    /// <summary>Shows the row's number; the remove button only when there is more than one row.</summary>
    public void SetPosition(int index, bool removable)
    {
        this.lblIndex.Text = index.ToString(CultureInfo.CurrentCulture) + ".";
        this.lblIndex.Visible = removable;
        this.btnRemove.Visible = removable;
    }

    /// <summary>Puts the focus on the value control.</summary>
    public void FocusInput()
    {
        switch (this.SelectedKind)
        {
            case 1:
            case 5:
                this.dtpStart.Focus();
                break;
            case 3:
                this.numMin.Focus();
                break;
            case 2:
                this.cmbCategory.Focus();
                break;
            default:
                this.txtText.Focus();
                this.txtText.SelectAll();
                break;
        }
    }

    private int[] BuildKinds(int current)
    {
        List<int> list = new List<int> { 0, 4 };
        if (0 == this.level)
            list.Add(6);
        list.AddRange(new[] { 1, 5, 3 });
        if (this.options.Length > 0 && 2 != this.mode)
            list.Add(2);
        if (!list.Contains(current))
            list.Add(current);
        return list.ToArray();
    }

    private string KindName(int kind)
    {
        switch (kind)
        {
            case 1: return 0 == this.level ? "Date" : "Last change date";
            case 2: return 0 == this.level ? "Category" : "Condition";
            case 3: return "Size";
            case 4: return "Object key";
            case 5: return "Time";
            case 6: return "Virtual key";
            default: return "Object name";
        }
    }

    private static ListingFilterOperation[] OperationsOf(int kind)
    {
        switch (kind)
        {
            case 1: return DateOperations;
            case 2: return CategoryOperations;
            case 3: return SizeOperations;
            case 5: return TimeOperations;
            default: return TextOperations;
        }
    }

    private void LoadFilter(ListingFilter filter)
    {
        this.loading = true;
        this.cmbKind.SelectedIndex = Array.IndexOf(this.kinds, filter.Kind);
        this.FillOperations(filter.Kind);
        this.cmbOperation.SelectedIndex = Math.Max(0, Array.IndexOf(OperationsOf(filter.Kind), filter.Operation));

        this.txtText.Text = filter.IsCategoryKind || filter.IsSizeKind || filter.IsDateRange || filter.IsTimeKind ? string.Empty : filter.Text;
        this.chkCase.Checked = filter.CaseSensitive;
        this.cmbCategory.Text = filter.IsCategoryKind ? filter.Text : string.Empty;
        this.chkLocalTime.Checked = filter.UseLocalTime;

        DateTime start = filter.Start < this.dtpStart.MinDate ? DateTime.Today : filter.Start;
        DateTime end = filter.End < this.dtpEnd.MinDate ? start : filter.End;
        this.dtpStart.Value = start;
        this.dtpEnd.Value = end;

        this.numMin.Value = Math.Min(this.numMin.Maximum, Math.Max(0, filter.SizeValue));
        this.numMax.Value = Math.Min(this.numMax.Maximum, Math.Max(0, filter.SizeUpperBound));
        this.loading = false;
        this.UpdateVisibility();
    }

    private void FillOperations(int kind)
    {
        this.cmbOperation.Items.Clear();
        this.cmbOperation.Items.AddRange(OperationsOf(kind).Select(operation => (object)ListingFilter.GetDisplayName(operation)).ToArray());
    }

    private void UpdateVisibility()
    {
        int kind = this.SelectedKind;
        ListingFilterOperation operation = this.SelectedOperation;
        bool isRange = ListingFilterOperation.Between == operation || ListingFilterOperation.TimeBetween == operation || ListingFilterOperation.SizeBetween == operation;
        bool isText = 0 == kind || 4 == kind || 6 == kind;
        bool isDate = 1 == kind || 5 == kind;

        this.flpRow.SuspendLayout();
        this.txtText.Visible = isText;
        this.chkCase.Visible = isText;
        this.cmbCategory.Visible = 2 == kind;
        this.dtpStart.Visible = isDate;
        this.dtpEnd.Visible = isDate && isRange;
        this.chkLocalTime.Visible = 5 == kind;
        this.numMin.Visible = 3 == kind;
        this.numMax.Visible = 3 == kind && isRange;
        this.lblBytes.Visible = 3 == kind;
        this.lblAnd.Visible = isRange;
        this.dtpStart.CustomFormat = this.dtpEnd.CustomFormat = 5 == kind ? TimeFormat : CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        this.flpRow.ResumeLayout(true);
        this.UpdateHeight();

        this.LayoutChanged?.Invoke(this, EventArgs.Empty);
    }

    private void UpdateHeight()
    {
        if (this.Width <= 0)
            return;
        int height = this.flpRow.GetPreferredSize(new Size(this.ClientSize.Width, 0)).Height;
        if (height > 0 && height != this.Height)
            this.Height = height;
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        this.UpdateHeight();
    }

    private void OnValueChanged(object sender, EventArgs e)
    {
        if (this.loading)
            return;
        bool active = this.IsActive;
        if (active != this.lastActive)
        {
            this.lastActive = active;
            this.LayoutChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    private void HookEvents()
    {
        this.cmbKind.SelectedIndexChanged += (_, _) =>
        {
            if (this.loading)
                return;
            this.loading = true;
            this.FillOperations(this.SelectedKind);
            this.cmbOperation.SelectedIndex = 0;
            this.loading = false;
            this.UpdateVisibility();
        };
        this.cmbOperation.SelectedIndexChanged += (_, _) =>
        {
            if (!this.loading)
                this.UpdateVisibility();
        };
        this.txtText.TextChanged += this.OnValueChanged;
        this.cmbCategory.TextChanged += this.OnValueChanged;
        this.dtpStart.ValueChanged += this.OnValueChanged;
        this.dtpEnd.ValueChanged += this.OnValueChanged;
        this.numMin.ValueChanged += this.OnValueChanged;
        this.numMax.ValueChanged += this.OnValueChanged;
        this.btnRemove.Click += (_, _) => this.RemoveRequested?.Invoke(this, EventArgs.Empty);
    }

    private void InitializeComponent()
    {
        this.flpRow = new FlowLayoutPanel();
        this.lblIndex = new Label();
        this.cmbKind = new ChoiceBox();
        this.cmbOperation = new ChoiceBox();
        this.txtText = new TextBox();
        this.cmbCategory = new ChoiceBox();
        this.dtpStart = new DateTimePicker();
        this.lblAnd = new Label();
        this.dtpEnd = new DateTimePicker();
        this.numMin = new NumericUpDown();
        this.numMax = new NumericUpDown();
        this.lblBytes = new Label();
        this.chkCase = new CheckBox();
        this.chkLocalTime = new CheckBox();
        this.btnRemove = new Button();
        this.flpRow.SuspendLayout();
        this.SuspendLayout();
        //
        // flpRow
        //
        this.flpRow.Dock = DockStyle.Fill;
        this.flpRow.Margin = Padding.Empty;
        this.flpRow.WrapContents = true;
        this.flpRow.Controls.AddRange(new Control[] { this.lblIndex, this.cmbKind, this.cmbOperation, this.txtText, this.cmbCategory, this.dtpStart, this.numMin, this.lblAnd, this.dtpEnd, this.numMax, this.lblBytes, this.chkCase, this.chkLocalTime, this.btnRemove });
        //
        // lblIndex
        //
        this.lblIndex.AutoSize = true;
        this.lblIndex.Margin = new Padding(0, 6, 4, 0);
        this.lblIndex.Text = "1.";
        //
        // cmbKind
        //
        this.cmbKind.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbKind.Width = 130;
        this.cmbKind.Items.AddRange(this.kinds.Select(kind => (object)this.KindName(kind)).ToArray());
        //
        // cmbOperation
        //
        this.cmbOperation.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cmbOperation.Width = 130;
        //
        // txtText
        //
        this.txtText.Width = 200;
        this.txtText.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        this.txtText.AutoCompleteSource = AutoCompleteSource.CustomSource;
        //
        // cmbCategory
        //
        this.cmbCategory.DropDownStyle = ComboBoxStyle.DropDown;
        this.cmbCategory.Width = 200;
        this.cmbCategory.Items.AddRange(this.options.Select(option => (object)option.Text).ToArray());
        //
        // dtpStart, dtpEnd
        //
        this.dtpStart.Format = this.dtpEnd.Format = DateTimePickerFormat.Custom;
        this.dtpStart.Width = this.dtpEnd.Width = 160;
        //
        // lblAnd
        //
        this.lblAnd.AutoSize = true;
        this.lblAnd.Margin = new Padding(3, 6, 3, 0);
        this.lblAnd.Text = "and";
        //
        // numMin, numMax
        //
        this.numMin.Maximum = this.numMax.Maximum = long.MaxValue;
        this.numMin.ThousandsSeparator = this.numMax.ThousandsSeparator = true;
        this.numMin.Width = this.numMax.Width = 130;
        //
        // lblBytes
        //
        this.lblBytes.AutoSize = true;
        this.lblBytes.Margin = new Padding(3, 6, 3, 0);
        this.lblBytes.Text = "bytes";
        //
        // chkCase
        //
        this.chkCase.AutoSize = true;
        this.chkCase.Margin = new Padding(6, 4, 3, 0);
        this.chkCase.Text = "Case-sensitive";
        //
        // chkLocalTime
        //
        this.chkLocalTime.AutoSize = true;
        this.chkLocalTime.Margin = new Padding(6, 4, 3, 0);
        this.chkLocalTime.Text = "Local time";
        //
        // btnRemove
        //
        this.btnRemove.AutoSize = true;
        this.btnRemove.Text = "Remove";
        this.btnRemove.UseVisualStyleBackColor = true;
        //
        // FilterEntryControl
        //
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.Controls.Add(this.flpRow);
        this.Margin = Padding.Empty;
        this.Size = new Size(560, 30);
        this.flpRow.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
