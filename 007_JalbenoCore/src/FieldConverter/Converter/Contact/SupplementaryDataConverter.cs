/*
 * Exposes the name and value of a person's supplementary data entry under the "SupplementaryData."
 * prefix. It can run over one entry, a list, or any sequence. It has no sub-converters, so every
 * value comes from the two fields.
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
  public class SupplementaryDataConverter : ConverterBase<ts_DataPersonAdditionalData>
  {
    /// <summary>
    /// The lambdas take three arguments and use only the data item; "Value" is read from ZDValue,
    /// not from a property called Value.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>()
                                                                               {
                                                                                 new DynamicConverterField<ts_DataPersonAdditionalData>("Name", Resources.SupplementaryDataConverter_NameDescription, (data,sett,dict) => data.Name),
                                                                                 new DynamicConverterField<ts_DataPersonAdditionalData>("Value", Resources.SupplementaryDataConverter_ValueDescription, (data,sett, dict) => data.ZDValue),
                                                                               }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The parameters are marked CanBeNull, so the converter may hold no entry or no list.
    /// </summary>
    public SupplementaryDataConverter([CanBeNull] ts_DataPersonAdditionalData data) : base(data) { }
    public SupplementaryDataConverter([CanBeNull] IList<ts_DataPersonAdditionalData> data) : base(data) { }
    public SupplementaryDataConverter([CanBeNull] IEnumerable<ts_DataPersonAdditionalData> data) : base(data) { }

    public override string FieldNamePrefix { get { return "SupplementaryData."; } }

    public override Dictionary<string, IConverterField> Fields { get { return FieldsLookup; } }
  }
}
