// PageToolbar: the strip at the top of a ToolStripTabPage that shows which bucket, folder or objects the page is showing.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class PageToolbar : DpiAwareToolStrip
{
    private readonly ToolStripLabel locationLabel;

    public PageToolbar()
    {
        locationLabel = new ToolStripLabel();
        SuspendLayout();
        locationLabel.Name = "locationLabel";
        locationLabel.TextAlign = ContentAlignment.MiddleLeft;
        Dock = DockStyle.Top;
        GripStyle = ToolStripGripStyle.Hidden;
        Padding = new Padding(2, 1, 2, 1);
        Name = "pageToolbar";
        Items.Add(locationLabel);
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>Shows the path (bucket) the page works on and the one object it shows, if any.</summary>
    public void b(string path, Cookie item)
    {
        c(path, item == null ? null : new Cookie[] { item });
    }

    /// <summary>Shows the path and the selected objects: the object's full key when one is selected, else their count.</summary>
    public void c(string path, Cookie[] items)
    {
        string location = path ?? string.Empty;
        Cookie[] selected = items ?? new Cookie[0];
        if (selected.Length == 1)
        {
            location = location.TrimEnd('/') + "/" + selected[0].Name;
        }
        else if (selected.Length > 1)
        {
            location = location + "  (" + selected.Length + " items selected)";
        }
        locationLabel.Text = location;
        locationLabel.ToolTipText = location;
    }
}
