// RichFilterConstants: the comparisons a rich-filter rule can make.
using System.ComponentModel;

internal static class RichFilterConstants
{
    internal enum Filter
    {
        [Description("greater than")]
        FILENAME_SIZE_GT,
        [Description("greater than or equal to")]
        FILENAME_SIZE_GTE,
        [Description("less than")]
        FILENAME_SIZE_LT,
        [Description("less than or equal to")]
        FILENAME_SIZE_LTE,
        [Description("equal to")]
        FILENAME_SIZE_EQ,
        [Description("not equal to")]
        FILENAME_SIZE_NOT_EQ
    }
}
