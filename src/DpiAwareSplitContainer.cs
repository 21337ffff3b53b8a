using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Implements the DPI-based scaling for the SplitContainer class.
/// </summary>
internal sealed class DpiAwareSplitContainer : SplitContainer
{
	private double baseSplitterWidth;

	private double baseSplitterDistance;

	/// <summary>
	/// Scales the specified member constants in applicable control members.
	/// </summary>
	/// <param name="deviceDpiOld">The previous DPI.</param>
	/// <param name="deviceDpiNew">The new DPI.</param>
	protected override void RescaleConstantsForDpi(int deviceDpiOld, int deviceDpiNew)
	{
		if ((int)Math.Round(this.baseSplitterWidth * deviceDpiOld / 96d) != SplitterWidth)
		{
			this.baseSplitterWidth = (SplitterWidth * 96d) / deviceDpiOld;
		}
		if ((int)Math.Round(this.baseSplitterDistance * deviceDpiOld / 96d) != SplitterDistance)
		{
			this.baseSplitterDistance = (SplitterDistance * 96d) / deviceDpiOld;
		}
		base.RescaleConstantsForDpi(deviceDpiOld, deviceDpiNew);
	}

	/// <summary>
	/// Sets the correct width for the bar after form resizing.
	/// </summary>
	/// <param name="factor">The form scaling factor.</param>
	/// <param name="specified">Bounds specified values.</param>
	protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
	{
		var scale = Math.Min(factor.Width, factor.Height);
		if ((scale < 1) && (scale > 0))
		{
			SplitterWidth = Math.Max(SplitterWidth, (int)Math.Ceiling(1f / scale));
		}
		base.ScaleControl(factor, specified);
	}

	/// <summary>
	/// Event called after this control has moved to another screen.
	/// </summary>
	/// <param name="e">The event object.</param>
	protected override void OnDpiChangedAfterParent(EventArgs e)
	{
		base.OnDpiChangedAfterParent(e);
		if (this.baseSplitterWidth <= 0d)
		{
			return;
		}
		SplitterWidth = Math.Max(1, (int)Math.Round(this.baseSplitterWidth * ControlDpi.Of(this) / 96d));
		var maxDistance = (Orientation == Orientation.Vertical ? Width : Height) - SplitterWidth - Panel2MinSize;
		SplitterDistance = Math.Max(Panel1MinSize, Math.Min(maxDistance, (int)Math.Round(this.baseSplitterDistance * ControlDpi.Of(this) / 96d)));
	}
}
