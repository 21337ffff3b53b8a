// Type resolver for JSON error bodies: remembers the "__type" of the error (e.g. "AccessDeniedException") and reads the body as a dictionary.
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

internal sealed class JsonTypeRecorder : JavaScriptTypeResolver
{
    /// <summary>The error type the body named, without a namespace ("prefix#Type").</summary>
    public string TypeName;

    public override Type ResolveType(string id)
    {
        int hash = id == null ? -1 : id.LastIndexOf('#');
        this.TypeName = hash < 0 ? id : id.Substring(hash + 1);
        return typeof(Dictionary<string, object>);
    }

    public override string ResolveTypeId(Type type)
    {
        return null;
    }
}
