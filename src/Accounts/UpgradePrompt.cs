// UpgradePrompt: tells an unlicensed user that a limit of the free version was reached and offers the product page.
using System.Windows.Forms;

internal static class UpgradePrompt
{
    /// <summary>Shows the limit message; Yes opens the product page where the Pro version is offered.</summary>
    public static void Show(string title, string message)
    {
        DialogResult result = MessageBox.Show(message + "\n\nOpen the product page now?", title, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
        if (DialogResult.Yes == result)
        {
            HelpLinkLabel.OpenTopic(Endpoints.HomePage);
        }
    }
}
