// A bucket check whose result is one setting that is on or off (versioning, public status, ...), with the name of the setting.
internal interface IVersionedItem
{
    string VersionId { get; }

    bool IsVersioned { get; }
}
