/*
 * Minimal description of an exportable field: an identifier plus a display name marked as
 * requiring localization.
 */
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Export
{
    public interface IExportField
    {
        string ExportFieldId
        {
            get;
        }

        [LocalizationRequired, UsedImplicitly]
        string DisplayName
        {
            get;
        }
    }
}
