/*
 * Builds the mail-merge converter for cast documents, exposing fields under the "document." prefix
 * through sub-converters and named child converters. The class declares no fields of its own, so
 * every value comes from another converter. Some sub-converters run for every item, and others are
 * picked by field prefix ("activity.", "part."). GetChildConverter builds cast lists for the
 * current item from fixed keys, plus two keys per role type category read from the master data
 * cache. The parameterless constructor passes a null list, so CurrentItem can be null; every
 * factory handles that case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    public class CastDocumentDataConverter : ConverterBase<CastDocumentData>
    {
        /// <summary>
        /// Built from an empty array, so the lookup is always empty and field resolution falls
        /// through to the sub-converters.
        /// </summary>
        static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[0].ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each item gets both converters; the common-document converter is built from a new
        /// CommonDocumentData regardless of the item, while the activity converter receives the
        /// item's Activity, or null when the item itself is null.
        /// </summary>
        static readonly List<Func<CastDocumentData, IConverter>> DirectSubConverterList = new List<Func<CastDocumentData, IConverter>>
        {
            d => new CommonDocumentDataConverter(new CommonDocumentData()),
            d => new ActivityConverter(d?.Activity)
        };

        /// <summary>
        /// Keys are matched case-insensitively, so a field such as "Part.Name" selects the
        /// production-part converter just as "part.name" does.
        /// </summary>
        static readonly Dictionary<string, Func<CastDocumentData, IConverter>> SubConverterLookup = new Dictionary<string, Func<CastDocumentData, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            { "activity.", GetActivityConverter },
            { "part.", GetProductionPartConverter }
        };

        static IConverter GetProductionPartConverter(CastDocumentData data)
        {
            // A null item still yields a typed ProductionConverter with null data, whereas an item
            // whose Part is null yields an EmptyConverter.
            if (data == null) return new ProductionConverter(null, default(Zeitraum));
            if (data.Part == null) return new EmptyConverter();
            // A part without an activity gets a default period.
            return new ProductionConverter(data.Part, data.Activity?.Period ?? default(Zeitraum));
        }

        static IConverter GetActivityConverter(CastDocumentData data)
        {
            // The cast to ts_DataActivity picks the constructor overload; the pattern mirrors
            // GetProductionPartConverter, with null item and null activity handled differently.
            if (data == null) return new ActivityConverter((ts_DataActivity)null);
            if (data.Activity == null) return new EmptyConverter();
            return new ActivityConverter(data.Activity);
        }

        /// <summary>Without data: for the list of fields (mail merge).</summary>
        public CastDocumentDataConverter() : base((IList<CastDocumentData>)null) { }
        public CastDocumentDataConverter(CastDocumentData productionPartsData) : base(productionPartsData) { }
        public CastDocumentDataConverter(IEnumerable<CastDocumentData> productionPartsData) : base(productionPartsData) { }

        public override string FieldNamePrefix => "document.";
        protected override List<Func<CastDocumentData, IConverter>> DirectSubConverter => DirectSubConverterList;
        public override Dictionary<string, Func<CastDocumentData, IConverter>> SubConverter => SubConverterLookup;
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <summary>
        /// The six fixed entries read CurrentItem only when their factory is invoked, so they
        /// reflect whichever item is current at that moment. The dictionary compares keys
        /// case-insensitively.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            var r = new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "leadingteam", () => CurrentItem == null ? new RoleCastOrNNConverter((RoleCastOrNN)null) : new RoleCastOrNNConverter(CurrentItem.LeadingTeam) },
                { "leadingteamgroupedbyrole", () => CurrentItem == null ? new RoleCastOrNNGroupConverter((IGrouping<ts_DataRole, RoleCastOrNN>)null) : new RoleCastOrNNGroupConverter(CurrentItem.LeadingTeamGroupedByRole) },
                { "actors", () => CurrentItem == null ? new RoleCastOrNNConverter((RoleCastOrNN)null) : new RoleCastOrNNConverter(CurrentItem.Actors) },
                { "actorsgroupedbyrole", () => CurrentItem == null ? new RoleCastOrNNGroupConverter((IGrouping<ts_DataRole, RoleCastOrNN>)null) : new RoleCastOrNNGroupConverter(CurrentItem.ActorsGroupedByRole) },
                { "collectives", () => CurrentItem == null ? new RoleCastOrNNConverter((RoleCastOrNN)null) : new RoleCastOrNNConverter(CurrentItem.Collectives) },
                { "collectivesgroupedbyrole", () => CurrentItem == null ? new RoleCastOrNNGroupConverter((IGrouping<ts_DataRole, RoleCastOrNN>)null) : new RoleCastOrNNGroupConverter(CurrentItem.CollectivesGroupedByRole) }
            };

            // For each role type category two keys are added, for example code K gives
            // "leadingteamgroupedbyrole:K" and "leadingteam:K". Dictionary.Add throws
            // ArgumentException if two categories produce the same key, including codes that
            // differ only in case.
            foreach (var rtc in ts_evt.DataCache.GetMasterDataList<ts_DataRoleTypeCategory_C, ts_DataRoleTypeCategory>())
            {
                var key = "leadingteamgroupedbyrole:" + rtc.Code;
                if (CurrentItem == null)
                {
                    r.Add(key, () => new RoleCastOrNNGroupConverter((IGrouping<ts_DataRole, RoleCastOrNN>)null));
                }
                else
                {
                    // Unlike the fixed entries, this group is computed now and captured, so the
                    // factory returns the data of the item that was current when the dictionary
                    // was built.
                    var castgroup = CurrentItem.GetLeadingTeamCastGroupedByRole(rtc);
                    r.Add(key, () => new RoleCastOrNNGroupConverter(castgroup));
                }

                key = "leadingteam:" + rtc.Code;
                if (CurrentItem == null)
                {
                    r.Add(key, () => new RoleCastOrNNConverter((RoleCastOrNN)null));
                }
                else
                {
                    IList<RoleCastOrNN> cast = CurrentItem.GetLeadingTeamCast(rtc);
                    r.Add(key, () => new RoleCastOrNNConverter(cast));
                }
            }

            return r;
        }
    }
}
