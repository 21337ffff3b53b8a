using System;

internal sealed class ItemBatchTask : BaseRequest
{
    public EventHandler<CaptionEventArgs> ItemCompleted;
    public EventHandler<CaptionEventArgs> ItemFailed;
    private readonly string _targetPath;
    private readonly string[] _sourcePaths;

    protected override string BuildName()
    {
        return ResourceStrings.GetString(195344);
    }

    public ItemBatchTask(string identifier, string targetPath, string[] sourcePaths)
    {
        Identifier = identifier;
        _targetPath = targetPath;
        _sourcePaths = sourcePaths;
    }

    public override void Execute()
    {
        if (IsReady)
            return;

        LogDisplay();

        LoadDetails();
        ProcessItems(_targetPath, _sourcePaths);
    }

    private void ProcessItems(string targetPath, string[] sourcePaths)
    {
        if (IsTerminal)
            return;

        string folder = UrlHelper.EnsureTrailingSlash(targetPath);
        foreach (string source in sourcePaths)
        {
            if (IsTerminal)
                return;

            string target = string.Concat(folder, LongPathFile.GetFileName(source));
            if (!LongPathFile.IsDirectory(source))
            {
                ItemCompleted?.Invoke(this, new CaptionEventArgs() { Content = target, Caption = source });
                continue;
            }

            LogAndSetInfo(string.Concat(ResourceStrings.GetString(195386), source));
            ItemFailed?.Invoke(this, new CaptionEventArgs() { Content = target, Caption = source });
            try
            {
                ProcessItems(target, LongPathFile.GetAllEntries(source));
            }
            catch (Exception ex)
            {
                var failed = new ItemBatchTask(Identifier, folder, new string[] { source })
                {
                    session = this.session,
                    Connection = this.Connection,
                    Tag = this.Tag,
                    resumeState = this.resumeState,
                    ItemFailed = this.ItemFailed,
                    ItemCompleted = this.ItemCompleted
                };
                failed.state = 4;
                failed.statusText = ex.GetType().ToString();
                failed.errorDetail = ex.Message;

                HookRegistry.NotifyChanged(failed);
                LogError(string.Concat(new string[]
                {
                    ResourceStrings.GetString(195407), source, ResourceStrings.GetString(195232), failed.ErrorSummary, ResourceStrings.GetString(195277)
                }));
            }
        }
    }

    private void LoadDetails()
    {
        if (!AppSettings.Instance.ShowHidden.Value)
            return;

        if (resumeState == null)
        {
            var loader = new DetailsLoader(Identifier) { session = this.session };
            if (WorkerPool.TryExecute(loader))
                resumeState = loader.Result;
        }
    }
}
