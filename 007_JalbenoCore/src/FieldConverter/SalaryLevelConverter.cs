/*
 * Exposes a salary level, optionally paired with a period, as a template data source whose fields
 * carry the prefix hiregroup. and whose fees list holds the level's data entries. Several
 * constructors turn different inputs into the tuple list passed to the base class: a single tuple
 * or a list of them, one contract salary rule, a list of rules, or a contract engagement. The
 * static field table and GetChildConverter both obtain fees through GetSalaryLevelData. It keeps
 * only the level data that overlaps the paired period, or all of it when no period is set.
 */
namespace Jalbeno.Core.FieldConverter;

using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

public class SalaryLevelConverter : ConverterBase<Tuple<ts_DataSalaryLevel, Zeitraum?>>
{
    /// <summary>
    /// Built once in the static constructor and shared by all instances. Keys are compared ignoring
    /// case, so isinactive finds isInactive. Two fields with the same name would make ToDictionary
    /// throw during type initialization.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> m_fieldsLookup;

    static SalaryLevelConverter()
    {
        // The fees list field takes its items from GetSalaryLevelData and wraps them in a
        // SalaryLevelDataConverter; its last argument returns true whatever strings are given.
        m_fieldsLookup = new List<IConverterField>
            {
                new DynamicStringConverterField<Tuple<ts_DataSalaryLevel, Zeitraum?>>("name", sl => sl.Item1.Name),
                new DynamicStringConverterField<Tuple<ts_DataSalaryLevel, Zeitraum?>>("shortName",
                    sl => sl.Item1.ShortName),
                new DynamicBoolConverterField<Tuple<ts_DataSalaryLevel, Zeitraum?>>("isInactive",
                    sl => sl.Item1.IsInactive),
                new DynamicListConverterField<Tuple<ts_DataSalaryLevel, Zeitraum?>, ts_DataSalaryLevelData, SalaryLevelDataConverter>
                (
                    "fees",
                    GetSalaryLevelData,
                    (tuple, data) => new SalaryLevelDataConverter(data),
                    (data, strings) => true
                )
            }
            .ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
    }

    public SalaryLevelConverter(Tuple<ts_DataSalaryLevel, Zeitraum?> data) : base(data)
    {
    }

    public SalaryLevelConverter(List<Tuple<ts_DataSalaryLevel, Zeitraum?>> data) : base(data)
    {
    }

    /// <summary>
    /// Rules pass through ExtractSalaryDataFromContractSalaryRols, so a rule without a level, or
    /// without level data fitting its period, produces no tuple.
    /// </summary>
    public SalaryLevelConverter(IList<ts_DataContractSalaryRules> csrs) : base(ExtractSalaryDataFromContractSalaryRols(csrs))
    {
    }
    
    public SalaryLevelConverter(ts_DataContractEngagement contractRole) : base(ExtractSalaryDataFromContractRole(contractRole))
    {
    }
    
    /// <summary>
    /// A single rule is wrapped whenever it is not null, without checking its SalaryLevel.
    /// </summary>
    public SalaryLevelConverter(ts_DataContractSalaryRules csr) : base(ExtractSalaryDataCSR(csr))
    {
    }
    
    private static List<Tuple<ts_DataSalaryLevel, Zeitraum?>> ExtractSalaryDataFromContractRole(ts_DataContractEngagement contractRole)
    {
        if (contractRole == null)
        {
            return new List<Tuple<ts_DataSalaryLevel, Zeitraum?>>(0);
        }
        // Uses the first salary rule that has a level, paired with the engagement's period; if
        // none has one, the list is empty.
        var csr = contractRole.ContractSalaryRules.FirstOrDefault(n => n.SalaryLevel != null);
        if (csr == null)
        {
            return new List<Tuple<ts_DataSalaryLevel, Zeitraum?>>(0);
        }
        return new List<Tuple<ts_DataSalaryLevel, Zeitraum?>>
        {
            Tuple.Create(csr.SalaryLevel, (Zeitraum?)contractRole.Period)
        };
    }

    private static List<Tuple<ts_DataSalaryLevel, Zeitraum?>> ExtractSalaryDataCSR(ts_DataContractSalaryRules csr)
    {
        if (csr == null)
        {
            return new List<Tuple<ts_DataSalaryLevel, Zeitraum?>>(0);
        }
        // The level is paired with the rule's EffectivPeriod, so GetSalaryLevelData later keeps
        // only data valid in that period.
        return new List<Tuple<ts_DataSalaryLevel, Zeitraum?>>
        {
            Tuple.Create(csr.SalaryLevel, (Zeitraum?)csr.EffectivPeriod)
        };
    }
    
    [NotNull]
    public static IList<Tuple<ts_DataSalaryLevel, Zeitraum?>> ExtractSalaryDataFromContractSalaryRols
        (
            [CanBeNull] IList<ts_DataContractSalaryRules> csrs
        )
    {
        if (csrs == null)
        {
            // A null list gives an empty list, which keeps the NotNull promise of the return
            // value.
            return new List<Tuple<ts_DataSalaryLevel, Zeitraum?>>(0);
        }
        // A rule is kept only if it has a level with at least one data entry whose ValidPeriod
        // overlaps the rule's EffectivPeriod. For example, a rule effective January to June whose
        // level only has data valid from July is dropped.
        return csrs.
            Where(r => r.SalaryLevel != null && r.SalaryLevel.SalaryLevelData.Any(sld => sld.ValidPeriod.OverlapsWith(r.EffectivPeriod))).
            Select(r => Tuple.Create(r.SalaryLevel, (Zeitraum?)r.EffectivPeriod)).ToList();
    }

    public override string FieldNamePrefix => "hiregroup.";

    public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

    public override IDictionary<string, Func<IConverter>> GetChildConverter()
    {
        // The fees key matches the list field of that name. With no current item, it returns a
        // converter over a single null entry, the cast choosing that constructor over the list
        // overloads. Otherwise it returns one over the current level's data, filtered by its
        // period.
        return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"fees", () => (CurrentItem == null) ? (IConverter) new SalaryLevelDataConverter((ts_DataSalaryLevelData)null) : new SalaryLevelDataConverter(GetSalaryLevelData(CurrentItem))}
        };
    }

    private static List<ts_DataSalaryLevelData> GetSalaryLevelData(Tuple<ts_DataSalaryLevel, Zeitraum?> item)
    {
        // Item1 must not be null here; a tuple with a null level would fail at this point.
        var sldQuery = item.Item1.SalaryLevelData.AsEnumerable();
        // Without a period every data entry of the level is returned; with one, only entries whose
        // ValidPeriod overlaps it.
        if (item.Item2.HasValue)
        {
            var period = item.Item2.Value;
            sldQuery = sldQuery.Where(sld => sld.ValidPeriod.OverlapsWith(period));
        }
        return sldQuery.ToList();
    }
}
