sealed class SyncJob2 : ServiceRequest
{
    public string Path
    {
        get
        {
            return path;
        }
        private set
        {
            path = value;
        }
    }

    protected override string BuildName()
    {
        return ResourceStrings.GetString(139700) + this.Path;
    }

    private string path = string.Empty;

    public SyncJob2(string name) : base(ResourceStrings.GetString(139734))
    {
        Path = name;
    }

    public override void Execute()
    {
        if (this.IsReady)
            return;

        LogDisplay();

        SetHeader(ResourceStrings.GetString(139774), Path);

        RemoveDownloadedDirectory();
        RemoveResources();
        AssignEntries();
        UpdatePages();
        UpdateRecords();
        UpdateLinks();
        ChangeSettings();
        UpdateCategories();

        FetchWithKey(null, null);

        this.LogAndSetInfo(string.Concat(ResourceStrings.GetString(139739), Path, ResourceStrings.GetString(139760)));
    }

    private void RemoveDownloadedDirectory()
    {
        DownloadPageTask task = new DownloadPageTask(Path);

        if (WorkerPool.TryExecute(task) && task.Result.d)
            new RemoveDirectoryTask(Path).Execute();
    }

    private void RemoveResources()
    {
        ResourceListFetchOperation operation = new ResourceListFetchOperation(Path);

        if (WorkerPool.TryExecute(operation))
            CommonExtensions.ForEach<ResourceItem>(operation.Results, item => new ResourceItemRemoveOperation(item).Execute());
    }

    private void AssignEntries()
    {
        ChangeListRequest request = new ChangeListRequest(Path);

        if (WorkerPool.TryExecute(request))
            CommonExtensions.ForEach<ChangeEntry>(request.Entries, AssignEntry);
    }

    private void UpdatePages()
    {
        PageFetchTask task = new PageFetchTask(Path);

        if (WorkerPool.TryExecute(task))
            CommonExtensions.ForEach<PageItem2>(task.Items, UpdatePage);
    }

    private void UpdateRecords()
    {
        RecordFetchTask task = new RecordFetchTask(Path);

        if (WorkerPool.TryExecute(task))
            CommonExtensions.ForEach<RecordItem>(task.Records, UpdateRecord);
    }

    private void UpdateLinks()
    {
        LinkFetchTask task = new LinkFetchTask(Path);

        if (WorkerPool.TryExecute(task))
            CommonExtensions.ForEach<LinkItem>(task.Links, UpdateLink);
    }

    private void ChangeSettings()
    {
        StringListFetchOperation operation = new StringListFetchOperation(Path);

        if (WorkerPool.TryExecute(operation))
            CommonExtensions.ForEach<string>(operation.Values, ChangeSetting);
    }

    private void UpdateCategories()
    {
        CategoryFetchTask task = new CategoryFetchTask(Path);

        if (WorkerPool.TryExecute(task))
            CommonExtensions.ForEach<CategoryItem>(task.Categories, UpdateCategory);
    }

    private void AssignEntry(ChangeEntry entry)
    {
        new AssignRequest(Path, entry.Value).Execute();
    }

    private void UpdatePage(PageItem2 item)
    {
        new PageUpdateTask(Path, item.Url).Execute();
    }

    private void UpdateRecord(RecordItem item)
    {
        new RecordUpdateTask(Path, item.Status).Execute();
    }

    private void UpdateLink(LinkItem item)
    {
        new LinkUpdateTask(Path, item.Url).Execute();

        if (item.IsExternal)
            new PageRemoveTask(item.Url).Execute();
    }

    private void ChangeSetting(string value)
    {
        new SettingChangeOperation(Path, value).Execute();
    }

    private void UpdateCategory(CategoryItem item)
    {
        new CategoryUpdateTask(Path, item.Label).Execute();
    }
}
