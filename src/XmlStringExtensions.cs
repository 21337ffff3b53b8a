using System.Linq;

/// <summary>
/// The type Extensions.
/// </summary>
internal static class XmlStringExtensions
{
    /// <summary>
    /// Determines whether the string contains any char that is not allowed in XML.
    /// </summary>
    /// <param name="str">
    /// The str.
    /// </param>
    /// <returns>
    /// The System.Boolean.
    /// </returns>
    public static bool ContainsInvalidChars(this string str)
    {
        return str.Where((c, i) => !XmlStringExtensions.IsXmlChar(c)
            || char.IsHighSurrogate(c) && (i + 1 >= str.Length || !char.IsLowSurrogate(str[i + 1]))
            || char.IsLowSurrogate(c) && (i == 0 || !char.IsHighSurrogate(str[i - 1]))).Any();
    }

    /// <summary>
    /// Determines whether the char is allowed in XML.
    /// </summary>
    /// <param name="c">
    /// The c.
    /// </param>
    /// <returns>
    /// The System.Boolean.
    /// </returns>
    public static bool IsXmlChar(char c)
    {
        return c > 31 && c <= 55295 || c >= 57344 && c <= 65533 || char.IsSurrogate(c);
    }
}
