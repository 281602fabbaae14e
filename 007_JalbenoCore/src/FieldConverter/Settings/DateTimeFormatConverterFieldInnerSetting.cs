/*
 * Inner setting of a date-time field that holds only the time format, LongTime unless changed.
 */
using System.Xml.Serialization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Settings
{
    public class DateTimeFormatConverterFieldInnerSetting
    {
        public DateTimeFormatConverterFieldInnerSetting()
        {
            this.TimeFormat = ts_TimeFormat.LongTime;
        }

        public ts_TimeFormat TimeFormat { get; set; }
    }
}
