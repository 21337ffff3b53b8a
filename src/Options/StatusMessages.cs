// StatusMessages: the part sizes of multipart transfers offered by the Options dialog (AppSettings.LogLevel holds the key).
using System;
using System.Collections.Generic;

internal sealed class StatusMessages : CaseInsensitiveMap<int>
{
    public static StatusMessages Instance => Subject.Value;

    private StatusMessages() : base(new Dictionary<int, string> { { 0, "5 MB" }, { 1, "8 MB" }, { 2, "16 MB" }, { 3, "32 MB" }, { 4, "64 MB" }, { 5, "128 MB" } }, 1, null)
    {
    }

    private static readonly Lazy<StatusMessages> Subject = new Lazy<StatusMessages>(() => new StatusMessages());
}
