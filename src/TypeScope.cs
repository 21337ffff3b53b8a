/// <summary>
/// A Scope preset to the ScopeNames entry for 3, from which its Level follows.
/// </summary>
internal sealed class TypeScope : Scope
{
	public TypeScope()
	{
		this.Name = ScopeNames.Instance[3];
	}
}
