using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Dispo.Productions;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Cast;

/// <summary>
/// Serves template fields for one production cast entry; fields are read under the "basiccast."
/// prefix.
/// </summary>
public class ProductionCastConverter : ConverterBase<ProductionCast>
{
  private readonly bool m_outputLockedCast;
  private readonly ts_DataSeason m_season;
  private RoleConverter m_roleConverter;

  public ProductionCastConverter([CanBeNull] ProductionCast data) : base(data)
  {
  }
  /// <summary>
  /// Only this constructor sets the season and whether secret cast may be output; the others leave
  /// hidden cast suppressed and the role converter without a season.
  /// </summary>
  public ProductionCastConverter(IList<ProductionCast> data, ts_DataSeason season, bool outputLockedCast) : base(data)
  {
    m_outputLockedCast = outputLockedCast;
    m_season = season;
  }

  public ProductionCastConverter(ProductionCast[] data) : base(data)
  {
  }
  
  protected override bool InternalGetValue(ProductionCast data, string fieldName, out string fieldValue, string pattern, object parameters)
  {
    if (fieldName.EqualsIC("isFirstBySort"))
    {
      fieldValue = data.IsFirstBySort ? "1" : "0";
      return true;
    }

    if (fieldName.EqualsIC("castNote"))
    {
      fieldValue = data.CastNote;
      return true;
    }

    if (fieldName.EqualsIC("isLastBySort"))
    {
      fieldValue = data.IsLastBySort ? "1" : "0";
      return true;
    }

    if (fieldName.EqualsIC("CastSort"))
    {
      fieldValue = data.CastSort.ToString();
      return true;
    }

    // Handles cast1. to cast4.; for example "cast2.note" reads the cast at index 1.
    for (var i = 0; i < 4; i++)
    {
      if (fieldName.StartsWith($"cast{i + 1}.", StringComparison.OrdinalIgnoreCase))
      {
        return GetCastValue(data, i, $"cast{i + 1}.", true, fieldName, out fieldValue, pattern, parameters);
      }
    }

    // "person." reads the person of the first cast; all its fields are contact fields.
    if (fieldName.StartsWith("person.", StringComparison.OrdinalIgnoreCase))
    {
      return GetCastValue(data, 0, "person.", false, fieldName, out fieldValue, pattern, parameters);
    }

    if (fieldName.StartsWith("role.", StringComparison.OrdinalIgnoreCase))
    {
      // With no role on the current entry, role fields resolve to empty but are reported as found.
      if (m_roleConverter is not null)
      {
        fieldName = fieldName.ToLower();
        return m_roleConverter.GetValue(fieldName.ToLower().Replace("role.", string.Empty), out fieldValue, pattern, parameters);
      }
      
      fieldValue = string.Empty;
      return true;
    }

    // Returning false marks the field as unknown to this converter.
    fieldValue = string.Empty;
    return false;
  }

  /// <summary>
  /// Reads a field of the cast at the given index. A missing cast, or a secret one while locked
  /// cast is not requested, yields an empty value but still counts as handled, so the field does
  /// not fall through to later checks. With castFields, "periodText" and "note" are read from the
  /// cast; any other field goes to the person's contact fields with the prefix removed, so
  /// "cast1.name" is asked for as "name".
  /// </summary>
  private bool GetCastValue(ProductionCast data, int index, string prefix, bool castFields, string fieldName, out string fieldValue, string pattern, object parameters)
  {
    var cast = data.GetCastByIndex(index);
    if (cast != null && (!cast.IsSecret || m_outputLockedCast))
    {
      if (castFields && fieldName.EqualsIC($"{prefix}periodText"))
      {
        fieldValue = cast.GetSpecialPeriodText(data.Season, "d");
        return true;
      }

      if (castFields && fieldName.EqualsIC($"{prefix}note"))
      {
        fieldValue = cast.Note;
        return true;
      }

      var contactConverter = new ContactConverter(data.GetPersonByIndex(index));
      // The contact converter has to be moved to its item before GetValue can read from it.
      contactConverter.MoveNext();
      return contactConverter.GetValue(fieldName.ToLower().Replace(prefix, string.Empty), out fieldValue, pattern, parameters);
    }

    fieldValue = string.Empty;
    return true;
  }

  /// <summary>
  /// The role converter is rebuilt on every move, so role fields always describe the current
  /// entry's role.
  /// </summary>
  protected override void OnMoveNext(ProductionCast data)
  {
    CreateRoleConverter(data);
  }

  private void CreateRoleConverter(ProductionCast data)
  {
    if (data.Role != null)
    {
      m_roleConverter = new RoleConverter(data.Role)
      {
        Season = m_season,
        OutputLockedCast = m_outputLockedCast
      };
      m_roleConverter.MoveNext();
    }
    else
    {
      // Cleared so a role from the previous entry is never reused.
      m_roleConverter = null;
    }
  }

  public override string FieldNamePrefix => "basiccast.";

  public override IDictionary<string, string> GetFieldNamesAndDescriptions(FieldNameFilterOptions options, int currentDepth = 0)
  {
    return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
      ["role."] = null,
      ["person."] = null
    };
  }

  public override Dictionary<string, IConverterField> Fields => null;
}
