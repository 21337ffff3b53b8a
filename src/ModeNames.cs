/*
 * Lazily created singleton pairing modes 0 and 1 with resource strings; the base receives 2 as its
 * second argument, the same value ModeDocument.ModeIndex starts from.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class ModeNames : CaseInsensitiveMap<int>
{
    public static ModeNames Instance
    {
        get
        {
            return ModeNames.lazyInstance.Value;
        }
    }

    private ModeNames() : base(new Dictionary<int, string>
    {
        {
            0,
            ResourceStrings.GetString(163784)
        },
        {
            1,
            ResourceStrings.GetString(163815)
        }
    }, 2, null)
    {
    }

    private static readonly Lazy<ModeNames> lazyInstance = new Lazy<ModeNames>(() => new ModeNames());
}
