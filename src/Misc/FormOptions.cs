// FormOptions: the options of a sync pair (ServerEntry.Options), edited in OptionsForm3 and saved as one text value.
using System;

internal sealed class FormOptions
{
    /// <summary>Sync type (0, 1 or 2; agw names it): source-only items are copied for 0 and 2.</summary>
    public int SourceMode;
    public bool rememberCredentials;
    /// <summary>Items that exist only on the target side are deleted.</summary>
    public bool TargetEnabled;
    public bool enableContextHelp;
    public bool disablePasswordEncryption;
    public bool rememberPasswordEncrypted;

    /// <summary>The options as saved text: the values in order, separated by commas.</summary>
    public string a()
    {
        return string.Join(",", new string[]
        {
            SourceMode.ToString(System.Globalization.CultureInfo.InvariantCulture),
            Flag(rememberCredentials), Flag(TargetEnabled), Flag(enableContextHelp),
            Flag(disablePasswordEncryption), Flag(rememberPasswordEncrypted)
        });
    }

    /// <summary>Reads the text written by a(); missing or unreadable values keep their defaults.</summary>
    public static FormOptions b(string text)
    {
        FormOptions options = new FormOptions();
        string[] parts = (text ?? string.Empty).Split(',');
        int mode;
        if (int.TryParse(parts[0].Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out mode))
        {
            options.SourceMode = mode;
        }
        options.rememberCredentials = Flag(parts, 1);
        options.TargetEnabled = Flag(parts, 2);
        options.enableContextHelp = Flag(parts, 3);
        options.disablePasswordEncryption = Flag(parts, 4);
        options.rememberPasswordEncrypted = Flag(parts, 5);
        return options;
    }

    private static string Flag(bool value)
    {
        return value ? "1" : "0";
    }

    private static bool Flag(string[] parts, int index)
    {
        return index < parts.Length && parts[index].Trim() == "1";
    }
}
