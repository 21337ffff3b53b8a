// FilterBase: a filter of the list filters: its editor control, name, hint and pattern.
using System;
using System.Windows.Forms;

public interface FilterBase
{
    /// <summary>Raised when the user changes the filter.</summary>
    event EventHandler FilterChanged;

    /// <summary>Raised on a key release in the filter's control.</summary>
    event KeyEventHandler KeyUp;

    /// <summary>Whether the filter has what it needs to filter.</summary>
    bool Ready { get; }

    /// <summary>The filter's name.</summary>
    string Name { get; }

    /// <summary>The filter's hint to the user.</summary>
    string Hint { get; }

    /// <summary>The filter's pattern as text (stored and restored).</summary>
    string Pattern { get; set; }

    /// <summary>The control that edits the filter.</summary>
    Control Control { get; }
}
