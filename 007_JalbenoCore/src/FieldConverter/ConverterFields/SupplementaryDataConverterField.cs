/*
 * Renders a person's supplementary data entries into a field. The data object pairs a person with
 * a letter object, but only the person's ZusatzDaten is read. Settings of the matching types take
 * a custom path: entries are filtered by the selected type IDs, the output function can reduce
 * them to a count, the first entry or the last entry, and the rest goes through
 * SupplementaryDataConverter and ConverterTools. Any other setting uses the base list field, which
 * matches items by Name case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields;

/// <summary>
/// <para>Wandelt die Liste der Zusatzdaten in Teilnehmerreport und -formular, wobei jede Zusatzdaten-Instanz als einzelne Zeile dargestellt wird.</para>
/// </summary>
public class SupplementaryDataConverterField : DynamicListConverterField<Tuple<ts_DataPerson, ZusatzDatenBrief>, ts_DataPersonAdditionalData, SupplementaryDataConverter>
{
    /// <summary>
    /// Item2 of the tuple is never read here, so only the person's own supplementary data is
    /// listed.
    /// </summary>
    private static readonly Func<Tuple<ts_DataPerson, ZusatzDatenBrief>, IEnumerable<ts_DataPersonAdditionalData>> ListFunction
        = d => d.Item1.ZusatzDaten;

    public SupplementaryDataConverterField()
        : base("SupplementaryDataList",
            ListFunction,
            (pers, data) => new SupplementaryDataConverter(data),
            (data, strings) => strings.Contains(data.Name, StringComparer.OrdinalIgnoreCase))
    {
    }

    public override Type SettingsType => typeof(SupplementaryDataConverterFieldSettings);

    public override string GetValue(Tuple<ts_DataPerson, ZusatzDatenBrief> tupleData, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
    {
        if (parameter is SupplementaryDataConverterFieldSettings dataConverterFieldSettings &&
            dataConverterFieldSettings.Settings is SupplementaryDataConverterFieldInnerSettings)
        {
            return GetValueViaConverterFieldSetting(tupleData, dataConverterFieldSettings);
        }

        return base.GetValue(tupleData, parameter, settingsDictionary);
    }

    private string GetValueViaConverterFieldSetting(Tuple<ts_DataPerson, ZusatzDatenBrief> data, IConverterFieldSetting parameter)
    {
        SupplementaryDataConverterFieldInnerSettings setting = (SupplementaryDataConverterFieldInnerSettings)parameter.Settings!;
        IEnumerable<ts_DataPersonAdditionalData> filteredData = ListFunction(data);
        // An entry is kept only when its type id is in the configured SupplementaryDataTypes
        // collection.
        filteredData = filteredData.Where(sd => setting.SupplementaryDataTypes.Contains(sd.PersonAdditionalDataTypeId));

        if (setting.OutputFunction == OutputFunction.Count)
        {
            // N0 uses the current culture's grouping with no decimals, so 1234 entries becomes
            // "1,234" under an English culture.
            return filteredData.Count().ToString("N0");
        }
        // With First or Last, an empty result returns an empty string instead of an empty
        // converter output. Otherwise the list is reduced to a single-element array.
        if (setting.OutputFunction == OutputFunction.First)
        {
            if (!filteredData.Any())
            {
                return string.Empty;
            }

            filteredData = new[] { filteredData.FirstOrDefault() };
        }
        if (setting.OutputFunction == OutputFunction.Last)
        {
            if (!filteredData.Any())
            {
                return string.Empty;
            }

            filteredData = new[] { filteredData.LastOrDefault() };
        }

        // With any other output function, every filtered entry is passed to the converter in its
        // original order.
        SupplementaryDataConverter converter = new SupplementaryDataConverter(filteredData);
        return ConverterTools.GetValueViaConverterFieldSetting(parameter, converter);
    }
}
