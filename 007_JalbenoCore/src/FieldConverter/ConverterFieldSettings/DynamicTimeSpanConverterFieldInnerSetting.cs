/*
 * Holds the time format string of a dynamic time-span field, shown in the grid with a localized
 * name and description.
 */
using Jalbeno.Core.Localization;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings
{
    public class DynamicTimeSpanConverterFieldInnerSetting
    {
        public DynamicTimeSpanConverterFieldInnerSetting()
        {
            // Starts as "min" until changed.
            TimeFormat = "min";
        }

        [LocalizedDisplayName("DynamicTimeSpanConverterFieldInnerSetting_TimeFormat")]
        [LocalizedDescription("DynamicTimeSpanConverterFieldInnerSetting_TimeFormatDescription")]
        public string TimeFormat { get; set; }
    }
}
