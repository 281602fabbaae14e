using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Id and Name must not be null. Description and ObsoleteDescription may be null.
    /// </summary>
    public interface IExportProvider
    {
        [NotNull]
        string Id { get; }

        /// <summary>
        /// The provider's name. E.g. Excel Export or the like.
        /// </summary>
        [LocalizationRequired(true), NotNull]
        string Name { get; }

        /// <summary>
        /// The provider's description. Mostly shown to the user in any tooltip.
        /// Could also be null.
        /// E.g. "Exports data to an excel file format".
        /// </summary>
        [LocalizationRequired, CanBeNull]
        string Description { get; }

        /// <summary>
        /// Version and Revision are never localized and must not be null.
        /// </summary>
        [LocalizationRequired(false), NotNull]
        string Version { get; }

        [LocalizationRequired(false), NotNull]
        string Revision { get; }

        /// <summary>
        /// When true, ObsoleteDescription may explain the replacement, but it can still be null.
        /// </summary>
        bool IsObsolete { get; }

        [LocalizationRequired, CanBeNull]
        string ObsoleteDescription { get; }
    }
}
