/*
 * Defines a repertoire category with a name, colour, module visibility value, optional code and an
 * understudy mode, and lists the work version role repertoire rows in it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class RepertoireCategory
{
    public string Name { get; set; } = null!;

    public int RepertoireCategoryId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// BackColor is a non-nullable int here, so an unset category has colour value 0.
    /// </summary>
    public int BackColor { get; set; }

    public int ShowInModul { get; set; }

    public string? Code { get; set; }

    /// <summary>
    /// 0-Keine Unterstützung; 1-Doppelbesetzung möglich; 2-Mehrfachbesetzung möglich
    /// </summary>
    public byte UnderstudyPosition { get; set; }

    public virtual ICollection<WorkVersionRolesRepertoire> WorkVersionRolesRepertoires { get; set; } = new List<WorkVersionRolesRepertoire>();
}
