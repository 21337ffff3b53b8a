// The obfuscator's method table: calls a method by its id. Each id names a static method "Type.Method" of this
// assembly, found by reflection when it is called, so the table does not tie the caller to the method's type.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

internal static class DynamicInvoker
{
    private static readonly Dictionary<int, string> methods = new Dictionary<int, string>
    {
        // Program.RunArgumentLogin: open the main window (with the "s3:" argument) and run it
        { 3622175, "StartRoutine.Run" }
    };

    // Calls the method registered under methodId on target (null: static) with the arguments; returns its result.
    public static object Invoke(int methodId, object target, Type[] typeArguments, object[] arguments)
    {
        MethodInfo method = Resolve(methodId);
        if (typeArguments != null && typeArguments.Length > 0)
            method = method.MakeGenericMethod(typeArguments);
        try
        {
            return method.Invoke(target, arguments);
        }
        catch (TargetInvocationException ex) when (ex.InnerException != null)
        {
            ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            throw;
        }
    }

    private static MethodInfo Resolve(int methodId)
    {
        string name;
        if (!methods.TryGetValue(methodId, out name))
            throw new MissingMethodException(string.Format("No method is registered under id {0}.", methodId));
        int dot = name.LastIndexOf('.');
        Type type = typeof(DynamicInvoker).Assembly.GetType(name.Substring(0, dot));
        MethodInfo method = type?.GetMethod(name.Substring(dot + 1), BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null)
            throw new MissingMethodException(string.Format("Method {0} (id {1}) is not in this build.", name, methodId));
        return method;
    }
}
