// SettingsPanel: a plain panel holding a group of settings controls that are shown or hidden together.
using System.Windows.Forms;

internal class SettingsPanel : Panel
{
}
