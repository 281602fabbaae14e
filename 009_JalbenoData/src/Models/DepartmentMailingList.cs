/*
 * Links one department to one mailing list by id, with a short Usage value, and exposes both
 * related objects.
 */
using System;

namespace Jalbeno.Data.Models;

public class DepartmentMailingList
{
    public int DepartmentMailingListId { get; set; }

    public int DepartmentId { get; set; }

    public int MailingListId { get; set; }

    /// <summary>
    /// A short code; nothing in this class limits which values are allowed for a department and
    /// list pair.
    /// </summary>
    public short Usage { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Department Department { get; set; }

    public virtual MailingList MailingList { get; set; }
}
