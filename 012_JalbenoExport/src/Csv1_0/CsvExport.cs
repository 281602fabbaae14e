/*
 * Writes one CSV file per kind of planning data for the export period into the resolved export
 * directory, and returns the paths it wrote. DoExport first loads seasons, productions and
 * activities for the period. Most later files come from those three collections: production parts,
 * press texts, activity subscriptions, season productions, price groups, stages, cast and persons.
 * Master data lists are read on their own through ts_evt's connection and data cache. Every file
 * goes through WriteDataToFile, which pairs a collection with a CsvDataBuilder for the header and
 * row values and reports progress for each record.
 */
namespace Jalbeno.Export.Csv1_0;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Core;
using Core.Export;
using DataClasses.Dispo;
using DataClasses.Global;
using DataClasses.Personal;
using DataClasses.Plan;
using DataClasses.Security;
using Framework.Extensions;
using Framework.Tools;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Csv2_0;

[ExportPage("Jalbeno.Export.Forms.Forms.ctrlGeneralSettings, TS_Export.Forms", 0)]
public class CsvExport : CsvActivityExportBase
{
    public override string Version => "1.0";

    public override string Revision => "12";

    public override bool IsObsolete => true;

    /// <summary>
    /// Steps run in a fixed order because later steps reuse earlier results: seasons, productions,
    /// activities, roles and cast must be loaded before the files that derive from them. A path is
    /// added to exportedFiles only after its write returns, so an exception partway through
    /// propagates and no ExportResult is returned.
    /// </summary>
    public override ExportResult DoExport(IPlanExport settings)
    {
        List<string> exportedFiles = new();

        var exportPath = settings.GetResolvedExportPath();
        // StreamWriter cannot create a missing directory, so the folder is created before the
        // first write; CreateDirectory also creates any missing parent folders.
        if (!Directory.Exists(exportPath))
        {
            Directory.CreateDirectory(exportPath);
        }

        Zeitraum exportPeriod = settings.ExportPeriod;

        // Materialised once so that the season files, season productions, season subscriptions and
        // the basic cast filter all use the same season list.
        var seasons = GetSeasonsData(exportPeriod).ToList();
        string seasonFile = Path.Combine(exportPath, "seasons.csv");
        WriteDataToFile(seasons, new SeasonDataBuilder(), seasonFile);
        exportedFiles.Add(seasonFile);

        ts_DataProduction_C productions = GetProductionsData(exportPeriod);
        string productionFile = Path.Combine(exportPath, "productions.csv");
        WriteDataToFile(productions, new ProductionDataBuilder(), productionFile);
        exportedFiles.Add(productionFile);

        // Production parts are taken from each production already loaded for the period.
        var productionParts = productions.SelectMany(p => p.ProductionParts);
        string productionPartsFile = Path.Combine(exportPath, "productionparts.csv");
        WriteDataToFile(productionParts, new ProductionPartDataBuilder(), productionPartsFile);
        exportedFiles.Add(productionPartsFile);

        ts_DataActivity_C activities = GetActivityData(exportPeriod);
        string activitiesFile = Path.Combine(exportPath, "activities.csv");
        WriteDataToFile(activities, new ActivityDataBuilder(), activitiesFile);
        exportedFiles.Add(activitiesFile);

        string pressReleasesFile = Path.Combine(exportPath, "pressreleases.csv");
        // A press text is kept only when it is not flagged NotInPress and is not empty.
        var pressReleases = activities.Select(activity => new { activity, text = activity.Pressetext }).Where(a => !a.text.NotInPress && !a.text.IsEmpty())
            .Select(a => a.text);
        WriteDataToFile(pressReleases, new PressReleasesDataBuilder(), pressReleasesFile);
        exportedFiles.Add(pressReleasesFile);

        string activitySubscriptionsFile = Path.Combine(exportPath, "activitysubscriptions.csv");
        // Gives one row per subscription on each activity, so a subscription attached to two
        // activities appears twice.
        var activitySubscriptions = activities.SelectMany(activity => activity.Subscriptions, (activity, subscription) => subscription);
        WriteDataToFile(activitySubscriptions, new ActivitySubscriptionDataBuilder(), activitySubscriptionsFile);
        exportedFiles.Add(activitySubscriptionsFile);

        // Restricted to productions that were exported above, so every season production row
        // points to a row in productions.csv.
        var productionsInSeasons = GetSeasonProductions(productions, seasons);
        string seasonProductionsFile = Path.Combine(exportPath, "seasonproductions.csv");
        WriteDataToFile(productionsInSeasons, new SeasonProductionDataBuilder(), seasonProductionsFile);
        exportedFiles.Add(seasonProductionsFile);

        // Loads only the price categories that are referenced, using the union of ids from
        // activity details and from season productions. For example, activity ids 3 and 5 plus
        // season production ids 5 and 7 give 3, 5 and 7, with no duplicate row for 5.
        var priceCategories = new ts_DataPriceCategory_C(ts_evt.aktConnection,
                                                         activities.Where(n => n.AuffDetails is not null && n.AuffDetails.PriceCategoryId.HasValue)
                                                             .Select(n => n.AuffDetails.PriceCategoryId.Value)
                                                             .Union(productionsInSeasons.Where(n => n.PriceId.HasValue).Select(n => n.PriceId.Value)));
        string priceFile = Path.Combine(exportPath, "pricegroups.csv");
        WriteDataToFile(priceCategories, new PriceGroupsDataBuilder(), priceFile);
        exportedFiles.Add(priceFile);

        // Only genres whose WorkTyp includes the RehearsalWork flag are exported.
        var genres = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>().Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.RehearsalWork));
        string genreFile = Path.Combine(exportPath, "genres.csv");
        WriteDataToFile(genres, new GenreDataBuilder(), genreFile);
        exportedFiles.Add(genreFile);

        var branches = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
        string branchFile = Path.Combine(exportPath, "branches.csv");
        WriteDataToFile(branches, new BranchDataBuilder(), branchFile);
        exportedFiles.Add(branchFile);

        // One row for each distinct stage used by the exported activities; duplicates are removed
        // using the stage type's equality.
        var locations = activities.Select(n => n.Stage).Distinct();
        string locationFile = Path.Combine(exportPath, "stages.csv");
        WriteDataToFile(locations, new StageDataBuilder(), locationFile);
        exportedFiles.Add(locationFile);

        var subscriptionTypes = new ts_DataSubscriptionType_C(ts_evt.aktConnection);
        string subscriptionTypesFile = Path.Combine(exportPath, "subscriptions.csv");
        WriteDataToFile(subscriptionTypes, new SubscriptionsDataBuilder(), subscriptionTypesFile);
        exportedFiles.Add(subscriptionTypesFile);

        var subscriptions = new ts_DataSubscription_C(ts_evt.aktConnection, seasons);
        string subscriptionsFile = Path.Combine(exportPath, "seasonsubscriptions.csv");
        WriteDataToFile(subscriptions, new SeasonSubscriptionsDataBuilder(), subscriptionsFile);
        exportedFiles.Add(subscriptionsFile);

        string castFile = Path.Combine(exportPath, "cast.csv");
        // The cast period is separate from the export period and only limits which activities
        // contribute cast rows; roles below still come from all exported productions.
        Zeitraum castPeriod = settings.CastExportPeriod;

        string roleFile = Path.Combine(exportPath, "roles.csv");
        // Roles are loaded before the cast and are reused later in the basic cast filter.
        var roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productions);
        WriteDataToFile(roles, new RoleDataBuilder(), roleFile);
        exportedFiles.Add(roleFile);

        var cast = CastOrProductionTeamExportModel.GetCast(
            ts_evt.aktConnection,
            activities.Where(n => castPeriod.ContainsDate(n.Date, false)).ToList());
        WriteDataToFile(cast, new CastDataBuilder(), castFile);
        exportedFiles.Add(castFile);

        // Role types flagged IsInternal are left out.
        var leadingTeams = new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
        string leadingTeamFile = Path.Combine(exportPath, "leadingteams.csv");
        WriteDataToFile(leadingTeams, new LeadingTeamDataBuilder(), leadingTeamFile);
        exportedFiles.Add(leadingTeamFile);

        var activityTypes = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(a => a.IsPublic);
        string activityTypeFile = Path.Combine(exportPath, "activitycategories.csv");
        WriteDataToFile(activityTypes, new ActivityCategoryDataBuilder(), activityTypeFile);
        exportedFiles.Add(activityTypeFile);

        var contactCategories = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
        string contactCategoryFile = Path.Combine(exportPath, "contactcategories.csv");
        WriteDataToFile(contactCategories, new ContactCategoriesDataBuilder(), contactCategoryFile);
        exportedFiles.Add(contactCategoryFile);

        // Exports nur die wichtigsten Soloisten
        string basicCastSoloistsFile = Path.Combine(exportPath, "basiccastsoloists.csv");
        // Limits the basic cast to the exported roles and seasons, to published entries, and to
        // understudy positions up to 4; the same limit of 4 is passed to GetRoleCasts below.
        BasicCastFilter basicCastFilter = new BasicCastFilter {
                                                                  Roles = roles,
                                                                  Seasons = seasons,
                                                                  OnlyPublished = true,
                                                                  UpToUnderstudyPosition = 4
                                                              };
        var basicCast = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter);
        var filteredBasicCast = BasicCastsByRole.GetRoleCasts(basicCast, seasons, 4);
        // Each role group position list is flattened into its own soloist rows.
        var importantBasicCastSoloists = filteredBasicCast.SelectMany(n => n.BasicCastsByRoleGroupPosition);
        WriteDataToFile(importantBasicCastSoloists, new BasicCastSoloistsDataBuilder(), basicCastSoloistsFile);
        exportedFiles.Add(basicCastSoloistsFile);

        ts_DataPersonFieldData_C personsWithWebFlag = new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());
        // Person ids come from the full basicCast, not only from the filtered soloists, combined
        // with cast persons and persons holding data in the publish field.
        var persons = GetPersons(GetPersonIds(cast, basicCast, personsWithWebFlag));
        string personsFile = Path.Combine(exportPath, "persons.csv");
        WriteDataToFile(persons, new PersonsDataBuilder(), personsFile);
        exportedFiles.Add(personsFile);

        var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
        string saleStateFile = Path.Combine(exportPath, "salestates.csv");
        WriteDataToFile(saleStates, new SaleStateDataBuilder(), saleStateFile);
        exportedFiles.Add(saleStateFile);

        return new ExportResult {
                                    ExportedFiles = exportedFiles.ToArray()
                                };
    }

    /// <summary>
    /// Loads every production-in-season row for the given seasons. Rows marked OnlyRehersals are
    /// dropped, and so are rows whose production is not in the exported set; a HashSet keeps each
    /// id lookup constant-time.
    /// </summary>
    private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
    {
        var productionsLookup = new HashSet<int>(productions.Select(p => p.ProductionId));

        return new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons).
            Where(ps => !ps.OnlyRehersals && productionsLookup.Contains(ps.ProductionId));
    }

    /// <summary>
    /// The data is materialised first so that the total count is known for progress reporting.
    /// Progress 0 of n is reported before writing, and each record's step is reported just before
    /// its row is written. The header comes from the builder, and an empty collection produces a
    /// file containing only the header.
    /// </summary>
    private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile)
        where TBuilder : CsvDataBuilder<TData>
    {
        var dataList = data.ToList();
        int dataCount = dataList.Count;
        int current = 0;
        ReportProgress(current, dataCount);

        // append is false, so an existing file with the same name is overwritten; text is encoded
        // with Encoding.Default.
        using (var sw = new StreamWriter(targetFile, false, Encoding.Default))
        {
            var csvWriter = new Framework.Csv.CsvWriter(sw);
            csvWriter.ForceDelimit = true;
            // The CSV writer is disposed before the StreamWriter that wraps the file.
            using (csvWriter)
            {
                csvWriter.WriteRecord(dataBuilder.GetHeader());
                foreach (TData curentRecord in dataList)
                {
                    ReportProgress(++current, dataCount);
                    csvWriter.WriteRecord(dataBuilder.GetData(curentRecord));
                }
            }
        }
    }

    /// <summary>
    /// An empty id array returns an empty list without running a query. Otherwise the ids are
    /// joined with commas, so [12, 40] becomes "12,40", and passed to PersonFilter with
    /// Rechnungsfelder, Felder and Anrede preloaded.
    /// </summary>
    private static IList<ts_DataPerson> GetPersons(int[] personIds)
    {
        if (personIds.Length == 0)
        {
            return new List<ts_DataPerson>(0);
        }

        string ids = personIds.JoinToString(",", p => p.ToString());
        var filter = new PersonFilter(ids)
                     {
                         PreLoading = PersonPreload.Rechnungsfelder | PersonPreload.Felder | PersonPreload.Anrede
                     };

        return new ts_DataPerson_C(ts_evt.aktConnection, filter);
    }

    /// <summary>
    /// Union removes duplicates and keeps the order of first appearance: cast ids first, then basic
    /// cast ids, then publish-field ids. For example, cast {1,2}, basic cast {2,3} and field {3,4}
    /// give [1,2,3,4].
    /// </summary>
    private static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts, IEnumerable<ts_DataBasicCast> basicCasts,
                                      IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
    {
        var personIdsFromBasicCast = basicCasts.Select(cast => cast.PersonId);
        var personIdsFromCast = casts.Select(cast => cast.Person.PersonId);
        return personIdsFromCast.Union(personIdsFromBasicCast)
            .Union(personsWithWebFlag.Select(p => p.PersonId))
            .ToArray();
    }

    private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
    {
        // Returns seasons that overlap the period, not only seasons lying fully inside it.
        return ts_DataSeason_C.GetOverlappingSeasons(period);
    }

    private static ts_DataProduction_C GetProductionsData(Zeitraum period)
    {
        // The filter includes inactive productions and jokers and sets NoRehearsalSeason.
        // LoadStueckeDetails runs before the collection is returned, so the details are present
        // when productions and their parts are written.
        var filter = new ProductionFilter {
                                              Period = period,
                                              WithInactive = true,
                                              NoRehearsalSeason = true,
                                              WithJoker = true
                                          };

        var productions = new ts_DataProduction_C(ts_evt.aktConnection, filter);
        productions.LoadStueckeDetails();
        return productions;
    }

    private static ts_DataActivity_C GetActivityData(Zeitraum period)
    {
        // The filter takes the Sales, Rehearsal and DefaultPublic base categories and excludes
        // locked activities. Preloading Subscriptions supplies the data that is flattened into
        // activitysubscriptions.csv.
        var filter = new ActivityFilter(period) {
                                                    BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Sales | ts_DataActivityType_C.ts_BaseCategorys.Rehearsal | ts_DataActivityType_C.ts_BaseCategorys.DefaultPublic,
                                                    WithLocked = false,
                                                    Preload = ActivityFilter.PreLoading.Departures | ActivityFilter.PreLoading.ProductionSeason | ActivityFilter.PreLoading.Subscriptions
                                                };
        return new ts_DataActivity_C(ts_evt.aktConnection, filter);
    }
}
