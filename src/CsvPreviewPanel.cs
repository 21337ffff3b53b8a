/*
 * Builds a WinForms preview panel that parses a byte buffer on a background worker and then shows
 * the resulting rows one page at a time in a read-only grid. If parsing fails, the bytes go to the
 * text viewer or a hex dump instead. All state lives in static fields, so CreateView must run
 * before any other member, because it creates the grid, panel, toolbar and the boxes that Offset
 * and PageSize read. Row 0 of the parsed data is treated as the header row, and Offset counts data
 * rows after it. Toolbar buttons, Enter in the paging boxes and the grid's events all end in
 * LoadPage, UpdateButtons or the summary labels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

internal static class CsvPreviewPanel
{
    static DataGridView grid;
    static Panel panel;
    static ToolStrip toolStrip;
    /// <summary>
    /// Volatile because it is written on the UI thread and compared on the worker's completion
    /// callback. A null value means no load is pending.
    /// </summary>
    static volatile DocumentBase currentDocument;
    /// <summary>
    /// Parsed table as one array of cells per line; index 0 holds the column headers. It stays null
    /// until the first successful load, and every paging method checks against it.
    /// </summary>
    static string[][] rows;
    static ToolStripButton firstButton;
    static ToolStripButton lastButton;
    static ToolStripButton previousButton;
    static ToolStripButton refreshButton;
    static ToolStripButton nextButton;
    static ToolStripLabel pageSizeLabel;
    static NumericUpDownHost pageSizeBox;
    static ToolStripLabel offsetLabel;
    static NumericUpDownHost offsetBox;
    static ToolStripLabel pageInfoLabel;
    static ToolStripLabel selectionLabel;
    static ToolStripLabel summaryLabel;

    public static Control CreateView()
    {
        panel = new Panel() { Dock = DockStyle.Fill };
        panel.Controls.Add(toolStrip = CreateToolStrip());

        grid = new DataGridView()
        {
            BorderStyle = BorderStyle.None,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToOrderColumns = false,
            AllowUserToResizeColumns = true,
            AllowUserToResizeRows = false,
            Dock = DockStyle.Fill,
            Visible = false
        };
        // DoubleBuffered is not public on DataGridView, so it is set through reflection to reduce
        // flicker while scrolling. The null check skips this if the property cannot be found.
        PropertyInfo doubleBuffered = grid.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
        if (doubleBuffered != null) doubleBuffered.SetValue(grid, true, null);

        grid.RowPostPaint += PaintRowHeader;
        grid.SelectionChanged += UpdateSelectionSummary;

        panel.Controls.Add(grid);
        // WinForms docks controls in reverse z-order, so bringing the Fill grid to the front lets
        // it take only the space left above the bottom-docked toolbar.
        grid.BringToFront();

        return panel;
    }

    /// <summary>
    /// Values of magnitude one billion or more get two decimals, smaller ones none. For example,
    /// 1234.56 formats as 1,235 and 2500000000.5 as 2,500,000,000.50, with separators following the
    /// current culture.
    /// </summary>
    static string FormatNumber(double a) => a.ToString(Math.Abs(a) >= 1000000000 ? "N2" : "N0");

    /// <summary>
    /// Returns whatever Release reports for a ParquetDocument built over the bytes.
    /// </summary>
    public static bool CanLoadBytes(byte[] a) => new ParquetDocument(a).Release();
    public static void LoadBytes(byte[] a) => StartLoad(new ParquetDocument(a));

    /// <summary>
    /// Matches when the Content-Type lookup succeeds and the value ends in "/csv", or when the name
    /// ends in ".csv". Both comparisons ignore case.
    /// </summary>
    public static bool IsCsvContent(Dictionary<string, string> a, string b)
        => (DictionaryHelper.n(a, "Content-Type", out string contentType) && contentType.EndsWith("/csv", StringComparison.InvariantCultureIgnoreCase))
        || (!string.IsNullOrEmpty(b) && b.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase));

    public static void LoadSecondaryBytes(byte[] a) => StartLoad(new CsvDocument(a));

    static void StartLoad(DocumentBase a)
    {
        // Stops any earlier load first, so its completion callback no longer matches
        // currentDocument and is dropped.
        CancelLoad();
        currentDocument = a;
        // A one-worker pool parses the document off the UI thread and reports back through
        // OnLoadCompleted.
        new WorkerPool(1).DispatchWithCallback(a, OnLoadCompleted);
    }

    public static void CancelLoad()
    {
        DocumentBase a = currentDocument;
        currentDocument = null;
        if (a == null) return;
        // Clearing the field before pausing makes any callback that still arrives from this
        // document fail the sender check.
        a.Pause();
    }

    static void OnLoadCompleted(object sender, EventArgs e)
    {
        // Drops callbacks from documents that were superseded or cancelled, and callbacks that
        // arrive after the grid was disposed. This check runs again after marshaling, on the UI
        // thread.
        if (grid.IsDisposed || sender != currentDocument)
        {
            return;
        }

        Control owner = grid; // as .NET does, marshal through the nearest parent with a window (Mono asks the hidden grid only)
        while (!owner.IsHandleCreated && owner.Parent != null) owner = owner.Parent;
        if (owner.InvokeRequired)
        {
            try
            {
                owner.BeginInvoke(new Action(() => OnLoadCompleted(sender, e)));
            }
            catch (InvalidOperationException)
            {
                // BeginInvoke throws when the target handle is gone. That is ignored only while
                // the grid is being torn down; otherwise it is rethrown.
                if (!grid.IsDisposed && !grid.Disposing)
                {
                    throw;
                }
            }
            return;
        }

        DocumentBase document = (DocumentBase)sender;
        currentDocument = null;
        // On failure the raw bytes are shown as UTF-8 text when they pass the text check, or as a
        // hex dump otherwise. The toolbar mode is set to 1 for text and 2 for hex to match.
        if (!document.IsSucceeded)
        {
            Logger.LogInfo("RecDbg_Ctrl_Wired::" + document.ErrorSummary);
            bool isText = TextViewer.IsValidText(new Dictionary<string, string>(), document.Data);
            if (isText)
            {
                TextViewer.SetText(Encoding.UTF8.GetString(document.Data));
            }
            else
            {
                TextViewer.ShowHexDump(document.Data, 0, -1, 0L);
            }

            if (toolStrip is PreviewToolbar toolbar)
                toolbar.SetDisplayMode(isText ? 1 : 2);
            return;
        }

        // Success path: bind the first page, show the view, then size the columns again now that
        // the grid is visible. Finally the text and image viewers are hidden so this panel is the
        // one in view.
        rows = document.Rows;
        LoadPage();
        SetViewVisible(true);
        FitColumns();
        TextViewer.HidePanel();
        ImagePreview.HideViewer();
    }

    /// <summary>
    /// Reads and writes the offset box directly, so changing Offset also updates the number the
    /// user sees. The box's range of 0 to 1,000,000 fits in an int.
    /// </summary>
    static int Offset
    {
        get
        {
            return (int)offsetBox.Value;
        }

        set
        {
            offsetBox.Value = value;
        }
    }

    static int PageSize
    {
        get
        {
            return (int)pageSizeBox.Value;
        }
    }

    static void ShowFirstPage()
    {
        // Resets to the first data row. Previous is then disabled, and Next is enabled only if
        // more rows follow the first page.
        Offset = 0;
        LoadPage();
        previousButton.Enabled = false;
        nextButton.Enabled = rows != null && Offset + PageSize < rows.Length;
    }

    static void ShowLastPage()
    {
        // Only reachable while rows is non-null, because UpdateButtons disables the button
        // otherwise. For example, 2501 lines with a page size of 1000 gives Offset 1501, so the
        // grid shows rows[1502] to rows[2500].
        Offset = Math.Max(0, rows.Length - PageSize);
        LoadPage();
    }

    static void ShowPreviousPage()
    {
        // Clamps at zero instead of going negative. For example, Offset 300 with page size 1000
        // goes back to 0.
        if (Offset - PageSize < 0)
        {
            Offset = 0;
        }
        else
        {
            Offset -= PageSize;
        }

        LoadPage();
    }

    static void ShowNextPage()
    {
        // Caps the offset at the box's maximum of 1,000,000.
        if (Offset + PageSize > 1000000)
        {
            Offset = 1000000;
        }
        else
        {
            Offset += PageSize;
        }

        // Stepping past the end falls back to the last page. For example, Offset 2000 plus 1000
        // gives 3000, which is at least 2501 lines, so Offset becomes 1501.
        if (Offset >= rows.Length)
        {
            Offset = Math.Max(0, rows.Length - PageSize);
        }

        LoadPage();
    }

    static void LoadPage()
    {
        // Runs first so the buttons and page label stay current even when there is nothing to
        // bind.
        UpdateButtons();

        if (CommonExtensions.IsNullOrEmpty(rows))
        {
            return;
        }

        DataTable dataTable = new DataTable();

        // Column names come from row 0. A blank header becomes "Column" plus its 1-based position,
        // and surrounding spaces are trimmed.
        for (int col = 0; col < rows[0].Length; col++)
        {
            string header = rows[0][col];
            string columnName = string.IsNullOrWhiteSpace(header) ? string.Format("Column{0}", col + 1) : header.Trim();

            // DataTable rejects duplicate column names, so repeats get the first free suffix from
            // _2 upward. For example, headers id, id, id become id, id_2, id_3.
            if (dataTable.Columns.Contains(columnName))
            {
                int suffix;
                for (suffix = 2; dataTable.Columns.Contains(string.Format("{0}_{1}", columnName, suffix)); ++suffix)
                {
                }

                columnName = string.Format("{0}_{1}", columnName, suffix);
            }

            dataTable.Columns.Add(columnName);
        }

        // Skips the header at index 0 and takes at most PageSize rows starting at rows[Offset +
        // 1]. For example, Offset 2000, page size 1000 and 2501 lines gives rows 2001 to 2500,
        // which is 500 rows.
        for (int row = Offset + 1; row < Math.Min(Offset + PageSize + 1, rows.Length); row++)
        {
            DataRow dataRow = dataTable.NewRow();
            string[] values = rows[row] ?? new string[0];
            for (int j = 0; j < dataTable.Columns.Count; ++j)
            {
                // A short or null row is padded with empty strings, and cells beyond the header
                // count are dropped, so every row matches the column count.
                dataRow[j] = (j < values.Length && values[j] != null) ? values[j] : string.Empty;
            }

            dataTable.Rows.Add(dataRow);
        }

        // Removes the Fill mode that FitColumns may have set, so the new columns start from plain
        // widths before FitColumns measures them again.
        ResetColumnSizing();

        grid.DataSource = null;
        grid.Columns.Clear();
        grid.DataSource = dataTable;

        FitColumns();
    }

    static void ResetColumnSizing()
    {
        if (grid == null)
        {
            return;
        }

        grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
        foreach (DataGridViewColumn column in grid.Columns)
        {
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        }
    }

    public static void UpdateButtons()
    {
        if (rows == null)
        {
            firstButton.Enabled = previousButton.Enabled = false;
            nextButton.Enabled = lastButton.Enabled = false;
            return;
        }

        firstButton.Enabled = Offset > 0;
        previousButton.Enabled = Offset > 0;
        nextButton.Enabled = Offset + PageSize < rows.Length;
        lastButton.Enabled = Offset + PageSize < rows.Length;
        // Current is the 1-based first data row shown. Selected is the last row shown out of all
        // data rows, excluding the header. For example, Offset 0, page size 1000 and 2501 lines
        // gives "Current: 1, Selected: 1000 / 2500".
        pageInfoLabel.Text = string.Concat(
            string.Format("Page X of Y: Current: {0}", Offset + 1),
            string.Format(", Selected: {0} / {1}", Math.Min(Offset + PageSize, rows.Length - 1), rows.Length - 1));
    }

    public static void SetViewVisible(bool a)
    {
        // A PreviewToolbar only toggles the items handed to it; a plain strip is hidden entirely.
        if (toolStrip is PreviewToolbar toolbar)
        {
            toolbar.SetExtrasVisible(a);
        }
        else
        {
            toolStrip.Visible = a;
        }

        panel.Visible = a;
        grid.Visible = a;
        if (a)
            panel.BringToFront();
    }

    public static void ReplaceToolStrip(PreviewToolbar a)
    {
        // The old strip's items are copied to an array and handed to the new toolbar as extras
        // before the old strip is disposed. The button fields keep pointing at those same items.
        ToolStrip previous = toolStrip;
        panel.Controls.Remove(previous);
        a.SetExtraItems(previous.Items.Cast<ToolStripItem>().ToArray());
        toolStrip = a;
        previous.Dispose();
    }

    public static void SetIconSize(int a)
    {
        if (toolStrip == null) return;

        // The toolbar and each button's image are rescaled from a 16-pixel base to the requested
        // size, and each button picks from its own icon set.
        DpiScaling.ScaleToolStripIconSize(toolStrip, 16, a);
        DpiScaling.ScaleToolStripItemImage(firstButton, 16, a, IconSets2.PrimaryIcons);
        DpiScaling.ScaleToolStripItemImage(previousButton, 16, a, IconSets2.SecondaryIcons);
        DpiScaling.ScaleToolStripItemImage(refreshButton, 16, a, IconSets2.TertiaryIcons);
        DpiScaling.ScaleToolStripItemImage(nextButton, 16, a, IconSets2.QuaternaryIcons);
        DpiScaling.ScaleToolStripItemImage(lastButton, 16, a, IconSets2.QuinaryIcons);
    }

    static void FitColumns()
    {
        if (grid == null) return;

        DataGridViewColumn[] columns = grid.Columns.Cast<DataGridViewColumn>().ToArray();
        // Skips an empty grid and column counts beyond 65535, where even a weight of 1 per column
        // would exceed that total.
        if (columns.Length == 0 || columns.Length > 65535) return;

        // When the columns are already wider than the grid, they keep their widths and the user
        // scrolls. Otherwise they stretch to fill it.
        if (columns.Sum(c => c.Width) > grid.Width) return;

        // Equal weights are used, but their total must stay within 65535. For example, 600 columns
        // use 100 each, while 700 columns would total 70000, so each gets floor(65535 / 700) = 93.
        float fillWeight = (columns.Length * 100 <= 65535) ? 100f : Math.Max(1f, (float)Math.Floor((double)(65535f / columns.Length)));
        for (int i = 0; i < columns.Length; ++i)
        {
            columns[i].FillWeight = fillWeight;
            columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
    }

    static ButtonBar CreateToolStrip()
    {
        // The bar docks to the bottom of the panel. The page-size box allows 1 to 1,000,000 rows
        // per page (default 1000), and the offset box allows 0 to 1,000,000; both step by 1000.
        ButtonBar bar = new ButtonBar()
        {
            Font = new Font("Segoe U ", 9.75F),
            ImageScalingSize = new Size(32, 32),
            Dock = DockStyle.Bottom,
            GripStyle = ToolStripGripStyle.Hidden,
            Renderer = new BorderlessToolStripRenderer() { RoundedEdges = false },
            Padding = new Padding(0, 2, 0, 2),
            Extras = AccessFlags.Read
        };

        bar.a = new ToolStripItem[]
        {
            firstButton = new ToolButton()
            {
                Text = "&\u2761<",
                ToolTipText = "\u2761< (Alt+&\u2761<)",
                Image = IconSets2.PrimaryIcons[0],
                ImageScaling = ToolStripItemImageScaling.None,
                Padding = new Padding(4),
                Margin = new Padding(0, 1, 3, 0),
                a = (s, e) => ShowFirstPage()
            },
            previousButton = new ToolButton()
            {
                Text = "&<",
                ToolTipText = "< (Alt+&<)",
                Enabled = false,
                Image = IconSets2.SecondaryIcons[0],
                ImageScaling = ToolStripItemImageScaling.None,
                Padding = new Padding(4),
                Margin = new Padding(1, 1, 3, 0),
                a = (s, e) => ShowPreviousPage()
            },
            new ToolStripSeparator(),
            pageSizeLabel = new ToolStripLabel()
            {
                Text = "Paging:",
                Margin = new Padding(0, 2, 0, 2)
            },
            pageSizeBox = new NumericUpDownHost()
            {
                Minimum = 1m,
                Maximum = 1000000m,
                Value = 1000m,
                Increment = 1000m,
                ToolTipText = "Defines the block size (number of rows) to be loaded (Ctrl+Up/Down)",
                Padding = new Padding(2),
                Margin = new Padding(0, 2, 0, 2),
                KeyPressCallback = OnPageBoxKeyPress
            },
            offsetLabel = new ToolStripLabel()
            {
                Text = "Page:",
                Margin = new Padding(0, 2, 0, 2)
            },
            offsetBox = new NumericUpDownHost()
            {
                Minimum = 0m,
                Maximum = 1000000m,
                Value = 0m,
                Increment = 1000m,
                ToolTipText = "Skip a selected number of rows (PgDown or Ctrl+Down/Up to move)",
                Padding = new Padding(2),
                Margin = new Padding(0, 2, 0, 2),
                KeyPressCallback = OnPageBoxKeyPress
            },
            refreshButton = new ToolButton()
            {
                ToolTipText = "Skip to the next page (Ctrl+Down)",
                Image = IconSets2.TertiaryIcons[0],
                ImageScaling = ToolStripItemImageScaling.None,
                Padding = new Padding(4),
                Margin = new Padding(1, 1, 3, 0),
                a = (s, e) => LoadPage()
            },
            new ToolStripSeparator(),
            nextButton = new ToolButton()
            {
                Text = "&Load data",
                ToolTipText = "Fetch data from S3 at the current position and paging setting (F5)",
                Image = IconSets2.QuaternaryIcons[0],
                ImageScaling = ToolStripItemImageScaling.None,
                Padding = new Padding(4),
                Margin = new Padding(1, 1, 3, 0),
                a = (s, e) => ShowNextPage()
            },
            lastButton = new ToolButton()
            {
                Text = "Load all data",
                ToolTipText = "Fetch all current S3 data (Ctrl+F5)",
                Image = IconSets2.QuinaryIcons[0],
                ImageScaling = ToolStripItemImageScaling.None,
                Padding = new Padding(4),
                Margin = new Padding(1, 1, 3, 0),
                a = (s, e) => ShowLastPage()
            },
            new ToolStripSeparator(),
            pageInfoLabel = new ToolStripLabel()
            {
                Font = new Font("Segoe U ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204))),
                ForeColor = SystemColors.ControlDarkDark
            },
            new ToolStripSeparator(),
            selectionLabel = new ToolStripLabel()
            {
                Font = new Font("Segoe U ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204))),
                ForeColor = SystemColors.ControlDarkDark
            },
            new ToolStripSeparator(),
            summaryLabel = new ToolStripLabel()
            {
                Font = new Font("Segoe U ", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204))),
                ForeColor = SystemColors.ControlDarkDark
            }
        };

        return bar;
    }

    static void OnPageBoxKeyPress(object sender, KeyPressEventArgs e)
    {
        // Enter in either paging box reloads the page using the typed values.
        if (e.KeyChar == '\r')
            LoadPage();
    }

    static void PaintRowHeader(object sender, DataGridViewRowPostPaintEventArgs e)
    {
        // Negative indexes belong to the header row, which gets no number.
        if (e.RowIndex < 0) return;

        DataGridView view = (DataGridView)sender;
        // Numbers rows 1-based within the current page; the number does not add Offset.
        string text = (e.RowIndex + 1).ToString();
        Rectangle headerRect = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, view.RowHeadersWidth, e.RowBounds.Height);
        bool selected = e.State.HasFlag(DataGridViewElementStates.Selected);

        // In the dark theme the header cell is repainted with the selection or normal background
        // before the number is drawn.
        if (AppSettings.Instance.UsesDarkTheme)
        {
            using (SolidBrush brush = new SolidBrush(selected ? ThemeColors.SelectionBackColor : ThemeColors.p))
                e.Graphics.FillRectangle(brush, headerRect);
        }

        StringFormat format = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        using (SolidBrush brush = new SolidBrush(AppSettings.Instance.UsesDarkTheme
            ? (selected ? ThemeColors.e : ThemeColors.TextColor)
            : SystemColors.ControlText))
            e.Graphics.DrawString(text, view.Font, brush, headerRect, format);

        if (AppSettings.Instance.UsesDarkTheme)
        {
            // The border starts one pixel higher and is one pixel narrower, so the borders of
            // adjacent rows overlap instead of doubling.
            headerRect = new Rectangle(e.RowBounds.Left, e.RowBounds.Top - 1, view.RowHeadersWidth - 1, e.RowBounds.Height);
            using (Pen pen = new Pen(ThemeColors.o))
                e.Graphics.DrawRectangle(pen, headerRect);
        }
    }

    static void UpdateSelectionSummary(object sender, EventArgs e)
    {
        // Counts distinct rows and distinct columns among the selected cells; the label shows them
        // as rows/columns.
        int rowCount = grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().Count();
        int columnCount = grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.ColumnIndex).Distinct().Count();

        selectionLabel.Text = string.Format("Rows: {0}/{1}", rowCount, columnCount);

        double sum = 0;
        int count = 0;
        if (rowCount > 0 && columnCount > 0)
        {
            foreach (DataGridViewCell cell in grid.SelectedCells)
            {
                // Only cells whose text parses as a double under the current culture are counted;
                // other cells are skipped. For example, a selection of 10, abc and 20 gives Sum 30
                // and Avg 15.
                if (double.TryParse(cell.Value?.ToString(), out double value))
                {
                    sum += value;
                    count++;
                }
            }
        }

        // The average falls back to 0 when no selected cell is numeric, which avoids dividing by
        // zero.
        double average = count > 0 ? sum / count : 0d;
        summaryLabel.Text = "Avg: " + FormatNumber(average) + " | Sum: " + FormatNumber(sum);
    }
}
