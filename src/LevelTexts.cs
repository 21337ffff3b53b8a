using System;
using System.Collections.Generic;

internal sealed class LevelTexts : CaseInsensitiveMap<int>
{
    #region Singleton

    public static LevelTexts Instance
    {
        get { return _instance.Value; }
    }

    private LevelTexts()
        : base(new Dictionary<int, string>
        {
            { 0, ResourceStrings.GetString(194205) },
            { 1, ResourceStrings.GetString(194225) }
        }, -1, null)
    {
    }

    static readonly Lazy<LevelTexts> _instance = new Lazy<LevelTexts>(() => new LevelTexts());

    #endregion Singleton
}
