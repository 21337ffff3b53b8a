using System;
using System.Windows.Forms;

/// <remarks>
/// Adapter for 'equals' combobox, providing unified control with <see cref="TextFilter"/>.
/// </remarks>
internal sealed class ComboFilter : FilterBase
{
    #region Private Fields

    /// <summary>
    /// Combobox, providing function for selecting a 'equals' option for comparison with a string value.
    /// </summary>
    readonly ChoiceBox comboBox;

    #endregion

    #region Public Properties

    /// <summary>
    /// A flag for the filter readiness.
    /// <para>Filter is ready, when the first option in combobox is selected.</para>
    /// </summary>
    public bool Ready => comboBox.SelectedIndex == 0;

    /// <summary>
    /// String representation of filter name.
    /// </summary>
    public string Name => "equals"/*NOXLATE*/;

    /// <summary>
    /// String representation of filter hint.
    /// </summary>
    public string Hint => "Filter rows with exact match of field value. Leave empty to ignore rows where field value is not set.";/*NOXLATE*/

    /// <summary>
    /// Control for filter layout.
    /// </summary>
    public Control Control => comboBox;

    /// <summary>
    /// String representation of the filter for export.
    /// </summary>
    public string Pattern
    {
        get => Ready ? "True" : string.Empty;
        set => comboBox.SelectedIndex = value == "True"/*NOXLATE*/ ? 0 : -1;
    }

    #endregion

    #region Events

    /// <summary>
    /// An event, fired when <see cref="ComboBox.SelectedIndexChanged"/> is raised on <see cref="comboBox"/>.
    /// </summary>
    public event EventHandler FilterChanged;

    /// <summary>
    /// An event, fired when <see cref="Control.KeyUp"/> is raised on <see cref="comboBox"/>.
    /// </summary>
    public event KeyEventHandler KeyUp;

    #endregion

    #region Constructor

    /// <summary>
    /// Creates control for editing the filter.
    /// </summary>
    public ComboFilter()
    {
        //  Initialize the control.
        comboBox = new ChoiceBox() { DropDownStyle = ComboBoxStyle.DropDownList };

        //  Add the single option of the filter.
        comboBox.Items.Add("True"/*NOXLATE*/);

        //  Subscribe to events.
        comboBox.SelectedIndexChanged += OnSelectedIndexChanged;
        comboBox.KeyUp += OnKeyUp;

        //  Set initial state.
        comboBox.SelectedIndex = 0;
    }

    #endregion

    #region Private Event Handlers

    void OnSelectedIndexChanged(object sender, EventArgs e) => FilterChanged?.Invoke(this, EventArgs.Empty);
    void                    OnKeyUp(object sender, KeyEventArgs e) => KeyUp?.Invoke(sender, e);
    #endregion
}

/// <remarks>
/// Adapter for 'in' combobox, providing unified control with <see cref="TextFilter"/>.
/// </remarks>
internal sealed class LookupFilter : FilterBase
{
    #region Private Fields

    /// <summary>
    /// Combobox, providing function for selecting a 'in' option for comparison with a string value.
    /// </summary>
    readonly ChoiceBox comboBox;

    #endregion

    #region Public Properties

    /// <summary>
    /// A flag for the filter readiness.
    /// <para>Filter is always ready.</para>
    /// </summary>
    public bool Ready => true;

    /// <summary>
    /// String representation of filter name.
    /// </summary>
    public string Name => "in"/*NOXLATE*/;

    /// <summary>
    /// String representation of filter hint.
    /// </summary>
    public string Hint => "Filter rows with any match of field value in semicolon-separated strings in target field. Leave empty to ignore rows where field is empty or not set."/*NOXLATE*/;

    /// <summary>
    /// Control for filter layout.
    /// </summary>
    public Control Control => comboBox;

    /// <summary>
    /// String representation of the filter for export.
    /// </summary>
    public string Pattern { get => LookupTable.b[comboBox.Text].ToString(); set => comboBox.Text = LookupTable.b[Int32.Parse(value)]; }

    #endregion

    #region Events

    /// <summary>
    /// An event, fired when <see cref="ComboBox.SelectedIndexChanged"/> is raised on <see cref="comboBox"/>.
    /// </summary>
    public event EventHandler FilterChanged;

    /// <summary>
    /// An event, fired when <see cref="Control.KeyUp"/> is raised on <see cref="comboBox"/>.
    /// </summary>
    public event KeyEventHandler KeyUp;

    #endregion

    #region Constructor

    /// <summary>
    /// Creates control for editing the filter.
    /// </summary>
    public LookupFilter()
    {
        //  Initialize the control.
        comboBox = new ChoiceBox() { DropDownStyle = ComboBoxStyle.DropDownList };

        //  Add the options from the lookup table.
        comboBox.Items.AddRange(LookupTable.b.Values);

        //  Subscribe to events.
        comboBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
        comboBox.KeyUp += new KeyEventHandler(OnKeyUp);

        //  Set initial state.
        comboBox.SelectedIndex = 0;
    }

    #endregion

    #region Private Event Handlers

    void OnSelectedIndexChanged(object sender, EventArgs e) => FilterChanged?.Invoke(this, EventArgs.Empty);
    void                    OnKeyUp(object sender, KeyEventArgs e) => KeyUp?.Invoke(sender, e);

    #endregion
}

/// <remarks>
/// Control for specifying <see cref="string"/> filters on rows during export.
/// </remarks>
internal sealed class TextFilter : FilterBase
{
    #region Private Fields

    /// <summary>
    /// Text box for filter value.
    /// </summary>
    readonly System.Windows.Forms.TextBox textBox;
    readonly string name;
    readonly string hint;
    #endregion

    #region Public Properties

    /// <summary>
    /// A flag for the filter readiness.
    /// <para>Filter is ready, when <see cref="textBox"/> is not empty.</para>
    /// </summary>
    public bool Ready => String.IsNullOrEmpty(textBox.Text) is false;

    /// <summary>
    /// String representation of filter name.
    /// </summary>
    public string Name => name;

    /// <summary>
    /// String representation of filter hint.
    /// </summary>
    public string Hint => hint;

    /// <summary>
    /// String representation of the filter for export.
    /// </summary>
    public string Pattern { get => textBox.Text; set => textBox.Text = value; }

    /// <summary>
    /// Control for filter layout.
    /// </summary>
    public Control Control => textBox;

    #endregion

    #region Events

    /// <summary>
    /// An event, fired when <see cref="Control.TextChanged"/> is raised on <see cref="textBox"/>.
    /// </summary>
    public event EventHandler FilterChanged;

    /// <summary>
    /// An event, fired when <see cref="Control.KeyUp"/> is raised on <see cref="textBox"/>.
    /// </summary>
    public event KeyEventHandler KeyUp;

    #endregion

    #region Constructor

    /// <summary>
    /// Creates control for the filter to fill in.
    /// </summary>
    /// <param name="name"><see cref="Name"/>.</param>
    /// <param name="hint"><see cref="Hint"/>.</param>
    public TextFilter(string name, string hint)
    {
        //  Copy values from arguments to read-only properties.
        this.name = name;
        this.hint = hint;

        //  Initialize the control.
        textBox = new System.Windows.Forms.TextBox();

        //  Subscribe to events.
        textBox.TextChanged += new EventHandler(OnTextChanged);
        textBox.KeyUp += new KeyEventHandler(OnKeyUp);
    }

    #endregion

    #region Private Event Handlers

    void OnTextChanged(object sender, EventArgs e) => FilterChanged?.Invoke(this, EventArgs.Empty);
    void                    OnKeyUp(object sender, KeyEventArgs e) => KeyUp?.Invoke(sender, e);
    #endregion
}
