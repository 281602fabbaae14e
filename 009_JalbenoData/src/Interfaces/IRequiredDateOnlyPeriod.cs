/*
 * A date period whose start and end are non-nullable, unlike IDateOnlyPeriod.
 */
using System;

namespace Jalbeno.Data.Interfaces
{
    public interface IRequiredDateOnlyPeriod
    {
        DateOnly StartDate { get; set; }
        DateOnly EndDate { get; set; }
    }
}
