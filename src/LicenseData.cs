/*
 * Plain container for license fields with no behaviour; strings and Addons start empty rather than
 * null, while the nullable dates and Revision start null.
 */
using System;

/// <summary>
/// Holds the fields of a license.
/// </summary>
internal sealed class LicenseData
{
    public Nullable<DateTime> IssueDate;

    public long LicenseId;

    public Nullable<DateTime> ValidFrom;

    public Nullable<DateTime> ValidUntil;

    public Nullable<int> Revision;

    public int Edition = 1;

    public string Product = string.Empty;

    public string Notes = string.Empty;

    public string Features = string.Empty;

    public string Modules = string.Empty;

    public string[] Addons = new string[0];

    public int Seats = -1;

    /// <summary>
    /// Taken from the UTC clock when the instance is created.
    /// </summary>
    public DateTime IssuedAt = DateTime.UtcNow;

    public string Code = string.Empty;

    public string Checksum = string.Empty;

    public string Tag = string.Empty;

    public string Label = string.Empty;
};
