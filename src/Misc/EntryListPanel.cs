// EntryListPanel: an editable table of tags (key and value, ProfileRecord2) for the filter of a lifecycle rule (SettingsDialog9); a new row is typed into the last line.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

internal sealed class EntryListPanel : UserControl
{
    private System.ComponentModel.IContainer components = null;
    private DataGridView grid;
    private DataGridViewTextBoxColumn keyColumn;
    private DataGridViewTextBoxColumn valueColumn;

    public EntryListPanel()
    {
        this.InitializeComponent();
    }

    /// <summary>The tags in the table (rows without a key are left out).</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ProfileRecord2[] Entries
    {
        get
        {
            List<ProfileRecord2> entries = new List<ProfileRecord2>();
            foreach (DataGridViewRow row in this.grid.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                string key = Convert.ToString(row.Cells[0].Value)?.Trim();
                if (!string.IsNullOrEmpty(key))
                {
                    entries.Add(new ProfileRecord2 { Name = key, Value = Convert.ToString(row.Cells[1].Value)?.Trim() ?? string.Empty });
                }
            }
            return entries.ToArray();
        }
    }

    /// <summary>Adds a tag as a row.</summary>
    public void AddItem(ProfileRecord2 item)
    {
        this.grid.Rows.Add(item.Name, item.Value);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.grid = new System.Windows.Forms.DataGridView();
        this.keyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
        this.SuspendLayout();
        //
        // grid
        //
        this.grid.AllowUserToAddRows = true;
        this.grid.AllowUserToDeleteRows = true;
        this.grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
        this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.keyColumn, this.valueColumn });
        this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.grid.Location = new System.Drawing.Point(0, 0);
        this.grid.Name = "grid";
        this.grid.RowHeadersWidth = 24;
        this.grid.Size = new System.Drawing.Size(654, 186);
        this.grid.TabIndex = 0;
        //
        // keyColumn
        //
        this.keyColumn.HeaderText = "Key";
        this.keyColumn.MaxInputLength = 128;
        this.keyColumn.Name = "keyColumn";
        //
        // valueColumn
        //
        this.valueColumn.HeaderText = "Value";
        this.valueColumn.MaxInputLength = 256;
        this.valueColumn.Name = "valueColumn";
        //
        // EntryListPanel
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.Controls.Add(this.grid);
        this.Name = "EntryListPanel";
        this.Size = new System.Drawing.Size(654, 186);
        ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
        this.ResumeLayout(false);
    }
}
