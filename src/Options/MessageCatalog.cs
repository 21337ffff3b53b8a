// MessageCatalog: the names of the colour themes (AppSettings.Layout) offered by the Options dialog.
using System;
using System.Collections.Generic;

internal sealed class MessageCatalog : CaseInsensitiveMap<OperationOutcome>
{
    public static MessageCatalog Instance => Subject.Value;

    private MessageCatalog() : base(new Dictionary<OperationOutcome, string> { { OperationOutcome.None, "Light" }, { OperationOutcome.Found, "Dark" }, { OperationOutcome.Changed, "Dark on Windows 10 or later" } }, OperationOutcome.None, null)
    {
    }

    private static readonly Lazy<MessageCatalog> Subject = new Lazy<MessageCatalog>(() => new MessageCatalog());
}
