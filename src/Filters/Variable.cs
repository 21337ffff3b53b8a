// Variable: the names of the values a rich-filter rule refers to.
internal static class Variable
{
    /// <summary>The file-size comparison.</summary>
    public const string SizeOperator = "Size";
}
