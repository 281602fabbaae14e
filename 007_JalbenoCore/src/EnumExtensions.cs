using System;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core;

public static class EnumExtensions
{
    /// <summary>
    /// Gets an attribute on an enum field value
    /// </summary>
    /// <typeparam name="T">The type of the attribute you want to retrieve</typeparam>
    /// <param name="enumVal">The enum value</param>
    /// <returns>The attribute of type T that exists on the enum value</returns>
    /// <example><![CDATA[string desc = myEnumVariable.GetAttribute<DescriptionAttribute>().Description;]]></example>
    [CanBeNull]
    public static T GetAttribute<T>(this Enum enumVal) where T : Attribute
    {
        // Looks up the enum field named by the value's ToString, so flag combinations or undefined
        // numeric values may match no field.
        var memInfo = enumVal.GetType().GetMember(enumVal.ToString());
        if (memInfo.Length == 0)
            return null;
        object[] attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
        // Returns null when the field lacks the attribute; only the first match is used.
        return (attributes.Length > 0) ? (T)attributes[0] : null;
    }
}
