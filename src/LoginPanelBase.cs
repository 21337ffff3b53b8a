/*
 * Defines the abstract contract for login panels shown in a host form and works out a DPI-aware
 * minimum size from each subclass's BaseSize. When the panel gets a parent, its layout is captured
 * at that parent's DPI and automatic scaling is turned off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
abstract class LoginPanelBase : DpiScalingUserControl, IItemView, IRunnable
{
	protected abstract Size BaseSize { get; }
	public abstract Form HostForm { get; }
	public abstract event EventHandler Submitted;
	public abstract event EventHandler ContentChanged;
	public abstract int SortOrder { get; }
	public abstract bool CanSubmit { get; }
	public abstract void Start();
	public abstract void Stop();
	public new abstract ConfigItem3 Cursor { get; set; }
	public abstract string Label { get; }
	public abstract void SetEnabled(bool enabled);
	protected override void OnParentChanged(EventArgs e)
	{
		if (Parent != null)
		{
			CaptureInitialLayout(ControlDpi.Of(this));
			AutoScaleMode = AutoScaleMode.None;
		}
		base.OnParentChanged(e);
	}
	public sealed override Size MinimumSize
	{
		get
		{
			Control parent = Parent; bool handleCreated;
			if (parent != null)
			{
				handleCreated = parent.IsHandleCreated;
			}
			else
			{
				handleCreated = false;
			}
			// Until the parent exists and has a handle, the size is worked out at 96 DPI, so the
			// result can change once that handle is created.
			int dpi = (handleCreated ? ControlDpi.Of(Parent) : 96);
			return new Size(DpiScaling.ScaleValue(BaseSize.Width, dpi), DpiScaling.ScaleValue(BaseSize.Height, dpi));
		}
		set
		{
			// The stored value is not read back: the getter always computes its result from
			// BaseSize.
			base.MinimumSize = value;
		}
	}
	/// <summary>
	/// This hides Control.Refresh, so a call made through a LoginPanelBase reference shows HostForm
	/// modally instead of repainting the panel.
	/// </summary>
	public new virtual void Refresh()
	{
		HostForm.ShowDialog();
	}
}
