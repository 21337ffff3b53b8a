using System.Text;
using System.Windows.Forms;

/// <summary>Dialog extensions</summary>
internal static class ErrorReporter
{
    /// <summary>Shows a dialog and sets the text to status label (if set)</summary>
    /// <param name="request">The error message and inner exception.</param>
    public static void ShowError(BaseRequest request)
    {
        // Passes no status label and no extra message, so only the dialog is shown.
        ErrorReporter.ShowErrorDetails(request, null, null);
    }

    /// <summary>Shows a dialog and sets the text to status label (if set)</summary>
    /// <param name="request">The error message and inner exception.</param>
    /// <param name="statusLabel">The status label to update</param>
    public static void ShowErrorWithStatus(BaseRequest request, ToolStripStatusLabel statusLabel)
    {
        ErrorReporter.ShowErrorDetails(request, statusLabel, null);
    }

    /// <summary>Shows a dialog and sets the text to status label (if set)</summary>
    /// <param name="request">The error message and inner exception.</param>
    /// <param name="statusLabel">The status label to update</param>
    /// <param name="message">Optional error message to use as well</param>
    public static void ShowErrorDetails(BaseRequest request, ToolStripStatusLabel statusLabel, string message)
    {
        // The request must not be null, since its InstanceId is read before anything else.
        var text = new StringBuilder();
        // A zero InstanceId skips this leading line; any other value adds it.
        if (request.InstanceId != 0)
        {
            text.AppendLine(ResourceStrings.GetString(67793));
        }
        // The display name is framed above and below by the same resource line, which also closes
        // the summary.
        text.AppendLine(ResourceStrings.GetString(67816));
        text.AppendLine(request.DisplayName);
        text.AppendLine(ResourceStrings.GetString(67816));
        text.AppendLine(ResourceStrings.GetString(67667));
        text.AppendLine();
        text.AppendLine(request.ErrorSummary);
        text.AppendLine(ResourceStrings.GetString(67816));
        // The extra message and its heading are added only when the message is neither null nor
        // empty.
        if (!string.IsNullOrEmpty(message))
        {
            text.AppendLine(ResourceStrings.GetString(67650));
            text.AppendLine(message);
        }

        // Error message
        System.Windows.Forms.MessageBox.Show(text.ToString(), Messages.ServiceUrl, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        // The label gets only the error summary, not the full dialog text.
        if (statusLabel != null)
        {
            statusLabel.Text = request.ErrorSummary;
        }
    }
}
