/*
 * Builds a status line from bucket, key prefix and the directory setting, then waits for the base
 * delay before running the inherited work.
 */
using System.Dynamic;
using System.Threading;

sealed class DelayedStatusTask : TaskBase
{
    protected override string InitStatus()
    {
        return "Create dir[" + BucketName + "/" + KeyPrefix + "]: [" + this.Settings.CreateDir + "]";
    }

    public override void Do()
    {
        Thread.Sleep(base.Delay);
        base.Do();
    }
}
