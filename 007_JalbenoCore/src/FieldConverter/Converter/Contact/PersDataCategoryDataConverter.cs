/*
 * Exposes one entry of a personal data category under the "CategoryData." prefix. It offers the
 * entry's display text and text value as fields, and routes names starting with "Category." to a
 * PersDataCategoryConverter over the entry's category. It can run over a list, over a single
 * entry, or over nothing at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.FieldConverter.Converter.Contact
{
  public class PersDataCategoryDataConverter : ConverterBase<ts_DataPersonFieldData>
  {
    /// <summary>
    /// Both fields share one description; "value" reads DisplayText while "value_formatted" reads
    /// TextValue.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
      {
          new DynamicStringConverterField<ts_DataPersonFieldData>("value", Resources.PersDataCategoryDataConverter_Value_Description, data => data.DisplayText),
          new DynamicStringConverterField<ts_DataPersonFieldData>("value_formatted", Resources.PersDataCategoryDataConverter_Value_Description, data => data.TextValue)
      }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Only this prefix leads further; any other dotted name is not resolved here.
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataPersonFieldData, IConverter>> SubConverterLookup = new Dictionary<string, Func<ts_DataPersonFieldData, IConverter>>(StringComparer.OrdinalIgnoreCase)
                                                                                                              {
                                                                                                                { ("Category."), GetCategoryConverter }
                                                                                                              };

    /// <summary>
    /// The null-conditional access means a missing entry still produces a category converter, over
    /// no category.
    /// </summary>
    private static IConverter GetCategoryConverter([CanBeNull] ts_DataPersonFieldData data)
    {
      return new PersDataCategoryConverter(data?.PersDataCategory);
    }

    public PersDataCategoryDataConverter(IList<ts_DataPersonFieldData> data) : base(data) { }
    public PersDataCategoryDataConverter([CanBeNull] ts_DataPersonFieldData data) : base(data) { }
    /// <summary>A converter over one missing entry, for listing the fields.</summary>
    public PersDataCategoryDataConverter() : this((ts_DataPersonFieldData)null) { }

    public override string FieldNamePrefix { get { return "CategoryData."; } }
    public override Dictionary<string, IConverterField> Fields { get { return FieldsLookup; } }
    public override Dictionary<string, Func<ts_DataPersonFieldData, IConverter>> SubConverter { get { return SubConverterLookup; } }
  }
}
