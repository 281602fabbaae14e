/*
 * Exposes role position info records as named number and string fields under the prefix
 * "postionInfo.", covering group position, clean-up and preparation minutes, and notes. The list
 * field "makeupArtists" turns the make-up artist role's basic casts into
 * BasicCastsByRoleGroupPosition items for BasicCastConverter. A single "role." prefix leads to a
 * converter for the record's role. Both tables are static and shared, and both use the default
 * case-sensitive string comparer.
 */
namespace Jalbeno.Core.FieldConverter;

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

public class RolePositionInfoConverter : ConverterBase<ts_DataRolePositionInfo>
{
    private static readonly Dictionary<string, IConverterField> FieldLookup;

    private static readonly Dictionary<string, Func<ts_DataRolePositionInfo, IConverter>>
        SubConverterLookup;

    static RolePositionInfoConverter()
    {
        SubConverterLookup = new Dictionary<string, Func<ts_DataRolePositionInfo, IConverter>>
                             {
                                 { "role.", GetRoleConverter },
                             };

        // Formats differ per field: "0" prints 3 as "3", "N0" adds group separators, so 1200
        // becomes "1,200" in an English culture, and "N2" adds two decimals.
        FieldLookup = new List<IConverterField>
                      {
                          new DynamicNumberConverterField<ts_DataRolePositionInfo>("groupposition", n => n.GroupPosition, "0"),
                          new DynamicNumberConverterField<ts_DataRolePositionInfo>("cleanupMinutes", n => n.CleanUpMinutes, "N0"),
                          new DynamicNumberConverterField<ts_DataRolePositionInfo>("durationminutes", n => n.PreparationDurationMinutes, "N2"),
                          new DynamicNumberConverterField<ts_DataRolePositionInfo>("startoffsetminutes", n => n.PreparationStartOffsetMinutes, "N2"),
                          new DynamicNumberConverterField<ts_DataRolePositionInfo>("beforeminutes", n => n.PreparationStartBeforeMinutes, "N2"),
                          new DynamicStringConverterField<ts_DataRolePositionInfo>("notes", n => n.Notes),
                          new DynamicListConverterField<ts_DataRolePositionInfo,
                          BasicCastsByRoleGroupPosition, BasicCastConverter>("makeupArtists",
                          arg => arg.RoleMakeUpArtist == null ? new List<BasicCastsByRoleGroupPosition>() : BasicCastsByRole.CreateBasicCastsByRoleIgnoreSeason(arg.RoleMakeUpArtist,
                              arg.RoleMakeUpArtist.BasicCast.Where(n => n.UnderstudyPosition <= 4).OrderBy(b=>b.GroupPosition), 4)
                              .BasicCastsByRoleGroupPosition.ToList(),
                          GetBasicCastConverter,
                          EqualsItemFunction)
                      }.ToDictionary(n => n.Name);
    }

    /// <summary>
    /// Selects a list item when its GroupPosition, formatted with "N0", appears among the requested
    /// strings; group position 2 matches {"1","2"}.
    /// </summary>
    private static bool EqualsItemFunction(BasicCastsByRoleGroupPosition arg1, string[] arg2)
    {
        return arg2.Contains(arg1.GroupPosition.ToString("N0"));
    }

    /// <summary>
    /// A null record gives a BasicCastConverter over null, and an empty cast sequence gives an
    /// EmptyConverter. Otherwise a single BasicCastConverter is built over every item.
    /// </summary>
    private static IConverter GetBasicCastConverter(ts_DataRolePositionInfo rolePosition, IEnumerable<BasicCastsByRoleGroupPosition> basicCasts)
    {
        if (rolePosition == null)
        {
            return new BasicCastConverter((BasicCastsByRoleGroupPosition)null);
        }
        if (basicCasts.Any().Not())
        {
            return new EmptyConverter();
        }

        return new BasicCastConverter(basicCasts);
    }

    /// <summary>
    /// Builds the same filtered, ordered cast grouping as the makeupArtists field, but wraps it in
    /// one BasicCastConverter, or an EmptyConverter when no make-up artist role is set.
    /// </summary>
    private static IConverter GetMakeupRoleConverter(ts_DataRolePositionInfo arg)
    {
        if (arg == null)
        {
            return new BasicCastConverter((BasicCastsByRoleGroupPosition)null);
        }

        if (arg.RoleMakeUpArtist == null)
        {
            return new EmptyConverter();
        }

        return new BasicCastConverter(BasicCastsByRole.CreateBasicCastsByRoleIgnoreSeason(arg.RoleMakeUpArtist, 
            arg.RoleMakeUpArtist.BasicCast.Where(n=>n.UnderstudyPosition <=4).OrderBy(b=>b.GroupPosition), 4).BasicCastsByRoleGroupPosition);
    }

    private static IConverter GetRoleConverter(ts_DataRolePositionInfo rolePositionInfo)
    {
        // The null-conditional access passes a null role when the record itself is null.
        return new RoleConverter(rolePositionInfo?.Role);
    }

    public RolePositionInfoConverter([CanBeNull] ts_DataRolePositionInfo data) : base(data)
    {
    }

    public RolePositionInfoConverter([CanBeNull] IList<ts_DataRolePositionInfo> data) : base(data)
    {
    }

    public RolePositionInfoConverter([CanBeNull] IEnumerable<ts_DataRolePositionInfo> data) : base(data)
    {
    }

    public override string FieldNamePrefix => "postionInfo.";

    public override Dictionary<string, IConverterField> Fields { get; } = FieldLookup;

    public override Dictionary<string, Func<ts_DataRolePositionInfo, IConverter>> SubConverter { get; } =
        SubConverterLookup;
}
