using System.Collections.Generic;

internal sealed class ModeNames2 : CaseInsensitiveMap<int>
{
    public static ModeNames2 Instance
    {
        get
        {
            return new ModeNames2();
        }
    }

    private ModeNames2() : base(new Dictionary<int, string>()
    {
        { 0, ResourceStrings.GetString(138253) },
        { 1, ResourceStrings.GetString(131978) }
    }, -1, null)
    {
    }
}
