// The program's licence state and product facts. This copy is unlicensed and nothing in it can change that:
// the unlicensed limits (2 accounts, 5 rules, 2 threads, compression level 6) stay in force.
internal static class AppState
{
    // The licensee as a key would name it: i = licensed to, f = licence key. Empty: no licence.
    internal sealed class LicenseOwner
    {
        public readonly string i = string.Empty;
        public readonly string f = string.Empty;
    }

    // Product facts sent with the update check.
    internal sealed class ProductInfo
    {
        public string AppUrl => Endpoints.HomePage;
        public string ChangelogUrl => Endpoints.ChangelogPage;
    }

    public static readonly LicenseOwner dtx = new LicenseOwner();

    public static readonly ProductInfo Current = new ProductInfo();

    // Licensed copy (also: registered, pro edition, no support/upgrade link). Always false here.
    public static bool IsLicensed => false;

    // The daily online re-check of the licence key applies (only to a licensed copy).
    public static bool ph_ => IsLicensed;

    // The licence needs no online re-check.
    public static bool pi_ => false;

    // Quiet mode: no status banners (as "transfer queued"); off unless the program sets it.
    public static bool IsSilent { get; set; }

    // The inputs of a connection dialog stay locked while its test result is shown.
    public static bool AllowEditing => false;
}
