using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

internal sealed class ResourceItem
{
    public string Name;
    public string Url;
    public string Path;
    public string Label;

    public bool IsEnabled
    {
        get => AltTextBooleanMapping.Instance[Path];
        set => Path = AltTextBooleanMapping.Instance[value];
    }

    public static ResourceItem FromXml(XmlNode node)
    {
        ResourceItem model = new ResourceItem
        {
            Name = node[ResourceStrings.GetString(134954)]?.InnerText,
            Url = node[ResourceStrings.GetString(134993)]?.InnerText,
            Path = node[ResourceStrings.GetString(193980)]?.InnerText,
            Label = node[ResourceStrings.GetString(188505)]?.InnerText
        };

        return model;
    }
    public override string ToString()
    {
        return Name + ResourceStrings.GetString(188526) + Url + ResourceStrings.GetString(188526) + Path;
    }
}

internal sealed class ResourceList
{
    public string Cursor;
    public bool HasMore;
    public ResourceItem[] Entries { get; private set; } = new ResourceItem[0];

    public static ResourceList Parse(string xml)
    {
        XmlElement responseResult = XmlLoader.CreateXmlDocument(xml).DocumentElement[ResourceStrings.GetString(188520)];
        if (responseResult != null)
        {
            ResourceList result = new ResourceList
            {
                Entries = XmlNodeExtensions.GetChildArray(responseResult, ResourceStrings.GetString(190349), node => ResourceItem.FromXml(node)),
                HasMore = XmlNodeExtensions.GetBool(responseResult, ResourceStrings.GetString(190395)),
                Cursor = responseResult[ResourceStrings.GetString(190383)]?.InnerText
            };
            return result;
        }
        return new ResourceList();
    }

}

internal sealed class ResourceListFetchOperation : ServiceRequest
{
    private readonly string StorageLocation;

    public ResourceItem[] Results { get; private set; } = new ResourceItem[0];

    protected override string BuildName() => ResourceStrings.GetString(142534) + StorageLocation;

    public ResourceListFetchOperation(string storageLocation) : base(ResourceStrings.GetString(142417))
    {
        StorageLocation = storageLocation;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();

        SetHeader(ResourceStrings.GetString(142402), StorageLocation);

        List<ResourceItem> values = new List<ResourceItem>();
        ResourceList result = new ResourceList();
        do
        {
            if (!string.IsNullOrEmpty(result.Cursor))
            {
                SetHeader(ResourceStrings.GetString(142409), result.Cursor);
            }
            else
            {
                RemoveHeader(ResourceStrings.GetString(142409));
            }

            result = ResourceList.Parse(FetchWithKey(-1, null));
            values.AddRange(result.Entries);

            if (!result.HasMore)
            {
                break;
            }
        } while (!IsTerminal);

        Results = values.ToArray();
        LogAndSetInfo(string.Format(ResourceStrings.GetString(142450), Results.Length, StorageLocation));
    }
}

internal sealed class ResourceItemDocument
{
    public ResourceItem Item { get; private set; } = new ResourceItem();

    public static ResourceItemDocument Parse(string xml)
    {
        XmlElement responseResult = XmlLoader.CreateXmlDocument(xml).DocumentElement[ResourceStrings.GetString(136162)];
        if (responseResult != null)
        {
            return new ResourceItemDocument
            {
                Item = ResourceItem.FromXml(responseResult[ResourceStrings.GetString(135964)])
            };
        }
        return new ResourceItemDocument();
    }

}

internal sealed class ResourceItemFetchOperation : ServiceRequest
{
    private readonly string StorageLocation;

    public ResourceItem Item { get; private set; }

    protected override string BuildName() => ResourceStrings.GetString(135938) + StorageLocation;

    public ResourceItemFetchOperation(string storageLocation) : base(ResourceStrings.GetString(135769))
    {
        StorageLocation = storageLocation;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();

        SetHeader(ResourceStrings.GetString(135583), StorageLocation);

        ResourceItemDocument result = ResourceItemDocument.Parse(FetchWithKey(null, null));

        Item = result.Item;
    }
}

internal sealed class ResourceItemCheckOperation : ServiceRequest
{
    private readonly ResourceItem Profile;

    protected override string BuildName() => ResourceStrings.GetString(135667) + Profile.Path + ResourceStrings.GetString(138359) + Profile.Url + ResourceStrings.GetString(138348) + Profile.Name + ResourceStrings.GetString(132094);

    public ResourceItemCheckOperation(ResourceItem profile) : base(ResourceStrings.GetString(133607))
    {
        Profile = profile;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();

        SetHeader(ResourceStrings.GetString(133498), Profile.Name);
        SetHeader(ResourceStrings.GetString(133399), Profile.Url);
        SetHeader(ResourceStrings.GetString(133307), Profile.Path);

        FetchWithKey(null, null);
        LogAndSetInfo(ResourceStrings.GetString(133403) + Profile.Path + ResourceStrings.GetString(133433) + Profile.Url + ResourceStrings.GetString(133446) + Profile.Name + ResourceStrings.GetString(133500));
    }
}

internal sealed class ResourceItemRemoveOperation : ServiceRequest
{
    private readonly ResourceItem Profile;

    protected override string BuildName() => ResourceStrings.GetString(133289) + Profile.Url + ResourceStrings.GetString(133133) + Profile.Name;

    public ResourceItemRemoveOperation(ResourceItem profile) : base(ResourceStrings.GetString(133186))
    {
        Profile = profile;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();

        SetHeader(ResourceStrings.GetString(134922), Profile.Name);
        SetHeader(ResourceStrings.GetString(193800), Profile.Url);
        FetchWithKey(null, null);
        LogAndSetInfo(ResourceStrings.GetString(133234) + Profile.Url + ResourceStrings.GetString(135088) + Profile.Name);
    }
}

internal sealed class ActionItem
{
    public string Caption;
    public string Command;
    public string Kind;

    public static ActionItem FromXml(XmlNode node)
    {
        ActionItem model = new ActionItem
        {
            Caption = node[ResourceStrings.GetString(193696)]?.InnerText,
            Command = node[ResourceStrings.GetString(193749)]?.InnerText,
            Kind = XmlNodeExtensions.GetUnescapedText(node, ResourceStrings.GetString(193754))
        };

        return model;
    }
    public override string ToString()
    {
        return Caption + ResourceStrings.GetString(195388) + Command + ResourceStrings.GetString(195388) + Kind;
    }
}

internal sealed class StringList
{
    public string Token;
    public bool HasMore;

    public string[] Values
    {
        get => _values;
        private set => _values = value;
    }
    private string[] _values = new string[0];

    public static StringList Parse(string xml)
    {
        XmlElement responseResult = XmlLoader.CreateXmlDocument(xml).DocumentElement[ResourceStrings.GetString(195414)];
        if (responseResult != null)
        {
            StringList result = new StringList
            {
                Values = XmlNodeExtensions.GetChildArray(responseResult, ResourceStrings.GetString(195218), node => node.InnerText).ToArray(),
                HasMore = XmlNodeExtensions.GetBool(responseResult, ResourceStrings.GetString(194947)),
                Token = responseResult[ResourceStrings.GetString(195028)]?.InnerText
            };
            return result;
        }
        return new StringList();
    }

}

internal sealed class StringListFetchOperation : ServiceRequest
{
    public string Source { get; private set; } = string.Empty;
    public string[] Values { get; private set; } = new string[0];

    protected override string BuildName() => ResourceStrings.GetString(136091) + Source;

    public StringListFetchOperation(string source) : base(ResourceStrings.GetString(136142))
    {
        Source = source;

    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();

        SetHeader(ResourceStrings.GetString(135439), Source);

        List<string> values = new List<string>();
        StringList result = new StringList();
        do
        {
            if (!string.IsNullOrEmpty(result.Token))
            {
                SetHeader(ResourceStrings.GetString(135501), result.Token);
            }
            else
            {
                RemoveHeader(ResourceStrings.GetString(135501));
            }

            result = StringList.Parse(FetchWithKey(-1, null));
            values.AddRange(result.Values);

            if (!result.HasMore)
            {
                break;
            }
        } while (!IsTerminal);

        Values = values.ToArray();
        LogAndSetInfo(string.Format(ResourceStrings.GetString(135542), Values.Length, Source));
    }
}
internal sealed class ActionCommitOperation : ServiceRequest
{
    private readonly ActionItem Profile;

    protected override string BuildName() => ResourceStrings.GetString(135376) + Profile.Command + ResourceStrings.GetString(135412) + Profile.Caption;

    public ActionCommitOperation(ActionItem profile) : base(ResourceStrings.GetString(135194))
    {
        Profile = profile;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();

        SetHeader(ResourceStrings.GetString(137098), Profile.Caption);
        SetHeader(ResourceStrings.GetString(137095), Profile.Command);
        SetHeader(ResourceStrings.GetString(137150), Profile.Kind);

        FetchPost(null, null);
        LogAndSetInfo(ResourceStrings.GetString(135212) + Profile.Command + ResourceStrings.GetString(135247) + Profile.Caption);
    }
}

internal sealed class ActionDocument
{
    private ActionItem _action;
    public ActionItem Action
    {
        get => _action;
        private set => _action = value;
    }

    public static ActionDocument Parse(string xml)
    {
        XmlElement responseResult = XmlLoader.CreateXmlDocument(xml).DocumentElement[ResourceStrings.GetString(137211)];
        if (responseResult != null)
        {
            return new ActionDocument
            {
                Action = ActionItem.FromXml(responseResult)
            };
        }
        return new ActionDocument();
    }
}

internal sealed class ActionApplyOperation : ServiceRequest
{
    private ActionItem _action;
    public ActionItem Action
    {
        get => _action;
        private set => _action = value;
    }

    protected override string BuildName() => ResourceStrings.GetString(136965) + Action.Command + ResourceStrings.GetString(137052) + Action.Caption;

    public ActionApplyOperation(ActionItem action) : base(ResourceStrings.GetString(137025))
    {
        Action = action;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();

        SetHeader(ResourceStrings.GetString(136842), Action.Caption);
        SetHeader(ResourceStrings.GetString(137075), Action.Command);
        Action = ActionDocument.Parse(FetchWithKey(null, null)).Action;
        LogAndSetInfo(ResourceStrings.GetString(137080) + Action.Command + ResourceStrings.GetString(136858) + Action.Caption);
    }
}
