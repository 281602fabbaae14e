using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Features
{
    /// <summary>
    /// Represents a user feature
    /// </summary>
    public interface IFeature
    {
        /// <summary>
        /// Gets the unique identification id of this feature.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the displayed name of this feature.
        /// </summary>
        [LocalizationRequired]
        string Name { get; }

        /// <summary>
        /// Gets the displayed category of this feature.
        /// </summary>
        [LocalizationRequired]
        string Category { get; }

        /// <summary>
        /// Gets the description of this feature.
        /// </summary>
        [CanBeNull, LocalizationRequired]
        string Description { get; }

        /// <summary>
        /// Gets if the feature shall be available for by default every user.
        /// </summary>
        bool IsAvailableByDefault { get; }
    }
}
