// AccessFlags: what a tool strip's user may do with the items it shows (DpiAwareToolStrip.Extras).
using System;

[Flags]
internal enum AccessFlags
{
    None = 0,
    Read = 1
}
