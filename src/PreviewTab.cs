using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

internal sealed class PreviewTab : ToolStripTabPage
{
    private ResumableDownload currentRequest;
    private volatile ResumableDownload completedRequest;
    private CallbackTimer progressTimer;
    private PageInfo currentPage;
    private Panel contentPanel;
    private PreviewToolbar toolbar;

    public PreviewTab(TabControl tabControl)
        : base(tabControl, ResourceStrings.GetString(89405))
    {
    }
    protected override void InitializeContent()
    {
        InitializeComponent();
        contentPanel.Controls.Add(ImagePreview.CreateViewer());
        contentPanel.Controls.Add(TextViewer.CreateView());
        contentPanel.Controls.Add(CsvPreviewPanel.CreateView());
        CsvPreviewPanel.ReplaceToolStrip(toolbar);
        toolStrip = toolbar;
    }
    protected override void ApplyDpiScaling(int dpi)
    {
        base.ApplyDpiScaling(dpi);
        ImagePreview.SetMenuFlags(dpi);
        CsvPreviewPanel.SetIconSize(dpi);
        toolbar.ApplyDpiScaling(dpi);
    }
    protected override void ConfigureControls()
    {
        toolbar.ActionRequested += OnReloadRequested;
        toolbar.ModeChanged += OnModeChanged;
        toolbar.PageSelected += NavigatePage;
        toolbar.ZoomChanged += GoToPage;
        toolbar.SaveRequested += (sender, e) => ImagePreview.Viewer.FitToWindow();
        toolbar.PrintRequested += (sender, e) => ImagePreview.Viewer.ResetZoom();
        toolbar.ExportRequested += (sender, e) => ImagePreview.Viewer.ZoomIn();
        toolbar.ShareRequested += (sender, e) => ImagePreview.Viewer.ZoomOut();
        ImagePreview.Viewer.ZoomChanged += OnViewerChanged;
        TextViewer.OpenRequested = OnStopRequested;
        TextViewer.CloseRequested = OnContinueRequested;
    }
    protected override void ClearContent()
    {
        CancelRequest();
        CsvPreviewPanel.CancelLoad();
        currentPage = null;
        TextViewer.SetText(ResourceStrings.GetString(89391));
        TextViewer.SetTopLinkVisible(false);
        TextViewer.SetBottomLinkVisible(false);
        toolbar.SetDisplayMode(0);
        UpdateToolbar();
    }
    protected override void SetEnabledState(bool enabled)
    {
        UpdateToolbar();
    }
    protected override bool HasChildItems => base.HasChildItems || SessionState.Items.Any(item => item.IsFolder);
    protected override void LoadContent(string path)
    {
    }
    public override void Refresh()
    {
        base.NotifyPathSelected();
    }
    protected override void LoadItem(string path, Cookie item)
    {
        StartLoad(path, item);
    }
    private bool IsPaged(long size)
    {
        return size > PreviewLimit;
    }
    private void StartLoad(string path, Cookie item, long offset = 0, string sourceName = null)
    {
        CancelRequest();
        CsvPreviewPanel.CancelLoad();
        toolbar.SetDisplayMode(0);
        if (IsPaged(item.Size))
        {
            if ((toolbar.FitMode == 0) && !HasPagedExtension(item))
            {
                ShowUnsupported();
                return;
            }
        }
        bool flag = AppSettings.Instance.VerifyChecksums.Enabled && (item.Size > AppSettings.Instance.MaxFileBytes.LongValue);
        string tempFile = LongPathFile.GetTempFilePath();
        if (IsPaged(item.Size))
        {
            if (PreviewLimit > ((long)int.MaxValue - 8L))
            {
                TextViewer.SetText(ResourceStrings.GetString(89235));
                UpdateToolbar();
                return;
            }
            currentRequest = new RangedDownload(path, item, tempFile, offset, PreviewLimit, sourceName)
            {
                Completed = OnRequestCompleted
            };
        }
        else
        {
            currentRequest = flag ? ((ResumableDownload)(new SegmentedDownload(path, item, tempFile, 0, null)
            {
                Stopped = true,
                AllowedStates = new[] { 1, 0 },
                Completed2 = OnRequestCompleted
            })) : ((ResumableDownload)(new SessionTask(path, item, tempFile, null)
            {
                Completed = OnRequestCompleted
            }));
        }
        currentRequest.Connection = new DelegatingResolver { RefCount = 1 };
        currentRequest.isReadOnly = true;
        currentRequest.autoRetry = false;
        Loader.Dispatch(currentRequest);
        TextViewer.SetText(DescribeRange());
        TextViewer.SetTopLinkVisible(true);
        UpdateToolbar();
        if (progressTimer == null)
        {
            progressTimer = new CallbackTimer
            {
                Interval = 100,
                Enabled = true,
                TickCallback = OnTimerTick
            };
        }
        progressTimer.Enabled = true;
    }
    private void UpdateProgress()
    {
        if (currentRequest == null)
            return;

        SegmentedDownload segmented = currentRequest as SegmentedDownload;
        if (!(segmented != null ? !currentRequest.IsFinished && segmented.HasFailedSegments : currentRequest.IsInitial))
            return;

        long transferred = segmented != null ? segmented.DownloadedBytes : currentRequest.transferredBytes;
        float perc = currentRequest.totalBytes != 0L ? (float)(transferred * 100L) / (float)currentRequest.totalBytes : 0f;

        TextViewer.SetText(string.Format(ResourceStrings.GetString(82833), DescribeRange(), perc));
        TextViewer.SetTopLinkVisible(true);
    }
    private string DescribeRange()
    {
        long chunkSize;
        long start = 0;
        if (currentRequest is RangedDownload ranged)
        {
            start = ranged.StartOffset;
            chunkSize = ranged.ChunkSize;
        }
        else
        {
            chunkSize = long.MaxValue;
        }
        long num = Math.Min(chunkSize, Math.Max(0L, currentRequest.host.Size - start));
        long num2 = ((num != 0L) ? (start + num - 1) : start);
        return string.Format(ResourceStrings.GetString(82721), (start / chunkSize) + 1, start, num2);
    }
    private void OnRequestCompleted(object sender, EventArgs e)
    {
        ResumableDownload request = (ResumableDownload)sender;
        byte[] array = null;
        Exception ex = null;
        if (!request.IsSucceeded)
        {
            request.Discard();
            request.ScheduleAction(delegate
            {
                new FileHandle(request.Secret).Dispose();
            });
        }
        else
        {
            if (request == currentRequest)
            {
                completedRequest = request;
            }
            try
            {
                using (FileHandle handle = new FileHandle(request.Secret))
                {
                    array = File.ReadAllBytes(handle.a);
                }
            }
            catch (Exception ex2)
            {
                ex = ex2;
            }
        }
        if (base.IsDisposed || base.Disposing)
        {
            return;
        }
        if (InvokeRequired)
        {
            try
            {
                BeginInvoke((Action)delegate
                {
                    ShowResult(request, array, ex);
                });
            }
            catch (InvalidOperationException)
            {
            }
        }
        else
        {
            ShowResult(request, array, ex);
        }
    }
    private void ShowResult(ResumableDownload request, byte[] data, Exception error)
    {
        if (base.IsDisposed || base.Disposing || request != currentRequest || (SessionState.Path != request.Identifier) || SelectedItem != request.host)
        {
            return;
        }
        TextViewer.SetTopLinkVisible(false);
        if (progressTimer != null)
        {
            progressTimer.Enabled = false;
        }
        UpdateToolbar();
        if (request.IsWaiting)
        {
            TextViewer.SetText(ResourceStrings.GetString(84707));
            TextViewer.SetBottomLinkVisible(true);
        }
        else if (request.IsFailed)
        {
            TextViewer.SetText($"{ResourceStrings.GetString(84565)}{request.ErrorSummary}");
            TextViewer.SetBottomLinkVisible(true);
        }
        else if (error != null || data == null)
        {
            TextViewer.SetText((error != null) ? $"{ResourceStrings.GetString(84591)}{error.Message}" : ResourceStrings.GetString(84555));
            TextViewer.SetBottomLinkVisible(true);
        }
        else
        {
            CreatePage(request, data);
        }
    }
    private void InitializeComponent()
    {
        contentPanel = new Panel();
        toolbar = new PreviewToolbar();
        SuspendLayout();
        contentPanel.BorderStyle = BorderStyle.FixedSingle;
        contentPanel.Dock = DockStyle.Fill;
        contentPanel.Name = ResourceStrings.GetString(84454);
        toolbar.Name = ResourceStrings.GetString(84431);
        Controls.Add(contentPanel);
        Controls.Add(toolbar);
        ResumeLayout(false);
        PerformLayout();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseResources();
        }
        base.Dispose(disposing);
    }
    private long PreviewLimit
    {
        get
        {
            if (!AppSettings.Instance.SendStatistics.Enabled)
            {
                return long.MaxValue;
            }
            return Math.Max(1L, (long)AppSettings.Instance.HistorySize.IntValue) * 1048576L;
        }
    }
    private bool HasPagedExtension(Cookie item)
    {
        if (!item.Name.EndsWith(ResourceStrings.GetString(84235), StringComparison.OrdinalIgnoreCase))
        {
            return item.Name.EndsWith(ResourceStrings.GetString(84299), StringComparison.OrdinalIgnoreCase);
        }
        return true;
    }
    private void CancelRequest()
    {
        ResumableDownload request = currentRequest;
        ResumableDownload completed = completedRequest;
        currentRequest = null;
        completedRequest = null;
        if (progressTimer != null)
        {
            progressTimer.Enabled = false;
        }
        if (request == null)
        {
            return;
        }
        if (request != completed)
        {
            request.Pause();
        }
        request.Discard();
        request.ScheduleAction(delegate
        {
            new FileHandle(request.Secret).Dispose();
        });
    }
    private void ReleaseResources()
    {
        CancelRequest();
        CsvPreviewPanel.CancelLoad();
        progressTimer?.Dispose();
    }
    private void UpdateToolbar()
    {
        if (!toolbar.IsDisposed)
        {
            bool isLoading = currentRequest != null && currentRequest != completedRequest && !currentRequest.IsFinished;
            long? pageNumber = null;
            if (isLoading && currentRequest is RangedDownload ranged)
            {
                pageNumber = ranged.StartOffset / ranged.ChunkSize + 1;
            }
            toolbar.UpdateDocumentInfo(currentPage, isLoading, SelectedItem != null && !SelectedItem.IsFolder, pageNumber);
            toolbar.UpdateViewState(ImagePreview.Viewer, ImagePreview.CurrentImage);
            CsvPreviewPanel.UpdateButtons();
        }
    }
    private void ReloadCurrent()
    {
        if (!(SelectedItem == null))
        {
            long currentOffset = ((currentRequest as RangedDownload)?.StartOffset) ?? currentPage?.Offset ?? 0;
            StartLoad(SessionState.Path, SelectedItem, currentOffset);
        }
    }
    private void ShowCurrent()
    {
        CsvPreviewPanel.CancelLoad();
        if (currentPage != null)
        {
            ShowPage();
        }
        else if (SelectedItem != null)
        {
            StartLoad(SessionState.Path, SelectedItem);
        }
    }
    private void NavigatePage(int direction)
    {
        if (currentPage != null && SelectedItem != null)
        {
            long num;
            switch (direction)
            {
            case 0:
                num = 0L;
                break;
            case 1:
                num = currentPage.PreviousOffset;
                break;
            case 2:
                num = currentPage.EndOffset;
                break;
            default:
                num = currentPage.LastPageOffset;
                break;
            }
            long offset = num;
            LoadOffset(offset);
        }
    }
    private void GoToPage(long page)
    {
        if (currentPage != null)
        {
            if (page >= 1L && page <= currentPage.PageCount)
            {
                LoadOffset((page - 1) * currentPage.PageSize);
            }
        }
    }
    private void LoadOffset(long offset)
    {
        if (currentPage != null && SelectedItem != null && offset != currentPage.Offset)
        {
            if (currentPage.IsWhole)
            {
                currentPage = currentPage.Truncate(offset);
                ShowPage();
            }
            else
            {
                StartLoad(SessionState.Path, SelectedItem, offset, currentPage.SourceName);
            }
        }
    }
    private void ShowUnsupported()
    {
        TextViewer.SetText(ResourceStrings.GetString(84107));
        toolbar.SetDisplayMode(0);
        UpdateToolbar();
    }
    private void CreatePage(ResumableDownload request, byte[] data)
    {
        Dictionary<string, string> dictionary = request.resource?.Headers ?? new Dictionary<string, string>();
        if (request is RangedDownload ranged)
        {
            currentPage = new PageInfo(data, ranged.RangeStart, ranged.StartOffset, (int)ranged.ChunkLength, ranged.host.Size, ranged.ChunkSize, dictionary, TextDecoder.Detect(ranged.Preview ?? data, dictionary), ranged.ETag);
        }
        else
        {
            long num = ((PreviewLimit == long.MaxValue) ? Math.Max(1L, data.Length) : PreviewLimit);
            currentPage = new PageInfo(data, 0L, 0L, (int)Math.Min(num, data.Length), data.Length, num, dictionary, TextDecoder.Detect(data, dictionary), null);
        }
        ShowPage();
    }
    private void ShowPage()
    {
        CsvPreviewPanel.CancelLoad();
        int mode;
        if (currentPage == null)
        {
            toolbar.SetDisplayMode(0);
            UpdateToolbar();
        }
        else if (currentPage.TotalLength == 0L)
        {
            TextViewer.SetText(ResourceStrings.GetString(85900));
            toolbar.SetDisplayMode(1);
        }
        else if ((mode = toolbar.FitMode) == 2)
        {
            TextViewer.ShowHexDump(currentPage.Data, currentPage.TextLength, currentPage.ChunkLength, currentPage.Offset);
            toolbar.SetDisplayMode(2);
        }
        else
        {
            string text = currentPage.Text;
            if (mode == 1 || currentPage.Decoder.IsPrintable(text, currentPage.Options))
            {
                if (mode == 0 && CsvPreviewPanel.IsCsvContent(currentPage.Options, SelectedItem.Name))
                {
                    if (!currentPage.IsWhole)
                    {
                        ShowUnsupported();
                    }
                    else
                    {
                        TextViewer.SetText(ResourceStrings.GetString(85953));
                        CsvPreviewPanel.LoadSecondaryBytes(currentPage.Data);
                    }
                    return;
                }
                if (mode == 0 && !currentPage.HasPrevious && !currentPage.HasNext)
                {
                    if (TextViewer.IsCompressedFile(currentPage.Options, SelectedItem.Name))
                    {
                        text = JsonFormatter.Format(text);
                    }
                    else if (TextViewer.IsArchiveFile(currentPage.Options, SelectedItem.Name))
                    {
                        text = XmlFormatter.Format(text);
                    }
                }
                TextViewer.SetText(text);
                toolbar.SetDisplayMode(1);
                return;
            }
            if (currentPage.IsWhole)
            {
                Image image;
                LoadedImage imageInfo;
                if (ImagePreview.TryLoadImage(currentPage.Data, out image, out imageInfo) || ImagePreview.TryLoadImageWithDecoder(currentPage.Data, out image, out imageInfo))
                {
                    ImagePreview.ShowImage(image, imageInfo);
                    toolbar.SetDisplayMode(4);
                    toolbar.UpdateViewState(ImagePreview.Viewer, ImagePreview.CurrentImage);
                    return;
                }
                if (CsvPreviewPanel.CanLoadBytes(currentPage.Data))
                {
                    TextViewer.SetText(ResourceStrings.GetString(85953));
                    CsvPreviewPanel.LoadBytes(currentPage.Data);
                    return;
                }
            }
            TextViewer.ShowHexDump(currentPage.Data, currentPage.TextLength, currentPage.ChunkLength, currentPage.Offset);
            toolbar.SetDisplayMode(2);
        }
    }
    private void OnReloadRequested(object sender, EventArgs e)
    {
        ReloadCurrent();
    }
    private void OnModeChanged(object sender, EventArgs e)
    {
        ShowCurrent();
    }
    private void OnViewerChanged(object sender, EventArgs e)
    {
        toolbar.UpdateViewState(ImagePreview.Viewer, ImagePreview.CurrentImage);
    }
    private void OnStopRequested(object sender, EventArgs e)
    {
        TextViewer.SetTopLinkVisible(false);
        currentRequest?.Pause();
    }
    private void OnContinueRequested(object sender, EventArgs e)
    {
        TextViewer.SetBottomLinkVisible(false);
        ReloadCurrent();
    }
    private void OnTimerTick(object sender, EventArgs e)
    {
        UpdateProgress();
    }
}
