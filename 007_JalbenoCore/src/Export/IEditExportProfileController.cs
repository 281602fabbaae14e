/*
 * Contract for editing an export profile: it supplies its settings pages, export and provider
 * names, and either rejects or saves the edits.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Export
{
    public interface IEditExportProfileController
    {
        [NotNull]
        IEnumerable<IExportProfileSettingsPage> GetAvailablePages();

        string GetExportName();

        string GetProviderName();

        void RejectChanges();
        void SaveChanges();
    }
}
