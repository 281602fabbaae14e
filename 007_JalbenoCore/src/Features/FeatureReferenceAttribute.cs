using System;

namespace Jalbeno.Core.Features
{
    /// <summary>
    /// This attribute should be used only for registering feature-claims declaratively from the target type of the claim.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class,
        Inherited = false,
        AllowMultiple = true
    )]
    public class FeatureReferenceAttribute : Attribute
    {
        public FeatureReferenceAttribute(string featureId)
        {
            FeatureId = featureId;
        }

        /// <summary>
        /// Unique identifier for the feature.
        /// </summary>
        public string FeatureId { get; }
    }
}
