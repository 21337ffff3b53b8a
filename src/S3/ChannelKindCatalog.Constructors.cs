// ChannelKindCatalog's constructors: the storage class names of an account (display name <-> Category), and the serializer's (API name <-> Category).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

internal sealed partial class ChannelKindCatalog
{
    // In a holder class: the other part's static catalogs are built by the constructor before this part's static fields are set.
    private static Dictionary<string, string> DisplayNames => DisplayNameTable.Names;

    private static class DisplayNameTable
    {
        internal static readonly Dictionary<string, string> Names = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase)
        {
            { "STANDARD", "Standard" },
            { "REDUCED_REDUNDANCY", "Reduced Redundancy" },
            { "STANDARD_IA", "Standard-IA" },
            { "ONEZONE_IA", "One Zone-IA" },
            { "INTELLIGENT_TIERING", "Intelligent-Tiering" },
            { "GLACIER", "Glacier Flexible Retrieval" },
            { "GLACIER_IR", "Glacier Instant Retrieval" },
            { "DEEP_ARCHIVE", "Glacier Deep Archive" },
            { "OUTPOSTS", "Outposts" },
            { "EXPRESS_ONEZONE", "Express One Zone" },
            { "SNOW", "Snow" }
        };
    }

    private ChannelKindCatalog(ConfigItem3 entry)
        : base(Category.AllValues.Distinct().ToDictionary(kind => kind, kind => DisplayName(kind.Text)), Category.Default, null)
    {
        this._entry = entry;
        this.ignoreCase = true;
    }

    private static string DisplayName(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        string name;
        if (DisplayNames.TryGetValue(text, out name))
        {
            return name;
        }
        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.Replace('_', ' ').ToLowerInvariant());
    }

    private partial class ChannelKindSerializer
    {
        public ChannelKindSerializer()
            : base(Category.AllValues.Distinct().ToDictionary(kind => kind, kind => kind.Text), Category.Default, null)
        {
            this.ignoreCase = true;
        }
    }
}
