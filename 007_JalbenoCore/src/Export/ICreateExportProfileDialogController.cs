/*
 * Contract for the controller of a dialog that creates an export profile: it lists the export
 * providers to choose from, supplies optional localized caption and description texts, and says
 * whether an owner group must be picked.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Export
{
    public interface ICreateExportProfileDialogController
    {
        IEnumerable<IExportProvider> GetAvailableProvider();

        [LocalizationRequired, CanBeNull]
        string DialogCaption { get; }

        [LocalizationRequired, CanBeNull]
        string CaptionText { get; }

        [LocalizationRequired, CanBeNull]
        string DescriptionText { get; }

        bool IsOwnerGroupRequired { get; }

        /// <summary>
        /// May return null; otherwise a tuple of the selectable owner groups and the group offered
        /// as default.
        /// </summary>
        [CanBeNull]
        (IList<ts_DataOwnerGroup> availableOwnerGroups, ts_DataOwnerGroup defaultOwnerGroup)? GetAvailableOwnerGroups();
    }
}
