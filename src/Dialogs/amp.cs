// amp: the obfuscator runtime's signature of a method body - its return type and parameter types - from which DynamicDelegateFactory builds a delegate type.
using System;

internal sealed class amp
{
    /// <summary>The return type; null for a method that returns nothing.</summary>
    public Type te_;

    /// <summary>The parameter types, in order.</summary>
    public Type[] g = new Type[0];
}
