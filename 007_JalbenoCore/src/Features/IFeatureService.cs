using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Features
{
    /// <summary>
    /// Represents a service to manage and access the user features.
    /// </summary>
    public interface IFeatureService
    {
        /// <summary>
        /// Registers a user feature for further use.
        /// </summary>
        /// <param name="feature">The feature to use.</param>
        void RegisterFeature(IFeature feature);

        /// <summary>
        /// Registers a user feature for further use.
        /// </summary>
        void RegisterFeature<TFeature>()
            where TFeature : IFeature;

        /// <summary>
        /// Gets all registered features.
        /// </summary>
        [NotNull]
        System.Collections.Generic.IEnumerable<IFeature> GetRegisteredFeatures();

        /// <summary>
        /// Gets if a feature is registered.
        /// </summary>
        /// <param name="featureId">The id of the feature to test.</param>
        /// <returns>True if the feature is registered, otherwise false.</returns>
        bool IsRegistered(string featureId);

        /// <summary>
        /// Gets the feature with the specified Id.
        /// </summary>
        /// <param name="featureId">The id of the requested feature.</param>
        /// <returns>The requested feature or null if the feature was not found.</returns>
        IFeature GetRegisteredFeature(string featureId);
    }
}
