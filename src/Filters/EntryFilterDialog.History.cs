// EntryFilterDialog (history part): manage and clear the recent filters of the dialog's history menu.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed partial class EntryFilterDialog
{
    /// <summary>Lists the recent filters and lets the user remove some of them.</summary>
    private void ManageFilters()
    {
        this.history.Reload();
        RuleSet3[] filters = this.GetHistory();

        using (Form form = new Form())
        using (ListBox list = new ListBox())
        using (Button btnRemove = new Button())
        using (Button btnClose = new Button())
        using (FlowLayoutPanel buttons = new FlowLayoutPanel())
        {
            form.Text = ResourceStrings.GetString(87405).Replace("&", string.Empty).TrimEnd('.');
            form.Font = this.Font;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ClientSize = new Size(560, 320);
            form.MinimizeBox = form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            form.CancelButton = btnClose;

            list.Dock = DockStyle.Fill;
            list.SelectionMode = SelectionMode.MultiExtended;
            list.IntegralHeight = false;
            list.HorizontalScrollbar = true;
            list.Items.AddRange(filters.Select(filter => (object)filter.ToString()).ToArray());

            btnRemove.Text = "&Remove";
            btnRemove.AutoSize = true;
            btnRemove.Enabled = false;
            btnClose.Text = "&Close";
            btnClose.AutoSize = true;
            btnClose.DialogResult = DialogResult.Cancel;

            buttons.Dock = DockStyle.Bottom;
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnRemove);

            list.SelectedIndexChanged += (_, _) => btnRemove.Enabled = list.SelectedIndices.Count > 0;
            btnRemove.Click += (_, _) =>
            {
                int[] selected = list.SelectedIndices.Cast<int>().OrderByDescending(index => index).ToArray();
                foreach (int index in selected)
                {
                    this.history.Remove(filters[index]);
                    list.Items.RemoveAt(index);
                }
                filters = filters.Where((_, index) => !selected.Contains(index)).ToArray();
            };

            form.Controls.Add(list);
            form.Controls.Add(buttons);
            MainForm6.ApplyThemeToForm(form);
            form.ShowDialog(this);
        }

        this.RefreshHistoryMenu();
    }

    /// <summary>Empties the history of this kind of filter.</summary>
    private void ClearHistory()
    {
        this.history.Clear();
        this.RefreshHistoryMenu();
    }
}
