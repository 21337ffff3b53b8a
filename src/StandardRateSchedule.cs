using System;
using System.Collections.Generic;

internal class StandardRateSchedule : ConfigItem3
{
  public StandardRateSchedule()
  {
    this.entries = new CompositeKey[]
    {
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(118499), Key = ResourceStrings.GetString(118303), Weights = Rates(0.03f, 0.01f, 0.02f, 0.0025f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(118281), Key = ResourceStrings.GetString(118335), Weights = Rates(0.03f, 0.01f, 0.02f, 0.0025f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(118304), Key = ResourceStrings.GetString(118358), Weights = Rates(0.033f, 0.011f, 0.022f, 0.0035f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(118383), Key = ResourceStrings.GetString(118165), Weights = Rates(0.03f, 0.01f, 0.02f, 0.0025f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(118148), Key = ResourceStrings.GetString(118199), Weights = Rates(0.033f, 0.011f, 0.022f, 0.0005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(118185), Key = ResourceStrings.GetString(118239), Weights = Rates(0.033f, 0.011f, 0.022f, 0.0005f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(118217), Key = ResourceStrings.GetString(118271), Weights = Rates(0.03f, 0.01f, 0.02f, 0.003f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(118242), Key = ResourceStrings.GetString(118248), Weights = Rates(0.0315f, 0.0105f, 0.021f, 0.005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(118044), Key = ResourceStrings.GetString(118018), Weights = Rates(0.0315f, 0.0105f, 0.021f, 0.005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(118071), Key = ResourceStrings.GetString(118074), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(118059), Key = ResourceStrings.GetString(118110), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(118135), Key = ResourceStrings.GetString(113448), Weights = Rates(0.03f, 0.01f, 0.02f, 0.003f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(113497), Key = ResourceStrings.GetString(113486), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(113523), Key = ResourceStrings.GetString(113504), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(108779), Key = ResourceStrings.GetString(108595), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(110019), Key = ResourceStrings.GetString(104230), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(104116), Key = ResourceStrings.GetString(104159), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(104182), Key = ResourceStrings.GetString(104167), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(103953), Key = ResourceStrings.GetString(103988), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(104030), Key = ResourceStrings.GetString(104015), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(104038), Key = ResourceStrings.GetString(103831), Weights = Rates(0.033f, 0.011f, 0.022f, 0.005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(103810), Key = ResourceStrings.GetString(103859), Weights = Rates(0.033f, 0.011f, 0.022f, 0.005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(103854), Key = ResourceStrings.GetString(103903), Weights = Rates(0.033f, 0.011f, 0.022f, 0.005f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(103882), Key = ResourceStrings.GetString(103928), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) },
      new CompositeKey { Version = 2, Label = ResourceStrings.GetString(103743), Key = ResourceStrings.GetString(103601), Weights = Rates(0.042f, 0.014f, 0.028f, 0.008f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(103644), Key = ResourceStrings.GetString(103617), Weights = Rates(0.033f, 0.011f, 0.022f, 0.0033f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(103675), Key = ResourceStrings.GetString(103662), Weights = Rates(0.033f, 0.011f, 0.022f, 0.0033f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(103452), Key = ResourceStrings.GetString(103439), Weights = Rates(0.033f, 0.011f, 0.022f, 0.0033f) },
      new CompositeKey { Version = 4, Label = ResourceStrings.GetString(103485), Key = ResourceStrings.GetString(103458), Weights = Rates(0.036f, 0.012f, 0.024f, 0.005f) }
    };
  }

  public string Validating
  {
    get
    {
      if (!isOptional)
      {
        return ResourceStrings.GetString(118730);
      }
      return ResourceStrings.GetString(118777);
    }
  }

  public override int Kind
  {
    get
    {
      return 0;
    }
  }

  public override string Unit
  {
    get
    {
      return this.Validating;
    }
  }

  public override string TypeName
  {
    get
    {
      return ResourceStrings.GetString(118536);
    }
  }

  public override bool IsComposite
  {
    get
    {
      return true;
    }
  }

  public override bool IsExclusive
  {
    get
    {
      return true;
    }
  }

  public override CompositeKey[] Entries
  {
    get
    {
      return this.entries;
    }
  }

  public override bool DiffersFrom(string value)
  {
    return ResourceStrings.GetString(118647) != value;
  }

  public override string Lookup(string value)
  {
    if (!isOptional)
    {
      return this.BuildPair(ResourceStrings.GetString(118486), value);
    }
    return this.JoinFormatted(ResourceStrings.GetString(118486), value);
  }

  public override string Encode(string value)
  {
    return this.BuildPair(ResourceStrings.GetString(118483), value);
  }

  protected override void WriteFields(Dictionary<string, object> fields, bool mask)
  {
    fields.Add(ResourceStrings.GetString(118488), this.MaskValue(this.Pattern, mask));
    fields.Add(ResourceStrings.GetString(118515), this.MaskValue(this.Filter, mask));
  }

  private static Dictionary<Category, Dictionary<int, float>> Rates(float compactFirst, float compactSecond, float narrowFirst, float narrowSecond)
  {
    return new Dictionary<Category, Dictionary<int, float>>
    {
      {
        Category.Compact,
        new Dictionary<int, float>
        {
          { 0, compactFirst },
          { 1, compactSecond },
          { 2, 0f }
        }
      },
      {
        Category.Narrow,
        new Dictionary<int, float>
        {
          { 1, narrowFirst },
          { 2, narrowSecond }
        }
      }
    };
  }

  private readonly CompositeKey[] entries;
}
