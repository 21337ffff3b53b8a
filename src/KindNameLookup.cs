/*
 * Holds one lazily built, shared map from the condition kind codes 0 to 4, the same codes
 * Condition.FromXml switches on, to resource-string names. Lazy builds it once, even when several
 * threads ask first.
 */
using System;
using System.Collections.Generic;

internal sealed class KindNameLookup : CaseInsensitiveMap<int>
{
    public static KindNameLookup Instance
    {
        get
        {
            return lazyInstance.Value;
        }
    }

    static readonly Lazy<KindNameLookup> lazyInstance = new Lazy<KindNameLookup>(() => new KindNameLookup());
    KindNameLookup() : base(new Dictionary<int, string>
    {
        {
            0, ResourceStrings.GetString(106163)
        }
        ,
        {
            1, ResourceStrings.GetString(101025)
        }
        ,
        {
            2, ResourceStrings.GetString(101079)
        }
        ,
        {
            3, ResourceStrings.GetString(101063)
        }
        ,
        {
            4, ResourceStrings.GetString(101109)
        }
    }

   , -1, null)
    {
    }
}
