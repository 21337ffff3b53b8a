/*
 * Edits an EditorState in a dialog: a trimmed title, a mode picked from a drop-down, an enabled
 * flag and a list of FilterState entries shown as list view rows. The constructor builds the
 * controls, picks new-or-edit texts and images, wires events, then loads a clone of the given
 * state (or a default one) through the State setter. Reading State builds a new EditorState from
 * the controls. Each row keeps its FilterState in Tag, and FilterEditorForm supplies new or
 * changed entries. UpdateControlStatus recomputes which buttons are enabled after each change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed class ListEditorForm : MainForm6
{
    /// <summary>
    /// Passed to the base constructor and also returned by BaseMinimumSize.
    /// </summary>
    private static readonly Size MinimumFormSize = new Size(550, 650);

    /// <summary>
    /// Set in InitializeForm. Its first image goes into pbLogo, and the whole array is exposed as
    /// ButtonImages.
    /// </summary>
    private Image[] logoImages;

    protected override PictureBox LogoBox { get { return pbLogo; } }
    protected override Image[] ButtonImages { get { return logoImages; } }
    protected override Size BaseMinimumSize { get { return MinimumFormSize; } }
    protected override Button DefaultButton { get { return btnSave; } }

    public EditorState State
    {
        // The title is trimmed, and each row's FilterState is passed through Clone as it is
        // collected from lsvBookmarks.Scrolled.
        get
        {
            var data = new EditorState
            {
                Enabled = chkAutoSwitch.Checked,
                Title = txtRegex.Text.Trim(),
                Mode = ChoiceTable.Names[cmbSortOrder.Text],
            };
            data.Filters = lsvBookmarks.Scrolled.Select(item => item.Clone()).ToArray();
            return data;
        }
        set
        {
            this.chkAutoSwitch.Checked = value.Enabled;
            {
                this.txtRegex.Text = value.Title;
            }
            this.cmbSortOrder.Text = ChoiceTable.Names[value.Mode];
            // Clearing first keeps rows from an earlier state from mixing with the new ones.
            // AddTab also refreshes the button state for each row.
            this.lsvBookmarks.Items.Clear();
            {
                CommonExtensions.ForEach(value.Filters, item => AddTab(item.Clone()));
            }
        }
    }

    public ListEditorForm(EditorState data)
        : base(MinimumFormSize)
    {
        InitializeComponent();
        var isNew = data == null;
        InitializeForm(isNew);
        InitializeEvent();

        // The null check after this line also covers a Clone call that returns null, so x is never
        // null when it reaches the State setter.
        var x = isNew ? null : data.Clone();
        if (x == null)
        {
            x = new EditorState();
            x.Title = "New filter";
            x.Mode = 0;
            x.Filters = new FilterState[0];
        }
        // This runs after InitializeForm, because the setter writes cmbSortOrder.Text and the
        // combo box gets its items there.
        this.State = x;

        ApplyThemeToForm(this);
        ApplyDarkModeIfActive(this);
    }

    /// <summary>
    /// a is true when the form creates a new entry, and false when it edits one.
    /// </summary>
    private void InitializeForm(bool a)
    {
        this.Text = a ? "Bucket Manage Configuration - New" : "Bucket Manage Configuration - Edit";
        {
            this.logoImages = a ? ImageSets.ThirdImages : ImageSets.FourthImages;
            this.pbLogo.Image = this.logoImages[0];
            this.lblTitle.Text = this.Text;
            this.btnSave.Text = a ? "&Create" : "&Update";
        }
        this.cmbSortOrder.Items.AddRange(ChoiceTable.Names.Values);
    }

    private void InitializeEvent()
    {
        txtRegex.TextChanged += (a, b) => UpdateControlStatus();

        lsvBookmarks.KeyUp += ListView_KeyUp;
        lsvBookmarks.SizeChanged += LsvBookmarks_SizeChanged;
        lsvBookmarks.MouseDoubleClick += (a, b) => EditItem();
        lsvBookmarks.SelectedIndexChanged += (a, b) => UpdateControlStatus();

        tsbtnAdd.Click += (a, b) => CreateItem();
        tsbtnEdit.Click += (a, b) => EditItem();
        tsbtnDelete.Click += (a, b) =>
        {
            lsvBookmarks.RemoveSelectedItems();
            UpdateControlStatus();
        };

        this.btnSave.Click += (a, b) =>
        {
            // The handler closes with OK only when CheckIfRegexEmpty returns true. Otherwise the
            // dialog stays open after the warning.
            if (CheckIfRegexEmpty())
            {
                CloseWithResult(DialogResult.OK);
            }
        };
        this.btnCancel.Click += (a, b) => CloseWithResult(DialogResult.Cancel);

        // Columns are sized once the list has its shown size. The message call is queued with
        // BeginInvoke, so it runs after the Shown handlers return.
        Shown += (a, b) =>
        {
            LsvBookmarks_SizeChanged(lsvBookmarks, EventArgs.Empty);
            UpdateControlStatus();
            BeginInvoke(new MethodInvoker(SendMessageAutoColumnSize));
        };
    }

    protected override void ApplyDpiScaling(int a)
    {
        base.ApplyDpiScaling(a);
        DpiScaling.ScaleToolStripIconSize(this.tsBookmark, 16, a);
        DpiScaling.ScaleToolStripItemImage(this.tsbtnAdd, 16, a, ImageArrayCatalog.ImageArray06);
        DpiScaling.ScaleToolStripItemImage(this.tsbtnEdit, 16, a, ImageArrayCatalog.ImageArray09);
        DpiScaling.ScaleToolStripItemImage(this.tsbtnDelete, 16, a, ImageArrayCatalog.ImageArray17);
        this.tsBookmark.PerformLayout();
        this.pnlGroupList.PerformLayout();
        // The list fills the space above the toolbar, minus a gap of 8 scaled to the DPI. Math.Max
        // keeps the height at 0 or more.
        this.lsvBookmarks.Height = Math.Max(0, this.tsBookmark.Top - DpiScaling.ScaleValue(8, a) - this.lsvBookmarks.Top);
        LsvBookmarks_SizeChanged(lsvBookmarks, EventArgs.Empty);
    }

    private void CreateItem()
    {
        using (var form = new FilterEditorForm(null))
        {
            if (DialogResult.OK == form.ShowDialog())
            {
                AddTab(form.Selection);
            }
        }
    }

    private void EditItem()
    {
        // Editing needs exactly one selected row, which matches the rule for tsbtnEdit. This also
        // covers double-click, which is not tied to that button.
        if (!lsvBookmarks.HasSingleSelection)
        {
            return;
        }

        var item = lsvBookmarks.SelectedItems[0];
        using (var form = new FilterEditorForm((FilterState)item.Tag))
        {
            if (DialogResult.OK == form.ShowDialog())
            {
                // The row's Tag is replaced with the dialog's result, and then its cells are
                // redrawn from it.
                item.Tag = form.Selection;
                SetItemProperty(item);
            }
        }
    }

    private void AddTab(FilterState a)
    {
        SetItemProperty(this.lsvBookmarks.Items.Add(new ListViewItem { Tag = a }));
    }

    private void SetItemProperty(ListViewItem a)
    {
        var data = (FilterState)a.Tag;
        // Clearing first stops repeated calls on an edited row from adding extra cells. The row
        // text comes from NameTable, using Kind as the key.
        a.SubItems.Clear();
        a.Text = NameTable.Names[data.Kind];
        a.SubItems.Add(data.ComparisonName);
        a.SubItems.Add(data.DisplayValue);
        a.ToolTipText = data.ToToolTip();
        UpdateControlStatus();
    }

    private void ListView_KeyUp(object sender, KeyEventArgs e)
    {
        if (Keys.Insert == e.KeyCode)
        {
            tsbtnAdd.PerformClick();
        }
        if (Keys.F2 == e.KeyCode)
        {
            tsbtnEdit.PerformClick();
        }
        if (Keys.Delete == e.KeyCode)
        {
            tsbtnDelete.PerformClick();
        }
    }

    /// <summary>
    /// Example, with a client width of 654 and a scroll bar width of 17: the base is 637, Bucket
    /// gets (int)191.1 = 191, Regex gets (int)159.25 = 159, and Sort gets the rest, 287. Giving the
    /// rest to the last column makes the three widths add up to the full base.
    /// </summary>
    private void LsvBookmarks_SizeChanged(object sender, EventArgs e)
    {
        int clientWidth = default(int);
        Size clientSize = this.lsvBookmarks.ClientSize;
        {
            clientWidth = clientSize.Width - SystemInformation.VerticalScrollBarWidth;
        }
        colBucket.Width = (int)(clientWidth * 0.3);
        colRegex.Width = (int)(clientWidth * 0.25);
        colSortBy.Width = clientWidth - this.colBucket.Width - this.colRegex.Width;
        SendMessageAutoColumnSize();
    }

    private void SendMessageAutoColumnSize()
    {
        // This returns early when the list has no window handle yet, for example on size changes
        // before the form is shown.
        if (!this.lsvBookmarks.IsHandleCreated)
        {
            return;
        }
        NativeMethods.SendMessage(this.lsvBookmarks.Handle, 4116u, IntPtr.Zero, IntPtr.Zero);
    }

    private void UpdateControlStatus()
    {
        this.tsbtnEdit.Enabled = this.lsvBookmarks.HasSingleSelection;
        this.tsbtnDelete.Enabled = this.lsvBookmarks.HasSelection;
        // Save is enabled only when the trimmed title is non-blank and the list has at least one
        // row.
        this.btnSave.Enabled = !string.IsNullOrEmpty(this.txtRegex.Text.Trim())
            && this.lsvBookmarks.Items.Count > 0;
    }

    protected override void OnInputChanged()
    {
        this.UpdateControlStatus();
    }

    private bool CheckIfRegexEmpty()
    {
        // This returns true only when both checks pass. A blank title shows a warning and moves
        // focus to txtRegex. An empty list shows a warning only.
        if (string.IsNullOrEmpty(this.txtRegex.Text.Trim()))
        {
            MessageBox.Show("Please set a bucket regex.", Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            this.txtRegex.Focus();
            return false;
        }

        if (lsvBookmarks.Items.Count < 1)
        {
            MessageBox.Show("No new columns have been added.", Messages.ServiceUrl, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
        return true;
    }

    protected override void Dispose(bool a)
    {
        // The components container is disposed only when Dispose is called with true.
        if (a)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(a);
    }

    private void InitializeComponent()
    {
        this.pbLogo = new PictureBox();
        lblDescription = new TextLabel();
        lblTitle = new TextLabel();
        btnCancel = new ActionButton();
        btnSave = new ActionButton();
        sepTop = new SeparatorLine();
        txtRegex = new TextBox();
        lblRegex = new TextLabel();
        lblRegexHint = new HintLabel();
        cmbSortOrder = new ChoiceBox();
        lblSortOrder = new TextLabel();
        lblSortOrderHint = new HintLabel();
        lblAutoSwitchHint = new HintLabel();
        chkAutoSwitch = new CheckBox();
        lblListOfColumns = new TextLabel();
        pnlGroupList = new Panel();
        lsvBookmarks = new ModeListBase();
        colBucket = new ColumnHeader();
        colRegex = new ColumnHeader();
        colSortBy = new ColumnHeader();
        tsBookmark = new DpiAwareToolStrip();
        tsbtnAdd = new ToolStripButton();
        tsbtnEdit = new ToolStripButton();
        tsbtnDelete = new ToolStripButton();
        ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
        this.pnlGroupList.SuspendLayout();
        this.tsBookmark.SuspendLayout();
        this.SuspendLayout();
        // 
        // pbLogo
        // 
        this.pbLogo.Image = global::cylelin.ui.Properties.Resources.Image090;
        this.pbLogo.Location = new System.Drawing.Point(16, 15);
        this.pbLogo.Margin = new System.Windows.Forms.Padding(4);
        this.pbLogo.Name = "pbLogo";
        this.pbLogo.Size = new System.Drawing.Size(48, 48);
        this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        this.pbLogo.TabIndex = 0;
        this.pbLogo.TabStop = false;
        // 
        // lblDescription
        // 
        this.lblDescription.AutoSize = true;
        this.lblDescription.Location = new System.Drawing.Point(79, 47);
        this.lblDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblDescription.Name = "lblDescription";
        this.lblDescription.Size = new System.Drawing.Size(338, 16);
        this.lblDescription.TabIndex = 4;
        this.lblDescription.Text = "You can add the column to the bucket list. For example, for the \"%env%-demo-bucke" +
    "t\" regex, \"env\" column is added.";
        // 
        // lblTitle
        // 
        this.lblTitle.AutoSize = true;
        this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.lblTitle.Location = new System.Drawing.Point(79, 15);
        this.lblTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new System.Drawing.Size(215, 16);
        this.lblTitle.TabIndex = 14;
        this.lblTitle.Text = "Verify The S3 Bucket With Regular Expression And Change Display";
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnCancel.IconIndex = 2;
        this.btnCancel.Location = new System.Drawing.Point(570, 606);
        this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(100, 36);
        this.btnCancel.TabIndex = 8;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnCancel.UseVisualStyleBackColor = true;
        // 
        // btnSave
        // 
        this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnSave.Enabled = false;
        this.btnSave.IconIndex = 1;
        this.btnSave.Location = new System.Drawing.Point(414, 606);
        this.btnSave.Margin = new System.Windows.Forms.Padding(4);
        this.btnSave.Name = "btnSave";
        this.btnSave.Size = new System.Drawing.Size(148, 36);
        this.btnSave.TabIndex = 7;
        this.btnSave.Text = "&Create";
        this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnSave.UseVisualStyleBackColor = true;
        // 
        // sepTop
        // 
        this.sepTop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.sepTop.Location = new System.Drawing.Point(16, 81);
        this.sepTop.Name = ResourceStrings.GetString(72434);
        this.sepTop.Size = new System.Drawing.Size(654, 2);
        this.sepTop.TabIndex = 35;
        this.sepTop.TabStop = false;
        // 
        // txtRegex
        // 
        this.txtRegex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.txtRegex.Location = new System.Drawing.Point(16, 123);
        this.txtRegex.Name = "txtRegex";
        this.txtRegex.Size = new System.Drawing.Size(654, 22);
        this.txtRegex.TabIndex = 0;
        // 
        // lblRegex
        // 
        this.lblRegex.AutoSize = true;
        this.lblRegex.Location = new System.Drawing.Point(13, 97);
        this.lblRegex.Margin = new System.Windows.Forms.Padding(0);
        this.lblRegex.Name = "lblRegex";
        this.lblRegex.Size = new System.Drawing.Size(76, 16);
        this.lblRegex.TabIndex = 53;
        this.lblRegex.Text = "Bucket Regex";
        // 
        // lblRegexHint
        // 
        this.lblRegexHint.AutoSize = true;
        this.lblRegexHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.lblRegexHint.Location = new System.Drawing.Point(16, 153);
        this.lblRegexHint.Margin = new System.Windows.Forms.Padding(0);
        this.lblRegexHint.Name = ResourceStrings.GetString(65893);
        this.lblRegexHint.Size = new System.Drawing.Size(327, 16);
        this.lblRegexHint.TabIndex = 52;
        this.lblRegexHint.Text = ResourceStrings.GetString(65687);
        // 
        // cmbSortOrder
        // 
        this.cmbSortOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.cmbSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbSortOrder.FormattingEnabled = true;
        this.cmbSortOrder.Location = new System.Drawing.Point(16, 213);
        this.cmbSortOrder.Name = "cmbSortOrder";
        this.cmbSortOrder.Size = new System.Drawing.Size(654, 24);
        this.cmbSortOrder.TabIndex = 1;
        // 
        // lblSortOrder
        // 
        this.lblSortOrder.AutoSize = true;
        this.lblSortOrder.Location = new System.Drawing.Point(13, 187);
        this.lblSortOrder.Margin = new System.Windows.Forms.Padding(0);
        this.lblSortOrder.Name = "lblSortOrder";
        this.lblSortOrder.Size = new System.Drawing.Size(84, 16);
        this.lblSortOrder.TabIndex = 56;
        this.lblSortOrder.Text = "Bucket Order";
        // 
        // lblSortOrderHint
        // 
        this.lblSortOrderHint.AutoSize = true;
        this.lblSortOrderHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.lblSortOrderHint.Location = new System.Drawing.Point(16, 243);
        this.lblSortOrderHint.Margin = new System.Windows.Forms.Padding(0);
        this.lblSortOrderHint.Name = ResourceStrings.GetString(72677);
        this.lblSortOrderHint.Size = new System.Drawing.Size(448, 16);
        this.lblSortOrderHint.TabIndex = 55;
        this.lblSortOrderHint.Text = ResourceStrings.GetString(72466);
        // 
        // lblAutoSwitchHint
        // 
        this.lblAutoSwitchHint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.lblAutoSwitchHint.AutoSize = true;
        this.lblAutoSwitchHint.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
        this.lblAutoSwitchHint.Location = new System.Drawing.Point(16, 573);
        this.lblAutoSwitchHint.Margin = new System.Windows.Forms.Padding(0);
        this.lblAutoSwitchHint.Name = ResourceStrings.GetString(72517);
        this.lblAutoSwitchHint.Size = new System.Drawing.Size(343, 16);
        this.lblAutoSwitchHint.TabIndex = 74;
        this.lblAutoSwitchHint.Text = ResourceStrings.GetString(72564);
        // 
        // chkAutoSwitch
        // 
        this.chkAutoSwitch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.chkAutoSwitch.AutoSize = true;
        this.chkAutoSwitch.Location = new System.Drawing.Point(16, 548);
        this.chkAutoSwitch.Margin = new System.Windows.Forms.Padding(0);
        this.chkAutoSwitch.Name = "chkAutoSwitch";
        this.chkAutoSwitch.Size = new System.Drawing.Size(78, 20);
        this.chkAutoSwitch.TabIndex = 2;
        this.chkAutoSwitch.Text = "Evaluate Matching Bucket Automatically After Download.";
        this.chkAutoSwitch.BackColor = System.Drawing.Color.Transparent;
        this.chkAutoSwitch.UseVisualStyleBackColor = true;
        // 
        // lblListOfColumns
        // 
        this.lblListOfColumns.AutoSize = true;
        this.lblListOfColumns.Location = new System.Drawing.Point(13, 277);
        this.lblListOfColumns.Margin = new System.Windows.Forms.Padding(0);
        this.lblListOfColumns.Name = "lblListOfColumns";
        this.lblListOfColumns.Size = new System.Drawing.Size(74, 16);
        this.lblListOfColumns.TabIndex = 76;
        this.lblListOfColumns.Text = "List of column";
        // 
        // pnlGroupList
        // 
        this.pnlGroupList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.pnlGroupList.Controls.Add(this.lsvBookmarks);
        this.pnlGroupList.Controls.Add(this.tsBookmark);
        this.pnlGroupList.Location = new System.Drawing.Point(16, 303);
        this.pnlGroupList.Name = "pnlGroupList";
        this.pnlGroupList.Size = new System.Drawing.Size(654, 230);
        this.pnlGroupList.TabIndex = 3;
        // 
        // lsvBookmarks
        // 
        this.lsvBookmarks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lsvBookmarks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colBucket,
            this.colRegex,
            this.colSortBy});
        this.lsvBookmarks.ColumnHeaders = new System.Windows.Forms.ColumnHeader[] {
            this.colBucket,
            this.colRegex,
            this.colSortBy};
        this.lsvBookmarks.FullRowSelect = true;
        this.lsvBookmarks.GridLines = true;
        this.lsvBookmarks.HideSelection = false;
        this.lsvBookmarks.Location = new System.Drawing.Point(0, 0);
        this.lsvBookmarks.Margin = new System.Windows.Forms.Padding(4);
        this.lsvBookmarks.Name = "lsvBookmarks";
        this.lsvBookmarks.ShowItemToolTips = true;
        this.lsvBookmarks.Size = new System.Drawing.Size(654, 193);
        this.lsvBookmarks.TabIndex = 0;
        this.lsvBookmarks.UseCompatibleStateImageBehavior = false;
        this.lsvBookmarks.View = System.Windows.Forms.View.Details;
        // 
        // colBucket
        // 
        this.colBucket.Text = "Bucket Name";
        this.colBucket.Width = 170;
        // 
        // colRegex
        // 
        this.colRegex.Text = "Column Name";
        this.colRegex.Width = 130;
        // 
        // colSortBy
        // 
        this.colSortBy.Text = "Sort";
        this.colSortBy.Width = 330;
        // 
        // tsBookmark
        // 
        this.tsBookmark.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.tsBookmark.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.tsBookmark.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnAdd,
            this.tsbtnEdit,
            this.tsbtnDelete});
        this.tsBookmark.Location = new System.Drawing.Point(0, 201);
        this.tsBookmark.Name = "tsBookmark";
        this.tsBookmark.Padding = new System.Windows.Forms.Padding(0, 0, 3, 3);
        this.tsBookmark.Size = new System.Drawing.Size(654, 29);
        this.tsBookmark.TabIndex = 1;
        this.tsBookmark.Text = "tsBookmark";
        // 
        // tsbtnAdd
        // 
        this.tsbtnAdd.Image = ((System.Drawing.Image)(global::cylelin.ui.Properties.Resources.BitmapResource094));
        this.tsbtnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnAdd.Margin = new System.Windows.Forms.Padding(0);
        this.tsbtnAdd.Name = "tsbtnAdd";
        this.tsbtnAdd.Padding = new System.Windows.Forms.Padding(3);
        this.tsbtnAdd.Size = new System.Drawing.Size(109, 26);
        this.tsbtnAdd.Text = "&Add (Insert)";
        // 
        // tsbtnEdit
        // 
        this.tsbtnEdit.Enabled = false;
        this.tsbtnEdit.Image = ((System.Drawing.Image)(global::cylelin.ui.Properties.Resources.BitmapResource0032));
        this.tsbtnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnEdit.Margin = new System.Windows.Forms.Padding(0);
        this.tsbtnEdit.Name = "tsbtnEdit";
        this.tsbtnEdit.Padding = new System.Windows.Forms.Padding(3);
        this.tsbtnEdit.Size = new System.Drawing.Size(53, 26);
        this.tsbtnEdit.Text = "&Edit(F2)";
        // 
        // tsbtnDelete
        // 
        this.tsbtnDelete.Enabled = false;
        this.tsbtnDelete.Image = ((System.Drawing.Image)(global::cylelin.ui.Properties.Resources.BitmapResource190));
        this.tsbtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnDelete.Margin = new System.Windows.Forms.Padding(0);
        this.tsbtnDelete.Name = "tsbtnDelete";
        this.tsbtnDelete.Padding = new System.Windows.Forms.Padding(3);
        this.tsbtnDelete.Size = new System.Drawing.Size(66, 26);
        this.tsbtnDelete.Text = "&Delete (Del)";
        // 
        // ListEditorForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(684, 655);
        this.Controls.Add(this.pnlGroupList);
        this.Controls.Add(this.lblListOfColumns);
        this.Controls.Add(this.lblAutoSwitchHint);
        this.Controls.Add(this.chkAutoSwitch);
        this.Controls.Add(this.cmbSortOrder);
        this.Controls.Add(this.lblSortOrder);
        this.Controls.Add(this.lblSortOrderHint);
        this.Controls.Add(this.txtRegex);
        this.Controls.Add(this.lblRegex);
        this.Controls.Add(this.lblRegexHint);
        this.Controls.Add(this.sepTop);
        this.Controls.Add(this.btnSave);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.lblTitle);
        this.Controls.Add(this.lblDescription);
        this.Controls.Add(this.pbLogo);
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.Name = "BucketManageForm";
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Bucket Manage Configuration";
        ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
        this.pnlGroupList.ResumeLayout(false);
        this.pnlGroupList.PerformLayout();
        this.tsBookmark.ResumeLayout(false);
        this.tsBookmark.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private IContainer components;

    private PictureBox pbLogo;
    private ToolStripButton tsbtnAdd;
    private ToolStripButton tsbtnEdit;
    private ToolStripButton tsbtnDelete;
    private TextLabel lblTitle;
    private TextLabel lblDescription;
    private ActionButton btnSave;
    private ActionButton btnCancel;
    private SeparatorLine sepTop;
    private TextBox txtRegex;
    private TextLabel lblListOfColumns;
    private TextLabel lblRegex;
    private HintLabel lblRegexHint;
    ChoiceBox cmbSortOrder;
    TextLabel lblSortOrder;
    HintLabel lblSortOrderHint;
    HintLabel lblAutoSwitchHint;
    CheckBox chkAutoSwitch;
    ColumnHeader colBucket;
    ColumnHeader colRegex;
    ColumnHeader colSortBy;
    ModeListBase lsvBookmarks;
    Panel pnlGroupList;
    DpiAwareToolStrip tsBookmark;
}
