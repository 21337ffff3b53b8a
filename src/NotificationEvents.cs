/*
 * Small event argument types that carry a flag, text, a name, a node, or content with a caption.
 * The flagged variants inherit IsFlagged from FlagEventArgs.
 */
using System;

internal class FlagEventArgs : EventArgs
{
    public bool IsFlagged;
};
internal sealed class TextEventArgs : EventArgs
{
    public string Text;
};

internal sealed class FlaggedTextEventArgs : FlagEventArgs
{
    public string Value;
}

internal sealed class FlaggedNodeEventArgs : FlagEventArgs
{
    public ConfigItem3 Node;
}

internal sealed class NameEventArgs : EventArgs
{
    public string Name;
}

/// <summary>
/// Content starts empty rather than null. The protected constructor means only derived types such
/// as CaptionEventArgs can be created.
/// </summary>
internal abstract class BaseContentEventArgs : EventArgs
{
    public string Content = string.Empty;
    protected BaseContentEventArgs() { }
}
internal sealed class CaptionEventArgs : BaseContentEventArgs
{
    public string Caption = string.Empty;
}
