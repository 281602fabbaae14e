/*
 * Names a top-level genre with an int sort and lists the genres that belong to it through their
 * required MainGenreId.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class MainGenre
{
    public string Name { get; set; }

    public int MainGenreId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int Sort { get; set; }

    public virtual ICollection<Genre> Genres { get; set; } = new List<Genre>();
}
