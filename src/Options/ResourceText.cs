// ResourceText: the texts of the licence key dialog (MainForm5) and its key check, by number.
using System.Collections.Generic;

internal static class ResourceText
{
    private static readonly Dictionary<int, string> Texts = new Dictionary<int, string>
    {
        { 0, "Unregistered copy: the limits of the free version apply (2 accounts, 5 rules, 2 threads)." },
        { 1, "Licensed to {0}." },
        { 2, "Checking the licence key" },
        { 3, "The licence key was not accepted." },
        { 4, "The licence server accepted the key." },
        { 5, "This copy is still unregistered." },
        { 6, "Check that the key was entered exactly as you received it. If the problem persists, contact support." }
    };

    public static string LoadText(int number)
    {
        string text;
        return Texts.TryGetValue(number, out text) ? text : string.Empty;
    }
}
