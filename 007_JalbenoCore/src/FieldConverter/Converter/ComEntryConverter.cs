/*
 * Exposes communication entries under the "ComEntry." prefix, for one entry or a list. Each field
 * reads one value from the entry, and Type and IsBusiness are taken from the linked PersKTyp
 * record rather than from the entry itself.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter;

public class ComEntryConverter : ConverterBase<ts_DataKom>
{
  public ComEntryConverter(IList<ts_DataKom> data)
    : base(data)
  {
  }

  public ComEntryConverter([CanBeNull] ts_DataKom data)
    : base(data)
  {
  }

  public override string FieldNamePrefix => "ComEntry.";

  public override Dictionary<string, IConverterField> Fields => FieldsLookup;

  /// <summary>
  /// Shared by all instances and keyed by field name without regard to case, so a request for
  /// "value" finds "Value". Each field carries a localized description from the resources.
  /// </summary>
  private static readonly Dictionary<string, IConverterField> FieldsLookup =
    new List<IConverterField>
    {
      new DynamicStringConverterField<ts_DataKom>("Type",
        Resources.ComEntryConverter_FieldDescription_Type, data => data.PersKTyp.Name),
      new DynamicBoolConverterField<ts_DataKom>("IsBusiness",
        Resources.ComEntryConverter_FieldDescription_IsBusiness, data => data.PersKTyp.IsCommercial),
      new DynamicStringConverterField<ts_DataKom>("Value",
        Resources.ComEntryConverter_FieldDescription_Value, data => data.DataValue),
      new DynamicStringConverterField<ts_DataKom>("Note",
        Resources.ComEntryConverter_FieldDescription_Note, data => data.Note)
    }.ToDictionary(a => a.Name, a => a, System.StringComparer.OrdinalIgnoreCase);
}
