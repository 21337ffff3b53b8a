using System.Collections.Generic;

internal sealed class LimitedRateSchedule : ConfigItem3
{
  public override int Kind
  {
    get
    {
      return 2;
    }
  }

  public override bool IsComposite
  {
    get
    {
      return false;
    }
  }

  public override bool IsExclusive
  {
    get
    {
      return false;
    }
  }

  public override string ElementName
  {
    get
    {
      return ResourceStrings.GetString(105418);
    }
  }

  public override string Suffix
  {
    get
    {
      return ResourceStrings.GetString(104894);
    }
  }

  public override string SchemaName
  {
    get
    {
      return this.BuildPair(ResourceStrings.GetString(104912), this.PrimaryEntry.Label);
    }
  }

  public override bool DiffersFrom(string value)
  {
    return true;
  }

  public override CompositeKey[] Entries
  {
    get
    {
      return this.entries;
    }
  }

  public override string Lookup(string value)
  {
    if (!isOptional)
    {
      return this.BuildPair(ResourceStrings.GetString(104906), value);
    }
    return this.JoinFormatted(ResourceStrings.GetString(104906), value);
  }

  public override string Encode(string value)
  {
    return this.BuildPair(ResourceStrings.GetString(104951), value);
  }

  protected override void WriteFields(Dictionary<string, object> fields, bool mask)
  {
    fields.Add(ResourceStrings.GetString(106412), this.MaskValue(this.Pattern, mask));
    fields.Add(ResourceStrings.GetString(106448), this.MaskValue(this.Filter, mask));
  }

  private readonly PremiumRateEntry[] entries = new PremiumRateEntry[]
  {
    new PremiumRateEntry
    {
      Label = ResourceStrings.GetString(106432),
      Key = ResourceStrings.GetString(106271)
    },
    new PremiumRateEntry
    {
      Label = ResourceStrings.GetString(106247),
      Key = ResourceStrings.GetString(105778)
    }
  };
}
