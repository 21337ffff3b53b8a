// EnumNameFormatter: the readable name of an enum value (its Description attribute, else its name).
using System;
using System.ComponentModel;
using System.Reflection;

internal static class EnumNameFormatter
{
    public static string GetDescription(Enum value)
    {
        string name = value.ToString();
        FieldInfo field = value.GetType().GetField(name);
        DescriptionAttribute attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
        return attribute != null ? attribute.Description : name;
    }
}
