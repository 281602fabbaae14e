/*
 * Adds the OnlyCompleteAvailable option, with a localized name and description, to the list field
 * settings. When it is true, AvailablePersonConverterField drops every person with any overlapping
 * cast or status.
 */
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Dispo;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class AvailablePersonConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
    {
        [LocalizedDisplayName("AvailablePersonConverterFieldInnerSettings_OnlyCompleteAvailable_DisplayName")]
        [LocalizedDescription("AvailablePersonConverterFieldInnerSettings_OnlyCompleteAvailable_Description")]
        public bool OnlyCompleteAvailable { get; set; }
    }
}
