using System;
using System.Windows.Forms;

/// <summary>
/// Implements filter for items, given their last updated date
/// </summary>
public class DateFilter : FilterBase, DpiAwareFilterEditor
{
    private readonly ExpiryPicker mControl;

    public event EventHandler FilterChanged;
    public event KeyEventHandler KeyUp;
    /// <summary>
    /// Indicates if the filter is ready for action or not
    /// </summary>
    public bool Ready { get { return true; } }

    /// <summary>
    /// The filter's control
    /// </summary>
    public Control Control
    {
        get
        {
            return this.mControl;
        }
    }

    /// <summary>
    /// The filter's name
    /// </summary>
    public string Name
    {
        get
        {
            return "By last updated";
        }
    }

    /// <summary>
    /// The filter's hint to the user
    /// </summary>
    public string Hint
    {
        get
        {
            return "Click on the date to make a new selection. Right click to restore.";
        }
    }

    /// <summary>
    /// The filter's pattern that's being used for filtering
    /// </summary>
    public string Pattern {
        get {
            return mControl.SelectedDate.ToBinary().ToString();
        }
        set
        {
            mControl.SelectedDate = DateTime.FromBinary(long.Parse(value));
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public DateFilter()
    {
        mControl = new ExpiryPicker()
        {
            UpdateText = (o, a) =>
            {
                if (this.FilterChanged != null)
                    this.FilterChanged(this, null);
            }
        };
        mControl.KeyUp += (o, a) => { if (this.KeyUp != null) this.KeyUp(o, a); };
    }

    /// <summary>
    /// Notification that the forms have been re-scaled according to DPI.
    /// </summary>
    /// <param name="iScaler">Scaler in %</param>
    public void ScaleDpiDependentControls(int iScaler)
    {
        this.mControl.ScaleControl(iScaler);
    }
}
