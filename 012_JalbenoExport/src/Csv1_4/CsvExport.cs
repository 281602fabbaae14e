/*
 * Writes a fixed set of CSV files describing seasons, productions, activities, casts, persons and
 * master data for an export period. DoExport loads each dataset and writes it through
 * WriteDataToFile, which pairs it with a CsvDataBuilder, then collects every written path into the
 * ExportResult. Later datasets are derived from earlier ones: activities feed press releases,
 * subscriptions, price groups, stages and casts, and productions feed roles and season
 * productions. Roles feed casts and basic casts, and those together with contracts and
 * published-flag data feed the person list. Because of these links, the order of the steps in
 * DoExport matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Csv2_0;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Extensions;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;


namespace Jalbeno.Export.Csv1_4
{
    /// <summary>
    /// CSV activity export that declares itself obsolete; the attribute names its settings form by
    /// type string.
    /// </summary>
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlGeneralSettings, SelteLor.Forms")]
    public class CsvExport : CsvActivityExportBase
    {
        /// <summary>
        /// Format version reported by this exporter; Revision and IsObsolete below are constants as
        /// well.
        /// </summary>
        public override string Version
        {
            get { return "1.4"; }
        }

        public override string Revision
        {
            get { return "9"; }
        }

        public override bool IsObsolete
        {
            get { return true; }
        }

        /// <summary>
        /// Runs the whole export synchronously and returns the file paths in the order they were
        /// written, so a failure in any step throws before a result is built. Each dataset is read
        /// once into a local because several of them are enumerated again by later steps.
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings)
        {
            List<string> exportedFiles = new List<string> { };
            string baseExportDir = settings.GetResolvedExportPath();

            // The export folder is created on demand; existing files in it are overwritten by
            // WriteDataToFile rather than appended to.
            if (!Directory.Exists(baseExportDir))
            {
                Directory.CreateDirectory(baseExportDir);
            }

            Zeitraum exportPeriod = settings.ExportPeriod;

            // Materialised with ToList because the seasons are reused for season productions,
            // season subscriptions, casts and basic casts.
            List<ts_DataSeason> seasons = GetSeasonsData(exportPeriod).ToList();
            string seasonsCsvPath = Path.Combine(baseExportDir, "seasons.csv");
            WriteDataToFile(seasons, new SeasonDataBuilder(), seasonsCsvPath);
            exportedFiles.Add(seasonsCsvPath);

            var productions = GetProductionsData(exportPeriod);
            string productionsCsvPath = Path.Combine(baseExportDir, "productions.csv");
            WriteDataToFile(productions, new ProductionDataBuilder(), productionsCsvPath);
            exportedFiles.Add(productionsCsvPath);

            // Production parts come from the already loaded productions, so the parts file covers
            // exactly the productions written just above.
            var productionParts = productions.SelectMany(p => p.ProductionParts);
            string productionpartsCsvPath = Path.Combine(baseExportDir, "productionparts.csv");
            WriteDataToFile(productionParts, new ProductionPartDataBuilder(), productionpartsCsvPath);
            exportedFiles.Add(productionpartsCsvPath);

            var activities = GetActivityData(exportPeriod);
            string activitiesCsvPath = Path.Combine(baseExportDir, "activities.csv");
            WriteDataToFile(activities, new ActivityDataBuilder(), activitiesCsvPath);
            exportedFiles.Add(activitiesCsvPath);

            string pressreleaseCsvPath = Path.Combine(baseExportDir, "pressreleases.csv");
            // Only press texts that are neither flagged NotInPress nor empty are written, so an
            // activity without a usable text adds no row.
            var pressTexts = activities.Select(activity => new { activity = activity, pressText = activity.Pressetext }).Where(a => !a.pressText.NotInPress && !a.pressText.IsEmpty()).Select(a => a.pressText);
            WriteDataToFile(pressTexts, new PressReleasesDataBuilder(), pressreleaseCsvPath);
            exportedFiles.Add(pressreleaseCsvPath);

            string activitysubscriptionCsvPath = Path.Combine(baseExportDir, "activitysubscriptions.csv");
            // Flattens every activity's subscriptions into one sequence; an activity with none
            // adds nothing.
            var subscriptions = activities.SelectMany(activity => activity.Subscriptions, (activity, subscription) => subscription);
            WriteDataToFile(subscriptions, new ActivitySubscriptionDataBuilder(), activitysubscriptionCsvPath);
            exportedFiles.Add(activitysubscriptionCsvPath);

            // Must run after productions and seasons are loaded, because its result is limited to
            // those productions and also supplies price ids for the next step.
            var seasonProductions = GetSeasonProductions(productions, seasons);
            string seasonproductionCsvPath = Path.Combine(baseExportDir, "seasonproductions.csv");
            WriteDataToFile(seasonProductions, new SeasonProductionDataBuilder(), seasonproductionCsvPath);
            exportedFiles.Add(seasonproductionCsvPath);

            // Price groups are the distinct union of price category ids from activity details and
            // from season productions, skipping nulls. For example, activity ids {2,5} and
            // season-production ids {5,8} load groups {2,5,8}.
            var priceGroups = new ts_DataPriceCategory_C(ts_evt.aktConnection, activities.Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId != null).Select(n => n.AuffDetails.PriceCategoryId.Value).Union(seasonProductions.Where(n => n.PriceId != null).Select(n => n.PriceId.Value)));
            string pricegroupCsvPath = Path.Combine(baseExportDir, "pricegroups.csv");
            WriteDataToFile(priceGroups, new PriceGroupsDataBuilder(), pricegroupCsvPath);
            exportedFiles.Add(pricegroupCsvPath);

            // Only genres flagged as repertoire are exported, checked with HasFlag, so genres
            // carrying other flags as well still pass.
            var genres = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>().Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Repertoire));
            string genreCsvPath = Path.Combine(baseExportDir, "genres.csv");
            WriteDataToFile(genres, new GenreDataBuilder(), genreCsvPath);
            exportedFiles.Add(genreCsvPath);

            var branch = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
            string branchCsvPath = Path.Combine(baseExportDir, "branches.csv");
            WriteDataToFile(branch, new BranchDataBuilder(), branchCsvPath);
            exportedFiles.Add(branchCsvPath);

            // Stages are taken from the exported activities, so only stages that host at least one
            // exported activity appear, with duplicates removed by Distinct.
            var stages = activities.Select(n => n.Stage).Distinct();
            string stageCsvPath = Path.Combine(baseExportDir, "stages.csv");
            WriteDataToFile(stages, new StageDataBuilder(), stageCsvPath);
            exportedFiles.Add(stageCsvPath);

            var productionSubscriptions = new ts_DataSubscriptionType_C(ts_evt.aktConnection);
            string productionSubscriptionTypeCsvPath = Path.Combine(baseExportDir, "subscriptions.csv");
            WriteDataToFile(productionSubscriptions, new SubscriptionsDataBuilder(), productionSubscriptionTypeCsvPath);
            exportedFiles.Add(productionSubscriptionTypeCsvPath);

            var seasonSubscriptions = new ts_DataSubscription_C(ts_evt.aktConnection, seasons);
            string seasonSubscriptionTypeCsvPath = Path.Combine(baseExportDir, "seasonsubscriptions.csv");
            WriteDataToFile(seasonSubscriptions, new SeasonSubscriptionsDataBuilder(), seasonSubscriptionTypeCsvPath);
            exportedFiles.Add(seasonSubscriptionTypeCsvPath);

            // Role groups depend on the loaded productions and are reused below for both casts and
            // basic casts, so this step must stay ahead of them.
            var roleGroups = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productions);
            string rolePath = Path.Combine(baseExportDir, "roles.csv");
            WriteDataToFile(roleGroups, new RoleDataBuilder(), rolePath);
            exportedFiles.Add(rolePath);

            string castPath = Path.Combine(baseExportDir, "casts.csv");
            Zeitraum castPeriod = settings.CastExportPeriod;
            // Casts use a separate CastExportPeriod: only activities whose date falls in that
            // period are passed on, even though all activities of the export period were written
            // above.
            var casts = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection,
                activities.Where(n => castPeriod.ContainsDate(n.Date, false)).ToList(),
                roleGroups, seasons);
            WriteDataToFile(casts, new CastDataBuilder(), castPath);
            exportedFiles.Add(castPath);

            // Internal role types are left out of the role category file.
            var activityCategory = new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
            string roletypePath = Path.Combine(baseExportDir, "rolecategories.csv");
            WriteDataToFile(activityCategory, new RoleCategoryDataBuilder(), roletypePath);
            exportedFiles.Add(roletypePath);

            // Only activity types marked public are exported.
            var categories = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(a => a.IsPublic);
            string activityCategoryPath = Path.Combine(baseExportDir, "activitycategories.csv");
            WriteDataToFile(categories, new ActivityCategoryDataBuilder(), activityCategoryPath);
            exportedFiles.Add(activityCategoryPath);

            var contactCategories = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
            string contactCategoriesPath = Path.Combine(baseExportDir, "contactcategories.csv");
            WriteDataToFile(contactCategories, new ContactCategoriesDataBuilder(), contactCategoriesPath);
            exportedFiles.Add(contactCategoriesPath);

            string basicCastsCsvPath = Path.Combine(baseExportDir, "basiccasts.csv");
            // Basic casts are limited to the exported roles and seasons, published entries only,
            // and an understudy position of at most 4.
            var basicCastFilter = new BasicCastFilter
            {
                Roles = roleGroups,
                Seasons = seasons,
                OnlyPublished = true,
                UpToUnderstudyPosition = 4
            };

            var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter, null);
            // Groups the basic casts by role using the same limit of 4 as the filter above; each
            // group contributes its per-position entries as rows.
            var basicRoleCasts = BasicCastsByRole.GetRoleCasts(basicCasts, seasons, 4);
            WriteDataToFile(
                basicRoleCasts.SelectMany(n => n.BasicCastsByRoleGroupPosition),
                new BasicCastDataBuilder(),
                basicCastsCsvPath);
            exportedFiles.Add(basicCastsCsvPath);

            string bjbDepartmentCsvPath = Path.Combine(baseExportDir, "bjbdepartments.csv");
            var departments = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
            WriteDataToFile(departments, new BuehnenJahrbuchDepartmentDataBuilder(), bjbDepartmentCsvPath);
            exportedFiles.Add(bjbDepartmentCsvPath);

            string bjbSubdivisionsCsvPath = Path.Combine(baseExportDir, "bjbsubdevisions.csv");
            var subdivisions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
            WriteDataToFile(subdivisions, new BuehnenJahrbuchSubdivisionDataBuilder(), bjbSubdivisionsCsvPath);
            exportedFiles.Add(bjbSubdivisionsCsvPath);

            string bjbFunctionsCsvPath = Path.Combine(baseExportDir, "bjbfunctions.csv");
            var functions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
            WriteDataToFile(functions, new BuehnenJahrbuchFunctionDataBuilder(), bjbFunctionsCsvPath);
            exportedFiles.Add(bjbFunctionsCsvPath);

            string bjbFormsCsvPath = Path.Combine(baseExportDir, "bjbforms.csv");
            var forms = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>();
            WriteDataToFile(forms, new BuehnenJahrbuchFormDataBuilder(), bjbFormsCsvPath);
            exportedFiles.Add(bjbFormsCsvPath);

            // Contracts of persons (not companies) that are active in the export period; the
            // result is reduced to those carrying a BJBAufgabeNr.
            var bjbContractsDataset = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter
            {
                CompanyOrPerson = PersonFilter.CompanyPerson.Person,
                Period = exportPeriod,
                ActiveInactiveFilter = FilterActiveInactivePersons.OnlyActive
            }, null);
            // Materialised because the list is written to a file and then read again to collect
            // person ids.
            var bjbContracts = bjbContractsDataset.Where(c => c.BJBAufgabeNr != null).ToList();

            string bjbPersonFunctionsCsvPath = Path.Combine(baseExportDir, "bjbpersonsfunctions.csv");
            WriteDataToFile(bjbContracts, new BuehnenJahrbuchPersonsFunctionsDataBuilder(), bjbPersonFunctionsCsvPath);
            exportedFiles.Add(bjbPersonFunctionsCsvPath);

            // Person field data for the publish field adds persons to the export even when they
            // appear in no cast or contract.
            var personsWithWebFlag = new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());
            // Persons are written last among the linked data because their ids are gathered from
            // casts, basic casts, contracts and the publish flag.
            var persons = GetPersons(GetPersonIds(casts, basicCasts, bjbContracts, personsWithWebFlag));
            string personsCsvPath = Path.Combine(baseExportDir, "persons.csv");
            WriteDataToFile(persons, new PersonDataBuilder(), personsCsvPath);
            exportedFiles.Add(personsCsvPath);

            var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
            string saleStatePath = Path.Combine(baseExportDir, "salestates.csv");
            WriteDataToFile(saleStates, new SaleStateDataBuilder(), saleStatePath);
            exportedFiles.Add(saleStatePath);

            var moduleGroups = GetModuleGroups();
            string moduleGroupsPath = Path.Combine(baseExportDir, "modulegroups.csv");
            WriteDataToFile(moduleGroups, new ModuleGroupDataBuilder(), moduleGroupsPath);
            exportedFiles.Add(moduleGroupsPath);

            return new ExportResult
            {
                ExportedFiles = exportedFiles.ToArray()
            };
        }

        /// <summary>
        /// Loads owner groups from the active connection for the module group file; the second
        /// argument is passed as true.
        /// </summary>
        private IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
        {
            return new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
        }

        /// <summary>
        /// Keeps only season productions whose production was exported and which are not marked as
        /// rehearsals only. The HashSet gives constant-time id checks instead of scanning the
        /// production list for every row.
        /// </summary>
        private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
        {
            var productionsLookup = new HashSet<int>(productions.Select(p => p.ProductionId));
            return new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons)
                .Where(ps => !ps.OnlyRehersals && productionsLookup.Contains(ps.ProductionId));
        }

        /// <summary>
        /// Writes one CSV file: a header row from the builder, then one row per item in input
        /// order. The input is copied to a list first so its count is known for progress reporting
        /// and any deferred query runs only once. Progress starts at 0 of n and rises by one before
        /// each row. With no items the file still gets its header line.
        /// </summary>
        private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile)
            where TBuilder : CsvDataBuilder<TData>
        {
            var dataCopy = data.ToList();
            int maxValue = dataCopy.Count;
            int value = 0;
            ReportProgress(value, maxValue);

            // append is false, so an existing file is replaced; text is written in the system
            // default encoding.
            using (var sw = new StreamWriter(targetFile, false, Encoding.Default))
            using (var writer = new CsvWriter(sw) { ForceDelimit = true })
            {
                writer.WriteRecord(dataBuilder.GetHeader());
                foreach (var r in dataCopy)
                {
                    ReportProgress(++value, maxValue);
                    writer.WriteRecord(dataBuilder.GetData(r));
                }
            }
        }

        /// <summary>
        /// Loads the persons for the given ids with basic, e-mail and other preloaded data. An
        /// empty id array returns an empty list without querying, since the filter would otherwise
        /// receive an empty id string.
        /// </summary>
        private static IList<ts_DataPerson> GetPersons(int[] personIds)
        {
            if (personIds.Length == 0)
            {
                return new List<ts_DataPerson>(0);
            }

            // Ids are joined with commas, e.g. [3, 17, 42] becomes "3,17,42", which PersonFilter
            // receives as its id list.
            string idList = personIds.JoinToString(",", p => p.ToString());
            return new ts_DataPerson_C(
                ts_evt.aktConnection,
                new PersonFilter(idList)
                {
                    PreLoading = PersonPreload.BasicData | PersonPreload.EMailData | PersonPreload.AnreigeOrtData
                        | PersonPreload.Custom1 | PersonPreload.New
                }, null);
        }

        /// <summary>
        /// Merges person ids from casts, basic casts, BJB contracts and the publish-flag field
        /// data. Union removes duplicates and keeps first-seen order, so cast ids {5,7}, basic-cast
        /// ids {7}, contract ids {9} and flag ids {5} give [5,7,9].
        /// </summary>
        private static int[] GetPersonIds(
            IEnumerable<CastOrProductionTeamExportModel> casts,
            IEnumerable<ts_DataBasicCast> basicCasts,
            List<ts_DataContract> bjbContracts,
            IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
        {
            var bjbIds = bjbContracts.Select(contract => contract.PersonId);
            var castPersons = casts.Select(cast => cast.Person.PersonId);
            var basicCastPersons = basicCasts.Select(cast => cast.PersonId);

            return castPersons.Union(basicCastPersons)
                .Union(bjbIds)
                .Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
        }


        /// <summary>
        /// Seasons overlapping the period, not only those contained in it.
        /// </summary>
        private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
        {
            return ts_DataSeason_C.GetOverlappingSeasons(period);
        }

        /// <summary>
        /// Loads productions of the seasons overlapping the period, including inactive ones, and
        /// calls LoadStueckeDetails on the whole set before returning it. The seasons are queried
        /// again here rather than passed in, so they come from the same GetOverlappingSeasons call
        /// used by GetSeasonsData.
        /// </summary>
        private static ts_DataProduction_C GetProductionsData(Zeitraum period)
        {
            var seasons = ts_DataSeason_C.GetOverlappingSeasons(period);
            var productions = new ts_DataProduction_C(
                ts_evt.aktConnection,
                new ProductionFilter
                {
                    Seasons = seasons,
                    WithInactive = true,
                    NoRehearsalSeason = true,
                    WithJoker = true
                },
                null);

            productions.LoadStueckeDetails();
            return productions;
        }

        /// <summary>
        /// Loads unlocked activities in the period whose base category is Aufführung, Abo,
        /// Gastspiel or Extern. The preload flags include details, Auff, subscription and
        /// press-text data, matching the AuffDetails, Subscriptions and Pressetext members that
        /// DoExport reads from each activity.
        /// </summary>
        private static ts_DataActivity_C GetActivityData(Zeitraum period)
        {
            return new ts_DataActivity_C(
                ts_evt.aktConnection,
                new ActivityFilter(period)
                {
                    BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Aufführung
                        | ts_DataActivityType_C.ts_BaseCategorys.Abo
                        | ts_DataActivityType_C.ts_BaseCategorys.Gastspiel
                        | ts_DataActivityType_C.ts_BaseCategorys.Extern,
                    WithLocked = false,
                    Preload = ActivityFilter.PreLoading.Base
                        | ActivityFilter.PreLoading.Details
                        | ActivityFilter.PreLoading.Auff
                        | ActivityFilter.PreLoading.AuffStueck
                        | ActivityFilter.PreLoading.Subscription
                        | ActivityFilter.PreLoading.PressText
                },
                null);
        }
    }
}
