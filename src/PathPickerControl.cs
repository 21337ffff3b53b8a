/*
 * Path picker whose click opens one of three dialogs, chosen from the current text, and raises
 * PathSelected when a choice is confirmed. The Text setter substitutes a resource placeholder for
 * empty input, and OnTextChanged recolours the control for the theme and for whether HasValue
 * holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class PathPickerControl : PathPicker
{
    /// <summary>
    /// Must be set before a click that reaches SelectPath or SelectS3Path; it is invoked once for
    /// each dialog opened.
    /// </summary>
    public Func<ConfigItem3> DialogFactory;

    /// <summary>
    /// Set by the dialog that supplied the last accepted path; SelectLocalPath and non-matching
    /// picks reset it to null.
    /// </summary>
    public ConfigItem3 SelectedTarget;

    public override string Text
    {
        get
        {
            return base.Text;
        }

        set
        {
            base.Text = string.IsNullOrEmpty(value) ? ResourceStrings.GetString(73472) : value;
        }
    }

    public bool HasValue
    {
        get
        {
            return !string.IsNullOrEmpty(Text) && !Text.StartsWith(ResourceStrings.GetString(73474));
        }
    }

    public PathPickerControl()
    {
        DialogTitle = ResourceStrings.GetString(73554);
    }

    protected override bool SelectPath()
    {
        using (PathPickerForm frm = new PathPickerForm(this.DialogFactory()))
        {
            if (DialogResult.OK == frm.ShowDialog())
            {
                Text = frm.SelectedPath;
                // Tested on the stored Text, which is the placeholder if the dialog returned an
                // empty path.
                SelectedTarget = Text.StartsWith(ResourceStrings.GetString(73372)) ? frm.Settings : null;
                return true;
            }
        }

        return false;
    }

    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);

        if (SelectFolder())
        {
            this.PathSelected?.Invoke(this, EventArgs.Empty);
        }
    }

    private bool SelectFolder()
    {
        // With no usable path yet, the general picker is used.
        if (!HasValue)
        {
            return SelectPath();
        }

        if (Text.StartsWith(ResourceStrings.GetString(73385)))
        {
            return SelectS3Path();
        }

        return SelectLocalPath();
    }

    private bool SelectS3Path()
    {
        // Substring(3) drops the first three characters of the text before handing it to the
        // browser.
        using (BrowserForm2 frm = new BrowserForm2(DialogFactory(), new NameValueEntry(Text.Substring(3)), 0))
        {
            if (DialogResult.OK == frm.ShowDialog())
            {
                Text = ResourceStrings.GetString(73465) + frm.SelectedLocation.FullText;
                SelectedTarget = frm.SelectedContainer;
                return true;
            }
        }

        return false;
    }

    private bool SelectLocalPath()
    {
        FileDialogWrapper frm = new FileDialogWrapper { InitialDirectory = Text };

        if (frm.ShowDialog(this.Handle))
        {
            // Only the first selected name is kept.
            Text = frm.FileNames[0];
            SelectedTarget = null;
            return true;
        }

        return false;
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        this.BackColor = AppSettings.Instance.UsesDarkTheme ? ThemeColors.Input : SystemColors.Control;
        this.ForeColor = HasValue ? (AppSettings.Instance.UsesDarkTheme ? ThemeColors.TextColor : SystemColors.ControlText) : (AppSettings.Instance.UsesDarkTheme ? ThemeColors.Muted : SystemColors.ControlDarkDark);
    }
}

internal sealed class IconTabPage : TabPage
{
    public IconTabPage()
    {
        this.Text = ResourceStrings.GetString(73290);
        // Index into the owning TabControl's ImageList.
        this.ImageIndex = 0;
    }
}
