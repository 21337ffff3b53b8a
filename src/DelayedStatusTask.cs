/*
 * Blocks the calling thread for Milliseconds, then runs the base Do; its status text joins Label,
 * Detail and the owner's Title between resource strings.
 */
using System.Threading;

/// <summary>
/// Sleep for a given timespan
/// </summary>
internal sealed class DelayedStatusTask : TimedTaskBase
{
    protected override string InitStatus()
    {
        return string.Concat(new string[]
        {
            StringResources.bi(132565), this.Label,
            StringResources.bi(132369), this.Detail,
            StringResources.bi(132388), this.Owner.Title,
            StringResources.bi(132403)
        });
    }

    public override void Do()
    {
        Thread.Sleep(this.Milliseconds);
        // The base Do runs only once the full sleep has passed.
        base.Do();
    }
}
