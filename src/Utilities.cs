/*
 * Groups unrelated static helpers: a locked, size-capped cache mapping file extensions to type
 * names, an administrator check with an elevated relaunch of the running assembly, text-based JSON
 * and XmlWriter-based XML pretty-printers, and a regex test for digit strings ending in repeated
 * ".13". The helpers share no state; only TranslationCache keeps a static dictionary, guarded by a
 * lock so concurrent callers see a consistent cache. Failures in the cache and XML paths are
 * logged and turned into a fallback value rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Xml;
using System.Text.RegularExpressions;
using System.IO;

using System.ComponentModel;
using Newtonsoft.Json;
using Formatting = Newtonsoft.Json.Formatting;

public class TranslationCache
{
    // Default MIME type if no match is found
    private static readonly string DefaultContentType = @"application/octet-stream";

    // Cache for efficient repeated lookups
    private static readonly Dictionary<string, string> _mimeCache = new Dictionary<string, string>();

    /// <summary>
    /// Looks up by extension, so "a.txt" and "b.txt" share one entry; a new extension is resolved
    /// through NativeMethods.GetFileTypeName and stored while the cache holds 250 or fewer entries,
    /// so it can grow to 251, and later misses are answered by GetDefautContentTtype without being
    /// cached.
    /// </summary>
    public static string Translate(string key)
    {
        try
        {
            lock (_mimeCache)
            {
                var normalizedKey = LongPathFile.GetExtension(key);
                if (_mimeCache.ContainsKey(normalizedKey))
                {
                    return _mimeCache[normalizedKey];
                }
                else
                {
                    if (_mimeCache.Count <= 250)
                    {
                        var mimeType = NativeMethods.GetFileTypeName(normalizedKey);
                        _mimeCache[normalizedKey] = mimeType;
                        return mimeType;
                    }
                    else
                    {
                        return GetDefautContentTtype(key);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception, including one from GetExtension or the native lookup, is logged and
            // the generic DefaultContentType returned.
            Logger.LogError(string.Format(@"Error resolving MIME type: {0}", ex));
            return DefaultContentType;
        }
    }

    private static string GetDefautContentTtype(string key)
    {
        try
        {
            // Normalize the key before default type is assigned
            var normalizedKey = LongPathFile.GetExtension(key).Trim('.').ToUpper() + @" File";

            // Example: "report.pdf" gives ".pdf", trimmed to "pdf" and upper-cased, giving "PDF
            // File".
            return normalizedKey;
        }
        catch (Exception ex)
        {
            Logger.LogError(@"Error occurred in default content type. Error msg: " + ex.ToString());
            return DefaultContentType;
        }
    }
}

public static class ElevationHelper
{
    public static bool IsAdministrator
    {
        get
        {
            var id = WindowsIdentity.GetCurrent();

            try
            {
                var principal = new WindowsPrincipal(id);
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            finally
            {
                // Disposed in finally so the identity is released even if building the principal
                // or the role check throws.
                id?.Dispose();
            }
        }
    }

    // Launches the executable with administrative privileges
    public static bool RelaunchElevated(string[] arguments)
    {
        // When already elevated nothing is started and true is returned; exceptions other than
        // Win32Exception propagate to the caller.
        if (IsAdministrator == false)
            try
            {
                var startinfo
                    = new ProcessStartInfo
                    {
                        FileName = Assembly.GetExecutingAssembly().Location,
                        Verb = @"runas",
                        Arguments = string.Join(@" ", Array.ConvertAll(arguments, a => "\"" + a + "\"")) // Attach arguments to the executable
                    };

                // Starting the new process does not end this one, so the caller decides whether to
                // exit after a true result.
                Process.Start(startinfo);
            }
            catch (Win32Exception) // User declined the request
            {
                return false;
            }

        return true;
    }
}

public static class JsonFormatter
{
    public static string Format(string input)
    {
        const int step = 2;
        if (string.IsNullOrEmpty(input))
        {
            return string.Empty;
        }

        // These replacements run over the whole text, string contents included, before the
        // character pass below.
        input = input.Replace("\r\n", "\n");
        input = input.Replace("\r", "");
        input = input.Replace(@"	", "");
        input = input.Replace(@" ,", @",");
        input = input.Replace(@" :", @":");
        input = input.Replace(@"{ ", @"{");
        input = input.Replace(@"[ ", @"[");
        input = input.Replace(@" }", @"}");
        input = input.Replace(@" ]", @"]");

        // One line for each value: a break after an opening bracket and a comma, and before a closing bracket, outside strings.
        var broken = new StringBuilder();
        bool quoted = false, escaped = false;
        foreach (char c in input)
        {
            if (quoted)
            {
                // Inside a string only an unescaped quote ends it; escaped flips on each
                // backslash, so after two backslashes the next quote does close the string.
                quoted = escaped || c != '"';
                escaped = !escaped && c == '\\';
            }
            else if (c == '"')
                quoted = true;
            else if (c == '\n' || (char.IsWhiteSpace(c) && (broken.Length == 0 || broken[broken.Length - 1] == '\n')))
                continue;
            else if ((c == '}' || c == ']') && broken.Length > 0 && broken[broken.Length - 1] != '\n')
                broken.Append('\n');
            broken.Append(c);
            if (!quoted && (c == '{' || c == '[' || c == ','))
                broken.Append('\n');
        }
        input = broken.ToString();

        // Example: {"a":[1,2]} becomes the lines {, "a":[, 1,, 2, ], }; each line holding an
        // opener adds 2 to every later line and each holding a closer subtracts 2 from itself
        // onward, giving indents 0, 2, 4, 4, 2, 0.
        var lines = input.Split('\n');
        var intline = new int[lines.Length];
        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].IndexOfAny(new[] { '{', '[' }) != -1)
            {
                var j = i + 1;
                for (; j < lines.Length; j++)
                    intline[j] += step;
            }

            if (lines[i].IndexOfAny(new[] { '}', ']' }) != -1)
                for (var j = i; j < lines.Length; j++)
                    intline[j] -= step;
        }

        for (var i = 0; i < lines.Length; i++)
        {
            // Counts of zero or below, such as from unbalanced closers, leave the line unindented.
            if (intline[i] > 0)
                lines[i] = new string(' ', intline[i]) + lines[i];
        }

        var jsonresult = string.Join("\r\n", lines);

        return jsonresult;
    }
}

public static class XmlFormatter
{
    public static string Format(string text)
    {
        // Any failure, whether parsing in XmlLoader.CreateXmlDocument or writing, reaches the
        // catch and the input is returned unchanged.
        try
        {
            var build = new StringBuilder();
            var settings = new XmlWriterSettings
            {
                Indent = true,
                NewLineHandling = NewLineHandling.Entitize,
            };

            using (var writer = XmlWriter.Create(build, settings))
            {
                var document = XmlLoader.CreateXmlDocument(text);

                // WriteContentTo writes the document's children; the using block flushes the
                // writer into build before it is read.
                document.WriteContentTo(writer);
            }

            return build.ToString();
        }

        catch (Exception x)
        {
            Logger.LogWarning(string.Format(@"Error occurred while formatting XML. Error msg: {0}", x));

            return text;
        }
    }
}

public static class PatternMatcher
{
    private static readonly Regex regexA = new Regex(@"^(\d+)(\.13){1,3}$", RegexOptions.Compiled);
    private static readonly Regex regexB = new Regex(@"^(\d+)(\.13){1,1}$", RegexOptions.Compiled);

    public static bool IsSuspicious(string input)

    {
        var validA = regexA.IsMatch(input);
        var validB = regexB.IsMatch(input);

        return validA || validB;
    }
}
