/*
 * A scrollable WinForms control that shows one image, either shrunk to fit the client area or at a
 * chosen zoom between 0.01 and 16 with scrollbars. SetImage hands the control an image and returns
 * it to fit mode. The + and - keys, the zoom methods and Ctrl+wheel all go through SetZoom, which
 * keeps the image point under an anchor fixed. UpdateLayout recomputes the scroll extent, the fit
 * zoom and the cursor, then raises ZoomChanged. Left-dragging pans while a scrollbar is visible.
 */
using System;
using System.Windows.Forms;

internal sealed class ImageViewer : System.Windows.Forms.ScrollableControl
{
	private System.Drawing.Image _image;

	private bool _updatingLayout;

	/// <summary>
	/// Wheel delta not yet amounting to a full notch, so several small deltas can add up to one
	/// zoom step.
	/// </summary>
	private int _wheelDelta;

	private bool _dragging;

	private System.Drawing.Point _dragStart;

	private double _zoom = 1.0;

	/// <summary>
	/// While true, UpdateLayout derives _zoom from the client size. SetZoom clears it.
	/// </summary>
	private bool _fitToWindow = true;

	private bool CanPan => HasImage && (HorizontalScroll.Visible || VerticalScroll.Visible);

	public bool HasImage => _image != null;

	public System.Drawing.Image CurrentImage => _image;

	public System.Drawing.Size ImageSize => _image?.Size ?? System.Drawing.Size.Empty;

	public double Zoom => _zoom;

	/// <summary>
	/// The 16 and 0.01 limits match the clamp in SetZoom.
	/// </summary>
	public bool CanZoomIn => HasImage && _zoom < 16.0;

	public bool CanZoomOut => HasImage && _zoom > 0.01;

	public event System.EventHandler ZoomChanged;

	public ImageViewer()
	{
		SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, value: true);
		BackColor = System.Drawing.SystemColors.ControlLight;
		TabStop = true;
	}

	/// <summary>
	/// The control keeps the image and disposes the previous one only when it is a different
	/// instance, so passing the current image again just resets to fit. Passing null clears the
	/// view.
	/// </summary>
	public void SetImage(System.Drawing.Image image)
	{
		System.Drawing.Image previous = null;
		EndDrag();
		if (_image != image)
		{
			previous = _image;
			_image = image;
			previous?.Dispose();
		}
		_fitToWindow = true;
		AutoScrollPosition = System.Drawing.Point.Empty;
		_wheelDelta = 0;
		UpdateLayout();
	}

	public void FitToWindow()
	{
		EndDrag();
		_fitToWindow = true;
		UpdateLayout();
	}

	public void ResetZoom()
	{
		SetZoom(1.0, new System.Drawing.Point(ClientSize.Width / 2, ClientSize.Height / 2));
	}

	public void ZoomIn()
	{
		if (CanZoomIn)
		{
			SetZoom(_zoom * 1.25, new System.Drawing.Point(ClientSize.Width / 2, ClientSize.Height / 2));
		}
	}

	public void ZoomOut()
	{
		if (CanZoomOut)
		{
			SetZoom(_zoom / 1.25, new System.Drawing.Point(ClientSize.Width / 2, ClientSize.Height / 2));
		}
	}

	/// <summary>
	/// The anchor is in client coordinates. At zoom 1 with the image at x=4 and no scroll,
	/// anchor.X=104 maps to image x 100. At zoom 2 the scroll X becomes 4+200-104=100, so image
	/// pixel 100 stays at client x 104.
	/// </summary>
	private void SetZoom(double zoom, System.Drawing.Point anchor)
	{
		if (!HasImage)
		{
			return;
		}
		zoom = Math.Max(0.01, Math.Min(16.0, zoom));
		// Snapping values that are nearly 1 after repeated factors of 1.25 gives exact 1:1
		// drawing.
		if (Math.Abs(zoom - 1.0) < 1E-06)
		{
			zoom = 1.0;
		}
		EndDrag();
		// In fit mode an equal zoom still goes on, so ResetZoom at a fit zoom of 1.0 still
		// switches to scroll mode.
		if (!_fitToWindow && Math.Abs(zoom - _zoom) < 1E-06)
		{
			return;
		}
		// The bounds must be taken before _zoom changes, because they map the anchor with the old
		// scale.
		System.Drawing.Rectangle bounds = GetImageBounds();
		double imageX = Math.Max(0.0, Math.Min(_image.Width, (anchor.X - bounds.X) / _zoom));
		double imageY = Math.Max(0.0, Math.Min(_image.Height, (anchor.Y - bounds.Y) / _zoom));
		_fitToWindow = false;
		_zoom = zoom;
		UpdateLayout();
		System.Drawing.Size scaled = GetScaledSize();
		int left = Math.Max(4, (ClientSize.Width - scaled.Width) / 2);
		int top = Math.Max(4, (ClientSize.Height - scaled.Height) / 2);
		// AutoScrollPosition is set with positive offsets but reads back negative.
		AutoScrollPosition = new System.Drawing.Point(Math.Max(0, (int)Math.Round(left + imageX * _zoom - anchor.X)), Math.Max(0, (int)Math.Round(top + imageY * _zoom - anchor.Y)));
		Invalidate();
	}

	private void UpdateLayout()
	{
		// Guards against re-entry while this method changes the scroll settings.
		if (_updatingLayout)
		{
			return;
		}
		_updatingLayout = true;
		try
		{
			if (!HasImage || _fitToWindow)
			{
				AutoScrollMinSize = System.Drawing.Size.Empty;
				AutoScroll = false;
				AutoScrollPosition = System.Drawing.Point.Empty;
				// Fit mode never enlarges the image and leaves a 4-pixel margin on each side. For
				// example, a 1000x500 image in a 508x308 client gives min(1, 500/1000, 300/500) =
				// 0.5.
				_zoom = (HasImage ? Math.Min(1.0, Math.Min((double)Math.Max(1, ClientSize.Width - 8) / (double)_image.Width, (double)Math.Max(1, ClientSize.Height - 8) / (double)_image.Height)) : 1.0);
			}
			else
			{
				System.Drawing.Size size = GetScaledSize();
				AutoScroll = true;
				AutoScrollMinSize = new System.Drawing.Size(size.Width + 8, size.Height + 8);
			}
			if (!CanPan)
			{
				EndDrag();
			}
			Cursor = (CanPan ? System.Windows.Forms.Cursors.Hand : System.Windows.Forms.Cursors.Default);
			Invalidate();
		}
		finally
		{
			_updatingLayout = false;
		}
		// Raised after the guard is released, on every layout pass, even when the zoom is
		// unchanged.
		ZoomChanged?.Invoke(this, System.EventArgs.Empty);
	}

	private System.Drawing.Size GetScaledSize()
	{
		return new System.Drawing.Size(Math.Max(1, (int)Math.Round((double)_image.Width * _zoom)), Math.Max(1, (int)Math.Round((double)_image.Height * _zoom)));
	}

	private System.Drawing.Rectangle GetImageBounds()
	{
		System.Drawing.Size size = GetScaledSize();
		// The image is centred when it is smaller than the client and otherwise placed at a
		// 4-pixel margin. Adding the negative scroll position shifts it.
		return new System.Drawing.Rectangle(Math.Max(4, (ClientSize.Width - size.Width) / 2) + AutoScrollPosition.X, Math.Max(4, (ClientSize.Height - size.Height) / 2) + AutoScrollPosition.Y, size.Width, size.Height);
	}

	protected override void OnSizeChanged(System.EventArgs e)
	{
		base.OnSizeChanged(e);
		UpdateLayout();
	}

	protected override void OnVisibleChanged(System.EventArgs e)
	{
		base.OnVisibleChanged(e);
		if (!Visible)
		{
			EndDrag();
		}
		else
		{
			UpdateLayout();
		}
	}

	protected override void OnHandleCreated(System.EventArgs e)
	{
		base.OnHandleCreated(e);
		UpdateLayout();
	}

	protected override void OnScroll(System.Windows.Forms.ScrollEventArgs e)
	{
		base.OnScroll(e);
		Invalidate();
	}

	protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
	{
		Focus();
		// Panning starts only with the left button and only while a scrollbar is shown.
		if (System.Windows.Forms.MouseButtons.Left == e.Button && CanPan && ClientRectangle.Contains(e.Location))
		{
			_dragStart = e.Location;
			_dragging = true;
			Capture = true;
		}
		base.OnMouseDown(e);
	}

	protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
	{
		if (_dragging)
		{
			// If the button was released without a MouseUp reaching this control, the drag ends
			// here.
			if ((System.Windows.Forms.MouseButtons.Left & e.Button) != 0)
			{
				// The content follows the mouse: moving it 10 pixels right lowers the scroll
				// offset by 10, clamped at 0.
				AutoScrollPosition = new System.Drawing.Point(Math.Max(0, -AutoScrollPosition.X + _dragStart.X - e.X), Math.Max(0, -AutoScrollPosition.Y + _dragStart.Y - e.Y));
				_dragStart = e.Location;
				Invalidate();
			}
			else
			{
				EndDrag();
			}
		}
		base.OnMouseMove(e);
	}

	protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
	{
		if (System.Windows.Forms.MouseButtons.Left == e.Button)
		{
			EndDrag();
		}
		base.OnMouseUp(e);
	}

	protected override void OnMouseCaptureChanged(System.EventArgs e)
	{
		// Capture can be lost outside EndDrag, for example to another window, so the flag is
		// cleared here as well.
		if (!Capture)
		{
			_dragging = false;
		}
		base.OnMouseCaptureChanged(e);
	}

	protected override void OnLostFocus(System.EventArgs e)
	{
		EndDrag();
		base.OnLostFocus(e);
	}

	protected override void OnHandleDestroyed(System.EventArgs e)
	{
		EndDrag();
		base.OnHandleDestroyed(e);
	}

	private void EndDrag()
	{
		if (_dragging)
		{
			_dragging = false;
			Capture = false;
		}
	}

	protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
	{
		System.Windows.Forms.Keys key = keyData & System.Windows.Forms.Keys.KeyCode;
		System.Windows.Forms.Keys modifiers = keyData & System.Windows.Forms.Keys.Modifiers;
		if (HasImage)
		{
			if (modifiers == System.Windows.Forms.Keys.None)
			{
				if (System.Windows.Forms.Keys.Add == key || System.Windows.Forms.Keys.Oemplus == key)
				{
					ZoomIn();
					return true;
				}
				if (System.Windows.Forms.Keys.Subtract == key || System.Windows.Forms.Keys.OemMinus == key)
				{
					ZoomOut();
					return true;
				}
			}
			else if (System.Windows.Forms.Keys.Shift == modifiers && System.Windows.Forms.Keys.Oemplus == key)
			{
				ZoomIn();
				return true;
			}
		}
		return base.ProcessCmdKey(ref msg, keyData);
	}

	protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
	{
		if (HasImage && (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0 && ClientRectangle.Contains(e.Location))
		{
			if (e is System.Windows.Forms.HandledMouseEventArgs handled)
			{
				handled.Handled = true;
			}
			_wheelDelta += e.Delta;
			// With a notch of 120, two deltas of 60 give one step. A delta of -200 gives -1 step
			// and keeps -80, because C# % keeps the sign.
			int steps = _wheelDelta / System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
			_wheelDelta %= System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
			if ((steps > 0 && CanZoomIn) || (steps < 0 && CanZoomOut))
			{
				// Several notches apply 1.25 per step in a single call, and SetZoom clamps the
				// result.
				SetZoom(_zoom * Math.Pow(1.25, steps), e.Location);
			}
			return;
		}
		// The remainder is dropped whenever the wheel is not zooming, so it does not carry into
		// the next Ctrl-zoom.
		_wheelDelta = 0;
		base.OnMouseWheel(e);
		Invalidate();
	}

	protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
	{
		if (HasImage)
		{
			// Bicubic filtering is used only when shrinking. At 1:1 and above, nearest neighbour
			// keeps the pixels sharp.
			e.Graphics.InterpolationMode = ((_zoom < 1.0) ? System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic : System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor);
			e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
			System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
			try
			{
				// Mirrored wrapping lets interpolation at the edges sample image pixels instead of
				// fading into transparency.
				attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
				e.Graphics.DrawImage(_image, GetImageBounds(), 0, 0, _image.Width, _image.Height, System.Drawing.GraphicsUnit.Pixel, attributes);
			}
			finally
			{
				attributes.Dispose();
			}
		}
		base.OnPaint(e);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			EndDrag();
			// The control owns the displayed image, so it is disposed together with the control.
			_image?.Dispose();
			_image = null;
		}
		base.Dispose(disposing);
	}
}
