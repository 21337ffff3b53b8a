using System;
using System.Collections.Generic;

internal sealed class MessageTexts : CaseInsensitiveMap<int>
{
    #region Singleton

    public static MessageTexts Instance
    {
        get { return _instance.Value; }
    }

    private MessageTexts()
        : base(new Dictionary<int, string>
        {
            { 0, ResourceStrings.GetString(190059) },
            { 1, ResourceStrings.GetString(189855) },
            { 2, ResourceStrings.GetString(189828) },
            { 3, ResourceStrings.GetString(189927) },
            { 4, ResourceStrings.GetString(189712) },
            { 5, ResourceStrings.GetString(189752) }
        }, 6, null)
    {
    }

    static readonly Lazy<MessageTexts> _instance = new Lazy<MessageTexts>(() => new MessageTexts());

    #endregion Singleton
}
