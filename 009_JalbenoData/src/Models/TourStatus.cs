/*
 * A named tour status with a short name and a Sort value. TourValidationStatuses collects the rows
 * that point here through TourStatusId and starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class TourStatus
{
    public int TourStatusId { get; set; }

    public string? Name { get; set; }

    public string? ShortName { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public int Sort { get; set; }

    public virtual ICollection<TourValidationStatus> TourValidationStatuses { get; set; } = new List<TourValidationStatus>();
}
