/*
 * Builds a full CSV export of planning data into one target folder: seasons, productions and their
 * parts and time flows, activities and what hangs off them, casts, persons, many master-data
 * lists, and optionally production attachments and production field data. Settings come from the
 * stored CSV export settings, or from defaults, and their filter part decides which productions,
 * activities, stages, categories and roles are queried. Most results feed later steps, so the
 * queries in DoExport must keep their order. Every CSV goes through WriteDataToFile, which pairs a
 * data sequence with a CsvDataBuilder and reads the separator and quoting from
 * m_exportDataSettings, so that field must be set before the first write. DoExport ends by writing
 * exportSettings.txt and a metaData.xml that gathers each builder's metadata.
 */
using System.Linq.Expressions;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;
using System.IO;
using Jalbeno.Core;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Export.Csv;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Export.Csv2_0
{
    /// <summary>
    /// Three settings pages, named by assembly-qualified type strings, each with a numeric argument
    /// of 0, 10 or 20.
    /// </summary>
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedFilterSettingsPage, TS_Export.Forms", 10)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ExportDataSettingsPage, TS_Export.Forms", 20)]
    public class CsvExport : CsvActivityExportBase
    {
        /// <summary>
        /// Set once in the constructor. It checks whether attachment storage is configured, lists
        /// attachments for productions and opens each attachment's data stream.
        /// </summary>
        readonly IProductionAttachmentToolsService m_productionAttachmentToolsService;
        /// <summary>
        /// Supplies ValueSeparator and UseNoQuotes to WriteDataToFile and WriteExportSettingsFile.
        /// It stays null until LoadExportDataSettings or DoExport assigns it, and neither writer
        /// checks it, so DoExport assigns it before it writes anything.
        /// </summary>
        ExportDataSettings m_exportDataSettings;

        /// <summary>
        /// Version string reported for this provider.
        /// </summary>
        public override string Version => "2.0RC";

        /// <summary>
        /// Printed after FullName in the header line of exportSettings.txt.
        /// </summary>
        public override string Revision => "2";

        public override bool SupportsUtf8 => true;

        public override bool IsObsolete => true;

        /// <summary>
        /// DoExport reads settings.ExportCastData: when it is off, casts, basic casts and the
        /// contract-based person functions are exported as empty lists, but their files are still
        /// written.
        /// </summary>
        public override bool SupportsDisablingCastDataExport => true;

        /// <summary>
        /// Matches the two optional outputs in DoExport: the attachments file and folder, and the
        /// production field data files.
        /// </summary>
        public override ExportDataFilters SupportedDataFilters
        {
            get { return ExportDataFilters.ProductionAttachments | ExportDataFilters.ProductionFieldTypes; }
        }

        /// <summary>
        /// A read-modify-write: the stored settings, or defaults when none are stored, are loaded
        /// so that only FilterSettings is replaced and the stored DataSettings survive the save.
        /// </summary>
        public override void SaveExtendedFilterSettings(ts_DataPlanExport export, ExtendedFilterSettings filterSettings)
        {
            var exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ?? GetNewExportSettings();

            exportSettings.FilterSettings = filterSettings;

            ExportSettingsHelper.SetCsvExportSettingsSettings(export, exportSettings);
        }

        /// <summary>
        /// Mirror of SaveExtendedFilterSettings: only DataSettings is replaced, and the stored
        /// FilterSettings are kept.
        /// </summary>
        public override void SaveExportDataSettings(ts_DataPlanExport export, ExportDataSettings dataSettings)
        {
            var exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ?? GetNewExportSettings();

            exportSettings.DataSettings = dataSettings;
            ExportSettingsHelper.SetCsvExportSettingsSettings(export, exportSettings);
        }

        /// <summary>
        /// With no stored settings this returns the default filter, so a new export starts with the
        /// understudy limit set in GetNewExportSettings.
        /// </summary>
        public override ExtendedFilterSettings LoadExtendedFilterSettings(ts_DataPlanExport export)
        {
            var exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ?? GetNewExportSettings();

            return exportSettings.FilterSettings;
        }

        /// <summary>
        /// Defaults used whenever the export has no stored CSV settings: by the load and save
        /// methods here and by DoExport.
        /// </summary>
        static CsvExportSettings GetNewExportSettings()
        {
            var settings = new CsvExportSettings();
            // Relies on the CsvExportSettings constructor to create FilterSettings, because the
            // property is set without a null check. The same limit is passed to the basic-cast
            // query and printed in exportSettings.txt.
            settings.FilterSettings.UpToUnderstudyPosition = KnownUnderstudyPositions.FourthBasicCast;
            return settings;
        }

        /// <summary>
        /// Besides returning the data settings, it caches them in m_exportDataSettings, which the
        /// CSV writers read.
        /// </summary>
        public override ExportDataSettings LoadExportDataSettings(ts_DataPlanExport export)
        {
            var exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ?? GetNewExportSettings();

            m_exportDataSettings = exportSettings.DataSettings;

            return exportSettings.DataSettings;
        }

        /// <summary>
        /// The service is kept for the whole life of the instance. Attachment output depends on it
        /// reporting IsConfigured.
        /// </summary>
        public CsvExport(IProductionAttachmentToolsService productionAttachmentToolsService)
        {
            m_productionAttachmentToolsService = productionAttachmentToolsService;
        }

        /// <summary>
        /// Runs every export step in a fixed order and returns the paths of all written files in
        /// the order they were written. A failing query or write throws out of the method; files
        /// written before that point stay on disk.
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings)
        {
            // One encoding is used for every CSV and for exportSettings.txt. metaData.xml is saved
            // as UTF-8 on its own terms.
            var encoding = ExportHelper.GetFileEncoding(settings, this);

            var exportedFiles = new List<string>();
            var targetDirectory = settings.GetResolvedExportPath();


            // StreamWriter does not create missing folders, so the target folder has to exist
            // before the first file is opened.
            if (!Directory.Exists(targetDirectory))
                Directory.CreateDirectory(targetDirectory);

            // Same fallback as the load and save methods: with no stored settings the export runs
            // on defaults.
            var csvExportSettings = ExportSettingsHelper.GetCsvExportSettings(settings) ?? GetNewExportSettings();

            // Must run before the first WriteDataToFile call, because the writer reads the
            // separator and quoting from this field.
            m_exportDataSettings = csvExportSettings.DataSettings;

            // Gathers one metadata entry per written CSV. Files skipped by a disabled option add
            // nothing, so metaData.xml lists only the files actually produced.
            var csvFiles = new List<CsvFile>();
            // Each builder's metadata is built for these six cultures. Adding a culture here
            // changes the metadata of every file.
            var targetCultures = new[]
            {
                new CultureInfo("de"),
                new CultureInfo("en"),
                new CultureInfo("fi"),
                new CultureInfo("fr"),
                new CultureInfo("nl"),
                new CultureInfo("cs")
            };

            // Seasons
            Zeitraum period = settings.ExportPeriod;


            // Materialized because the seasons are read again for season productions, season
            // subscriptions, casts and basic casts.
            var seasons = GetSeasonsData(period).ToList();


            var seasonDataBuilder = new SeasonDataBuilder();
            var seasonFile = Path.Combine(targetDirectory, "seasons.csv");

            // Each section follows the same three steps: write the CSV, record its path for the
            // result, then add the builder's metadata for metaData.xml.
            WriteDataToFile(seasons, seasonDataBuilder, seasonFile, encoding);
            exportedFiles.Add(seasonFile);
            csvFiles.Add(seasonDataBuilder.GetMetaData(targetCultures));

            // Productions
            var productionData = GetProductionsData(period, csvExportSettings.FilterSettings);



            // productionData is a loaded collection and the source for parts, time flows, season
            // productions, roles, production sets, cost units, attachments and field data below.
            var productionDataBuilder = new ProductionDataBuilder();
            var productionFile = Path.Combine(targetDirectory, "productions.csv");

            WriteDataToFile(productionData, productionDataBuilder, productionFile, encoding);
            exportedFiles.Add(productionFile);
            csvFiles.Add(productionDataBuilder.GetMetaData(targetCultures));

            // Only time-flow entries whose ChildProductionId is null are exported. Entries that
            // point to a child production are left out.
            var productionChilds = productionData
                .SelectMany(p => p.ProductionTimeFlows)
                .Where(n => !n.ChildProductionId.HasValue);

            var timeFlowFile = Path.Combine(targetDirectory, "productiontimeflows.csv");
            // The builder receives the ExportTimeFlowDurationAlways flag from the data settings at
            // construction.
            var timeflowDataBuilder = new ProductionTimeFlowDataBuilder(csvExportSettings.DataSettings.ExportTimeFlowDurationAlways);

            WriteDataToFile(productionChilds, timeflowDataBuilder, timeFlowFile, encoding);
            exportedFiles.Add(timeFlowFile);
            csvFiles.Add(timeflowDataBuilder.GetMetaData(targetCultures));

            // Parts that are the production itself (IsItself) are skipped. The OrderBy sits inside
            // SelectMany, so the sorting by ParentProductionId happens within each production's
            // parts, not across the whole file.
            var parts = productionData
                .SelectMany(p => p.ProductionParts.Where(n => !n.IsItself).OrderBy(n => n.ParentProductionId));

            var partsFile = Path.Combine(targetDirectory, "productionparts.csv");
            var partsDataBuilder = new ProductionPartDataBuilder();

            WriteDataToFile(parts, partsDataBuilder, partsFile, encoding);
            exportedFiles.Add(partsFile);
            csvFiles.Add(partsDataBuilder.GetMetaData(targetCultures));


            // Activities
            ts_DataActivity_C activities = GetActivityData(period, csvExportSettings.FilterSettings);
            var activityFile = Path.Combine(targetDirectory, "activities.csv");
            var activityDataBuilder = new ActivityDataBuilder();

            // activities is read many times below: for press texts, subscriptions, price groups,
            // stages, casts and activity field data. GetActivityData preloads the stage, type,
            // production, subscription, AuffDetails, lock and press-text data for this.
            WriteDataToFile(activities, activityDataBuilder, activityFile, encoding);
            csvFiles.Add(activityDataBuilder.GetMetaData(targetCultures));
            exportedFiles.Add(activityFile);


            // Presstexts
            var pressReleaseFile = Path.Combine(targetDirectory, "pressreleases.csv");
            // A press text is kept only when it is not flagged NotInPress and is not empty. The
            // anonymous pair exists only to hold the text while filtering.
            var pressTexts = activities.Select(activity => new {activity, pressText = activity.Pressetext})
                .Where(a => !a.pressText.NotInPress && !a.pressText.IsEmpty())
                .Select(a => a.pressText);
            var pressReleasesDataBuilder = new PressReleasesDataBuilder();




            WriteDataToFile(pressTexts, pressReleasesDataBuilder, pressReleaseFile, encoding);
            exportedFiles.Add(pressReleaseFile);
            csvFiles.Add(pressReleasesDataBuilder.GetMetaData(targetCultures));

            //Subscriptions
            var activitySubscriptionFile = Path.Combine(targetDirectory, "activitysubscriptions.csv");
            // No Distinct is applied: a subscription linked to several activities gives one row
            // per link.
            var subscriptions = activities.SelectMany(activity => activity.Subscriptions, (activity, subscription) => subscription);

            var activitySubscriptionDataBuilder = new ActivitySubscriptionDataBuilder();

            WriteDataToFile(subscriptions, activitySubscriptionDataBuilder, activitySubscriptionFile, encoding);
            exportedFiles.Add(activitySubscriptionFile);
            csvFiles.Add(activitySubscriptionDataBuilder.GetMetaData(targetCultures));

            // Season Production
            IEnumerable<ts_DataProductionInSeason> seasonProductions = GetSeasonProductions(productionData, seasons);
            // seasonProductions is a lazy query. It runs here when the file is written and runs
            // again when price groups are collected.
            var seasonProductionFile = Path.Combine(targetDirectory, "seasonproductions.csv");
            var seasonProductionDataBuilder = new SeasonProductionDataBuilder();

            WriteDataToFile(seasonProductions, seasonProductionDataBuilder, seasonProductionFile, encoding);
            exportedFiles.Add(seasonProductionFile);
            csvFiles.Add(seasonProductionDataBuilder.GetMetaData(targetCultures));

            // Price Categories (Pricegroups)
            var priceGroups = new ts_DataPriceCategory_C(ts_evt.aktConnection, activities
                .Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId.HasValue).Select(n => n.AuffDetails.PriceCategoryId.Value)
                .Union(seasonProductions.Where(n => n.PriceId.HasValue).Select(n => n.PriceId.Value)));

            var priceGroupFile = Path.Combine(targetDirectory, "pricegroups.csv");
            var pricegroupsDataBuilder = new PriceGroupsDataBuilder();


            // Price groups are the union of the PriceCategoryId values from activity AuffDetails
            // and the PriceId values from season productions, with null values dropped. Union
            // removes duplicate ids: {3, 5} and {5, 7} load groups 3, 5 and 7.
            WriteDataToFile(priceGroups, pricegroupsDataBuilder, priceGroupFile, encoding);
            exportedFiles.Add(priceGroupFile);
            csvFiles.Add(pricegroupsDataBuilder.GetMetaData(targetCultures));

            // Genres
            var genres = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>()
                .Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Stueck));
            var genreFile = Path.Combine(targetDirectory, "genres.csv");
            var genreDataBuilder = new GenreDataBuilder();

            // HasFlag keeps any genre whose WorkTyp includes Stueck, including genres that carry
            // other flags as well.
            WriteDataToFile(genres, genreDataBuilder, genreFile, encoding);
            exportedFiles.Add(genreFile);
            csvFiles.Add(genreDataBuilder.GetMetaData(targetCultures));

            // Main Genres
            var mainGenres = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
            var branchFile = Path.Combine(targetDirectory, "branches.csv");
            var branchDataBuilder = new BranchDataBuilder();

            // All main genres are loaded from the connection and written to branches.csv.
            WriteDataToFile(mainGenres, branchDataBuilder, branchFile, encoding);
            exportedFiles.Add(branchFile);
            csvFiles.Add(branchDataBuilder.GetMetaData(targetCultures));

            // Stages
            var stages = !csvExportSettings.FilterSettings.UseStagesFilter ? 
                activities.Select(n => n.Stage).Distinct() : 
                TreeViewHelper.GetStagesByNames(csvExportSettings.FilterSettings.Stages);
            var stageFile = Path.Combine(targetDirectory, "stages.csv");
            var stageDataBuilder = new StageDataBuilder();

            // Without a stage filter, the file holds the distinct stages used by the exported
            // activities. With the filter on, it holds the named stages, even ones that no
            // exported activity uses.
            WriteDataToFile(stages, stageDataBuilder, stageFile, encoding);
            exportedFiles.Add(stageFile);
            csvFiles.Add(stageDataBuilder.GetMetaData(targetCultures));

            // Season Subscriptions
            var seasonSubscriptionData = new ts_DataSubscription_C(ts_evt.aktConnection, seasons);
            var seasonSubscriptionFile = Path.Combine(targetDirectory, "seasonsubscriptions.csv");
            var seasonSubscriptionDataBuilder = new SeasonSubscriptionsDataBuilder();

            // Season subscriptions are queried for the same overlapping seasons as seasons.csv.
            WriteDataToFile(seasonSubscriptionData, seasonSubscriptionDataBuilder, seasonSubscriptionFile, encoding);
            exportedFiles.Add(seasonSubscriptionFile);
            csvFiles.Add(seasonSubscriptionDataBuilder.GetMetaData(targetCultures));

            // Subscription types
            var subscriptionSubscriptionData =  seasonSubscriptionData.Select(n => n.SubscriptionMain).Distinct();
            // Only the subscription types referenced by the exported season subscriptions, with
            // each one appearing once.
            var subscriptionSubscriptionFile = Path.Combine(targetDirectory, "subscriptions.csv");
            var subscriptionSubscriptionDataBuilder = new SubscriptionsDataBuilder();

            WriteDataToFile(subscriptionSubscriptionData, subscriptionSubscriptionDataBuilder, subscriptionSubscriptionFile, encoding);
            exportedFiles.Add(subscriptionSubscriptionFile);
            csvFiles.Add(subscriptionSubscriptionDataBuilder.GetMetaData(targetCultures));

            // Roles
            var roleFile = Path.Combine(targetDirectory, "roles.csv");

            // When the role owner-group filter is off, null is passed to GetRoles instead of a
            // list.
            var castOwnerGroups = csvExportSettings.FilterSettings.UseRoleOwnerGroupsFilter 
                ? ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(csvExportSettings.FilterSettings.RoleOwnerGroups).ToList() 
                : null;

            // roles also feeds the cast query and the basic-cast filter below, so they stay
            // consistent with roles.csv.
            var roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productionData, castOwnerGroups);
            var roleDataBuilder = new RoleDataBuilder();

            WriteDataToFile(roles, roleDataBuilder, roleFile, encoding);
            exportedFiles.Add(roleFile);
            csvFiles.Add(roleDataBuilder.GetMetaData(targetCultures));

            // Casts
            var castFile = Path.Combine(targetDirectory, "casts.csv");

            // Casts are drawn only from activities whose date falls in CastExportPeriod. When
            // EvaluateProductionPublishCast is on, the activity's production must also have
            // WebPublishSoli set. With ExportCastData off, the file has only a header.
            var casts = settings.ExportCastData 
                ? CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection, activities.Where(n => settings.CastExportPeriod.ContainsDate(n.Date) && (!csvExportSettings.FilterSettings.EvaluateProductionPublishCast || n.Production.WebPublishSoli)).ToList(), roles, seasons) 
                : new List<CastOrProductionTeamExportModel>();
            var castDataBuilder = new CastDataBuilder();

            WriteDataToFile(casts, castDataBuilder, castFile, encoding);
            exportedFiles.Add(castFile);
            csvFiles.Add(castDataBuilder.GetMetaData(targetCultures));

            // ProjectFestivalItems.csv
            var productionSetItems = ProductionSetItemExportModel.GetProductionSetItems(ts_evt.aktConnection, productionData)
                .Where(item => item.ProductionSet.Period.OverlapsWith(settings.ExportPeriod))
                .ToList();
            var productionSetItemFile = Path.Combine(targetDirectory, "ProjectFestivalItems.csv");
            var productionSetItemDataBuilder = new ProductionSetItemDataBuilder();

            // Items are kept only when their production set's period overlaps the export period.
            // The list is materialized because the sets file is derived from it.
            WriteDataToFile(productionSetItems, productionSetItemDataBuilder, productionSetItemFile, encoding);
            exportedFiles.Add(productionSetItemFile);
            csvFiles.Add(productionSetItemDataBuilder.GetMetaData(targetCultures));

            // ProjectsFestivals.csv
            var productionSets = ProductionSetExportModel.GetProductionSets(ts_evt.aktConnection, productionSetItems);
            var productionSetFile = Path.Combine(targetDirectory, "ProjectsFestivals.csv");
            var productionSetDataBuilder = new ProductionSetDataBuilder();

            // Sets come from the filtered items, so a set with no item left after the period check
            // does not appear.
            WriteDataToFile(productionSets, productionSetDataBuilder, productionSetFile, encoding);
            exportedFiles.Add(productionSetFile);
            csvFiles.Add(productionSetDataBuilder.GetMetaData(targetCultures));


            // RoleTypes
            var roleTypes = new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
            var roleTypesFile = Path.Combine(targetDirectory, "roleTypes.csv");
            var roleTypesDataBuilder = new RoleCategoryDataBuilder();

            // Role types flagged IsInternal are left out.
            WriteDataToFile(roleTypes, roleTypesDataBuilder, roleTypesFile, encoding);
            exportedFiles.Add(roleTypesFile);
            csvFiles.Add(roleTypesDataBuilder.GetMetaData(targetCultures));

            // ActivityCategories
            var activityCategories = csvExportSettings.FilterSettings.UseActivityCategoriesFilter 
                ? TreeViewHelper.GetAuffTypesByNames(csvExportSettings.FilterSettings.ActivityCategories)
                : ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(a => a.IsPublic);
            var activityCategoriesFile = Path.Combine(targetDirectory, "activitycategories.csv");
            var activityCategoryDataBuilder = new ActivityCategoryDataBuilder();

            // With the category filter on, the named categories are exported, whether or not they
            // are public. Otherwise all public activity types from the cache are exported.
            WriteDataToFile(activityCategories, activityCategoryDataBuilder, activityCategoriesFile, encoding);
            exportedFiles.Add(activityCategoriesFile);
            csvFiles.Add(activityCategoryDataBuilder.GetMetaData(targetCultures));


            // ContactCategories
            var contactCategories =  ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
            var contactCategoriesFile = Path.Combine(targetDirectory, "contactcategories.csv");
            var contactCategoryDataBuilder = new ContactCategoriesDataBuilder();

            // The full contact category list from the cache, without filtering.
            WriteDataToFile(contactCategories, contactCategoryDataBuilder, contactCategoriesFile, encoding);
            exportedFiles.Add(contactCategoriesFile);
            csvFiles.Add(contactCategoryDataBuilder.GetMetaData(targetCultures));

            // Basiccasts
            var basicCastFile = Path.Combine(targetDirectory, "basiccasts.csv");

            // Basic casts are queried only when cast data is exported: published entries for the
            // exported roles and seasons, capped at the understudy limit. When
            // EvaluateProductionPublishCast is on, only productions with WebPublishSoli or
            // WebPublishTeam are searched.
            var basicCasts = settings.ExportCastData ? new ts_DataBasicCast_C(ts_evt.aktConnection, new BasicCastFilter
            {
                Roles =  roles,
                Seasons = seasons,
                OnlyPublished = true,
                Productions = csvExportSettings.FilterSettings.EvaluateProductionPublishCast ? productionData.Where(n => n.WebPublishSoli || n.WebPublishTeam) : null,
                UpToUnderstudyPosition = csvExportSettings.FilterSettings.UpToUnderstudyPosition
            }).ToList() : new List<ts_DataBasicCast>();

            // The query narrows productions only coarsely, so this second pass matches each entry
            // to the right flag.
            if (csvExportSettings.FilterSettings.EvaluateProductionPublishCast)
            {
                // A role whose type IsSoli needs WebPublishSoli, and any other role needs
                // WebPublishTeam. For a production with WebPublishSoli true and WebPublishTeam
                // false, soli entries stay and team entries are dropped.
                basicCasts = basicCasts
                    .Where(b => (b.Role.Production.WebPublishTeam && !b.Role.RoleType.IsSoli) ||
                                (b.Role.Production.WebPublishSoli && b.Role.RoleType.IsSoli)).ToList();
            }

            // Basic casts are grouped by role for the exported seasons, and each group's
            // BasicCastsByRoleGroupPosition entries are flattened into rows.
            var basicCastByRoleGroupPositions = 
                BasicCastsByRole.GetRoleCasts(basicCasts, seasons, 4).SelectMany(n => n.BasicCastsByRoleGroupPosition);


            var basicCastDataBuilder = new BasicCastDataBuilder();


            // The person list below uses basicCasts, not these grouped rows, so persons filtered
            // out above are also missing from persons.csv.
            WriteDataToFile(basicCastByRoleGroupPositions, basicCastDataBuilder, basicCastFile, encoding);
            exportedFiles.Add(basicCastFile);
            csvFiles.Add(basicCastDataBuilder.GetMetaData(targetCultures));

            // bjbDepartments
            var bjbDepartments = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
            var bjbDepartmentFile = Path.Combine(targetDirectory, "bjbdepartments.csv");
            var bjbDepartmentDataBuilder = new BuehnenJahrbuchDepartmentDataBuilder();

            // The four lists named with the bjb prefix are written unfiltered from the data cache.
            WriteDataToFile(bjbDepartments, bjbDepartmentDataBuilder, bjbDepartmentFile, encoding);
            exportedFiles.Add(bjbDepartmentFile);
            csvFiles.Add(bjbDepartmentDataBuilder.GetMetaData(targetCultures));

            // bjbSubdevisions
            var bjbSubdevisions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
            var bjbSubdevisionFile = Path.Combine(targetDirectory, "bjbsubdevisions.csv");
            var bjbSubdevisionDataBuilder = new BuehnenJahrbuchSubdivisionDataBuilder();

            // Unfiltered subdivision list from the cache.
            WriteDataToFile(bjbSubdevisions, bjbSubdevisionDataBuilder, bjbSubdevisionFile, encoding);
            exportedFiles.Add(bjbSubdevisionFile);
            csvFiles.Add(bjbSubdevisionDataBuilder.GetMetaData(targetCultures));

            // bjbFunctions
            var bjbFunctions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
            var bjbFunctionFile = Path.Combine(targetDirectory, "bjbfunctions.csv");
            var bjbFunctionDataBuilder = new BuehnenJahrbuchFunctionDataBuilder();

            // Unfiltered function list from the cache.
            WriteDataToFile(bjbFunctions, bjbFunctionDataBuilder, bjbFunctionFile, encoding);
            exportedFiles.Add(bjbFunctionFile);
            csvFiles.Add(bjbFunctionDataBuilder.GetMetaData(targetCultures));

            // bjbForms
            var bjbForms = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>();
            var bjbFormFile = Path.Combine(targetDirectory, "bjbforms.csv");
            var bjbFormDataBuilder = new BuehnenJahrbuchFormDataBuilder();

            // Unfiltered form list from the cache.
            WriteDataToFile(bjbForms, bjbFormDataBuilder, bjbFormFile, encoding);
            exportedFiles.Add(bjbFormFile);
            csvFiles.Add(bjbFormDataBuilder.GetMetaData(targetCultures));

            // BJB Contract Functions - contracts with bjbAufgabe
            var bjbContracts = settings.ExportCastData ? new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter()
            {
                CompanyOrPerson = PersonFilter.CompanyPerson.Person,
                Period = period,
                ActiveInactiveFilter = FilterActiveInactivePersons.OnlyActive
            }).Where(c=>c.BJBAufgabeNr.HasValue).ToList() : new List<ts_DataContract>();
            var bjbFunctionsFile = Path.Combine(targetDirectory, "bjbpersonsfunctions.csv");
            var bjbContractPersonFunctionsDataBuilder = new BuehnenJahrbuchPersonsFunctionsDataBuilder();

            // These contracts are limited to persons (not companies) that are active in the export
            // period and have a BJBAufgabeNr. With cast data off, the file has only a header.
            WriteDataToFile(bjbContracts, bjbContractPersonFunctionsDataBuilder, bjbFunctionsFile, encoding);
            exportedFiles.Add(bjbFunctionsFile);
            csvFiles.Add(bjbContractPersonFunctionsDataBuilder.GetMetaData(targetCultures));

            // Persons
            var personIds = GetPersonIds(casts, basicCasts, bjbContracts, new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField()));
            // Persons are the union of the people in casts, basic casts and bjb contracts, plus
            // everyone who has data for the publish person field. That last group is added even
            // when cast data is off.
            var persons = GetPersons(personIds);
            var personFile = Path.Combine(targetDirectory, "persons.csv");
            var personDataBuilder = new PersonDataBuilder();

            WriteDataToFile(persons, personDataBuilder, personFile, encoding);
            exportedFiles.Add(personFile);
            csvFiles.Add(personDataBuilder.GetMetaData(targetCultures));

            // SaleStates
            var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
            var saleStateFile = Path.Combine(targetDirectory, "salestates.csv");
            var saleStateDataBuilder = new SaleStateDataBuilder();

            // Full sale state list from the cache.
            WriteDataToFile(saleStates, saleStateDataBuilder, saleStateFile, encoding);
            exportedFiles.Add(saleStateFile);
            csvFiles.Add(saleStateDataBuilder.GetMetaData(targetCultures));

            // activityStatus
            var activityStatusList = ts_evt.DataCache.GetMasterDataList<ts_DataActivityStatus_C, ts_DataActivityStatus>();
            var activityStatusFile = Path.Combine(targetDirectory, "activityStatus.csv");
            var activityStatusDataBuilder = new ActivityStatusDataBuilder();

            // Full activity status list from the cache.
            WriteDataToFile(activityStatusList, activityStatusDataBuilder, activityStatusFile, encoding);
            exportedFiles.Add(activityStatusFile);
            csvFiles.Add(activityStatusDataBuilder.GetMetaData(targetCultures));

            // Seating plans
            var seatingPlans = ts_evt.DataCache.GetMasterDataList<ts_DataSeatingPlan_C, ts_DataSeatingPlan>();
            var seatingPlanFile = Path.Combine(targetDirectory, "seatingplans.csv");
            var seatingPlansDataBuilder = new SeatingPlansDataBuilder();

            // Full seating plan list from the cache.
            WriteDataToFile(seatingPlans, seatingPlansDataBuilder, seatingPlanFile, encoding);
            exportedFiles.Add(seatingPlanFile);
            csvFiles.Add(seatingPlansDataBuilder.GetMetaData(targetCultures));

            // Seating groups
            var seatGroups = ts_evt.DataCache.GetMasterDataList<ts_DataSeatGroup_C, ts_DataSeatGroup>();
            var seatGroupFile = Path.Combine(targetDirectory, "seatinggroups.csv");
            var seatingGroupsDataBuilder = new SeatingGroupsDataBuilder();

            // Full seat group list from the cache.
            WriteDataToFile(seatGroups, seatingGroupsDataBuilder, seatGroupFile, encoding);
            exportedFiles.Add(seatGroupFile);
            csvFiles.Add(seatingGroupsDataBuilder.GetMetaData(targetCultures));

            // Ticket prices
            var ticketPrices = new ts_DataTicketPrice_C(ts_evt.aktConnection);
            var ticketPriceFile = Path.Combine(targetDirectory, "ticketprices.csv");
            var ticketPricesDataBuilder = new TicketPricesDataBuilder();

            // All ticket prices from the connection, without filtering by production or period.
            WriteDataToFile(ticketPrices, ticketPricesDataBuilder, ticketPriceFile, encoding);
            exportedFiles.Add(ticketPriceFile);
            csvFiles.Add(ticketPricesDataBuilder.GetMetaData(targetCultures));

            // Costunits
            var costUnits = GetCostUnits(productionData);
            var costUnitFile = Path.Combine(targetDirectory, "costunits.csv");
            var costUnitDataBuilder = new CostUnitDataBuilder();

            // Only cost units linked to at least one exported production.
            WriteDataToFile(costUnits, costUnitDataBuilder, costUnitFile, encoding);
            exportedFiles.Add(costUnitFile);
            csvFiles.Add(costUnitDataBuilder.GetMetaData(targetCultures));

            // Module groups
            var moduleGroups = GetModuleGroups();
            var moduleGroupFilePath = Path.Combine(targetDirectory, "modulegroups.csv");
            var moduleGroupDataBuilder = new ModuleGroupDataBuilder();

            // Owner groups loaded by GetModuleGroups are written as module groups.
            WriteDataToFile(moduleGroups, moduleGroupDataBuilder, moduleGroupFilePath, encoding);
            exportedFiles.Add(moduleGroupFilePath);
            csvFiles.Add(moduleGroupDataBuilder.GetMetaData(targetCultures));

            // Production Attachments
            var productionAttachmentFile = Path.Combine(targetDirectory, "productionattachments.csv");
            var productionAttachmentsDirectory = Path.Combine(targetDirectory, "productionattachments");
            // The attachment folder is removed on every run, whether or not attachments are
            // exported, so files from an earlier run never stay behind.
            CleanUpAttachments(productionAttachmentsDirectory);
            if (csvExportSettings.DataSettings.ExportProductionAttachments)
            {
                // Materialized because the list is enumerated twice, once for the CSV and once for
                // copying files, and its count decides whether the folder is created.
                var productionAttachments = GetProductionAttachments(productionData, csvExportSettings.DataSettings).ToList();

                var productionAttachmentDataBuilder = new ProductionAttachmentDataBuilder();

                WriteDataToFile(productionAttachments, productionAttachmentDataBuilder, productionAttachmentFile, encoding);
                exportedFiles.Add(productionAttachmentFile);
                csvFiles.Add(productionAttachmentDataBuilder.GetMetaData(targetCultures));

                // Copies each attachment's content into the cleared subfolder and adds every file
                // it writes to exportedFiles.
                WriteAttachments(productionAttachments, productionAttachments.Count, productionAttachmentsDirectory, exportedFiles);
            }
            else
            {
                // With attachments switched off, a productionattachments.csv left by an earlier
                // run is deleted so it is not mistaken for current data.
                DeleteExistingFile(productionAttachmentFile);
            }

            var productionFieldDataFile = Path.Combine(targetDirectory, "productionfielddata.csv");
            var activityProductionFieldDataFile = Path.Combine(targetDirectory, "activityproductionfielddata.csv");
            var productionFieldTypesFile = Path.Combine(targetDirectory, "productionfieldtypes.csv");
            if (csvExportSettings.DataSettings.ExportProductionFieldTypes)
            {
                // Production and activity field data are written separately, and the types file is
                // then built from both.
                var productionFieldData = GetProductionFieldData(productionData, csvExportSettings.DataSettings).ToList();
                var productionFieldDataBuilder = new ProductionFieldDataBuilder();

                WriteDataToFile(productionFieldData, productionFieldDataBuilder, productionFieldDataFile, encoding);
                exportedFiles.Add(productionFieldDataFile);
                csvFiles.Add(productionFieldDataBuilder.GetMetaData(targetCultures));

                var activityFieldData = GetActivityFieldData(activities, csvExportSettings.DataSettings).ToList();
                var activityFieldDataBuilder = new ActivityProductionFieldDataBuilder();

                WriteDataToFile(activityFieldData, activityFieldDataBuilder, activityProductionFieldDataFile, encoding);
                exportedFiles.Add(activityProductionFieldDataFile);
                csvFiles.Add(activityFieldDataBuilder.GetMetaData(targetCultures));

                // Field types are collected from both production and activity field data, so the
                // types file covers every type used in either file.
                var productionFieldTypeData = productionFieldData.Select(f => f.ProductionFieldType)
                    .Union(activityFieldData.Select(f => f.ProductionFieldType)).Distinct();
                var productionFieldTypeBuilder = new ProductionFieldTypesDataBuilder();

                WriteDataToFile(productionFieldTypeData, productionFieldTypeBuilder, productionFieldTypesFile, encoding);
                exportedFiles.Add(productionFieldTypesFile);
                csvFiles.Add(productionFieldTypeBuilder.GetMetaData(targetCultures));
            }
            else
            {
                // All three field files are deleted when the option is off, for the same reason as
                // the attachments CSV.
                DeleteExistingFile(productionFieldDataFile);
                DeleteExistingFile(activityProductionFieldDataFile);
                DeleteExistingFile(productionFieldTypesFile);
            }

            var exportSettingsFile = Path.Combine(targetDirectory, "exportSettings.txt");
            // Records who exported, when, and which filters were active, next to the data.
            WriteExportSettingsFile(settings, csvExportSettings, exportSettingsFile, encoding);
            exportedFiles.Add(exportSettingsFile);

            // Generate metaData.xml file
            string metaDataFilePath = Path.Combine(targetDirectory, "metaData.xml");
            // Saved as UTF-8 whatever encoding the CSVs use. It lists the metadata in the order
            // the files were written.
            ts_Serialization.SaveObjectToFile(new CsvMetaData { CsvFiles = csvFiles.ToArray() }, metaDataFilePath, Encoding.UTF8);
            exportedFiles.Add(metaDataFilePath);


            // The result holds the CSV paths, any copied attachment files, exportSettings.txt and
            // metaData.xml.
            return new ExportResult
            {
                ExportedFiles = exportedFiles.ToArray()
            };
        }

        /// <summary>
        /// Returns nothing when field types are not exported. With the FieldsFlaggedForExport
        /// filter it keeps fields whose type IsExportable; with any other filter value it keeps
        /// fields whose type is marked InAllActivityFieldExport. The result is lazy and runs when
        /// the caller enumerates it.
        /// </summary>
        IEnumerable<ts_DataActivityProductionFieldData> GetActivityFieldData(IList<ts_DataActivity> activities, ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionFieldTypes)
            {
                return Enumerable.Empty<ts_DataActivityProductionFieldData>();
            }

            IEnumerable<ts_DataActivityProductionFieldData> fieldData = activities
                .SelectMany(p => p.ActivityProductionFields);

            if (dataSettings.ProductionFieldTypesExportFilter == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
            {
                fieldData = fieldData.Where(f => f.ProductionFieldType.IsExportable);
            }
            else
            {
                fieldData = fieldData.Where(n => n.ProductionFieldType.InAllActivityFieldExport);
            }

            return fieldData;
        }

        /// <summary>
        /// FileInfo.Delete throws on a read-only file, so the flag is cleared first. A missing file
        /// is ignored.
        /// </summary>
        private void DeleteExistingFile(string filePath)
        {
            var file = new FileInfo(filePath);

            if (file.Exists)
            {
                file.IsReadOnly = false;
                file.Delete();
            }
        }

        /// <summary>
        /// Unlike the activity variant, fields whose type has a KnownField are always dropped, and
        /// with any filter value other than FieldsFlaggedForExport no further filter is applied.
        /// </summary>
        IEnumerable<ts_DataProductionFieldData> GetProductionFieldData(IList<ts_DataProduction> productions, ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionFieldTypes)
            {
                return Enumerable.Empty<ts_DataProductionFieldData>();
            }

            IEnumerable<ts_DataProductionFieldData> fieldData = productions
                .SelectMany(p => p.ProductionFields).Where(n => !n.ProductionFieldType.KnownField.HasValue);

            if (dataSettings.ProductionFieldTypesExportFilter == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
            {
                fieldData = fieldData.Where(f => f.ProductionFieldType.IsExportable);
            }

            return fieldData;
        }

        /// <summary>
        /// Empties a folder depth-first. Read-only flags are cleared before each delete, and each
        /// subfolder is emptied before it is deleted, because DirectoryInfo.Delete() without the
        /// recursive argument fails on a non-empty folder.
        /// </summary>
        static void ClearDirectory(DirectoryInfo directory)
        {
            foreach (var file in directory.GetFiles())
            {
                file.IsReadOnly = false;
                file.Delete();
            }

            foreach (var subDirectory in directory.GetDirectories())
            {
                ClearDirectory(subDirectory);
                subDirectory.Delete();
            }

        }

        /// <summary>
        /// Deletes the folder and everything in it when it exists, and does nothing when it does
        /// not. Refresh updates the cached Exists state of the DirectoryInfo after the delete.
        /// </summary>
        public void CleanUpAttachments(string targetDirectoryPath)
        {
            var d = new DirectoryInfo(targetDirectoryPath);

            if (d.Exists)
            {
                ClearDirectory(d);

                d.Delete();
                d.Refresh();
            }
        }

        /// <summary>
        /// Returns before creating the folder when the service is not configured or there is
        /// nothing to write. An attachment whose data cannot be read is skipped without an error.
        /// The file name is the attachment Id plus the original extension: Id 42 with "poster.JPG"
        /// becomes "42.JPG".
        /// </summary>
        void WriteAttachments(IEnumerable<IDataClassAttachment> attachments, int numAttachments, string targetDirectoryPath, List<string> exportedFiles)
        {
            if (!m_productionAttachmentToolsService.IsConfigured() || numAttachments == 0)
            {
                return;
            }

            var targetDirectory = new DirectoryInfo(targetDirectoryPath);
            // Create does nothing when the folder already exists.
            targetDirectory.Create();

            foreach (var attachment in attachments)
            {
                var result = m_productionAttachmentToolsService.GetAttachmentData(attachment);

                if (result.Success)
                {
                    var fileName = attachment.Id.ToString() + Path.GetExtension(attachment.OriginalFileName);
                    var filePath = Path.Combine(targetDirectoryPath, fileName);

                    using (var attachmentStream = result.ReturnValue)
                    {
                        // File.OpenWrite does not truncate an existing file. CleanUpAttachments
                        // has removed the folder earlier in DoExport, so each name is written
                        // fresh.
                        using (var output = File.OpenWrite(filePath))
                        {
                            attachmentStream.CopyTo(output);

                            exportedFiles.Add(filePath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives an empty sequence when attachments are disabled, the service is not configured, or
        /// listing fails. Otherwise only attachments flagged IsImage are kept.
        /// </summary>
        IEnumerable<IProductionDataClassAttachment> GetProductionAttachments(IList<ts_DataProduction> productions,
            ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionAttachments || !m_productionAttachmentToolsService.IsConfigured())
            {
                return Enumerable.Empty<IProductionDataClassAttachment>();
            }

            var result = m_productionAttachmentToolsService.GetAttachments(productions);

            if (!result.Success)
            {
                return Enumerable.Empty<IProductionDataClassAttachment>();
            }

            return result.ReturnValue.Where(a => a.IsImage);
        }

        /// <summary>
        /// Overwrites the file. Optional filter lines are written only when their option is on, so
        /// a missing line means the option was off.
        /// </summary>
        void WriteExportSettingsFile(IPlanExport settings, CsvExportSettings csvExportSettings, string file, Encoding encoding)
        {
            using (var w = new StreamWriter(file, false, encoding))
            {
                // The entry assembly may give no version information, and "N/A" is printed then.
                var version = ProgramInformation.FromEntryAssembly();

                // General
                w.WriteLine("Exported by Jalbeno v{0}, Provider {1}.{2}", version?.GetVersionString() ?? "N/A", FullName, Revision);
                // The "s" format gives a sortable local time such as 2024-03-01T14:05:00.
                w.WriteLine("Created on {0:s} by {1}", DateTime.Now, ts_evt.Security.User.FullUserName);

                w.WriteLine(new string('-', 30));

                // Activities Export
                w.WriteLine("ActivitiesExportPeriod: {0}", settings.ExportPeriod.ToString("yyyy-MM-dd"));
                // The boolean is written in lower case, "true" or "false".
                w.WriteLine("WithCast: {0}", settings.ExportCastData.ToString(CultureInfo.InvariantCulture).ToLower());

                if (settings.ExportCastData)
                {
                    w.WriteLine("CastExportPeriod: {0}", settings.CastExportPeriod.ToString("yyyy-MM-dd"));
                    // A null understudy limit is written as "No limit".
                    w.WriteLine("UpToUnderstudyPosition: {0}", csvExportSettings.FilterSettings.UpToUnderstudyPosition?.ToString() ?? "No limit");
                }

                if (csvExportSettings.FilterSettings.UseStagesFilter)
                {
                    // Each stage name is written together with its LocationId via AddWithBrackets.
                    w.WriteLine("Stages: {0}", TreeViewHelper.GetStagesByNames(csvExportSettings.FilterSettings.Stages).JoinToString(", ", s => s.Name.AddWithBrackets(s.LocationId.ToString())));
                }

                if (csvExportSettings.FilterSettings.UseActivityStatusFilter)
                {
                    // The "D" format writes the Status enum as its number, not its name.
                    w.WriteLine("ActivityStatuses: {0}", TreeViewHelper.GetActivityStatusByNames(csvExportSettings.FilterSettings.ActivityStatusNames).JoinToString(", ", s => s.Name.AddWithBrackets($"{s.ActivityStatusId} / type {s.Status:D}")));
                }
                if (csvExportSettings.FilterSettings.UseActivityCategoriesFilter)
                {
                    w.WriteLine("ActivityCategories: {0}", TreeViewHelper.GetActivityTypesCaptions(csvExportSettings.FilterSettings.ActivityCategories));
                }
                if (csvExportSettings.FilterSettings.UseOwnerGroupsFilter)
                {
                    w.WriteLine("OwnerGroups: {0}", ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(csvExportSettings.FilterSettings.OwnerGroups).JoinToString(", ", g => g.Name.AddWithBrackets(g.OwnerGroupId.ToString())));
                }
                if (csvExportSettings.FilterSettings.UseRoleOwnerGroupsFilter)
                {
                    w.WriteLine("CastOwnerGroups: {0}", ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(csvExportSettings.FilterSettings.RoleOwnerGroups).JoinToString(", ", g => g.Name.AddWithBrackets(g.OwnerGroupId.ToString())));
                }

                if (csvExportSettings.FilterSettings.EvaluateActivityNotInPress)
                {
                    w.WriteLine("EvaluateActivityNotInPress: true");
                }
                if (csvExportSettings.FilterSettings.EvaluateActivityPublishInSale)
                {
                    w.WriteLine("EvaluateActivityPublishInSale: true");
                }
                if (csvExportSettings.FilterSettings.EvaluateActivityPublishInWeb)
                {
                    w.WriteLine("EvaluateActivityPublishInWeb: true");
                }

                if (csvExportSettings.FilterSettings.EvaluateProductionPublishCast)
                {
                    w.WriteLine("EvaluateProductionPublishCast: true");
                }
                if (csvExportSettings.FilterSettings.EvaluateProductionPublishInWeb)
                {
                    w.WriteLine("EvaluateProductionPublishInWeb: true");
                }
                if (csvExportSettings.DataSettings.ExportProductionAttachments)
                {
                    w.WriteLine("ExportProductionAttachments: true");
                }

                // Reads the cached data settings, which DoExport set from the same
                // csvExportSettings.
                w.WriteLine("ValueSeparator: {0}", m_exportDataSettings.ValueSeparator);
            }
        }

        /// <summary>
        /// A cost unit is kept when any of its productions is exported. With exported ids {1, 2}, a
        /// unit linked to {2, 9} is kept and one linked to {9} is not. The HashSet makes each
        /// lookup cheap.
        /// </summary>
        IEnumerable<ts_DataCostUnit> GetCostUnits(IEnumerable<ts_DataProduction> productions)
        {
            var productionIdsLookup = productions.Select(p => p.ProductionId).ToHashSet();

            return ts_evt.DataCache.GetMasterDataList<ts_DataCostUnit_C, ts_DataCostUnit>().Where(c =>
                productionIdsLookup.Overlaps(c.Productions.Select(n => n.ProductionId)));
        }

        /// <summary>
        /// Owner groups loaded with the true argument make up the module group list.
        /// </summary>
        IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
        {
            return  new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
        }

        /// <summary>
        /// Keeps only the production-season entries whose season is among the exported seasons. The
        /// result is lazy and is evaluated again each time it is enumerated.
        /// </summary>
        static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
        {
            var idLookUp = seasons.Select(n => n.SeasonId).ToHashSet();
            return productions.SelectMany(n => n.ProductionSeasons.Where(n3 => idLookUp.Contains(n3.SeasonId)));
        }

        /// <summary>
        /// Materializes the data, writes the header, then one record per item, and replaces any
        /// existing file. Progress is reported as 0 of n, then once per row; for 3 items the calls
        /// are (0,3), (1,3), (2,3), (3,3). Empty data gives a header-only file.
        /// </summary>
        void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile, Encoding encoding) where TBuilder : CsvDataBuilder<TData>
        {
            var collectedData = data.ToList();
            var count = collectedData.Count;

            int index = 0;

            ReportProgress(index, count);

            using (var output = new StreamWriter(targetFile, false, encoding))
            using (var csvWriter = new CsvWriter(output) { ValueSeparator = m_exportDataSettings.ValueSeparator, ForceDelimit = !m_exportDataSettings.UseNoQuotes})
            {
                csvWriter.WriteRecord(dataBuilder.GetHeader());

                foreach (TData item in collectedData)
                {
                    ReportProgress(++index, count);
                    csvWriter.WriteRecord(dataBuilder.GetData(item));
                }
            }
        }

        /// <summary>
        /// An empty id list returns an empty list without running a query. Otherwise the ids are
        /// joined into a comma-separated filter string and the persons are loaded with address
        /// types, person fields and cast stage types.
        /// </summary>
        static IList<ts_DataPerson> GetPersons(int[] personIds)
        {
            if (personIds.Length == 0)
            {
                return new List<ts_DataPerson>();
            }

            var personIdFilter = personIds.JoinToString(",", p=> p.ToString(), JoinToStringOptions.FilterNullEmptyWhitespace);

            return new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter(personIdFilter)
            {
                PreLoading = PersonPreload.AdrTypes | PersonPreload.PersonFields | PersonPreload.CastStageTypes
            });
        }

        /// <summary>
        /// Union removes duplicate ids and keeps first-seen order: cast persons come first, then
        /// basic-cast, contract and publish-field persons. Casts [7, 3] and basic casts [3, 8] give
        /// [7, 3, 8].
        /// </summary>
        static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts, IEnumerable<ts_DataBasicCast> basicCasts, List<ts_DataContract> bjbContracts, IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
        {
            var bjbContractIds = bjbContracts.Select(contract => contract.PersonId);
            var castIds = casts.Select(cast => cast.Person.PersonId);
            var basicCastsIds = basicCasts.Select(cast => cast.Person.PersonId);

            return castIds.Union(basicCastsIds).Union(bjbContractIds).Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
        }

        /// <summary>
        /// Seasons overlapping the period. The same call is repeated inside GetProductionsData.
        /// </summary>
        static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
        {
            return ts_DataSeason_C.GetOverlappingSeasons(period);
        }

        /// <summary>
        /// Queries the productions of the overlapping seasons, including inactive ones and those
        /// flagged by WithJoker. NoRehearsalSeason is true unless the category filter is on and
        /// selects at least one non-public category. The four Load calls run once on the whole
        /// collection before DoExport reads from it.
        /// </summary>
        static ts_DataProduction_C GetProductionsData(Zeitraum period, ExtendedFilterSettings extendedFilterSettings)
        {
            var seasons = ts_DataSeason_C.GetOverlappingSeasons(period);

            // FilterByPublishInWeb follows the EvaluateProductionPublishInWeb option of the
            // extended filter.
            var productions = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter
            {
                Seasons = seasons,
                WithInactive = true,
                NoRehearsalSeason = !extendedFilterSettings.UseActivityCategoriesFilter ||
                                    !TreeViewHelper.GetAuffTypesByNames(extendedFilterSettings.ActivityCategories).Any(n => !n.IsPublic),
                FilterByPublishInWeb = extendedFilterSettings.EvaluateProductionPublishInWeb,
                WithJoker = true
            });


            productions.LoadStueckeDetails();
            productions.LoadSeasons();
            productions.LoadCostUnits();
            productions.LoadTimeFlows();


            return productions;
        }

        /// <summary>
        /// Starts from a fixed set of base categories and preloads, and leaves out locked
        /// activities. The extended filter settings are applied after the initializer, so any field
        /// they set replaces the value given here.
        /// </summary>
        static ts_DataActivity_C GetActivityData(Zeitraum period, ExtendedFilterSettings extendedSettings)
        {
            var activityFilter = new ActivityFilter(period)
            {
                BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Probe | ts_DataActivityType_C.ts_BaseCategorys.SpielTanz | ts_DataActivityType_C.ts_BaseCategorys.Auff |
                                 ts_DataActivityType_C.ts_BaseCategorys.Konzert | ts_DataActivityType_C.ts_BaseCategorys.Gastspiel |
                                 ts_DataActivityType_C.ts_BaseCategorys.AuffVerkauf | ts_DataActivityType_C.ts_BaseCategorys.BetreutAnwesend |
                                 ts_DataActivityType_C.ts_BaseCategorys.Foyer,
                WithLocked = false,
                Preload = ActivityFilter.PreLoading.Stage | ActivityFilter.PreLoading.Type |
                          ActivityFilter.PreLoading.Production |
                          ActivityFilter.PreLoading.Subscription |
                          ActivityFilter.PreLoading.AuffDetails |
                          ActivityFilter.PreLoading.Locks |
                          ActivityFilter.PreLoading.PressText,
            };


            // Apply values from new ExtendedFilter
            ExportSettingsHelper.ApplyExtendedFilterSettingsToActivityFilter(activityFilter, extendedSettings);


            // The activities are loaded from the connection with the combined filter.
            return new ts_DataActivity_C(ts_evt.aktConnection, activityFilter);
        }
    }
}
