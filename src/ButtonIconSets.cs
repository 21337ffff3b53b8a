/*
 * Supplies four fixed sets of eight button images from the project resources, each built only when
 * first read. The nested loader has one method per set that fills a new array in a set order. The
 * static constructor wraps each method in a Lazy, and each public property returns that Lazy's
 * value, so every caller gets the same array instance once it is built.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;

internal static class ButtonIconSets
{
	[Serializable]
	private sealed class ButtonSetLoader
	{
		public static readonly ButtonSetLoader Instance = new ButtonSetLoader();

		internal Image[] LoadFirstIcons()
		{
			// The array is built as Bitmap[] but returned as Image[], so storing an Image that is
			// not a Bitmap into the shared array throws ArrayTypeMismatchException.
			Bitmap[] array = new Bitmap[8]
			{
				Resources.ResourceImage105,
				Resources.ResourceImage106,
				Resources.ResourceImage107,
				Resources.ResourceImage108,
				Resources.ResourceImage109,
				Resources.ResourceImage110,
				Resources.ResourceImage111,
				Resources.ResourceImage112
			};
			return array;
		}

		internal Image[] LoadSecondIcons()
		{
			// Slot order is not a numeric sort of the resource names: index 0 holds
			// ResourceImage084 and index 5 holds ResourceImage081, and callers that index by
			// position depend on this order.
			Bitmap[] array = new Bitmap[8]
			{
				Resources.ResourceImage084,
				Resources.ResourceImage085,
				Resources.ResourceImage086,
				Resources.ResourceImage087,
				Resources.ResourceImage088,
				Resources.ResourceImage081,
				Resources.ResourceImage082,
				Resources.ResourceImage083
			};
			return array;
		}

		internal Image[] LoadThirdIcons()
		{
			Bitmap[] array = new Bitmap[8]
			{
				Resources.ResourceImage100,
				Resources.ResourceImage101,
				Resources.ResourceImage102,
				Resources.ResourceImage103,
				Resources.ResourceImage104,
				Resources.ResourceImage097,
				Resources.ResourceImage098,
				Resources.ResourceImage099
			};
			return array;
		}

		internal Image[] LoadFourthIcons()
		{
			Bitmap[] array = new Bitmap[8]
			{
				Resources.ResourceImage092,
				Resources.ResourceImage093,
				Resources.ResourceImage094,
				Resources.ResourceImage095,
				Resources.ResourceImage096,
				Resources.ResourceImage089,
				Resources.ResourceImage090,
				Resources.ResourceImage091
			};
			return array;
		}
	}

	private static readonly Lazy<Image[]> firstIcons;

	private static readonly Lazy<Image[]> secondIcons;

	private static readonly Lazy<Image[]> thirdIcons;

	private static readonly Lazy<Image[]> fourthIcons;

	public static Image[] FirstIcons => firstIcons.Value;

	public static Image[] SecondIcons => secondIcons.Value;

	public static Image[] ThirdIcons => thirdIcons.Value;

	public static Image[] FourthIcons => fourthIcons.Value;

	/// <summary>
	/// Each Lazy uses the default thread-safe mode, so each loader runs at most once even when
	/// several threads read a set for the first time together.
	/// </summary>
	static ButtonIconSets()
	{
		firstIcons = new Lazy<Image[]>(ButtonSetLoader.Instance.LoadFirstIcons);
		secondIcons = new Lazy<Image[]>(ButtonSetLoader.Instance.LoadSecondIcons);
		thirdIcons = new Lazy<Image[]>(ButtonSetLoader.Instance.LoadThirdIcons);
		fourthIcons = new Lazy<Image[]>(ButtonSetLoader.Instance.LoadFourthIcons);
	}
}
