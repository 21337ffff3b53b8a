using System.Collections.Generic;

internal sealed class DefaultPreset : ConfigItem3
{
    public override int Kind => 7;

    public override string ElementName => ResourceStrings.GetString(102031);

    public override string Suffix => ResourceStrings.GetString(102105);

    public override string ExternalKey => BuildPair(ResourceStrings.GetString(102092), PrimaryEntry.Label);

    public override string SchemaName => BuildPair(ResourceStrings.GetString(102088), PrimaryEntry.Label);

    public override bool IsComposite => false;

    public override bool IsExclusive => false;

    public override bool DiffersFrom(string value) => true;

    public override CompositeKey[] Entries => presetEntries;

    public override string Lookup(string value) => isOptional ? JoinFormatted(ResourceStrings.GetString(102132), value) : BuildPair(ResourceStrings.GetString(102132), value);

    public override string Encode(string value) => BuildPair(ResourceStrings.GetString(102129), value);

    protected override void WriteFields(Dictionary<string, object> fields, bool masked)
    {
        fields.Add(ResourceStrings.GetString(102118), MaskValue(Pattern, masked));
        fields.Add(ResourceStrings.GetString(102120), MaskValue(Filter, masked));
    }

    private readonly PresetEntry[] presetEntries = { new PresetEntry { Label = ResourceStrings.GetString(101949), Key = ResourceStrings.GetString(101934) } };
}
