/*
 * Writes one fixed-name CSV file per data set (seasons, productions, activities, casts, persons
 * and more) into the resolved export folder for the configured plan period, and returns every
 * written path. DoExport loads the shared collections once, then derives the later sets from them,
 * so the order of steps matters: seasons, productions and activities feed the dependent files,
 * roles feed casts and basic casts, and casts, basic casts and contracts together pick the
 * persons. Every file goes through WriteDataToFile, which pairs the rows with a builder that turns
 * each item into one header and one record per item and reports progress.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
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

namespace Jalbeno.Export.Csv1_6;

/// <summary>
/// The attribute names the settings form by its type and assembly name.
/// </summary>
[ExportPage("Jalbeno.Export.Forms.Forms.ctrlGeneralSettings, TS_Export.Forms")]
public class CsvExport : CsvActivityExportBase
{
    public override string Version => "1.6";
    public override string Revision => "8";
    public override bool IsObsolete => true;

    /// <summary>
    /// Runs every step synchronously in the order shown; an exception in any step stops the export
    /// and leaves the files already written in place.
    /// </summary>
    public override ExportResult DoExport(IPlanExport settings)
    {
        var exportedFiles = new List<string>();
        var csvTargetDirectory = settings.GetResolvedExportPath();
        // The folder is created when missing, so the first export into a new path does not fail
        // when the first file is opened.
        if (!Directory.Exists(csvTargetDirectory))
        {
            Directory.CreateDirectory(csvTargetDirectory);
        }

        var planPeriod = settings.ExportPeriod;

        // seasons.csv
        var seasons = GetSeasonsData(planPeriod).ToList();
        var seasonsFile = Path.Combine(csvTargetDirectory, "seasons.csv");
        WriteDataToFile(seasons, new SeasonDataBuilder(), seasonsFile);
        exportedFiles.Add(seasonsFile);

        // productions.csv
        var productions = GetProductionsData(planPeriod);
        var productionFile = Path.Combine(csvTargetDirectory, "productions.csv");
        WriteDataToFile(productions, new ProductionDataBuilder(), productionFile);
        exportedFiles.Add(productionFile);

        // productionparts.csv
        var productionParts = productions.SelectMany(p => p.ProductionParts.Where(n => !n.IsItself).OrderBy(n => n.ParentProductionId));
        var productionPartsFile = Path.Combine(csvTargetDirectory, "productionparts.csv");
        WriteDataToFile(productionParts, new ProductionPartDataBuilder(), productionPartsFile);
        exportedFiles.Add(productionPartsFile);

        // activities.csv
        var activities = GetActivityData(planPeriod);
        var activitiesFile = Path.Combine(csvTargetDirectory, "activities.csv");
        WriteDataToFile(activities, new ActivityDataBuilder(), activitiesFile);
        exportedFiles.Add(activitiesFile);

        // pressreleases.csv
        var pressReleasesFile = Path.Combine(csvTargetDirectory, "pressreleases.csv");
        // Keeps only press texts that are not flagged NotInPress and are not empty, one per
        // activity at most.
        var pressReleases = activities.Select(activity => new { activity, pressText = activity.Pressetext })
                                      .Where(a => !a.pressText.NotInPress && !a.pressText.IsEmpty())
                                      .Select(a => a.pressText);
        WriteDataToFile(pressReleases, new PressReleasesDataBuilder(), pressReleasesFile);
        exportedFiles.Add(pressReleasesFile);

        // activitysubscriptions.csv
        var activitySubscriptionsFile = Path.Combine(csvTargetDirectory, "activitysubscriptions.csv");
        // Flattens each activity's subscriptions in activity order; a subscription shared by two
        // activities appears twice.
        var activitySubscriptions = activities.SelectMany(activity => activity.Subscriptions, (activity, subscription) => subscription);
        WriteDataToFile(activitySubscriptions, new ActivitySubscriptionDataBuilder(), activitySubscriptionsFile);
        exportedFiles.Add(activitySubscriptionsFile);

        // seasonproductions.csv
        var seasonProductions = GetSeasonProductions(productions, seasons);
        var seasonProductionsFile = Path.Combine(csvTargetDirectory, "seasonproductions.csv");
        WriteDataToFile(seasonProductions, new SeasonProductionDataBuilder(), seasonProductionsFile);
        exportedFiles.Add(seasonProductionsFile);

        // pricegroups.csv
        var priceGroup = new ts_DataPriceCategory_C(
            ts_evt.aktConnection,
            activities.Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId.HasValue)
                      .Select(n => n.AuffDetails.PriceCategoryId.Value)
                      .Union(seasonProductions.Where(n => n.PriceId.HasValue)
                                  .Select(n => n.PriceId.Value)));

        var priceGroupsFile = Path.Combine(csvTargetDirectory, "pricegroups.csv");
        WriteDataToFile(priceGroup, new PriceGroupsDataBuilder(), priceGroupsFile);
        exportedFiles.Add(priceGroupsFile);

        // genres.csv
        var genres = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>().Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Produktion));
        var genreFile = Path.Combine(csvTargetDirectory, "genres.csv");
        WriteDataToFile(genres, new GenreDataBuilder(), genreFile);
        exportedFiles.Add(genreFile);

        // branches.csv
        var mainGenres = new ts_DataMainGenre_C(ts_evt.aktConnection);
        var mainGenreFile = Path.Combine(csvTargetDirectory, "branches.csv");
        WriteDataToFile(mainGenres, new BranchDataBuilder(), mainGenreFile);
        exportedFiles.Add(mainGenreFile);

        // stages.csv
        var stages = activities.Select(n => n.Stage).Distinct();
        var stagesFile = Path.Combine(csvTargetDirectory, "stages.csv");
        WriteDataToFile(stages, new StageDataBuilder(), stagesFile);
        exportedFiles.Add(stagesFile);

        // subscriptions.csv
        var subscriptionTypes = new ts_DataSubscriptionType_C(ts_evt.aktConnection);
        var subscriptionsFile = Path.Combine(csvTargetDirectory, "subscriptions.csv");
        WriteDataToFile(subscriptionTypes, new SubscriptionsDataBuilder(), subscriptionsFile);
        exportedFiles.Add(subscriptionsFile);

        // seasonsubscriptions.csv
        var seasonSubscriptions = new ts_DataSubscription_C(ts_evt.aktConnection, seasons);
        var seasonSubscriptionsFile = Path.Combine(csvTargetDirectory, "seasonsubscriptions.csv");
        WriteDataToFile(seasonSubscriptions, new SeasonSubscriptionsDataBuilder(), seasonSubscriptionsFile);
        exportedFiles.Add(seasonSubscriptionsFile);

        // roles.csv
        var rolesFile = Path.Combine(csvTargetDirectory, "roles.csv");
        var roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productions);
        WriteDataToFile(roles, new RoleDataBuilder(), rolesFile);
        exportedFiles.Add(rolesFile);

        // casts.csv
        var castsFile = Path.Combine(csvTargetDirectory, "casts.csv");
        // CastExportPeriod narrows the activities further; an activity outside ExportPeriod is
        // already missing from activities and never gets cast rows.
        var castPeriod = settings.CastExportPeriod;
        var casts = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection, activities.Where(n => castPeriod.ContainsDate(n.Date)).ToList(), roles, seasons);
        WriteDataToFile(casts, new CastDataBuilder(), castsFile);
        exportedFiles.Add(castsFile);

        // rolecategories.csv
        var roleCategories = new ts_DataRoleType_C(ts_evt.aktConnection)
                            .Where(r => !r.IsInternal);
        var roleCategoriesFile = Path.Combine(csvTargetDirectory, "rolecategories.csv");
        WriteDataToFile(roleCategories, new RoleCategoryDataBuilder(), roleCategoriesFile);
        exportedFiles.Add(roleCategoriesFile);

        // activitycategories.csv
        var activityCategories = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(a => a.IsPublic);
        var activityCategoriesFile = Path.Combine(csvTargetDirectory, "activitycategories.csv");
        WriteDataToFile(activityCategories, new ActivityCategoryDataBuilder(), activityCategoriesFile);
        exportedFiles.Add(activityCategoriesFile);

        // contactcategories.csv
        var contactCategories = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
        var contactCategoriesFile = Path.Combine(csvTargetDirectory, "contactcategories.csv");
        WriteDataToFile(contactCategories, new ContactCategoriesDataBuilder(), contactCategoriesFile);
        exportedFiles.Add(contactCategoriesFile);

        // basiccasts.csv
        var basicCastsFile = Path.Combine(csvTargetDirectory, "basiccasts.csv");
        // Published basic casts up to understudy position 4 are loaded; the same limit 4 is passed
        // to GetRoleCasts below.
        var filter = new BasicCastFilter
        {
            Roles          = roles,
            Seasons        = seasons,
            OnlyPublished  = true,
            UpToUnderstudyPosition = 4
        };
        var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, filter);
        var roleCasts = BasicCastsByRole.GetRoleCasts(basicCasts, seasons, 4);
        // Each role's groups are flattened, so the file holds one row per basic cast group
        // position rather than per role.
        WriteDataToFile(roleCasts.SelectMany(n => n.BasicCastsByRoleGroupPosition), new BasicCastDataBuilder(), basicCastsFile);
        exportedFiles.Add(basicCastsFile);

        // bjbdepartments.csv
        var bjbDepartmentFile = Path.Combine(csvTargetDirectory, "bjbdepartments.csv");
        var bjbDepartments = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
        WriteDataToFile(bjbDepartments, new BuehnenJahrbuchDepartmentDataBuilder(), bjbDepartmentFile);
        exportedFiles.Add(bjbDepartmentFile);

        // bjbsubdevisions.csv
        var bjbSubdevisionsFile = Path.Combine(csvTargetDirectory, "bjbsubdevisions.csv");
        var bjbSubdevisions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
        WriteDataToFile(bjbSubdevisions, new BuehnenJahrbuchSubdivisionDataBuilder(), bjbSubdevisionsFile);
        exportedFiles.Add(bjbSubdevisionsFile);

        // bjbfunctions.csv
        var bjbFunctionsFile = Path.Combine(csvTargetDirectory, "bjbfunctions.csv");
        var bjbFunctions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
        WriteDataToFile(bjbFunctions, new BuehnenJahrbuchFunctionDataBuilder(), bjbFunctionsFile);
        exportedFiles.Add(bjbFunctionsFile);

        // bjbforms.csv
        var bjbFormsFile = Path.Combine(csvTargetDirectory, "bjbforms.csv");
        var bjbForms = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>();
        WriteDataToFile(bjbForms, new BuehnenJahrbuchFormDataBuilder(), bjbFormsFile);
        exportedFiles.Add(bjbFormsFile);

        // bjbpersonsfunctions.csv
        var contractFilter = new ContractFilter
        {
            CompanyOrPerson      = PersonFilter.CompanyPerson.OnlyPersons,
            Period          = planPeriod,
            ActiveInactiveFilter = FilterActiveInactivePersons.Actives
        };
        var allContracts = new ts_DataContract_C(ts_evt.aktConnection, contractFilter);
        // Only contracts with a function number set go to the file; the list is kept because the
        // same contracts also select persons below.
        var bjbContracts = allContracts.Where(c => c.BJBAufgabeNr.HasValue).ToList();
        var bjbPersonsFunctionsFile = Path.Combine(csvTargetDirectory, "bjbpersonsfunctions.csv");
        WriteDataToFile(bjbContracts, new BuehnenJahrbuchPersonsFunctionsDataBuilder(), bjbPersonsFunctionsFile);
        exportedFiles.Add(bjbPersonsFunctionsFile);

        // persons.csv
        var personsWithWebFlag = new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());
        // Must run after casts, basic casts and contracts are built, since their person ids choose
        // which persons are loaded.
        var personIds = GetPersonIds(casts, basicCasts, bjbContracts, personsWithWebFlag);
        var persons = GetPersons(personIds);
        var personsFile = Path.Combine(csvTargetDirectory, "persons.csv");
        WriteDataToFile(persons, new PersonDataBuilder(), personsFile);
        exportedFiles.Add(personsFile);

        // salestates.csv
        var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
        var saleStatesFile = Path.Combine(csvTargetDirectory, "salestates.csv"); 
        WriteDataToFile(saleStates, new SaleStateDataBuilder(), saleStatesFile);
        exportedFiles.Add(saleStatesFile);

        // modulegroups.csv
        var moduleGroups = GetModuleGroups();
        var moduleGroupsFile = Path.Combine(csvTargetDirectory, "modulegroups.csv");
        WriteDataToFile(moduleGroups, new ModuleGroupDataBuilder(), moduleGroupsFile);
        exportedFiles.Add(moduleGroupsFile);

        // Paths are returned in the order the files were written.
        return new ExportResult { ExportedFiles = exportedFiles.ToArray() };
    }

    private IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
    { 
        return new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
    }

    /// <summary>
    /// The HashSet gives constant-time lookups per season production. Rows of rehearsal-only
    /// seasons and of productions not in the export are dropped. The collection is built once, but
    /// the Where is deferred and filters again on each enumeration, here twice.
    /// </summary>
    private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
    {
        var productionsLookup = new HashSet<int>(productions.Select(p => p.ProductionId));
        return new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons)
              .Where(ps => !ps.OnlyRehersals && productionsLookup.Contains(ps.ProductionId));
    }

    /// <summary>
    /// A builder supplies the header and one record per item; an empty input still writes a
    /// header-only file.
    /// </summary>
    private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile)
        where TBuilder : CsvDataBuilder<TData>
    {
        // ensure it is a list, since we know the count then
        var dataList = data.ToList();
        // For 3 items progress is reported as 0/3, then 1/3, 2/3 and 3/3, each before its record
        // is written.
        var itemsTotalCount = dataList.Count();
        int itemProgress = 0;
        ReportProgress(itemProgress, itemsTotalCount);

        // false overwrites any existing file; Encoding.Default means the code page depends on the
        // platform the export runs on.
        using (var writer = new StreamWriter(targetFile, false, Encoding.Default))
            using (var csvWriter = new CsvWriter(writer) {ForceDelimit = true})
            {
                csvWriter.WriteRecord(dataBuilder.GetHeader());
                foreach (var item in dataList)
                {
                    ReportProgress(++itemProgress, itemsTotalCount);
                    csvWriter.WriteRecord(dataBuilder.GetData(item));
                }
            }
    }

    /// <summary>
    /// An empty id array returns an empty list without building a filter or querying.
    /// </summary>
    private static IList<ts_DataPerson> GetPersons(int[] personIds)
    {
        if (personIds.Length == 0)
        {
            return new List<ts_DataPerson>(0);
        }
        // Ids are passed as one comma-joined string, so [12, 40] becomes "12,40".
        var personsIdString = personIds.JoinToString(",", p => p.ToString());
        // Contracts, addresses and communications are preloaded with the persons.
        const PersonPreload preload = PersonPreload.Contracts | PersonPreload.Addresses | PersonPreload.Communications;
        var filter = new PersonFilter(personsIdString) { PreLoading = preload };
        return new ts_DataPerson_C(ts_evt.aktConnection, filter);
    }

    /// <summary>
    /// Union keeps each id once, in first-seen order: cast persons, then basic cast persons, then
    /// function contract persons, then persons with the publish field.
    /// </summary>
    private static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts, IEnumerable<ts_DataBasicCast> basicCasts, List<ts_DataContract> bjbContracts, IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
    {
        var castPersonIds = casts.Select(cast => cast.Person.PersonId);
        var basicCastPersonIds = basicCasts.Select(cast => cast.PersonId);
        var bjbPersonIds = bjbContracts.Select(contract => contract.PersonId);
        return castPersonIds.Union(basicCastPersonIds.Union(bjbPersonIds)).Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
    }

    /// <summary>
    /// Seasons are those overlapping the period, not only the ones inside it.
    /// </summary>
    private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
    {
        var seasons = ts_DataSeason_C.GetOverlappingSeasons(period);
        return seasons;
    }

    private static ts_DataProduction_C GetProductionsData(Zeitraum period)
    {
        // don't set a production filter as the caller should have done this already with the 
        // planPeriod. The planPeriod calculates the overlapping seasons for given period and 
        // all productions of these overlapping seasons should not be filtered again!
        var seasons  = ts_DataSeason_C.GetOverlappingSeasons(period);
        // Includes inactive and joker productions and excludes the rehearsal season.
        var filter = new ProductionFilter
        {
            Seasons               = seasons,
            WithInactive          = true,
            NoRehearsalSeason     = true,
            WithJoker             = true
        };
        var productions = new ts_DataProduction_C(ts_evt.aktConnection, filter);
        // Runs on the collection before it is returned, so every later step in DoExport reads the
        // same loaded productions.
        productions.LoadStueckeDetails();
        return productions;
    }

    private static ts_DataActivity_C GetActivityData(Zeitraum period)
    {
        // Production and internal activities in the period, without locked ones. Subscriptions are
        // preloaded because the activity subscriptions step reads them for every activity, and
        // casts and production parts are preloaded alongside them.
        var filter = new ActivityFilter(period)
        {
            BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Production 
                           | ts_DataActivityType_C.ts_BaseCategorys.Internal,
            WithLocked     = false,
            Preload        = ActivityFilter.PreLoading.Casts 
                           | ActivityFilter.PreLoading.ProductionParts 
                           | ActivityFilter.PreLoading.Subscriptions
        };
        var activities = new ts_DataActivity_C(ts_evt.aktConnection, filter);
        return activities;
    }
}
