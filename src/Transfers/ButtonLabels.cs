// ButtonLabels: the names of the transfer list's filters (running, queued, completed, failed, all), for its buttons and menu items.
internal static class ButtonLabels
{
    /// <summary>The filter buttons' texts, by filter mode: the state names of LabelTable, then "All".</summary>
    public static string[] b => new[]
    {
        LabelTable.Instance[1],
        LabelTable.Instance[0],
        LabelTable.Instance[2],
        LabelTable.Instance[4],
        "All"
    };

    /// <summary>The filters' names inside the menu texts ("Start All {0} Tasks"); empty for the filter that shows every task.</summary>
    public static string[] FilterNames => new[]
    {
        LabelTable.Instance[1],
        LabelTable.Instance[0],
        LabelTable.Instance[2],
        LabelTable.Instance[4],
        string.Empty
    };
}
