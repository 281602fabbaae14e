/*
 * Exposes the Code and Name of a production field type as named fields under the
 * "ProductionFieldType." prefix. ProductionFieldDataConverter reaches it through its "fieldType."
 * sub-converter.
 */
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Production;

using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Extensions;
using System.Linq;

public class ProductionFieldTypeConverter : ConverterBase<ts_DataProductionFieldTypes>
{
    /// <summary>
    /// This static table is shared by every instance, and its names ignore case. ToDictionary
    /// throws if two names match when case is ignored.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup =
    new List<IConverterField>
    {
        new DynamicStringConverterField<ts_DataProductionFieldTypes>("Code", "", data => data.Code),
        new DynamicStringConverterField<ts_DataProductionFieldTypes>("Name", "", data => data.Name),
    }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Either constructor passes its input, a list or a single item, straight to the base.
    /// </summary>
    public ProductionFieldTypeConverter(IList<ts_DataProductionFieldTypes> data) : base(data)
    {
    }

    public ProductionFieldTypeConverter([CanBeNull] ts_DataProductionFieldTypes data) : base(data)
    {
    }

    public override string FieldNamePrefix => "ProductionFieldType.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;
}
