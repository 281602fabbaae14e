/*
 * Supplies the fields and sub-converters for one daily schedule entry, which is a date with an
 * optional activity, an alternative text and further activities. The field table and the
 * sub-converter factories are static and shared by all instances. The collective fields take a
 * role category from the "Collectiv" settings entry and yield nothing when it is missing or is not
 * a RoleTypeCategory. The direct sub-converter wraps the entry's activity, and condition types
 * come from an activity converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Dispo.Plan.DailySchedule.Models;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using Resources = Jalbeno.Core.Properties.Resources;

namespace Jalbeno.Dispo.Plan.DailySchedule
{
    public class DailyScheduleConverter(DailyScheduleConverterEntry data) : ConverterBase<DailyScheduleConverterEntry>(data)
    {
        /// <inheritdoc />
        public override string FieldNamePrefix => "DailySchedule.";
        

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;

        /// <summary>
        /// ToDictionary throws on a duplicate name, and the case-insensitive comparer makes names
        /// that differ only in case collide.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> m_fieldsLookup = new List<IConverterField>
        {
            GetCollectiveTime(),
            GetCollectivePersStatus(),
            GetCollectiveCast(),
            new DynamicConverterField<DailyScheduleConverterEntry>("AlternativText", string.Empty, (data, sett, dict) => data.AlternativeText),

            //because of generation we cannot give all IEnumerable<ts_DataActivity> an own converter. So here we give them all own converter for repetitor activities. The other is not needed now.
            new DynamicActivityConverterField<DailyScheduleConverterEntry>("RepetitorActivities", data => data.FurtherActivities)
        }.ToDictionary(a => a.Name, a => a, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A null entry yields an activity converter over no activity, and an entry without an
        /// activity yields an empty converter. Otherwise the entry's activity is converted.
        /// </summary>
        [NotNull]
        private static readonly List<Func<DailyScheduleConverterEntry, IConverter>> m_directSubConverterFunctions = new()
        {
            a => a == null ? new ActivityConverter((ts_DataActivity)null) : (a.Activity == null ? new EmptyConverter(string.Empty) : new ActivityConverter(a.Activity))
        };

        /// <summary>
        /// The "document." prefix gets a fresh, empty CommonDocumentData for every non-null entry;
        /// only a null entry passes null.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, Func<DailyScheduleConverterEntry, IConverter>> m_subConverterFunctions = new()
        {
            { "document.", a => a == null ? new CommonDocumentDataConverter(null) : new CommonDocumentDataConverter(new CommonDocumentData()) }
        };

        /// <summary>
        /// Returns the non-canceled cast of the activity whose role is in the "Collectiv" category.
        /// The list is empty when there is no activity, no setting, or a value that is not a
        /// RoleTypeCategory. Unlike collectiveTimes, this reads the category from the lambda's
        /// second argument.
        /// </summary>
        private static IConverterField GetCollectiveCast()
        {
            return new DynamicCastConverterField<DailyScheduleConverterEntry>((e, sett) =>
            {
                if (e.Activity == null)
                {
                    return new List<ts_DataCast>();
                }
                if (!sett.TryGetValue("Collectiv", out object obj))
                {
                    return new List<ts_DataCast>();
                }
                RoleTypeCategory collType;
                if (obj is RoleTypeCategory category)
                {
                    collType = (RoleTypeCategory)category;
                }
                else
                {
                    return new List<ts_DataCast>();
                }
                return e.Activity.GetCastWithoutCanceled().Where(c => c.Role.RoleType.RoleTypeCategory.RoleTypeCategory == collType);
            }, a => a.Activity, "CollectiveCast", Resources.DailyScheduleConverter_CollectiveCast_Description);
        }

        /// <summary>
        /// Formats the time of the first non-canceled cast member in the "Collectiv" category, as
        /// the activity's print flags allow. A missing entry, activity, dictionary or category
        /// gives an empty string.
        /// </summary>
        private static IConverterField GetCollectiveTime()
        {
            return new DynamicConverterField<DailyScheduleConverterEntry>("collectiveTimes", "", (act, set, dict) =>
            {
                if (act == null || act.Activity == null || dict == null)
                {
                    return string.Empty;
                }
                if (!dict.TryGetValue("Collectiv", out object obj))
                {
                    return string.Empty;
                }
                // The as-cast gives null for any value that is not a boxed RoleTypeCategory, so a
                // wrong setting type ends in an empty string instead of an exception.
                RoleTypeCategory? collType = obj as RoleTypeCategory?;
                if (!collType.HasValue)
                {
                    return string.Empty;
                }
                var cast = act.Activity.GetCastWithoutCanceled().FirstOrDefault(c => c.Role.RoleType.RoleTypeCategory.RoleTypeCategory == collType.Value);
                if (cast == null)
                {
                    // With no cast member in the category, the whole activity period is shown
                    // regardless of the print flags.
                    return act.Activity.Period.ToString("t");
                }
                // Both flags give the cast member's range and start alone gives its start. End
                // alone puts a resource text before the end, and neither flag gives an empty
                // string.
                if (act.Activity.PrintStartTime && act.Activity.PrintEndTime)
                {
                    return new Zeitraum(cast.Start, cast.End).ToString("t");
                }
                if (act.Activity.PrintStartTime)
                {
                    return cast.Start.ToString("t");
                }
                if (act.Activity.PrintEndTime)
                {
                    return Resources.DailyScheduleConverter_GetCollectiveTime_To + cast.End.ToString("t");
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// One method serves both list callbacks. The period is the activity's season period, or
        /// the base date period when the entry has no activity.
        /// </summary>
        private static IConverterField GetCollectivePersStatus()
        {
            return new DynamicPersStatusListConverterField<DailyScheduleConverterEntry>(GetPersStatus, GetPersStatus, a => a.Activity == null ? Jalbeno.Framework.Tools.ts_DateTime.BaseDatePeriod : a.Activity.Season.Period, "collectivePersStatus");
        }

        /// <summary>
        /// Lists person statuses only for entries without an activity, for the entry's date and the
        /// contact categories matching the "Collectiv" role category. Only Studio, Director,
        /// Artistic and Graphics map to a contact category type; any other value gives an empty
        /// list.
        /// </summary>
        private static IEnumerable<ts_DataPersStatus> GetPersStatus(DailyScheduleConverterEntry data, IDictionary<string, object> settings)
        {
            ts_DataContactCategory.ralviVianCategoryType art;
            if (data == null || settings == null || data.Activity != null)
            {
                return System.Linq.Enumerable.Empty<ts_DataPersStatus>();
            }
            if (!settings.TryGetValue("Collectiv", out object o) || o is not RoleTypeCategory rc)
            {
                return Enumerable.Empty<ts_DataPersStatus>();
            }
            switch (rc)
            {
                case RoleTypeCategory.Studio:
                    art = ts_DataContactCategory.ralviVianCategoryType.Studio;
                    break;
                case RoleTypeCategory.Director:
                    art = ts_DataContactCategory.ralviVianCategoryType.Director;
                    break;
                case RoleTypeCategory.Artistic:
                    art = ts_DataContactCategory.ralviVianCategoryType.Artistic;
                    break;
                case RoleTypeCategory.Graphics:
                    art = ts_DataContactCategory.ralviVianCategoryType.Graphics;
                    break;
                default:
                    art = ts_DataContactCategory.ralviVianCategoryType.None;
                    break;
            }
            if (art == ts_DataContactCategory.ralviVianCategoryType.None)
            {
                return Enumerable.Empty<ts_DataPersStatus>();
            }
            // Reads the matching contact categories from the master data cache. ToList
            // materialises them before the status collection is built with a period from the
            // entry's date.
            var keyTypes = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>().Where(cc => cc.PersonCategoryType == art);
            return new ts_DataPersStatus_C(ts_evt.aktConnection, new PersStatusFilter
            {
                Period = new Zeitraum(data.Date),
                ContactCategories = keyTypes.ToList()
            }, null);
        }

        /// <inheritdoc />
        public override Type GetConditionType(string fieldName)
        {
            // Created once per instance over no activity and then reused; condition types for
            // every field name are delegated to it.
            if (m_converter == null)
            {
                m_converter = new ActivityConverter((ts_DataActivity)null);
            }
            return m_converter.GetConditionType(fieldName);
        }

        /// <inheritdoc />
        protected override List<Func<DailyScheduleConverterEntry, IConverter>> DirectSubConverter => m_directSubConverterFunctions;

        /// <inheritdoc />
        public override Dictionary<string, Func<DailyScheduleConverterEntry, IConverter>> SubConverter => m_subConverterFunctions;

        private ActivityConverter m_converter;
    }
}
