namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Defines an export provider's information.
    /// </summary>
    public interface IExportInfo
    {
        /// <summary>
        /// Every property is settable, so an implementation can be filled from stored settings.
        /// </summary>
        bool IsConfigurable
        {
            get; set;
        }


        bool HasSettingsPages
        {
            get; set;
        }

        /// <summary>
        /// Assembly Qualified Typenames
        /// </summary>
        string[] SettingsPagesTypeNames
        {
            get; set;
        }

        /// <summary>
        /// Assembly Qualified Typenames
        /// </summary>
        string SettingsTypeName
        {
            get; set;
        }

        /// <summary>
        /// Links this information to an IExportProvider by its Id.
        /// </summary>
        string ProviderId
        {
            get; set;
        }
    }
}
