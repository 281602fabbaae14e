/*
 * Exposes the Code and Name of a personal data category under the "Category." prefix, for either
 * one category or a list of them; PersDataCategoryDataConverter builds it for each entry's
 * category.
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
  public class PersDataCategoryConverter : ConverterBase<ts_DataPersonField>
  {
    /// <summary>
    /// Both values are read through string fields, and names are matched without regard to case.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
      {
          new DynamicStringConverterField<ts_DataPersonField>("Code", Resources.PersDataCategoryConverter_Code_Description, (data) => data.Code),
          new DynamicStringConverterField<ts_DataPersonField>("Name", Resources.PersDataCategoryConverter_Name_Description, (data) => data.Name),
      }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

    public PersDataCategoryConverter(IList<ts_DataPersonField> data) : base(data) { }
    public PersDataCategoryConverter([CanBeNull] ts_DataPersonField data) : base(data) { }

    public override string FieldNamePrefix { get { return "Category."; } }
    public override Dictionary<string, IConverterField> Fields { get { return FieldsLookup; } }
  }
}
