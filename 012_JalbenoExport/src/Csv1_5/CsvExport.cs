/*
 * Writes planning data for one export period as a set of CSV files into the resolved export
 * directory and returns the paths of the written files. DoExport first loads seasons, productions
 * and activities, then derives the dependent sets from them: parts, press releases, activity
 * subscriptions, season productions, price categories, stages, roles, cast, basic casts and
 * persons. The regions must therefore keep their order. Each set goes through WriteDataToFile,
 * which writes a header row from a builder and then one row per item while reporting progress.
 * Data comes from the shared static ts_evt.aktConnection and ts_evt.DataCache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Csv2_0;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.Csv1_5
{
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlGeneralSettings, TS_Export.Forms")]
    public class CsvExport : CsvActivityExportBase
    {
        public override string Version => "1.5";
        public override string Revision => "8";

        public override bool IsObsolete => true;

        /// <summary>
        /// Hauptmethode für den Export
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings)
        {
            // Liste der exportierten Dateien
            List<string> generatedFilesList = new();

            // Export-Verzeichnis basieren auf den Exporteinstellungen bestimmen
            string exportDir = settings.GetResolvedExportPath();
            // Creates the directory before any StreamWriter opens a file in it. CreateDirectory
            // also creates missing parent folders.
            if (!Directory.Exists(exportDir))
            {
                Directory.CreateDirectory(exportDir);
            }

            // Zeitraum für den Export (falls benötigt)
            Zeitraum period = settings.ExportPeriod;

            #region Seasons

            // Seasons (Spielzeiten)
            List<ts_DataSeason> seasons = GetSeasonsData(period).ToList();
            // The seasons are materialized once with ToList, because the same list is reused later
            // for season productions, season subscriptions, cast and basic cast.
            string seasonsFilePath = Path.Combine(exportDir, "seasons.csv");
            WriteDataToFile(seasons, new SeasonDataBuilder(), seasonsFilePath);
            generatedFilesList.Add(seasonsFilePath);

            #endregion Seasons

            #region Productions

            // Productions (Stücke)
            ts_DataProduction_C productions = GetProductionsData(period);
            // Productions feed the part, season production and role exports, so this collection
            // must be loaded before those regions run.
            string productionsFilePath = Path.Combine(exportDir, "productions.csv");
            WriteDataToFile(productions, new ProductionDataBuilder(), productionsFilePath);
            generatedFilesList.Add(productionsFilePath);

            // Production Parts (Parts)
            IEnumerable<ProductionChild> productionParts = productions.SelectMany(p => p.ProductionParts.Where(n => !n.IsItself).OrderBy(n => n.ParentProductionId));
            string productionPartsFilePath = Path.Combine(exportDir, "productionparts.csv");
            // Entries flagged IsItself are dropped. The OrderBy sits inside SelectMany, so parts
            // are ordered by ParentProductionId only within each production, while productions
            // keep the collection's order.
            WriteDataToFile(productionParts, new ProductionPartDataBuilder(), productionPartsFilePath);
            generatedFilesList.Add(productionPartsFilePath);

            #endregion Productions

            #region Activities

            // Activyities (Aktivitäten)
            ts_DataActivity_C activities = GetActivityData(period);
            // Activities are restricted by the export period and the base categories in
            // GetActivityData. Press releases, activity subscriptions, stages, price categories
            // and cast are all taken from this collection.
            string activitiesFilePath = Path.Combine(exportDir, "activities.csv");
            WriteDataToFile(activities, new ActivityDataBuilder(), activitiesFilePath);
            generatedFilesList.Add(activitiesFilePath);

            // PressReleases (PresseTexte)
            string pressReleasesFilePath = Path.Combine(exportDir, "pressreleases.csv");
            // Each activity's Pressetext is paired with the activity and kept only when it is not
            // flagged NotInPress and not empty. Only the press text objects reach the file.
            IEnumerable<ts_DataPressetext> pressreleases = activities.Select(activity => new { activity, pressText = activity.Pressetext }).Where(a => !a.pressText.NotInPress && !a.pressText.IsEmpty()).Select(a => a.pressText);
            WriteDataToFile(pressreleases, new PressReleasesDataBuilder(), pressReleasesFilePath);
            generatedFilesList.Add(pressReleasesFilePath);

            // Subscription Position
            string subscriptionPositions = Path.Combine(exportDir, "activitysubscriptions.csv");
            // Flattens every activity's Subscriptions into one sequence. The result selector
            // discards the activity, so rows carry only the subscription itself.
            IEnumerable<ts_DataActivitySubscription> deliveries = activities.SelectMany(activity => activity.Subscriptions, (activity, subscription) => subscription);
            WriteDataToFile(deliveries, new ActivitySubscriptionDataBuilder(), subscriptionPositions);
            generatedFilesList.Add(subscriptionPositions);

            #endregion Activities

            #region SeasonProductions

            // SeasonProductions (Spielplan)
            IEnumerable<ts_DataProductionInSeason> seasonProductions = GetSeasonProductions(productions, seasons);
            // GetSeasonProductions returns a deferred Where query. It is enumerated here and again
            // when the price category ids are collected, and each enumeration re-runs the filter.
            string seasonProductionsFilePath = Path.Combine(exportDir, "seasonproductions.csv");
            WriteDataToFile(seasonProductions, new SeasonProductionDataBuilder(), seasonProductionsFilePath);
            generatedFilesList.Add(seasonProductionsFilePath);

            #endregion SeasonProductions

            #region PriceGroups

            // Price Groups (Eintrittspreis-Gruppen)
            ts_DataPriceCategory_C priceCategories = new(ts_evt.aktConnection,
                activities.Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId.HasValue).Select(n => n.AuffDetails.PriceCategoryId.Value)
                .Union(seasonProductions.Where(n => n.PriceId.HasValue).Select(n => n.PriceId.Value)));
            string priceGroupsFilePath = Path.Combine(exportDir, "pricegroups.csv");
            // The ids passed in come from two sources: activity details that have a
            // PriceCategoryId, and season productions that have a PriceId. Union drops duplicates,
            // so activity ids {3, 5} and season production ids {5, 7} yield {3, 5, 7}.
            WriteDataToFile(priceCategories, new PriceGroupsDataBuilder(), priceGroupsFilePath);
            generatedFilesList.Add(priceGroupsFilePath);

            #endregion PriceGroups

            #region Genre

            // Genre (Genre)
            IEnumerable<ts_DataGenre> genres = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>().Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Stuck));
            // Only genres whose WorkTyp has every bit of the Stuck flag set are kept; HasFlag
            // requires all of those bits.
            string genresFilePath = Path.Combine(exportDir, "genres.csv");
            WriteDataToFile(genres, new GenreDataBuilder(), genresFilePath);
            generatedFilesList.Add(genresFilePath);

            // Branche (MainGenre)
            ts_DataMainGenre_C mainGenres = new(ts_evt.aktConnection, false);
            string branchesFilePath = Path.Combine(exportDir, "branches.csv");
            WriteDataToFile(mainGenres, new BranchDataBuilder(), branchesFilePath);
            generatedFilesList.Add(branchesFilePath);

            #endregion Genre

            #region Stages

            // Stages (Auff-Orte)
            IEnumerable<ts_DataLocation> stages = activities.Select(n => n.Stage).Distinct();
            // Stages are the Stage values of the exported activities. Distinct compares them with
            // ts_DataLocation's own equality, so stages used by several activities are written
            // once when that equality treats them as equal.
            string stagesFilePath = Path.Combine(exportDir, "stages.csv");
            WriteDataToFile(stages, new StageDataBuilder(), stagesFilePath);
            generatedFilesList.Add(stagesFilePath);

            #endregion Stages

            #region Subscriptions

            // Einzelkartentypen
            ts_DataSubscriptionType_C SubscriptionTypes = new(ts_evt.aktConnection);
            // Subscription types are written unfiltered, whatever the export period.
            string SubscriptionsFilePath = Path.Combine(exportDir, "subscriptions.csv");
            WriteDataToFile(SubscriptionTypes, new SubscriptionsDataBuilder(), SubscriptionsFilePath);
            generatedFilesList.Add(SubscriptionsFilePath);

            // Season Subscriptions (Positionen zu Abonnements)
            ts_DataSubscription_C seasonSubscriptions = new(ts_evt.aktConnection, seasons);
            // Season subscriptions are limited to the seasons that overlap the export period.
            string seasonSubscriptionsFilePath = Path.Combine(exportDir, "seasonsubscriptions.csv");
            WriteDataToFile(seasonSubscriptions, new SeasonSubscriptionsDataBuilder(), seasonSubscriptionsFilePath);
            generatedFilesList.Add(seasonSubscriptionsFilePath);

            #endregion Subscriptions

            #region Casts

            // Rollen (Positionen zu Stücken)
            string rolesFilePath = Path.Combine(exportDir, "roles.csv");
            // Roles are loaded for the exported productions. The list is reused for cast, the
            // basic cast filter and, indirectly, the person ids.
            IList<ts_DataRole> roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productions, null);
            WriteDataToFile(roles, new RoleDataBuilder(), rolesFilePath);
            generatedFilesList.Add(rolesFilePath);

            // Cast
            string castFilePath = Path.Combine(exportDir, "casts.csv");
            // The cast uses its own CastExportPeriod, but only activities already loaded for the
            // export period are tested against it. A cast period wider than the export period
            // therefore adds no activities; it can only narrow the set.
            Zeitraum castPeriod = settings.CastExportPeriod;
            IList<CastOrProductionTeamExportModel> allCast = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection, activities.Where(n => castPeriod.ContainsDate(n.Date)).ToList(),
                roles, seasons);
            WriteDataToFile(allCast, new CastDataBuilder(), castFilePath);
            generatedFilesList.Add(castFilePath);

            // Rollenkategorie
            IEnumerable<ts_DataRoleType> roleCategories = new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
            // Internal role types are left out of the role category file.
            string roleCategoriesFilePath = Path.Combine(exportDir, "rolecategories.csv");
            WriteDataToFile(roleCategories, new RoleCategoryDataBuilder(), roleCategoriesFilePath);
            generatedFilesList.Add(roleCategoriesFilePath);

            #endregion Casts

            #region ActivityCategories

            // ActivityCategories (Aktivitätstyp)
            IEnumerable<ts_DataActivityType> activityCategories = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(a => a.IsPublic);
            // Only activity types marked IsPublic are written.
            string activityCategoriesFilePath = Path.Combine(exportDir, "activitycategories.csv");
            WriteDataToFile(activityCategories, new ActivityCategoryDataBuilder(), activityCategoriesFilePath);
            generatedFilesList.Add(activityCategoriesFilePath);

            #endregion ActivityCategories

            #region ContactCategories

            //ContactCategories (Adresskategorie)
            var contactCategories = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
            // Contact categories are written as cached, without filtering.
            string contactCategoriesFilePath = Path.Combine(exportDir, "contactcategories.csv");
            WriteDataToFile(contactCategories, new ContactCategoriesDataBuilder(), contactCategoriesFilePath);
            generatedFilesList.Add(contactCategoriesFilePath);

            #endregion ContactCategories

            #region Buehnenjahrbuch

            // BasicCast
            string basicCastFilePath = Path.Combine(exportDir, "basiccasts.csv");
            // Basic casts are limited to the exported roles and seasons, to published entries and
            // to understudy positions up to 4. GetRoleCasts receives the same limit of 4.
            BasicCastFilter segBasicCastFilter = new() { Roles = roles, Seasons = seasons, OnlyPublished = true, UpToUnderstudyPosition = 4};
            ts_DataBasicCast_C dbBasicCasts = new(ts_evt.aktConnection, segBasicCastFilter);
            IEnumerable<BasicCastsByRole> casts = BasicCastsByRole.GetRoleCasts(dbBasicCasts, seasons, 4);
            // Each BasicCastsByRole contributes its BasicCastsByRoleGroupPosition entries,
            // flattened into one list of rows.
            WriteDataToFile(casts.SelectMany(n => n.BasicCastsByRoleGroupPosition), new BasicCastDataBuilder(), basicCastFilePath);
            generatedFilesList.Add(basicCastFilePath);

            // Bühnenjahrbucht Departments (Ressorts)
            string bjbDepartmentsFilePath = Path.Combine(exportDir, "bjbdepartments.csv");
            // The department, subdivision, function and form lists are taken unfiltered from the
            // data cache.
            var bjbDepartments = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
            WriteDataToFile(bjbDepartments, new BuehnenJahrbuchDepartmentDataBuilder(), bjbDepartmentsFilePath);
            generatedFilesList.Add(bjbDepartmentsFilePath);

            // Bühnenjahrbucht Subdivisions (Departmentgliederung)
            string bjbSubdevisionsFilePath = Path.Combine(exportDir, "bjbsubdevisions.csv");
            var bjbSubdevisions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
            WriteDataToFile(bjbSubdevisions, new BuehnenJahrbuchSubdivisionDataBuilder(), bjbSubdevisionsFilePath);
            generatedFilesList.Add(bjbSubdevisionsFilePath);

            // Bühnenjahrbucht Functions (Funktion)
            string bjbFunctionsFilePath = Path.Combine(exportDir, "bjbfunctions.csv");
            var bjbFunctions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
            WriteDataToFile(bjbFunctions, new BuehnenJahrbuchFunctionDataBuilder(), bjbFunctionsFilePath);
            generatedFilesList.Add(bjbFunctionsFilePath);
            
            // Bühnenjahrbucht Forms (Formen)
            string bjbFormsFilePath = Path.Combine(exportDir, "bjbforms.csv");
            var bjbForms = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>();
            WriteDataToFile(bjbForms, new BuehnenJahrbuchFormDataBuilder(), bjbFormsFilePath);
            generatedFilesList.Add(bjbFormsFilePath);

            // Bühnenjahrbucht Funktionen (BjbPersonen)
            ts_DataContract_C contracts = new(ts_evt.aktConnection, new ContractFilter { CompanyOrPerson = PersonFilter.CompanyPerson.Person, Period = period, ActiveInactiveFilter = 0 });
            // Contracts are loaded for persons in the export period and kept only when
            // BJBAufgabeNr is set. The list is materialized because it is used for both this file
            // and the person ids.
            List<ts_DataContract> bjbContracts = contracts.Where(c => c.BJBAufgabeNr != null).ToList();
            string bjbFunctioansFilePath = Path.Combine(exportDir, "bjbpersonsfunctions.csv");
            WriteDataToFile(bjbContracts, new BuehnenJahrbuchPersonsFunctionsDataBuilder(), bjbFunctioansFilePath);
            generatedFilesList.Add(bjbFunctioansFilePath);

            // Persons
            // Exported persons (union of cast, basic cast, bjb and web flag)
            ts_DataPersonFieldData_C personsWithWebFlag = new(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());
            // The person file covers everyone who appears in the cast, the basic cast, the kept
            // contracts or the publish field data. It has to run after those sets are built, and
            // GetPersonIds removes duplicates across them.
            IList<ts_DataPerson> allPersons = GetPersons(GetPersonIds(allCast, dbBasicCasts, bjbContracts, personsWithWebFlag));
            string personsFilePath = Path.Combine(exportDir, "persons.csv");
            WriteDataToFile(allPersons, new PersonDataBuilder(), personsFilePath);
            generatedFilesList.Add(personsFilePath);

            #endregion Buehnenjahrbuch

            #region SaleStates

            // Sale states come from the data cache without filtering.
            var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
            string saleStatesFilePath = Path.Combine(exportDir, "salestates.csv");
            WriteDataToFile(saleStates, new SaleStateDataBuilder(), saleStatesFilePath);
            generatedFilesList.Add(saleStatesFilePath);

            #endregion SaleStates

            #region ModuleGroups

            IEnumerable<ts_DataOwnerGroup> moduleGroups = GetModuleGroups();
            string moduleGroupsFilePath = Path.Combine(exportDir, "modulegroups.csv");
            WriteDataToFile(moduleGroups, new ModuleGroupDataBuilder(), moduleGroupsFilePath);
            generatedFilesList.Add(moduleGroupsFilePath);

            #endregion ModuleGroups

            // File paths are returned in the order they were written.
            return new ExportResult
            {
                ExportedFiles = generatedFilesList.ToArray(),
            };
        }

        private IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
        {
            return new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
        }

        private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
        {
            // A HashSet gives constant-time membership checks. Season productions are kept only
            // when their production was exported and they are not flagged OnlyRehersals. With
            // productions {10, 12}, a season production for 11 is dropped.
            HashSet<int> productionsLookup = new(productions.Select(p => p.ProductionId));
            return new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons).Where(ps => !ps.OnlyRehersals && productionsLookup.Contains(ps.ProductionId));
        }

        /// <summary>
        /// Generische Methode zum Schreiben von Daten in eine Datei mit entsprechendem DataBuilder
        /// </summary>
        private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile) 
            where TBuilder : CsvDataBuilder<TData>
        {
            // Materializing the data once gives the count used for progress and ensures a deferred
            // source is enumerated only a single time.
            List<TData> dataList = data.ToList();
            int progressMax = dataList.Count;
            int progressCounter = 0;
            // Progress starts at 0 and then rises by one before each row is written. Three items
            // report 0/3, 1/3, 2/3 and 3/3. An empty set reports 0/0 and produces a file with only
            // the header.
            ReportProgress(progressCounter, progressMax);

            using StreamWriter sw = new(targetFile, false, Encoding.Default);
            using CsvWriter cw = new(sw) { ForceDelimit = true };
            
            // Write header
            cw.WriteRecord(dataBuilder.GetHeader());

            // Write data rows
            foreach (var item in dataList)
            {
                ReportProgress(++progressCounter, progressMax);
                // The builder turns one item into the field values of one record. Its header order
                // must match the order of the values it returns here.
                cw.WriteRecord(dataBuilder.GetData(item));
            }
        }

        private static IList<ts_DataPerson> GetPersons(int[] personIds)
        {
            // An empty id array returns an empty list without building a PersonFilter or querying
            // the database.
            if (personIds.Length == 0)
            {
                return new List<ts_DataPerson>(0);
            }
            // The ids are joined into one string for PersonFilter. PreLoading All asks the
            // collection to load all related person data along with the persons.
            string personIdsString = personIds.JoinToString();
            ts_DataPerson_C persons = new(ts_evt.aktConnection, new PersonFilter(personIdsString) { PreLoading = PersonPreload.All });
            return persons;
        }

        private static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts, IEnumerable<ts_DataBasicCast> basicCasts,
            List<ts_DataContract> bjbContracts, IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
        {
            IEnumerable<int> contractPersonIds = bjbContracts.Select(contract => contract.PersonId);
            IEnumerable<int> castPersonIds = casts.Select(cast => cast.Person.PersonId);
            IEnumerable<int> basicCastPersonIds = basicCasts.Select(cast => cast.PersonId);
            // The Union calls keep the first occurrence of each id. Cast {1, 2}, basic cast {2,
            // 3}, contracts {3} and published persons {4} give {1, 2, 3, 4}.
            return castPersonIds.Union(basicCastPersonIds).Union(contractPersonIds).Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
        }

        /// <summary>
        /// Funktion zur Sammlung der für die Export benötigten Spielzeiten
        /// </summary>
        private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
        {
            // Returns the seasons that overlap the export period. GetProductionsData calls the
            // same method separately.
            return ts_DataSeason_C.GetOverlappingSeasons(period);
        }

        /// <summary>
        /// Funktion zur Sammlung der für den Export benötigten Produktionsdaten
        /// </summary>
        private static ts_DataProduction_C GetProductionsData(Zeitraum period)
        {
            // Seasons are looked up again here instead of reusing the list from DoExport; both
            // calls use the same period. The filter includes inactive and joker productions and
            // sets NoRehearsalSeason.
            IEnumerable<ts_DataSeason> seasons = ts_DataSeason_C.GetOverlappingSeasons(period);
            ts_DataProduction_C productions = new(ts_evt.aktConnection, new ProductionFilter
            {
                Seasons = seasons,
                WithInactive = true,
                NoRehearsalSeason = true,
                WithJoker = true
            });
            productions.LoadStueckeDetails();
            return productions;
        }

        /// <summary>
        /// Funktion zur Sammlung der benötigten Auffuehrungs-Daten 
        /// </summary>
        private static ts_DataActivity_C GetActivityData(Zeitraum period)
        {
            // Base categories are combined as bit flags, and locked activities are excluded. The
            // preload flags cover the press text, stage and subscription data that DoExport reads
            // from each activity, among others.
            return new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(period)
            {
                BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Keks |
                                  ts_DataActivityType_C.ts_BaseCategorys.Standard |
                                  ts_DataActivityType_C.ts_BaseCategorys.Gastspiel |
                                  ts_DataActivityType_C.ts_BaseCategorys.Kultur |
                                  ts_DataActivityType_C.ts_BaseCategorys.Online |
                                  ts_DataActivityType_C.ts_BaseCategorys.Kantine |
                                  ts_DataActivityType_C.ts_BaseCategorys.Sonderveranstaltung |
                                  ts_DataActivityType_C.ts_BaseCategorys.Strichfassung |
                                  ts_DataActivityType_C.ts_BaseCategorys.Sonstiges,
                WithLocked = false,
                Preload = ActivityFilter.PreLoading.Agent | ActivityFilter.PreLoading.Festival
                    | ActivityFilter.PreLoading.Distributions | ActivityFilter.PreLoading.PressText
                    | ActivityFilter.PreLoading.Stage | ActivityFilter.PreLoading.Subscriptions
            });
        }
    }
}
