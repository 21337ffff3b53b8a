/*
 * Plain container for document record fields, filled through a constructor that normalises its
 * optional arguments.
 */
using System;

/// <summary>
/// Holds the fields of a document record.
/// </summary>
internal sealed class XmlDocumentRecord
{
    public long Length;
    public string Identifier = string.Empty;
    public string Name = string.Empty;
    public string[] Categories = new string[0];
    public string Summary = string.Empty;
    public string[] Extras = new string[0];
    public string Comment = string.Empty;
    public string Source = string.Empty;
    public int Version = 1;
    public string Author = string.Empty;
    public string Remarks = string.Empty;

    /// <summary>
    /// Only usable inside the class; leaves every field at its initializer.
    /// </summary>
    private XmlDocumentRecord() {}

    public XmlDocumentRecord(string identifier, string name, string[] categories, string author, string remarks, long length, string summary = null, string[] extras = null, string comment = null, string source = null)
    {
        // Identifier, name, author and remarks are stored as passed and may be null, while
        // categories and the optional arguments fall back to empty values; Version is not set here
        // and stays 1.
        this.Identifier = identifier;
        this.Name = name;
        this.Categories = categories ?? new string[0];
        this.Summary = summary ?? string.Empty;
        this.Extras = extras ?? new string[0];
        this.Comment = comment ?? string.Empty;
        this.Source = source ?? string.Empty;
        this.Length = length;
        this.Remarks = remarks;
        this.Author = author;
    }
}
