/*
 * Lazily built singleton pairing scope levels 1 to 3 with resource names; Scope uses it to turn a
 * name into its Level, and the three Scope subclasses use it to get their preset names.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ScopeNames : CaseInsensitiveMap<int>
{
	public static ScopeNames Instance
	{
		get
		{
			return ScopeNames.lazyInstance.Value;
		}
	}

	private ScopeNames() : base(new Dictionary<int, string>(3)
    {
        {
            1,
            ResourceStrings.GetString(160447)
        },
        {
            2,
            ResourceStrings.GetString(160491)
        },
        {
            3,
            ResourceStrings.GetString(160315)
        }
    }, 0, null)
	{
	}

	private static readonly Lazy<ScopeNames> lazyInstance = new Lazy<ScopeNames>(() => new ScopeNames());
}
