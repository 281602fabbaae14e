/*
 * Maps a duty day to a date field, a note field for each of the three shifts and a contract
 * sub-converter. For each of those shifts it also maps a shift-type and a period sub-converter.
 * Both tables are static and case-insensitive. The private helpers choose between a converter over
 * real data, one over a null or default value when the day itself is null, and EmptyConverter when
 * the shift lacks the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class RosterEntryConverter : ConverterBase<DutyDay>
    {
        /// <summary>
        /// The date uses the "d" short-date pattern. The note fields pass an empty description,
        /// cast each work shift to IShift to read its Note, and dereference the day directly,
        /// whereas the sub-converters below handle a null day.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
        {
            new DynamicDateTimeConverterField<DutyDay>("Date", Resources.RosterEntryConverter_DateDescription, (data) => data.Date, "d"),
             new DynamicConverterField<DutyDay>("ShiftNote1", string.Empty, (data, sett, dict) => ((IShift)data.GetWorkShift(ts_Schicht.Erste)).Note),
             new DynamicConverterField<DutyDay>("ShiftNote2", string.Empty, (data, sett, dict) => ((IShift)data.GetWorkShift(ts_Schicht.Zweite)).Note),
             new DynamicConverterField<DutyDay>("ShiftNote3", string.Empty, (data, sett, dict) => ((IShift)data.GetWorkShift(ts_Schicht.Dritte)).Note),
        }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <summary>
        /// Suffixes 1, 2 and 3 map to ts_Schicht.Erste, Zweite and Dritte in that order. The
        /// contract entry casts null to ts_DataContract so the compiler can pick that constructor
        /// overload.
        /// </summary>
        private static readonly Dictionary<string, Func<DutyDay, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<DutyDay, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                ["Contract."] = (entry) => entry == null ? new ContractConverter((ts_DataContract)null) : new ContractConverter(entry.Contract),
                ["ShiftType1."] = entry => GetShiftTypedConverter(entry, ts_Schicht.Erste),
                ["ShiftType2."] = entry => GetShiftTypedConverter(entry, ts_Schicht.Zweite),
                ["ShiftType3."] = entry => GetShiftTypedConverter(entry, ts_Schicht.Dritte),
                ["PeriodShift1."] = entry => GetShiftPeriodConverter(entry, ts_Schicht.Erste),
                ["PeriodShift2."] = entry => GetShiftPeriodConverter(entry, ts_Schicht.Zweite),
                ["PeriodShift3."] = entry => GetShiftPeriodConverter(entry, ts_Schicht.Dritte)
            };

        /// <summary>
        /// A null day gives a PeriodConverter over a default Zeitraum. A shift whose nullable
        /// Period has no value gives EmptyConverter, and otherwise the unwrapped period is used.
        /// </summary>
        private static IConverter GetShiftPeriodConverter([CanBeNull] DutyDay entry, ts_Schicht shift)
        {
            if (entry == null)
                return new PeriodConverter(new Framework.Tools.Zeitraum());

            var shiftPeriod = ((IShift) entry.GetWorkShift(shift)).Period;
            return shiftPeriod == null ? new EmptyConverter() : new PeriodConverter(shiftPeriod.Value);
        }

        /// <summary>
        /// A null day gives a ShiftTypeConverter over null. Otherwise the shift's AbsentShift, cast
        /// to ts_DataAZTypen, selects between EmptyConverter when it is null and a
        /// ShiftTypeConverter over it.
        /// </summary>
        private static IConverter GetShiftTypedConverter([CanBeNull] DutyDay entry, ts_Schicht shift)
        {
            if (entry == null)
                return new ShiftTypeConverter(null);
            var shiftType = ((ts_DataAZTypen) ((IShift) entry.GetWorkShift(shift)).AbsentShift);


            // The IConverter cast gives both branches of the conditional a common type.
            return shiftType != null ? new ShiftTypeConverter(shiftType) : (IConverter) new EmptyConverter();
        }

        /// <summary>
        /// The single-day, IList and IEnumerable overloads all forward unchanged to the base
        /// constructor.
        /// </summary>
        public RosterEntryConverter(DutyDay data) : base(data)
        {

        }

        public RosterEntryConverter([CanBeNull] IList<DutyDay> data) : base(data)
        {
        }

        public RosterEntryConverter([CanBeNull] IEnumerable<DutyDay> data) : base(data)
        {
        }

        public override string FieldNamePrefix => "RosterEntry.";

        public override Dictionary<string, Func<DutyDay, IConverter>> SubConverter => SubConverterLookup;
    }
}
