// DelegatingResolver: the reference counter of a group of downloads that asks the user (through the UI's handlers) for the password of encrypted files, and remembers it for the group.
using System;

/// <summary>Asks for a password: text = the file; answer = what to do; remember = use it for the rest of the group; input = the password.</summary>
internal delegate void PasswordPrompt(string text, ref SortField answer, ref bool remember, ref string input);

internal class DelegatingResolver : RefCounter
{
    /// <summary>The first prompt for a file's password (MainForm).</summary>
    public static PasswordPrompt Resolver;

    /// <summary>The prompt after a wrong password (FilterDialog).</summary>
    public static PasswordPrompt FallbackResolve;

    /// <summary>The answer remembered for the whole group (None = ask for each file).</summary>
    public SortField ResolvedItem;

    /// <summary>The password remembered for the whole group.</summary>
    public string ResolvedName;

    /// <summary>Asks for the password of a file the first time.</summary>
    public void ResolvePrimary(string name, ref SortField answer, ref string password)
    {
        this.Ask(Resolver, name, ref answer, ref password);
    }

    /// <summary>Asks again after a wrong password; gives up (throws) when nobody answers or the user cancels.</summary>
    public void ResolveFallback(string name, ref SortField answer, ref string password)
    {
        this.Ask(FallbackResolve ?? Resolver, name, ref answer, ref password);
        if (answer != SortField.Modified && answer != SortField.Size && answer != SortField.Name)
        {
            throw new OperationCanceledException("No password was given for " + name + ".");
        }
    }

    private void Ask(PasswordPrompt prompt, string name, ref SortField answer, ref string password)
    {
        SortField choice = SortField.None;
        bool remember = false;
        string input = password;
        if (prompt != null)
        {
            prompt(name, ref choice, ref remember, ref input);
        }
        answer = choice;
        password = input;
        if (remember)
        {
            this.ResolvedItem = choice;
            this.ResolvedName = input;
        }
    }
}
