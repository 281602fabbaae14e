/*
 * Has a required GenreId with its Genre navigation, and a Title string that has no initializer and
 * so starts null.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Work
{
    public int WorkId { get; set; }

    public int GenreId { get; set; }

    public string Title { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual Genre Genre { get; set; }
}
