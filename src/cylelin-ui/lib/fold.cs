using System.Collections.Generic;
using System.Dynamic;

sealed class ItemDetailTask : ProcessTask
{
    public ItemInfo Target { get; private set; }

    protected override string InitStatus()
    {
        return "List buckets: Name[" + Target.Name + StringTable.Get(144252) + Target.Location;
    }

    public override void Do()
    {
        if (IsSkipped)
            return;
        Report();
        Report(StringTable.Get(144310), Target.Location);
        Report(StringTable.Get(143927), Target.Name);
        Target = ItemResolver.Resolve(Execute(null, null)).Item;
        ReportResult(StringTable.Get(144352) + Target.Name + StringTable.Get(144339) + Target.Location);
    }
}
