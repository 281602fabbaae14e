/*
 * Groups cast entries with either a production or a role plus a period, and exposes a production
 * group to field lookup under the "group." prefix. The converter declares no fields of its own.
 * Names that start with "production." go to a ProductionConverter built from the group's
 * production and period. The "cast" child hands the group's cast list to a CastConverter. When no
 * group is current, both paths still return a converter, built over null data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter.Cast
{
  /// <summary>
  /// Holds the cast entries that belong to one production within one period; the converter below
  /// consumes this shape.
  /// </summary>
  public class CastProductionGroup
  {
    public ts_DataProduction Production { get; set; }
    public List<ts_DataCast> Cast { get; set; }
    public Zeitraum Period { get; set; }
  }

  /// <summary>
  /// Holds the cast entries for one role within a period, in the same shape as CastProductionGroup.
  /// </summary>
  public class CastRoleGroup
  {
    public ts_DataRole Role { get; set; }
    public List<ts_DataCast> Cast { get; set; }
    public Zeitraum Period { get; set; }
  }

  public class CastProductionGroupConverter : ConverterBase<CastProductionGroup>
  {
    /// <summary>
    /// The table is empty, so every value this converter yields comes through the "production."
    /// sub-converter or the "cast" child.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> ConverterFieldDictionary = new IConverterField[]
                                                                                           {
                                                                                           }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Keys are matched without regard to case, so "Production.Title" and "production.title" both
    /// reach the production converter.
    /// </summary>
    private static readonly Dictionary<string, Func<CastProductionGroup, IConverter>> SubConverterDictionary = new Dictionary<string, Func<CastProductionGroup, IConverter>>(StringComparer.OrdinalIgnoreCase)
                                                                                                                {
                                                                                                                  { "production.", GetProductionConverter }
                                                                                                                };

    /// <summary>
    /// A null group still yields a ProductionConverter, over no production and
    /// ts_DateTime.BaseDatePeriod, so lookups keep a target when nothing is current.
    /// </summary>
    private static IConverter GetProductionConverter(CastProductionGroup group)
    {
      return group == null ? new ProductionConverter(null, ts_DateTime.BaseDatePeriod) : new ProductionConverter(group.Production, group.Period);
    }

    public CastProductionGroupConverter(CastProductionGroup data) : base(data) { }
    public CastProductionGroupConverter([CanBeNull] IList<CastProductionGroup> data) : base(data) { }
    public CastProductionGroupConverter([CanBeNull] IEnumerable<CastProductionGroup> data) : base(data) { }

    public override string FieldNamePrefix { get { return "group."; } }

    public override Dictionary<string, IConverterField> Fields { get { return ConverterFieldDictionary; } }
    public override Dictionary<string, Func<CastProductionGroup, IConverter>> SubConverter { get { return SubConverterDictionary; } }

    /// <summary>
    /// A new dictionary and new lambdas are built on each call; each lambda reads CurrentItem only
    /// when it is invoked, not when the dictionary is built.
    /// </summary>
    public override IDictionary<string, Func<IConverter>> GetChildConverter()
    {
      return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
             {
               {
                 "cast", () =>
                         {
                           // The cast to ts_DataCast picks the single-item constructor for the
                           // null case; otherwise the whole cast list of the current group is
                           // passed on.
                           return CurrentItem == null ? new CastConverter((ts_DataCast)null) : new CastConverter(CurrentItem.Cast);
                         }
               }
             };
    }
  }
}
