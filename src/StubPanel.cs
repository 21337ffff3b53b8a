/*
 * An inert 50 by 50 panel with no child controls at Index 3: it always allows editing and always
 * validates, reports no minimum size, and its Start and Stop do nothing.
 */
using System;
using System.Drawing;

internal sealed partial class StubPanel : PanelBase
{
    public override event EventHandler Changed;

    public override event EventHandler Committed;

    public override int Index
    {
        get
        {
            return 3;
        }
    }

    public override ConditionBase Owner
    {
        get
        {
            // Each read returns a new NullValue and the setter ignores its value, so reading Owner
            // never gives back an assigned condition.
            return new NullValue();
        }
        set
        {
        }
    }

    public override bool CanEdit
    {
        get
        {
            return true;
        }
    }

    public override Size MinimumSize
    {
        get
        {
            return new Size(0, 0);
        }
    }

    public StubPanel()
    {
        InitializeComponent();
    }

    public override void Start()
    {

    }

    public override void Stop()
    {

    }

    public override bool Validate()
    {
        return true;
    }
}
