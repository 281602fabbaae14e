using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Describes one export setting: PlanExportBez, an ExportClass, an optional Format, quoting and
/// separator choices, and two optional date ranges, one for the export and one for cast data.
/// </summary>
public class PlanExport
{
    public int PlanExportId { get; set; }

    /// <summary>
    /// These three strings carry no initializer and no nullable mark, so a new instance holds null
    /// in them until set.
    /// </summary>
    public string PlanExportBez { get; set; }

    public string ExportClass { get; set; }

    public int? Format { get; set; }

    public bool ExportCastData { get; set; }

    public bool UseNoQuotes { get; set; }

    public string ValueSeparator { get; set; }

    public DateOnly? ExportPeriodStart { get; set; }

    public DateOnly? ExportPeriodEnd { get; set; }

    public DateOnly? CastExportPeriodStart { get; set; }

    public DateOnly? CastExportPeriodEnd { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }
}
