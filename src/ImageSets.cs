/*
 * Exposes four fixed groups of eight resource bitmaps, each built on first access and then reused.
 * The static constructor wraps each builder of the one shared ImageSource instance in a Lazy. Each
 * public property returns that Lazy's value, so every caller gets the same array object.
 */
using System;
using System.Drawing;
using cylelin.ui.Properties;

internal static class ImageSets
{
	private static readonly Lazy<Image[]> firstImages;

	private static readonly Lazy<Image[]> secondImages;

	private static readonly Lazy<Image[]> thirdImages;

	private static readonly Lazy<Image[]> fourthImages;

	public static Image[] FirstImages => firstImages.Value;

	public static Image[] SecondImages => secondImages.Value;

	public static Image[] ThirdImages => thirdImages.Value;

	public static Image[] FourthImages => fourthImages.Value;

	static ImageSets()
	{
		// The default Lazy mode runs each builder at most once even under concurrent first access,
		// and a builder exception would be cached and rethrown on later reads.
		firstImages = new Lazy<Image[]>(ImageSource.Instance.BuildFirstImages);
		secondImages = new Lazy<Image[]>(ImageSource.Instance.BuildSecondImages);
		thirdImages = new Lazy<Image[]>(ImageSource.Instance.BuildThirdImages);
		fourthImages = new Lazy<Image[]>(ImageSource.Instance.BuildFourthImages);
	}

	[Serializable]
	private sealed class ImageSource
	{
		public static readonly ImageSource Instance = new ImageSource();

		internal Image[] BuildFirstImages()
		{
			// The Bitmap[] is returned as Image[] through array covariance, so storing a
			// non-Bitmap Image into it throws ArrayTypeMismatchException.
			return new Bitmap[]
			{
				Resources.Image103,
				Resources.Image104,
				Resources.Image105,
				Resources.Image106,
				Resources.Image107,
				Resources.Image108,
				Resources.Image109,
				Resources.Image110
			};
		}

		internal Image[] BuildSecondImages()
		{
			// Index 0 is Image082, not the lowest-numbered resource, because this set lists 082 to
			// 086 before 079 to 081.
			return new Bitmap[]
			{
				Resources.Image082,
				Resources.Image083,
				Resources.Image084,
				Resources.Image085,
				Resources.Image086,
				Resources.Image079,
				Resources.Image080,
				Resources.Image081
			};
		}

		internal Image[] BuildThirdImages()
		{
			return new Bitmap[]
			{
				Resources.Image090,
				Resources.Image091,
				Resources.Image092,
				Resources.Image093,
				Resources.Image094,
				Resources.Image087,
				Resources.Image088,
				Resources.Image089
			};
		}

		internal Image[] BuildFourthImages()
		{
			return new Bitmap[]
			{
				Resources.Image098,
				Resources.Image099,
				Resources.Image100,
				Resources.Image101,
				Resources.Image102,
				Resources.Image095,
				Resources.Image096,
				Resources.Image097
			};
		}
	}
}
