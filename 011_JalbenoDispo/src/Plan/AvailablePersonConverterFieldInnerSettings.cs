/*
 * Adds one switch to the list field's inner settings; when true, it limits the available-person
 * list to persons without any overlap.
 */
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Dispo.Localization;

namespace Jalbeno.Dispo.Plan
{
	public class AvailablePersonConverterFieldInnerSettings : DynamicListConverterFieldInnerSettings
	{
		[LocalizedDisplayName("AvailablePersonConverterFieldInnerSettings_OnlyCompleteAvailable_DisplayName")]
		[LocalizedDescription("AvailablePersonConverterFieldInnerSettings_OnlyCompleteAvailable_Description")]
		public bool OnlyCompleteAvailable { get; set; }
	}
}
