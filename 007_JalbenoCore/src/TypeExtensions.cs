using System;
using System.ComponentModel;

namespace Jalbeno.Core;

public static class TypeExtensions
{
    /// <summary>
    /// Returns the underlying type of a type or a nullable type
    /// </summary>
    /// <param name="type">The type</param>
    /// <returns>A tuple with: 1. the underlying type, 2. a bool that indicates if the type was a nullable type</returns>
    public static (Type underlyingType, bool isNullable) GetUnderlyingType(this Type type)
    {
        var isNullable = false;
        Type underlyingType;

        // For nullable type use NullableConverter
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
        {
            isNullable = true;
            var nullableConverter = new NullableConverter(type);
            underlyingType = nullableConverter.UnderlyingType;
        }
        else
        {
            underlyingType = type;
        }

        return (underlyingType, isNullable);
    }
}
