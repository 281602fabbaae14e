using System;
using Jalbeno.Core.Localization;

namespace Jalbeno.Core.Features
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Interface,
        Inherited = false,
        AllowMultiple = true
    )]
    public class FeatureInfoAttribute : Attribute
    {
        /// <summary>
        /// Unique identifier for the feature.
        /// </summary>
        public string FeatureId { get; set; }

        /// <summary>
        /// Name of the feature.
        /// </summary>
        public string FeatureName
        {
            get => m_featureName.Value;
            set
            {
                // Values are only written when they change.
                if (m_featureName.Value != value)
                {
                    m_featureName.Value = value;
                }
            }
        }

        /// <summary>
        /// Category of the feature.
        /// </summary>
        public string FeatureCategory
        {
            get => m_featureCategory.Value;
            set
            {
                if (m_featureCategory.Value != value)
                {
                    m_featureCategory.Value = value;
                }
            }
        }

        /// <summary>
        /// Description of the feature.
        /// </summary>
        public string FeatureDescription
        {
            get => m_featureDescription.Value;
            set
            {
                if (m_featureDescription.Value != value)
                {
                    m_featureDescription.Value = value;
                }
            }
        }

        /// <summary>
        /// If true, feature will be available unless explicitly switched off or not available
        /// </summary>
        public bool IsAvailableByDefault { get; set; } = true;

        /// <summary>
        /// System.Type of the interface of the feature.
        /// This is useful for registering a declared feature.
        /// </summary>
        public Type FeatureInterfaceType { get; set; }

        /// <summary>
        /// Resource Type
        /// Class with string properties storing the localized strings
        /// </summary>
        public Type ResourceType
        {
            get => m_resourceType;
            set
            {
                // Assigning the same type again is a no-op.
                if (m_resourceType == value)
                {
                    return;
                }
                m_resourceType = value;

                // All three localizable strings share the one resource type, so the Get methods
                // resolve against the same resource class.
                m_featureName.ResourceType = value;
                m_featureCategory.ResourceType = value;
                m_featureDescription.ResourceType = value;
            }
        }

        /// <summary>
        /// Returns the localized string
        /// </summary>
        public string GetFeatureName()
        {
            // Unlike the FeatureName getter, this returns the localized form, which depends on
            // ResourceType.
            return m_featureName.GetLocalizableValue();
        }

        /// <summary>
        /// Returns the localized string
        /// </summary>
        public string GetFeatureCategory()
        {
            return m_featureCategory.GetLocalizableValue();
        }

        /// <summary>
        /// Returns the localized string
        /// </summary>
        public string GetFeatureDescription()
        {
            return m_featureDescription.GetLocalizableValue();
        }

        /// <summary>
        /// Each string is created with its property name as the key, used when looking up localized
        /// values.
        /// </summary>
        private readonly LocalizableString m_featureName = new LocalizableString("FeatureName");
        private readonly LocalizableString m_featureCategory = new LocalizableString("FeatureCategory");
        private readonly LocalizableString m_featureDescription = new LocalizableString("FeatureDescription");
        private Type m_resourceType;
    }
}
