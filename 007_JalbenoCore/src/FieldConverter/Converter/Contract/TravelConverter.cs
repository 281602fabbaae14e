/*
 * Exposes a travel record, or a sequence of them, to the converter framework as named fields and
 * as nested converters chosen by a lowercase prefix ending in a dot. Both tables are static and
 * shared by all instances, and lookups in them ignore case. Each sub-converter factory builds its
 * converter from the travel's related data, or from a null or default value when that data is
 * missing. The flag passed at construction decides whether the contract sub-converter is offered,
 * which lets callers leave that branch out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter.Contract;

public class TravelConverter : ConverterBase<ts_DataTravel>
{
    /// <summary>
    /// Set only by the two constructors that take the flag and left false by the others; it selects
    /// between the two static sub-converter tables.
    /// </summary>
    private readonly bool m_excludeContractInSubConverter;

    /// <summary>
    /// ToDictionary throws on duplicate names, so each field name must differ from the others even
    /// when only case differs. The TravelSteps field keeps only the steps whose TravelId matches
    /// the travel's own.
    /// </summary>
    private static readonly Dictionary<string, IConverterField> FieldsDictionary =
        new IConverterField[]
            {
                new DynamicStringConverterField<ts_DataTravel>("Description",
                                                               Properties.Resources.TravelConverter_Description_Description,
                                                               travel => travel.Description),
                new DynamicStringConverterField<ts_DataTravel>("Note",
                                                               Properties.Resources.TravelConverter_Note_Description,
                                                               travel => travel.Note),
                new TravelStepListConverterField<ts_DataTravel>("TravelSteps",
                                                                Properties.Resources.TravelConverter_TravelSteps_Description,
                                                                travel => travel.TravelSteps,
                                                                (travel, step) => step.TravelId == travel.TravelId),
                new DynamicBoolConverterField<ts_DataTravel>("HasAnyJourneyTravelSteps",
                                                             Properties.Resources.TravelConverter_HasAnyJourneyTravelSteps_Description,
                                                             travel => travel.HasAnyJourneyTravelSteps),
                new DynamicBoolConverterField<ts_DataTravel>("HasAnyOvernightStayTravelSteps",
                                                             Properties.Resources.TravelConverter_HasAnyOvernightStayTravelSteps_Description,
                                                             travel => travel.HasAnyOvernightStayTravelSteps),
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Declared before SubConverterDictionaryWithoutContract so that the copy below reads it after
    /// it has been filled; static initializers run in textual order, and swapping them would pass
    /// null to the copy constructor.
    /// </summary>
    private static readonly Dictionary<string, Func<ts_DataTravel, IConverter>> SubConverterDictionary =
        new(StringComparer.OrdinalIgnoreCase)
            {
                { "contract.", GetContractConverter },
                { "ownerGroup.", GetOwnerGroupConverter },
                { "person.", GetPersonConverter },
                { "datePeriod.", GetPeriodConverter },
            };

    private static readonly Dictionary<string, Func<ts_DataTravel, IConverter>> SubConverterDictionaryWithoutContract =
        new(SubConverterDictionary, StringComparer.OrdinalIgnoreCase);

    static TravelConverter()
    {
        // Runs after both static initializers, so only the copy loses the contract entry and the
        // full table keeps all four prefixes.
        SubConverterDictionaryWithoutContract.Remove("contract.");
    }

    [NotNull]
    private static IConverter GetPersonConverter([CanBeNull] ts_DataTravel travel)
        => travel == null ? new ContactConverter((DataClasses.Personal.ts_DataPerson)null) : new ContactConverter(travel.Person);

    /// <summary>
    /// A null travel and a travel whose steps yield no period both give a converter over
    /// default(Zeitraum). Otherwise the period is converted with ToDate_DateTimePeriod.
    /// </summary>
    private static IConverter GetPeriodConverter([CanBeNull] ts_DataTravel travel)
        => travel == null || !travel.GetPeriodOfSteps().HasValue
            ? new PeriodConverter(default(Zeitraum))
            : new PeriodConverter(travel.GetPeriodOfSteps().Value.ToDate_DateTimePeriod());

    private static IConverter GetOwnerGroupConverter([CanBeNull] ts_DataTravel travel)
        => travel == null ? new OwnerGroupConverter((DataClasses.Security.ts_DataOwnerGroup)null) : new OwnerGroupConverter(travel.OwnerGroup);

    /// <summary>
    /// The null-conditional test covers both a null travel and a travel without a contract, so in
    /// either case the converter gets a null contract.
    /// </summary>
    private static IConverter GetContractConverter([CanBeNull] ts_DataTravel travel)
        => travel?.Contract == null ? new ContractConverter((DataClasses.Personal.ts_DataContract)null) : new ContractConverter(travel.Contract);

    public TravelConverter([CanBeNull] ts_DataTravel travel) : base(travel)
    {}

    /// <summary>
    /// For example, passing true leaves the field lookup unchanged, while "contract." is no longer
    /// found among the sub-converters.
    /// </summary>
    public TravelConverter([CanBeNull] ts_DataTravel travel, bool excludeContractInSubConverter) : base(travel)
        => m_excludeContractInSubConverter = excludeContractInSubConverter;

    public TravelConverter([CanBeNull] IEnumerable<ts_DataTravel> travels) : base(travels)
    {}

    public TravelConverter([CanBeNull] IEnumerable<ts_DataTravel> travels, bool excludeContractInSubConverter) : base(travels)
        => m_excludeContractInSubConverter = excludeContractInSubConverter;

    public override string FieldNamePrefix => "travel.";

    public override Dictionary<string, IConverterField> Fields => FieldsDictionary;

    /// <summary>
    /// Returns the shared static instance rather than a copy, so changing the returned dictionary
    /// would change it for every TravelConverter.
    /// </summary>
    public override Dictionary<string, Func<ts_DataTravel, IConverter>> SubConverter
        => m_excludeContractInSubConverter ? SubConverterDictionaryWithoutContract : SubConverterDictionary;
}
