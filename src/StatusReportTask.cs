/*
 * Reports the bucket path and name, runs one request with no arguments, and reports the created
 * bucket unless the task is skipped.
 */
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
        Report(ResourceStrings.GetString(133550), Path);
        Report(ResourceStrings.GetString(133464), Name);
        // The request's return value is not used.
        Execute(null, null);
        ReportResult("Create bucket: Created bucket " + Name + ResourceStrings.GetString(133589) + Path);
    }
}
