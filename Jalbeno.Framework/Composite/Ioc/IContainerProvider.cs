/*
 * Declares four Resolve overloads that combine a type with an optional name and optional (Type,
 * object) parameter pairs.
 */
using System;

namespace Jalbeno.Framework.Composite.Ioc
{
    /// <summary>Resolves services from the application's container.</summary>
    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, params (Type, object)[] parameters);

        object Resolve(Type type, string name);

        object Resolve(Type type, string name, params (Type, object)[] parameters);
    }
}
