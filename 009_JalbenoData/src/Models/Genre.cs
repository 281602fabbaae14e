/*
 * Defines a genre under one main genre, with an optional sort, a special-event flag, format
 * settings text and an int work type, and lists the productions and works in it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Genre
{
    public int GenreId { get; set; }

    public short? Sort { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Non-nullable, so each genre carries a main genre id, reachable as the MainGenre object.
    /// </summary>
    public int MainGenreId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public bool IsSpecialEvent { get; set; }

    public string FormatSettings { get; set; }

    public int WorkTyp { get; set; }

    public virtual MainGenre MainGenre { get; set; }

    public virtual ICollection<Production> Productions { get; set; } = new List<Production>();

    public virtual ICollection<Work> Works { get; set; } = new List<Work>();
}
