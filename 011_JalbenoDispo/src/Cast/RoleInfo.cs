/*
 * Builds the role list of a production for a period, with the people cast in each role. Roles are
 * loaded by production, module and optional role types. Their people come from basic cast in
 * seasons that overlap the period, merged with people from service-category cast entries within
 * the period. An optional person restricts the result to roles that person appears in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Zeitraum = Jalbeno.Framework.Tools.Zeitraum;

namespace Jalbeno.Dispo.Cast;

[LookupColumns("Name", "Cast")]
public class RoleInfo
{
  public RoleInfo([NotNull] ts_DataRole role)
  {
    Role = role;
  }

  [NotNull]
  public ts_DataRole Role { get; }

  [Display(Name = "RoleInfo_Name", ResourceType = typeof(Resources))]
  public string Name { get; set; }

  [Display(Name = "RoleInfo_Cast", ResourceType = typeof(Resources))]
  public string Cast => Persons is null ? string.Empty : Persons.JoinToString(", ", n => n.KeyName);

  public IList<ts_DataPerson> Persons { get; set; }

  public string Note { get; set; }

  public int Pos { get; set; }

  /// <summary>
  /// Falls back to the position when the name is null or empty, so an unnamed role with Pos 3 shows
  /// "3".
  /// </summary>
  public string NameWithPosition => !string.IsNullOrEmpty(Name) ? Name : Pos.ToString();

  public static List<RoleInfo> GetRoleList([NotNull] ts_DataProduction production, Zeitraum period, ts_Module module, [CanBeNull] IEnumerable<ts_DataRoleType> onlyRoletype, [CanBeNull] ts_DataPerson person)
  {
    var roleFilter = new RoleFilter
    {
      Production = production,
      Modul = module,
      RoleType = onlyRoletype
    };

    var roles = new ts_DataRole_C(ts_evt.aktConnection, roleFilter);

    // Basic cast counts for every season that overlaps the period, not only the season the period
    // starts in.
    var overlappingSeasons = ts_DataSeason_C.GetOverlappingSeasons(period);

    var basicCastFilter = new BasicCastFilter
    {
      Roles = roles,
      Seasons = overlappingSeasons
    };

    var basicCast = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter);
    basicCast.LoadPersons();
    // Maps each role id to the persons of its basic cast rows.
    var basicCastCast = basicCast
      .GroupBy(n => n.RoleId)
      .ToDictionary(n => n.Key, n => n.Select(n3 => n3.Person).ToList());

    var castFilter = new CastFilter
    {
      Roles = roles,
      Period = period,
      BaseCategorys = ts_DataActivityType_C.ts_BaseCategorys.Dienst
    };

    var cast = new ts_DataCast_C(ts_evt.aktConnection, castFilter);
    cast.LoadPersons();

    // Cast entries extend each role's person list. Union removes persons already in the basic
    // cast, so equality of ts_DataPerson decides what counts as a duplicate.
    foreach (var casters in cast.GroupBy(ng => ng.RoleId))
    {
      if (basicCastCast.ContainsKey(casters.Key))
      {
        basicCastCast[casters.Key] = basicCastCast[casters.Key].Union(casters.Select(n => n.Person)).Distinct().ToList();
      }
      else
      {
        basicCastCast.Add(casters.Key, casters.Select(n => n.Person).Distinct().ToList());
      }
    }

    // roles.Count is the upper bound, since each role adds at most one entry.
    List<RoleInfo> lb = new(roles.Count);

    foreach (var r in roles)
    {
      if (basicCastCast.TryGetValue(r.RoleId, out var value))
      {
        // With a person given, a role is kept only if that person is in its merged list.
        if ((person == null) || value.Contains(person))
        {
          // ToList gives each RoleInfo its own copy of the person list.
          lb.Add(new RoleInfo(r) { Name = r.ShortName, Note = r.Note, Pos = r.Pos, Persons = value.ToList() });
        }
      }
      else
      {
        // A role with no persons at all is listed only without a person filter, and its Persons
        // stays null.
        if (person == null)
        {
          lb.Add(new RoleInfo(r) { Name = r.ShortName, Note = r.Note, Pos = r.Pos });
        }
      }
    }

    // Entries keep the order of the loaded roles.
    return lb;
  }
}
