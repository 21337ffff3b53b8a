/*
 * Parses colon-separated text into server, instance and database parts. TryParse turns any
 * exception from Parse, including one from null text, into false with a null spec.
 */
using System;

internal sealed class ConnectionSpec
{
    public string Database;
    public string Server;
    public string Instance;

    public static bool TryParse(string text,
        out ConnectionSpec spec)
    {
        try
        {
            spec = ConnectionSpec.Parse(text);
            return true;
        }
        catch (Exception)
        {
            spec = null;
            return false;
        }
    }

    public static ConnectionSpec Parse(string text)
    {
        // Needs exactly six colon parts, with the last holding one slash. For example,
        // "a:b:c:i:s:x/d" gives Instance "i", Server "s" and Database "d"; parts 0 to 2 and "x"
        // are ignored.
        string[] parts = text.Split(':');
        if (parts.Length != 6)
        {
            throw new Exception(ResourceStrings.GetString(99296) + text);
        }

        string[] resource = parts[5]
            .Split('/');
        if (resource.Length != 2)
        {
            throw new Exception(ResourceStrings.GetString(99296) + text);
        }

        return new ConnectionSpec
        {
            Server = parts[4]
            ,
            Database = resource[1]
            ,
            Instance = parts[3]
        }
        ;
    }
}
