/*
 * Bundles one role and its position with the cast entries and basic cast menu items gathered for
 * it, plus a not-in-production flag.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Dispo.Cast;

public class RoleCast
{
  public RoleCast(ts_DataRole role, int pos)
  {
    Role = role;
    Position = pos;
  }

  public bool RoleIsNotInProduction { get; set; }

  public ts_DataRole Role { get; }

  public int Position { get; }

  public IList<ts_DataCast> Cast { get; set; } = new List<ts_DataCast>();

  public IList<CastMenuItem> BasicCast { get; set; } = new List<CastMenuItem>();

}
