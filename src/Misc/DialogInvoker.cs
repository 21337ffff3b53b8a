// DialogInvoker: reflection access to the internal types of an assembly the program references (FileDialogWrapper reaches the Vista folder dialog of System.Windows.Forms through it).
using System;
using System.Reflection;

internal sealed class DialogInvoker
{
    private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    private readonly string ns;
    private readonly Assembly assembly;

    /// <summary>Finds the referenced assembly named ns; its types are looked up in the namespace ns.</summary>
    public DialogInvoker(string ns)
    {
        this.ns = ns;
        foreach (AssemblyName name in Assembly.GetExecutingAssembly().GetReferencedAssemblies())
        {
            if (name.FullName.StartsWith(ns, StringComparison.Ordinal))
            {
                this.assembly = Assembly.Load(name);
                break;
            }
        }
        if (this.assembly == null)
        {
            throw new InvalidOperationException("Assembly not referenced: " + ns);
        }
    }

    /// <summary>The type of a (possibly nested, dot-separated) name in the namespace.</summary>
    public Type a(string typeName)
    {
        Type type = null;
        string[] names = typeName.Split('.');
        if (names.Length > 0)
        {
            type = this.assembly.GetType(this.ns + "." + names[0]);
        }
        for (int i = 1; i < names.Length && type != null; ++i)
        {
            type = type.GetNestedType(names[i], BindingFlags.NonPublic | BindingFlags.Public);
        }
        if (type == null)
        {
            throw new MissingMemberException(this.ns, typeName);
        }
        return type;
    }

    /// <summary>Creates an object of the named type.</summary>
    public object b(string typeName, params object[] parameters)
    {
        Type type = this.a(typeName);
        foreach (ConstructorInfo constructor in type.GetConstructors(AnyInstance))
        {
            try
            {
                return constructor.Invoke(parameters);
            }
            catch (ArgumentException)
            {
            }
            catch (TargetParameterCountException)
            {
            }
        }
        throw new MissingMethodException(type.FullName, ".ctor");
    }

    /// <summary>Calls an instance method of obj's own type.</summary>
    public object c(object obj, string func, params object[] parameters)
    {
        return this.f(obj.GetType(), obj, func, parameters);
    }

    /// <summary>Calls an instance method as declared on type.</summary>
    public object e(Type type, object obj, string func, params object[] parameters)
    {
        return this.f(type, obj, func, parameters);
    }

    /// <summary>Calls an instance method as declared on type; out and ref values come back in parameters.</summary>
    public object f(Type type, object obj, string func, object[] parameters)
    {
        MethodInfo method = type.GetMethod(func, AnyInstance);
        if (method == null)
        {
            throw new MissingMethodException(type.FullName, func);
        }
        return method.Invoke(obj, parameters);
    }

    /// <summary>The value of a member of the named enum type.</summary>
    public object i(string typeName, string name)
    {
        FieldInfo field = this.a(typeName).GetField(name);
        if (field == null)
        {
            throw new MissingFieldException(typeName, name);
        }
        return field.GetValue(null);
    }
}
