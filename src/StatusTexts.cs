using System;
using System.Collections.Generic;

internal sealed class StatusTexts : CaseInsensitiveMap<int>
{
    #region Singleton

    public static StatusTexts Instance
    {
        get { return _instance.Value; }
    }

    private StatusTexts()
        : base(new Dictionary<int, string>
        {
            { 0, ResourceStrings.GetString(192711) },
            { 1, ResourceStrings.GetString(192572) },
            { 2, ResourceStrings.GetString(192614) },
            { 3, ResourceStrings.GetString(194491) }
        }, -1, null)
    {
    }

    static readonly Lazy<StatusTexts> _instance = new Lazy<StatusTexts>(() => new StatusTexts());

    #endregion Singleton

    #region Private members

    private static Dictionary<int, string> _statusTexts = new Dictionary<int, string>{
        { 0, ResourceStrings.GetString(194310) },
        { 1, ResourceStrings.GetString(194430) },
        { 2, ResourceStrings.GetString(194402) },
        { 3, ResourceStrings.GetString(194412) }
    };

    #endregion Private members

    #region Public methods

    public string GetText(int orgType)
    {
        return !_statusTexts.ContainsKey(orgType) ? ResourceStrings.GetString(194506) : _statusTexts[orgType];
    }

    #endregion Public methods
}
