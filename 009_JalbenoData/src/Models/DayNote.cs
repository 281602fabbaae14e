/*
 * Holds a row tied to one DayNoteCategory by a required int id and navigation, plus Lm, Um, Lc and
 * Uc.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class DayNote
{
    public int DayNoteId { get; set; }

    public int DayNoteCategoryId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual DayNoteCategory DayNoteCategory { get; set; }
}
