// The IAM requests that SyncJob2 (delete user) runs first to remove what a user still holds: signing certificates, attached policies, MFA devices, SSH keys and the console password.
using System.Collections.Generic;
using System.Linq;
using System.Xml;

/// <summary>Reads the members of one IAM list answer ({Action}Result/{List}/member), page by page.</summary>
internal static class IamListPage
{
    public static XmlElement[] Parse(string xml, string resultName, string listName, out bool hasMore, out string marker)
    {
        XmlElement result = XmlLoader.CreateXmlDocument(xml).DocumentElement?[resultName];
        hasMore = false;
        marker = null;
        if (result == null)
        {
            return new XmlElement[0];
        }
        hasMore = XmlNodeExtensions.GetBool(result, ResourceStrings.GetString(146099));
        marker = result[ResourceStrings.GetString(142409)]?.InnerText;
        return result[listName] == null ? new XmlElement[0] : result[listName].ChildNodes.OfType<XmlElement>().ToArray();
    }
}

/// <summary>Base of the list requests on one user: sends the action with UserName and follows Marker until the list is complete.</summary>
internal abstract class UserListTask<T> : ServiceRequest
{
    protected readonly string userName;
    private readonly string resultName;
    private readonly string listName;
    private readonly string what;

    protected UserListTask(string action, string userName, string what, string listName) : base(action)
    {
        this.userName = userName;
        this.resultName = action + "Result";
        this.listName = listName;
        this.what = what;
    }

    protected T[] Found = new T[0];

    protected abstract T Read(XmlElement member);

    protected override string BuildName()
    {
        return "Listing " + what + " of user " + userName;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();
        SetHeader(ResourceStrings.GetString(142402), userName);
        List<T> values = new List<T>();
        string marker = null;
        bool hasMore;
        do
        {
            if (!string.IsNullOrEmpty(marker))
            {
                SetHeader(ResourceStrings.GetString(142409), marker);
            }
            else
            {
                RemoveHeader(ResourceStrings.GetString(142409));
            }
            values.AddRange(IamListPage.Parse(FetchWithKey(-1, null), resultName, listName, out hasMore, out marker).Select(Read));
        } while (hasMore && !string.IsNullOrEmpty(marker) && !IsTerminal);
        Found = values.ToArray();
        LogAndSetInfo(string.Format("{0} {1} found for user {2}", Found.Length, what, userName));
    }
}

/// <summary>Base of the requests that remove one thing (named by a parameter) from a user.</summary>
internal abstract class UserRemoveTask : ServiceRequest
{
    private readonly string userName;
    private readonly string parameter;
    private readonly string value;
    private readonly string what;

    protected UserRemoveTask(string action, string userName, string parameter, string value, string what) : base(action)
    {
        this.userName = userName;
        this.parameter = parameter;
        this.value = value;
        this.what = what;
    }

    protected override string BuildName()
    {
        return "Removing " + what + " " + value + " of user " + userName;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();
        if (!string.IsNullOrEmpty(userName))
        {
            SetHeader(ResourceStrings.GetString(142402), userName);
        }
        SetHeader(parameter, value);
        FetchWithKey(null, null);
        LogAndSetInfo("Removed " + what + " " + value + " of user " + userName);
    }
}

/// <summary>A signing certificate of a user.</summary>
internal sealed class PageItem2
{
    /// <summary>The certificate's id.</summary>
    public string Url;

    public static PageItem2 FromXml(XmlNode node)
    {
        return new PageItem2 { Url = node["CertificateId"]?.InnerText };
    }
}

/// <summary>Lists the signing certificates of a user.</summary>
internal sealed class PageFetchTask : UserListTask<PageItem2>
{
    public PageFetchTask(string userName) : base("ListSigningCertificates", userName, "signing certificate(s)", "Certificates")
    {
    }

    public PageItem2[] Items
    {
        get { return Found; }
    }

    protected override PageItem2 Read(XmlElement member)
    {
        return PageItem2.FromXml(member);
    }
}

/// <summary>Deletes a signing certificate of a user.</summary>
internal sealed class PageUpdateTask : UserRemoveTask
{
    public PageUpdateTask(string userName, string certificateId) : base("DeleteSigningCertificate", userName, "CertificateId", certificateId, "signing certificate")
    {
    }
}

/// <summary>A managed policy attached to a user.</summary>
internal sealed class RecordItem
{
    /// <summary>The policy's ARN.</summary>
    public string Status;

    public static RecordItem FromXml(XmlNode node)
    {
        return new RecordItem { Status = node["PolicyArn"]?.InnerText };
    }
}

/// <summary>Lists the managed policies attached to a user.</summary>
internal sealed class RecordFetchTask : UserListTask<RecordItem>
{
    public RecordFetchTask(string userName) : base("ListAttachedUserPolicies", userName, "attached policies", "AttachedPolicies")
    {
    }

    public RecordItem[] Records
    {
        get { return Found; }
    }

    protected override RecordItem Read(XmlElement member)
    {
        return RecordItem.FromXml(member);
    }
}

/// <summary>Detaches a managed policy from a user.</summary>
internal sealed class RecordUpdateTask : UserRemoveTask
{
    public RecordUpdateTask(string userName, string policyArn) : base("DetachUserPolicy", userName, "PolicyArn", policyArn, "attached policy")
    {
    }
}

/// <summary>An MFA device of a user.</summary>
internal sealed class LinkItem
{
    /// <summary>The device's serial number (an ARN for a virtual device).</summary>
    public string Url;

    /// <summary>A virtual device: it is deleted once deactivated.</summary>
    public bool IsExternal
    {
        get { return !string.IsNullOrEmpty(Url) && Url.StartsWith("arn:"); }
    }

    public static LinkItem FromXml(XmlNode node)
    {
        return new LinkItem { Url = node["SerialNumber"]?.InnerText };
    }
}

/// <summary>Lists the MFA devices of a user.</summary>
internal sealed class LinkFetchTask : UserListTask<LinkItem>
{
    public LinkFetchTask(string userName) : base("ListMFADevices", userName, "MFA device(s)", "MFADevices")
    {
    }

    public LinkItem[] Links
    {
        get { return Found; }
    }

    protected override LinkItem Read(XmlElement member)
    {
        return LinkItem.FromXml(member);
    }
}

/// <summary>Deactivates an MFA device of a user.</summary>
internal sealed class LinkUpdateTask : UserRemoveTask
{
    public LinkUpdateTask(string userName, string serialNumber) : base("DeactivateMFADevice", userName, "SerialNumber", serialNumber, "MFA device")
    {
    }
}

/// <summary>Deletes a (deactivated) virtual MFA device.</summary>
internal sealed class PageRemoveTask : UserRemoveTask
{
    public PageRemoveTask(string serialNumber) : base("DeleteVirtualMFADevice", null, "SerialNumber", serialNumber, "virtual MFA device")
    {
    }
}

/// <summary>An SSH public key of a user.</summary>
internal sealed class CategoryItem
{
    /// <summary>The key's id.</summary>
    public string Label;

    public static CategoryItem FromXml(XmlNode node)
    {
        return new CategoryItem { Label = node["SSHPublicKeyId"]?.InnerText };
    }
}

/// <summary>Lists the SSH public keys of a user.</summary>
internal sealed class CategoryFetchTask : UserListTask<CategoryItem>
{
    public CategoryFetchTask(string userName) : base("ListSSHPublicKeys", userName, "SSH public key(s)", "SSHPublicKeys")
    {
    }

    public CategoryItem[] Categories
    {
        get { return Found; }
    }

    protected override CategoryItem Read(XmlElement member)
    {
        return CategoryItem.FromXml(member);
    }
}

/// <summary>Deletes an SSH public key of a user.</summary>
internal sealed class CategoryUpdateTask : UserRemoveTask
{
    public CategoryUpdateTask(string userName, string keyId) : base("DeleteSSHPublicKey", userName, "SSHPublicKeyId", keyId, "SSH public key")
    {
    }
}

/// <summary>Deletes the console password (login profile) of a user.</summary>
internal sealed class RemoveDirectoryTask : ServiceRequest
{
    private readonly string userName;

    public RemoveDirectoryTask(string userName) : base("DeleteLoginProfile")
    {
        this.userName = userName;
    }

    protected override string BuildName()
    {
        return "Deleting the console password of user " + userName;
    }

    public override void Execute()
    {
        if (IsReady)
        {
            return;
        }
        LogDisplay();
        SetHeader(ResourceStrings.GetString(142402), userName);
        FetchWithKey(null, null);
        LogAndSetInfo("Deleted the console password of user " + userName);
    }
}
