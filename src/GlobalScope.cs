/// <summary>
/// A Scope preset to the ScopeNames entry for 1, from which its Level follows.
/// </summary>
internal sealed class GlobalScope : Scope
{
	public GlobalScope()
	{
		this.Name = ScopeNames.Instance[1];
	}
}
