/*
 * Writes a fixed set of CSV files (seasons, productions, activities, casts, master data and
 * optional BJB, attachment and field-data files) into one export directory, then a settings text
 * file and a metaData.xml that describes every CSV written. The filter and data settings are
 * stored per export through ExportSettingsHelper, and defaults from GetNewExportSettings are used
 * when nothing is stored. DoExport runs the steps in order: each one fetches rows, passes them
 * with a builder to WriteDataToFile, records the path in the result list and collects the
 * builder's metadata. Later steps reuse earlier results such as seasons, productions, activities,
 * roles and casts. The field m_exportDataSettings is shared state: WriteDataToFile and
 * WriteExportSettingsFile read the separator and quoting from it, so it must be assigned first.
 * Optional outputs that are switched off are deleted, so files from an earlier run do not remain
 * beside the new set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Csv2;
using Jalbeno.Framework;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.Csv2_2
{
    /// <summary>
    /// The settings pages are given as assembly-qualified type name strings, so a page type that is
    /// renamed or moved fails only at run time, not at compile time.
    /// </summary>
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, SelteLor.Forms", 0)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedFilterSettingsPage, SelteLor.Forms", 10)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ExportDataSettingsPage, SelteLor.Forms", 20)]
    public class CsvExport : CsvActivityExportBase
    {
        #region Properties

        /// <summary>
        /// Injected through the constructor and used both to list production attachments and to
        /// download their content; its IsConfigured check gates GetProductionAttachments and
        /// WriteAttachments alike.
        /// </summary>
        private readonly IProductionAttachmentToolsService m_productionAttachmentToolsService;

        public override string Version => "2.2";
        /// <summary>
        /// Revision is written into the header line of exportSettings.txt next to FullName.
        /// </summary>
        public override string Revision => "1";

        public override bool SupportsUtf8 => true;

        public override bool SupportsDisablingCastDataExport => true;

        /// <summary>
        /// These three flags match the three optional branches in DoExport that are driven by
        /// DataSettings: production attachments, production field types and BJB data.
        /// </summary>
        public override ExportDataFilters SupportedDataFilters => ExportDataFilters.ProductionAttachments | ExportDataFilters.ProductionFieldTypes | ExportDataFilters.Bjb;

        /// <summary>
        /// Cached data settings, assigned by LoadExportDataSettings and by DoExport.
        /// WriteDataToFile and WriteExportSettingsFile read ValueSeparator and UseNoQuotes from it,
        /// so it must be set before either is called.
        /// </summary>
        private ExportDataSettings m_exportDataSettings;

        #endregion

        #region Save/Load

        /// <summary>
        /// Works as read-modify-write: the stored settings (or fresh defaults) are loaded, only
        /// FilterSettings is replaced and the whole object is saved back, so the stored
        /// DataSettings stay as they were.
        /// </summary>
        public override void SaveExtendedFilterSettings(ts_DataPlanExport export, ExtendedFilterSettings filterSettings)
        {
            var exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ?? GetNewExportSettings();

            exportSettings.FilterSettings = filterSettings;

            ExportSettingsHelper.SetCsvExportSettingsSettings(export, exportSettings);
        }

        /// <summary>
        /// Counterpart of SaveExtendedFilterSettings: only DataSettings is replaced and the stored
        /// FilterSettings are kept.
        /// </summary>
        public override void SaveExportDataSettings(ts_DataPlanExport export, ExportDataSettings dataSettings)
        {
            var exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ?? GetNewExportSettings();

            exportSettings.DataSettings = dataSettings;

            ExportSettingsHelper.SetCsvExportSettingsSettings(export, exportSettings);
        }

        /// <summary>
        /// When nothing is stored for the export, this returns the filter settings of a new default
        /// object, with UpToUnderstudyPosition set to FourthBasicCast. That default is not saved by
        /// this call.
        /// </summary>
        public override ExtendedFilterSettings LoadExtendedFilterSettings(ts_DataPlanExport export)
        {
            var exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ?? GetNewExportSettings();

            return exportSettings.FilterSettings;
        }

        /// <summary>
        /// The nested initializer has no "new", so it sets UpToUnderstudyPosition on the
        /// FilterSettings instance CsvExportSettings already holds. This needs that property to be
        /// non-null after construction, or the initializer throws a NullReferenceException.
        /// </summary>
        private static CsvExportSettings GetNewExportSettings()
        {
            var newSettings = new CsvExportSettings
            {
                FilterSettings =
                {
                    UpToUnderstudyPosition = KnownUnderstudyPositions.FourthBasicCast
                }
            };
            return newSettings;
        }

        public override ExportDataSettings LoadExportDataSettings(ts_DataPlanExport export)
        {
            var exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ?? GetNewExportSettings();

            // Besides returning the data settings, loading caches them in m_exportDataSettings,
            // which WriteDataToFile later uses for separator and quoting.
            m_exportDataSettings = exportSettings.DataSettings;
            return exportSettings.DataSettings;
        }

        public CsvExport(IProductionAttachmentToolsService productionAttachmentToolsService)
        {
            m_productionAttachmentToolsService = productionAttachmentToolsService;
        }

        #endregion

        /// <summary>
        /// Runs every export step in a fixed order and returns the paths of all files written,
        /// attachment files included. Season, production and activity data are fetched first
        /// because most later files are derived from them.
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings)
        {
            // This one encoding is used for every CSV and for exportSettings.txt; only
            // metaData.xml is always written as UTF-8.
            var encoding = ExportHelper.GetFileEncoding(settings, this);

	        // Define the list of exported files
	        var exportedFiles = new List<string>();

	        var directoryPath = settings.GetResolvedExportPath();
	        // Directory.CreateDirectory also creates any missing parent folders, so a deep
	        // resolved path is enough.
	        if (!Directory.Exists(directoryPath))
	        {
		        Directory.CreateDirectory(directoryPath);
	        }

	        // The settings are read again from the export instead of relying on earlier Load
	        // calls; when nothing is stored the defaults apply.
	        var exportSettings = ExportSettingsHelper.GetCsvExportSettings(settings) ?? GetNewExportSettings();

	        // This assignment must come before the first WriteDataToFile call, which reads the
	        // separator and quoting options from this field.
	        m_exportDataSettings = exportSettings.DataSettings;

	        // Metadata entries are added in the same order as the files are written, so
	        // metaData.xml lists the CSVs in write order.
	        var metaDataFiles = new List<CsvFile>();

	        // Define the languages to generate metadata for
            var metaCsvLanguages = new[]
	        {
		        new CultureInfo("de"),new CultureInfo("en"),
				new CultureInfo("fi"),new CultureInfo("fr"),
				new CultureInfo("nl"),new CultureInfo("cs")
            };

	        var period = settings.ExportPeriod;

            // Seasons First because ChildSeasonIds might be mandatory
            var season = GetSeasonsData(period).ToList();

            // Seasons are materialized to a list because the same list is reused for season
            // productions, season subscriptions, the cast query and basic cast grouping.
            var seasonDataBuilder = new SeasonDataBuilder();
            var seasonFilePath = Path.Combine(directoryPath, "seasons.csv");
            WriteDataToFile(season, seasonDataBuilder, seasonFilePath, encoding);
	        exportedFiles.Add(seasonFilePath);
			metaDataFiles.Add(seasonDataBuilder.GetMetaData(metaCsvLanguages));

			var production = GetProductionsData(period, exportSettings.FilterSettings);
           
			// The builder flag is the negation of ExportProductionFieldTypes, so it is true when
			// field types are not exported.
			var productionDataBuilder = new ProductionDataBuilder(!exportSettings.DataSettings.ExportProductionFieldTypes);
            var productionFilePath = Path.Combine(directoryPath, "productions.csv");
            WriteDataToFile(production, productionDataBuilder, productionFilePath, encoding);
	        exportedFiles.Add(productionFilePath);
			metaDataFiles.Add(productionDataBuilder.GetMetaData(metaCsvLanguages));

			// Flattens all time flows of the exported productions but drops any flow whose child
			// production is its own production. For example, a flow with ProductionId 7 and
			// ChildProductionId 7 is dropped, one with 7 and 9 is kept, and one with no child is
			// kept.
			var productionTimeFlows = production.SelectMany(p => p.ProductionTimeFlows).Where(n => !n.ChildProductionId.HasValue || n.ChildProductionId.Value != n.ProductionId);
            var productionTimeFlowPath = Path.Combine(directoryPath, "productiontimeflows.csv");
            // ExportTimeFlowDurationAlways is passed on to the builder unchanged; how it changes
            // the rows depends on that builder.
            var productionTimeFlowDataBuilder = new ProductionTimeFlowDataBuilder(exportSettings.DataSettings.ExportTimeFlowDurationAlways);
            WriteDataToFile(productionTimeFlows, productionTimeFlowDataBuilder, productionTimeFlowPath, encoding);
	        exportedFiles.Add(productionTimeFlowPath);
			metaDataFiles.Add(productionTimeFlowDataBuilder.GetMetaData(metaCsvLanguages));

			// Now get all activities
			var activities = GetActivityData(period, exportSettings.FilterSettings);

            // Now create #Activities.csv
            var activityDataPath = Path.Combine(directoryPath, "activities.csv");
            var activityDataBuilder = new ActivityDataBuilder(!exportSettings.DataSettings.ExportProductionFieldTypes);
            WriteDataToFile(activities, activityDataBuilder, activityDataPath, encoding);
			exportedFiles.Add(activityDataPath);
			metaDataFiles.Add(activityDataBuilder.GetMetaData(metaCsvLanguages));

			// and #ActivitySubscriptions.csv
			var activitySubscriptionPath = Path.Combine(directoryPath, "activitysubscriptions.csv");
            // The result selector returns only the subscription, so this just flattens every
            // activity's subscriptions into one sequence.
            var activitySubscriptions = activities.SelectMany(activity => activity.Subscriptions, (activity, subscription) => subscription);
            var activitySubscriptionDataBuilder = new ActivitySubscriptionDataBuilder();
            WriteDataToFile(activitySubscriptions, activitySubscriptionDataBuilder, activitySubscriptionPath, encoding);
	        exportedFiles.Add(activitySubscriptionPath);
			metaDataFiles.Add(activitySubscriptionDataBuilder.GetMetaData(metaCsvLanguages));

			// and #SeasonProductions.csv
			var seasonProductionsPath = Path.Combine(directoryPath, "seasonproductions.csv");
            // Only production-season links whose season is among the exported seasons are kept.
            var seasonProductions = GetSeasonProductions(production, season);
            var seasonProductionDataBuilder = new SeasonProductionDataBuilder();
            WriteDataToFile(seasonProductions, seasonProductionDataBuilder, seasonProductionsPath, encoding);
	        exportedFiles.Add(seasonProductionsPath);
			metaDataFiles.Add(seasonProductionDataBuilder.GetMetaData(metaCsvLanguages));

			// and #PriceGroups.csv
			var priceGroups = new ts_DataPriceCategory_C(ts_evt.aktConnection, activities.Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId.HasValue).Select(n => n.AuffDetails.PriceCategoryId.Value).Union(seasonProductions.Where(n => n.PriceId.HasValue).Select(n => n.PriceId.Value)));
            var priceGroupsPath = Path.Combine(directoryPath, "pricegroups.csv");
            var priceGroupsDataBuilder = new PriceGroupsDataBuilder();
            WriteDataToFile(priceGroups, priceGroupsDataBuilder, priceGroupsPath, encoding);
            exportedFiles.Add(priceGroupsPath);
            metaDataFiles.Add(priceGroupsDataBuilder.GetMetaData(metaCsvLanguages));

            // and #Genres.csv
            var genres = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>().Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Collective));
			var genrePath = Path.Combine(directoryPath, "genres.csv");
            var genreDataBuilder = new GenreDataBuilder();
            WriteDataToFile(genres, genreDataBuilder, genrePath, encoding);
	        exportedFiles.Add(genrePath);
			metaDataFiles.Add(genreDataBuilder.GetMetaData(metaCsvLanguages));

			// and #Branches.csv
			var mainGenres = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
            var mainGenrePath = Path.Combine(directoryPath, "branches.csv");
            var mainGenreDataBuilder = new BranchDataBuilder();
            WriteDataToFile(mainGenres, mainGenreDataBuilder, mainGenrePath, encoding);
	        exportedFiles.Add(mainGenrePath);
			metaDataFiles.Add(mainGenreDataBuilder.GetMetaData(metaCsvLanguages));

			// and #Stages.csv
            var stages = exportSettings.FilterSettings.UseStagesFilter ? TreeViewHelper.GetStagesByNames(exportSettings.FilterSettings.Stages) : activities.Select(n => n.Stage).Distinct();
            var stagePath = Path.Combine(directoryPath, "stages.csv");
            var stageDataBuilder = new StageDataBuilder();
            WriteDataToFile(stages, stageDataBuilder, stagePath, encoding);
	        exportedFiles.Add(stagePath);
			metaDataFiles.Add(stageDataBuilder.GetMetaData(metaCsvLanguages));

			// and #SeasonSubscriptions.csv
			var subscriptions = new ts_DataSubscription_C(ts_evt.aktConnection, season);
            var subscriptionPath = Path.Combine(directoryPath, "seasonsubscriptions.csv");
            var subscriptionDataBuilder = new SeasonSubscriptionsDataBuilder();
            WriteDataToFile(subscriptions, subscriptionDataBuilder, subscriptionPath, encoding);
	        exportedFiles.Add(subscriptionPath);
			metaDataFiles.Add(subscriptionDataBuilder.GetMetaData(metaCsvLanguages));

            // and #Subscriptions.csv 
            var subscriptionTypes = subscriptions.Select(n => n.SubscriptionMain).Distinct();
            var subscriptionTypePath = Path.Combine(directoryPath, "subscriptions.csv");
            var subscriptionTypeDataBuilder = new SubscriptionsDataBuilder();
            WriteDataToFile(subscriptionTypes, subscriptionTypeDataBuilder, subscriptionTypePath, encoding);
	        exportedFiles.Add(subscriptionTypePath);
			metaDataFiles.Add(subscriptionTypeDataBuilder.GetMetaData(metaCsvLanguages));

			// and #Roles.csv
			var roleFilePath = Path.Combine(directoryPath, "roles.csv");
            // When the role owner group filter is off, null is passed to GetRoles instead of an
            // empty list.
            var castOrProductionTeamOwnerGroups = exportSettings.FilterSettings.UseRoleOwnerGroupsFilter ? ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(exportSettings.FilterSettings.RoleOwnerGroups).ToList() : null;
            var roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, production, castOrProductionTeamOwnerGroups);
            var roleDataBuilder = new RoleDataBuilder();
            WriteDataToFile(roles, roleDataBuilder, roleFilePath, encoding);
	        exportedFiles.Add(roleFilePath);
			metaDataFiles.Add(roleDataBuilder.GetMetaData(metaCsvLanguages));

			// and #Casts.csv
			var castDataFilePath = Path.Combine(directoryPath, "casts.csv");
            IList<CastOrProductionTeamExportModel> castExportModels;

            // Cast rows are built only when cast data is requested. They are limited to activities
            // dated inside CastExportPeriod and, when EvaluateProductionPublishCast is set, to
            // productions flagged WebPublishSoli.
            if (settings.ExportCastData)
            {
                var castPeriod = settings.CastExportPeriod;
                castExportModels = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection, activities.Where(n => castPeriod.ContainsDate(n.Date) && (!exportSettings.FilterSettings.EvaluateProductionPublishCast || n.Production.WebPublishSoli)).ToList(), roles, season);
            }
            else
            {
                // With cast export off, an empty list is still written, so casts.csv is created
                // with only its header row. The empty list also gives GetPersonIds no cast
                // persons.
                castExportModels = new List<CastOrProductionTeamExportModel>(0);
            }

            var castBuilder = new CastDataBuilder();
            WriteDataToFile(castExportModels, castBuilder, castDataFilePath, encoding);
            exportedFiles.Add(castDataFilePath);
            metaDataFiles.Add(castBuilder.GetMetaData(metaCsvLanguages));

			// and #ProjectFestivalItems.csv
			var productionSetItems = ProductionSetItemExportModel.GetProductionSetItems( ts_evt.aktConnection, production );
	        var productionSetItemDataFilePath = Path.Combine( directoryPath, "ProjectFestivalItems.csv" );
			var productionSetItemBuilder = new ProductionSetItemDataBuilder( );
	        WriteDataToFile( productionSetItems, productionSetItemBuilder, productionSetItemDataFilePath, encoding );
	        exportedFiles.Add( productionSetItemDataFilePath );
	        metaDataFiles.Add( productionSetItemBuilder.GetMetaData( metaCsvLanguages ) );

			// and #ProjectsFestivals.csv
	        var productionSets = ProductionSetExportModel.GetProductionSets(ts_evt.aktConnection, productionSetItems);
	        var productionSetDataFilePath = Path.Combine(directoryPath, "ProjectsFestivals.csv");
	        var productionSetBuilder = new ProductionSetDataBuilder();
	        WriteDataToFile(productionSets, productionSetBuilder, productionSetDataFilePath, encoding);
	        exportedFiles.Add(productionSetDataFilePath);
	        metaDataFiles.Add(productionSetBuilder.GetMetaData(metaCsvLanguages));

			// and #RoleTypes.csv
			var roleTypes = new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
            var roleTypesDataFilePath = Path.Combine(directoryPath, "roleTypes.csv");
            var roleTypesDataBuilder = new RoleCategoryDataBuilder();
            WriteDataToFile(roleTypes, roleTypesDataBuilder, roleTypesDataFilePath, encoding);
	        exportedFiles.Add(roleTypesDataFilePath);
			metaDataFiles.Add(roleTypesDataBuilder.GetMetaData(metaCsvLanguages));

			// and #ActivityTypes.csv
			var activityTypes = exportSettings.FilterSettings.UseActivityCategoriesFilter ?
                TreeViewHelper.GetAuffTypesByNames(exportSettings.FilterSettings.ActivityCategories) :
                ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(a => a.IsPublic);
            var activityTypesFilePath = Path.Combine(directoryPath, "activitytypes.csv");
            var activityTypesDataBuilder = new ActivityCategoryDataBuilder();
            WriteDataToFile(activityTypes, activityTypesDataBuilder, activityTypesFilePath, encoding);
	        exportedFiles.Add(activityTypesFilePath);
			metaDataFiles.Add(activityTypesDataBuilder.GetMetaData(metaCsvLanguages));

			// and #ContactCategories.csv
			var contactCategories = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
            var contactCategoryFilePath = Path.Combine(directoryPath, "contactcategories.csv");
            var contactCategoriesBuilder = new ContactCategoriesDataBuilder();
            WriteDataToFile(contactCategories, contactCategoriesBuilder, contactCategoryFilePath, encoding);
	        exportedFiles.Add(contactCategoryFilePath);
			metaDataFiles.Add(contactCategoriesBuilder.GetMetaData(metaCsvLanguages));

			// and #BasicCasts.csv
			var basicCastFilePath = Path.Combine(directoryPath, "basiccasts.csv");
            List<ts_DataBasicCast> basicCasts;
            // Basic casts are loaded only when cast data is requested, for the exported roles and
            // seasons, published entries only, and up to the configured understudy position.
            if (settings.ExportCastData)
            {
                var filter = new BasicCastFilter
                {
                    Roles = roles,
                    Seasons = season,
                    OnlyPublished = true,
                    Productions = exportSettings.FilterSettings.EvaluateProductionPublishCast ? production.Where(n => n.WebPublishSoli || n.WebPublishTeam) : null,
                    UpToUnderstudyPosition = exportSettings.FilterSettings.UpToUnderstudyPosition
                };

                basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, filter).ToList();
                if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
                {
                    // Second pass when publishing is evaluated: non-soli roles need WebPublishTeam
                    // on their production and soli roles need WebPublishSoli. For example, a
                    // production with team publishing on and soli publishing off keeps its
                    // non-soli roles and drops its soli roles.
                    basicCasts = basicCasts.Where(b => (b.Role.Production.WebPublishTeam && !b.Role.RoleType.IsSoli) || (b.Role.Production.WebPublishSoli && b.Role.RoleType.IsSoli)).ToList();
                }
            }
            else
            {
                basicCasts = new List<ts_DataBasicCast>(0);
            }

            // The basic casts are grouped by role, and the groups are flattened into one row
            // sequence by the SelectMany in the write call below.
            var basicCastsGroups = BasicCastsByRole.GetRoleCasts(basicCasts, season.ToList(), 4);
            var basicCastBuilder = new BasicCastDataBuilder();
            WriteDataToFile(basicCastsGroups.SelectMany(n => n.BasicCastsByRoleGroupPosition), basicCastBuilder, basicCastFilePath, encoding);
            exportedFiles.Add(basicCastFilePath);
            metaDataFiles.Add(basicCastBuilder.GetMetaData(metaCsvLanguages));

            // The four BJB paths are built before the branch so the disabled branch can delete the
            // same files; the file names are used as written here.
            var departmentsPath = Path.Combine(directoryPath, "bjbdepartments.csv");
            var subdivisionsPath = Path.Combine(directoryPath, "bjbsubdevisions.csv");
            var functionsPath = Path.Combine(directoryPath, "bjbfunctions.csv");
            var bjbPersonFunctionsPath = Path.Combine(directoryPath, "bjbpersonsfunctions.csv");

            List<ts_DataContract> bjbContracts;
            // Department, subdivision and function master data are written whenever BJB export is
            // on, even without cast data.
            if (exportSettings.DataSettings.ExportBJB)
            {
                var departmentData = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
                var departmentsDataBuilder = new BuehnenJahrbuchDepartmentDataBuilder();
                WriteDataToFile(departmentData, departmentsDataBuilder, departmentsPath, encoding);
	            exportedFiles.Add(departmentsPath);
				metaDataFiles.Add(departmentsDataBuilder.GetMetaData(metaCsvLanguages));

                var subdevisionsData = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
                var subdevisionsDataBuilder = new BuehnenJahrbuchSubdivisionDataBuilder();
                WriteDataToFile(subdevisionsData, subdevisionsDataBuilder, subdivisionsPath, encoding);
	            exportedFiles.Add(subdivisionsPath);
					metaDataFiles.Add(subdevisionsDataBuilder.GetMetaData(metaCsvLanguages));

                var functionsData = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
                var functionsDataBuilder = new BuehnenJahrbuchFunctionDataBuilder();
                WriteDataToFile(functionsData, functionsDataBuilder, functionsPath, encoding);
	            exportedFiles.Add(functionsPath);
				metaDataFiles.Add(functionsDataBuilder.GetMetaData(metaCsvLanguages));

                if (settings.ExportCastData)
                {
                    // Only person contracts within the export period that have a BJBAufgabeNr are
                    // kept.
                    var contractData = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter { CompanyOrPerson = PersonFilter.CompanyPerson.Person, Period = period }).Where(c => c.BJBAufgabeNr.HasValue);
                    bjbContracts = contractData.ToList();
                }
                else
                {
                    bjbContracts = new List<ts_DataContract>(0);
                }

                var bjbPersonsFunctionsDataBuilder = new BuehnenJahrbuchPersonsFunctionsDataBuilder();
                WriteDataToFile(bjbContracts, bjbPersonsFunctionsDataBuilder, bjbPersonFunctionsPath, encoding);
                exportedFiles.Add(bjbPersonFunctionsPath);
                metaDataFiles.Add(bjbPersonsFunctionsDataBuilder.GetMetaData(metaCsvLanguages));
            }
            else
            {
		// With BJB export off, files from an earlier run are removed. bjbContracts is set to an
		// empty list so GetPersonIds still gets a non-null argument.
		DeleteExistingFile(departmentsPath);
		DeleteExistingFile(subdivisionsPath);
	        DeleteExistingFile(functionsPath);
	        DeleteExistingFile(bjbPersonFunctionsPath);
				bjbContracts = new List<ts_DataContract>(0);
            }

            // Person field data for the publish field is loaded; every person in it is exported,
            // whether or not they appear in any cast or contract.
            var personFieldData = new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());
            // The person IDs come from casts, basic casts, BJB contracts and the publish field,
            // and each person is loaded once.
            var persons = GetPersons(GetPersonIds(castExportModels, basicCasts, bjbContracts, personFieldData));
            var personPath = Path.Combine(directoryPath, "persons.csv");
            var personsDataBuilder = new PersonDataBuilder();
            WriteDataToFile(persons, personsDataBuilder, personPath, encoding);
            exportedFiles.Add(personPath);
            metaDataFiles.Add(personsDataBuilder.GetMetaData(metaCsvLanguages));

		    // Sale states, activity statuses, seating plans, seat groups and ticket prices below
		    // are written in full, with no period or production filter.
		    var saleState = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
		    var salesStatePath = Path.Combine( directoryPath, "salestates.csv" );
	        var saleStateDataBuilder = new SaleStateDataBuilder( );
	        WriteDataToFile(saleState, saleStateDataBuilder, salesStatePath, encoding);
	        exportedFiles.Add( salesStatePath );
	        metaDataFiles.Add( saleStateDataBuilder.GetMetaData( metaCsvLanguages ) );

	        var activityStatus = ts_evt.DataCache.GetMasterDataList<ts_DataActivityStatus_C, ts_DataActivityStatus>();
	        var activityStatusPath = Path.Combine( directoryPath, "activityStatus.csv" );
	        var activityStatusDataBuilder = new ActivityStatusDataBuilder( );
	        WriteDataToFile( activityStatus, activityStatusDataBuilder, activityStatusPath, encoding );
	        exportedFiles.Add( activityStatusPath );
	        metaDataFiles.Add( activityStatusDataBuilder.GetMetaData( metaCsvLanguages ) );

	        var seatingPlan = ts_evt.DataCache.GetMasterDataList<ts_DataSeatingPlan_C, ts_DataSeatingPlan>();
	        var seatingPlanPath = Path.Combine( directoryPath, "seatingplans.csv" );
	        var seatingPlanDataBuilder = new SeatingPlansDataBuilder( );
	        WriteDataToFile( seatingPlan, seatingPlanDataBuilder, seatingPlanPath, encoding );
	        exportedFiles.Add( seatingPlanPath );
	        metaDataFiles.Add( seatingPlanDataBuilder.GetMetaData( metaCsvLanguages ) );

	        var seatingGroup = ts_evt.DataCache.GetMasterDataList<ts_DataSeatGroup_C, ts_DataSeatGroup>();
	        var seatingGroupPath = Path.Combine( directoryPath, "seatinggroups.csv" );
	        var seatingGroupDataBuilder = new SeatingGroupsDataBuilder( );
	        WriteDataToFile( seatingGroup, seatingGroupDataBuilder, seatingGroupPath, encoding );
	        exportedFiles.Add( seatingGroupPath );
	        metaDataFiles.Add( seatingGroupDataBuilder.GetMetaData( metaCsvLanguages ) );

	        var ticketPrice = new ts_DataTicketPrice_C( ts_evt.aktConnection );
	        var ticketPricePath = Path.Combine( directoryPath, "ticketprices.csv" );
	        var ticketPriceDataBuilder = new TicketPricesDataBuilder( );
	        WriteDataToFile( ticketPrice, ticketPriceDataBuilder, ticketPricePath, encoding );
	        exportedFiles.Add( ticketPricePath );
	        metaDataFiles.Add( ticketPriceDataBuilder.GetMetaData( metaCsvLanguages ) );

			// and #CostUnits.csv

			var costUnitsData = GetCostUnits(production, period);
            var costUnitsPath = Path.Combine(directoryPath, "costunits.csv");
            var CostUnitDataBuilder = new CostUnitDataBuilder();
            WriteDataToFile(costUnitsData, CostUnitDataBuilder, costUnitsPath, encoding);
	        exportedFiles.Add(costUnitsPath);
			metaDataFiles.Add(CostUnitDataBuilder.GetMetaData(metaCsvLanguages));

			// and #Owners.csv
			var moduleGroupsData = GetModuleGroups();
            var moduleGroupsPath = Path.Combine(directoryPath, "owners.csv");
            var moduleGroupDataBuilder = new ModuleGroupDataBuilder();
            WriteDataToFile(moduleGroupsData, moduleGroupDataBuilder, moduleGroupsPath, encoding);
	        exportedFiles.Add(moduleGroupsPath);
			metaDataFiles.Add(moduleGroupDataBuilder.GetMetaData(metaCsvLanguages));

			// and #ProductionAttachments.csv/Files and #ProductionFieldData.csv
			var biosImageAttachmentsFilePath = Path.Combine(directoryPath, "productionattachments.csv");

            var biosAttachmentDirectoryPath = Path.Combine(directoryPath, "productionattachments");
            // The attachment directory is always wiped, even when attachments are disabled, so old
            // image files never remain; WriteAttachments creates it again when needed.
            CleanUpAttachments(biosAttachmentDirectoryPath);

            if (exportSettings.DataSettings.ExportProductionAttachments)
            {
                // Materialized so the count can be passed to WriteAttachments and the same items
                // enumerated twice, once for the CSV and once for the file copies.
                var productionAttachments = GetProductionAttachments(production, exportSettings.DataSettings).ToList();
                var productionAttachmentsDataBuilder = new ProductionAttachmentDataBuilder();
                WriteDataToFile(productionAttachments, productionAttachmentsDataBuilder, biosImageAttachmentsFilePath, encoding);
	            exportedFiles.Add(biosImageAttachmentsFilePath);
				metaDataFiles.Add(productionAttachmentsDataBuilder.GetMetaData(metaCsvLanguages));

                // Each attachment file copied is appended to exportedFiles by WriteAttachments;
                // failed downloads are left out of both the directory and the list.
                WriteAttachments(productionAttachments, productionAttachments.Count, biosAttachmentDirectoryPath, exportedFiles);
            }
            else
            {
                // The directory was already removed above, so only the CSV needs deleting here.
                DeleteExistingFile(biosImageAttachmentsFilePath);
	        }

            var productionFieldDataFilePath = Path.Combine(directoryPath, "productionfielddata.csv");
            var activityProductionFieldDataFilePath = Path.Combine(directoryPath, "activityproductionfielddata.csv");
	        var productionFieldTypesFilePath = Path.Combine(directoryPath, "productionfieldtypes.csv");

            if (exportSettings.DataSettings.ExportProductionFieldTypes)
            {
                // Production and activity field data are materialized because each is enumerated
                // both for its own file and for the field type list.
                var productionFieldData = GetProductionFieldData(production, exportSettings.DataSettings).ToList();
                var productionFieldDataBuilder = new ProductionFieldDataBuilder();
                WriteDataToFile(productionFieldData, productionFieldDataBuilder, productionFieldDataFilePath, encoding);
	            exportedFiles.Add(productionFieldDataFilePath);
				metaDataFiles.Add(productionFieldDataBuilder.GetMetaData(metaCsvLanguages));

                var activityFieldData = GetActivityFieldData(activities, exportSettings.DataSettings).ToList();
                var activityProductionFieldDataBuilder = new ActivityProductionFieldDataBuilder();
                WriteDataToFile(activityFieldData, activityProductionFieldDataBuilder, activityProductionFieldDataFilePath, encoding);
	            exportedFiles.Add(activityProductionFieldDataFilePath);
				metaDataFiles.Add(activityProductionFieldDataBuilder.GetMetaData(metaCsvLanguages));

				// Field types come from both production and activity field data, and each type
				// appears once in productionfieldtypes.csv.
				var productionFieldTypes = productionFieldData.Select(f => f.ProductionFieldType).Union(activityFieldData.Select(f => f.ProductionFieldType)).Distinct();
                var productionFieldTypesDataBuilder = new ProductionFieldTypesDataBuilder();
                WriteDataToFile(productionFieldTypes, productionFieldTypesDataBuilder, productionFieldTypesFilePath, encoding);
	            exportedFiles.Add(productionFieldTypesFilePath);
				metaDataFiles.Add(productionFieldTypesDataBuilder.GetMetaData(metaCsvLanguages));
			}
            else
            {
                // With field types off, all three field-data files from an earlier run are
                // removed.
                DeleteExistingFile(productionFieldDataFilePath);
                DeleteExistingFile(activityProductionFieldDataFilePath);
	        DeleteExistingFile(productionFieldTypesFilePath);
	    }

		    var exportSettingsPath = Path.Combine(directoryPath, "exportSettings.txt");
            // The settings file is written after all data files, using the same encoding as the
            // CSVs.
            WriteExportSettingsFile(settings, exportSettings, exportSettingsPath, encoding);
	        exportedFiles.Add(exportSettingsPath);

	        var metaDataXmlPath = Path.Combine(directoryPath, "metaData.xml");
	        // Serialized in UTF-8 regardless of the chosen CSV encoding. It holds one metadata
	        // entry per CSV in write order; attachment files and exportSettings.txt have no entry.
	        Framework.Tools.ts_Serialization.SaveObjectToFile(new CsvMetaData() { CsvFiles = metaDataFiles.ToArray() }, metaDataXmlPath, Encoding.UTF8 );
	        exportedFiles.Add(metaDataXmlPath);

	        // The array lists the paths in the order they were written, attachment files included.
	        return new ExportResult()
	        {
		        ExportedFiles = exportedFiles.ToArray()
	        };

        }

        /// <summary>
        /// Returns an empty sequence when field types are off. With the FieldsFlaggedForExport
        /// filter, fields whose type is marked exportable are kept; with any other filter value,
        /// fields whose type is flagged for the all-activity field export are kept instead. The
        /// result is lazy and is materialized by the caller.
        /// </summary>
        private IEnumerable<ts_DataActivityProductionFieldData> GetActivityFieldData(IList<ts_DataActivity> activities, ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionFieldTypes)
            {
                return Enumerable.Empty<ts_DataActivityProductionFieldData>();
            }

            var productionFields = activities.SelectMany(p => p.ActivityProductionFields);

            if (dataSettings.ProductionFieldTypesExportFilter == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
            {
                productionFields = productionFields.Where(f => f.ProductionFieldType.IsExportable);
            }
            else
            {
                productionFields = productionFields.Where(n => n.ProductionFieldType.InAllActivityFieldExport);
            }

            return productionFields;
        }

        /// <summary>
        /// The read-only flag is cleared first because FileInfo.Delete throws on a read-only file;
        /// a path that does not exist is ignored.
        /// </summary>
        private void DeleteExistingFile(string filePath)
        {
            var fi = new FileInfo(filePath);
            if (fi.Exists)
            {
                fi.IsReadOnly = false;
                fi.Delete();
            }
        }

        /// <summary>
        /// Fields whose type has a KnownField value are always dropped. Only the
        /// FieldsFlaggedForExport filter narrows further, to exportable types; with any other
        /// filter value, every remaining field is returned.
        /// </summary>
        private IEnumerable<ts_DataProductionFieldData> GetProductionFieldData(IList<ts_DataProduction> productions, ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionFieldTypes)
            {
                return Enumerable.Empty<ts_DataProductionFieldData>();
            }

            var productionFields = productions.SelectMany(p => p.ProductionFields).Where(n => !n.ProductionFieldType.KnownField.HasValue);

            if (dataSettings.ProductionFieldTypesExportFilter == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
            {
                productionFields = productionFields.Where(f => f.ProductionFieldType.IsExportable);
            }

            return productionFields;
        }

        /// <summary>
        /// Empties a directory depth-first: files are made writable and deleted, then each
        /// subdirectory is emptied before it is deleted. DirectoryInfo.Delete without the recursive
        /// flag needs an empty directory, so this order is required.
        /// </summary>
        private static void ClearDirectory(DirectoryInfo directory)
        {
            foreach (var fi in directory.GetFiles())
            {
                fi.IsReadOnly = false;
                fi.Delete();
            }

            foreach (var dirInfo in directory.GetDirectories())
            {
                ClearDirectory(dirInfo);
                dirInfo.Delete();
            }
        }

        /// <summary>
        /// Removes the whole directory when it exists and does nothing otherwise. Refresh updates
        /// the cached state of the DirectoryInfo, so Exists reads false afterward.
        /// </summary>
        public void CleanUpAttachments(string targetDirectoryPath)
        {
            var attachmentDirectory = new DirectoryInfo(targetDirectoryPath);
            if (attachmentDirectory.Exists)
            {
                ClearDirectory(attachmentDirectory);
                attachmentDirectory.Delete();
                attachmentDirectory.Refresh();
            }
        }
        private void WriteAttachments(IEnumerable<IDataClassAttachment> attachments, int numAttachments, string targetDirectoryPath, List<string> exportedFiles)
        {
            // Nothing is written when the service is not configured or there are no attachments,
            // so an empty export leaves no attachment directory.
            if (!m_productionAttachmentToolsService.IsConfigured() || numAttachments == 0)
            {
                return;
            }

            var directory = new DirectoryInfo(targetDirectoryPath);
            // Create has no effect when the directory already exists.
            directory.Create();

            foreach (var attachment in attachments)
            {
                var attachmentData = m_productionAttachmentToolsService.GetAttachmentData(attachment);

                // An attachment whose data cannot be fetched is skipped silently and does not stop
                // the other copies.
                if (!attachmentData.Success)
                {
                    continue;
                }

                // The file name is the attachment Id plus the original file's extension; for
                // example, Id 42 with "poster.JPG" becomes "42.JPG".
                var targetFilename = attachment.Id + Path.GetExtension(attachment.OriginalFileName);
	            var targetFilePath = Path.Combine(targetDirectoryPath, targetFilename);
                using (var stream = attachmentData.ReturnValue)
                {
                    // File.OpenWrite does not truncate an existing file. In DoExport the directory
                    // was wiped just before, so each target starts empty.
                    using (var fs = File.OpenWrite(targetFilePath))
                    {
                        stream.CopyTo(fs);
	                    // The path is recorded only after the copy finished inside the using
	                    // block; both the source stream and the file are disposed after each
	                    // attachment.
	                    exportedFiles.Add(targetFilePath);
                    }
                }
            }
        }

        private IEnumerable<IProductionDataClassAttachment> GetProductionAttachments(IList<ts_DataProduction> productions, ExportDataSettings dataSettings)
        {
            // Returns no attachments when the export is off, the service is not configured, or the
            // lookup fails; only image attachments are returned.
            if (!dataSettings.ExportProductionAttachments || !m_productionAttachmentToolsService.IsConfigured())
            {
                return Enumerable.Empty<IProductionDataClassAttachment>();
            }

            var attachments = m_productionAttachmentToolsService.GetAttachments(productions);

            if (!attachments.Success)
            {
                return Enumerable.Empty<IProductionDataClassAttachment>();
            }

            var imageAttachments = attachments.ReturnValue.Where(a => a.IsImage);

            return imageAttachments;
        }



        /// <summary>
        /// Overwrites the settings text file with a header (program version, provider name,
        /// revision, creation time and user) and a separator line. It then writes the periods and
        /// one line for each active filter. The separator comes from m_exportDataSettings, which
        /// DoExport set from the same settings object.
        /// </summary>
        private void WriteExportSettingsFile(
            IPlanExport settings, CsvExportSettings csvExportSettings, string file, Encoding encoding)
        {
            using (var sw = new StreamWriter(file, false, encoding))
            {
                var version = ProgramInformation.FromEntryAssembly();

                // When no program information is available, the version is written as "N/A".
                sw.WriteLine("Exported by Jalbeno v{0}, Provider {1}.{2}", version?.GetVersionString() ?? "N/A", FullName, Revision);
                // The "s" format gives the sortable ISO 8601 pattern in local time with no offset.
                sw.WriteLine("Created on {0:s} by {1}", DateTime.Now, ts_evt.Security.User.FullUserName);

                sw.WriteLine(new string('-', 30));

                sw.WriteLine("ActivitiesExportPeriod: {0}", settings.ExportPeriod.ToString("yyyy-MM-dd"));
                // bool.ToString returns "True" or "False", which is lowered here to "true" or
                // "false".
                sw.WriteLine("WithCast: {0}", settings.ExportCastData.ToString(CultureInfo.InvariantCulture).ToLower());

                if (settings.ExportCastData)
                {
                    sw.WriteLine("CastExportPeriod: {0}", settings.CastExportPeriod.ToString("yyyy-MM-dd"));
                    // A null understudy position is written as "No limit".
                    sw.WriteLine("UpToUnderstudyPosition: {0}", csvExportSettings.FilterSettings.UpToUnderstudyPosition?.ToString() ?? "No limit");
                }

                if (csvExportSettings.FilterSettings.UseStagesFilter)
                {
                    // The stage filter is resolved by name again here, and each stage name is
                    // combined with its location id through AddWithBrackets.
                    sw.WriteLine("Stages: {0}", TreeViewHelper.GetStagesByNames(csvExportSettings.FilterSettings.Stages).JoinToString(", ", s => s.Name.AddWithBrackets(s.LocationId.ToString())));
                }

                if (csvExportSettings.FilterSettings.UseActivityStatusFilter)
                {
                    // Each status is written as its name with its id and its Status value
                    // formatted as a number.
                    sw.WriteLine("ActivityStatuses: {0}", TreeViewHelper.GetActivityStatusByNames(csvExportSettings.FilterSettings.ActivityStatusNames).JoinToString(", ", s => s.Name.AddWithBrackets($"{s.ActivityStatusId} / type { s.Status:D}")));
                }

                if (csvExportSettings.FilterSettings.UseActivityCategoriesFilter)
                {
                    sw.WriteLine("ActivityCategories: {0}", TreeViewHelper.GetActivityTypesCaptions(csvExportSettings.FilterSettings.ActivityCategories));
                }

                if (csvExportSettings.FilterSettings.UseOwnerGroupsFilter)
                {
                    sw.WriteLine("OwnerGroups: {0}", ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(csvExportSettings.FilterSettings.OwnerGroups).JoinToString(", ", (g => g.Name.AddWithBrackets(g.OwnerGroupId.ToString()))));
                }

                if (csvExportSettings.FilterSettings.UseRoleOwnerGroupsFilter)
                {
                    sw.WriteLine("CastOwnerGroups: {0}", ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(csvExportSettings.FilterSettings.RoleOwnerGroups).JoinToString(", ", (g => g.Name.AddWithBrackets(g.OwnerGroupId.ToString()))));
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

                sw.WriteLine("ValueSeparator: {0}", m_exportDataSettings.ValueSeparator);
            }
        }

        /// <summary>
        /// A cost unit linked to several exported productions appears once per linking production,
        /// and only when its bookable period overlaps the export period.
        /// </summary>
        private IEnumerable<ts_DataCostUnit> GetCostUnits(IEnumerable<ts_DataProduction> productions,
            Zeitraum period)
        {
            return productions.SelectMany(n => n.CostUnits).Select(nn => nn.CostUnit)
                .Where(nn => nn.BookablePeriod.OverlapsWith(period)).ToList();
        }

        private IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
        {
            return new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
        }

        /// <summary>
        /// Season IDs are put in a HashSet so each production-season link is checked against the
        /// exported seasons in constant time.
        /// </summary>
        private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
        {
            var allSeasons = seasons.Select(n => n.SeasonId).ToHashSet();

            return productions.SelectMany(n => n.ProductionSeasons.Where(n3 => allSeasons.Contains(n3.SeasonId)));
        }

        /// <summary>
        /// Materializes the data to know the row count, reports progress, then writes a header row
        /// followed by one row per item through the builder. The file is overwritten, and quoting
        /// is forced unless UseNoQuotes is set. Three items report 0/3, 1/3, 2/3 and 3/3; empty
        /// data gives a header-only file and one 0/0 report.
        /// </summary>
        private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile, Encoding encoding)
            where TBuilder : CsvDataBuilder<TData>
        {
            var dataList = data.ToList();
            var numberOfData = dataList.Count;
            var currentDataCount = 0;

            ReportProgress(currentDataCount, numberOfData);

            using (var sw = new StreamWriter(targetFile, false, encoding))
            {
                // Reads m_exportDataSettings, so this throws if that field has not been assigned
                // yet.
                using (var csvWriter = new CsvWriter(sw) { ValueSeparator = m_exportDataSettings.ValueSeparator, ForceDelimit = !m_exportDataSettings.UseNoQuotes })
                {
                    //write header line
                    csvWriter.WriteRecord(dataBuilder.GetHeader());

                    foreach (var activitySubscription in dataList)
                    {
                        ReportProgress(++currentDataCount, numberOfData);

                        csvWriter.WriteRecord(dataBuilder.GetData(activitySubscription));
                    }
                }
            }
        }

        /// <summary>
        /// With no IDs, an empty list is returned and no query runs. Otherwise, the IDs are joined
        /// with commas for the person filter, and persons are loaded with minimum data plus
        /// contacts.
        /// </summary>
        private static IList<ts_DataPerson> GetPersons(int[] personIds)
        {
            if (personIds.Length == 0)
            {
                return new List<ts_DataPerson>(0);
            }

            var ids = personIds.JoinToString(",", p => p.ToString(), JoinToStringOptions.ValidateValuesAsIntegerArray);

            var persons = new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter(ids) { PreLoading = PersonPreload.Minimum | PersonPreload.Contacts });
            return persons;
        }

        /// <summary>
        /// Unions person IDs from cast models, basic casts, BJB contracts and publish field data,
        /// so each ID appears once. For example, cast {1,2}, basic cast {2,3}, contracts {3} and
        /// field data {4} give {1,2,3,4}.
        /// </summary>
        private static int[] GetPersonIds(
            IEnumerable<CastOrProductionTeamExportModel> casts,
            IEnumerable<ts_DataBasicCast> basicCasts,
            List<ts_DataContract> bjbContracts,
            IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
        {
            var bjbContractPersonIDs = bjbContracts.Select(contract => contract.PersonId);
            var castPersonIds = casts.Select(cast => cast.Person.PersonId);
            var basicCastPersonIds = basicCasts.Select(cast => cast.Person.PersonId);

            return castPersonIds
                .Union(basicCastPersonIds)
                .Union(bjbContractPersonIDs)
                .Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
        }

        /// <summary>
        /// Seasons overlapping the export period, not only those fully inside it.
        /// </summary>
        private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
        {
            return ts_DataSeason_C.GetOverlappingSeasons(period);
        }

        private static ts_DataProduction_C GetProductionsData(Zeitraum period, ExtendedFilterSettings extendedFilterSettings)
        {
            // The overlapping seasons are fetched again here rather than passed in from DoExport.
            var seasons = ts_DataSeason_C.GetOverlappingSeasons(period);

            var production = new ts_DataProduction_C(ts_evt.aktConnection,
                new ProductionFilter
                {
                    Seasons = seasons,
                    WithInactive = true,
                    NoRehearsalSeason = !extendedFilterSettings.UseActivityCategoriesFilter ||
                                 !TreeViewHelper.GetAuffTypesByNames(extendedFilterSettings.ActivityCategories).Any(n => !n.IsPublic),
                    FilterByPublishInWeb = extendedFilterSettings.EvaluateProductionPublishInWeb,
                    WithJoker = true
                });

            // The details, seasons, cost units and time flows are loaded here because DoExport
            // reads ProductionSeasons, CostUnits and ProductionTimeFlows from the returned
            // productions.
            production.LoadStueckeDetails();
            production.LoadSeasons();
            production.LoadCostUnits();
            production.LoadTimeFlows();

            return production;
        }

        private static ts_DataActivity_C GetActivityData(Zeitraum period, ExtendedFilterSettings extendedSettings)
        {
            // The filter starts with the listed base categories, excludes locked activities, and
            // preloads cast and subscriptions, which DoExport needs for the subscription and cast
            // files.
            var filter = new ActivityFilter(period)
            {
                BaseCategories =
                    ts_DataActivityType_C.ts_BaseCategorys.ActInOut | ts_DataActivityType_C.ts_BaseCategorys.JoinSplit |
                    ts_DataActivityType_C.ts_BaseCategorys.PublicActParent |
                    ts_DataActivityType_C.ts_BaseCategorys.PublicActChild |
                    ts_DataActivityType_C.ts_BaseCategorys.PublicActBoth |
                    ts_DataActivityType_C.ts_BaseCategorys.NotPublicActParent,
                WithLocked = false,
                Preload = ActivityFilter.PreLoading.Standard | ActivityFilter.PreLoading.Cast | ActivityFilter.PreLoading.Subscriptions
            };

            // The stored extended filter settings are applied on top of the base filter before the
            // query runs.
            ExportSettingsHelper.ApplyExtendedFilterSettingsToActivityFilter(filter, extendedSettings);

            var activities = new ts_DataActivity_C(ts_evt.aktConnection, filter);

            return activities;
        }
    }
}
