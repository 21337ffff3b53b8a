using System;
using System.Drawing;
using System.Windows.Forms;

sealed class MappingEditor : DialogBase
{
    readonly ChoiceBox cbCategory = new ChoiceBox();
    readonly TextBox edtNames = new TextBox();

    public RecordSet Entry { get; private set; }

    public MappingEditor(RecordSet entry)
        : base(ResourceStrings.GetString(28935), ResourceStrings.GetString(32491), ResourceStrings.GetString(32283), null)
    {
        layoutCustomHost(entry);
        ResumeLayout(true);
        populateCustomHost();
    }
    void layoutCustomHost(RecordSet entry)
    {
        contentLayout.RowCount = 3;
        for (byte i = 0; i < contentLayout.RowCount; ++i)
            contentLayout.RowStyles.Add(new RowStyle(1 == i ? SizeType.Percent : SizeType.Absolute, 1 == i ? 100F : 0F));
        cbCategory.AccessibleName = ResourceStrings.GetString(32132);
        cbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
        cbCategory.Items.AddRange(ErrorLabels.Instance.Values);
        cbCategory.Text = ErrorLabels.Instance[entry.Code];
        cbCategory.Dock = DockStyle.Fill;
        cbCategory.Margin = new Padding(3, 0, 0, 0);
        cbCategory.TabIndex = 0;
        edtNames.AccessibleName = ResourceStrings.GetString(32197);
        edtNames.Multiline = edtNames.AcceptsReturn = true;
        edtNames.ScrollBars = ScrollBars.Vertical;
        edtNames.Dock = DockStyle.Fill;
        edtNames.Margin = new Padding(3, 6, 0, 0);
        edtNames.Text = entry.JoinedNames;
        edtNames.Enabled = entry.Code != 0;
        edtNames.TabIndex = 1;
        HintLabel hint = new HintLabel { Text = ResourceStrings.GetString(32245), AutoSize = true, BackColor = Color.Transparent, Dock = DockStyle.Fill, Margin = new Padding(0, 8, 0, 0) };
        contentLayout.Controls.Add(cbCategory, 0, 0);
        contentLayout.Controls.Add(edtNames, 0, 1);
        contentLayout.Controls.Add(hint, 0, 2);
    }
    void populateCustomHost()
    {
        cbCategory.SelectedIndexChanged += new EventHandler(cbCategory_SelectedIndexChanged);
        Shown += new EventHandler(wnd_Shown);
    }
    protected override void ShowExistingForm()
    {
        Entry = new RecordSet(ErrorLabels.Instance[cbCategory.Text], edtNames.Text);
    }

    #region Event handling

    void cbCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
        edtNames.Enabled = ErrorLabels.Instance[cbCategory.Text] != 0;
    }
    void wnd_Shown(object sender, EventArgs e)
    {
        if (edtNames.Enabled)
            edtNames.Focus();
        else
            cbCategory.Focus();
    }

    #endregion
}
