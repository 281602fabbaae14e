/*
 * Exposes the start, end and note of the three work shifts of a DutyDay as fields numbered 1 to 3.
 * The static constructor builds one shared field table, and the two constructors take either one
 * day or a list of days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Contract;

public class ShiftConverter : ConverterBase<DutyDay>
{
    private static readonly Dictionary<string, IConverterField> FieldsLookup;

    static ShiftConverter()
    {
        // Suffix 1 reads the Frueh shift, 2 the Spaet shift and 3 the Nacht shift, so End2 is the
        // end of Spaet. Every field has an empty description. The "g" format is the general date
        // with short time, for example 05/03/2024 14:30 in a US culture. Each field calls
        // GetWorkShift and reads its result with no check in between.
        var list = new IConverterField[]
        {
            new DynamicDateTimeConverterField<DutyDay>("Start1", "", a => a.GetWorkShift(ts_Schicht.Frueh)
                .Start, "g"),
            new DynamicDateTimeConverterField<DutyDay>("Start2", "", a => a.GetWorkShift(ts_Schicht.Spaet)
                .Start, "g"),
            new DynamicDateTimeConverterField<DutyDay>("Start3", "", a => a.GetWorkShift(ts_Schicht.Nacht)
                .Start, "g"),
            new DynamicDateTimeConverterField<DutyDay>("End1", "", a => a.GetWorkShift(ts_Schicht.Frueh)
                .End, "g"),
            new DynamicDateTimeConverterField<DutyDay>("End2", "", a => a.GetWorkShift(ts_Schicht.Spaet)
                .End, "g"),
            new DynamicDateTimeConverterField<DutyDay>("End3", "", a => a.GetWorkShift(ts_Schicht.Nacht)
                .End, "g"),
            new DynamicConverterField<DutyDay>("Note1", "",
                (entry, settings, dict) => entry.GetWorkShift(ts_Schicht.Frueh)
                    .Note),
            new DynamicConverterField<DutyDay>("Note2", "",
                (entry, settings, dict) => entry.GetWorkShift(ts_Schicht.Spaet)
                    .Note),
            new DynamicConverterField<DutyDay>("Note3", "",
                (entry, settings, dict) => entry.GetWorkShift(ts_Schicht.Nacht)
                    .Note)
        };
        // Lookup ignores case; a repeated name would throw here during type initialisation.
        FieldsLookup = list.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
    }

    public ShiftConverter([CanBeNull] DutyDay data)
        : base(data)
    {
    }

    public ShiftConverter(IList<DutyDay> data)
        : base(data)
    {
    }

    /// <summary>
    /// Names then take the form "ContractShift.Start1".
    /// </summary>
    public override string FieldNamePrefix => "ContractShift.";

    public override Dictionary<string, IConverterField> Fields => FieldsLookup;
}
