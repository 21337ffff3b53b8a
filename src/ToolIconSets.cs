/*
 * Supplies six fixed sets of tool images from the project resources, each loaded only when first
 * read. The nested loader has one method per set that builds a new array in a set order. The
 * static constructor wraps each method in a Lazy, and the matching public property returns its
 * value, so every later read yields the same shared array. Five sets hold eight images while the
 * fifth holds fifteen, so callers must not assume one length for all sets.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;

internal static class ToolIconSets
{
	[Serializable]
	private sealed class ToolSetLoader
	{
		public static readonly ToolSetLoader Instance = new ToolSetLoader();

		internal Image[] LoadFirstIcons()
		{
			// As in the other sets, the Bitmap[] is handed out as Image[], so writing an Image
			// that is not a Bitmap into it throws ArrayTypeMismatchException.
			Bitmap[] array = new Bitmap[8]
			{
				Resources.Bitmap028,
				Resources.Bitmap029,
				Resources.Bitmap030,
				Resources.Bitmap031,
				Resources.Bitmap032,
				Resources.Bitmap033,
				Resources.Bitmap034,
				Resources.Bitmap035
			};
			return array;
		}

		internal Image[] LoadSecondIcons()
		{
			Bitmap[] array = new Bitmap[8]
			{
				Resources.Bitmap012,
				Resources.Bitmap013,
				Resources.Bitmap014,
				Resources.Bitmap015,
				Resources.Bitmap016,
				Resources.Bitmap017,
				Resources.Bitmap018,
				Resources.Bitmap019
			};
			return array;
		}

		internal Image[] LoadThirdIcons()
		{
			Bitmap[] array = new Bitmap[8]
			{
				Resources.Bitmap036,
				Resources.Bitmap037,
				Resources.Bitmap038,
				Resources.Bitmap039,
				Resources.Bitmap040,
				Resources.Bitmap041,
				Resources.Bitmap042,
				Resources.Bitmap043
			};
			return array;
		}

		internal Image[] LoadFourthIcons()
		{
			Bitmap[] array = new Bitmap[8]
			{
				Resources.Bitmap020,
				Resources.Bitmap021,
				Resources.Bitmap022,
				Resources.Bitmap023,
				Resources.Bitmap024,
				Resources.Bitmap025,
				Resources.Bitmap026,
				Resources.Bitmap027
			};
			return array;
		}

		internal Image[] LoadFifthIcons()
		{
			// Slot 0 and slots 12 to 14 come from the ImageNNN resources, and slots 1 to 11 come
			// from Bitmap001 to Bitmap011, so valid indices run from 0 to 14.
			Bitmap[] array = new Bitmap[15]
			{
				Resources.Image196,
				Resources.Bitmap001,
				Resources.Bitmap002,
				Resources.Bitmap003,
				Resources.Bitmap004,
				Resources.Bitmap005,
				Resources.Bitmap006,
				Resources.Bitmap007,
				Resources.Bitmap008,
				Resources.Bitmap009,
				Resources.Bitmap010,
				Resources.Bitmap011,
				Resources.Image193,
				Resources.Image194,
				Resources.Image195
			};
			return array;
		}

		internal Image[] LoadSixthIcons()
		{
			Bitmap[] array = new Bitmap[8]
			{
				Resources.Image185,
				Resources.Image186,
				Resources.Image187,
				Resources.Image188,
				Resources.Image189,
				Resources.Image190,
				Resources.Image191,
				Resources.Image192
			};
			return array;
		}
	}

	private static readonly Lazy<Image[]> firstIcons;

	private static readonly Lazy<Image[]> secondIcons;

	private static readonly Lazy<Image[]> thirdIcons;

	private static readonly Lazy<Image[]> fourthIcons;

	private static readonly Lazy<Image[]> fifthIcons;

	private static readonly Lazy<Image[]> sixthIcons;

	public static Image[] FirstIcons => firstIcons.Value;

	public static Image[] SecondIcons => secondIcons.Value;

	public static Image[] ThirdIcons => thirdIcons.Value;

	public static Image[] FourthIcons => fourthIcons.Value;

	public static Image[] FifthIcons => fifthIcons.Value;

	public static Image[] SixthIcons => sixthIcons.Value;

	/// <summary>
	/// Each Lazy uses the default thread-safe mode, so a loader runs at most once per set. If a
	/// loader throws, the exception is cached and rethrown on every later read of that set.
	/// </summary>
	static ToolIconSets()
	{
		firstIcons = new Lazy<Image[]>(ToolSetLoader.Instance.LoadFirstIcons);
		secondIcons = new Lazy<Image[]>(ToolSetLoader.Instance.LoadSecondIcons);
		thirdIcons = new Lazy<Image[]>(ToolSetLoader.Instance.LoadThirdIcons);
		fourthIcons = new Lazy<Image[]>(ToolSetLoader.Instance.LoadFourthIcons);
		fifthIcons = new Lazy<Image[]>(ToolSetLoader.Instance.LoadFifthIcons);
		sixthIcons = new Lazy<Image[]>(ToolSetLoader.Instance.LoadSixthIcons);
	}
}
