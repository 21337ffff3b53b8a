/*
 * Holds nine fixed sequences of bundled bitmaps, eight images each, exposed as Image arrays. Each
 * array is built by a Lazy on the first read of its property, so no set's resources are loaded
 * until that set is asked for, and every later read returns the same array instance. Because the
 * instances are shared, a caller that writes into an array changes it for every other caller.
 */
using cylelin.ui.Properties;
using System;
using System.Drawing;

internal static class ImageSets4
{
	/// <summary>
	/// Uses the default Lazy mode, which is thread-safe, so concurrent first reads still build the
	/// array only once.
	/// </summary>
	public static Image[] FirstSet
	{
		get => ImageSets4.firstSet.Value;
	}

	public static Image[] SecondSet
	{
		get => ImageSets4.secondSet.Value;
	}

	public static Image[] ThirdSet
	{
		get => ImageSets4.thirdSet.Value;
	}

	public static Image[] FourthSet
	{
		get => ImageSets4.fourthSet.Value;
	}

	public static Image[] FifthSet
	{
		get => ImageSets4.fifthSet.Value;
	}

	public static Image[] SixthSet
	{
		get => ImageSets4.sixthSet.Value;
	}

	public static Image[] SeventhSet
	{
		get => ImageSets4.seventhSet.Value;
	}

	public static Image[] EighthSet
	{
		get => ImageSets4.eighthSet.Value;
	}

	public static Image[] NinthSet
	{
		get => ImageSets4.ninthSet.Value;
	}

	/// <summary>
	/// The arrays are created as Bitmap[] and returned as Image[] through array covariance, so
	/// storing an Image that is not a Bitmap into one throws ArrayTypeMismatchException.
	/// </summary>
	private static readonly Lazy<Image[]> firstSet = new Lazy<Image[]>(() => new Bitmap[]
	{
		Resources.Image0443,
		Resources.Image0453,
		Resources.Image0463,
		Resources.Image0473,
		Resources.Image0483,
		Resources.Image0412,
		Resources.Image0422,
		Resources.Image0432
	});

	private static readonly Lazy<Image[]> secondSet = new Lazy<Image[]>(() => new Bitmap[]
	{
		Resources.Image0493,
		Resources.Image0503,
		Resources.Image0513,
		Resources.Image0523,
		Resources.Image0533,
		Resources.Image0543,
		Resources.Image0553,
		Resources.Image0563
	});

	private static readonly Lazy<Image[]> thirdSet = new Lazy<Image[]>(() => new Bitmap[]
	{
		Resources.Image127,
		Resources.Image128,
		Resources.Image129,
		Resources.Image130,
		Resources.Image131,
		Resources.Image132,
		Resources.Image133,
		Resources.Image134
	});

	private static readonly Lazy<Image[]> fourthSet = new Lazy<Image[]>(() => new Bitmap[]
	{
		Resources.Image0012,
		Resources.Image0022,
		Resources.Image0033,
		Resources.Image0043,
		Resources.Image0053,
		Resources.Image0063,
		Resources.Image0073,
		Resources.Image0083
	});

	private static readonly Lazy<Image[]> fifthSet = new Lazy<Image[]>(() => new Bitmap[]
	{
		Resources.Image0332,
		Resources.Image0342,
		Resources.Image0352,
		Resources.Image0362,
		Resources.Image0372,
		Resources.Image0382,
		Resources.Image0392,
		Resources.Image0402
	});

	/// <summary>
	/// Index 3 of this set is the DefaultBitmap resource rather than a numbered image like the
	/// other seven entries.
	/// </summary>
	private static readonly Lazy<Image[]> sixthSet = new Lazy<Image[]>(() => new Bitmap[]
	{
		Resources.Image0573,
		Resources.Image0583,
		Resources.Image0593,
		Resources.DefaultBitmap,
		Resources.Image0613,
		Resources.Image0623,
		Resources.Image0633,
		Resources.Image0643
	});

	private static readonly Lazy<Image[]> seventhSet = new Lazy<Image[]>(() => new Bitmap[]
	{
		Resources.Image0123,
		Resources.Image0133,
		Resources.Image0143,
		Resources.Image0153,
		Resources.Image0163,
		Resources.Image0093,
		Resources.Image0103,
		Resources.Image0113
	});

	private static readonly Lazy<Image[]> eighthSet = new Lazy<Image[]>(() => new Bitmap[]
	{
		Resources.Image0203,
		Resources.Image0213,
		Resources.Image0223,
		Resources.Image0233,
		Resources.Image024,
		Resources.Image0173,
		Resources.Image0183,
		Resources.Image0193
	});

	/// <summary>
	/// Positions 0 to 7 in each set follow the listed order exactly, so any code that indexes into
	/// a set relies on that order staying fixed.
	/// </summary>
	private static readonly Lazy<Image[]> ninthSet = new Lazy<Image[]>(() => new Bitmap[]
	{
		Resources.Image0282,
		Resources.Image0292,
		Resources.Image0302,
		Resources.Image0312,
		Resources.Image0322,
		Resources.Image025,
		Resources.Image026,
		Resources.Image027
	});
}
