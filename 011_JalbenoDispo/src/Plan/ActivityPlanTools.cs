/*
 * Static helpers for the production plan. One call gathers possible casts for activities across
 * the seasons that overlap a period. Another builds a dynamic converter for an activity list row:
 * row number, subscriptions filtered by a group key, overlapping cast, person-status lists, fees,
 * plus a nested activity converter, all sharing the document's settings dictionary. A third finds
 * plan layout columns whose content path mentions a field and merges their deserialized
 * travel-step settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter.Contract;
using ConverterFields = Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan {
    
    /// <summary>
    /// Helperklasse für <see cref="Jalbeno.DataClasses.Dispo.ts_DataProduction"/>-Instanzen für den 
    /// Produktionsplan.
    /// </summary>
    public static class ActivityPlanTools
    {
        

        public static IDictionary<ts_DataActivity, IList<ICast>> LoadProductionPlanOverlapping(IList<ts_DataActivity> activities, CastComparisionType castComparisonType, Zeitraum period, ts_DataProduction production, [CanBeNull] IList<ts_DataPerson> comparisonPersons,bool withSecretCast, BasicCastSelection basicCastSelection) {
            // Hands the seasons that overlap the period, rather than the period itself, to
            // PossibleCast.CreatePossibleCasts; comparisonPersons may be null.
            return PossibleCast.CreatePossibleCasts(activities, ts_DataSeason_C.GetOverlappingSeasons(period), comparisonPersons, castComparisonType, production, withSecretCast, basicCastSelection);
        }



        /// <summary>
        /// Erzeugt einen Default <see cref="IConverter"/> für <see cref="ts_DataActivity"/>-Instanzen.
        /// </summary>
        /// <param name="rowNumber">Nummerierung der Zeilen, wichtig für activity == null</param>
        public static IConverter<ts_DataActivity> CreateActivityListConverter([CanBeNull] ts_DataActivity activity, int rowNumber, [CanBeNull] IList<ts_DataPersStatus> status, [CanBeNull] IList<ICast> actOverlapCast, [CanBeNull] ActivityListDocumentData documentData) {
            // Falls back to an empty fee list when the document data, its CastFees map or the
            // activity is null, or when the activity id has no entry, so the fees field always
            // gets a list.
            if (documentData?.CastFees == null || activity == null || !documentData.CastFees.TryGetValue(activity.ActivityId, out var fees)) {
                fees = new List<FeeCastItems>(0);
            }


            // The field lambdas close over the arguments rather than reading the activity, so
            // status and actOverlapCast are the same lists for whatever activity is converted.
            // "ByDay" fields use a window from a.Date to a.Date plus 24 hours. "ByActivity" fields
            // use a.Period and pass that one-day window as the last argument. "Production" fields
            // pass the CheckPersons setting, while "All" fields pass null for it. RowNumber uses
            // "N0", so 1234 is rendered with the current culture's group separator, e.g. "1,234".
            IConverter<ts_DataActivity> retVal = new DynamicConverter<ts_DataActivity>(
                activity, string.Empty, null,
                new IConverterField[] {
                new ConverterFields.DynamicConverterField<ts_DataActivity>("RowNumber", (a, s) => rowNumber.ToString("N0")),
                new ConverterFields.SubscriptionsConverterField("SubscriptionsOfGroup", a => { return GetSubscriptionsFromGroup(a, documentData); }),
                new ConverterFields.ProductionPlanCastOverlapConverterField<ts_DataActivity>("OverlappingCast", a => actOverlapCast, a => a.Period),
                new ConverterFields.PersStatusListConverterField<ts_DataActivity>("OverlappingPersStatus",
                        Resources.ActivityPlanTools_CreateActivityListConverter_OverlappingPersStatus,
                        a => documentData?.Settings.CheckPersons,
                        a => status,
                        a => status,
                        a => new Zeitraum(a.Date, a.Date.AddDays(1)),
                        null),

                new ConverterFields.PersStatusListConverterField<ts_DataActivity>("ProductionPersStatusByDay", Resources.ActivityPlanTools_CreateActivityListConverter_ProductionPersStatusByDay,
                        a => documentData?.Settings.CheckPersons,
                        a => status,
                        a => status,
                        a => new Zeitraum(a.Date, a.Date.AddDays(1)),
                        null),

                new ConverterFields.PersStatusListConverterField<ts_DataActivity>("ProductionPersStatusByActivity",
                        Resources.ActivityPlanTools_CreateActivityListConverter_ProductionPersStatusByActivity,
                        a => documentData?.Settings.CheckPersons,
                        a => status,
                        a => status,
                        a => a.Period,
                        a => new Zeitraum(a.Date, a.Date.AddDays(1))),

                new ConverterFields.PersStatusListConverterField<ts_DataActivity>("AllPersStatusByDay", Resources.ActivityPlanTools_CreateActivityListConverter_AllPersStatusByDay,
                        a => null,
                        a => status,
                        a => status,
                        a => new Zeitraum(a.Date, a.Date.AddDays(1)),
                        null),

                new ConverterFields.PersStatusListConverterField<ts_DataActivity>("AllPersStatusByActivity", Resources.ActivityPlanTools_CreateActivityListConverter_AllPersStatusByActivity,
                        a => null,
                        a => status,
                        a => status,
                        a => a.Period,
                        a => new Zeitraum(a.Date, a.Date.AddDays(1))),

                new PerformanceCostsConverterField<ts_DataActivity>("fees", b => fees)
                },
                new List<Func<ts_DataActivity, IConverter>> {
                    act => {
                        // The nested activity converter gets the same settings dictionary as the
                        // outer one, so document settings reach its fields too.
                        ActivityConverter act1 = new ActivityConverter(act);
                        ((ConverterBase<ts_DataActivity>)act1).SettingsDictionary = documentData?.SettingsDict;
                        return act1;
                    }
                },
                (IDictionary<string, Func<IConverter>>)null
            );

            ((ConverterBase<ts_DataActivity>)retVal).SettingsDictionary = documentData?.SettingsDict;

            // SettingsDictionary is null when no document data was given.
            return retVal;
        }

        /// <summary>
        /// Returns the activity's subscriptions whose main subscription's MainSubscription equals
        /// the ts_DataSubscriptionType stored under "GroupKey". The result is an empty list when
        /// there is no settings dictionary, no such key, or the value is of another type.
        /// </summary>
        private static IList<ts_DataActivitySubscription> GetSubscriptionsFromGroup(ts_DataActivity activity, ActivityListDocumentData documentData)
        {
            if (documentData?.SettingsDict != null && documentData.SettingsDict.TryGetValue("GroupKey", out var q)) {
                if (q is ts_DataSubscriptionType sub && sub != null) {
                    return activity.Subscriptions.Where(n => n.Subscription.SubscriptionMain.MainSubscription == sub).ToList();
                }
            }

            return new List<ts_DataActivitySubscription>();
           
        }


        /// <summary>
        /// Collects the column contents of every plan column whose ContentPath contains fieldName,
        /// ignoring case; "travel" would match "Activity.TravelSteps". Returns null when nothing
        /// matches, otherwise the merge of those columns' settings.
        /// </summary>
        [CanBeNull]
        public static TravelStepListConverterFieldInnerSettings GetAccumulatedRepertoireSettings(ts_DataPlanLayout plan, string fieldName) {
            List<ts_DataPlanColumnContent> layouts =
                plan.PlanCols.SelectMany(c => c.Layout).Where(c =>
                    c.ContentPath.IndexOf(fieldName, 0, StringComparison.OrdinalIgnoreCase) >=
                    0).ToList();
            if (layouts.Count == 0) {
                return null;
            }

            return TravelStepListConverterFieldInnerSettings.Accumulate(TravelStepListConverterFieldInnerSettingsIterator(layouts));
        }

        /// <summary>
        /// Lazy sequence, so deserialization runs only as Accumulate enumerates it. Columns whose
        /// ConverterSettings do not deserialize as TravelStepListConverterFieldSettings are
        /// skipped, so Accumulate can receive fewer items than there are columns, or none.
        /// </summary>
        private static IEnumerable<TravelStepListConverterFieldInnerSettings> TravelStepListConverterFieldInnerSettingsIterator(List<ts_DataPlanColumnContent> layouts) {
            foreach (var c in layouts) {
                if (!ts_Serialization.TryDeserializeFromXmlString(typeof(TravelStepListConverterFieldSettings), c.ConverterSettings, out var settings)) {
                    continue;
                }
                var s = (TravelStepListConverterFieldSettings)settings;

                yield return s.XmlSettings;
            }
        }
    }


}
