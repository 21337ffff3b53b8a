// EntryDetails: an account bound to one region of a region list (edited by PageEditorForm): name, region, access key, secret key.
using System;
using System.Xml;

internal class EntryDetails : ConfigItem3
{
    // The main window subscribes to these two; no first-commit code shows what raises them, so nothing does yet.
    public static event EventHandler a;

    public static event EventHandler b;

    /// <summary>The name the user gave the account in the panel.</summary>
    public new string MaxCount;

    /// <summary>The region of the account (its region code).</summary>
    public new string MinCount
    {
        get { return this.Settings.StoredValue; }
        set { this.Settings.DefaultValue = value; }
    }

    /// <summary>The access key id.</summary>
    public new string ElementName
    {
        get { return this.Pattern; }
        set { this.Pattern = value; }
    }

    /// <summary>The secret access key.</summary>
    public new string Suffix
    {
        get { return this.Filter; }
        set { this.Filter = value; }
    }

    public override int Kind => 46;

    /// <summary>The account kind whose regions and endpoints this account uses.</summary>
    protected virtual ConfigItem3 Model => new StandardRateSchedule();

    public override bool IsComposite => false;

    public override bool IsExclusive => false;

    public override CompositeKey[] Entries => this.Model.Entries;

    public override bool DiffersFrom(string value) => this.Model.DiffersFrom(value);

    public override string Lookup(string value)
    {
        ConfigItem3 model = this.Model;
        model.isOptional = this.isOptional;
        return model.Lookup(string.IsNullOrEmpty(value) ? this.Settings.DefaultValue : value);
    }

    public override string Unit => this.Lookup(this.Settings.DefaultValue);

    public override string Encode(string value) => this.Model.Encode(string.IsNullOrEmpty(value) ? this.Settings.DefaultValue : value);

    public override string WrapTag(string bucket) => this.Model.WrapTag(bucket);

    protected override void WriteXml(XmlWriter writer)
    {
        WriteText(writer, "AccountName", this.MaxCount);
    }

    protected override void ReadXml(XmlElement root)
    {
        this.MaxCount = root["AccountName"]?.InnerText;
    }
}

/// <summary>An account bound to one AWS GovCloud region (standard endpoints).</summary>
internal sealed class PrimaryOperation : EntryDetails
{
    public override int Kind => 47;

    protected override ConfigItem3 Model => new DefaultHandler();
}

/// <summary>An account bound to one AWS GovCloud region (FIPS endpoints).</summary>
internal sealed class SecondaryOperation : EntryDetails
{
    public override int Kind => 48;

    protected override ConfigItem3 Model => new FallbackHandler();
}
