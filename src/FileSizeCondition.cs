/*
 * Tests a file's size against a fixed threshold using one of six comparison operators. The size
 * comes either from the file on disk or from an already gathered stats record, and both paths end
 * in the same private comparison.
 */
using System;

sealed class FileSizeCondition : FileCondition
{
    internal RichFilterConstants.Filter Comparison;
    internal long Threshold;

    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        sb.Append ("FilteringinBySize:")
            .Append(EnumNameFormatter.GetDescription(Comparison))
            .Append("; ")
            .Append(Threshold.ToString());
        return sb.ToString();
    }

    internal override bool Matches(string filename)
    {
        // FileInfo.Length reads the size from disk at this point, so a missing file raises an
        // exception rather than giving a match result.
        System.IO.FileInfo info = new System.IO.FileInfo(filename);
        return Matches(info.Length);
    }

    private bool Matches(long nSize)
    {
        bool bRes = false;
        switch(Comparison) {
        case RichFilterConstants.Filter.FILENAME_SIZE_GT:
            bRes = (nSize > Threshold);
            break;
        case RichFilterConstants.Filter.FILENAME_SIZE_GTE:
            bRes = (nSize >= Threshold);
            break;
        case RichFilterConstants.Filter.FILENAME_SIZE_LT:
            bRes = (nSize < Threshold);
            break;
        case RichFilterConstants.Filter.FILENAME_SIZE_LTE:
            bRes = (nSize <= Threshold);
            break;
        case RichFilterConstants.Filter.FILENAME_SIZE_EQ:
            bRes = (nSize == Threshold);
            break;
        case RichFilterConstants.Filter.FILENAME_SIZE_NOT_EQ:
            bRes = (nSize != Threshold);
            break;
        // Any Comparison value outside the six size operators, such as another filter kind, throws
        // instead of returning false.
        default:
            throw new ArgumentException(Variable.SizeOperator + " unknown operator.");
        }

        return bRes;
    }

    internal override bool Matches(FileStats var)
    {
        return Matches(var.Size);
    }
}
