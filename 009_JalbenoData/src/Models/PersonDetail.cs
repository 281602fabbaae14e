using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Holds extra detail for one Person: optional civil names and optional links to a health insurance
/// and a tax office, which are themselves Person rows reached through HealthInsuranceId and
/// TaxOfficeId.
/// </summary>
public class PersonDetail
{
    public int PersonId { get; set; }

    public int? HealthInsuranceId { get; set; }

    public int? TaxOfficeId { get; set; }

    public string? CivilName { get; set; }

    public string? CivilFirstName { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; } = null!;

    public virtual Person HealthInsurance { get; set; }

    public virtual Person TaxOffice { get; set; }
}
