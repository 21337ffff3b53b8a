/*
 * Shows one panel from ItemList at a time, chosen through a combo box whose texts
 * StatusTexts.Instance maps to and from panel Index values. Assigning ItemList fills the combo and
 * docks every panel, hidden, inside itemPanel, relaying each panel's Changed and Committed as the
 * selector's own events. A new kind, set by the combo or by SelectedKind, goes through
 * ShowSelectedPanel, which swaps the visible panel, resizes the control and raises Changed then
 * Applied. The combo handler is attached by Stop, which the constructor calls after
 * InitializeComponent.
 */
using System.Linq;

sealed partial class SettingsSelector : PanelBase
{
    /// <summary>
    /// Header area above itemPanel, which starts at y = 90 in InitializeComponent.
    /// </summary>
    private readonly System.Drawing.Size baseSize = new System.Drawing.Size(535, 90);
    private PanelBase[] items = new PanelBase[0];

    private int SelectedKind
    {
        get
        {
            return StatusTexts.Instance[kindComboBox.Text];
        }

        set
        {
            kindComboBox.Text = StatusTexts.Instance[value];
            ShowSelectedPanel();
        }
    }

    private PanelBase SelectedPanel
    {
        get
        {
            // Null when no panel's Index equals SelectedKind, including when ItemList is empty.
            return ItemList.FirstOrDefault(IsSelected);
        }
    }

    public override System.Drawing.Size MinimumSize
    {
        get
        {
            if (SelectedPanel == null) return baseSize;

            // Width is the larger of 535 and the panel's width; height adds the panel below the
            // header, e.g. a panel minimum of 200 gives 90 + 200 = 290.
            return new System.Drawing.Size(
                new int[] { this.baseSize.Width, this.SelectedPanel.MinimumSize.Width }.Max(),
                new int[] { this.baseSize.Height, this.baseSize.Height + this.SelectedPanel.MinimumSize.Height }.Max());
        }
    }

    public override int Index
    {
        get
        {
            return SelectedKind;
        }
    }

    public SettingsSelector()
    {
           InitializeComponent();
           Start();
           Stop();
    }

    public override ConditionBase Owner
    {
        get
        {
            // Needs a selected panel; SelectedPanel is null when no kind matches.
            return SelectedPanel.Owner;
        }

        set
        {
            // The kind is set first so SelectedPanel resolves to the panel matching this condition
            // before it receives it.
            SelectedKind = value.KindIndex;
            SelectedPanel.Owner = value;
        }
    }

    public override bool CanEdit
    {
        get
        {
            // False while no panel is selected.
            return SelectedPanel != null && SelectedPanel.CanEdit;
        }
    }

    public override void Start()
    {
    }

    public override bool Validate()
    {
        return SelectedPanel != null && SelectedPanel.Validate();
    }

    private void FillKindList(System.Collections.Generic.IEnumerable<PanelBase> panels)
    {
        kindComboBox.Items.Clear();
        // One entry per panel, in ItemList order, so each entry maps back to a panel Index.
        kindComboBox.Items.AddRange(panels.Select(panel => StatusTexts.Instance[panel.Index]).ToArray());
    }

    private void AttachPanels(System.Collections.Generic.IEnumerable<PanelBase> panels)
    {
        itemPanel.Controls.Clear();

        foreach (var panel in panels)
        {
            // Relays panel events so listeners subscribe to the selector only.
            panel.Committed += OnPanelCommitted;
            // Panels stay hidden until ShowSelectedPanel shows the matching one.
            panel.Visible = false;
            panel.Changed += OnPanelChanged;
            panel.Dock = System.Windows.Forms.DockStyle.Fill;

            itemPanel.Controls.Add(panel);
        }
    }

    public PanelBase[] ItemList
    {
        get
        {
            return items;
        }

        set
        {
            items = value;
            FillKindList(value);
            AttachPanels(value);
        }
    }

    public event System.EventHandler Applied;

    public override event System.EventHandler Committed;
    public override event System.EventHandler Changed;

    public override void Stop()
    {
        // Each call adds another subscription, so OnKindChanged would run once per call.
        kindComboBox.SelectedIndexChanged += OnKindChanged;
    }

    private void ShowSelectedPanel()
    {
        // Hides all panels first so at most the selected one stays visible.
        foreach (var panel in ItemList) panel.Hide();
        SelectedPanel?.Show();

        // Size follows MinimumSize, scaled by DpiScaling for this control's DPI.
        this.Size = new System.Drawing.Size(
            DpiScaling.ScaleValue(MinimumSize.Width, ControlDpi.Of(this)),
            DpiScaling.ScaleValue(MinimumSize.Height, ControlDpi.Of(this))
        );

        // Changed is raised before Applied on every panel switch.
        Changed?.Invoke(this, System.EventArgs.Empty);
        Applied?.Invoke(this, System.EventArgs.Empty);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    private bool IsSelected(PanelBase panel)
    {
        return SelectedKind == panel.Index;
    }

    private void OnPanelChanged(object sender, System.EventArgs e)
    {
        Changed?.Invoke(this, System.EventArgs.Empty);
    }

    private void OnPanelCommitted(object sender, System.EventArgs e)
    {
        Committed?.Invoke(this, System.EventArgs.Empty);
    }

    private void OnKindChanged(object sender, System.EventArgs e)
    {
        ShowSelectedPanel();
    }

    private void InitializeComponent()
    {
    this.hintLabel = new HintLabel();
    this.itemPanel = new System.Windows.Forms.Panel();
    this.kindComboBox = new ChoiceBox();
    this.titleLabel = new TextLabel();
    this.SuspendLayout();
    // 
    // cw
    // 
    this.hintLabel.AutoSize = true;
    this.hintLabel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
    this.hintLabel.Location = new System.Drawing.Point(17, 56);
    this.hintLabel.Name = "cw";
    this.hintLabel.Size = new System.Drawing.Size(279, 16);
    this.hintLabel.TabIndex = 108;
    this.hintLabel.Text = "Wie möchten Sie die Größe der Datei angeben?";
    // 
    // cu
    // 
    this.itemPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                    | System.Windows.Forms.AnchorStyles.Left
                    | System.Windows.Forms.AnchorStyles.Right;
    this.itemPanel.Location = new System.Drawing.Point(0, 90);
    this.itemPanel.Name = "cu";
    this.itemPanel.Size = new System.Drawing.Size(535, 270);
    this.itemPanel.TabIndex = 106;
    // 
    // cv
    // 
    this.kindComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
                    | System.Windows.Forms.AnchorStyles.Right;
    this.kindComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
    this.kindComboBox.FormattingEnabled = true;
    this.kindComboBox.Location = new System.Drawing.Point(20, 26);
    this.kindComboBox.Name = "cv";
    this.kindComboBox.Size = new System.Drawing.Size(515, 24);
    this.kindComboBox.TabIndex = 0;
    // 
    // cx
    // 
    this.titleLabel.AutoSize = true;
    this.titleLabel.Location = new System.Drawing.Point(0, 0);
    this.titleLabel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
    this.titleLabel.Name = "cx";
    this.titleLabel.Size = new System.Drawing.Size(103, 16);
    this.titleLabel.TabIndex = 107;
    this.titleLabel.Text = "Dateigröße eingeben";
    // 
    // eq
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
    this.BackColor = System.Drawing.SystemColors.Control;
    this.Controls.Add(this.itemPanel);
    this.Controls.Add(this.titleLabel);
    this.Controls.Add(this.kindComboBox);
    this.Controls.Add(this.hintLabel);
    this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
    this.Margin = new System.Windows.Forms.Padding(4);
    this.Name = "eq";
    this.Size = new System.Drawing.Size(535, 360);
    this.ResumeLayout(false);
    this.PerformLayout();

    }

    #region komponenten
    private ChoiceBox kindComboBox;
    private HintLabel hintLabel;
    private System.Windows.Forms.Panel itemPanel;
    private TextLabel titleLabel;
    #endregion
}
