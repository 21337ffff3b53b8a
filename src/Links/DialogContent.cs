// DialogContent: the texts, images and help address a PromptDialog shows.
using System.Drawing;

internal sealed class DialogContent
{
    // the logo in its DPI sizes
    public Image[] Images;
    // the text of the link to the service's page
    public string Message;
    // the window title
    public string Caption;
    // the label of the input box
    public string Detail;
    // the line under the title
    public string Header;
    // the address the link opens
    public string ActionTarget;
    // the bold title
    public string Title;
}
