/// <summary>
/// A Scope preset to the ScopeNames entry for 2, from which its Level follows.
/// </summary>
internal sealed class ModuleScope : Scope
{
	public ModuleScope()
	{
		this.Name = ScopeNames.Instance[2];
	}
}
