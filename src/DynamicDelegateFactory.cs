using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;

internal sealed class DynamicDelegateFactory
{
    private ModuleBuilder moduleBuilder;
    private Hashtable delegateTypeCache;
    public Module DynamicModule;

    public DynamicDelegateFactory()
    {
        this.delegateTypeCache = new Hashtable();
        string text = Guid.NewGuid().ToString();
        AssemblyName assemblyName = new AssemblyName(text);
        assemblyName.Version = new Version(1, 0, 0, 0);
        Type[] array = new Type[]
        {
            typeof(AssemblyName),
            typeof(AssemblyBuilderAccess)
        };
        MethodInfo method = typeof(AssemblyBuilder).GetMethod("DefineDynamicAssembly", array);
        if (method == null)
        {
            method = typeof(AppDomain).GetMethod("DefineDynamicAssembly", array);
        }
        AssemblyBuilder assemblyBuilder = (AssemblyBuilder)method.Invoke(
            AppDomain.CurrentDomain, new object[]
            {
                assemblyName,
                AssemblyBuilderAccess.Run
            });
        this.moduleBuilder = assemblyBuilder.DefineDynamicModule(text);
        this.DynamicModule = this.moduleBuilder.Assembly.GetModules()[0];
    }

    internal Type GetDelegateType(MethodBody methodBody, amp signature)
    {
        if (methodBody.h == null)
        {
            methodBody.h = DynamicDelegateFactory.BuildSignatureKey(signature.te_, signature.g);
        }

        Type type = (Type)this.delegateTypeCache[methodBody.h];
        if (type == null)
        {
            type = this.DefineDelegateType(methodBody.h, signature.te_, signature.g);
            this.delegateTypeCache[methodBody.h] = type;
        }

        return type;
    }

    internal object CreateBoundDelegate(DynamicMethod dynamicMethod, Type delegateType)
    {
        string text = Guid.NewGuid().ToString();
        TypeBuilder typeBuilder = this.moduleBuilder.DefineType(
            text,
            TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass,
            typeof(object));
        FieldBuilder fieldBuilder =
            typeBuilder.DefineField(text.Substring(0, 4), typeof(DynamicMethod), FieldAttributes.Private);
        FieldBuilder fieldBuilder2 =
            typeBuilder.DefineField(text.Substring(4, 4), typeof(Type), FieldAttributes.Private);
        ConstructorBuilder constructorBuilder = typeBuilder.DefineConstructor(
            MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig,
            CallingConventions.Standard,
            new Type[]
            {
                typeof(DynamicMethod),
                typeof(Type)
            });
        ConstructorInfo constructor = typeof(object).GetConstructor(
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
            null,
            new Type[0],
            null);
        ILGenerator ilgenerator = constructorBuilder.GetILGenerator();
        ilgenerator.Emit(OpCodes.Ldarg_0);
        ilgenerator.Emit(OpCodes.Call, constructor);
        ilgenerator.Emit(OpCodes.Ldarg_0);
        ilgenerator.Emit(OpCodes.Ldarg_1);
        ilgenerator.Emit(OpCodes.Stfld, fieldBuilder);
        ilgenerator.Emit(OpCodes.Ldarg_0);
        ilgenerator.Emit(OpCodes.Ldarg_2);
        ilgenerator.Emit(OpCodes.Stfld, fieldBuilder2);
        ilgenerator.Emit(OpCodes.Ret);
        MethodInfo method =
            typeof(DynamicMethod).GetMethod(
                "CreateDelegate",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                new Type[]
                {
                    typeof(Type),
                    typeof(object)
                },
                null);
        MethodBuilder methodBuilder = typeBuilder.DefineMethod(
            dynamicMethod.Name,
            MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig,
            typeof(Delegate), new Type[]
            {
                typeof(object)
            });
        ilgenerator = methodBuilder.GetILGenerator();
        ilgenerator.Emit(OpCodes.Ldarg_0);
        ilgenerator.Emit(OpCodes.Ldfld, fieldBuilder);
        ilgenerator.Emit(OpCodes.Ldarg_0);
        ilgenerator.Emit(OpCodes.Ldfld, fieldBuilder2);
        ilgenerator.Emit(OpCodes.Ldarg_1);
        ilgenerator.Emit(OpCodes.Callvirt, method);
        ilgenerator.Emit(OpCodes.Ret);
        Type type = typeBuilder.CreateType();
        return Activator.CreateInstance(type, new object[]
        {
            dynamicMethod,
            delegateType
        });
    }

    private Type DefineDelegateType(string typeName, Type returnType, Type[] parameterTypes)
    {
        TypeBuilder typeBuilder = this.moduleBuilder.DefineType(
            typeName,
            TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass,
            typeof(MulticastDelegate));
        typeBuilder.DefineConstructor(
            MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig |
            MethodAttributes.RTSpecialName,
            CallingConventions.Standard, new Type[]
            {
                typeof(object),
                typeof(IntPtr)
            }).SetImplementationFlags(MethodImplAttributes.CodeTypeMask);
        typeBuilder.DefineMethod("Invoke", MethodAttributes.FamANDAssem | MethodAttributes.Family |
                                           MethodAttributes.Virtual | MethodAttributes.HideBySig |
                                           MethodAttributes.VtableLayoutMask,
            returnType, parameterTypes).SetImplementationFlags(MethodImplAttributes.CodeTypeMask);
        return typeBuilder.CreateType();
    }

    private static string BuildSignatureKey(Type returnType, Type[] parameterTypes)
    {
        if (parameterTypes.Length == 0)
        {
            if (returnType == null)
            {
                return "@";
            }

            return returnType.FullName + "@";
        }
        else
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (returnType != null)
            {
                stringBuilder.Append(returnType.FullName);
            }
            stringBuilder.Append("@");
            int i = 0;
            while (i < parameterTypes.Length)
            {
                Type type = parameterTypes[i];
                stringBuilder.Append(type.FullName);
                i++;
            }

            return stringBuilder.ToString();
        }
    }

    internal static int NormalizeValue(int value)
    {
        switch (value)
        {
            case 165:
                return -51;
            case 169:
                return 17;
            case 172:
                return 31;
            case 174:
                return -56;
            case 177:
                return -53;
            default:
                return -1;
        }
    }
}
