internal sealed class ParsedCookie : Cookie
{
    /// <summary>
    /// The name passes through UrlHelper.EnsureTrailingSlash before reaching the Cookie
    /// constructor.
    /// </summary>
    public ParsedCookie(string name) : base(UrlHelper.EnsureTrailingSlash(name))
    {
    }
}
