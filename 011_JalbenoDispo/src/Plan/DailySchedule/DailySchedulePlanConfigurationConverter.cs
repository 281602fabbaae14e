/*
 * Exposes a DailySchedulePlanConfiguration to the converter framework as named fields and prefixed
 * sub-converters. Seven dynamic fields read straight from its DailySchedule, and persStatusList
 * pairs GetPersStatus with a Zeitraum built from Date and Days. Both tables are static and built
 * once, so each instance only carries its data into the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan.DailySchedule
{
    public class DailySchedulePlanConfigurationConverter : ConverterBase<DailySchedulePlanConfiguration>
    {
        /// <summary>
        /// Keyed by name prefix, and each factory makes a fresh converter per call; the "document."
        /// entry ignores the data and always wraps a new, empty CommonDocumentData.
        /// </summary>
        private static readonly Dictionary<string, Func<DailySchedulePlanConfiguration, IConverter>> m_subConverterFunctions
            = new Dictionary<string, Func<DailySchedulePlanConfiguration, IConverter>>
        {
            {
                "period.",
                a => new PeriodConverter(new Zeitraum(a.Date, a.Days))
            },
            {
                "document.",
                a => new CommonDocumentDataConverter(new CommonDocumentData())
            }
        };

        /// <summary>
        /// ToDictionary compares names ignoring case, so a lookup of "NOTE" finds "note", but two
        /// names differing only in case would throw while the type initializes.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> m_fields
            = new List<IConverterField>
            {
                new DynamicConverterField<DailySchedulePlanConfiguration>(
                    "field1",
                    (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) => data.DailySchedule.Field1),
                new DynamicConverterField<DailySchedulePlanConfiguration>(
                    "field2",
                    (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) => data.DailySchedule.Field2),
                new DynamicConverterField<DailySchedulePlanConfiguration>(
                    "field3",
                    (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) => data.DailySchedule.Field3),
                new DynamicConverterField<DailySchedulePlanConfiguration>(
                    "field4",
                    (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) => data.DailySchedule.Field4),
                new DynamicConverterField<DailySchedulePlanConfiguration>(
                    "field5",
                    (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) => data.DailySchedule.Field5),
                new DynamicConverterField<DailySchedulePlanConfiguration>(
                    "name",
                    (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) => data.DailySchedule.Name),
                new DynamicConverterField<DailySchedulePlanConfiguration>(
                    "note",
                    (DailySchedulePlanConfiguration data, IConverterFieldSetting setting) => data.DailySchedule.Note),
                new PersStatusListConverterField<DailySchedulePlanConfiguration>(
                    "persStatusList",
                    a => a.GetPersStatus(),
                    a => new Zeitraum(a.Date, a.Days))
            }.ToDictionary(
                a => a.Name,
                a => a,
                StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The data goes only to the base class; no other per-instance state exists here.
        /// </summary>
        public DailySchedulePlanConfigurationConverter(DailySchedulePlanConfiguration data)
            : base(data)
        { }

        public override string FieldNamePrefix { get { return "info."; } }
        /// <summary>
        /// Returns the shared static table, so any change made through it reaches every instance.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields { get { return m_fields; } }
        /// <summary>
        /// Also shared across all instances, like Fields.
        /// </summary>
        public override Dictionary<string, Func<DailySchedulePlanConfiguration, IConverter>> SubConverter { get { return m_subConverterFunctions; } }
    }
}
