using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed class FilterEditor : DialogBase
{
    public FilterSettings Filter { get; private set; }

    readonly CheckBox chkEnabled = new CheckBox();
    readonly TextBox edtKeys = new TextBox();
    readonly TextBox edtPattern = new TextBox();

    public FilterEditor(FilterSettings filter)
        : base(ResourceStrings.GetString(29178), ResourceStrings.GetString(29053), ResourceStrings.GetString(27644), null)
    {
        layoutCustomHost(filter);
        ResumeLayout(true);
        populateCustomHost();
    }
    void layoutCustomHost(FilterSettings filter)
    {
        contentLayout.RowCount = 6;
        for (byte i = 0; i < contentLayout.RowCount; ++i)
            contentLayout.RowStyles.Add(new RowStyle(1 == i ? SizeType.Percent : SizeType.Absolute, 1 == i ? 100F : 0F));
        chkEnabled.Text = ResourceStrings.GetString(27306);
        chkEnabled.AutoSize = true;
        chkEnabled.Margin = new Padding(3, 0, 0, 0);
        chkEnabled.Checked = filter.Enabled;
        chkEnabled.TabIndex = 0;
        edtKeys.AccessibleName = ResourceStrings.GetString(21311);
        edtKeys.Multiline = edtKeys.AcceptsReturn = true;
        edtKeys.ScrollBars = ScrollBars.Vertical;
        edtKeys.Dock = DockStyle.Fill;
        edtKeys.Margin = new Padding(20, 6, 0, 0);
        edtKeys.Text = filter.FormatKeys();
        edtKeys.Enabled = chkEnabled.Checked;
        edtKeys.TabIndex = 1;
        HintLabel keysHint = new HintLabel { Text = ResourceStrings.GetString(21475), AutoSize = true, BackColor = Color.Transparent, Dock = DockStyle.Fill, Margin = new Padding(17, 8, 0, 18) };
        TextLabel patternLabel = new TextLabel { Text = ResourceStrings.GetString(21464), AutoSize = true, BackColor = Color.Transparent, Margin = Padding.Empty };
        edtPattern.AccessibleName = ResourceStrings.GetString(21391);
        edtPattern.Dock = DockStyle.Top;
        edtPattern.Margin = new Padding(20, 6, 0, 0);
        edtPattern.Text = TextNormalizer.Normalize(filter.Pattern?.Trim());
        edtPattern.TabIndex = 2;
        HintLabel patternHint = new HintLabel { Text = ResourceStrings.GetString(21287), AutoSize = true, BackColor = Color.Transparent, Dock = DockStyle.Fill, Margin = new Padding(17, 8, 0, 0) };
        contentLayout.Controls.Add(chkEnabled, 0, 0);
        contentLayout.Controls.Add(edtKeys, 0, 1);
        contentLayout.Controls.Add(keysHint, 0, 2);
        contentLayout.Controls.Add(patternLabel, 0, 3);
        contentLayout.Controls.Add(edtPattern, 0, 4);
        contentLayout.Controls.Add(patternHint, 0, 5);
    }
    void populateCustomHost()
    {
        chkEnabled.CheckedChanged += new EventHandler(chkEnabled_CheckedChanged);
        Shown += new EventHandler(wnd_Shown);
    }
    protected override void ShowExistingForm()
    {
        CompositeKey[] keys = FilterSettings.ParseKeys(edtKeys.Text);
        FilterSettings value = new FilterSettings();
        value.Enabled = chkEnabled.Checked && keys.Any();
        value.Keys = keys;
        value.Pattern = TextNormalizer.Normalize(edtPattern.Text.Trim());
        Filter = value;
    }

    #region Event handling

    void chkEnabled_CheckedChanged(object sender, EventArgs e)
    {
        edtKeys.Enabled = chkEnabled.Checked;
    }
    void wnd_Shown(object sender, EventArgs e)
    {
        if (edtKeys.Enabled)
            edtKeys.Focus();
        else
            chkEnabled.Focus();
    }

    #endregion
}
