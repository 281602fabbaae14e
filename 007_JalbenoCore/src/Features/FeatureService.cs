using System.Collections.Generic;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Features
{
    /// <summary>
    /// Feature Service
    /// </summary>
    public class FeatureService : IFeatureService
    {
        /// <summary>
        /// Feature ids are matched case-insensitively, so ids differing only in case count as one
        /// feature.
        /// </summary>
        private readonly Dictionary<string, IFeature> m_registry = new Dictionary<string, IFeature>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        ///  Registry all feature 
        /// </summary>
        /// <param name="feature">IFeature</param>
        public void RegisterFeature(IFeature feature)
        {
            // The first registration of an id wins; later duplicates are silently ignored rather
            // than throwing.
            if (m_registry.ContainsKey(feature.Id))
            {
                return;
            }
            m_registry.Add(feature.Id, feature);
        }

        /// <summary>
        /// Registry generic feature 
        /// </summary>
        /// <typeparam name="TFeature">IFeature</typeparam>
        public void RegisterFeature<TFeature>()
            where TFeature : IFeature
        {
            // The feature instance comes from the dependency container, not from a constructor
            // call here.
            var feature = (IFeature)Dependency.Resolve(typeof(TFeature));
            RegisterFeature(feature);
        }

        /// <summary>
        /// Get all the feature
        /// </summary>
        [NotNull]
        public IEnumerable<IFeature> GetRegisteredFeatures()
        {
            // This is a live view of the registry, not a copy, so later registrations show
            // through.
            return m_registry.Values;
        }

        /// <summary>
        /// Get register featur by id
        /// </summary>
        /// <param name="featureId">feature id</param>
        public IFeature GetRegisteredFeature(string featureId)
        {
            // An unknown id throws KeyNotFoundException; call IsRegistered first when unsure.
            return m_registry[featureId];
        }

        /// <summary>
        /// Check if feature is register
        /// </summary>
        /// <param name="featureId">feature id</param>
        /// <returns>true if is register and false if don't exits</returns>
        public bool IsRegistered(string featureId)
        {
            return m_registry.ContainsKey(featureId);
        }
    }
}
