/*
 * Presents a pairing of person, role, contract, basic cast and role position info as named fields
 * under the prefix "roleperson.". The fields cover cast notes, understudy and group positions, and
 * make-up and clean-up times, each shown both in hours and in minutes. Three sub-converter
 * factories serve the person, the role and the contract, and their dictionary keys are read from
 * the converters those factories build for a null input. Image requests are answered by a
 * ContactConverter built for the contained person.
 */
namespace Jalbeno.Core.FieldConverter;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

public class RolePersonConverter : ConverterBase<RolePersonConverterData>
{
    /// <summary>
    /// Keyed by the FieldNamePrefix of each sub-converter, with the default case-sensitive
    /// comparer.
    /// </summary>
    private static readonly Dictionary<string, Func<RolePersonConverterData, IConverter>> SubConverterFunctions;

    private static readonly Dictionary<string, IConverterField> FieldsLookup;

    static RolePersonConverter()
    {
        // Each key comes from calling the factory with null and reading the prefix of the
        // converter it returns. This only works because every factory returns its real converter
        // type for a null argument rather than an EmptyConverter.
        SubConverterFunctions = new Dictionary<string, Func<RolePersonConverterData, IConverter>>
                                {
                                    { CreatePersonConverter(null).FieldNamePrefix, CreatePersonConverter },
                                    { CreateRoleConverter(null).FieldNamePrefix, CreateRoleConverter },
                                    { CreateContractConverter(null).FieldNamePrefix, CreateContractConverter },
                                };

        // Minute values are passed on as nullable numbers and printed with "N2", so 90 becomes
        // "90.00" or "90,00" depending on culture. The matching hour fields use ToHourString and
        // give an empty string when the minutes are null.
        FieldsLookup = new IConverterField[]
                       {
                           new DynamicConverterField<RolePersonConverterData>("castNote",
                           (data, setting) => data.BasicCast == null ? string.Empty : data.BasicCast.Note),
                           new DynamicNumberConverterField<RolePersonConverterData>("understudyPositionNo",
                           "z.B. '1' für 1. Besetzung etc",
                           data => data.BasicCast?.UnderstudyPosition, "N2"),
                           new DynamicConverterField<RolePersonConverterData>("understudyPositionName",
                           "z.B: 'ersatz' für 3. Besetzung etc",
                           (data, setting) => data.BasicCast == null ? string.Empty : data.BasicCast.BasicCastCategoryName,
                           null),
                           new DynamicNumberConverterField<RolePersonConverterData>("groupPosition",
                           "Positio in Rollengruppen",
                           data => data?.BasicCast?.GroupPosition, "N2"),
                           new DynamicConverterField<RolePersonConverterData>("setupTimeHours",
                           "Beginn Maskenzeit vor Vst. in Stunden, z.B, 1,5 für 90 Minuten",
                           (data, settings) => data?.RolePositionInfo?.PreparationStartBeforeMinutes != null ? data.RolePositionInfo.PreparationStartBeforeMinutes.Value.ToHourString() : string.Empty,
                           null),
                           new DynamicNumberConverterField<RolePersonConverterData>("setupTimeMinutes",
                           "Beginn Maseknzeit vor Vst. in Stunden, z.B. 90 (Minuten) ",
                           data => data?.RolePositionInfo?.PreparationStartBeforeMinutes, "N2"),
                           new DynamicConverterField<RolePersonConverterData>("setupTimeDurationHours",
                           "Dauer der Maskenzeit in Stunden",
                           (data, settings) => data?.RolePositionInfo?.PreparationDurationMinutes != null ? data.RolePositionInfo.PreparationDurationMinutes.Value.ToHourString() : string.Empty,
                           null),
                           new DynamicNumberConverterField<RolePersonConverterData>("setupTimeDurationtMinutes",
                           "Dauer der Maskenzeit in Minuten",
                           data => data?.RolePositionInfo?.PreparationDurationMinutes, "N2"),
                           new DynamicConverterField<RolePersonConverterData>("cleanUpHours",
                           "Abschmikzeit in Stunden",
                           (data, settings) => data?.RolePositionInfo?.CleanUpMinutes != null ? data.RolePositionInfo.CleanUpMinutes.Value.ToHourString() : string.Empty,
                           null),
                           new DynamicNumberConverterField<RolePersonConverterData>("cleanUpMinutes",
                           "Abschmikzeit in Minuten",
                           data => data?.RolePositionInfo?.CleanUpMinutes, "N2"),
                       }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);
    }

    public RolePersonConverter(IList<RolePersonConverterData> data) : base(data)
    {
    }

    public RolePersonConverter([CanBeNull] RolePersonConverterData data) : base(data)
    {
    }

    /// <summary>
    /// A null record still gives a ContractConverter, over a null contract, which is what lets the
    /// static constructor read its prefix.
    /// </summary>
    private static IConverter CreateContractConverter(RolePersonConverterData data)
    {
        if (data == null)
        {
            return new ContractConverter((ts_DataContract)null);
        }
        return new ContractConverter(data.Contract);
    }

    /// <summary>
    /// For a null record this returns a RoleConverter, not an EmptyConverter, so the prefix key
    /// read in the static constructor stays the role prefix. A present record with no role gets an
    /// EmptyConverter.
    /// </summary>
    private static IConverter CreateRoleConverter(RolePersonConverterData data)
    {
        if (data == null)
        {
            return new RoleConverter((Jalbeno.DataClasses.Dispo.ts_DataRole)null);
        }
        if (data.Role == null)
        {
            return new EmptyConverter(string.Empty);
        }
        return new RoleConverter(data.Role);
    }

    /// <summary>
    /// Same pattern as the role factory: a null record gives a ContactConverter for prefix
    /// discovery, and a record without a person gets an EmptyConverter.
    /// </summary>
    private static IConverter CreatePersonConverter(RolePersonConverterData data)
    {
        if (data == null)
        {
            return new ContactConverter((ts_DataPerson)null);
        }
        if (data.Person == null)
        {
            return new EmptyConverter(string.Empty);
        }
        return new ContactConverter(data.Person);
    }

    public override string FieldNamePrefix => "roleperson.";

    public override Dictionary<string, Func<RolePersonConverterData, IConverter>> SubConverter { get; } =
        SubConverterFunctions;

    /// <summary>
    /// Returns the shared static table, so every instance sees the same field definitions.
    /// </summary>
    public override Dictionary<string, IConverterField> Fields { get; } = FieldsLookup;

    /// <summary>
    /// Delegates image lookups to a ContactConverter for the contained person. When there is no
    /// person, it sets the out stream to null and returns false.
    /// </summary>
    protected override bool InternalGetImageStream(RolePersonConverterData data, string fieldName,
    out System.IO.Stream imageStream, string pattern, object parameters, IConverterContext converterContext)
    {
        ts_DataPerson dataPerson = data?.Person;
        if (dataPerson != null)
        {
            ContactConverter contactConverter = new ContactConverter(dataPerson);
            // Advances the new converter once, onto its only item, before asking it for the image.
            contactConverter.MoveNext();
            return contactConverter.GetImageStream(fieldName, out imageStream, pattern, parameters, converterContext);
        }
        imageStream = null;
        return false;
    }
}
