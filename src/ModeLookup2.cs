/*
 * Maps mode values 0 and 1 to two resource-string names. ModeSetting and the mode requests index
 * it both by value and by name, and Instance builds a new map on every access.
 */
using System.Collections.Generic;

internal sealed class ModeLookup2 : CaseInsensitiveMap<int>
{
    public static ModeLookup2 Instance => new ModeLookup2();

    private ModeLookup2()
        : base(new Dictionary<int, string>
        {
            { 0, ResourceStrings.GetString(144447) },
            { 1, ResourceStrings.GetString(139572) }
        }, -1, null)
    {
    }
}
