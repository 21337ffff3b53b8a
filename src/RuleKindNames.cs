/*
 * Lazily built singleton between rule kinds 0 to 4 and resource strings, used by Rule2 and
 * RuleSet4 to parse and print kinds; the base gets 5 as its second argument, the value Rule2.Kind
 * defaults to.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class RuleKindNames : CaseInsensitiveMap<int>
{
	public static RuleKindNames Instance
	{
		get
		{
			return RuleKindNames.lazyInstance.Value;
		}
	}

	private RuleKindNames() : base(new Dictionary<int, string>(5)
    {
        {
            0,
            ResourceStrings.GetString(160180)
        },
        {
            1,
            ResourceStrings.GetString(160191)
        },
        {
            2,
            ResourceStrings.GetString(160199)
        },
        {
            3,
            ResourceStrings.GetString(160206)
        },
        {
            4,
            ResourceStrings.GetString(160244)
        }
    }, 5, null)
	{
	}

	private static readonly Lazy<RuleKindNames> lazyInstance = new Lazy<RuleKindNames>(() => new RuleKindNames());
}
