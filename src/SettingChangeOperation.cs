using System;
using System.Xml;

internal sealed class SettingChangeOperation : ServiceRequest
{
    private readonly string SettingName;

    public string Value;

    protected override string BuildName() => ResourceStrings.GetString(136721) + Value + ResourceStrings.GetString(132736) + SettingName;

    public SettingChangeOperation(string settingName, string value) : base(ResourceStrings.GetString(132546))
    {
        SettingName = settingName;
        Value = value;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }

        LogDisplay();

        SetHeader(ResourceStrings.GetString(132377), SettingName);
        SetHeader(ResourceStrings.GetString(132415), Value);
        FetchWithKey(null, null);

        LogAndSetInfo(ResourceStrings.GetString(132593) + Value + ResourceStrings.GetString(132372) + SettingName);
    }
}

internal sealed class NamedValue
{
    public string Name;
    public string Value;

    public static NamedValue FromXml(XmlNode node)
    {
        NamedValue model = new NamedValue
        {
            Name = node[ResourceStrings.GetString(132420)]?.InnerText,
            Value = node[ResourceStrings.GetString(132475)]?.InnerText
        };

        return model;
    }
    public override string ToString()
    {
        return Name + ResourceStrings.GetString(132449) + Value;
    }
}

internal sealed class NamedValueList
{
    public string Marker;
    public bool HasMore;

    public NamedValue[] Values
    {
        get => _values;
        private set => _values = value;
    }
    private NamedValue[] _values = new NamedValue[0];

    public static NamedValueList Parse(string xml)
    {
        XmlElement responseResult = XmlLoader.CreateXmlDocument(xml).DocumentElement[ResourceStrings.GetString(192539)];
        if (responseResult != null)
        {
            NamedValueList result = new NamedValueList
            {
                Values = XmlNodeExtensions.GetChildArray(responseResult, ResourceStrings.GetString(194546), node => NamedValue.FromXml(node)),
                HasMore = XmlNodeExtensions.GetBool(responseResult, ResourceStrings.GetString(194529)),
                Marker = responseResult[ResourceStrings.GetString(194372)]?.InnerText
            };
            return result;
        }
        return new NamedValueList();
    }

}

internal sealed class Record2
{
    public bool IsActive;
    public string Name;
    public DateTime Timestamp = DateTime.MinValue;

    public bool HasTimestamp => Timestamp > DateTime.MinValue;

    public static Record2 FromXml(XmlNode node)
    {
        Record2 model = new Record2
        {
            IsActive = XmlNodeExtensions.GetBool(node, ResourceStrings.GetString(137393)),
            Name = node[ResourceStrings.GetString(137434)]?.InnerText,
            Timestamp = XmlNodeExtensions.GetDateTime(node, ResourceStrings.GetString(137409))
        };

        return model;
    }
    public override string ToString()
    {
        return string.Format(ResourceStrings.GetString(138763), Name, IsActive, Timestamp);
    }
}

internal sealed class RecordDocument
{
    public Record2 Record { get; private set; } = new Record2();

    public static RecordDocument Parse(string xml)
    {
        XmlElement responseResult = XmlLoader.CreateXmlDocument(xml).DocumentElement[ResourceStrings.GetString(138854)];
        if (responseResult != null)
        {
            return new RecordDocument
            {
                Record = Record2.FromXml(responseResult[ResourceStrings.GetString(138706)])
            };
        }
        return new RecordDocument();
    }

}

internal sealed class RecordLoadOperation : ServiceRequest
{
    private readonly string StorageLocation;
    private readonly string Parameter;

    protected override string BuildName() => ResourceStrings.GetString(138693) + StorageLocation + ResourceStrings.GetString(138509);

    public RecordLoadOperation(string storageLocation, string parameter) : base(ResourceStrings.GetString(138506))
    {
        StorageLocation = storageLocation;
        Parameter = parameter;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }

        LogDisplay();

        SetHeader(ResourceStrings.GetString(131172), StorageLocation);
        SetHeader(ResourceStrings.GetString(138246), Parameter);
        RecordDocument document = RecordDocument.Parse(FetchWithKey(null, null));

        LogAndSetInfo(string.Format(ResourceStrings.GetString(138535), document.Record));
    }
}

internal sealed class SourceConvertOperation : ServiceRequest
{
    private readonly string StorageLocation;
    private readonly string Parameter;

    protected override string BuildName() => ResourceStrings.GetString(131179) + StorageLocation + ResourceStrings.GetString(133069);

    public SourceConvertOperation(string storageLocation, string parameter) : base(ResourceStrings.GetString(133066))
    {
        StorageLocation = storageLocation;
        Parameter = parameter;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }

        LogDisplay();

        SetHeader(ResourceStrings.GetString(133095), StorageLocation);
        SetHeader(ResourceStrings.GetString(132913), Parameter);
        FetchWithKey(null, null);

        LogAndSetInfo(ResourceStrings.GetString(133102) + StorageLocation);
    }
}
