/*
 * Groups day notes under a named, sorted category owned by one department, with display options
 * such as row height, roster-print inclusion, a permission status byte and default font formatting
 * kept as XML text.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class DayNoteCategory
{
    public int DayNoteCategoryId { get; set; }

    public int DepartmentId { get; set; }

    public string Name { get; set; }

    public short Sort { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    /// <summary>
    /// Nullable byte, so the value is 0 to 255 or unset.
    /// </summary>
    public byte? RowHigh { get; set; }

    public bool IssueOnRosterPrint { get; set; }

    public byte PermissionStatus { get; set; }

    public string DefaultContentFontFormatXml { get; set; }

    public virtual Department Department { get; set; }

    public virtual ICollection<DayNote> DayNotes { get; set; } = new List<DayNote>();
}
