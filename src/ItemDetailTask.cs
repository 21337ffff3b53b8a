/*
 * Reports an item's location and name, runs the request, and replaces Target with the resolved
 * item for the final result line.
 */
using System.Collections.Generic;
using System.Dynamic;

sealed class ItemDetailTask : ProcessTask
{
    public ItemInfo Target { get; private set; }

    protected override string InitStatus()
    {
        return "List buckets: Name[" + Target.Name + ResourceStrings.GetString(144252) + Target.Location;
    }

    public override void Do()
    {
        // Skipped tasks return before reporting anything.
        if (IsSkipped)
            return;
        Report();
        Report(ResourceStrings.GetString(144310), Target.Location);
        Report(ResourceStrings.GetString(143927), Target.Name);
        // Target is overwritten here, so the result line shows the resolved values rather than the
        // ones reported above.
        Target = ItemResolver.Resolve(Execute(null, null)).Item;
        ReportResult(ResourceStrings.GetString(144352) + Target.Name + ResourceStrings.GetString(144339) + Target.Location);
    }
}
