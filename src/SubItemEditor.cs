/*
 * Shows a link label and a text label that sit beside the second column of the list view row whose
 * key matches ItemKey. A 10 ms timer keeps calling UpdateLayout, which finds the row again, moves
 * both controls, recolours them to match the row's selection and theme, and hides them when the
 * row is gone or scrolled under the header. Pressing the text label selects that row, and clicks
 * on either control return focus to the list view.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class SubItemEditor : HelpLinkLabel
{
    readonly ScaledListView listView;
    string itemKey;
    private TextLabel textLabel;
    private Timer refreshTimer;
    /// <summary>
    /// Holds the hover colour for unselected rows; the constructor replaces the initial value with
    /// the base HoverColor.
    /// </summary>
    readonly Color defaultForeColor = SystemColors.HotTrack;

    public SubItemEditor(ScaledListView listView, string key)
    {
        defaultForeColor = base.HoverColor;

        this.listView = listView;
        // The key must be set before the timer starts, because every tick looks up the row by this
        // key.
        ItemKey = key;
        CreateControls();
        Schedule();
    }

    private void CreateControls()
    {
        Parent = listView;
        this.AutoSize = true;

        textLabel = new TextLabel()
        {
            Parent = listView,
            AutoSize = true,
        };

        // Polling keeps the labels placed correctly while the list scrolls, resizes or changes
        // selection.
        refreshTimer = new CallbackTimer() { Interval = 10, Enabled = true, TickCallback = (x, y) => this.UpdateLayout() };
        this.Disposed += (x, y) => refreshTimer.Dispose();
    }

    private void Schedule()
    {
        // While the pointer is over the link, layout and colour updates pause. Leaving the link or
        // pressing on it resumes them.
        this.MouseEnter += (x, y) => refreshTimer.Enabled = false;
        this.MouseLeave += (x, y) => refreshTimer.Enabled = true;
        this.MouseDown += (x, y) => refreshTimer.Enabled = true;
        this.Click += (x, y) => listView.Focus();
        textLabel.MouseDown += (x, y) =>
        {
            var item = listView.FindItem(ItemKey);
            if (item != null)
            {
                // ModifierKeys is compared for equality, so Ctrl+Shift together falls through to
                // the branch that clears the selection and selects only this row.
                if (Keys.Control == ModifierKeys)
                    item.Selected = true;
                else
                if (Keys.Shift == ModifierKeys)
                    item.Selected = true;
                else
                {
                    listView.SelectedItems.Clear();
                    item.Selected = true;
                }
            }

            listView.Focus();
        };
    }

    public override string Text
    {
        get
        {
            return base.Text;
        }

        set
        {
            base.Text = value;
            this.UpdateLayout();
        }
    }

    public string EditText
    {
        get
        {
            return textLabel.Text;
        }

        set
        {
            textLabel.Text = value;
            this.UpdateLayout();
        }
    }

    public string ToolTipText
    {
        set
        {
            new System.Windows.Forms.ToolTip().SetToolTip(this, value);
        }
    }

    public string FullText
    {
        get
        {
            // FullText is the link text, then a resource string, then the label text.
            return this.Text + ResourceStrings.GetString(84766) + this.EditText;
        }
    }

    public string ItemKey
    {
        get
        {
            return itemKey;
        }

        private set
        {
            itemKey = value;
        }
    }

    public void ResetContent()
    {
        ResetText();
        EditText = string.Empty;
    }

    private void UpdateLayout()
    {
        if (listView.IsDisposed)
            return;

        var item = listView.FindItem(ItemKey);
        if (item != null)
        {
            // Assumes the row has at least two subitems.
            this.PlaceBeside(item.SubItems[1]);
            if (item.Selected)
                ApplySelectedColors();
            else
                ApplyNormalColors();
        }

        var headerHeight = ListViewExtensions.GetHeaderHeight(listView);
        // The link is shown only when the row's top is at or below the header's height, so it
        // never draws over the column header. The text label is shown whenever the row exists.
        this.Visible = item != null && item.Bounds.Top >= headerHeight;
        textLabel.Visible = item != null;
    }

    private void PlaceBeside(ListViewItem.ListViewSubItem subItem)
    {
        var textSize = TextRenderer.MeasureText(subItem.Text, subItem.Font);
        var imageWidth = listView.SmallImageList != null ? listView.SmallImageList.ImageSize.Width : 0;
        var labelOffset = DpiScaling.ScaleValue(1, ControlDpi.Of(listView));
        var spacing = DpiScaling.ScaleValue(2, ControlDpi.Of(listView));
        // For example, with subitem bounds Top 40 and Height 20, a control height of 16 and a
        // spacing of 2, Top = 40 + 2 + 2 = 44. With Left 100, text width 30 and an image width of
        // 16, Left = 100 + 30 + 16 + 2 = 148.
        this.Top = subItem.Bounds.Top + (subItem.Bounds.Height - this.Height) / 2 + spacing;
        this.Left = subItem.Bounds.Left + textSize.Width + imageWidth + spacing;
        textLabel.Left = this.Left + this.Width;
        textLabel.Top = this.Top - labelOffset;
    }

    private void ApplySelectedColors()
    {
        // In the dark theme the selection colour is used whether or not the list has focus.
        // Otherwise a focused list gets Highlight and an unfocused one gets Control.
        var back = listView.Focused ? AppSettings.Instance.UsesDarkTheme ? ThemeColors.SelectionBackColor : SystemColors.Highlight : AppSettings.Instance.UsesDarkTheme ? ThemeColors.SelectionBackColor : SystemColors.Control;
        BackColor = back;
        base.HoverColor = listView.Focused ? AppSettings.Instance.UsesDarkTheme ? HelpLinkLabel.dzb : SystemColors.HighlightText : AppSettings.Instance.UsesDarkTheme ? HelpLinkLabel.dzb : SystemColors.ControlText;

        textLabel.BackColor = back;
        textLabel.ForeColor = listView.Focused ? AppSettings.Instance.UsesDarkTheme ? ThemeColors.TextColor : SystemColors.HighlightText : AppSettings.Instance.UsesDarkTheme ? ThemeColors.TextColor : SystemColors.ControlText;
    }

    private void ApplyNormalColors()
    {
        this.BackColor = AppSettings.Instance.UsesDarkTheme ? ThemeColors.DarkBackground : SystemColors.Window;
        // Restores the hover colour that was captured in the constructor.
        base.HoverColor = defaultForeColor;
        textLabel.BackColor = this.BackColor;
        textLabel.ForeColor = AppSettings.Instance.UsesDarkTheme ? ThemeColors.TextColor : SystemColors.ControlText;
    }
}
