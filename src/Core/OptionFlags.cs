// What RefreshScheduler keeps awake while transfers run (AppSettings.SortOrder): the system, the display.
using System;

[Flags]
internal enum OptionFlags : uint
{
    None = 0,
    // keep the system from sleeping
    Primary = 1,
    // keep the display on
    Secondary = 2
}
