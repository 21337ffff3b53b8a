/*
 * Keeps a user control's children laid out across resizes and DPI changes. It records each child's
 * bounds and minimum size once, in units relative to 96 DPI, and rebuilds pixel bounds from those
 * records on every layout pass. CaptureInitialLayout fills the records and runs when the parent
 * changes. SetControlTop edits one record. LayoutControls runs on layout and on DPI change, scales
 * the records to the current DPI and reapplies anchoring against the recorded initial client size.
 * Until capture has run, layout does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Represents a resizable or scalable form.
/// </summary>
abstract class DpiScalingUserControl : UserControl
{
	/// <summary>
	/// Recorded bounds per child in unscaled units; null means capture has not run yet.
	/// </summary>
	Dictionary<Control, Rectangle> bounds;
	Dictionary<Control, Size> minimumSizes;
	Size initialSize;
	bool isLayingOut;

	/// <summary>
	/// Records the sizes and positions of the controls so they can be adjusted accordingly on resizes and scaling.
	/// </summary>
	/// <param name="assumedDpi">The DPI that the positions and sizes of the controls in the form are currently at.</param>
	protected void CaptureInitialLayout(int assumedDpi = 96)
	{
		// Capture happens only once, so later calls keep the first snapshot.
		if (bounds != null)
			return;

		foreach (TextLabel c in Controls.OfType<TextLabel>())
			c.BackColor = Color.Transparent;

		initialSize = new Size(DpiScaling.UnscaleValue(ClientSize.Width, assumedDpi), DpiScaling.UnscaleValue(ClientSize.Height, assumedDpi));
		minimumSizes = Controls
			.Cast<Control>()
			.Where(c => !c.MinimumSize.IsEmpty)
			.ToDictionary(c => c, c => new Size(DpiScaling.UnscaleValue(c.MinimumSize.Width, assumedDpi), DpiScaling.UnscaleValue(c.MinimumSize.Height, assumedDpi)));
		bounds = Controls
			.Cast<Control>()
			.ToDictionary(c => c, c =>
			{
				Rectangle bounds = c.Bounds;
				// With a non-96 assumed DPI every value is unscaled by it; at 96, only auto-sized
				// labels and buttons are unscaled, using the control's current DPI.
				if (assumedDpi != 96)
					bounds = new Rectangle(DpiScaling.UnscaleValue(bounds.X, assumedDpi), DpiScaling.UnscaleValue(bounds.Y, assumedDpi), DpiScaling.UnscaleValue(bounds.Width, assumedDpi), DpiScaling.UnscaleValue(bounds.Height, assumedDpi));
				else if (c.AutoSize && (c is Label || c is ButtonBase))
					bounds.Size = new Size(DpiScaling.UnscaleValue(bounds.Width, ControlDpi.Of(this)), DpiScaling.UnscaleValue(bounds.Height, ControlDpi.Of(this)));

				return bounds;
			});
	}

	/// <summary>
	/// Records the resized position and layout of a control.
	/// </summary>
	/// <param name="control">The control to move.</param>
	/// <param name="top">The new top position of the control.</param>
	protected void SetControlTop(Control control, int top)
	{

		// Before capture, the top is set directly because there is no record to edit yet.
		if (bounds == null)
		{
			control.Top = top;
			return;
		}

		Rectangle rectangle = bounds[control];
		rectangle.Y = top;
		// Rectangle is a struct, so the edited copy must be written back to the dictionary.
		bounds[control] = rectangle; // Hack: struct properties
		LayoutControls();
	}

	/// <inheritdoc/>
	protected override void OnParentChanged(EventArgs e)
	{
		CaptureInitialLayout();

		base.OnParentChanged(e);
	}

	/// <inheritdoc/>
	protected override void OnLayout(LayoutEventArgs e)
	{
		base.OnLayout(e);
		LayoutControls();
	}

	/// <inheritdoc/>
	protected override void OnDpiChangedAfterParent(EventArgs e)
	{
		base.OnDpiChangedAfterParent(e);
		LayoutControls();
	}

	void LayoutControls()
	{
		// The isLayingOut flag stops re-entry, since setting Bounds below can trigger another
		// layout.
		if (DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime
			|| !IsHandleCreated || bounds == null || isLayingOut)
		{
			return;
		}

		isLayingOut = true;

		try
		{
			foreach (KeyValuePair<Control, Size> kvp in minimumSizes)
				kvp.Key.MinimumSize = new Size(DpiScaling.ScaleValue(kvp.Value.Width, ControlDpi.Of(this)), DpiScaling.ScaleValue(kvp.Value.Height, ControlDpi.Of(this)));

			foreach (KeyValuePair<Control, Rectangle> kvp in bounds)
			{
				Control c = kvp.Key;
				if (c.Dock != DockStyle.None)
					continue;

				Rectangle bound = kvp.Value;
				var r = new Rectangle(DpiScaling.ScaleValue(bound.X, ControlDpi.Of(this)), DpiScaling.ScaleValue(bound.Y, ControlDpi.Of(this)), DpiScaling.ScaleValue(bound.Width, ControlDpi.Of(this)), DpiScaling.ScaleValue(bound.Height, ControlDpi.Of(this)));
				AnchorStyles anchorStyle = c.Anchor;

				// Auto-sized labels and buttons keep their own preferred size rather than a scaled
				// one.
				if (c.AutoSize && (c is Label || c is ButtonBase))
					r.Size = c.PreferredSize;

				// Right and bottom margins come from the initial client size, so a control ending
				// 20 units short of the right edge keeps that scaled gap.
				int right = DpiScaling.ScaleValue(initialSize.Width - bound.Right, ControlDpi.Of(this));
				int bottom = DpiScaling.ScaleValue(initialSize.Height - bound.Bottom, ControlDpi.Of(this));

				// Left plus Right stretches the width, Right alone pins the right margin, and
				// neither centres by shifting half the growth: client width 600 against a scaled
				// initial 400 moves X by 100.
				if (anchorStyle.HasFlag(AnchorStyles.Right))
				{
					if (anchorStyle.HasFlag(AnchorStyles.Left))
						r.Width = Math.Max(0, ClientSize.Width - r.Left - right);
					else
						r.X = ClientSize.Width - r.Width - right;
				}
				else if (!anchorStyle.HasFlag(AnchorStyles.Left))
					r.X += (ClientSize.Width - DpiScaling.ScaleValue(initialSize.Width, ControlDpi.Of(this))) / 2;

				if (anchorStyle.HasFlag(AnchorStyles.Bottom))
				{
					if (anchorStyle.HasFlag(AnchorStyles.Top))
						r.Height = Math.Max(0, ClientSize.Height - r.Top - bottom);
					else
						r.Y = ClientSize.Height - r.Height - bottom;
				}
				else if (!anchorStyle.HasFlag(AnchorStyles.Top))
					r.Y += (ClientSize.Height - DpiScaling.ScaleValue(initialSize.Height, ControlDpi.Of(this))) / 2;

				// Bounds are assigned only when they differ, which avoids needless layout events.
				if (c.Bounds != r)
					c.Bounds = r;
			}
		}
		finally
		{
			isLayingOut = false;
		}
	}
}
