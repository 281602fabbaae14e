/*
 * Describes production field data as text and date fields, and links each item to a converter for
 * its field type. Fields return the display text, the formatted text, the raw value read as a
 * date, or a merged text. They come from static tables shared by every instance. SubConverter maps
 * the "fieldType." prefix to a ProductionFieldTypeConverter, built on demand from the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Production;

public class ProductionFieldDataConverter : ConverterBase<IProductionFieldData>
{
    /// <summary>
    /// Keys ignore case, so "DATEVALUE" resolves to the dateValue field.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup =
        new List<IConverterField>
        {
            new DynamicStringConverterField<IProductionFieldData>("value", "", data => data.DisplayText),
            new DynamicStringConverterField<IProductionFieldData>("value_formatted", "", data => data.TextValue),
            new DynamicDateTimeConverterField<IProductionFieldData>("dateValue", "", data => data.DataValue as DateTime?, "d"),
            new DynamicStringConverterField<IProductionFieldData>("mergedValue", GetMergedValue),
        }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// This table also ignores case, so "FieldType." finds the same entry as "fieldType.".
    /// </summary>
    private static readonly Dictionary<string, Func<IProductionFieldData, IConverter>> SubConverterLookup = new(StringComparer.OrdinalIgnoreCase)
    {
        { "fieldType.", GetCategoryConverter }
    };

    /// <summary>
    /// Only the concrete ts_DataProductionFieldData can merge text. Any other IProductionFieldData
    /// implementation yields null.
    /// </summary>
    private static string GetMergedValue(IProductionFieldData arg)
    {
        if (arg is ts_DataProductionFieldData fieldData)
        {
            // The merge gets a fresh ProductionConverter over the item's own Production, so
            // placeholders are filled from that production.
            return fieldData.GetMergedText(new ProductionConverter(fieldData.Production));
        }

        return null;
    }

    /// <summary>
    /// Thanks to the null-conditional access, null data still yields a converter, one that wraps a
    /// null field type.
    /// </summary>
    private static IConverter GetCategoryConverter([CanBeNull] IProductionFieldData data)
    {
        return new ProductionFieldTypeConverter(data?.ProductionFieldType);
    }

    public ProductionFieldDataConverter(IList<IProductionFieldData> data) : base(data)
    {
    }

    public ProductionFieldDataConverter([CanBeNull] IProductionFieldData data) : base(data)
    {
    }

    public ProductionFieldDataConverter([CanBeNull] IEnumerable<IProductionFieldData> data) : base(data)
    {
    }

    public override string FieldNamePrefix => "FieldData.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;

    public override Dictionary<string, Func<IProductionFieldData, IConverter>> SubConverter => SubConverterLookup;
}
