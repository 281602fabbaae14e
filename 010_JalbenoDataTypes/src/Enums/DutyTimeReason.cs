/*
 * Duty time reasons with LocalizedEnumConverter as type converter; numeric values rise in member
 * order.
 */
using System.ComponentModel;
using Jalbeno.DataTypes.Tools;

namespace Jalbeno.DataTypes.Enums {
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum DutyTimeReason
    {
        DepartureTime = 0,
        MaskTime = 1,
        PresenceStartTime = 2,
        CastStart = 3,
        /// <summary>
        /// Values 4 to 10 are unassigned.
        /// </summary>
        CastEnd = 11,
        CleanUpEnd = 12,
        PresenceEndTime = 13,
        ArrivalTime = 14,
    }
}
