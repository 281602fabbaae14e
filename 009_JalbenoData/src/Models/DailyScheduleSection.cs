/*
 * Defines a named section of a daily schedule with an optional sort value, a page-break flag, an
 * integer section type and text for when the section is empty, and lists its productions.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class DailyScheduleSection
{
    public int DailyScheduleSectionId { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Nullable, so code that orders sections by this value needs a fallback for null.
    /// </summary>
    public short? Sort { get; set; }

    public short? CollectiveSection { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public bool PageBreak { get; set; }

    public int SectionType { get; set; }

    public string EmptySectionText { get; set; }

    public virtual ICollection<Production> Productions { get; set; } = new List<Production>();
}
