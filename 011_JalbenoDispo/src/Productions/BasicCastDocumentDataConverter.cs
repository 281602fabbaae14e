/*
 * Exposes a BasicCastDocumentData item to the field-converter mail merge under the "document."
 * prefix, with no fields of its own. Production, production-part and period fields are answered by
 * sub converters chosen by field prefix, and a common-document converter is attached directly.
 * GetChildConverter maps region names to converters over the item's cast and role-person lists,
 * including one leading-team pair of keys per role-type category. The lock flag given at
 * construction is passed into every cast and cast-group converter it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;
using Jalbeno.Dispo.Cast;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Dispo.Productions
{
    public class BasicCastDocumentDataConverter : ConverterBase<BasicCastDocumentData>
    {
        /// <summary>
        /// Handed to every ProductionCastConverter and ProductionCastGroupConverter built in
        /// GetChildConverter; the RolePersonConverter instances do not receive it.
        /// </summary>
        private readonly bool m_outputLockedCast;

        /// <summary>
        /// Built from an empty array, so the lookup holds no entries; its keys would be compared
        /// ignoring case.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[0].ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The data item itself is not read here: a non-null item yields a converter over a fresh
        /// CommonDocumentData, a null item one over null.
        /// </summary>
        private static readonly List<Func<BasicCastDocumentData, IConverter>> DirectSubConverterList = new List<Func<BasicCastDocumentData, IConverter>>
        {
            d => new CommonDocumentDataConverter(d == null ? null : new CommonDocumentData()),
        };

        /// <summary>
        /// Maps a field-name prefix to the factory that builds the converter for that part of the
        /// item, e.g. a field starting with "period." is answered by the converter from
        /// GetPeriodConverter.
        /// </summary>
        private static readonly Dictionary<string, Func<BasicCastDocumentData, IConverter>> SubConverterLookup = new Dictionary<string, Func<BasicCastDocumentData, IConverter>>
        {
            { "production.", GetProductionConverter },
            { "part.", GetProductionPart },
            { "period.", GetPeriodConverter },
        };

        /// <summary>
        /// Finds the production part whose child production id equals the item's ProductionId and
        /// wraps that child production with the item's period. A null item still yields a
        /// ProductionConverter with no production and a default period. For a non-null item,
        /// Production must be set; no matching part, or a part without a child production, gives an
        /// EmptyConverter.
        /// </summary>
        private static IConverter GetProductionPart(BasicCastDocumentData arg)
        {
            if (arg == null)
            {
                return new ProductionConverter(null, default(Zeitraum));
            }

            var partData = arg.Production.ProductionParts.FirstOrDefault(p => p.ChildProductionId == arg.ProductionId);

            if (partData == null || partData.ChildProduction == null)
            {
                return new EmptyConverter();
            }

            return new ProductionConverter(partData.ChildProduction, arg.Period);
        }

        private static IConverter GetPeriodConverter(BasicCastDocumentData data)
        {
            if (data == null)
            {
                return new PeriodConverter(default(Zeitraum));
            }

            return new PeriodConverter(data.Period);
        }

        /// <summary>
        /// Same null handling as GetProductionPart, but wraps the whole production instead of one
        /// of its parts.
        /// </summary>
        private static IConverter GetProductionConverter(BasicCastDocumentData data)
        {
            if (data == null)
            {
                return new ProductionConverter(null, default(Zeitraum));
            }

            return new ProductionConverter(data.Production, data.Period);
        }

        public BasicCastDocumentDataConverter(BasicCastDocumentData data, bool outputLockedCast) : base(data)
        {
            m_outputLockedCast = outputLockedCast;
        }

        public BasicCastDocumentDataConverter(IList<BasicCastDocumentData> data, bool outputLockedCast) : base(data)
        {
            m_outputLockedCast = outputLockedCast;
        }

        public BasicCastDocumentDataConverter(IEnumerable<BasicCastDocumentData> data, bool outputLockedCast) : base(data)
        {
            m_outputLockedCast = outputLockedCast;
        }

        public override string FieldNamePrefix => "document.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        protected override List<Func<BasicCastDocumentData, IConverter>> DirectSubConverter => DirectSubConverterList;

        public override Dictionary<string, Func<BasicCastDocumentData, IConverter>> SubConverter => SubConverterLookup;

        /// <summary>
        /// Keys are compared ignoring case. Season is read once here, while the fixed-key factories
        /// read CurrentItem only when they are invoked. The per-category lists below are instead
        /// fetched now, each into its own loop local, so every factory keeps the list of its own
        /// category.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            var season = CurrentItem.Season;

            var ret = new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {  "productioncast", () => new ProductionCastConverter(CurrentItem.ProductionCast, season, m_outputLockedCast) },
                {  "leadingteam", () => new ProductionCastConverter(CurrentItem.LeadingTeam, season, m_outputLockedCast) },
                {  "leadingteamgroupedbyrole", () => new ProductionCastGroupConverter(CurrentItem.LeadingTeamGroupedByRole, season, m_outputLockedCast) },
                {  "actors", () => new ProductionCastConverter(CurrentItem.Actors, season, m_outputLockedCast) },
                {  "actorsgroupedbyrole", () => new ProductionCastGroupConverter(CurrentItem.ActorsGroupedByRole, season, m_outputLockedCast) },
                {  "collectives", () => new ProductionCastConverter(CurrentItem.Collectives, season, m_outputLockedCast) },
                {  "collectivesgroupedbyrole", () => new ProductionCastGroupConverter(CurrentItem.CollectivesGroupedByRole, season, m_outputLockedCast) },
                { "choruscast", () => new RolePersonConverter(CurrentItem.ChorusCast) },
                { "choruscastpersons", () => new RolePersonConverter(CurrentItem.ChorusCastPersons) },
                { "orchestracast", () => new RolePersonConverter(CurrentItem.OrchestraCast) },
                { "orchestracastpersons", () => new RolePersonConverter(CurrentItem.OrchestraCastPersons) },
                { "balletcast", () => new RolePersonConverter(CurrentItem.BalletCast) },
                { "balletcastcastpersons", () => new RolePersonConverter(CurrentItem.BalletCastPersons) },
            };

            // Adds a "leadingteamgroupedbyrole:" and a "leadingteam:" key per category code, e.g.
            // code ABC gives "leadingteam:ABC". Dictionary.Add throws if two categories share a
            // code.
            foreach (var cat in ts_evt.DataCache.GetMasterDataList<ts_DataRoleTypeCategory_C, ts_DataRoleTypeCategory>())
            {
                var key = "leadingteamgroupedbyrole:" + cat.Code;
                var castgroup = CurrentItem.GetProductionCastGroupedByRole(cat);

                ret.Add(key, () => new ProductionCastGroupConverter(castgroup, season, m_outputLockedCast));

                key = "leadingteam:" + cat.Code;
                var cast = CurrentItem.GetProductionCast(cat);

                ret.Add(key, () => new ProductionCastConverter(cast, season, m_outputLockedCast));
            }

            return ret;
        }
    }
}
