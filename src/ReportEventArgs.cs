using System;

/// <summary>
/// Holds the full report text, with the brief report or its failure message.
/// </summary>
public class ReportEventArgs : EventArgs
{
    public string Text;
}
