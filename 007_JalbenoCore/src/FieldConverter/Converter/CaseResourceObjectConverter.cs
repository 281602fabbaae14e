/*
 * Exposes case resource objects to the field converter framework under the prefix
 * "CaseResourceObject.". It accepts one item, a list or any sequence and hands it to the base
 * class.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter;

public class CaseResourceObjectConverter : ConverterBase<ts_DataCaseResourceObject>
{
  public CaseResourceObjectConverter([CanBeNull] ts_DataCaseResourceObject data) : base(data)
  {
  }

  public CaseResourceObjectConverter([CanBeNull] IList<ts_DataCaseResourceObject> data) : base(data)
  {
  }

  public CaseResourceObjectConverter([CanBeNull] IEnumerable<ts_DataCaseResourceObject> data) : base(data)
  {
  }

  /// <inheritdoc />
  public override string FieldNamePrefix => "CaseResourceObject.";

  /// <inheritdoc />
  [NotNull]
  public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

  /// <summary>
  /// Field lookup shared by every instance, keyed by each field's name and compared without regard
  /// to case, so "name" and "NAME" would find the same entry.
  /// </summary>
  [NotNull] private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>()
    .ToDictionary(f => f.Name, System.StringComparer.OrdinalIgnoreCase);
}
