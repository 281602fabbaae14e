using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Jalbeno
{
    /// <summary>
    /// Type helpers. In the namespace Jalbeno so that every part sees them: their callers name no single namespace.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>The attribute of type <typeparamref name="T"/> on the type or its base types, or null.</summary>
        public static T GetAttribute<T>(this Type type) where T : Attribute => type?.GetCustomAttribute<T>(true);

        /// <summary>All attributes of type <typeparamref name="T"/> on the type and its base types; none for null.</summary>
        public static IEnumerable<T> GetAttributes<T>(this Type type) where T : Attribute =>
            type?.GetCustomAttributes<T>(true) ?? Enumerable.Empty<T>();
    }
}
