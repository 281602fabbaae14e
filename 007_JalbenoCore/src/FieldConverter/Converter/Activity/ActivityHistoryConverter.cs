/*
 * Exposes an activity history entry as named fields and as sub-converters for its related objects.
 * FieldLookup maps case-insensitive field names to value extractors with format patterns.
 * SubConverterLookup maps dotted prefixes to factories that wrap a related object of the entry in
 * its own converter. The overridden properties hand both static tables and the "ActivityHistory."
 * prefix to ConverterBase, so all instances share the tables and differ only in their data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Contact;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
    public class ActivityHistoryConverter : ConverterBase<ts_DataActivityHistory>
    {
        /// <summary>
        /// Built once for the type. ToDictionary throws if two fields share a name, and
        /// OrdinalIgnoreCase makes "date" and "DATE" reach the same field. "d" and "t" are the .NET
        /// short date and short time patterns.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldLookup = new IConverterField[]
        {
            new DynamicDateTimeConverterField<ts_DataActivityHistory>("Date", Resources.ActivityHistoryConverter_DateDescription, a => a.Date, "d"),
            new DynamicDateTimeConverterField<ts_DataActivityHistory>("Start", Resources.ActivityHistoryConverter_StartDescription, a => a.VonZeit, "t"),
            new DynamicDateTimeConverterField<ts_DataActivityHistory>("End", Resources.ActivityHistoryConverter_EndDescripton, a => a.PublicEndTime, "t"),
            new DynamicEnumConverterField<ts_DataActivityHistory>("State", Resources.ActivityHistoryConverter_StateDescription, a => a.ActivityStatus.Status)
            {
                Obsolete = new ObsoleteAttribute("activityStatus")
            },
            new DynamicStringConverterField<ts_DataActivityHistory>("Variant", Resources.ActivityHistoryConverter_VariantDescription, n => n.Variant.VariantName),
            new DynamicConverterField<ts_DataActivityHistory>("Note", Resources.ActivityHistoryConverter_NoteDescription, (a, sett) => a.ArtisticNote, null),
            new DynamicDateTimeConverterField<ts_DataActivityHistory>("CreatedOn", Resources.ActivityHistoryConverter_CreatedOn_Description, h => h.CreateAt, "d"),
        }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// No comparer is passed here, so unlike FieldLookup this dictionary matches its keys
        /// case-sensitively. Each factory receives null when there is no entry and casts that null
        /// to the single-item type, because a bare null would be ambiguous between the single,
        /// IList and IEnumerable constructors.
        /// </summary>
        private static readonly Dictionary<string, Func<ts_DataActivityHistory, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<ts_DataActivityHistory, IConverter>>
            {
                {"stage.", (data) => data == null ? new StageConverter((ts_DataLocation) null) : new StageConverter(data.Stage)},
                {"production.", (data) => data == null ? new ProductionConverter((ts_DataProduction) null, Framework.Tools.ts_DateTime.BaseDatePeriod) : new ProductionConverter(data.Stueck, Framework.Tools.ts_DateTime.BaseDatePeriod)},
                {"activitystatus.", (data) => data == null ? new ActivityStatusConverter((ts_DataActivityStatus) null) : new ActivityStatusConverter(data.ActivityStatus)},
                {"activitytype.", (data) => data == null ? new ActivityTypeConverter((ts_DataActivityType) null) : new ActivityTypeConverter(data.ActivityType)},
                { "createdby.", GetCreatedByUserConverter}
            };

        /// <summary>
        /// A null entry gives a UserConverter without data. An entry whose UserCreate is null gives
        /// an EmptyConverter with the text "N/A", so a missing creator shows that text instead of
        /// an empty user.
        /// </summary>
        private static IConverter GetCreatedByUserConverter([CanBeNull] ts_DataActivityHistory data)
        {
            if (data == null)
                return new UserConverter(null);
            if (data.UserCreate == null)
                return new EmptyConverter("N/A");
            return new UserConverter(data.UserCreate);
        }

        public ActivityHistoryConverter(ts_DataActivityHistory data) : base(data)
        {
        }

        public ActivityHistoryConverter([CanBeNull] IList<ts_DataActivityHistory> data) : base(data)
        {
        }

        public ActivityHistoryConverter(IEnumerable<ts_DataActivityHistory> data) : base(data)
        {
        }

        public override string FieldNamePrefix => "ActivityHistory.";

        public override Dictionary<string, IConverterField> Fields => FieldLookup;

        public override Dictionary<string, Func<ts_DataActivityHistory, IConverter>> SubConverter => SubConverterLookup;
    }
}
