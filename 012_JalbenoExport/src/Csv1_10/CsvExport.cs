/*
 * Writes a fixed set of CSV files about seasons, productions, activities, casts, persons and
 * related master data into one target directory, then an exportSettings.txt and a metaData.xml
 * that describes every CSV it wrote. DoExport runs all steps in a fixed order: seasons,
 * productions and activities are loaded first, and most later files are derived from those
 * collections, so reordering steps breaks the data flow (for example, person ids are collected
 * from casts, basic casts and contracts). Every CSV goes through WriteDataToFile, which turns
 * items into rows with a builder and reads the separator and quoting options from
 * m_exportDataSettings. DoExport sets that field before the first file is written. Filter and data
 * settings are stored on the export object and read back with a fallback to defaults. The optional
 * attachment and field-data sections either write their files or delete the ones left by an
 * earlier run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Csv2_0;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.Csv1_10
{
    /// <summary>
    /// The three settings pages are referenced by assembly-qualified type-name strings; the second
    /// and third attributes pass an additional number (10 and 20).
    /// </summary>
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms")]
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedFilterSettingsPage, TS_Export.Forms", 10)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ExportDataSettingsPage, TS_Export.Forms", 20)]
    public class CsvExport : Jalbeno.Export.Csv.CsvActivityExportBase
    {
        /// <summary>
        /// Set once in the constructor. Attachments are listed and downloaded only after
        /// IsConfigured() returns true.
        /// </summary>
        private readonly IProductionAttachmentToolsService m_productionAttachmentToolsService;
        /// <summary>
        /// Starts as null. LoadExportDataSettings and DoExport assign it, and WriteDataToFile and
        /// WriteExportSettingsFile dereference it for ValueSeparator and UseNoQuotes, so those
        /// writers throw a NullReferenceException if they run before either assignment.
        /// </summary>
        private ExportDataSettings m_exportDataSettings;

        public override string Version => "1.10";

        /// <summary>
        /// Revision is written into the exportSettings.txt header after FullName, separated by a
        /// dot.
        /// </summary>
        public override string Revision => "9";

        public override bool SupportsUtf8 => true;

        /// <summary>
        /// DoExport honours settings.ExportCastData: when it is false, the casts, basic casts and
        /// contracts lists are empty, and their CSV files contain only a header row.
        /// </summary>
        public override bool SupportsDisablingCastDataExport => true;

        /// <summary>
        /// These two flags match the two optional sections at the end of DoExport, which are
        /// controlled by ExportProductionAttachments and ExportProductionFieldTypes.
        /// </summary>
        public override ExportDataFilters SupportedDataFilters => ExportDataFilters.ProductionAttachments | ExportDataFilters.ProductionFieldTypes;

        /// <summary>
        /// This is a read-modify-write, so any DataSettings already stored on the export are kept.
        /// If nothing is stored yet, the defaults from GetNewExportSettings are used as the base.
        /// </summary>
        public override void SaveExtendedFilterSettings(ts_DataPlanExport export, ExtendedFilterSettings filterSettings)
        {
            var settings = export.GetCsvExportSettings() ?? GetNewExportSettings();
            settings.FilterSettings = filterSettings;
            export.SetCsvExportSettingsSettings(settings);
        }

        /// <summary>
        /// This mirrors SaveExtendedFilterSettings: only DataSettings is replaced, and the stored
        /// FilterSettings survive unchanged.
        /// </summary>
        public override void SaveExportDataSettings(ts_DataPlanExport export, ExportDataSettings dataSettings)
        {
            var settings = export.GetCsvExportSettings() ?? GetNewExportSettings();
            settings.DataSettings = dataSettings;
            export.SetCsvExportSettingsSettings(settings);
        }
        /// <summary>
        /// When nothing is stored, the defaults are returned without being saved back, so the
        /// default understudy limit appears until the user saves.
        /// </summary>
        public override ExtendedFilterSettings LoadExtendedFilterSettings(ts_DataPlanExport export)
        {
            var exportSettings = export.GetCsvExportSettings() ?? GetNewExportSettings();
            return exportSettings.FilterSettings;
        }

        /// <summary>
        ///     creates new export settings with pre initialized 4th play cast position
        /// </summary>
        private static CsvExportSettings GetNewExportSettings()
        {
            // The nested initializer "FilterSettings = { ... }" does not create a new object. It
            // sets UpToUnderstudyPosition on the FilterSettings instance that the
            // CsvExportSettings constructor must already have created; if that property were null
            // here, this line would throw.
            return new CsvExportSettings
            {
                FilterSettings =
                {
                    UpToUnderstudyPosition = KnownUnderstudyPositions.FourthBasicCast
                }
            };
        }

        /// <summary>
        /// Besides returning the data settings, this caches them in m_exportDataSettings, so writer
        /// helpers called later see the same separator and quoting options.
        /// </summary>
        public override ExportDataSettings LoadExportDataSettings(ts_DataPlanExport export)
        {
            var exportSettings = export.GetCsvExportSettings() ?? GetNewExportSettings();
            m_exportDataSettings = exportSettings.DataSettings;
            return exportSettings.DataSettings;
        }

        public CsvExport(IProductionAttachmentToolsService productionAttachmentToolsService)
        {
            m_productionAttachmentToolsService = productionAttachmentToolsService;
        }

        public override ExportResult DoExport(IPlanExport settings)
        {
            // The encoding is chosen by the helper from the export settings and this provider,
            // which declares SupportsUtf8. metaData.xml ignores this value and is always written
            // as UTF-8.
            var fileEncoding = ExportHelper.GetFileEncoding(settings, this);
            var exportedFiles = new List<string>();
            var targetDirectory = settings.GetResolvedExportPath();
            // The directory is created when missing. Existing CSV files in it are later
            // overwritten, because every StreamWriter here is opened with append set to false.
            if (!Directory.Exists(targetDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
            }
            // The same fallback as the Load methods. The next line must run before the first
            // WriteDataToFile call, because the writer reads its separator and quoting options
            // from the field.
            var exportSettings = settings.GetCsvExportSettings() ?? GetNewExportSettings();
            m_exportDataSettings = exportSettings.DataSettings;
            var metaDataDefinitions = new List<CsvFile>();
            // These six cultures are passed to every builder's GetMetaData call, so metaData.xml
            // carries column descriptions for each of them. They do not affect the CSV contents.
            var availableCultures = new[]
            {
                new CultureInfo("de"),
                new CultureInfo("en"),
                new CultureInfo("fi"),
                new CultureInfo("fr"),
                new CultureInfo("nl"),
                new CultureInfo("cs")
            };
            var activityPeriod = settings.ExportPeriod;
            // ToList materializes the seasons once, because the list is reused for season
            // productions, season subscriptions, casts and basic casts.
            var seasonData = GetSeasonsData(activityPeriod).ToList();
            string targetFile = Path.Combine(targetDirectory, "seasons.csv");
            WriteDataToFile(seasonData, new SeasonDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            // A second builder instance is created only to get the metadata. Entries are appended
            // in the same order the files are written, which is the order they appear in
            // metaData.xml.
            metaDataDefinitions.Add(((SeasonDataBuilder)new SeasonDataBuilder()).GetMetaData(availableCultures));
            // The production collection is reused by the time flow, parts, season production,
            // role, basic cast, cost unit, attachment and field-data steps.
            ts_DataProduction_C productionData = GetProductionsData(activityPeriod, exportSettings.FilterSettings);
            targetFile = Path.Combine(targetDirectory, "productions.csv");
            WriteDataToFile(productionData, new ProductionDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((ProductionDataBuilder)new ProductionDataBuilder()).GetMetaData(availableCultures));
            // Time flows that carry a ChildProductionId are dropped, so only each production's own
            // flows are written.
            IEnumerable<ts_DataProductionTimeFlow> timeFlowData = productionData.SelectMany(p => p.ProductionTimeFlows)
                .Where(n => !n.ChildProductionId.HasValue);
            // Unless ExportTimeFlowDurationAlways is set, a production's time flows are exported
            // only when its PublicEndTime flag is true. For example, a production with that flag
            // false contributes no rows to productiontimeflows.csv.
            if (!exportSettings.DataSettings.ExportTimeFlowDurationAlways)
            {
                timeFlowData = timeFlowData.Where(n => n.Production.PublicEndTime);
            }
            targetFile = Path.Combine(targetDirectory, "productiontimeflows.csv");
            WriteDataToFile(timeFlowData, new ProductionTimeFlowDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((ProductionTimeFlowDataBuilder)new ProductionTimeFlowDataBuilder()).GetMetaData(availableCultures));
            // The OrderBy sits inside the SelectMany lambda, so parts are sorted by
            // ParentProductionId within each production, not across the whole file. Entries marked
            // IsItself are excluded.
            IEnumerable<ProductionChild> productionPartsData = productionData.SelectMany(p => p.ProductionParts.Where(n => !n.IsItself).OrderBy(n => n.ParentProductionId));
            targetFile = Path.Combine(targetDirectory, "productionparts.csv");
            WriteDataToFile(productionPartsData, new ProductionPartDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((ProductionPartDataBuilder)new ProductionPartDataBuilder()).GetMetaData(availableCultures));
            // The activities are filtered by the export period plus the extended filter settings
            // (see GetActivityData). Press releases, subscriptions, price groups, stages and casts
            // are all derived from them.
            ts_DataActivity_C activityData = GetActivityData(activityPeriod, exportSettings.FilterSettings);

            targetFile = Path.Combine(targetDirectory, "activities.csv");
            WriteDataToFile(activityData, new ActivityDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((ActivityDataBuilder)new ActivityDataBuilder()).GetMetaData(availableCultures));

            targetFile = Path.Combine(targetDirectory, "pressreleases.csv");
            // Each activity's Pressetext is kept only when it is not flagged NotInPress and is not
            // empty, so an activity produces at most one press release row.
            var pressReleaseData = activityData.Select(activity => new
                {
                    activity,
                    pressText = activity.Pressetext
                })
                .Where(a => !a.pressText.NotInPress && !a.pressText.IsEmpty()).Select(a => a.pressText);
            WriteDataToFile(pressReleaseData, new PressReleasesDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((PressReleasesDataBuilder)new PressReleasesDataBuilder()).GetMetaData(availableCultures));

            targetFile = Path.Combine(targetDirectory, "activitysubscriptions.csv");
            // Subscriptions of all activities are flattened into one list. An activity without
            // subscriptions contributes nothing.
            IEnumerable<ts_DataActivitySubscription> activitySubscriptionData = activityData.SelectMany(activity => activity.Subscriptions, (activity, subscription) => subscription);
            WriteDataToFile(activitySubscriptionData, new ActivitySubscriptionDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((ActivitySubscriptionDataBuilder)new ActivitySubscriptionDataBuilder()).GetMetaData(availableCultures));

            IEnumerable<ts_DataProductionInSeason> seasonProductionData = GetSeasonProductions(productionData, seasonData);
            targetFile = Path.Combine(targetDirectory, "seasonproductions.csv");
            WriteDataToFile(seasonProductionData, new SeasonProductionDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((SeasonProductionDataBuilder)new SeasonProductionDataBuilder()).GetMetaData(availableCultures));

            // Price group ids come from activities whose AuffDetails has a PriceCategoryId and
            // from season productions with a PriceId. Union removes duplicates, so id 5 found in
            // both sources is requested once.
            ts_DataPriceCategory_C priceGroupsData = new ts_DataPriceCategory_C(ts_evt.aktConnection,
                activityData.Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId != null)
                    .Select(n => n.AuffDetails.PriceCategoryId.Value)
                    .Union(seasonProductionData.Where(n => n.PriceId != null)
                        .Select(n => n.PriceId.Value)));
            targetFile = Path.Combine(targetDirectory, "pricegroups.csv");
            WriteDataToFile(priceGroupsData, new PriceGroupsDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((PriceGroupsDataBuilder)new PriceGroupsDataBuilder()).GetMetaData(availableCultures));

            // HasFlag is true whenever the Production bit is set, so genres that combine
            // Production with other work types are exported too.
            IEnumerable<ts_DataGenre> genresData = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>().Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Production));
            targetFile = Path.Combine(targetDirectory, "genres.csv");
            WriteDataToFile(genresData, new GenreDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((GenreDataBuilder)new GenreDataBuilder()).GetMetaData(availableCultures));

            var branchesData = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
            targetFile = Path.Combine(targetDirectory, "branches.csv");
            WriteDataToFile(branchesData, new BranchDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((BranchDataBuilder)new BranchDataBuilder()).GetMetaData(availableCultures));

            // Without the stage filter, only the distinct stages actually used by exported
            // activities are written. With the filter, all configured stages are resolved by name,
            // even those that no exported activity uses.
            IEnumerable<ts_DataLocation> stagesData = !exportSettings.FilterSettings.UseStagesFilter ? activityData.Select(n => n.Stage).Distinct() : TreeViewHelper.GetStagesByNames(exportSettings.FilterSettings.Stages, false, false);
            targetFile = Path.Combine(targetDirectory, "stages.csv");
            WriteDataToFile(stagesData, new StageDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((StageDataBuilder)new StageDataBuilder()).GetMetaData(availableCultures));

            var seasonSubscriptionData = new ts_DataSubscription_C(ts_evt.aktConnection, seasonData);
            targetFile = Path.Combine(targetDirectory, "seasonsubscriptions.csv");
            WriteDataToFile(seasonSubscriptionData, new SeasonSubscriptionsDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((SeasonSubscriptionsDataBuilder)new SeasonSubscriptionsDataBuilder()).GetMetaData(availableCultures));

            // Each subscription type appears once, however many season subscriptions refer to it.
            IEnumerable<ts_DataSubscriptionType> subscriptionTypesData = seasonSubscriptionData.Select(n => n.SubscriptionMain).Distinct();
            targetFile = Path.Combine(targetDirectory, "subscriptions.csv");
            WriteDataToFile(subscriptionTypesData, new SubscriptionsDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((SubscriptionsDataBuilder)new SubscriptionsDataBuilder()).GetMetaData(availableCultures));

            targetFile = Path.Combine(targetDirectory, "roles.csv");
            // When the role owner group filter is off, null is passed to GetRoles instead of a
            // list.
            List<ts_DataOwnerGroup> filtersRoleOwnerGroups = exportSettings.FilterSettings.UseRoleOwnerGroupsFilter ? ts_evt.DataCache
                .GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(exportSettings.FilterSettings.RoleOwnerGroups).ToList() : null;
            // The roles list is shared with the cast and basic cast steps, which receive it as
            // input.
            IList<ts_DataRole> rolesData = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productionData, filtersRoleOwnerGroups);

            WriteDataToFile(rolesData, new RoleDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((RoleDataBuilder)new RoleDataBuilder()).GetMetaData(availableCultures));

            targetFile = Path.Combine(targetDirectory, "casts.csv");
            // Casts are built only from activities dated inside CastExportPeriod. When
            // EvaluateProductionPublishCast is on, an activity also needs its production's
            // WebPublishSoli flag. When cast export is off, an empty list still produces a
            // header-only casts.csv.
            IList<CastOrProductionTeamExportModel> castsData = settings.ExportCastData ? CastOrProductionTeamExportModel.GetCast(
                                                                         ts_evt.aktConnection,
                                                                         activityData.Where(n => settings.CastExportPeriod.ContainsDate(n.Date)
                                                                                                 && (!exportSettings.FilterSettings.EvaluateProductionPublishCast || n.Production.WebPublishSoli))
                                                                                     .ToList(), rolesData, seasonData)
                                                                     : new List<CastOrProductionTeamExportModel>(0);
            WriteDataToFile(castsData, new CastDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((CastDataBuilder)new CastDataBuilder()).GetMetaData(availableCultures));

            IEnumerable<ts_DataRoleType> roleCategoryData = new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
            targetFile = Path.Combine(targetDirectory, "rolecategories.csv");
            WriteDataToFile(roleCategoryData, new RoleCategoryDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((RoleCategoryDataBuilder)new RoleCategoryDataBuilder()).GetMetaData(availableCultures));

            IEnumerable<ts_DataActivityType> activityCategoryData = exportSettings.FilterSettings.UseActivityCategoriesFilter ? TreeViewHelper.GetAuffTypesByNames(exportSettings.FilterSettings.ActivityCategories, false, false) : ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(a => a.IsPublic);
            targetFile = Path.Combine(targetDirectory, "activitycategories.csv");
            WriteDataToFile(activityCategoryData, new ActivityCategoryDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((ActivityCategoryDataBuilder)new ActivityCategoryDataBuilder()).GetMetaData(availableCultures));

            var contactCategoryData = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
            targetFile = Path.Combine(targetDirectory, "contactcategories.csv");
            WriteDataToFile(contactCategoryData, new ContactCategoriesDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((ContactCategoriesDataBuilder)new ContactCategoriesDataBuilder()).GetMetaData(availableCultures));

            targetFile = Path.Combine(targetDirectory, "basiccasts.csv");
            IList<ts_DataBasicCast> basicCastData;
            if (settings.ExportCastData)
            {
                // The query filter already limits basic casts to published entries of the given
                // roles and seasons, up to the configured understudy position. When publish-cast
                // evaluation is on, it also limits them to productions publishing soli or team.
                var basicCastFilter = new BasicCastFilter
                {
                    Roles = rolesData,
                    Seasons = seasonData,
                    OnlyPublished = true,
                    Productions = exportSettings.FilterSettings.EvaluateProductionPublishCast ? productionData.Where(n => n.WebPublishSoli || n.WebPublishTeam) : null,
                    UpToUnderstudyPosition = exportSettings.FilterSettings.UpToUnderstudyPosition
                };
                basicCastData = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter);
                if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
                {
                    // Because && binds tighter than ||, a row survives if it is a non-soli role of
                    // a production publishing its team, or a soli role of a production publishing
                    // soli. For example, with WebPublishTeam true and WebPublishSoli false, only
                    // non-soli roles remain.
                    basicCastData = basicCastData.Where(b => b.Role.Production.WebPublishTeam && !b.Role.RoleType.IsSoli || b.Role.Production.WebPublishSoli && b.Role.RoleType.IsSoli).ToList();
                }
            }
            else
            {
                basicCastData = new List<ts_DataBasicCast>(0);
            }
            // Basic casts are grouped by role and season, and each BasicCastsByRoleGroupPosition
            // entry of every group becomes one CSV row.
            IEnumerable<BasicCastsByRole> basicCastExportData = BasicCastsByRole.GetRoleCasts(basicCastData, seasonData);
            WriteDataToFile(basicCastExportData.SelectMany(n => n.BasicCastsByRoleGroupPosition), new BasicCastDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((BasicCastDataBuilder)new BasicCastDataBuilder()).GetMetaData(availableCultures));

            targetFile = Path.Combine(targetDirectory, "bjbdepartments.csv");
            // The four master data lists below are written in full from the cache, with no period
            // or production filter.
            var bjbDepartmentData = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
            WriteDataToFile(bjbDepartmentData, new BuehnenJahrbuchDepartmentDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((BuehnenJahrbuchDepartmentDataBuilder)new BuehnenJahrbuchDepartmentDataBuilder()).GetMetaData(availableCultures));

            targetFile = Path.Combine(targetDirectory, "bjbsubdevisions.csv");
            var bjbSubDivisionsData = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
            WriteDataToFile(bjbSubDivisionsData, new BuehnenJahrbuchSubdivisionDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((BuehnenJahrbuchSubdivisionDataBuilder)new BuehnenJahrbuchSubdivisionDataBuilder()).GetMetaData(availableCultures));

            targetFile = Path.Combine(targetDirectory, "bjbfunctions.csv");
            var bjbFunctionsData = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
            WriteDataToFile(bjbFunctionsData, new BuehnenJahrbuchFunctionDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((BuehnenJahrbuchFunctionDataBuilder)new BuehnenJahrbuchFunctionDataBuilder()).GetMetaData(availableCultures));

            targetFile = Path.Combine(targetDirectory, "bjbforms.csv");
            var bjbFormsData = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>();
            WriteDataToFile(bjbFormsData, new BuehnenJahrbuchFormDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((BuehnenJahrbuchFormDataBuilder)new BuehnenJahrbuchFormDataBuilder()).GetMetaData(availableCultures));

            // persons
            List<ts_DataContract> bjbContractsData = settings.ExportCastData
                ? new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter
                {
                    Period = activityPeriod,
                    CompanyOrPerson = PersonFilter.CompanyPerson.Person,
                    ActiveInactiveFilter = FilterActiveInactivePersons.All
                }).Where(c => c.BJBAufgabeNr.HasValue).ToList() : new List<ts_DataContract>(0);
            targetFile = Path.Combine(targetDirectory, "bjbpersonsfunctions.csv");
            WriteDataToFile(bjbContractsData, new BuehnenJahrbuchPersonsFunctionsDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((BuehnenJahrbuchPersonsFunctionsDataBuilder)new BuehnenJahrbuchPersonsFunctionsDataBuilder()).GetMetaData(availableCultures));

            // Persons with data in the publish field are added regardless of ExportCastData, so
            // persons.csv can contain rows even when no cast data is exported.
            var webPublishedPersons = new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());
            // The ids from all four sources are unioned, so a person who appears in casts and in a
            // contract is loaded and written once.
            int[] personIds = GetPersonIds(castsData, basicCastData, bjbContractsData, webPublishedPersons);
            IList<ts_DataPerson> personsData = GetPersons(personIds);
            targetFile = Path.Combine(targetDirectory, "persons.csv");
            WriteDataToFile(personsData, new PersonDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((PersonDataBuilder)new PersonDataBuilder()).GetMetaData(availableCultures));

            // stock state
            IEnumerable<ts_DataSaleState> saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
            targetFile = Path.Combine(targetDirectory, "salestates.csv");
            WriteDataToFile(saleStates, new SaleStateDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((SaleStateDataBuilder)new SaleStateDataBuilder()).GetMetaData(availableCultures));

            // seatingplans
            IEnumerable<ts_DataSeatingPlan> seatingPlans = ts_evt.DataCache.GetMasterDataList<ts_DataSeatingPlan_C, ts_DataSeatingPlan>();
            targetFile = Path.Combine(targetDirectory, "seatingplans.csv");
            WriteDataToFile(seatingPlans, new SeatingPlansDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((SeatingPlansDataBuilder)new SeatingPlansDataBuilder()).GetMetaData(availableCultures));

            // seatinggroups
            IEnumerable<ts_DataSeatGroup> seatGroups = ts_evt.DataCache.GetMasterDataList<ts_DataSeatGroup_C, ts_DataSeatGroup>();
            targetFile = Path.Combine(targetDirectory, "seatinggroups.csv");
            WriteDataToFile(seatGroups, new SeatingGroupsDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((SeatingGroupsDataBuilder)new SeatingGroupsDataBuilder()).GetMetaData(availableCultures));

            // ticket prices
            var ticketPrices = new ts_DataTicketPrice_C(ts_evt.aktConnection);
            targetFile = Path.Combine(targetDirectory, "ticketprices.csv");
            WriteDataToFile(ticketPrices, new TicketPricesDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((TicketPricesDataBuilder)new TicketPricesDataBuilder()).GetMetaData(availableCultures));

            //cost units
            IEnumerable<ts_DataCostUnit> costUnits = GetCostUnits(productionData);
            targetFile = Path.Combine(targetDirectory, "costunits.csv");
            WriteDataToFile(costUnits, new CostUnitDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((CostUnitDataBuilder)new CostUnitDataBuilder()).GetMetaData(availableCultures));

            //module groups
            IEnumerable<ts_DataOwnerGroup> moduleGroups = GetModuleGroups();
            targetFile = Path.Combine(targetDirectory, "modulegroups.csv");
            WriteDataToFile(moduleGroups, new ModuleGroupDataBuilder(), targetFile, fileEncoding);
            exportedFiles.Add(targetFile);
            metaDataDefinitions.Add(((ModuleGroupDataBuilder)new ModuleGroupDataBuilder()).GetMetaData(availableCultures));

            // attachments
            var attachmentMetaDataFile = Path.Combine(targetDirectory, "productionattachments.csv");
            string attachmentsDirectoryPath = Path.Combine(targetDirectory, "productionattachments");
            // The attachment folder is always wiped first. Files from an earlier run therefore
            // never remain, even when attachment export is now switched off.
            CleanUpAttachments(attachmentsDirectoryPath);
            
            // The attachment CSV is still written with only a header when the service is not
            // configured, because GetProductionAttachments then returns an empty sequence.
            if (exportSettings.DataSettings.ExportProductionAttachments)
            {
                var productionAttachments = GetProductionAttachments(productionData, exportSettings.DataSettings).ToList();
                
                WriteDataToFile(productionAttachments, new ProductionAttachmentDataBuilder(), attachmentMetaDataFile, fileEncoding);
                exportedFiles.Add(attachmentMetaDataFile);
                metaDataDefinitions.Add(((ProductionAttachmentDataBuilder)new ProductionAttachmentDataBuilder()).GetMetaData(availableCultures));

                // The list is already materialized, so its count is passed in and WriteAttachments
                // can skip creating the folder when there is nothing to write.
                WriteAttachments(productionAttachments, productionAttachments.Count, attachmentsDirectoryPath, exportedFiles);
            }
            else
            {
                // Deleting the old metadata CSV keeps the directory consistent with the current
                // settings. Otherwise a stale productionattachments.csv from an earlier run would
                // remain.
                DeleteExistingFile(attachmentMetaDataFile);
            }

            //productionfielddata
            var productionFieldDataMetaDataFile = Path.Combine(targetDirectory, "productionfielddata.csv");
            var activityProductionFieldDataMetaDataFile = Path.Combine(targetDirectory, "activityproductionfielddata.csv");
            var productionFieldTypeMetaDataFile = Path.Combine(targetDirectory, "productionfieldtypes.csv");           
            
            if (exportSettings.DataSettings.ExportProductionFieldTypes)
            {
                var productionFieldData = GetProductionFieldData(productionData, exportSettings.DataSettings).ToList();
                WriteDataToFile(productionFieldData, new ProductionFieldDataBuilder(), productionFieldDataMetaDataFile, fileEncoding);
                exportedFiles.Add(productionFieldDataMetaDataFile);
                metaDataDefinitions.Add(((ProductionFieldDataBuilder) new ProductionFieldDataBuilder()).GetMetaData(
                    availableCultures));

                var activityFieldData = GetActivityFieldData(activityData, exportSettings.DataSettings).ToList();
                WriteDataToFile(activityFieldData, new ActivityProductionFieldDataBuilder(),
                    activityProductionFieldDataMetaDataFile, fileEncoding);
                exportedFiles.Add(activityProductionFieldDataMetaDataFile);
                metaDataDefinitions.Add(((ActivityProductionFieldDataBuilder)new ActivityProductionFieldDataBuilder()).GetMetaData(
                    availableCultures));


                // Union keeps only one occurrence of each field type, so productionfieldtypes.csv
                // has one row per type referenced by either field-data file.
                var productionFieldTypes =
                    productionFieldData.Select(f => f.ProductionFieldType)
                        .Union(activityFieldData.Select(f => f.ProductionFieldType)).Distinct();

                WriteDataToFile(productionFieldTypes, new ProductionFieldTypesDataBuilder(), productionFieldTypeMetaDataFile,
                    fileEncoding);
                exportedFiles.Add(productionFieldTypeMetaDataFile);
                metaDataDefinitions.Add(((ProductionFieldTypesDataBuilder) new ProductionFieldTypesDataBuilder()).GetMetaData(
                    availableCultures));
            }
            else
            {
                // All three field-data files are removed so that none from a previous run outlive
                // a disabled setting.
                DeleteExistingFile(productionFieldDataMetaDataFile);
                DeleteExistingFile(activityProductionFieldDataMetaDataFile);
                DeleteExistingFile(productionFieldTypeMetaDataFile);
            }
            
            //write settings
            targetFile = Path.Combine(targetDirectory, "exportSettings.txt");
            // The settings file is added to the exported files like the CSVs.
            WriteExportSettingsFile(settings, exportSettings, targetFile, fileEncoding);
            exportedFiles.Add(targetFile);

            targetFile = Path.Combine(targetDirectory, "metaData.xml");
            // metaData.xml is always saved in UTF-8, independent of the encoding chosen for the
            // CSV files.
            Framework.Tools.ts_Serialization.SaveObjectToFile(new CsvMetaData { CsvFiles = metaDataDefinitions.ToArray() }, targetFile, System.Text.Encoding.UTF8);
            exportedFiles.Add(targetFile);
            // ExportedFiles lists every written path in write order, including each attachment
            // file, and excludes the files that were deleted.
            return new ExportResult
            {
                ExportedFiles = exportedFiles.ToArray()
            };
        }

        /// <summary>
        /// With FieldsFlaggedForExport, fields whose type IsExportable are kept. In any other
        /// filter mode, only fields whose type has InAllActivityFieldExport are kept. Unlike
        /// production fields, known field types are not excluded here.
        /// </summary>
        private IEnumerable<ts_DataActivityProductionFieldData> GetActivityFieldData(IList<ts_DataActivity> activities, ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionFieldTypes)
            {
                return Enumerable.Empty<ts_DataActivityProductionFieldData>();
            }

            var result = activities.SelectMany(p => p.ActivityProductionFields);
            if (dataSettings.ProductionFieldTypesExportFilter ==
                ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
            {
                result = result.Where(f => f.ProductionFieldType.IsExportable);
            }
            else
            {
                result = result.Where(n => n.ProductionFieldType.InAllActivityFieldExport);
            }
            return result;
        }

        /// <summary>
        /// The read-only attribute is cleared first because FileInfo.Delete throws
        /// UnauthorizedAccessException on read-only files. A missing file is simply ignored.
        /// </summary>
        private void DeleteExistingFile(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            if (fileInfo.Exists)
            {
                fileInfo.IsReadOnly = false;
                fileInfo.Delete();
            }
        }

        /// <summary>
        /// Only fields whose type has no KnownField value are taken. With FieldsFlaggedForExport
        /// they must also be IsExportable; in any other mode, no further filter applies.
        /// </summary>
        private IEnumerable<ts_DataProductionFieldData> GetProductionFieldData(IList<ts_DataProduction> productions, ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionFieldTypes)
            {
                return Enumerable.Empty<ts_DataProductionFieldData>();
            }

            var result = productions.SelectMany(p => p.ProductionFields).Where(n => !n.ProductionFieldType.KnownField.HasValue);
            if (dataSettings.ProductionFieldTypesExportFilter == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
            {
                result = result.Where(f => f.ProductionFieldType.IsExportable);
            }
            return result;
        }

        /// <summary>
        /// The directory is cleared depth-first: files are unlocked and deleted, then each
        /// subdirectory is emptied recursively before it is deleted. The non-recursive
        /// DirectoryInfo.Delete throws on a directory that still has content.
        /// </summary>
        private static void ClearDirectory(DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles())
            {
                file.IsReadOnly = false;
                file.Delete();
            }
            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                ClearDirectory(subDirectory);
                subDirectory.Delete();
            }
        }

        /// <summary>
        /// The folder itself is removed after being emptied, and Refresh updates the cached Exists
        /// state. A folder that does not exist is left alone.
        /// </summary>
        public void CleanUpAttachments(string targetDirectoryPath)
        {
            var directory = new DirectoryInfo(targetDirectoryPath);
            if (directory.Exists)
            {
                ClearDirectory(directory);
                directory.Delete();
                directory.Refresh();
            }
        }

        /// <summary>
        /// Nothing is created when the service is unconfigured or the count is zero. Otherwise the
        /// folder is created, which does nothing if it already exists.
        /// </summary>
        private void WriteAttachments(IEnumerable<IDataClassAttachment> attachments, int numAttachments, string targetDirectoryPath, List<string> exportedFiles)
        {
            if (!m_productionAttachmentToolsService.IsConfigured() || numAttachments == 0)
            {
                return;
            }

            var directory = new DirectoryInfo(targetDirectoryPath);
            directory.Create();
            

            foreach (IDataClassAttachment attachment in attachments)
            {
                // Attachments whose data cannot be fetched are skipped without an error, and no
                // path is recorded for them.
                OperationResult<Stream> getAttachmentDataResult = m_productionAttachmentToolsService.GetAttachmentData(attachment, false);
                if (getAttachmentDataResult.Success)
                {
                    // The file name is the attachment Id plus the original file's extension,
                    // including its dot and case. For example, Id 42 with "poster.JPG" becomes
                    // "42.JPG"; a name without an extension yields just "42".
                    var fileName = attachment.Id + Path.GetExtension(attachment.OriginalFileName);
                    var targetFilePath = Path.Combine(targetDirectoryPath, fileName);
                    // Both streams are disposed when the copy finishes, and the path is recorded
                    // only after a successful copy.
                    using (Stream attachmentDataStream = getAttachmentDataResult.ReturnValue)
                    using (FileStream sourceFileStream = File.OpenWrite(targetFilePath))
                    {
                        attachmentDataStream.CopyTo(sourceFileStream);
                        exportedFiles.Add(targetFilePath);
                    }
                }
            }
        }

        /// <summary>
        /// An empty sequence is returned when export is off, when the service is unconfigured or
        /// when listing fails. Otherwise, only attachments flagged IsImage are kept.
        /// </summary>
        private IEnumerable<IProductionDataClassAttachment> GetProductionAttachments(IList<ts_DataProduction> productions, ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionAttachments || 
                !m_productionAttachmentToolsService.IsConfigured())
            {
                return Enumerable.Empty<IProductionDataClassAttachment>();
            }

            var attachmentsResult = m_productionAttachmentToolsService.GetAttachments(productions);
            if (!attachmentsResult.Success)
            {
                return Enumerable.Empty<IProductionDataClassAttachment>();
            }
            
            return attachmentsResult.ReturnValue.Where(a => a.IsImage);
        }

        private void WriteExportSettingsFile(IPlanExport settings, CsvExportSettings csvExportSettings, string file, System.Text.Encoding encoding)
        {
            // The file is overwritten on each run. After the header and a dashed line, only the
            // enabled filters and flags are listed.
            using (var sw = new StreamWriter(file, false, encoding))
            {
                ProgramInformation programInformation = ProgramInformation.FromEntryAssembly();
                sw.WriteLine("Exported by Jalbeno v{0}, Provider {1}.{2}", programInformation?.GetVersionString() ?? "N/A", FullName, Revision);
                // The "s" format writes the local time as a sortable timestamp, for example
                // 2000-01-31T14:05:00.
                sw.WriteLine("Created on {0:s} by {1}", DateTime.Now, ts_evt.Security.User.FullUserName);
                sw.WriteLine(new string('-', 30));
                sw.WriteLine("ActivitiesExportPeriod: {0}", settings.ExportPeriod.ToString("yyyy-MM-dd"));
                // bool.ToString returns "True" or "False", which is lowercased here to "true" or
                // "false".
                sw.WriteLine("WithCast: {0}", settings.ExportCastData.ToString(CultureInfo.InvariantCulture).ToLower());
                if (settings.ExportCastData)
                {
                    sw.WriteLine("CastExportPeriod: {0}", settings.CastExportPeriod.ToString("yyyy-MM-dd"));
                    // A null understudy position means no limit and is written as "No limit".
                    sw.WriteLine("UpToUnderstudyPosition: {0}", csvExportSettings.FilterSettings.UpToUnderstudyPosition?.ToString() ?? "No limit");
                }
                if (csvExportSettings.FilterSettings.UseStagesFilter)
                {
                    // Stages are resolved again from their stored names, and each is written as
                    // its name with its LocationId in brackets, comma-separated.
                    sw.WriteLine("Stages: {0}", TreeViewHelper.GetStagesByNames(csvExportSettings.FilterSettings.Stages, false, false).JoinToString(", ", s => s.Name.AddWithBrackets(s.LocationId.ToString())));
                }
                if (csvExportSettings.FilterSettings.UseActivityStatusFilter)
                {
                    sw.WriteLine("ActivityStatuses: {0}", TreeViewHelper.GetActivityStatusByNames(csvExportSettings.FilterSettings.ActivityStatusNames).JoinToString(", ", s => s.Name.AddWithBrackets($"{s.ActivityStatusId} / type {s.Status:D}")));
                }
                if (csvExportSettings.FilterSettings.UseActivityCategoriesFilter)
                {
                    sw.WriteLine("ActivityCategories: {0}", TreeViewHelper.GetActivityTypesCaptions(csvExportSettings.FilterSettings.ActivityCategories));
                }
                if (csvExportSettings.FilterSettings.UseOwnerGroupsFilter)
                {
                    sw.WriteLine("OwnerGroups: {0}", ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(csvExportSettings.FilterSettings.OwnerGroups).JoinToString(", ", g => g.Name.AddWithBrackets(g.OwnerGroupId.ToString())));
                }
                if (csvExportSettings.FilterSettings.UseRoleOwnerGroupsFilter)
                {
                    sw.WriteLine("CastOwnerGroups: {0}", ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(csvExportSettings.FilterSettings.RoleOwnerGroups).JoinToString(", ", g => g.Name.AddWithBrackets(g.OwnerGroupId.ToString())));
                }
                if (csvExportSettings.FilterSettings.EvaluateActivityNotInPress)
                {
                    sw.WriteLine("EvaluateActivityNotInPress: true");
                }
                if (csvExportSettings.FilterSettings.EvaluateActivityPublishInSale)
                {
                    sw.WriteLine("EvaluateActivityPublishInSale: true");
                }
                if (csvExportSettings.FilterSettings.EvaluateActivityPublishInWeb)
                {
                    sw.WriteLine("EvaluateActivityPublishInWeb: true");
                }
                if (csvExportSettings.FilterSettings.EvaluateProductionPublishCast)
                {
                    sw.WriteLine("EvaluateProductionPublishCast: true");
                }
                if (csvExportSettings.FilterSettings.EvaluateProductionPublishInWeb)
                {
                    sw.WriteLine("EvaluateProductionPublishInWeb: true");
                }
                if (csvExportSettings.DataSettings.ExportProductionAttachments)
                {
                    sw.WriteLine("ExportProductionAttachments: true");
                }
                
                // This reads the cached field rather than csvExportSettings.DataSettings. DoExport
                // assigns both from the same object before calling this method.
                sw.WriteLine("ValueSeparator: {0}", m_exportDataSettings.ValueSeparator);
            }
        }

        private IEnumerable<ts_DataCostUnit> GetCostUnits(IEnumerable<ts_DataProduction> productions)
        {
            // The production ids go into a HashSet so that each cost unit's Overlaps check is a
            // set lookup. A cost unit qualifies when any of its productions is in the set.
            var productionIdsLookup = productions.Select(p => p.ProductionId).ToHashSet();
            IEnumerable<ts_DataCostUnit> costUnits = ts_evt.DataCache.GetMasterDataList<ts_DataCostUnit_C, ts_DataCostUnit>()
                .Where(c => productionIdsLookup.Overlaps(c.Productions.Select(n => n.ProductionId)));
            return costUnits;
        }

        private IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
        {
            // The boolean passed to the collection constructor selects which owner groups are
            // loaded; the result is returned without further filtering.
            return new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
        }

        private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
        {
            HashSet<int> seasonIds = seasons.Select(n => n.SeasonId).ToHashSet();
            // A season entry is dropped when it is OnlyRehersals or when its season is not among
            // the exported seasons.
            return productions.SelectMany(n => n.ProductionSeasons.Where(n3 => !n3.OnlyRehersals && seasonIds.Contains(n3.SeasonId)));
        }

        private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile, System.Text.Encoding encoding) where TBuilder : CsvDataBuilder<TData>
        {
            // The data is materialized once so the total is known for progress reporting and the
            // source is not enumerated twice.
            List<TData> dataList = data.ToList();
            int totalCount = dataList.Count;
            var progressCount = 0;
            // Progress is reported before each record is written. For three records the calls are
            // 0/3, 1/3, 2/3 and 3/3.
            ReportProgress(progressCount, totalCount);
            using (TextWriter textWriter = new StreamWriter(targetFile, false, encoding))
            using (var csvWriter = new Framework.Csv.CsvWriter(textWriter) { ValueSeparator = m_exportDataSettings.ValueSeparator, ForceDelimit = !m_exportDataSettings.UseNoQuotes })
            {
                // The header row is always written, so an empty input still produces a file with
                // only the header.
                csvWriter.WriteRecord(dataBuilder.GetHeader());
                foreach (TData record in dataList)
                {
                    ReportProgress(++progressCount, totalCount);
                    csvWriter.WriteRecord(dataBuilder.GetData(record));
                }
            }
        }

        private static IList<ts_DataPerson> GetPersons(int[] personIds)
        {
            // An empty id list returns early instead of building a filter from an empty criteria
            // string.
            if (personIds.Length == 0)
            {
                return new List<ts_DataPerson>(0);
            }

            // The ids are joined with commas, for example [3, 17, 42] becomes "3,17,42". The
            // filter also preloads each person's group, contact and field data.
            string criteria = personIds.JoinToString(",", p => p.ToString());
            var filter = new PersonFilter(criteria) {PreLoading = PersonPreload.Group | PersonPreload.Contact | PersonPreload.Field};
            return new ts_DataPerson_C(ts_evt.aktConnection, filter);
        }

        private static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts, IEnumerable<ts_DataBasicCast> basicCasts, List<ts_DataContract> bjbContracts, IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
        {
            IEnumerable<int> contractPersonIds = bjbContracts.Select(contract => contract.PersonId);
            IEnumerable<int> castPersonIds = casts.Select(cast => cast.Person.PersonId);
            IEnumerable<int> basicCastPersonIds = basicCasts.Select(cast => cast.Person.PersonId);
            // Union removes duplicate ids and keeps the order of first occurrence: casts, basic
            // casts, contracts, then web-published persons.
            int[] personIds = castPersonIds.Union(basicCastPersonIds).Union(contractPersonIds).Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
            return personIds;
        }

        private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
        {
            // The seasons returned are those overlapping the given period.
            return ts_DataSeason_C.GetOverlappingSeasons(period);
        }

        private static ts_DataProduction_C GetProductionsData(Zeitraum period, ExtendedFilterSettings extendedFilterSettings)
        {
            // The overlapping seasons are queried again here, separately from GetSeasonsData.
            IEnumerable<ts_DataSeason> overlappingSeasons = ts_DataSeason_C.GetOverlappingSeasons(period);
            var productionData = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter
            {
                Seasons = overlappingSeasons,
                WithInactive = true,
                NoRehearsalSeason = !(extendedFilterSettings.UseActivityCategoriesFilter && TreeViewHelper
                                          .GetAuffTypesByNames(extendedFilterSettings.ActivityCategories, false, false)
                                          .Any(n => !n.IsPublic)),
                FilterByPublishInWeb = extendedFilterSettings.EvaluateProductionPublishInWeb,
                WithJoker = true
            });

            // These loads run before the collection is returned, so later DoExport steps reading
            // from the productions work on a fully loaded collection.
            productionData.LoadStueckeDetails();
            productionData.LoadSeasons();
            productionData.LoadCostUnits();
            productionData.LoadTimeFlows();
            return productionData;
        }

        private static ts_DataActivity_C GetActivityData(Zeitraum period, ExtendedFilterSettings extendedSettings)
        {
            // The base filter excludes locked activities and uses AllExpect_outside as its base
            // categories. The helper then applies the stage, status, owner group and publish
            // options from the extended settings on top.
            var filter = new ActivityFilter(period) {BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.AllExpect_outside, WithLocked = false, Preload = ActivityFilter.PreLoading.ALL_EXPECTMASTERDATA};
            ExportSettingsHelper.ApplyExtendedFilterSettingsToActivityFilter(filter, extendedSettings);
            var activityData = new ts_DataActivity_C(ts_evt.aktConnection, filter);
            return activityData;
        }
    }
}
