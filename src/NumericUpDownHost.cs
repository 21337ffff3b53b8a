/*
 * Hosts a NumericUpDown on a ToolStrip or StatusStrip and exposes its Value, Minimum, Maximum and
 * Increment on the item. Key presses go first to the KeyPressCallback field and then to the base
 * handling.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

// Toolstrip fix for embeded numeric control (NumericUpDown)
[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
public class NumericUpDownHost : ToolStripControlHost
{
    public KeyPressEventHandler KeyPressCallback;

    public NumericUpDownHost() : base(new NumericUpDown()) { }

    /// <summary>
    /// The constructor always supplies a NumericUpDown, so this cast yields it rather than null.
    /// </summary>
    public NumericUpDown Spinner { get { return Control as NumericUpDown; } }

    public decimal Value 
    { 
        get { return this.Spinner.Value; }
        // NumericUpDown throws ArgumentOutOfRangeException for a value outside Minimum..Maximum,
        // so set the range first.
        set { this.Spinner.Value = value; }
    }

    public decimal Minimum 
    { 
        get { return this.Spinner.Minimum; }
        set { this.Spinner.Minimum = value; }
    }

    public decimal Maximum
    {
        get { return this.Spinner.Maximum; }
        set { this.Spinner.Maximum = value; }
    }

    public decimal Increment
    {
        get { return this.Spinner.Increment; }
        set { this.Spinner.Increment = value; }
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        KeyPressEventHandler handler = this.KeyPressCallback;
        if (handler != null) handler(this, e);
        base.OnKeyPress(e);
    }
}
