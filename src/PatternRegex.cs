/*
 * Builds a regular expression from a literal value. The value is escaped with Regex.Escape, two
 * escaped sequences are swapped for looked-up fragments, and a looked-up prefix and suffix wrap
 * the result.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

#pragma warning disable SYSLIB1045
public class PatternRegex : Regex
{
    public PatternRegex(string pattern) : base(PatternRegex.BuildPattern(pattern))
    {
    }

    public PatternRegex(string pattern, RegexOptions options) : base(PatternRegex.BuildPattern(pattern), options)
    {
    }

    public static string BuildPattern(string value)
    {
        return ResourceStrings.GetString(227171) + Regex.Escape(value).Replace(ResourceStrings.GetString(227069), ResourceStrings.GetString(227066)).Replace(ResourceStrings.GetString(227047), ResourceStrings.GetString(227044)) + ResourceStrings.GetString(227042);
    }
}
