/*
 * Exposes production cost entries under the "Cost." prefix, for one entry, a list or any sequence.
 * It maps the cost name, the projected and calculation values, and the note to fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter;

public class ProductionCostConverter : ConverterBase<ts_DataProductionCosts>
{
  public ProductionCostConverter([CanBeNull] ts_DataProductionCosts data) : base(data)
  {
  }

  public ProductionCostConverter([CanBeNull] IList<ts_DataProductionCosts> data) : base(data)
  {
  }

  public ProductionCostConverter(IEnumerable<ts_DataProductionCosts> data) : base(data)
  {
  }

  /// <inheritdoc />
  public override string FieldNamePrefix => "Cost.";

  /// <inheritdoc />
  public override Dictionary<string, IConverterField> Fields => FieldsLookup;

  /// <summary>
  /// Name comes from the linked Cost record rather than the entry itself. Both amounts use the N2
  /// format, so 1234.5 becomes "1,234.50" under an English culture. The lookup ignores case, which
  /// lets the lower-case "note" match a request for "Note".
  /// </summary>
  private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
  {
    new DynamicConverterField<ts_DataProductionCosts>("Name", Resources.ProductionCostConverter_Name,
      (data, settings) => data.Cost.Name),
    new DynamicNumberConverterField<ts_DataProductionCosts>("Value", Resources.ProductionCostConverter_Value,
      data => data.ProjectedCosts, "N2"),
    new DynamicNumberConverterField<ts_DataProductionCosts>("CalculationValue",
      c => c.CalculationValue, "N2"),
    new DynamicConverterField<ts_DataProductionCosts>("note", (c, s) => c.Note),
  }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);
}
