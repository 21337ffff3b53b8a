// RuleChecker: the counter of a group of transfers (a DelegatingResolver, so downloads can carry it) that decides, asking the user once or for each file, what happens when a target file already exists.
using System;
using System.Collections.Generic;

/// <summary>Asks what to do with an existing file: returns 1 = overwrite, 2 = skip, 3 = cancel; applyToAll = for the rest of the group.</summary>
internal delegate int ConflictPrompt(string text, out bool applyToAll);

internal sealed class RuleChecker : DelegatingResolver
{
    /// <summary>The prompt (SelectionForm).</summary>
    public static ConflictPrompt Resolver;

    /// <summary>The decision for the whole group: 0 = ask, 1 = overwrite, 2 = skip, 3 = cancel (skip the rest), 4 = keep both (save under a new name).</summary>
    public int CurrentState;

    /// <summary>The files the user let be overwritten: a transfer checks its target again before it writes it, and is not asked twice.</summary>
    private readonly HashSet<string> allowed = new HashSet<string>();

    /// <summary>Whether a transfer may write its target; false = leave it (the transfer is paused). rename: write beside it under a new name.</summary>
    public bool TryCheck(ConfigItem3 session, string identifier, string host, string path, out bool rename)
    {
        rename = false;
        if (string.IsNullOrEmpty(path) || !LongPathFile.FileExists(path))
        {
            return true;
        }
        int decision;
        lock (this.Gate)
        {
            decision = this.allowed.Contains(path) ? 1 : this.CurrentState;
            if (decision == 0)
            {
                if (!AppSettings.Instance.ConfirmOverwrite.Enabled)
                {
                    decision = 1;
                }
                else if (Resolver == null)
                {
                    decision = 2;
                }
                else
                {
                    bool applyToAll;
                    decision = Resolver(path, out applyToAll);
                    if (applyToAll || decision == 3)
                    {
                        this.CurrentState = decision;
                    }
                    else if (decision == 1)
                    {
                        this.allowed.Add(path);
                    }
                }
            }
        }
        switch (decision)
        {
            case 1:
                return true;
            case 4:
                rename = true;
                return true;
            default:
                return false;
        }
    }
}
