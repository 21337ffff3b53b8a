using System;
using System.Drawing;
using cylelin.ui.Properties;

/// <summary>
/// Serves icon arrays and accent colors that depend on AppSettings.Instance.UsesDarkTheme. Each
/// getter reads the setting again on every access, so a theme change shows at the next read and
/// nothing is rebuilt.
/// </summary>
internal static class ThemeAssets
{
	/// <summary>
	/// Each Lazy holds an eight-image array that is built on its first Value. The "Compact" fields
	/// are the ones returned when the dark theme is on.
	/// </summary>
	private static readonly Lazy<Image[]> firstIcons;
	private static readonly Lazy<Image[]> firstIconsCompact;
	private static readonly Lazy<Image[]> secondIcons;
	private static readonly Lazy<Image[]> secondIconsCompact;
	private static readonly Lazy<Image[]> thirdIcons;
	private static readonly Lazy<Image[]> thirdIconsCompact;

	/// <summary>
	/// Returns the same cached array instance each time for a given theme, so changing an element
	/// changes it for every caller.
	/// </summary>
	public static Image[] FirstIcons
	{
		get
		{
			if (!AppSettings.Instance.UsesDarkTheme)
			{
				return firstIcons.Value;
			}
			else
			{
				return firstIconsCompact.Value;
			}
		}
	}

	public static Image[] SecondIcons
	{
		get
		{
			if (!AppSettings.Instance.UsesDarkTheme)
			{
				return secondIcons.Value;
			}
			return secondIconsCompact.Value;
		}
	}

	public static Image[] ThirdIcons
	{
		get
		{
			if (!AppSettings.Instance.UsesDarkTheme)
			{
				return thirdIcons.Value;
			}
			return thirdIconsCompact.Value;
		}
	}

	/// <summary>
	/// FromArgb with three arguments gives a fully opaque color (alpha 255).
	/// </summary>
	public static Color PrimaryColor
	{
		get
		{
			if (!AppSettings.Instance.UsesDarkTheme)
			{
				return Color.FromArgb(255, 145, 0);
			}
			return Color.FromArgb(227, 179, 65);
		}
	}

	public static Color SecondaryColor
	{
		get
		{
			if (!AppSettings.Instance.UsesDarkTheme)
			{
				return Color.FromArgb(210, 90, 74);
			}
			return Color.FromArgb(240, 127, 116);
		}
	}

	/// <summary>
	/// Only the factories are created here. No resource loads until a property is first read under
	/// the matching theme, and the default Lazy mode runs each factory once even with concurrent
	/// readers.
	/// </summary>
	static ThemeAssets()
	{
		firstIcons = new Lazy<Image[]>(() => new[]
		{
			Resources.yp,
			Resources.yq,
			Resources.yr,
			Resources.ys,
			Resources.yt,
			Resources.yu,
			Resources.yv,
			Resources.yw
		});
		firstIconsCompact = new Lazy<Image[]>(() => new[]
		{
			Resources.yx,
			Resources.yy,
			Resources.yz,
			Resources.za,
			Resources.zb,
			Resources.zc,
			Resources.zd,
			Resources.ze
		});
		secondIcons = new Lazy<Image[]>(() => new[]
		{
			Resources.zf,
			Resources.zg,
			Resources.zh,
			Resources.zi,
			Resources.zj,
			Resources.zk,
			Resources.zl,
			Resources.zm
		});
		secondIconsCompact = new Lazy<Image[]>(() => new[]
		{
			Resources.zn,
			Resources.zo,
			Resources.zp,
			Resources.zq,
			Resources.zr,
			Resources.zs,
			Resources.zt,
			Resources.zu
		});
		thirdIcons = new Lazy<Image[]>(() => new[]
		{
			Resources.xz,
			Resources.ya,
			Resources.yb,
			Resources.yc,
			Resources.yd,
			Resources.ye,
			Resources.yf,
			Resources.yg
		});
		thirdIconsCompact = new Lazy<Image[]>(() => new[]
		{
			Resources.yh,
			Resources.yi,
			Resources.yj,
			Resources.yk,
			Resources.yl,
			Resources.ym,
			Resources.yn,
			Resources.yo
		});
	}
}
