/*
 * Writes a fixed set of CSV files for the configured export period into the resolved export folder
 * and returns their paths. DoExport first loads seasons, productions and activities. Most other
 * files are derived from those three (parts, press texts, subscriptions, stages, season
 * productions, price groups, roles, casts, cost units), and the rest come from master data lists
 * or collections built on ts_evt.aktConnection. Every file passes through WriteDataToFile, which
 * writes a header row from the builder and then one record per item while reporting progress.
 * Order matters: roles feed casts and basic casts, and casts, basic casts and contracts must exist
 * before the person ids for persons.csv can be collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Csv2_0;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Export.Csv1_8;

[ExportPage("Jalbeno.Export.Forms.Forms.ctrlGeneralSettings, SelteLor.Forms")]
public class CsvExport : CsvActivityExportBase
{
    public override string Version => "1.8";

    public override string Revision => "7";

    public override bool SupportsUtf8 => true;

    public override bool IsObsolete => true;

    /// <summary>
    /// Files are written one after another with no exception handling, so a failure in any step
    /// propagates out and no ExportResult is returned, while files written before it remain in the
    /// folder.
    /// </summary>
    public override ExportResult DoExport(IPlanExport settings)
    {
        var fileEncoding = ExportHelper.GetFileEncoding(settings, this);
        var exportFiles = new List<string>();

        var exportPath = settings.GetResolvedExportPath();
        // CreateDirectory also creates any missing parent folders of the export path.
        if (!Directory.Exists(exportPath))
        {
            Directory.CreateDirectory(exportPath);
        }

        var period = settings.ExportPeriod;

        // Materialized once because seasons are reused below for season productions, season
        // subscriptions, casts and the basic cast filter.
        var seasonsData = GetSeasonsData(period).ToList();
        var seasonsFile = Path.Combine(exportPath, "seasons.csv");
        WriteDataToFile(seasonsData, new SeasonDataBuilder(), seasonsFile, fileEncoding);
        exportFiles.Add(seasonsFile);

        // Queries the overlapping seasons again on its own rather than reusing seasonsData; the
        // returned collection is enumerated several more times below.
        var productionsData = GetProductionsData(period);
        var productionsFile = Path.Combine(exportPath, "productions.csv");
        WriteDataToFile(productionsData, new ProductionDataBuilder(), productionsFile, fileEncoding);
        exportFiles.Add(productionsFile);

        // The OrderBy runs inside SelectMany, so each production's parts are sorted separately.
        // The file stays grouped in production order; for example, productions A then B give all
        // of A's parts sorted by ParentProductionId, followed by B's.
        var productionPartsData = productionsData
            .SelectMany(p => p.ProductionParts
                .Where(n => !n.IsItself)
                .OrderBy(n => n.ParentProductionId));

        var productionPartsFile = Path.Combine(exportPath, "productionparts.csv");

        WriteDataToFile(productionPartsData, new ProductionPartDataBuilder(), productionPartsFile, fileEncoding);
        exportFiles.Add(productionPartsFile);

        var activityData = GetActivityData(period);
        var activitiesFile = Path.Combine(exportPath, "activities.csv");
        WriteDataToFile(activityData, new ActivityDataBuilder(), activitiesFile, fileEncoding);
        exportFiles.Add(activitiesFile);

        var pressReleasesFile = Path.Combine(exportPath, "pressreleases.csv");
        // Each activity contributes at most one press row: its Pressetext is kept only when it is
        // not flagged NotInPress and is not empty.
        var pressReleasesData = activityData.Select(activity => new { activity, pressText = activity.Pressetext })
            .Where(a => !a.pressText.NotInPress && !a.pressText.IsEmpty())
            .Select(a => a.pressText);

        WriteDataToFile(pressReleasesData, new PressReleasesDataBuilder(), pressReleasesFile, fileEncoding);
        exportFiles.Add(pressReleasesFile);

        var subscriptionsFile = Path.Combine(exportPath, "activitysubscriptions.csv");
        // The result selector keeps only the subscription, so two activities with 3 and 2
        // subscriptions produce 5 rows with no activity columns added here.
        var subscriptionData = activityData.SelectMany(
                activity => activity.Subscriptions,
                (activity, subscription) => subscription);

        WriteDataToFile(subscriptionData, new ActivitySubscriptionDataBuilder(), subscriptionsFile, fileEncoding);
        exportFiles.Add(subscriptionsFile);

        var seasonProductionsData = GetSeasonProductions(productionsData, seasonsData);
        var seasonProductionsFile = Path.Combine(exportPath, "seasonproductions.csv");
        WriteDataToFile(seasonProductionsData,
            new SeasonProductionDataBuilder(),
            seasonProductionsFile,
            fileEncoding);
        exportFiles.Add(seasonProductionsFile);

        // Price category ids come from activities that have AuffDetails with a PriceCategoryId,
        // plus season productions that have a PriceId. Union drops duplicates, so {3,5} and {5,7}
        // become {3,5,7}.
        var priceGroupsData = new ts_DataPriceCategory_C(ts_evt.aktConnection,
            activityData.Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId.HasValue)
                .Select(n => n.AuffDetails.PriceCategoryId!.Value)
                .Union(seasonProductionsData.Where(n => n.PriceId.HasValue).Select(n => n.PriceId!.Value)));

        var priceGroupFile = Path.Combine(exportPath, "pricegroups.csv");
        WriteDataToFile(priceGroupsData, new PriceGroupsDataBuilder(), priceGroupFile, fileEncoding);
        exportFiles.Add(priceGroupFile);

        // HasFlag keeps only genres whose WorkTyp has every bit of ProduktionFlag set.
        var genresData = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>()
            .Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.ProduktionFlag));

        var genresFile = Path.Combine(exportPath, "genres.csv");
        WriteDataToFile(genresData, new GenreDataBuilder(), genresFile, fileEncoding);
        exportFiles.Add(genresFile);

        var branchesData = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
        var branchesFile = Path.Combine(exportPath, "branches.csv");
        WriteDataToFile(branchesData, new BranchDataBuilder(), branchesFile, fileEncoding);
        exportFiles.Add(branchesFile);

        // Distinct uses the default equality of the stage objects, so repeated stages across
        // activities appear once.
        var stagesData = activityData.Select(n => n.Stage).Distinct();
        var stagesFile = Path.Combine(exportPath, "stages.csv");
        WriteDataToFile(stagesData, new StageDataBuilder(), stagesFile, fileEncoding);
        exportFiles.Add(stagesFile);

        var subscriptionGroupsData = new ts_DataSubscriptionType_C(ts_evt.aktConnection);
        var subscriptionGroupsFile = Path.Combine(exportPath, "subscriptions.csv");

        WriteDataToFile(subscriptionGroupsData,
            new SubscriptionsDataBuilder(),
            subscriptionGroupsFile,
            fileEncoding);

        exportFiles.Add(subscriptionGroupsFile);

        var seasonSubscriptionData = new ts_DataSubscription_C(ts_evt.aktConnection, seasonsData);
        var seasonSubscriptionGroupsFile = Path.Combine(exportPath, "seasonsubscriptions.csv");
        WriteDataToFile(seasonSubscriptionData,
            new SeasonSubscriptionsDataBuilder(),
            seasonSubscriptionGroupsFile,
            fileEncoding);
        exportFiles.Add(seasonSubscriptionGroupsFile);


        // Roles are computed from the exported productions and are needed by both GetCast and the
        // BasicCastFilter below, so this step must precede them.
        var rolesFile = Path.Combine(exportPath, "roles.csv");
        var roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productionsData, null);
        WriteDataToFile(roles, new RoleDataBuilder(), rolesFile, fileEncoding);
        exportFiles.Add(rolesFile);

        var castFile = Path.Combine(exportPath, "casts.csv");
        // Casts use CastExportPeriod, which is separate from ExportPeriod; only activities whose
        // Date lies in that period are passed on.
        var castPeriod = settings.CastExportPeriod;

        var casts = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection,
            activityData.Where(n => castPeriod.ContainsDate(n.Date)).ToList(),
            roles,
            seasonsData.ToList());

        WriteDataToFile(casts, new CastDataBuilder(), castFile, fileEncoding);
        exportFiles.Add(castFile);

        var roleCategoriesFile = Path.Combine(exportPath, "rolecategories.csv");
        // Role types flagged IsInternal are left out of the file.
        var roleCategoriesData =
            new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
        WriteDataToFile(roleCategoriesData,
            new RoleCategoryDataBuilder(),
            roleCategoriesFile,
            fileEncoding);
        exportFiles.Add(roleCategoriesFile);

        // Only activity types marked IsPublic are exported.
        var activityCategoriesData = ts_evt.DataCache
            .GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
            .Where(a => a.IsPublic);

        var activityCategoriesFile = Path.Combine(exportPath, "activitycategories.csv");
        WriteDataToFile(activityCategoriesData,
            new ActivityCategoryDataBuilder(),
            activityCategoriesFile,
            fileEncoding);
        exportFiles.Add(activityCategoriesFile);

        var contactCategories =
            ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();

        var contactCategoriesFile = Path.Combine(exportPath, "contactcategories.csv");
        WriteDataToFile(contactCategories,
            new ContactCategoriesDataBuilder(),
            contactCategoriesFile,
            fileEncoding);
        exportFiles.Add(contactCategoriesFile);

        var basicCastFile = Path.Combine(exportPath, "basiccasts.csv");

        var seasons = seasonsData.ToList();
        // Limits basic casts to the exported roles and seasons, published entries only, and
        // understudy positions up to 4; the same limit of 4 is passed to GetRoleCasts below, so
        // both values must be changed together.
        var accordingPeriod = new BasicCastFilter
        {
            Roles = roles,
            Seasons = seasons,
            OnlyPublished = true,
            UpToUnderstudyPosition = 4
        };

        var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, accordingPeriod);

        var roleCasts = BasicCastsByRole.GetRoleCasts(basicCasts, seasons, 4);
        // Each role cast is flattened into its per-position entries, giving one CSV row per entry.
        WriteDataToFile(roleCasts.SelectMany(n => n.BasicCastsByRoleGroupPosition),
            new BasicCastDataBuilder(),
            basicCastFile,
            fileEncoding);
        exportFiles.Add(basicCastFile);

        // The four master data lists written from here on are exported unfiltered.
        var bjbDepartmentFile = Path.Combine(exportPath, "bjbdepartments.csv");
        var bjbDepartments = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
        WriteDataToFile(bjbDepartments,
            new BuehnenJahrbuchDepartmentDataBuilder(),
            bjbDepartmentFile,
            fileEncoding);
        exportFiles.Add(bjbDepartmentFile);

        var bjbSubdivisionFile = Path.Combine(exportPath, "bjbsubdevisions.csv");
        var bjbSubdivisions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
        WriteDataToFile(bjbSubdivisions,
            new BuehnenJahrbuchSubdivisionDataBuilder(),
            bjbSubdivisionFile,
            fileEncoding);
        exportFiles.Add(bjbSubdivisionFile);

        var bjbFunctionsFile = Path.Combine(exportPath, "bjbfunctions.csv");
        var bjbFunctions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
        WriteDataToFile(bjbFunctions,
            new BuehnenJahrbuchFunctionDataBuilder(),
            bjbFunctionsFile,
            fileEncoding);
        exportFiles.Add(bjbFunctionsFile);

        var bjbFormsFile = Path.Combine(exportPath, "bjbforms.csv");
        var bjbForms = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>();
        WriteDataToFile(bjbForms,
            new BuehnenJahrbuchFormDataBuilder(),
            bjbFormsFile,
            fileEncoding);
        exportFiles.Add(bjbFormsFile);

        // Contracts are restricted to persons (not companies), active entries and the export
        // period.
        var contractPeriod = new ContractFilter
        {
            CompanyOrPerson = PersonFilter.CompanyPerson.PersonOnly,
            Period = period,
            ActiveInactiveFilter = FilterActiveInactivePersons.Active
        };

        // Contracts without a BJBAufgabeNr are dropped; the list is materialized because it is
        // used both for this file and for collecting person ids.
        var bjbContracts = new ts_DataContract_C(ts_evt.aktConnection, contractPeriod).Where(c => c.BJBAufgabeNr != null).ToList();
        var bjbPersonsFunctionsFile = Path.Combine(exportPath, "bjbpersonsfunctions.csv");
        WriteDataToFile(bjbContracts,
            new BuehnenJahrbuchPersonsFunctionsDataBuilder(),
            bjbPersonsFunctionsFile,
            fileEncoding);
        exportFiles.Add(bjbPersonsFunctionsFile);

        var personFieldData = new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());

        // persons.csv holds everyone referenced by casts, basic casts or the contracts above, plus
        // every person in personFieldData, which is built with the field from GetPublishField.
        var persons = GetPersons(GetPersonIds(casts, basicCasts, bjbContracts, personFieldData));
        var personsFile = Path.Combine(exportPath, "persons.csv");
        WriteDataToFile(persons, new PersonDataBuilder(), personsFile, fileEncoding);
        exportFiles.Add(personsFile);

        var saleStates =
            ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();

        var saleStatesFile = Path.Combine(exportPath, "salestates.csv");
        WriteDataToFile(saleStates, new SaleStateDataBuilder(), saleStatesFile, fileEncoding);
        exportFiles.Add(saleStatesFile);

        var costUnits = GetCostUnits(productionsData);
        var costUnitsFile = Path.Combine(exportPath, "costunits.csv");
        WriteDataToFile(costUnits, new CostUnitDataBuilder(), costUnitsFile, fileEncoding);
        exportFiles.Add(costUnitsFile);

        var moduleGroups = GetModuleGroups();
        var moduleGroupsFile = Path.Combine(exportPath, "modulegroups.csv");
        WriteDataToFile(moduleGroups, new ModuleGroupDataBuilder(), moduleGroupsFile, fileEncoding);
        exportFiles.Add(moduleGroupsFile);

        // Paths are returned in the order the files were written.
        return new ExportResult
        {
            ExportedFiles = exportFiles.ToArray()
        };
    }

    /// <summary>
    /// A cost unit is kept when at least one of its productions is among the exported ones. With
    /// exported ids {10,11}, a unit linked to {11,20} is kept, one linked to {20} is dropped, and
    /// one with no productions is dropped because Overlaps returns false for an empty sequence.
    /// </summary>
    private IEnumerable<ts_DataCostUnit> GetCostUnits(IEnumerable<ts_DataProduction> productions)
    {
        var productionIdsLookup = productions.Select(p => p.ProductionId).ToHashSet();
        return ts_evt.DataCache.GetMasterDataList<ts_DataCostUnit_C, ts_DataCostUnit>()
            .Where(c => productionIdsLookup.Overlaps(c.Productions.Select(n => n.ProductionId)));
    }

    private IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
    {
        return new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
    }

    /// <summary>
    /// Keeps season productions that are not rehearsal-only and whose ProductionId belongs to an
    /// exported production, so the season-production rows only reference productions present in
    /// productions.csv.
    /// </summary>
    private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions,
        IEnumerable<ts_DataSeason> seasons)
    {
        var productionsLookup = new HashSet<int>(productions.Select(p => p.ProductionId));
        return new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons).Where(ps => !ps.OnlyRehersals && productionsLookup.Contains(ps.ProductionId));
    }

    /// <summary>
    /// Materializes the data first so the item count is known for progress. For 3 items it reports
    /// 0/3, then 1/3, 2/3 and 3/3, each just before its record is written. An empty sequence still
    /// produces a file containing only the header row.
    /// </summary>
    private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data,
        TBuilder dataBuilder,
        string targetFile,
        Encoding encoding)
        where TBuilder : CsvDataBuilder<TData>
    {
        var dataList = data.ToList();
        var progressMaxValue = dataList.Count;
        var progressValue = 0;
        ReportProgress(progressValue, progressMaxValue);

        // The false argument overwrites any existing file. Both using declarations are disposed
        // when the method ends, the CSV writer before the stream writer.
        using var streamWriter = new StreamWriter(targetFile, false, encoding);

        // ForceDelimit is set for every record, including the header.
        using var csvFile = new CsvWriter(streamWriter)
        {
            ForceDelimit = true
        };

        csvFile.WriteRecord(dataBuilder.GetHeader());

        foreach (var dataEntry in dataList)
        {
            ReportProgress(++progressValue, progressMaxValue);
            csvFile.WriteRecord(dataBuilder.GetData(dataEntry));
        }
    }

    /// <summary>
    /// An empty id array returns an empty list without a query. Otherwise the ids are joined with
    /// commas (for [4,9] the filter gets "4,9") and person type info, Ansprechpartner, contracts
    /// and contract roles are preloaded.
    /// </summary>
    private static IList<ts_DataPerson> GetPersons(int[] personIds)
    {
        if (personIds.Length == 0)
        {
            return new List<ts_DataPerson>(0);
        }

        var idsString = personIds.JoinToString(",", p => p.ToString());
        var filter = new PersonFilter(idsString)
        {
            PreLoading = PersonPreload.PersonTypInfo | PersonPreload.Ansprechpartner | PersonPreload.Contracts |
                         PersonPreload.ContractRoles
        };

        return new ts_DataPerson_C(ts_evt.aktConnection, filter);
    }

    /// <summary>
    /// Union removes duplicate ids and keeps first-seen order, with cast ids first. Casts {1,2},
    /// basic casts {2,3} and contracts {5} give [1,2,3,5] before the person field ids are appended.
    /// </summary>
    private static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts,
        IEnumerable<ts_DataBasicCast> basicCasts,
        List<ts_DataContract> bjbContracts,
        IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
    {
        var bjbContractIds = bjbContracts.Select(contract => contract.PersonId);

        var castIds = casts.Select(cast => cast.Person.PersonId);

        var basicCastsIds = basicCasts.Select(cast => cast.PersonId);

        return castIds.Union(basicCastsIds).Union(bjbContractIds).Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
    }

    /// <summary>
    /// Returns the seasons that overlap the export period.
    /// </summary>
    private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
    {
        return ts_DataSeason_C.GetOverlappingSeasons(period);
    }

    /// <summary>
    /// Productions are loaded for all overlapping seasons, including inactive and joker productions
    /// and excluding the rehearsal season. LoadStueckeDetails runs before returning, so callers
    /// receive the collection with those details already loaded.
    /// </summary>
    private static ts_DataProduction_C GetProductionsData(Zeitraum period)
    {
        var seasons = ts_DataSeason_C.GetOverlappingSeasons(period);
        var productions = new ts_DataProduction_C(ts_evt.aktConnection,
            new ProductionFilter { Seasons = seasons, WithInactive = true, NoRehearsalSeason = true, WithJoker = true });
        productions.LoadStueckeDetails();
        return productions;
    }

    /// <summary>
    /// Activities are limited to the default base categories and the export period and exclude
    /// locked ones; activities, locations and genres are preloaded for the builders and derived
    /// files that use them.
    /// </summary>
    private static ts_DataActivity_C GetActivityData(Zeitraum period)
    {
        var activityFilter = new ActivityFilter(period)
        {
            BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Default,
            WithLocked = false,
            Preload = ActivityFilter.PreLoading.Activities | ActivityFilter.PreLoading.Locations |
                      ActivityFilter.PreLoading.Genres
        };
        return new ts_DataActivity_C(ts_evt.aktConnection, activityFilter);
    }
}
