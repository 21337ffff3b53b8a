// StatusCatalog: the ways a compression rule (SettingsDialog7, ResponseState.Code) processes a file: 0 compressed while it is uploaded, 1 compressed into a temporary copy first.
using System;
using System.Collections.Generic;

internal sealed class StatusCatalog : CaseInsensitiveMap<int>
{
    public static StatusCatalog Instance => instance.Value;

    private StatusCatalog() : base(new Dictionary<int, string> { { 0, "Compress while uploading" }, { 1, "Compress into a temporary file" } }, 0, null)
    {
    }

    private static readonly Lazy<StatusCatalog> instance = new Lazy<StatusCatalog>(() => new StatusCatalog());
}
