/*
 * Exposes fee totals for one season's contract engagements under the "contractseason." prefix,
 * taking a pair of season and engagement list as its data. Two number fields sum fee times
 * VstAnzahl over the engagements, one for each MaturityCostType category. Names starting with
 * "season." are passed to a SeasonConverter built from the pair's key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter;

public class ContractSeasonConverter : ConverterBase<KeyValuePair<ts_DataSeason, List<ts_DataContractEngagement>>>
{
    /// <summary>
    /// Each sum multiplies each engagement's fee for that category by its VstAnzahl. Engagements
    /// with fee 100 and count 3 plus fee 50 and count 2 give 400. An empty list gives 0.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
    {
        new DynamicNumberConverterField<KeyValuePair<ts_DataSeason, List<ts_DataContractEngagement>>>(
                "coverfeesum",
                kvp => kvp.Value.Sum(r =>
                    r.GetFee(MaturityCostType.DepositCategory) * r.VstAnzahl),
                "N2"),
        new DynamicNumberConverterField<KeyValuePair<ts_DataSeason, List<ts_DataContractEngagement>>>(
                "feesum",
                kvp => kvp.Value.Sum(r =>
                    r.GetFee(MaturityCostType.NormalCategory) * r.VstAnzahl),
                "N2")
    }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Unlike the field table, this table uses the default comparer, so "season." is matched with
    /// case.
    /// </summary>
    private static readonly Dictionary<string, Func<KeyValuePair<ts_DataSeason, List<ts_DataContractEngagement>>, IConverter>> SubConverterLookup =
        new()
        {
            { "season.", getSeasonConverter }
        };

    private static IConverter getSeasonConverter(KeyValuePair<ts_DataSeason, List<ts_DataContractEngagement>> data)
    {
        // Both branches build a SeasonConverter. The cast picks the overload that takes a season
        // when the key is null.
        return data.Key != null ? new SeasonConverter(data.Key) : new SeasonConverter((ts_DataSeason)null);
    }

    public ContractSeasonConverter(KeyValuePair<ts_DataSeason, List<ts_DataContractEngagement>> data) : base(data)
    {
    }

    public ContractSeasonConverter(IList<KeyValuePair<ts_DataSeason, List<ts_DataContractEngagement>>> data) : base(data)
    {
    }

    public override string FieldNamePrefix => "contractseason.";
    public override Dictionary<string, IConverterField> Fields => FieldsLookup;

    public override Dictionary<string, Func<KeyValuePair<ts_DataSeason, List<ts_DataContractEngagement>>, IConverter>> SubConverter =>
        SubConverterLookup;
}
