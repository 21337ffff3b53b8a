// SelectorItems: the account kinds the account editor offers, kind number <-> display name.
using System.Collections.Generic;

internal sealed class SelectorItems : CaseInsensitiveMap<int>
{
    private static readonly System.Lazy<SelectorItems> instance = new System.Lazy<SelectorItems>(() => new SelectorItems());

    public static SelectorItems Instance
    {
        get { return instance.Value; }
    }

    private SelectorItems() : base(new Dictionary<int, string>
    {
        [0] = "Amazon S3",
        [1] = new ClientSession().ElementName,
        [2] = ResourceStrings.GetString(105418),
        [3] = new DefaultHandler().ElementName,
        [33] = new FallbackHandler().ElementName,
        [46] = "Amazon S3 (one region)",
        [47] = "AWS GovCloud (one region)",
        [48] = "AWS GovCloud FIPS (one region)",
    }, 0, string.Empty)
    {
    }

    /// <summary>The display names, in the order the editor lists them.</summary>
    public string[] Names
    {
        get { return Values; }
    }
}
