/*
 * Names a print layout for duty rosters, keeps its settings as a single string and lists the
 * departments that use it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class DutyRosterPrintLayout
{
    public int DutyRosterPrintLayoutId { get; set; }

    public string Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string LayoutSettings { get; set; }

    public virtual ICollection<Department> Departments { get; set; } = new List<Department>();
}
