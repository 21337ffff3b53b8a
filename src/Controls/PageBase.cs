// PageBase: a page of a settings wizard; it works on the wizard's shared data and tells the wizard which buttons apply.
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal class PageBase : UserControl
{
    private bool backEnabled;
    private bool nextEnabled;
    private bool finishEnabled;

    /// <summary>Raised when the page's title, description or button states change.</summary>
    public event EventHandler StateChanged;

    public PageBase() : this(null)
    {
    }

    public PageBase(object aData)
    {
        Data = aData;
    }

    /// <summary>The object the wizard's pages fill in.</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object Data { get; set; }

    [DefaultValue(null)]
    public string PageTitle { get; set; }

    [DefaultValue(null)]
    public string PageDescription { get; set; }

    /// <summary>Whether the wizard may go back from this page.</summary>
    [DefaultValue(false)]
    public bool BackEnabled
    {
        get { return backEnabled; }
        set { backEnabled = value; OnStateChanged(); }
    }

    /// <summary>Whether the wizard may go on from this page.</summary>
    [DefaultValue(false)]
    public bool NextEnabled
    {
        get { return nextEnabled; }
        set { nextEnabled = value; OnStateChanged(); }
    }

    /// <summary>Whether the wizard may finish on this page.</summary>
    [DefaultValue(false)]
    public bool FinishEnabled
    {
        get { return finishEnabled; }
        set { finishEnabled = value; OnStateChanged(); }
    }

    /// <summary>Sets the page's title, description and buttons.</summary>
    protected virtual void LoadSettings()
    {
    }

    /// <summary>Subscribes to the page's controls.</summary>
    protected virtual void SubscribeEvents()
    {
    }

    /// <summary>Scales the page's images and layout to the given DPI.</summary>
    protected virtual void ScaleForDpi(int dpi)
    {
    }

    /// <summary>Reloads what the page shows from its source.</summary>
    public virtual void ReloadSource()
    {
    }

    /// <summary>Checks the page's input before the wizard goes on.</summary>
    public new virtual bool Validate()
    {
        return true;
    }

    protected void SetNextEnabled(bool enabled)
    {
        NextEnabled = enabled;
    }

    /// <summary>Enables or disables going back.</summary>
    protected void b(bool enabled)
    {
        BackEnabled = enabled;
    }

    /// <summary>Closes the wizard with the given result.</summary>
    protected void c(DialogResult result)
    {
        Form form = FindForm();
        if (form != null)
        {
            form.DialogResult = result;
            form.Close();
        }
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        ScaleForDpi(ControlDpi.Of(this));
    }

    protected override void OnDpiChangedAfterParent(EventArgs e)
    {
        base.OnDpiChangedAfterParent(e);
        ScaleForDpi(ControlDpi.Of(this));
    }

    private void OnStateChanged()
    {
        StateChanged?.Invoke(this, EventArgs.Empty);
    }
}
