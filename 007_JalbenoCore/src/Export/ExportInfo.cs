/*
 * Plain data describing one export provider: its Id and the settings type and settings pages it
 * declares, as filled in by ConfigurableExportManagerBase.
 */
using System.Diagnostics.CodeAnalysis;

namespace Jalbeno.Core.Export
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Refers to an \"Export\" (to a specific file format) and not to the interface IExportInfo.")]
    public class ExportInfo : IExportInfo
    {
        public bool IsConfigurable { get; set; }

        public bool HasSettingsPages { get; set; }

        /// <summary>
        /// Null unless the provider declares pages.
        /// </summary>
        public string[] SettingsPagesTypeNames { get; set; }

        public string SettingsTypeName { get; set; }

        public string ProviderId { get; set; }
    }
}
