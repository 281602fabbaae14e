/*
 * Pairs a user with a season through two required ids and their navigations; Season starts as
 * null! until it is assigned or loaded.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class SeasonPermission
{
    public int SeasonPermissionId { get; set; }

    public int UserId { get; set; }

    public int SeasonId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual User User { get; set; }

    public virtual Season Season { get; set; } = null!;
}
