/*
 * Exposes a role-in-scene link as its role's name and the link's own note under "rolescene.". It
 * routes "role." to a RoleConverter and "basiccast." to a BasicCastConverter. Both tables are
 * filled once in the static constructor, and SubConverterLookup is a get-only auto-property, so
 * only that constructor can assign it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
  public class RoleSceneConverter : ConverterBase<ts_DataRoleScene>
  {
    static RoleSceneConverter()
    {
      // Field names match ignoring case. The "name" field reads through Role, so it needs the
      // link's Role to be set.
      FieldsLookup =
        new IConverterField[]
        {
          new DynamicStringConverterField<ts_DataRoleScene>("name",
            n => n.Role.Name),

          new DynamicStringConverterField<ts_DataRoleScene>("note",
            n => n.Note),

        }
        .ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
      SubConverterLookup = new Dictionary<string, Func<ts_DataRoleScene, IConverter>>
      {
        { "role.", GetRoleConverter},
        { "basiccast.", GetBasicCastConverter},
      };
    }


    /// <summary>
    /// A null link yields a converter over a typed null grouping. Otherwise
    /// CreateBasicCastsByRoleIgnoreSeason groups the role and its BasicCast by role group position,
    /// and the converter receives that grouping.
    /// </summary>
    private static IConverter GetBasicCastConverter(ts_DataRoleScene arg)
    {
      if (arg == null)
        return new BasicCastConverter((BasicCastsByRoleGroupPosition)null);

      return new BasicCastConverter(BasicCastsByRole
        .CreateBasicCastsByRoleIgnoreSeason(arg.Role, arg.Role.BasicCast, 0)
        .BasicCastsByRoleGroupPosition);
    }

    /// <summary>
    /// A null link gives a RoleConverter over a typed null role, which keeps the "role." prefix
    /// resolvable.
    /// </summary>
    private static IConverter GetRoleConverter(ts_DataRoleScene arg)
    {

      if (arg == null)
        return new RoleConverter((ts_DataRole)null);
      return new RoleConverter(arg.Role);     

    }

    public RoleSceneConverter([CanBeNull] ts_DataRoleScene data)
      : base(data)
    {
    }

    public RoleSceneConverter([CanBeNull] IList<ts_DataRoleScene> data)
      : base(data)
    {
    }

    public RoleSceneConverter([CanBeNull] IEnumerable<ts_DataRoleScene> data)
      : base(data)
    {
    }

    public override string FieldNamePrefix
    {
      get { return "rolescene."; }
    }

    private static readonly Dictionary<string, IConverterField> FieldsLookup;

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;

    private static Dictionary<string, Func<ts_DataRoleScene, IConverter>> SubConverterLookup { get; }
    public override Dictionary<string, Func<ts_DataRoleScene, IConverter>> SubConverter => SubConverterLookup;


  }
}
