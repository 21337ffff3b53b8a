// Bucket name checks: the S3 naming rules, and whether a name can be used as a host name (virtual-hosted style, acceleration).
using System.Text.RegularExpressions;

internal static class InputValidator
{
    private static readonly Regex BucketName = new Regex("^[a-z0-9][a-z0-9.-]{1,61}[a-z0-9]$", RegexOptions.Compiled);
    private static readonly Regex IpAddress = new Regex(@"^\d{1,3}(\.\d{1,3}){3}$", RegexOptions.Compiled);

    /// <summary>Whether a bucket name follows the S3 naming rules; the reason in message when not.</summary>
    public static bool Validate(string name, out string message)
    {
        message = null;
        if (string.IsNullOrEmpty(name))
        {
            message = "Bucket name cannot be empty.";
        }
        else if (name.Length < 3 || name.Length > 63)
        {
            message = "Bucket name must be between 3 and 63 characters long.";
        }
        else if (!BucketName.IsMatch(name))
        {
            message = "Bucket name can consist only of lowercase letters, numbers, dots (.) and hyphens (-), and must begin and end with a letter or number.";
        }
        else if (name.Contains("..") || name.Contains(".-") || name.Contains("-."))
        {
            message = "Bucket name must not contain two adjacent periods, or a period next to a hyphen.";
        }
        else if (IpAddress.IsMatch(name))
        {
            message = "Bucket name must not be formatted as an IP address.";
        }
        return message == null;
    }

    /// <summary>Whether a bucket name can be the first label of a host name: valid and without dots.</summary>
    public static bool IsDnsCompatible(string name)
    {
        string message;
        return Validate(name, out message) && !name.Contains(".");
    }
}
