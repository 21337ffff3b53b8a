// agh: the daily online re-check of the licence key this copy holds (ExportCommands.CheckDateStamp dispatches it).
internal sealed class agh : LicenseKeyTask
{
    public agh() : base(AppState.dtx.i, AppState.dtx.f)
    {
    }
}
