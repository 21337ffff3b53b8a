// MethodBody: the obfuscator runtime's record of one method body; h caches the key of its delegate signature for DynamicDelegateFactory.
internal sealed class MethodBody
{
    /// <summary>The signature key of the body (return and parameter type names), built on first use.</summary>
    public string h;
}
