/*
 * A period whose start and end dates may each be set or absent.
 */
using System;

namespace Jalbeno.Data.Interfaces
{
    public interface IDateOnlyPeriod
    {
        DateOnly? StartDate { get; set; }
        DateOnly? EndDate { get; set; }
    }
}
