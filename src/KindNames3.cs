/*
 * Lazily built singleton map between the numbers 1 to 3 and resource strings, with 0 passed as the
 * base's second argument; Lazy creates it once, on the first read of Instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class KindNames3 : CaseInsensitiveMap<int>
{
	public static KindNames3 Instance
	{
		get
		{
			return KindNames3.lazyInstance.Value;
		}
	}

	private KindNames3() : base(new Dictionary<int, string>(3)
    {
        {
            1,
            ResourceStrings.GetString(160381)
        },
        {
            2,
            ResourceStrings.GetString(160147)
        },
        {
            3,
            ResourceStrings.GetString(160153)
        }
    }, 0, null)
	{
	}

	private static readonly Lazy<KindNames3> lazyInstance = new Lazy<KindNames3>(() => new KindNames3());
}
