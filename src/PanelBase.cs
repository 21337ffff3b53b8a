/*
 * Contract for every panel: Start and Stop, a Validate check, Changed and Committed events, a
 * position Index and an Owner condition.
 */
using System;

internal abstract class PanelBase : DpiScalingUserControl, ISessionContext, IRunnable
{
    public abstract event EventHandler Changed;
    public abstract event EventHandler Committed;
    public abstract bool CanEdit { get; }
    public abstract void Start();
    public abstract void Stop();
    public abstract bool Validate();
    public abstract int Index { get; }
    public abstract ConditionBase Owner { get; set; }
}
