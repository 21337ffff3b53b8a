using System.Dynamic;

sealed class StatusReportTask : ProcessTask
{
    protected override string InitStatus()
    {
        return "Create bucket: Name[" + Name + "]: CreateBucketCfg[" + Path;
    }

    public override void Do()
    {
        if (IsSkipped)
            return;
        Report();
        Report(StringTable.Get(133550), Path);
        Report(StringTable.Get(133464), Name);
        Execute(null, null);
        ReportResult("Create bucket: Created bucket " + Name + StringTable.Get(133589) + Path);
    }
}
