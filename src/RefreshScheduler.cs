/*
 * Every 60 seconds asks Windows, through SetThreadExecutionState, to keep the system and/or the
 * display awake while HookRegistry reports a hook and the matching option flag is set. Start first
 * stops any earlier timer and starts no new one when settings is 0. The static timer and
 * currentState are shared, and stopping resets the request to Continuous alone.
 */
using System;
using System.Timers;

internal static class RefreshScheduler
{
    static Timer timer = null;
    static NativeMethods.ServiceFlagSet currentState = NativeMethods.ServiceFlagSet.Continuous;

    public static void Start(OptionFlags settings)
    {
        try
        {
            StopTimer();
            if (settings == 0)
            {
                return;
            }

            timer = new Timer(60000.0);
            timer.Start();
            // System.Timers.Timer repeats by default, so settings are re-applied on each tick from
            // a thread-pool thread.
            timer.Elapsed += (sender,
                    e) => ApplyState(settings);
        }
        catch (Exception ex)
        {
            Logger.LogError(string.Format(ResourceStrings.GetString(156663), ex));
        }
    }

    static void ApplyState(OptionFlags settings)
    {
        try
        {
            NativeMethods.ServiceFlagSet state = NativeMethods.ServiceFlagSet.Continuous;
            if (HookRegistry.HasAnyHook)
            {
                if (settings.HasFlag(OptionFlags.Primary))
                {
                    state |= NativeMethods.ServiceFlagSet.SystemRequired;
                }

                if (settings.HasFlag(OptionFlags.Secondary))
                {
                    state |= NativeMethods.ServiceFlagSet.DisplayRequired;
                }
            }

            // Skips the call only when nothing is requested now and nothing was requested last
            // time.
            if (state == currentState && state == NativeMethods.ServiceFlagSet.Continuous)
            {
                return;
            }

            // Continuous is removed, so each call resets the idle timers only once and the next
            // tick must repeat it. A nonzero return means success, and only then is currentState
            // updated.
            if (NativeMethods.SetThreadExecutionState(state & ~NativeMethods.ServiceFlagSet.Continuous) != 0)
            {
                currentState = state;
            }
        }
        catch (Exception ex)
        {
            Logger.LogError(string.Format(ResourceStrings.GetString(156497), ex));
        }
    }

    static void StopTimer()
    {
        Timer stoppingTimer = timer;
        if (stoppingTimer == null)
        {
        }
        else
        {
            stoppingTimer.Stop();
        }

        Timer disposingTimer = timer;
        if (disposingTimer == null)
        {
        }
        else
        {
            disposingTimer.Dispose();
        }

        timer = null;
        if (NativeMethods.SetThreadExecutionState(NativeMethods.ServiceFlagSet.Continuous) != 0)
        {
            currentState = NativeMethods.ServiceFlagSet.Continuous;
        }
    }
}
