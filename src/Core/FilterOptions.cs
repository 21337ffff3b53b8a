// List view options (filter mode, header, footer with page size), kept in a setting as Base64 of a query string.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;

internal sealed class FilterOptions
{
    public int Mode;
    public bool ShowHeader = true;
    public bool ShowFooter = true;
    public int PageSize = 30;

    public static FilterOptions FromBase64(string text)
    {
        var result = new FilterOptions();
        if (string.IsNullOrEmpty(text))
            return result;
        try
        {
            var values = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Convert.FromBase64String(text)).Replace(';', '&'));
            if (values["mode"] != null) result.Mode = int.Parse(values["mode"], CultureInfo.InvariantCulture);
            if (values["header"] != null) result.ShowHeader = bool.Parse(values["header"]);
            if (values["footer"] != null) result.ShowFooter = bool.Parse(values["footer"]);
            if (values["pagesize"] != null) result.PageSize = int.Parse(values["pagesize"], CultureInfo.InvariantCulture);
        }
        catch (Exception ex)
        {
            Logger.LogWarning("Cannot read the list view options: " + ex.Message);
        }
        return result;
    }

    public string ToBase64()
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(this.ToQueryString()));
    }

    // "name=value;" pairs.
    public string ToQueryString()
    {
        var pairs = new List<string>
        {
            "mode=" + this.Mode.ToString(CultureInfo.InvariantCulture),
            "header=" + (this.ShowHeader ? "true" : "false"),
            "footer=" + (this.ShowFooter ? "true" : "false"),
            "pagesize=" + this.PageSize.ToString(CultureInfo.InvariantCulture)
        };
        return string.Join(";", pairs) + ";";
    }
}
