/*
 * Holds a feature's identity and descriptive texts, either passed in directly or taken from a
 * FeatureInfoAttribute whose getters supply the name, category and description. Equality and
 * hashing look only at Id, compared ordinally and case-sensitively, so two features with the same
 * Id are interchangeable in sets and as dictionary keys.
 */
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Exceptions;

namespace Jalbeno.Core.Features
{
    /// <summary>
    /// Feature
    /// </summary>
    public class Feature : IFeature
    {
        public Feature(
            string id,
            string name,
            string category,
            string description,
            bool isAvailableByDefault = true
        )
        {
            Id = id;
            Name = name;
            Category = category;
            Description = description;
            IsAvailableByDefault = isAvailableByDefault;
        }

        /// <summary>
        /// Id and the default availability are copied as set on the attribute; the three texts are
        /// read once through the attribute's getters, so this instance keeps the values returned at
        /// construction.
        /// </summary>
        public Feature(FeatureInfoAttribute attribute)
        {
            Id = attribute.FeatureId;
            Name = attribute.GetFeatureName();
            Category = attribute.GetFeatureCategory();
            Description = attribute.GetFeatureDescription();
            IsAvailableByDefault = attribute.IsAvailableByDefault;
        }

        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Category
        /// </summary>
        public string Category { get; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; }

        public bool IsAvailableByDefault { get; }

        public bool Equals(Feature other)
        {
            // Ordinal comparison: ids differing only in letter case are different features, and
            // two null ids count as equal.
            return string.Equals(Id, other.Id);
        }

        /// <summary>
        /// Override Equal
        /// </summary>
        /// <param name="obj">object parameter</param>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            return obj is Feature && Equals((Feature)obj);
        }

        /// <summary>
        ///  override HashCode
        /// </summary>
        public override int GetHashCode()
        {
            // A null Id hashes to 0, consistent with Equals treating two null ids as equal.
            return (Id?.GetHashCode()) ?? 0;
        }
    }
}
