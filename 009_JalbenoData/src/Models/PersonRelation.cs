using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Relates two Person rows, ChildPersonId and PersonId, with a PersonRelationType, a Sort order, an
/// optional FunctionName and optional start and end dates, and may chain to another relation.
/// </summary>
public class PersonRelation
{
    public int PersonRelationId { get; set; }

    public int ChildPersonId { get; set; }

    public int PersonId { get; set; }

    public Jalbeno.DataTypes.Enums.PersonRelationType TypeOfRelation { get; set; }

    public int Sort { get; set; }

    public string? FunctionName { get; set; }

    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// ChildPerson and Person both point at the Person table, so they are told apart only by their
    /// id fields.
    /// </summary>
    public virtual Person ChildPerson { get; set; } = null!;

    public virtual Person Person { get; set; }

    /// <summary>The relation to the contact person of this relation (an agency's or hotel's contact).</summary>
    public int? ContactPersonConnectionId { get; set; }

    /// <summary>
    /// Points back into PersonRelation itself and is nullable to match the optional id above, so
    /// one relation can refer to another.
    /// </summary>
    public virtual PersonRelation? ContactPersonConnection { get; set; }
}
