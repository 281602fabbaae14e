/*
 * A plain pair of start and end dates that DateOnlyPeriod can be built from.
 */
using System;
using System.Xml.Serialization;

namespace Jalbeno.Data
{
    public struct DateOnlyPeriodBase
    {
        public DateOnly StartDate { get; set; }
        public DateOnly EndDate { get; set; }
    }
}
