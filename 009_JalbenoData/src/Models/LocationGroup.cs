/*
 * Names a group of locations with a short name, an optional sort and footer text, and lists the
 * locations whose nullable LocationGroupId points at it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class LocationGroup
{
    public short? Sort { get; set; }

    public string ShortName { get; set; }

    public string Name { get; set; }

    public string FooterText { get; set; }

    public int LocationGroupId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual ICollection<Location> Locations { get; set; } = new List<Location>();
}
