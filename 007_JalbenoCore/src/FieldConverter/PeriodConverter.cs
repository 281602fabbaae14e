/*
 * Turns a Zeitraum period into report fields under the "period." prefix: start and end dates, a
 * pattern-formatted text, day, month and week counts, the names of overlapping seasons and a
 * personnel status list filtered to the period. The field table and the sub-converter table are
 * both static, built once in the static constructor and shared by all instances. Keys under
 * "DayInfo." are handed to a DateInfoConverter built from the period's start day. Both tables
 * compare keys without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jalbeno.Core.FieldConverter.Converter.SpecialPlanConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Each instance wraps one period, given to its only constructor.
    /// </summary>
    public class PeriodConverter : ConverterBase<Zeitraum>
    {
        #region Constructors + Destructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="PeriodConverter" /> class.
        /// </summary>
        /// <param name="period">The period to convert.</param>
        public PeriodConverter(Zeitraum period)
            : base(period)
        {
        }

        #endregion

        #region IDataProvider<ts_dataperiodan> Implementation

        public override string FieldNamePrefix { get { return "period."; } }

        #endregion

        #region Fields

        /// <summary>
        /// Counts are written with the invariant culture, so a value like 1234 stays "1234" with no
        /// group separator whatever the current culture.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookUp;


        /// <summary>
        /// Maps a key prefix to a factory that builds the nested converter from the current period
        /// when needed. For an empty period the "DayInfo." factory passes a null ScheduleData and
        /// reads no calendar; otherwise it builds schedule data for the start day alone, using the
        /// cached calendar day and an empty status list.
        /// </summary>
        private static readonly Dictionary<string, Func<Zeitraum, IConverter>>
            SubConverterLookUp;


        #endregion

        #region overrides

        /// <summary>
        ///     Gets a collection which related between a configuration key and a value converter.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields
        {
            get
            {
                return FieldsLookUp;
            }
        }

        /// <summary>
        ///     Gets a collection of sub converter with the related field context.
        /// </summary>
        public override Dictionary<string, Func<Zeitraum, IConverter>> SubConverter { get { return SubConverterLookUp; } }


        static PeriodConverter()
        {
            // --- Assigning fields ---
            FieldsLookUp = new List<IConverterField>
            {
                #region header

                new DynamicDateTimeConverterField<Zeitraum>("start", a => a.Start),
                new DynamicDateTimeConverterField<Zeitraum>("end", a => a.End),
                new DynamicConverterField<Zeitraum>("period", (a, b) => a.ToString(b.Pattern), typeof(DynamicConverterFieldSettings)),
                new DynamicConverterField<Zeitraum>("days", (a, b) => a.NumDays.ToString(CultureInfo.InvariantCulture)),
#pragma warning disable 612
                new DynamicConverterField<Zeitraum>("overlapMoendnth", (a, b) => a.NumMonths.ToString(CultureInfo.InvariantCulture)){Obsolete=new ObsoleteAttribute("overlapMonths")},
#pragma warning restore 612
                new DynamicConverterField<Zeitraum>("overlapMonths", (a, b) => a.NumMonths.ToString(CultureInfo.InvariantCulture)),
                new DynamicConverterField<Zeitraum>("fullWeeks", (a, b) => a.GetTotalWeeks().ToString(CultureInfo.InvariantCulture)),
                new DynamicConverterField<Zeitraum>("overlapWeeks", (a, b) => a.GetOverlapWeeks().ToString(CultureInfo.InvariantCulture)),
                new DynamicConverterField<Zeitraum>("season", (a, b) => a.GetOverlappingSeasons().JoinToString(", ", s => s.Name, string.Empty)),
                new GenericPersStatusListConverterField<Zeitraum>("persStatus", a => new ts_DataPersStatus_C(ts_evt.aktConnection,new PersStatusFilter(){Period = a}),a=>a.GetDateTimePeriod() ),
                #endregion
            }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

            // --- Assigning subconverter ---

            SubConverterLookUp = new Dictionary<string, Func<Zeitraum, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"DayInfo.", (a) =>a.IsEmpty ?(IConverter) new DateInfoConverter((ScheduleData)null):new DateInfoConverter(new ScheduleData(a.Start, new Zeitraum(a.Start), ts_evt.BasicCache.GetCalenderDay(a.Start),new List<ts_DataPersStatus>())) }
            };
        }

        #endregion
    }
}
