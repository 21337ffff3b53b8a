internal sealed class PresetEntry : CompositeKey
{
    public PresetEntry() => Version = 4;
}
