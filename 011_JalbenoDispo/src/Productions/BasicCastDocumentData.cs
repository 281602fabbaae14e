using System;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using System.Collections.Generic;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Notification;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Dispo.Productions
{
    /// <summary>
    /// Aufbereitung der Besetzungsinformationen für die Besetzungsliste
    /// </summary>
    public partial class BasicCastDocumentData
    {
        /// <summary>
        /// Produktionsinformationen
        /// </summary>
        [NotNull]
        public ts_DataProduction Production => m_production;

        /// <summary>
        /// Zeitraum für die aktuelle Spielzeit
        /// </summary>
        public Zeitraum Period => Season.Period;

        /// <summary>
        /// Informationen über die aktuelle Spielzeit
        /// </summary>
        [NotNull]
        public ts_DataSeason Season { get; set; }

        #region members

        private readonly ts_DataProduction m_production;
        private readonly IList<ProductionCast> m_productionCast;
        /// <summary>
        /// Holds the cast of the whole production including all parts; the sub-production data is
        /// cut from this list.
        /// </summary>
        private readonly IList<ProductionCast> m_fullproductionCast;
        private readonly BasicCastPrintModel m_model;

        /// <summary>
        /// The lazy lists and groupings are built on first access and then kept for the lifetime of
        /// this instance.
        /// </summary>
        private readonly Lazy<IList<ProductionCast>> m_leadingTeam;
        private readonly Lazy<IList<IGrouping<ts_DataRole, ProductionCast>>> m_leadingTeamGrouped;
        private readonly Lazy<IList<ProductionCast>> m_actors;
        private readonly Lazy<IList<IGrouping<ts_DataRole, ProductionCast>>> m_actorsGrouped;
        private readonly Lazy<IList<IGrouping<ts_DataRole, ProductionCast>>> m_soloRoleActorsGrouped;
        private readonly Lazy<IList<IGrouping<ts_DataRole, ProductionCast>>> m_groupRoleActorsGrouped;

        private readonly Lazy<IList<ProductionCast>> m_collectives;
        private readonly Lazy<IList<IGrouping<ts_DataRole, ProductionCast>>> m_collectivesGrouped;

        private readonly Lazy<IList<RolePersonConverterData>> m_chorusCast;
        private readonly Lazy<IList<RolePersonConverterData>> m_chorusCastPersons;

        private readonly Lazy<IList<RolePersonConverterData>> m_orchestraCast;
        private readonly Lazy<IList<RolePersonConverterData>> m_orchestraCastPersons;

        private readonly Lazy<IList<RolePersonConverterData>> m_balletCast;
        private readonly Lazy<IList<RolePersonConverterData>> m_balletCastPersons;

        #endregion

        /// <summary>
        /// Besetzung nach Rolle gruppiert (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// Rollen von Gruppenprojekten und Nebendarstellern sind nicht enthalten und haben eigene Properties
        /// </summary>
        public IList<ProductionCast> ProductionCast => m_productionCast;

        /// <summary>
        /// Führungsteam der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// </summary>
        public IList<ProductionCast> LeadingTeam => m_leadingTeam.Value;
        /// <summary>
        /// Führungsteam der Produktion nach Rolle gruppiert (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// </summary>
        public IList<IGrouping<ts_DataRole, ProductionCast>> LeadingTeamGroupedByRole => m_leadingTeamGrouped.Value;

        /// <summary>
        /// Darsteller der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// Inklusive Gruppenprojekten
        /// </summary>
        public IList<ProductionCast> Actors => m_actors.Value;
        /// <summary>
        /// Darsteller der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// Inklusive Gruppenprojekten; nach Rolle gruppiert
        /// </summary>
        public IList<IGrouping<ts_DataRole, ProductionCast>> ActorsGroupedByRole => m_actorsGrouped.Value;
        /// <summary>
        /// Darsteller der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// nur Einzelbesetzungen; nach Rolle gruppiert
        /// </summary>
        public IList<IGrouping<ts_DataRole, ProductionCast>> SoloRoleActorsGrouped => m_soloRoleActorsGrouped.Value;
        /// <summary>
        /// Darsteller der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// nur Gruppenprojekte; nach Rolle gruppiert
        /// </summary>
        public IList<IGrouping<ts_DataRole, ProductionCast>> GroupRoleActorsGrouped => m_groupRoleActorsGrouped.Value;

        /// <summary>
        /// Kollektive der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// </summary>
        public IList<ProductionCast> Collectives => m_collectives.Value;
        /// <summary>
        /// Kollektive der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// nach Rolle gruppiert
        /// </summary>
        public IList<IGrouping<ts_DataRole, ProductionCast>> CollectivesGroupedByRole => m_collectivesGrouped.Value;

        /// <summary>
        /// Gesamter Chor (auch Haustechnik, Verwaltung) der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// </summary>
        public IList<RolePersonConverterData> ChorusCast => m_chorusCast.Value;
        /// <summary>
        /// Gesamter Chor (auch Haustechnik, Verwaltung) der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// mehrfache Personen zusammengefasst
        /// </summary>
        public IList<RolePersonConverterData> ChorusCastPersons => m_chorusCastPersons.Value;

        /// <summary>
        /// Gesamtes Orchester (auch Haustechnik, Verwaltung) der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// </summary>
        public IList<RolePersonConverterData> OrchestraCast => m_orchestraCast.Value;
        /// <summary>
        /// Gesamtes Orchester (auch Haustechnik, Verwaltung) der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// mehrfache Personen zusammengefasst
        /// </summary>
        public IList<RolePersonConverterData> OrchestraCastPersons => m_orchestraCastPersons.Value;

        /// <summary>
        /// Gesamtes Ballett (auch Haustechnik, Verwaltung) der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// </summary>
        public IList<RolePersonConverterData> BalletCast => m_balletCast.Value;
        /// <summary>
        /// Gesamtes Ballett (auch Haustechnik, Verwaltung) der Produktion (Rollen ApplicationKey übernehmen, Personen C Besetzungen einsetzen)
        /// mehrfache Personen zusammengefasst
        /// </summary>
        public IList<RolePersonConverterData> BalletCastPersons => m_balletCastPersons.Value;

        /// <summary>
        /// Hole alle Besetzungsinfromationen abhängig von der Leadingposition
        /// </summary>
        /// <param name="leadingGroup">Position</param>
        /// <returns>Alle pbebts der Position</returns>
        public IList<ProductionCast> GetProductionCast(ts_DataRoleTypeCategory leadingGroup)
        {
            // The category result is computed once and kept; later changes to the cast list are
            // not seen by a category already looked up. The dictionary is not synchronised, so
            // concurrent calls may race on Add.
            if (!m_productionCastLookup.TryGetValue(leadingGroup, out IList<ProductionCast> result))
            {
                // get data
                result = m_productionCast.Where(pc => pc.Role.RoleType.RoleTypeCategory == leadingGroup).OrderBy(pc => pc.Position).ToList();

                // hold for further requests
                m_productionCastLookup.Add(leadingGroup, result);
            }
            return result;
        }

        /// <summary>
        /// Hole alle Besetzungsinfromationen abhängig von der Leadingposition gruppiert nach Rolle
        /// </summary>
        /// <param name="leadingGroup">Position</param>
        /// <returns>Alle pbebts der Position gruppiert nach ApplicationKey</returns>
        public IList<IGrouping<ts_DataRole, ProductionCast>> GetProductionCastGroupedByRole(ts_DataRoleTypeCategory leadingGroup)
        {
            if (!m_productionCastGroupsLookup.TryGetValue(leadingGroup, out IList<IGrouping<ts_DataRole, ProductionCast>> result))
            {
                // get data
                result = GetProductionCast(leadingGroup).GroupBy(c => c.Role).ToList();

                // hold for further requests
                m_productionCastGroupsLookup.Add(leadingGroup, result);
            }
            return result;
        }

        /// <summary>
        /// Caches per role type category filled by the two lookup methods above.
        /// </summary>
        private readonly Dictionary<ts_DataRoleTypeCategory, IList<ProductionCast>> m_productionCastLookup;
        private readonly Dictionary<ts_DataRoleTypeCategory, IList<IGrouping<ts_DataRole, ProductionCast>>> m_productionCastGroupsLookup;

        /// <summary>
        /// Gesamte Produktion des Besetzungsdokuments (alle Parents)
        /// </summary>
        public IList<ProductionCast> FullProductionCast => m_fullproductionCast;

        private static ts_DataContract GetFirstContract(Zeitraum period, ts_DataPerson person, ts_Module module)
        {
            // All approval statuses from the master data are passed, so the status does not narrow
            // the contract search.
            var apv = ts_evt.DataCache.GetMasterDataList<ts_DataContractApprovalStatus_C, ts_DataContractApprovalStatus>();

            var contractFilter = new ContractFilter
            {
                Persons = new ts_DataPerson[] { person },
                Period = period,
                Modul = module,
                ContractStatus = apv
            };

            var excontracts = new ts_DataContract_C(ts_evt.aktConnection, contractFilter);

            // Returns null when the person has no contract matching the period and module; which
            // one counts as first depends on the order the collection loads.
            return excontracts.FirstOrDefault();
        }

        /// <summary>
        /// Id zur Identifikation der Produktion
        /// </summary>
        public int ProductionId { get; }

        /// <summary>
        /// Stellt einen neuen Satz von Besetzungsinformatinen je nach Produktionsorting zusammen (Teilproduktionen)
        /// </summary>
        public IEnumerable<BasicCastDocumentData> ProductionPartsData
        {
            get
            {
                // Parts with equal Sort are ordered by the title of the child production; this
                // getter is lazy and builds new objects on every enumeration.
                var childs = m_production.ProductionParts.OrderBy(p => p.Sort).ThenBy(p => p.ChildProduction.Title);
                foreach (ProductionChild part in childs)
                {
                    // A part that points back to its own parent would rebuild the same document,
                    // so it is skipped.
                    if (part.ChildProductionId == part.ParentProductionId)
                    {
                        continue;
                    }

                    // Filters the full cast, not the already reduced cast, by the production the
                    // role belongs to, so each part only holds the roles defined in that child
                    // production.
                    var cast = m_fullproductionCast.Where(c => c.Role.ProductionId == part.ChildProductionId).ToList();
                    // The parts flag is passed as false, so the part data never offers its own
                    // parts and the recursion stops after one level; the print model is shared
                    // with the parent.
                    var partcast = new BasicCastDocumentData(part.ChildProduction, Season, cast, part.ChildProduction.ProductionId, false, m_model);
                    yield return partcast;
                }
            }
        }

        /// <summary>
        /// Hinweis, ob Produktionsteile unterstützt werden
        /// </summary>
        public bool AreProductionPartsSupported { get; }

        /// <summary>
        /// Sucht passende Chor-Festverträge zur Chor-Besetzungsvariante
        /// </summary>
        private IList<ts_DataContract> GetChorusContracts(Zeitraum period)
        {
            // Only active persons and contracts that are not cancelled in the period are taken;
            // the module is fixed to Event regardless of the production.
            var exfilter = new ContractFilter
            {
                Modul = ts_Module.Event,
                Period = period,
                ActiveInactiveFilter = FilterActiveInactivePersons.Aktive,
                WithCanceled = false
            };

            // The collection loads from the current connection on construction, so each call
            // queries again.
            var contracts = new ts_DataContract_C(ts_evt.aktConnection, exfilter);
            return contracts;
        }

        /// <summary>
        /// Holt die entspechenden Besetzungen für die Variantenkriterien
        /// </summary>
        private IList<ts_DataBasicCast> GetBasicChorusBasicCast(IEnumerable<ts_DataPerson> persons)
        {
            // Limits the basic casts to this production and season and to the given persons.
            var bcfilter = new BasicCastFilter
            {
                Production = m_production,
                Season = Season,
                Persons = persons,
                UpToUnderstudyPosition = 4, // Bug#819559-2662: Über-Filter bis UnderstudyPosition 4
            };

            var bcasts = new ts_DataBasicCast_C(ts_evt.aktConnection, bcfilter);
            return bcasts;
        }

        /// <summary>
        /// Liste der Chorbesetzung je Produktion für die Besetzung-Variante
        /// </summary>
        public IList<RolePersonConverterData> ChorusCastPersons2
        {
            get
            {
                // Every read runs both queries again: contracts, then the basic casts of those
                // contract holders, so the result is never cached and reflects the data at the
                // time of access.
                var contracts = GetChorusContracts(Period);
                // Distinct removes persons holding several contracts before they are passed to the
                // filter.
                var basicCasts = GetBasicChorusBasicCast(contracts.Select(c => c.Person).Distinct());
                return GetData(basicCasts, contracts);
            }
        }

        /// <summary>
        /// Liste der Chorbesetzung je Produktion für die Besetzung-Variante gegliedert nach Workarea des Contract
        /// </summary>
        public IList<IGrouping<ts_DataWorkArea, RolePersonConverterData>> ChorusCastPersons3 => ChorusCastPersons2.GroupBy(c => c.Contract.GetContractDepartment(Period)?.WorkArea).OrderBy(a => a.Key?.Sort ?? int.MaxValue).ToList();

        /// <summary>
        /// Stellt die Besetzungsdaten gemäß anderer Filterkriterien zur Verfügung
        /// </summary>
        /// <param name="basicCasts">Besetzungsangelegenheiten</param>
        /// <param name="contracts">Verträge</param>
        /// <returns>Verknüpft Basiscasts mit gefunden Verträgen</returns>
        public IList<RolePersonConverterData> GetData(IList<ts_DataBasicCast> basicCasts, IList<ts_DataContract> contracts)
        {
            var converterdata = new List<RolePersonConverterData>();

            foreach (var basicCast in basicCasts)
            {
                // A basic cast yields one entry per matching contract of the same person; a person
                // with two contracts in the period appears twice, and a basic cast whose person
                // has no contract yields nothing.
                foreach (var contract in contracts.Where(c => c.PersonId == basicCast.PersonId))
                {
                    var data = new RolePersonConverterData
                    {
                        Role = basicCast.Role,
                        Person = basicCast.Person,
                        Contract = contract,
                        BasicCast = basicCast,
                    };

                    converterdata.Add(data);
                }
            }
            return converterdata;
        }
    }
}
