/*
 * Exposes a scene's name, name-or-number and note as fields under "scene.", plus a "rolesInScene"
 * list whose items are converted by RoleSceneConverter. Three static helpers wire the list field:
 * GetRoleScenes supplies the items, GetRoleSceneConverter wraps them in a converter and
 * FilterRoles decides which items stay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.FieldConverter.ConverterFields;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
  public class ProductionSceneConverter : ConverterBase<ts_DataScene>
  {
    static ProductionSceneConverter()
    {
      FieldsLookup =
        new IConverterField[]
        {
          new DynamicStringConverterField<ts_DataScene>("name",
            n => n.Name),
          new DynamicStringConverterField<ts_DataScene>("nameOrNumber",
            n => n.NameOrNumber),
          new DynamicStringConverterField<ts_DataScene>("note",
            n => n.Note),
          new DynamicListConverterField<ts_DataScene, ts_DataRoleScene, RoleSceneConverter>
          ("rolesInScene",
            Properties.Resources.ProductionSceneConverter_ProductionSceneConverter_RoleInScene_Description,
            GetRoleScenes,
            GetRoleSceneConverter,
            FilterRoles
            ),
        }
        .ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

    }

    /// <summary>
    /// There are three outcomes. A null scene gives a RoleSceneConverter over a typed null single
    /// item, a scene whose role list is null gives an EmptyConverter, and otherwise the whole role
    /// list is wrapped.
    /// </summary>
    private static IConverter GetRoleSceneConverter(ts_DataScene arg1, IEnumerable<ts_DataRoleScene> arg2,
      IDictionary<string, object> arg3)
    {
      if (arg1 == null)
        return new RoleSceneConverter((ts_DataRoleScene)null);
      else
      {
        if (arg2 == null)
        {
          return new EmptyConverter();
        } else
        {
          return new RoleSceneConverter(arg2);
        }
      }
    }

    /// <summary>
    /// Returns the scene's RoleScenes as they are, without consulting the dictionary argument.
    /// </summary>
    private static IEnumerable<ts_DataRoleScene> GetRoleScenes(ts_DataScene arg1, IDictionary<string, object> arg2)
    {
      return arg1.RoleScenes;
    }

    /// <summary>
    /// Returns true for every role, so whatever strings are passed, no role is dropped from the
    /// list.
    /// </summary>
    private static bool FilterRoles(ts_DataRoleScene arg1, string[] arg2)
    {
      return true;
    }

    public ProductionSceneConverter([CanBeNull] ts_DataScene data)
      : base(data)
    {
    }

    public ProductionSceneConverter([CanBeNull] IList<ts_DataScene> data)
      : base(data)
    {
    }

    public ProductionSceneConverter([CanBeNull] IEnumerable<ts_DataScene> data)
      : base(data)
    {
    }

    public override string FieldNamePrefix
    {
      get { return "scene."; }
    }

    private static readonly Dictionary<string, IConverterField> FieldsLookup;

    public override Dictionary<string, IConverterField> Fields
    {
      get { return FieldsLookup; }
    }

  }

}
