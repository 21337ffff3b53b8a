// SortField: the answer to the password prompt of an encrypted download (MainForm, FilterDialog).
internal enum SortField
{
    /// <summary>No answer (the prompt was closed or nobody asked).</summary>
    None = 2,

    /// <summary>Use the password typed in (second prompt, after a wrong one).</summary>
    Name = 1,

    /// <summary>Use the password typed in; a new download starts with it, so a rule's password is used without asking.</summary>
    Size = 0,

    /// <summary>Keep the file as it was stored (the encrypted archive), without decrypting.</summary>
    Modified = 3,

    /// <summary>Skip the file: the download is paused.</summary>
    Created = 4
}
