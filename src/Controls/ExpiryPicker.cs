// ExpiryPicker: a date and time picker for expiry dates; keeps the chosen date inside the allowed range.
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal class ExpiryPicker : DateTimePicker
{
    private EventHandler updateText;
    private int baseWidth;

    public ExpiryPicker()
    {
        Format = DateTimePickerFormat.Custom;
        CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
    }

    /// <summary>The chosen date; a date outside the allowed range is moved to its nearest end.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DateTime SelectedDate
    {
        get { return Value; }
        set { Value = Clamp(value, MinDate, MaxDate); }
    }

    /// <summary>The date as text; parsed as a date in the current or invariant culture (Mono's picker only takes its own display format).</summary>
    public override string Text
    {
        get { return base.Text; }
        set
        {
            DateTime parsed;
            if (DateTime.TryParse(value, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out parsed) || DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out parsed))
            {
                SelectedDate = parsed;
                return;
            }
            base.Text = value;
        }
    }

    /// <summary>The earliest date that can be chosen (limited to what the picker can show).</summary>
    public DateTime MinimumDate
    {
        get { return MinDate; }
        set { MinDate = Clamp(value, DateTimePicker.MinimumDateTime, MaxDate); }
    }

    /// <summary>The latest date that can be chosen (limited to what the picker can show).</summary>
    public DateTime MaximumDate
    {
        get { return MaxDate; }
        set { MaxDate = Clamp(value, MinDate, DateTimePicker.MaximumDateTime); }
    }

    /// <summary>Called whenever the chosen date changes.</summary>
    [Browsable(false)]
    public EventHandler UpdateText
    {
        get { return updateText; }
        set
        {
            if (updateText != null)
            {
                ValueChanged -= updateText;
            }
            updateText = value;
            if (value != null)
            {
                ValueChanged += value;
            }
        }
    }

    /// <summary>Scales the picker's width to the given DPI.</summary>
    public void ScaleControl(int aDpi)
    {
        if (baseWidth == 0)
        {
            baseWidth = DpiScaling.UnscaleValue(Width, ControlDpi.Of(this));
        }
        Width = DpiScaling.ScaleValue(baseWidth, aDpi);
        CalendarFont = Font;
    }

    private static DateTime Clamp(DateTime aValue, DateTime aMinimum, DateTime aMaximum)
    {
        if (aValue < aMinimum)
        {
            return aMinimum;
        }
        return aValue > aMaximum ? aMaximum : aValue;
    }
}
