// One named setting of a SettingsFile: a bool, number or text value with its default, saved as text.
using System;
using System.Globalization;

internal sealed class ConfigItem2
{
    private enum Kind { Boolean, Integer, Text }

    private readonly Kind kind;
    private readonly string defaultText;
    private string text;

    public event EventHandler ValueChanged;

    public string Name { get; }

    public ConfigItem2(string name, bool defaultValue) : this(name, Kind.Boolean, defaultValue ? "true" : "false") { }

    public ConfigItem2(string name, int defaultValue) : this(name, Kind.Integer, defaultValue.ToString(CultureInfo.InvariantCulture)) { }

    public ConfigItem2(string name, string defaultValue) : this(name, Kind.Text, defaultValue) { }

    private ConfigItem2(string name, Kind kind, string defaultText)
    {
        this.Name = name;
        this.kind = kind;
        this.defaultText = defaultText;
        this.text = defaultText;
    }

    // The stored text; setting it raises ValueChanged when it differs.
    public string Text
    {
        get { return this.text; }
        set
        {
            if (string.Equals(this.text, value, StringComparison.Ordinal))
                return;
            this.text = value;
            this.ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public bool Enabled
    {
        get { return bool.TryParse(this.text, out bool value) ? value : bool.TryParse(this.defaultText, out value) && value; }
        set { this.Text = value ? "true" : "false"; }
    }

    public long LongValue
    {
        get
        {
            long value;
            if (long.TryParse(this.text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return value;
            return long.TryParse(this.defaultText, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0L;
        }
        set { this.Text = value.ToString(CultureInfo.InvariantCulture); }
    }

    public int IntValue
    {
        get
        {
            long value = this.LongValue;
            return value > int.MaxValue ? int.MaxValue : value < int.MinValue ? int.MinValue : (int)value;
        }
        set { this.LongValue = value; }
    }

    // The value in the type of its default: bool, int (long when it outgrows int) or string.
    public dynamic Value
    {
        get
        {
            switch (this.kind)
            {
                case Kind.Boolean:
                    return this.Enabled;
                case Kind.Integer:
                    long number = this.LongValue;
                    if (number >= int.MinValue && number <= int.MaxValue)
                        return (int)number;
                    return number;
                default:
                    return this.Text;
            }
        }
        set
        {
            object boxed = value;
            if (boxed == null)
                this.Text = null;
            else if (boxed is bool flag)
                this.Enabled = flag;
            else if (boxed is string s)
                this.Text = s;
            else
                this.Text = Convert.ToString(boxed, CultureInfo.InvariantCulture);
        }
    }

    // Takes a value read from the settings file without raising ValueChanged.
    internal void Load(string value)
    {
        this.text = value;
    }

    public override string ToString()
    {
        return this.Name + "=" + this.text;
    }
}
