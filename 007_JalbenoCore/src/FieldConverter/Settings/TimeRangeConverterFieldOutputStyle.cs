/*
 * How a time range is output: as a period, or as its duration in hours or in minutes.
 */
using System;
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.FieldConverter.Settings
{
    [Serializable]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum TimeRangeConverterFieldOutputStyle
    {
        /// <summary>
        /// StartEndTime below is an alias sharing this value 0, so comparisons treat both names as
        /// one choice.
        /// </summary>
        Period = 0,
        DurationHours,
        DurationMinutes,
        /// <summary>The start and end times (the period).</summary>
        StartEndTime = Period,
    }
}
