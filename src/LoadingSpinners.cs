/*
 * Draws spinner animations and plays them on WinForms PictureBoxes and ToolStripItems. Frames are
 * rendered once for each diameter and style pair, then cached in a static dictionary and shared by
 * every control that asks for the same pair. Each control gets one animator, held in a weak table
 * keyed by the control. The animator's WinForms timer cycles the frames and stops while the
 * control cannot be shown. The Animate methods create or reuse that animator and restart it with
 * new frames, and the Stop methods dispose it and unhook its events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal static class LoadingSpinners
{
	/// <summary>
	/// Holds the frame array and the current index and advances them on each timer tick. Subclasses
	/// decide when animation is possible and how a frame is displayed.
	/// </summary>
	private abstract class FrameAnimator : IDisposable
	{
		private readonly Timer timer;

		private Image[] frames;

		private int frame;

		protected abstract bool CanAnimate { get; }

		protected FrameAnimator()
		{
			timer = new Timer();
			timer.Tick += Timer_Tick;
		}

		/// <summary>
		/// The frames array must be non-empty, because its length is used as a modulo divisor.
		/// </summary>
		public void Start(Image[] frames, int interval)
		{
			this.frames = frames;
			frame %= frames.Length;
			// The current frame is shown at once, even when UpdateTimer leaves the timer stopped.
			ShowFrame(frames[frame]);
			timer.Interval = interval;
			UpdateTimer();
		}

		protected void UpdateTimer()
		{
			if (frames == null || !CanAnimate)
			{
				timer.Stop();
			}
			else
			{
				timer.Start();
			}
		}

		public virtual void Dispose()
		{
			timer.Dispose();
		}

		private void Timer_Tick(object sender, EventArgs e)
		{
			// If the control became unusable between events, the tick stops the timer instead of
			// stepping the frame.
			if (!CanAnimate)
			{
				UpdateTimer();
				return;
			}
			frame = (frame + 1) % frames.Length;
			ShowFrame(frames[frame]);
		}

		protected abstract void ShowFrame(Image frame);
	}

	private class PictureBoxAnimator : FrameAnimator
	{
		private readonly PictureBox pictureBox;

		protected override bool CanAnimate
		{
			get
			{
				// Animation needs a live, created handle and a visible PictureBox.
				if (!pictureBox.IsDisposed && pictureBox.IsHandleCreated)
				{
					return pictureBox.Visible;
				}
				return false;
			}
		}

		public PictureBoxAnimator(PictureBox pictureBox)
		{
			this.pictureBox = pictureBox;
			pictureBox.Disposed += PictureBox_Disposed;
			// Handle creation, visibility changes and handle destruction all share one handler, so
			// the timer restarts once a handle exists and stops when it goes away.
			pictureBox.HandleCreated += PictureBox_VisibilityChanged;
			pictureBox.VisibleChanged += PictureBox_VisibilityChanged;
			pictureBox.HandleDestroyed += PictureBox_VisibilityChanged;
		}

		protected override void ShowFrame(Image frame)
		{
			// Normal mode draws the bitmap at its own pixel size, without stretching.
			pictureBox.SizeMode = PictureBoxSizeMode.Normal;
			pictureBox.Image = frame;
		}

		private void PictureBox_VisibilityChanged(object sender, EventArgs e)
		{
			UpdateTimer();
		}

		private void PictureBox_Disposed(object sender, EventArgs e)
		{
			Dispose();
		}

		public override void Dispose()
		{
			pictureBox.VisibleChanged -= PictureBox_VisibilityChanged;
			pictureBox.HandleDestroyed -= PictureBox_VisibilityChanged;
			pictureBox.Disposed -= PictureBox_Disposed;
			pictureBox.HandleCreated -= PictureBox_VisibilityChanged;
			base.Dispose();
		}
	}

	private class ToolStripItemAnimator : FrameAnimator
	{
		private readonly ToolStripItem item;

		/// <summary>
		/// The current owner is remembered so its VisibleChanged handler can be removed when the
		/// item moves to another ToolStrip.
		/// </summary>
		private ToolStrip owner;

		protected override bool CanAnimate
		{
			get
			{
				// Animation needs a live, visible owning ToolStrip and an available item.
				if (!item.IsDisposed && item.Owner != null && !item.Owner.IsDisposed)
				{
					if (item.Owner.Visible)
					{
						return item.Available;
					}
					return false;
				}
				return false;
			}
		}

		public ToolStripItemAnimator(ToolStripItem item)
		{
			this.item = item;
			item.OwnerChanged += Item_OwnerChanged;
			item.Disposed += Item_Disposed;
			SetOwner(item.Owner);
			item.AvailableChanged += Item_AvailableChanged;
		}

		protected override void ShowFrame(Image frame)
		{
			item.ImageScaling = ToolStripItemImageScaling.None;
			item.Image = frame;
			// Forces a repaint so the new image appears.
			item.Invalidate();
		}

		private void Item_AvailableChanged(object sender, EventArgs e)
		{
			UpdateTimer();
		}

		private void Item_OwnerChanged(object sender, EventArgs e)
		{
			SetOwner(item.Owner);
			UpdateTimer();
		}

		private void Item_Disposed(object sender, EventArgs e)
		{
			Dispose();
		}

		/// <summary>
		/// Moves the VisibleChanged subscription from the old owner to the new one. Passing null
		/// only unsubscribes.
		/// </summary>
		private void SetOwner(ToolStrip newOwner)
		{
			if (owner != null)
			{
				owner.VisibleChanged -= Item_AvailableChanged;
			}
			owner = newOwner;
			if (owner != null)
			{
				owner.VisibleChanged += Item_AvailableChanged;
			}
		}

		public override void Dispose()
		{
			SetOwner(null);
			item.AvailableChanged -= Item_AvailableChanged;
			item.Disposed -= Item_Disposed;
			item.OwnerChanged -= Item_OwnerChanged;
			base.Dispose();
		}
	}

	private static readonly Dictionary<int, Image[]> frameCacheByColorVariant = new Dictionary<int, Image[]>();

	/// <summary>
	/// The weak tables do not keep controls alive. A collected control drops its animator entry.
	/// </summary>
	private static readonly ConditionalWeakTable<PictureBox, PictureBoxAnimator> pictureBoxAnimators = new ConditionalWeakTable<PictureBox, PictureBoxAnimator>();

	private static readonly ConditionalWeakTable<ToolStripItem, ToolStripItemAnimator> toolStripItemAnimators = new ConditionalWeakTable<ToolStripItem, ToolStripItemAnimator>();

	public static void AnimatePictureBox(PictureBox pictureBox, int diameter, bool fullSpinner)
	{
		// The arc style ticks every 42 ms and the dot style every 50 ms.
		pictureBoxAnimators.GetValue(pictureBox, (PictureBox argument) => new PictureBoxAnimator(argument)).Start(GetFramesOrCreate(diameter, fullSpinner), fullSpinner ? 42 : 50);
	}

	public static void AnimateToolStripItem(ToolStripItem toolStripItem, int diameter, bool fullSpinner)
	{
		toolStripItemAnimators.GetValue(toolStripItem, (ToolStripItem argument) => new ToolStripItemAnimator(argument)).Start(GetFramesOrCreate(diameter, fullSpinner), fullSpinner ? 42 : 50);
	}

	public static void StopPictureBoxAnimation(PictureBox pictureBox)
	{
		if (pictureBoxAnimators.TryGetValue(pictureBox, out var value))
		{
			value.Dispose();
			pictureBoxAnimators.Remove(pictureBox);
		}
	}

	public static void StopToolStripItemAnimation(ToolStripItem toolStripItem)
	{
		if (toolStripItemAnimators.TryGetValue(toolStripItem, out var value))
		{
			value.Dispose();
			toolStripItemAnimators.Remove(toolStripItem);
		}
	}

	private static Image[] GetFramesOrCreate(int diameter, bool fullSpinner)
	{
		// The key packs diameter and style, so diameter 16 gives 33 for the arc style and 32 for
		// dots. Distinct pairs get distinct keys.
		int key = diameter * 2 + (fullSpinner ? 1 : 0);
		if (frameCacheByColorVariant.TryGetValue(key, out var value))
		{
			return value;
		}
		// The arc style uses 24 frames and the dot style uses 8.
		value = new Image[fullSpinner ? 24 : 8];
		for (int i = 0; i < value.Length; i++)
		{
			value[i] = CreateFrame(diameter, fullSpinner, i);
		}
		frameCacheByColorVariant.Add(key, value);
		return value;
	}

	private static Image CreateFrame(int diameter, bool fullSpinner, int frame)
	{
		Bitmap bitmap = new Bitmap(diameter, diameter);
		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			if (fullSpinner)
			{
				DrawArcSpinnerFrame(graphics, diameter, frame);
			}
			else
			{
				DrawDotSpinnerFrame(graphics, diameter, frame);
			}
		}
		return bitmap;
	}

	private static void DrawDotSpinnerFrame(Graphics graphics, int diameter, int activeDot)
	{
		// num is the bitmap centre, num2 is the ring radius, and val is the dot size, which is
		// never below 2 pixels.
		float num = ((float)diameter - 1f) / 2f;
		float num2 = (float)diameter * 0.34f;
		float val = Math.Max(2f, (float)diameter * 0.18f);
		for (int i = 0; i < 8; i++)
		{
			// Counts how many steps dot i trails the active dot. For activeDot 2, dot 2 gets 0 and
			// alpha 255. Dot 1 gets 7, giving 255 - 203 = 52, which is clamped to 55.
			int num3 = (i - activeDot + 8) % 8;
			// Dot 0 sits at the top of the ring, and each later dot is placed 45 degrees further
			// on.
			double num4 = -Math.PI / 2.0 + (double)i * Math.PI * 2.0 / 8.0;
			float num5 = num + (float)Math.Cos(num4) * num2 - val / 2f;
			float num6 = num + (float)Math.Sin(num4) * num2 - val / 2f;
			int num7 = Math.Max(55, 255 - num3 * 29);
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(num7, 72, 139, 246)))
			{
				graphics.FillEllipse(brush, num5, num6, val, val);
			}
			// A smaller inner highlight, 44% of the dot size, with its alpha capped at 210.
			float num8 = val * 0.44f;
			using SolidBrush brush2 = new SolidBrush(Color.FromArgb(Math.Min(210, num7), 188, 215, 255));
			graphics.FillEllipse(brush2, num5 + (val - num8) / 2f, num6 + (val - num8) / 2f, num8, num8);
		}
	}

	private static void DrawArcSpinnerFrame(Graphics graphics, int diameter, int frame)
	{
		float num = ((float)diameter - 1f) / 2f;
		float num2 = Math.Max(1.4f, (float)diameter * 0.12f);
		float sweepAngle = 3f;
		float num3 = (float)diameter * 0.31f;
		RectangleF rect = new RectangleF(num - num3, num - num3, num3 * 2f, num3 * 2f);
		// 120 segments of 3 degrees make a full circle, starting at the top.
		for (int i = 0; i < 120; i++)
		{
			// The bright head moves 120 / 24 = 5 segments, or 15 degrees, per frame.
			int num4 = frame * 120 / 24;
			int num5 = (i - num4 + 120) % 120;
			// Alpha fades linearly from 235 at the head to 40 at 119 segments behind it: 235 - 119
			// * 195 / 119 = 40.
			int val = Math.Max(40, (int)Math.Round(235.0 - (double)num5 * 195.0 / 119.0));
			float startAngle = -90f + (float)i * sweepAngle;
			using Pen pen = new Pen(Color.FromArgb(val, 220, 220, 220), num2);
			// Each arc spans 3.3 degrees, so it overlaps the start of the next segment by 0.3
			// degrees.
			graphics.DrawArc(pen, rect, startAngle, sweepAngle * 1.1f);
		}
	}
}
