/*
 * Records a named school holiday period with required start and end dates, optional code and
 * region code, and whether the theatre is closed during it.
 */
using System;

namespace Jalbeno.Data.Models;

public class SchoolHoliday
{
    public int SchoolHolidaysId { get; set; }

    public string Name { get; set; } = null!;

    public DateOnly StartDate { get; set; }

    public DateOnly EndDate { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public string? Code { get; set; }

    public string? RegionCode { get; set; }

    public bool TheatreIsClosed { get; set; }
}
