/*
 * A fixed, inert panel at Index 0 with one hidden, disabled label: it always allows editing and
 * always validates, reports no minimum size, and its Start and Stop do nothing.
 */
using System;
using System.Drawing;

internal sealed partial class InfoPanel : PanelBase
{
    public override event EventHandler Changed;

    public override event EventHandler Committed;

    public override int Index
    {
        get
        {
            return 0;
        }
    }

    public override ConditionBase Owner
    {
        get
        {
            // Each read builds a fresh EmptyCondition, and the setter ignores its value, so an
            // assigned condition is not kept.
            return new EmptyCondition();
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

    public InfoPanel()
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
