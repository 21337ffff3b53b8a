using System.Collections.Generic;
using System.IO;
using System.Text;

// The program's string table: UI texts, formats and protocol strings by id, read from the
// embedded Resources/strings.tsv (UTF-8 "id<TAB>text" lines; \t, \n, \r and \\ escaped).
internal static class ResourceStrings
{
    private static readonly Dictionary<int, string> table = Load();

    public static string GetString(int id)
    {
        string text;
        return table.TryGetValue(id, out text) ? text : string.Empty;
    }

    private static Dictionary<int, string> Load()
    {
        var result = new Dictionary<int, string>();
        using (Stream stream = typeof(ResourceStrings).Assembly.GetManifestResourceStream("cylelin.ui.strings.tsv"))
        using (var reader = new StreamReader(stream, Encoding.UTF8))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                int tab = line.IndexOf('\t');
                int id;
                if (tab > 0 && int.TryParse(line.Substring(0, tab), out id))
                    result[id] = Unescape(line.Substring(tab + 1));
            }
        }
        return result;
    }

    private static string Unescape(string text)
    {
        if (text.IndexOf('\\') < 0)
            return text;
        var sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '\\' && i + 1 < text.Length)
            {
                c = text[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            else
                sb.Append(c);
        }
        return sb.ToString();
    }
}

// The second, smaller string store of the transfer pipeline; its ids share the table above.
internal static class StringResources
{
    public static string bi(int id) => ResourceStrings.GetString(id);
}
