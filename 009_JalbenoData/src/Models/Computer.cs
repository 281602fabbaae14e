/*
 * Record with an int key, paired DateTime and nullable int fields, and a collection of users.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Computer
{
    public int ComputerId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// Starts as an empty list, so a new instance holds an empty collection rather than null.
    /// </summary>
    public virtual ICollection<User> Users { get; set; } = new List<User>();
}
