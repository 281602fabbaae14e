/*
 * Uses a plain Id instead of a type-named id. Both UserId and User are nullable, so a profile need
 * not belong to any user.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class WebCalendarProfile
{
    public int Id { get; set; }

    public int? UserId { get; set; }

    public string? Description { get; set; }

    public string? Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual User? User { get; set; }
}
