using System;

namespace Jalbeno.Core.Features
{
    /// <summary>
    /// This attribute should be used only for registering feature-claims declaratively from the feature type itself. It is advised to keep this atttribute internal.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class,
        Inherited = false,
        AllowMultiple = true
    )]
    public class FeatureAttribute : Attribute
    {
        /// <summary>
        /// Full name of a feature type.
        /// </summary>
        public string FeatureTypeName { get; set; }
    }
}
