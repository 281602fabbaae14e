/*
 * Ties a person and a contract together through two required ids and their navigations; this type
 * holds no project task id.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class ProjectTaskMember
{
    public int ProjectTaskMemberId { get; set; }

    public int PersonId { get; set; }

    public int ContractId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Person Person { get; set; }

    public virtual Contract Contract { get; set; }
}
