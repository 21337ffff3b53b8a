#region Using directives

using System;
using System.Windows.Forms;

#endregion

/// <summary>
///     Control to enter an amount or a date.
/// </summary>
internal sealed partial class DateModeEditor : UserControl
{
    /// <summary>
    ///     Receives the key presses of the inner controls
    /// </summary>
    public KeyPressEventHandler ForwardedKeyPress;

    #region Construct and init

    /// <summary>
    ///     Constructor
    /// </summary>
    public DateModeEditor()
    {
        InitializeComponent();
        InitializeData();
    }

    /// <summary>
    ///     Fill controls with data
    /// </summary>
    void InitializeData()
    {
        comboType.SelectedIndexChanged += OnTypeChanged;
        nudSize.KeyPress += OnKeyPress;
        dateTimePicker13.KeyPress += OnKeyPress;
    }

    /// <summary>
    ///     User control has been resized
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        AdjustSize();
    }

    /// <summary>
    ///     User control has been resized
    /// </summary>
    protected override void OnLayout(LayoutEventArgs e)
    {
        base.OnLayout(e);
        AdjustSize();
    }

    /// <summary>
    ///     Align controls
    /// </summary>
    void AdjustSize()
    {
        if (comboType == null || nudSize == null || dateTimePicker13 == null)
            return;
        var slideDistance = DpiScaling.ScaleValue(3, ControlDpi.Of(this));
        var rightMargin = DpiScaling.ScaleValue(3, ControlDpi.Of(this));

        comboType.Anchor &= ~AnchorStyles.Right;
        nudSize.Anchor &= ~AnchorStyles.Right;
        dateTimePicker13.Anchor &= ~AnchorStyles.Right;
        comboType.Left = slideDistance;
        nudSize.Left = slideDistance;
        dateTimePicker13.Left = slideDistance;
        comboType.Width = Math.Max(0, ClientSize.Width - comboType.Left - rightMargin);
        nudSize.Width = Math.Max(0, ClientSize.Width - nudSize.Left - rightMargin);
        dateTimePicker13.Width = Math.Max(0, ClientSize.Width - dateTimePicker13.Left - rightMargin);
    }

    #endregion

    #region Processing

    /// <summary>
    ///     User selected another option
    /// </summary>
    void OnTypeChanged(object sender, EventArgs e)
    {
        var iIndex = comboType.SelectedIndex;
        nudSize.Visible = (iIndex == 0);
        dateTimePicker13.Visible = !(iIndex == 0);
    }

    /// <summary>
    ///     Forward key presses
    /// </summary>
    void OnKeyPress(object sender, KeyPressEventArgs e)
    {
        var handler = ForwardedKeyPress;
        if (handler != null)
            handler(sender, e);
    }

    /// <summary>
    ///     Choices of mode
    /// </summary>
    public bool ModeChoices
    {
        set
        {
            comboType.Items.Clear();
            if (value)
            {
                comboType.Items.Add(ResourceStrings.GetString(63880));
                comboType.Items.Add(ResourceStrings.GetString(64108));
            }
            else
            {
                comboType.Items.Add(ResourceStrings.GetString(63963));
            }
            comboType.SelectedIndex = 0;
        }
    }

    /// <summary>
    ///     Amount
    /// </summary>
    public long Amount
    {
        get => ((comboType.SelectedIndex == 0) ? (long)nudSize.Value : -1L);
        set
        {
            if (-1L != value)
            {
                nudSize.Value = value;
                comboType.SelectedIndex = 0;
            }
        }
    }

    /// <summary>
    ///     Date
    /// </summary>
    public DateTime Date
    {
        get => ((comboType.SelectedIndex != 1)
            ? DateTime.MinValue
            : dateTimePicker13.SelectedDate);
        set
        {
            if (DateTime.MinValue != value)
            {
                dateTimePicker13.SelectedDate = value;
                comboType.SelectedIndex = 1;
            }
        }
    }
    #endregion

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }
    #endregion
}
