using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// DPI aware scaling helpers.
/// </summary>
internal static class DpiScaling
{
	private static int cachedImagesDpi;

	/// <summary>
	/// Converting font to pixel mode.
	/// </summary>
	/// <param name="font">The source font.</param>
	/// <param name="factor">The scaling factor.</param>
	public static Font ScaleFont(Font font, float factor = 1)
	{
		var size = (float)Math.Round((font.Unit == GraphicsUnit.Pixel ? font.Size : (double)font.GetHeight() * font.FontFamily.GetEmHeight(font.Style) / font.FontFamily.GetLineSpacing(font.Style)) * factor, 4);
		return
			font.Size != size || font.Unit != GraphicsUnit.Pixel ? new Font(font.FontFamily, size, font.Style, GraphicsUnit.Pixel, font.GdiCharSet, font.GdiVerticalFont) : font;
	}

	/// <summary>
	/// Convert font to pixel mode recursive.
	/// </summary>
	/// <param name="control">The source control.</param>
	public static void ScaleFontsRecursive(Control control)
	{
		var fontProperty = TypeDescriptor.GetProperties(typeof(Control))["Font"];
		if ((control is Form) || fontProperty.ShouldSerializeValue(control))
		{
			control.Font = ScaleFont(control.Font);
		}
		foreach (Control child in control.Controls)
		{
			ScaleFontsRecursive(child);
		}
	}

	/// <summary>
	/// Scaling a value to dpi.
	/// </summary>
	/// <param name="value">The source value.</param>
	/// <param name="dpi">The current dpi.</param>
	public static int ScaleValue(int value, int dpi) => (int)Math.Round(value * Math.Max(96, dpi) / 96d);

	/// <summary>
	/// Scaling a value to 96 dpi.
	/// </summary>
	/// <param name="value">The source value.</param>
	/// <param name="dpi">The current dpi.</param>
	public static int UnscaleValue(int value, int dpi) => (int)Math.Round(value * 96d / Math.Max(96, dpi));

	/// <summary>
	/// Getting the sort arrow size.
	/// </summary>
	/// <param name="size">The source size.</param>
	/// <param name="dpi">The current dpi.</param>
	public static Size GetScaledSeparatorSize(int size, int dpi)
	{
		var scaledSize = (int)Math.Round(size * Math.Max(96, dpi) / 96d, MidpointRounding.AwayFromZero);
		return new Size(scaledSize * 2 - 1, scaledSize);
	}

	/// <summary>
	/// Draws the sort arrow on the DataGridView column header.
	/// </summary>
	/// <param name="graphics">The Graphics object to paint on.</param>
	/// <param name="bounds">The bounds of the arrow.</param>
	/// <param name="up">Indicates whether the arrow points down (false) or up (true).</param>
	/// <param name="color">The color of the arow.</param>
	public static void DrawArrowGlyph(Graphics graphics, Rectangle bounds, bool up, Color color)
	{
		var center = bounds.Left + bounds.Width / 2;
		var lastRow = Math.Max(1, bounds.Height - 1);
		var width = 0;
		using var brush = new SolidBrush(color);
		for (var row = 0; row < bounds.Height; row++)
		{
			int step;
			if (up)
			{
				step = row;
			}
			else
			{
				step = bounds.Height - row - 1;
			}
			width = 1 + (int)Math.Round(((bounds.Width - 1) * step) / (double)lastRow);
			if ((width & 1) != (bounds.Width & 1))
			{
				width++;
			}
			width = Math.Min(bounds.Width, width);
			graphics.FillRectangle(brush, center - width / 2, bounds.Top + row, width, 1);
		}
	}

	/// <summary>
	/// Replaces the images in the image list with the best fitting ones and resizes it.
	/// </summary>
	/// <param name="imageList">The source image list.</param>
	/// <param name="size">The image size at 96 dpi.</param>
	/// <param name="dpi">The current dpi.</param>
	/// <param name="images">The new images.</param>
	public static void PopulateImageList(ImageList imageList, int size, int dpi, Image[][] images)
	{
		var scaledSize = ScaleValue(size, dpi);
		var selected = images.Select(candidates => FindClosestImage(candidates, scaledSize)).ToArray();
		imageList.Images.Clear();
		imageList.ImageSize = new Size(scaledSize, scaledSize);
		imageList.Images.AddRange(selected);
	}

	/// <summary>
	/// Stops the animation of a picture box and sets its size.
	/// </summary>
	/// <param name="pictureBox">The target picture box.</param>
	/// <param name="size">The size at 96 dpi.</param>
	/// <param name="dpi">The current dpi.</param>
	public static void ResizePictureBox(PictureBox pictureBox, int size, int dpi)
	{
		LoadingSpinners.StopPictureBoxAnimation(pictureBox);
		var scaledSize = ScaleValue(size, dpi);
		pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
		pictureBox.Size = new Size(scaledSize, scaledSize);
	}

	/// <summary>
	/// Sets the best fitting image and its size in a picture box.
	/// </summary>
	/// <param name="pictureBox">The target picture box.</param>
	/// <param name="size">The size at 96 dpi.</param>
	/// <param name="dpi">The current dpi.</param>
	/// <param name="images">The image array.</param>
	public static void SetPictureBoxImage(PictureBox pictureBox, int size, int dpi, Image[] images)
	{
		LoadingSpinners.StopPictureBoxAnimation(pictureBox);
		var scaledSize = ScaleValue(size, dpi);
		var image = FindClosestImage(images, scaledSize);
		pictureBox.SizeMode = (image.Width == scaledSize) && (image.Height == scaledSize) ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.Zoom;
		pictureBox.Size = new Size(scaledSize, scaledSize);
		pictureBox.Image = image;
	}

	/// <summary>
	/// Sets the size of a picture box and starts its loading animation.
	/// </summary>
	/// <param name="pictureBox">The target picture box.</param>
	/// <param name="size">The size at 96 dpi.</param>
	/// <param name="dpi">The current dpi.</param>
	public static void ResizePictureBoxFixed(PictureBox pictureBox, int size, int dpi)
	{
		var scaledSize = ScaleValue(size, dpi);
		pictureBox.Size = new Size(scaledSize, scaledSize);
		LoadingSpinners.AnimatePictureBox(pictureBox, scaledSize, AppSettings.Instance.UsesDarkTheme);
	}

	/// <summary>
	/// Gets the target image from an image array.
	/// </summary>
	/// <param name="images">The image array.</param>
	/// <param name="size">The target size.</param>
	public static Image FindClosestImage(Image[] images, int size) => images.Where(image => (image != null) && (image.Width >= size) && (image.Height >= size)).OrderBy(image => Math.Max(image.Width, image.Height)).FirstOrDefault() ?? images.Where(image => (image != null)).OrderByDescending(image => Math.Min(image.Width, image.Height)).First();

	/// <summary>
	/// Sets the image to display at run time.
	/// </summary>
	/// <param name="toolStrip">The source tool strip.</param>
	/// <param name="size">The image size at 96 dpi.</param>
	/// <param name="dpi">The current dpi.</param>
	/// <remarks>
	/// Call after changing the Dpi parameter.
	/// </remarks>
	public static void ScaleToolStripIconSize(ToolStrip toolStrip, int size, int dpi)
	{
		var scaledSize = ScaleValue(size, dpi);
		toolStrip.ImageScalingSize = new Size(scaledSize, scaledSize);
	}

	/// <summary>
	/// Custom calculating the arrow size.
	/// </summary>
	/// <param name="e">The drop down menu item.</param>
	public static void ScaleArrowRendererDpi(ToolStripArrowRenderEventArgs e)
	{
		var owner = e.Item?.Owner;
		if (owner == null)
		{
			return;
		}
		var method = typeof(ToolStripRenderer).GetMethod("GetArrowSize", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(int) }, null);
		if (method == null)
		{
			return;
		}
		if (method.Invoke(null, new object[] { ControlDpi.Of(owner) }) is Size arrowSize)
		{
			var bounds = e.ArrowRectangle;
			e.ArrowRectangle = new Rectangle(bounds.X + (bounds.Width - arrowSize.Width) / 2, bounds.Y + (bounds.Height - arrowSize.Height) / 2, arrowSize.Width, arrowSize.Height);
		}
	}

	/// <summary>
	/// Sets image to display on a Tool Strip menu item.
	/// </summary>
	/// <param name="item">The target menu item.</param>
	/// <param name="size">The image size at 96 dpi.</param>
	/// <param name="dpi">The current dpi.</param>
	/// <param name="images">The image array.</param>
	public static void ScaleToolStripItemImage(ToolStripItem item, int size, int dpi, Image[] images)
	{
		LoadingSpinners.StopToolStripItemAnimation(item);
		var scaledSize = ScaleValue(size, dpi);
		var image = FindClosestImage(images, scaledSize);
		item.Image = image;
		item.ImageScaling = image.Width == scaledSize && image.Height == scaledSize ? ToolStripItemImageScaling.None : ToolStripItemImageScaling.SizeToFit;
	}

	/// <summary>
	/// Starts the loading animation of a Tool Strip menu item at the scaled size.
	/// </summary>
	/// <param name="item">The target menu item.</param>
	/// <param name="size">The size at 96 dpi.</param>
	/// <param name="dpi">The current dpi.</param>
	public static void ScaleToolStripItemSize(ToolStripItem item, int size, int dpi)
	{
		var scaledSize = ScaleValue(size, dpi);
		LoadingSpinners.AnimateToolStripItem(item, scaledSize, AppSettings.Instance.UsesDarkTheme);
	}

	/// <summary>
	/// Displaying images from new DPI at run time.
	/// </summary>
	/// <param name="toolStrip">The tool strip.</param>
	/// <param name="size">The image size at 96 dpi.</param>
	/// <param name="dpi">The current dpi.</param>
	/// <remarks>
	/// Call after changing the Dpi parameter.
	/// </remarks>
	public static void ScaleToolStripItems(ToolStrip toolStrip, int size, int dpi)
	{
		if (toolStrip == null)
		{
			return;
		}
		if (cachedImagesDpi != dpi)
		{
			var fieldNames = new[] { "defaultImageField", "arrowImageField" };
			for (var index = 0; index < fieldNames.Length; index++)
			{
				var field = typeof(ToolStripMenuItem).GetField(fieldNames[index], BindingFlags.Static | BindingFlags.NonPublic);
				if (field != null)
				{
					var image = field.GetValue(null) as Image;
					if (image != null)
					{
						field.SetValue(null, null);
						image.Dispose();
					}
				}
			}
			cachedImagesDpi = dpi;
		}
		ScaleToolStripIconSize(toolStrip, size, dpi);
		foreach (ToolStripItem item in toolStrip.Items)
		{
			if (item is AppMenuItem menuItem && (menuItem.Images != null) && (menuItem.Images.Length != 0))
			{
				ScaleToolStripItemImage(item, size, dpi, menuItem.Images);
			}
			else if (item.Image != null)
			{
				item.ImageScaling = ToolStripItemImageScaling.SizeToFit;
			}
			if (item is ToolStripDropDownItem dropDownItem && dropDownItem.HasDropDownItems)
			{
				dropDownItem.DropDown.Opening -= OnDropDownOpening;
				dropDownItem.DropDown.Opening += OnDropDownOpening;
				ScaleToolStripItems(dropDownItem.DropDown, size, dpi);
			}
		}
	}

	/// <summary>
	/// Sets the correct opening arrow size.
	/// </summary>
	/// <param name="sender">The target drop down.</param>
	/// <param name="e">The event arguments.</param>
	private static void OnDropDownOpening(object sender, CancelEventArgs e)
	{
		var dropDown = (ToolStripDropDown)sender;
		if (!(dropDown.OwnerItem is ToolStripDropDownItem ownerItem) || ownerItem.Owner is not ToolStrip owner || ControlDpi.Of(dropDown) == ControlDpi.Of(owner))
		{
			return;
		}
		var method = typeof(ToolStripDropDownItem).GetMethod("OnDpiChangedAfterParent", BindingFlags.Instance | BindingFlags.NonPublic);
		if (method != null)
		{
			method.Invoke(ownerItem, new object[] { ControlDpi.Of(dropDown), ControlDpi.Of(owner) });
		}
		dropDown.PerformLayout();
	}
}
