/*
 * Records one holiday on a DateOnly date with a name, a code, an optional byte category and an
 * optional short Hoch value.
 */
using System;

namespace Jalbeno.Data.Models;

public class Holiday
{
    public DateOnly Date { get; set; }

    public string Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public byte? HolidayCategory { get; set; }

    public short? Hoch { get; set; }

    public int HolidayId { get; set; }

    public string Code { get; set; }
}
