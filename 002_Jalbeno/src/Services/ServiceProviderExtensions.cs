using Giraffe;
using Microsoft.Extensions.DependencyInjection;

namespace Jalbeno.Services
{
	/// <summary>
	/// Used for types whose constructors mix registered services with plain values.
	/// </summary>
	internal static class ServiceProviderExtensions
	{
		/// <summary>
		/// Resolves the service passing in the params into the method.
		/// This means you can resolve services that take non services
		/// passed into constructor but not registered e.g.
		/// ResolveWith&lt;Thingy&gt;("stringparam", false);
		/// should be used sparingly as it doesn't register the "types" so they can't be used because of the lifetimes on those objects
		/// </summary>
		public static T ResolveWith<T>(this IServiceProvider provider, params object[] parameters)
			where T : class
		{
			// Services are taken from the provider, and the given values fill the constructor
			// parameters that match their types.
			return ActivatorUtilities.CreateInstance<T>(provider, parameters: parameters);
		}
	}
}
