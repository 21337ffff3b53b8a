/// <summary>
/// Sends one request for a record and replaces Source with the record parsed from the reply; status
/// messages use Source's name and location before and after.
/// </summary>
internal sealed class DetailLoaderTask :
    StatusTaskBase
{
    public RecordInfo Source
    {
        get;
        private set;
    }

    protected override string InitStatus()
    {
        return StringResources.bi(132786) + this.Source.Name + StringResources.bi(132842) + this.Source.Location;
    }

	public override void Do()
	{
		// A canceled task sends nothing and leaves Source unchanged.
		if (this.IsCanceled)
			return;
		this.AdvanceStatus();
		this.Status(StringResources.bi(131622), this.Source.Location);
		this.Status(StringResources.bi(132083), this.Source.Name);
		this.Source = RecordFactory.Parse(this.SendRequest(new int?(), null)).Record;
		this.CompleteStatus(StringResources.bi(131989) + this.Source.Name + StringResources.bi(132053) + this.Source.Location);
	}
}
