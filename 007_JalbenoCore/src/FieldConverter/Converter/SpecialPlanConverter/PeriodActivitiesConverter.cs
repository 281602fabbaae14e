/*
 * Converts a period together with its activities, held as a tuple, into fields under the prefix
 * "PeriodActivities.". One field, PeriodActivitiesConverterField, renders the pair. Field names
 * starting with "period." go to a PeriodConverter on the tuple's period. Both lookup tables are
 * static and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.FieldConverter.Converter.SpecialPlanConverter
{
    public class PeriodActivitiesConverter
        : ConverterBase<Tuple<Zeitraum, IEnumerable<ts_DataActivity>>>
    {
        /// <summary>
        /// Holds the single registered field, matched case-insensitively.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        private static readonly Dictionary<string, Func<Tuple<Zeitraum, IEnumerable<ts_DataActivity>>, IConverter>>
            SubconverterLookup;

        static PeriodActivitiesConverter()
        {
            FieldsLookup = new IConverterField[]
            {
                new PeriodActivitiesConverterField()
            }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

            SubconverterLookup = new Dictionary<string, Func<Tuple<Zeitraum, IEnumerable<ts_DataActivity>>, IConverter
            >>
            {
                {
                    "period.", a =>
                    {
                        // Item1 is the period. A null tuple still yields a PeriodConverter, built
                        // over default(Zeitraum).
                        if (a != null)
                            return new PeriodConverter(a.Item1);
                        return new PeriodConverter(default(Zeitraum));
                    }
                }
            };
        }

        /// <summary>
        /// Accepts only a single tuple; no list or sequence constructor exists.
        /// </summary>
        public PeriodActivitiesConverter(Tuple<Zeitraum, IEnumerable<ts_DataActivity>> data) : base(data)
        {
        }

        public override string FieldNamePrefix
        {
            get { return "PeriodActivities."; }
        }

        public override Dictionary<string, IConverterField> Fields
        {
            get { return FieldsLookup; }
        }

        public override Dictionary<string, Func<Tuple<Zeitraum, IEnumerable<ts_DataActivity>>, IConverter>>
            SubConverter
        {
            get { return SubconverterLookup; }
        }
    }
}
