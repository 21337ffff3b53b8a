// Addresses of the outside services and help pages the program opens or calls. Each service address is a
// setting: an environment variable (CYLELIN_*_URL) overrides its default, so tests can point it at a stand-in.
using System;

internal static class Endpoints
{
    // Reads a service address from the environment variable, else the default.
    public static string Setting(string variable, string defaultValue)
    {
        string value = Environment.GetEnvironmentVariable(variable);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }

    // The product web site: help pages, registration, support.
    public static string ServiceBase => EnsureSlash(Setting("CYLELIN_SERVICE_URL", "https://s3browser.cylelin.example/"));

    public static string HelpBase => EnsureSlash(Setting("CYLELIN_HELP_URL", ServiceBase + "help/"));

    // Update check (UpdateCheckTask posts the version as JSON).
    public static string UpdateCheckUrl => Setting("CYLELIN_UPDATE_URL", ServiceBase + "api/update-check");

    // Crash reports (PostBodyTask posts the report text).
    public static string CrashReportUrl => Setting("CYLELIN_CRASH_URL", ServiceBase + "api/crash-report");

    // Log upload (LogUploader posts the zipped logs).
    public static string ExportUrl => Setting("CYLELIN_LOG_UPLOAD_URL", ServiceBase + "api/log-upload");

    // Licence key check.
    public static string LicenseUrl => Setting("CYLELIN_LICENSE_URL", ServiceBase + "api/license");

    // URL shorteners of the web-link dialog (PrimaryServiceRequest, SecondaryServiceRequest).
    public static string ShortenerPrimaryUrl => Setting("CYLELIN_SHORTENER1_URL", "https://api.tinyurl.com/create");

    public static string ShortenerSecondaryUrl => Setting("CYLELIN_SHORTENER2_URL", "https://api-ssl.bitly.com/v4/shorten");

    // Where AWS access keys are created (shown as text on the login panel).
    public const string RawPrefix = "https://console.aws.amazon.com/iam/home#/security_credentials";

    public static string HomePage => ServiceBase;

    public static string ChangelogPage => ServiceBase + "changelog";

    // A page of the web site named by a short code (register, help, support).
    public static class SignedRequests
    {
        public static string BuildCodeUrl(string code) => ServiceBase + Uri.EscapeDataString(code ?? string.Empty);
    }

    private static string EnsureSlash(string url) => url.EndsWith("/") ? url : url + "/";

    private static string Help(string page) => HelpBase + page + ".html";

    public static string StatusUrl => Help("bucket-public-access");
    public static string ProfileUrl => Help("accounts");
    public static string LoginUrl => Help("getting-started");
    public static string LogoutUrl => Help("add-account");
    public static string ImportUrl => Help("notifications");
    public static string BackupUrl => Help("options");

    public static class SearchLinks
    {
        public static string Query => Help("index");
        public static string Results => UpdateCheckUrl;
    }

    public static class UserLinks
    {
        public static string Verify => Help("bucket-info");
        public static string Login => Help("create-bucket");
        public static string Me => Help("filter-by-name");
        public static string Preferences => Help("bucket-restore-point");
        public static string ChangePassword => Help("access-links");

        public static class Teams
        {
            public static string Invites => Help("rule-new");
            public static string Roster => Help("bucket-records");
            public static string Roles => Help("rule-edit");
        }

        public static class Groups
        {
            public static string All => Help("bucket-settings");
            public static string Members => Help("bucket-settings-rules");
        }

        public static class Friends
        {
            public static string Requests => Help("sync-new");
            public static string List => Help("sync-edit");
        }

        public static class Billing
        {
            public static string Payments => Help("bucket-throttle");

            public static class Refunds
            {
                public static string Request => Help("saved-states");
            }
        }

        public static class Notifications
        {
            public static string Read => Help("folder-picker");
        }
    }

    public static class LegalLinks
    {
        public static string Privacy => Help("page-list");
        public static string Terms => Help("external-key");
    }

    public static class ShareLinks
    {
        public static string Share => Help("bucket-sharing");

        public static class ShareAuth
        {
            public static string TokenUrl => Help("restore-objects");
            public static string Scope => Help("restore-options");
        }
    }

    public static class ReportLinks
    {
        public static string Yearly => Help("filter-by-date");
        public static string Monthly => Help("filter-by-size");
        public static string Export => Help("filter-by-type");

        public static class Exports
        {
            public static string Xml => Help("browse-folders");
            public static string Pdf => Help("browser-windows");
        }

        public static class Webhooks
        {
            public static class WebhookActions
            {
                public static string Test => Help("header-rules");
                public static string Rotate => Help("header-rule-new");
                public static string Revoke => Help("header-rule-edit");
            }
        }
    }

    public static class PushLinks
    {
        public static class PushStatus
        {
            public static string Devices => Help("settings");
        }

        public static class PushActions
        {
            public static string Unsubscribe => Help("list-rule-new");
            public static string Test => Help("list-rule-edit");
            public static string Subscribe => Help("list-rules");
        }
    }

    public static class PlainLinks
    {
        public static string Start => Endpoints.Help("password");
        public static string Help => Endpoints.Help("password-reset");
    }

    public static class OAuthLinks
    {
        public static class Tokens
        {
            public static string Revoke => Help("browser");
            public static string Introspect => Help("select-file");
        }

        public static class Sessions
        {
            public static string Expired => Help("access-links-pages");
        }
    }

    public static class MailLinks
    {
        public static string Outbox => Help("conditions");
        public static string Inbox => Help("bucket-logging");

        public static class MailTemplates
        {
            public static string Welcome => Help("item-list");
            public static string Reset => Help("secret-key");
            public static string Invoice => Help("secret-key-options");
        }
    }

    public static class ItemLinks
    {
        public static string Base => Help("account-manager");

        public static class ItemActions
        {
            public static string RenameAll => Help("page-editor-form");
            public static string Rename => Help("page-editor");
            public static string RemoveConfirm => Help("confirm-delete");
            public static string Edit => Help("list-rule-edit");
            public static string ArchiveAll => Help("drive-input");
            public static string Archive => Help("drive-input-options");
        }
    }

    public static class ImageLinks
    {
        public static string Thumbnail => Help("value-rules");
        public static string Original => Help("value-rule-edit");
        public static string Full => Help("value-rule-new");
    }

    public static class HomeLinks
    {
        public static string Index => Help("column-rules");
    }

    public static class FileLinks
    {
        public static string Preview => Help("preview");
        public static string Download => Help("download");
    }

    public static class AccountLinks
    {
        public static string Base => Help("web-urls");
        public static string Summary => Help("web-urls-summary");
        public static string Details => Help("web-urls-details");
    }
}
