namespace Jalbeno.Core.InversionOfControl
{
	/// <summary>
	/// The generic Register overloads enforce TTo : TFrom at compile time. The System.Type
	/// overloads have no such constraint, so the pairing of fromType and toType is not checked by
	/// the signature. Registrations of an existing instance have no singleton flag.
	/// </summary>
	public interface IDependencyRegistrar
	{
		/// <summary>
		/// Takes a System.Type rather than a type parameter, so it can be called with types known
		/// only at run time.
		/// </summary>
		bool IsTypeRegistered(System.Type type);
		
		/// <summary>
		/// Registers a dependency in the IOC container module. 
		/// </summary>
		/// <typeparam name="TFrom">The type of the interface that is registered to the IOC container.</typeparam>
		/// <typeparam name="TTo">The concrete type that will be instantiated every time the dependency is resolved in the IOC module.</typeparam>
		/// <param name="singleton">Specifies whether the same instance of <typeparamref name="TTo"/> is returned whenever the dependency to interface <typeparamref name="TFrom"/> is resolved.</param>
		/// <param name="key">A unique key that is required to resolve the dependency. If null, an instance of <typeparamref name="TTo"/> will be resolved when no explicit dependency key is specified.</param>
		void Register<TFrom, TTo>(bool singleton = false, string key = null )
			where TTo : TFrom;
		
		/// <summary>
		/// Registers a dependency in the IOC container module. 
		/// </summary>
		/// <param name="fromType"></param>
		/// <param name="toType"></param>
		/// <param name="singleton">Specifies whether the same instance of <paramref name="toType"/> is returned whenever the dependency to interface <paramref name="fromType"/> is resolved.</param>
		/// <param name="key">A unique key that is required to resolve the dependency. If null, an instance of <paramref name="toType"/> will be resolved when no explicit dependency key is specified.</param>
		void Register(System.Type fromType, System.Type toType, bool singleton = false, string key = null);
		
		/// <summary>
		/// Registers an instance in the IOC container module. 
		/// </summary>
		/// <typeparam name="TFrom">The type of the instance.</typeparam>
		/// <param name="instance"></param>
		/// <param name="key">A unique key that is required to resolve the dependency. If null, an instance of <typeparamref name="TFrom"/> will be resolved when no explicit dependency key is specified.</param>
		void Register<TFrom>(TFrom instance, string key = null);
		
		/// <summary>
		/// Registers an instance in the IOC container module. 
		/// </summary>
		/// <param name="type"></param>
		/// <param name="instance"></param>
		/// <param name="key">A unique key that is required to resolve the dependency. If null, an instance of <paramref name="type"/> will be resolved when no explicit dependency key is specified.</param>
		void Register(System.Type type, object instance, string key = null);
	}
}
