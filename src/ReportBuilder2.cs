using System;
using System.Text;

internal sealed class ReportBuilder2
{
    public static ActionItem BuildReport(string title, NameValueEntry b, bool includeTypeCheck, bool includeRangeCheck, bool includeNullCheck)
    {
        string code = string.IsNullOrEmpty(b.Value) ? cylelin.ui.Properties.Resources.ResourceString8 : cylelin.ui.Properties.Resources.ResourceString7;

        code = code.Replace("{BUCKET}", b.Value);
        code = code.Replace("{ARN}", $"\"{EntryStore.Current.OrganizationId}\"");
        code = code.Replace("{VALIDATION_CHECKS}", TestPlanning(includeTypeCheck, includeRangeCheck, includeNullCheck));
        code = code.Replace("{INDEX}", b.Key);

        return new ActionItem
        {
            Caption = title,
            Command = "policy_" + IdGenerator.Instance.NextId(),
            Kind = code
        };
    }

    private static string TestPlanning(bool includeTypeCheck, bool includeRangeCheck, bool includeNullCheck)
    {
        var sb = new StringBuilder();
        if (includeTypeCheck)
        {
            sb.AppendLine("0, //type"); //type
        }
        if (includeRangeCheck)
        {
            sb.AppendLine("0, //range"); //range
        }
        if (includeNullCheck)
        {
            sb.AppendLine("0, //null"); //null
        }
        return sb.ToString().Trim().TrimEnd(',');

    }
}
