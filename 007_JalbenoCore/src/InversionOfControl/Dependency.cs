/*
 * Static facade over the CommonServiceLocator's ServiceLocator.Current container. Every lookup
 * goes through the locator, and every registration or registration check goes through an
 * IDependencyRegistrar, which is itself resolved from the same locator on each use. The two
 * defaulting Resolve overloads use the registrar to test whether the service type is registered,
 * and register a fallback instance when it is not. The TryResolve methods wrap Resolve and turn
 * any exception into a false result.
 */
using System;
using System.Collections.Generic;

using CommonServiceLocator;

using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.InversionOfControl;

public static partial class Dependency
{
    /// <summary>
    /// Resolved again on every access, so ServiceLocator.Current must already be set and able to
    /// supply an IDependencyRegistrar before any registration method here is called.
    /// </summary>
    private static IDependencyRegistrar Registrar => Resolve<IDependencyRegistrar>();
    
    [Obsolete("Register Services using IContainerRegistry.")]
    public static void Register<TFrom, TTo>(bool singleton = false, string key = null) where TTo : TFrom
    {
        Registrar.Register<TFrom, TTo>(singleton, key);
    }

    [Obsolete("Register Services using IContainerRegistry.")]
    public static void RegisterSingleton<TFrom, TTo>(string key = null) where TTo : TFrom
    {
        Registrar.Register<TFrom, TTo>(true, key);
    }

    [Obsolete("Register Services using IContainerRegistry.")]
    public static void Register<TFrom>(TFrom instance, string key = null)
    {
        Registrar.Register<TFrom>(instance, key);
    }

    [Obsolete("Register Services using IContainerRegistry.")]
    public static void Register(Type fromType, Type toType, bool singleton = false, string key = null)
    {
        Registrar.Register(fromType, toType, singleton, key);
    }

    [Obsolete("Register Services using IContainerRegistry.")]
    public static void Register(Type fromType, object instance, string key = null)
    {
        Registrar.Register(fromType, instance, key);
    }

    [Obsolete("Register Services using IContainerRegistry.")]
    public static bool IsRegistered<T>()
    {
        var t = typeof(T);

        return Registrar.IsTypeRegistered(t);
    }

    [Obsolete("Register Services using IContainerRegistry.")]
    public static bool IsRegistered(Type fromType)
    {
        return Registrar.IsTypeRegistered(fromType);
    }

    [NotNull]
    public static T Resolve<T>(string key = null)
    {
        return ServiceLocator.Current.GetInstance<T>(key);
    }

    /// <summary>
    /// Without this exact overload, Resolve(someType) would bind to the generic Resolve&lt;TFrom&gt;(TFrom) and return the Type itself.
    /// </summary>
    [NotNull]
    public static object Resolve(Type type)
    {
        // Passing null explicitly selects the (Type, string) overload, so this call does not
        // recurse into itself.
        return Resolve(type, null);
    }

    [NotNull]
    public static object Resolve(Type type, string key = null)
    {
        return ServiceLocator.Current.GetInstance(type, key);
    }

    public static IEnumerable<TFrom> ResolveAll<TFrom>()
    {
        return ServiceLocator.Current.GetAllInstances<TFrom>();
    }

    public static TFrom Resolve<TFrom, TDefaultImplementation>() where TDefaultImplementation : TFrom
    {
        // A registered TFrom always wins, and TDefaultImplementation is never built in that case.
        if (Registrar.IsTypeRegistered(typeof(TFrom)))
        {
            return ServiceLocator.Current.GetInstance<TFrom>();
        }

        // The cast gives instance the static type TFrom, so the Register call below infers TFrom
        // and files the object under the service type rather than the concrete class; later calls
        // then take the registered branch.
        var instance = (TFrom) ServiceLocator.Current.GetInstance<TDefaultImplementation>();
        Registrar.Register(instance);

        return instance;
    }

    public static TFrom Resolve<TFrom>(TFrom defaultImplementation)
    {
        // The caller's default object is built before the check and is simply dropped when TFrom
        // is already registered.
        if (Registrar.IsTypeRegistered(typeof(TFrom)))
        {
            return ServiceLocator.Current.GetInstance<TFrom>();
        }

        var instance = defaultImplementation;
        Registrar.Register(instance);

        return instance;
    }


    public static bool TryResolve<T>(out T result, string key = null) where T : class
    {
        try
        {
            // Any exception from the locator, including one for a missing registration, ends up in
            // the catch below.
            result = Resolve<T>(key);
        }
        catch (Exception)
        {
            result = null;
        }

        // False for both a thrown exception and a resolved null.
        return result != null;
    }

    public static bool TryResolve(Type type, out object result, string key = null)
    {
        try
        {
            result = Resolve(type, key);
        }
        catch (Exception)
        {
            result = null;
        }

        return result != null;
    }
}
