using System;
using System.Linq;

internal static class HookRegistry
{
    public static WorkerPool HookOne;
    public static WorkerPool HookTwo;
    public static WorkerPool HookThree;
    public static WorkerPool HookFour;
    public static WorkerPool HookFive;
    public static EventHandler<ValueEventArgs> HookChanged;
    private static WorkerPool[] pools;

    /// <summary>
    /// True while at least one of the five pools is busy.
    /// </summary>
    public static bool HasAnyHook => pools.Any( pool => pool.IsBusy);

    static HookRegistry()
    {
        Initialize();
        // Must run after Initialize, since pools stays null until then.
        CommonExtensions.ForEach( pools, pool => pool.ItemFinished += RelayChanged);
    }

    public static void NotifyChanged( BaseRequest request)
    {
        // Copied to a local so an unsubscribe between the null check and the call cannot leave a
        // null delegate.
        EventHandler<ValueEventArgs> handler = HookChanged;

        if (handler != null)
        {
            // The sender is a fresh object, so handlers cannot identify a pool from it.
            handler( new object(), new ValueEventArgs(request));
        }
            
    }

    private static void RelayChanged( object sender,  ValueEventArgs e)
    {
        EventHandler<ValueEventArgs> handler = HookChanged;

        if (handler != null)
        {
            handler( sender, e);
        }
            
    }

    public static void ResetAll()
    {
        CommonExtensions.ForEach( pools, pool => pool.StartPending());
    }

    public static void LatchAll()
    {
        CommonExtensions.ForEach( pools, pool => pool.Suspend());
    }

    public static void StopAll()
    {
        CommonExtensions.ForEach( pools, pool => pool.Close());
    }

    public static BaseRequest[] CollectAll()
    {
        // Returns a snapshot of running items across all pools; later changes do not affect the
        // array.
        return ( pools.SelectMany( pool => pool.GetRunningItems())).ToArray();
    }

    public static void FlushAll()
    {
        CommonExtensions.ForEach( pools, pool => pool.Resume());
    }

    private static void Initialize()
    {
        HookOne = new WorkerPool( AppSettings.Instance.ThreadCount);
        // Each pool follows its setting live, so changing the setting resizes MaxWorkers without a
        // restart.
        AppSettings.Instance.ThreadCountSetting.ValueChanged += ( sender,  e) => HookOne.MaxWorkers = AppSettings.Instance.ThreadCount;
        HookTwo = new WorkerPool( AppSettings.Instance.TransferCount);
        AppSettings.Instance.TransferCountSetting.ValueChanged += ( sender,  e) => HookTwo.MaxWorkers = AppSettings.Instance.TransferCount;
        HookThree = new WorkerPool( AppSettings.Instance.ConnectionCount);
        AppSettings.Instance.ConnectionCountSetting.ValueChanged += ( sender,  e) => HookThree.MaxWorkers = AppSettings.Instance.ConnectionCount;
        // HookFour shares TransferCount with HookTwo, so both resize together on one change.
        HookFour = new WorkerPool( AppSettings.Instance.TransferCount);
        AppSettings.Instance.TransferCountSetting.ValueChanged += ( sender,  e) => HookFour.MaxWorkers = AppSettings.Instance.TransferCount;
        // HookFive stays at two workers and does not follow any setting.
        HookFive = new WorkerPool( 2);
        pools = new[]
        {
            HookOne,
            HookTwo,
            HookThree,
            HookFour,
            HookFive
        };
    }
}
