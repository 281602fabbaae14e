/*
 * Writes a complete set of CSV files for one plan export into the resolved export directory, one
 * file per kind of record, followed by exportSettings.txt and metaData.xml. DoExport loads
 * seasons, productions and activities first and derives most other sets from them (subscriptions,
 * price categories, stages, roles, casts, persons), so the order of its sections matters. Every
 * CSV goes through WriteDataToFile with a CsvDataBuilder that supplies the header and one row per
 * item, and each builder's metadata for six cultures is collected into metaData.xml. The field
 * m_exportDataSettings is shared state that DoExport sets before any file is written;
 * WriteDataToFile and WriteExportSettingsFile read the separator and quoting options from it. The
 * optional BJB, attachment and field-type sections either write their files or delete files left
 * by an earlier run.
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
using Jalbeno.Framework;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.Csv2_1
{
    /// <summary>
    /// Each settings page is registered by its assembly-qualified type name string with a priority.
    /// The second and third pages are tab extensions, and the third uses the TabExtension priority
    /// plus 10.
    /// </summary>
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", ExportPagePriority.High)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ExtendedFilterSettingsPage, TS_Export.Forms", ExportPagePriority.TabExtension)]
    [ExportPage("Jalbeno.Export.Forms.Forms.ExportDataSettingsPage, TS_Export.Forms", ExportPagePriority.TabExtension + 10)]
    public class CsvExport : CsvActivityExportBase
    {
        /// <summary>
        /// Revision is written, together with FullName, into the first line of exportSettings.txt.
        /// </summary>
        public override string Version => "2.1";
        public override string Revision => "1";
        public override bool SupportsUtf8 => true;
        public override bool SupportsDisablingCastDataExport => true;

        /// <summary>
        /// DoExport has an optional section for each of these three flags, switched by
        /// DataSettings.ExportProductionAttachments, ExportProductionFieldTypes and ExportBJB.
        /// </summary>
        public override ExportDataFilters SupportedDataFilters => ExportDataFilters.ProductionAttachments |
                                                                  ExportDataFilters.ProductionFieldTypes |
                                                                  ExportDataFilters.Bjb;

        /// <summary>
        /// The same service both lists production attachments and reads their bytes. When
        /// IsConfigured() returns false, no attachment is listed and no attachment file is written.
        /// </summary>
        private readonly IProductionAttachmentToolsService m_productionAttachmentToolsService;
        /// <summary>
        /// Set by LoadExportDataSettings and again at the start of DoExport. WriteDataToFile reads
        /// ValueSeparator and UseNoQuotes from it, and WriteExportSettingsFile reads
        /// ValueSeparator, so it must be set before any file is written.
        /// </summary>
        private ExportDataSettings m_exportDataSettings;

        /// <summary>
        /// Read-modify-write: loads the stored settings object, or a default one, replaces only its
        /// filter part and stores the whole object back, so the data settings kept alongside
        /// survive.
        /// </summary>
        public override void SaveExtendedFilterSettings(ts_DataPlanExport export,
            ExtendedFilterSettings filterSettings)
        {
            // When no settings are stored for this export, the defaults from GetNewExportSettings
            // are used, so the stored result always holds a filter part.
            CsvExportSettings exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ??
                                               GetNewExportSettings();
            exportSettings.FilterSettings = filterSettings;
            ExportSettingsHelper.SetCsvExportSettingsSettings(export, exportSettings);
        }

        /// <summary>
        /// Same read-modify-write as for the filter settings, but only DataSettings is replaced and
        /// FilterSettings is kept as stored.
        /// </summary>
        public override void SaveExportDataSettings(ts_DataPlanExport export, ExportDataSettings dataSettings)
        {
            CsvExportSettings exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ??
                                               GetNewExportSettings();
            exportSettings.DataSettings = dataSettings;
            ExportSettingsHelper.SetCsvExportSettingsSettings(export, exportSettings);
        }

        /// <summary>
        /// Stores nothing. With no saved settings, the result is the default filter whose
        /// UpToUnderstudyPosition is FourthBasicCast.
        /// </summary>
        public override ExtendedFilterSettings LoadExtendedFilterSettings(ts_DataPlanExport export)
        {
            CsvExportSettings exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ??
                                               GetNewExportSettings();
            return exportSettings.FilterSettings;
        }

        /// <summary>
        /// The nested initializer `FilterSettings = { ... }` does not assign a new object. It sets
        /// UpToUnderstudyPosition on the FilterSettings instance that the CsvExportSettings
        /// constructor already created, and it is the only default this method changes.
        /// </summary>
        private static CsvExportSettings GetNewExportSettings()
        {
            return new CsvExportSettings
            {
                FilterSettings = { UpToUnderstudyPosition = KnownUnderstudyPositions.FourthBasicCast}
            };
        }

        /// <summary>
        /// Besides returning the data settings, this caches them in m_exportDataSettings as a side
        /// effect.
        /// </summary>
        public override ExportDataSettings LoadExportDataSettings(ts_DataPlanExport export)
        {
            CsvExportSettings exportSettings = ExportSettingsHelper.GetCsvExportSettings(export) ??
                                               GetNewExportSettings();
            m_exportDataSettings = exportSettings.DataSettings;
            return exportSettings.DataSettings;
        }

        public CsvExport(IProductionAttachmentToolsService productionAttachmentToolsService)
        {
            m_productionAttachmentToolsService = productionAttachmentToolsService;
        }

        /// <summary>
        /// Each section below follows the same three steps: write the CSV, add its path to
        /// exportedFiles and add the builder's metadata to csvFileList. exportedFiles becomes the
        /// result.
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings)
        {
            // This encoding is used for every CSV and for exportSettings.txt. metaData.xml is
            // always written as UTF-8.
            Encoding fileEncoding = ExportHelper.GetFileEncoding(settings, this);
            var exportedFiles = new List<string>();
            string targetDirectory = settings.GetResolvedExportPath();
            // Directory.CreateDirectory also creates any missing parent directories of the
            // resolved path.
            if (!Directory.Exists(targetDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
            }

            // The settings are read again from the export itself. Overwriting m_exportDataSettings
            // here makes every following WriteDataToFile call use the separator and quoting of
            // this export, whatever LoadExportDataSettings cached earlier.
            var csvExportSettings = ExportSettingsHelper.GetCsvExportSettings(settings) ?? GetNewExportSettings();
            m_exportDataSettings = csvExportSettings.DataSettings;
            // Holds one metadata entry per CSV written in this run, in write order. Neither
            // exportSettings.txt nor the attachment files get an entry.
            var csvFileList = new List<CsvFile>();
            // The same six cultures are passed to every builder's GetMetaData call.
            var culturesToDo = new[]
            {
                new CultureInfo("de"),
                new CultureInfo("en"),
                new CultureInfo("fi"),
                new CultureInfo("fr"),
                new CultureInfo("nl"),
                new CultureInfo("cs")
            };

            // Saisondaten
            Zeitraum castPeriod;
            // The export period selects seasons, productions, activities, cost units and BJB
            // contracts. Casts use their own CastExportPeriod.
            Zeitraum period = settings.ExportPeriod;
            // Materialised once because seasons feeds several later steps: season productions,
            // season subscriptions, casts, basic casts and the basic-cast grouping.
            IList<ts_DataSeason> seasons = GetSeasonsData(period).ToList();
            var seasonDataBuilder = new SeasonDataBuilder();
            string seasonsFilePath = Path.Combine(targetDirectory, "seasons.csv");
            WriteDataToFile(seasons, seasonDataBuilder, seasonsFilePath, fileEncoding);
            exportedFiles.Add(seasonsFilePath);
            csvFileList.Add(seasonDataBuilder.GetMetaData(culturesToDo));

            // Produktionsdaten
            ts_DataProduction_C productions = GetProductionsData(period, csvExportSettings.FilterSettings);
            // The builder receives true exactly when production field types are not exported as
            // separate files.
            var devisionDataBuilder = new ProductionDataBuilder(!csvExportSettings.DataSettings.ExportProductionFieldTypes);
            string productionsFilePath = Path.Combine(targetDirectory, "productions.csv");
            WriteDataToFile(productions, devisionDataBuilder, productionsFilePath, fileEncoding);
            exportedFiles.Add(productionsFilePath);
            csvFileList.Add(devisionDataBuilder.GetMetaData(culturesToDo));

            // Keeps flows that have no child production and flows whose child differs from their
            // own production, and drops those pointing back to themselves. For example,
            // ProductionId 7 with ChildProductionId 7 is dropped, while 7 with null or with 9 is
            // kept.
            IEnumerable<ts_DataProductionTimeFlow> productionTimeFlows = productions.SelectMany(p => p.ProductionTimeFlows).Where(n => !n.ChildProductionId.HasValue || n.ChildProductionId.Value != n.ProductionId);
            string productionTimeFlowsFilePath = Path.Combine(targetDirectory, "productiontimeflows.csv");
            // The builder receives the ExportTimeFlowDurationAlways option unchanged.
            var productionTimeFlowDataBuilder = new ProductionTimeFlowDataBuilder(csvExportSettings.DataSettings.ExportTimeFlowDurationAlways);
            WriteDataToFile(productionTimeFlows, productionTimeFlowDataBuilder, productionTimeFlowsFilePath, fileEncoding);
            exportedFiles.Add(productionTimeFlowsFilePath);
            csvFileList.Add(productionTimeFlowDataBuilder.GetMetaData(culturesToDo));

            // Aktivitäten
            ts_DataActivity_C activities = GetActivityData(period, csvExportSettings.FilterSettings);
            // The activities come from GetActivityData, which applies the export period and the
            // extended filter settings.
            string activitiesPath = Path.Combine(targetDirectory, "activities.csv");
            var activityDataBuilder = new ActivityDataBuilder(!csvExportSettings.DataSettings.ExportProductionFieldTypes);
            WriteDataToFile(activities, activityDataBuilder, activitiesPath, fileEncoding);
            csvFileList.Add(activityDataBuilder.GetMetaData(culturesToDo));
            exportedFiles.Add(activitiesPath);

            // Aktivität Abos
            string auffAboPath = Path.Combine(targetDirectory, "activitysubscriptions.csv");
            // Flattens the subscriptions of every exported activity without Distinct, so a
            // subscription listed on two activities gives two rows.
            IEnumerable<ts_DataActivitySubscription> subscriptions =
                activities.SelectMany(activity => activity.Subscriptions, (activity, subscription) => subscription);
            var activitySubscriptionDataBuilder = new ActivitySubscriptionDataBuilder();
            WriteDataToFile(subscriptions, activitySubscriptionDataBuilder, auffAboPath, fileEncoding);
            exportedFiles.Add(auffAboPath);
            csvFileList.Add(activitySubscriptionDataBuilder.GetMetaData(culturesToDo));

            // Saison Produktionsdaten
            IEnumerable<ts_DataProductionInSeason> seasonProductionsData = GetSeasonProductions(productions, seasons);
            // Only production-season entries whose season overlaps the export period are kept; see
            // GetSeasonProductions.
            string seasonProductionsFilePath = Path.Combine(targetDirectory, "seasonproductions.csv");
            var seasonProductionDataBuilder = new SeasonProductionDataBuilder();
            WriteDataToFile(seasonProductionsData, seasonProductionDataBuilder, seasonProductionsFilePath, fileEncoding);
            exportedFiles.Add(seasonProductionsFilePath);
            csvFileList.Add(seasonProductionDataBuilder.GetMetaData(culturesToDo));

            // Preisgruppen
            var priceCategories = new ts_DataPriceCategory_C(ts_evt.aktConnection, activities.Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId.HasValue).Select(n => n.AuffDetails.PriceCategoryId.Value).Union(seasonProductionsData.Where(n => n.PriceId.HasValue).Select(n => n.PriceId.Value)));
            string priceCategoriesFilePath = Path.Combine(targetDirectory, "pricegroups.csv");
            var priceCategoriesDataBuilder = new PriceGroupsDataBuilder();
            WriteDataToFile(priceCategories, priceCategoriesDataBuilder, priceCategoriesFilePath, fileEncoding);
            exportedFiles.Add(priceCategoriesFilePath);
            csvFileList.Add(priceCategoriesDataBuilder.GetMetaData(culturesToDo));

            // Genres
            IEnumerable<ts_DataGenre> genres =
                ts_evt.DataCache
                    .GetMasterDataList<ts_DataGenre_C, ts_DataGenre>()
                    .Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.WtProduktionen));
            // HasFlag keeps every genre whose WorkTyp includes the productions bit, even when
            // other bits are also set.
            string genresFilePath = Path.Combine(targetDirectory, "genres.csv");
            var genreDataBuilder = new GenreDataBuilder();
            WriteDataToFile(genres, genreDataBuilder, genresFilePath, fileEncoding);
            exportedFiles.Add(genresFilePath);
            csvFileList.Add(genreDataBuilder.GetMetaData(culturesToDo));

            // Hauptgenres
            var mainGenres = new ts_DataMainGenre_C(ts_evt.aktConnection);
            // Main genres are loaded in full through the connection and written under the file
            // name branches.csv.
            string mainGenresFilePath = Path.Combine(targetDirectory, "branches.csv");
            var genreBranchDataBuilder = new BranchDataBuilder();
            WriteDataToFile(mainGenres, genreBranchDataBuilder, mainGenresFilePath, fileEncoding);
            exportedFiles.Add(mainGenresFilePath);
            csvFileList.Add(genreBranchDataBuilder.GetMetaData(culturesToDo));

            // Standorte
            IEnumerable<ts_DataLocation> stages = csvExportSettings.FilterSettings.UseStagesFilter
                ? TreeViewHelper.GetStagesByNames(csvExportSettings.FilterSettings.Stages, false)
                : activities.Select(n => n.Stage).Distinct();
            // With the stage filter on, the stages named in the filter are written even if no
            // exported activity uses them. Otherwise the file holds the distinct stages of the
            // exported activities, where Distinct relies on the location type's equality.
            string stagesFilePath = Path.Combine(targetDirectory, "stages.csv");
            var stageDataBuilder = new StageDataBuilder();
            WriteDataToFile(stages, stageDataBuilder, stagesFilePath, fileEncoding);
            exportedFiles.Add(stagesFilePath);
            csvFileList.Add(stageDataBuilder.GetMetaData(culturesToDo));

            // Saison Abos
            var seasonSubscriptions = new ts_DataSubscription_C(ts_evt.aktConnection, seasons);
            // Season subscriptions are loaded for the exported seasons only.
            string seasonSubscriptionsFilePath = Path.Combine(targetDirectory, "seasonsubscriptions.csv");
            var seasonSubscriptionDataBuilder = new SeasonSubscriptionsDataBuilder();
            WriteDataToFile(seasonSubscriptions, seasonSubscriptionDataBuilder, seasonSubscriptionsFilePath, fileEncoding);
            exportedFiles.Add(seasonSubscriptionsFilePath);
            csvFileList.Add(seasonSubscriptionDataBuilder.GetMetaData(culturesToDo));

            // Abos
            IEnumerable<ts_DataSubscriptionType> subscriptionTypes =
                seasonSubscriptions.Select(n => n.SubscriptionMain).Distinct();
            // Only subscription types referenced by an exported season subscription are written,
            // each once under the type's equality.
            string subscriptionTypesFilePath = Path.Combine(targetDirectory, "subscriptions.csv");
            var subscriptionDataBuilder = new SubscriptionsDataBuilder();
            WriteDataToFile(subscriptionTypes, subscriptionDataBuilder, subscriptionTypesFilePath, fileEncoding);
            exportedFiles.Add(subscriptionTypesFilePath);
            csvFileList.Add(subscriptionDataBuilder.GetMetaData(culturesToDo));

            // Rollen
            string rolesFilePath = Path.Combine(targetDirectory, "roles.csv");
            // null is passed to GetRoles when the role owner group filter is off. With the filter
            // on, the configured primary keys are resolved through the data cache.
            List<ts_DataOwnerGroup> castOwnerGroups = csvExportSettings.FilterSettings.UseRoleOwnerGroupsFilter
                ? ts_evt.DataCache
                    .GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(csvExportSettings.FilterSettings.RoleOwnerGroups)
                    .ToList()
                : null;
            // The roles are computed before casts and basic casts because both of them take this
            // list as input.
            IList<ts_DataRole> roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productions, castOwnerGroups);
            var roleDataBuilder = new RoleDataBuilder();
            WriteDataToFile(roles, roleDataBuilder, rolesFilePath, fileEncoding);
            exportedFiles.Add(rolesFilePath);
            csvFileList.Add(roleDataBuilder.GetMetaData(culturesToDo));

            // Besetzungen
            string castsFilePath = Path.Combine(targetDirectory, "casts.csv");
            IList<CastOrProductionTeamExportModel> casts;
            // Without cast data, casts.csv still gets written with only its header. The cast list
            // then also adds no person ids to persons.csv.
            if (settings.ExportCastData)
            {
                // castPeriod is assigned only in this branch and is used only inside the lambda
                // below.
                castPeriod = settings.CastExportPeriod;
                // The activities passed in must lie in the cast period. When
                // EvaluateProductionPublishCast is set, their production must also have
                // WebPublishSoli.
                casts = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection,
                    activities.Where(n =>
                            castPeriod.ContainsDate(n.Date) &&
                            (!csvExportSettings.FilterSettings.EvaluateProductionPublishCast ||
                             n.Production.WebPublishSoli)).ToList(), roles, seasons);
            }
            else
            {
                casts = new List<CastOrProductionTeamExportModel>(0);
            }

            var csvCastDataBuilder = new CastDataBuilder();
            WriteDataToFile(casts, csvCastDataBuilder, castsFilePath, fileEncoding);
            exportedFiles.Add(castsFilePath);
            csvFileList.Add(csvCastDataBuilder.GetMetaData(culturesToDo));

            //Festivals / Projekte
            IList<ts_DataProductionSetItem> productionSetDataItems =
                ProductionSetItemExportModel.GetProductionSetItems(ts_evt.aktConnection, productions);
            // The set items come from the exported productions. The sets below are then derived
            // from these items, so the items must be loaded first.
            string productionSetItemsFilePath = Path.Combine(targetDirectory, "ProjectFestivalItems.csv");
            var productionSetItemDataBuilder = new ProductionSetItemDataBuilder();
            WriteDataToFile(productionSetDataItems, productionSetItemDataBuilder, productionSetItemsFilePath, fileEncoding);
            exportedFiles.Add(productionSetItemsFilePath);
            csvFileList.Add(productionSetItemDataBuilder.GetMetaData(culturesToDo));

            // Only production sets referenced by at least one exported item are written.
            IList<ts_DataProductionSet> productionSetData =
                ProductionSetExportModel.GetProductionSets(ts_evt.aktConnection, productionSetDataItems);
            string productionSetsFilePath = Path.Combine(targetDirectory, "ProjectsFestivals.csv");
            var productionSetDataBuilder = new ProductionSetDataBuilder();
            WriteDataToFile(productionSetData, productionSetDataBuilder, productionSetsFilePath, fileEncoding);
            exportedFiles.Add(productionSetsFilePath);
            csvFileList.Add(productionSetDataBuilder.GetMetaData(culturesToDo));

            // Rollenarten
            IEnumerable<ts_DataRoleType> roleTypeData =
                new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
            // Role types marked IsInternal are left out of roleTypes.csv.
            string roleTypesFilePath = Path.Combine(targetDirectory, "roleTypes.csv");
            var roleCategoryDataBuilder = new RoleCategoryDataBuilder();
            WriteDataToFile(roleTypeData, roleCategoryDataBuilder, roleTypesFilePath, fileEncoding);
            exportedFiles.Add(roleTypesFilePath);
            csvFileList.Add(roleCategoryDataBuilder.GetMetaData(culturesToDo));

            // Aktivitaetsarten
            var activityCategories = csvExportSettings.FilterSettings.UseActivityCategoriesFilter
                ? TreeViewHelper.GetAuffTypesByNames(csvExportSettings.FilterSettings.ActivityCategories, false)
                : ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
                    .Where(a => a.IsPublic);
            // With the category filter on, the categories named in it are written, including
            // non-public ones. Otherwise every public activity type from the cache is written.
            string activityCategoriesFilePath = Path.Combine(targetDirectory, "activitycategories.csv");
            var activityCategoryDataBuilder = new ActivityCategoryDataBuilder();
            WriteDataToFile(activityCategories, activityCategoryDataBuilder, activityCategoriesFilePath, fileEncoding);
            exportedFiles.Add(activityCategoriesFilePath);
            csvFileList.Add(activityCategoryDataBuilder.GetMetaData(culturesToDo));

            // Adresse Adresskategorien
            var contactCategories = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
            // All contact categories from the cache are written, with no filter.
            string contactCategoriesFilePath = Path.Combine(targetDirectory, "contactcategories.csv");
            var contactCategoryDataBuilder = new ContactCategoriesDataBuilder();
            WriteDataToFile(contactCategories, contactCategoryDataBuilder, contactCategoriesFilePath, fileEncoding);
            exportedFiles.Add(contactCategoriesFilePath);
            csvFileList.Add(contactCategoryDataBuilder.GetMetaData(culturesToDo));

            // Basicbesetzungen
            string basicCastsFilePath = Path.Combine(targetDirectory, "basiccasts.csv");
            // Basic casts are loaded only when cast data is exported, and only published ones for
            // the exported roles and seasons up to the configured understudy position. The
            // production restriction applies only with EvaluateProductionPublishCast: it then
            // admits productions publishing either soli or team, and is null otherwise.
            IList<ts_DataBasicCast> basicCastData = settings.ExportCastData
                ? new ts_DataBasicCast_C(ts_evt.aktConnection,
                    new BasicCastFilter
                    {
                        Roles = roles,
                        Seasons = seasons,
                        OnlyPublished = true,
                        Productions = csvExportSettings.FilterSettings.EvaluateProductionPublishCast
                            ? productions.Where(n => n.WebPublishSoli || n.WebPublishTeam)
                            : null,
                        UpToUnderstudyPosition = csvExportSettings.FilterSettings.UpToUnderstudyPosition
                    })
                    .ToList()
                : new List<ts_DataBasicCast>(0);
            // The query above admits a production if either publish flag is set. This pass splits
            // it by role type. For example, a production with WebPublishTeam true and
            // WebPublishSoli false keeps basic casts on non-soli roles and drops those on soli
            // roles.
            if (csvExportSettings.FilterSettings.EvaluateProductionPublishCast)
            {
                basicCastData = basicCastData
                    .Where(b =>
                        (b.Role.Production.WebPublishTeam && !b.Role.RoleType.IsSoli) ||
                        (b.Role.Production.WebPublishSoli && b.Role.RoleType.IsSoli)).ToList();
            }

            // Only the flattened BasicCastsByRoleGroupPosition entries become rows. The ungrouped
            // basicCastData list is still what feeds the person ids further down.
            IEnumerable<BasicCastsByRole> basicCastsByRole =
                BasicCastsByRole.GetRoleCasts(basicCastData, seasons, 4);
            var basicCastDataBuilder = new BasicCastDataBuilder();
            WriteDataToFile(basicCastsByRole.SelectMany(n => n.BasicCastsByRoleGroupPosition), basicCastDataBuilder,
                basicCastsFilePath, fileEncoding);
            exportedFiles.Add(basicCastsFilePath);
            csvFileList.Add(basicCastDataBuilder.GetMetaData(culturesToDo));

            // All four BJB paths are built outside the branch so that the else branch can delete
            // files left by an earlier run.
            string bjbDepartmentPath = Path.Combine(targetDirectory, "bjbdepartments.csv");
            string bjbSubDividionPath = Path.Combine(targetDirectory, "bjbsubdevisions.csv");
            string bjbFunctionsPath = Path.Combine(targetDirectory, "bjbfunctions.csv");
            string bjbPersonFunctionPath = Path.Combine(targetDirectory, "bjbpersonsfunctions.csv");
            List<ts_DataContract> bjbContracts;

            if (csvExportSettings.DataSettings.ExportBJB)
            {
                // Departments, subdivisions and functions are written in full from the data cache.
                var bjbDepartements =
                    ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
                var bjbDepartmentDataBuilder = new BuehnenJahrbuchDepartmentDataBuilder();
                WriteDataToFile(bjbDepartements, bjbDepartmentDataBuilder, bjbDepartmentPath, fileEncoding);
                exportedFiles.Add(bjbDepartmentPath);
                csvFileList.Add(bjbDepartmentDataBuilder.GetMetaData(culturesToDo));

                var bjbSubDevisions =
                    ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
                var bjbSubdivisionDataBuilder = new BuehnenJahrbuchSubdivisionDataBuilder();
                WriteDataToFile(bjbSubDevisions, bjbSubdivisionDataBuilder, bjbSubDividionPath, fileEncoding);
                exportedFiles.Add(bjbSubDividionPath);
                csvFileList.Add(bjbSubdivisionDataBuilder.GetMetaData(culturesToDo));

                var bjbFunctions =
                    ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
                var bjbFunctionDataBuilder = new BuehnenJahrbuchFunctionDataBuilder();
                WriteDataToFile(bjbFunctions, bjbFunctionDataBuilder, bjbFunctionsPath, fileEncoding);
                exportedFiles.Add(bjbFunctionsPath);
                csvFileList.Add(bjbFunctionDataBuilder.GetMetaData(culturesToDo));

                // Contracts are loaded only when cast data is exported: people only, active and
                // inactive, within the export period, and only those with a BJBAufgabeNr value.
                bjbContracts = settings.ExportCastData
                    ? new ts_DataContract_C(ts_evt.aktConnection,
                            new ContractFilter
                            {
                                CompanyOrPerson = PersonFilter.CompanyPerson.PeopleOnly,
                                Period = period,
                                ActiveInactiveFilter = FilterActiveInactivePersons.All
                            })
                        .Where(c => c.BJBAufgabeNr.HasValue).ToList()
                    : new List<ts_DataContract>(0);
                var bjbPersonFunctionDataBuilder = new BuehnenJahrbuchPersonsFunctionsDataBuilder();
                WriteDataToFile(bjbContracts, bjbPersonFunctionDataBuilder, bjbPersonFunctionPath, fileEncoding);
                exportedFiles.Add(bjbPersonFunctionPath);
                csvFileList.Add(bjbPersonFunctionDataBuilder.GetMetaData(culturesToDo));
            }
            else
            {
                // With BJB disabled, stale BJB files are removed, and the empty contract list adds
                // no person ids.
                DeleteExistingFile(bjbDepartmentPath);
                DeleteExistingFile(bjbSubDividionPath);
                DeleteExistingFile(bjbFunctionsPath);
                DeleteExistingFile(bjbPersonFunctionPath);
                bjbContracts = new List<ts_DataContract>(0);
            }

            // Erst nachdem casts die MenschenIds bekommen haben auswerten
            var personFieldContactWishesList =
                new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());
            // The person ids are the union of cast persons, basic-cast persons, BJB contract
            // persons and persons holding publish-field data, with duplicates removed. For
            // example, casts {1,2}, basic casts {2,3}, no contracts and publish field {4} give
            // {1,2,3,4}.
            IList<ts_DataPerson> persons =
                GetPersons(GetPersonIds(casts, basicCastData, bjbContracts, personFieldContactWishesList));
            string personsFilePath = Path.Combine(targetDirectory, "persons.csv");
            var personDataBuilder = new PersonDataBuilder();
            WriteDataToFile(persons, personDataBuilder, personsFilePath, fileEncoding);
            exportedFiles.Add(personsFilePath);
            csvFileList.Add(personDataBuilder.GetMetaData(culturesToDo));

            // Saison Verkaufsstatus
            var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
            // Sale states, activity statuses, seating plans and seat groups are each written in
            // full from the data cache.
            string saleStateFilePath = Path.Combine(targetDirectory, "salestates.csv");
            var saleStateDataBuilder = new SaleStateDataBuilder();
            WriteDataToFile(saleStates, saleStateDataBuilder, saleStateFilePath, fileEncoding);
            exportedFiles.Add(saleStateFilePath);
            csvFileList.Add(saleStateDataBuilder.GetMetaData(culturesToDo));

            // Veranstaltung Status
            var statusEntries =
                ts_evt.DataCache.GetMasterDataList<ts_DataActivityStatus_C, ts_DataActivityStatus>();
            string activityStatusFilePath = Path.Combine(targetDirectory, "activityStatus.csv");
            var activityStatusDataBuilder = new ActivityStatusDataBuilder();
            WriteDataToFile(statusEntries, activityStatusDataBuilder, activityStatusFilePath, fileEncoding);
            exportedFiles.Add(activityStatusFilePath);
            csvFileList.Add(activityStatusDataBuilder.GetMetaData(culturesToDo));

            // Sitzplan
            var seatingPlans = ts_evt.DataCache
                                     .GetMasterDataList<ts_DataSeatingPlan_C, ts_DataSeatingPlan>();
            string seatingPlanFilePath = Path.Combine(targetDirectory, "seatingplans.csv");
            var seatingPlansDataBuilder = new SeatingPlansDataBuilder();
            WriteDataToFile(seatingPlans, seatingPlansDataBuilder, seatingPlanFilePath, fileEncoding);
            exportedFiles.Add(seatingPlanFilePath);
            csvFileList.Add(seatingPlansDataBuilder.GetMetaData(culturesToDo));

            // Platzgruppen
            var seatingGroups = ts_evt.DataCache
                                      .GetMasterDataList<ts_DataSeatGroup_C, ts_DataSeatGroup>();
            string seatingGroupFilePath = Path.Combine(targetDirectory, "seatinggroups.csv");
            var seatingGroupsDataBuilder = new SeatingGroupsDataBuilder();
            WriteDataToFile(seatingGroups, seatingGroupsDataBuilder, seatingGroupFilePath, fileEncoding);
            exportedFiles.Add(seatingGroupFilePath);
            csvFileList.Add(seatingGroupsDataBuilder.GetMetaData(culturesToDo));

            // Ticketpreise
            var ticketPrices = new ts_DataTicketPrice_C(ts_evt.aktConnection);
            // Ticket prices are loaded in full through the connection, without any period or
            // production filter.
            string ticketPriceFilePath = Path.Combine(targetDirectory, "ticketprices.csv");
            var ticketPricesDataBuilder = new TicketPricesDataBuilder();
            WriteDataToFile(ticketPrices, ticketPricesDataBuilder, ticketPriceFilePath, fileEncoding);
            exportedFiles.Add(ticketPriceFilePath);
            csvFileList.Add(ticketPricesDataBuilder.GetMetaData(culturesToDo));

            // Kostenträger
            IEnumerable<ts_DataCostUnit> costUnits = GetCostUnits(productions, period);
            // Only cost units of the exported productions whose bookable period overlaps the
            // export period are written; see GetCostUnits.
            string costUnitsFilePath = Path.Combine(targetDirectory, "costunits.csv");
            var costUnitDataBuilder = new CostUnitDataBuilder();
            WriteDataToFile(costUnits, costUnitDataBuilder, costUnitsFilePath, fileEncoding);
            exportedFiles.Add(costUnitsFilePath);
            csvFileList.Add(costUnitDataBuilder.GetMetaData(culturesToDo));

            // Modulgruppen
            IEnumerable<ts_DataOwnerGroup> moduleGroups = GetModuleGroups();
            // Module groups are written as loaded by GetModuleGroups, with no filter applied here.
            string moduleGroupsFilePath = Path.Combine(targetDirectory, "modulegroups.csv");
            var moduleGroupDataBuilder = new ModuleGroupDataBuilder();
            WriteDataToFile(moduleGroups, moduleGroupDataBuilder, moduleGroupsFilePath, fileEncoding);
            exportedFiles.Add(moduleGroupsFilePath);
            csvFileList.Add(moduleGroupDataBuilder.GetMetaData(culturesToDo));

            // Production attachments
            string productionAttachmentsPath = Path.Combine(targetDirectory, "productionattachments.csv");
            // The attachment directory is always removed first. An enabled export therefore starts
            // from an empty directory, and a disabled one leaves no old images behind.
            var targetAttachmentDirectoryPath = Path.Combine(targetDirectory, @"productionattachments");
            CleanUpAttachments(targetAttachmentDirectoryPath);
            if (csvExportSettings.DataSettings.ExportProductionAttachments)
            {
                // Materialised so that the CSV rows, the count and the copied files all come from
                // the same list.
                List<IProductionDataClassAttachment> attachments = GetProductionAttachments(productions, csvExportSettings.DataSettings).ToList();
                var productionAttachmentDataBuilder = new ProductionAttachmentDataBuilder();
                WriteDataToFile(attachments, productionAttachmentDataBuilder, productionAttachmentsPath, fileEncoding);
                exportedFiles.Add(productionAttachmentsPath);
                csvFileList.Add(productionAttachmentDataBuilder.GetMetaData(culturesToDo));
                // Every attachment file copied successfully is added to exportedFiles inside
                // WriteAttachments.
                WriteAttachments(attachments, attachments.Count, targetAttachmentDirectoryPath, exportedFiles);
            }
            else
            {
                // Only the CSV has to be deleted here, because CleanUpAttachments has already
                // removed the directory.
                DeleteExistingFile(productionAttachmentsPath);
            }

            // Production fields
            string productionFieldsPath = Path.Combine(targetDirectory, "productionfielddata.csv");
            string activityFieldsPath = Path.Combine(targetDirectory, "activityproductionfielddata.csv");
            string productionFieldTypesPath = Path.Combine(targetDirectory, "productionfieldtypes.csv");
            // All three field files exist only when field types are exported. Otherwise, files
            // from an earlier run are deleted.
            if (csvExportSettings.DataSettings.ExportProductionFieldTypes)
            {
                var productionFieldData = GetProductionFieldData(productions, csvExportSettings.DataSettings).ToList();
                var productionFieldDataBuilder = new ProductionFieldDataBuilder();
                WriteDataToFile(productionFieldData, productionFieldDataBuilder, productionFieldsPath, fileEncoding);
                exportedFiles.Add(productionFieldsPath);
                csvFileList.Add(productionFieldDataBuilder.GetMetaData(culturesToDo));

                var activityFieldData = GetActivityFieldData(activities, csvExportSettings.DataSettings).ToList();
                var activityFieldDataBuilder = new ActivityProductionFieldDataBuilder();
                WriteDataToFile(activityFieldData, activityFieldDataBuilder, activityFieldsPath, fileEncoding);
                exportedFiles.Add(activityFieldsPath);
                csvFileList.Add(activityFieldDataBuilder.GetMetaData(culturesToDo));

                // Only field types referenced by at least one written production or activity field
                // row are listed.
                var productionFieldTypeData = productionFieldData
                    .Select(f => f.ProductionFieldType)
                    .Union(activityFieldData.Select(f => f.ProductionFieldType))
                    .Distinct();
                var productionFieldTypesDataBuilder = new ProductionFieldTypesDataBuilder();
                WriteDataToFile(productionFieldTypeData, productionFieldTypesDataBuilder, productionFieldTypesPath, fileEncoding);
                exportedFiles.Add(productionFieldTypesPath);
                csvFileList.Add(productionFieldTypesDataBuilder.GetMetaData(culturesToDo));
            }
            else
            {
                DeleteExistingFile(productionFieldsPath);
                DeleteExistingFile(activityFieldsPath);
                DeleteExistingFile(productionFieldTypesPath);
            }

            // Export Settings
            string exportSettingsFilePath = Path.Combine(targetDirectory, "exportSettings.txt");
            // Written after all CSVs and in the same encoding; see WriteExportSettingsFile.
            WriteExportSettingsFile(settings, csvExportSettings, exportSettingsFilePath, fileEncoding);
            exportedFiles.Add(exportSettingsFilePath);

            //Metadata
            string metaDataFilePath = Path.Combine(targetDirectory, "metaData.xml");
            // metaData.xml is always UTF-8 regardless of fileEncoding. It lists only the CSVs
            // written in this run, so skipped optional files have no entry.
            ts_Serialization.SaveObjectToFile(new CsvMetaData
            {
                CsvFiles = csvFileList.ToArray()
            }, metaDataFilePath, Encoding.UTF8);
            exportedFiles.Add(metaDataFilePath);
            // The result lists every CSV, exportSettings.txt, metaData.xml and each copied
            // attachment file.
            return new ExportResult
            {
                ExportedFiles = exportedFiles.ToArray()
            };
        }

        /// <summary>
        /// Returns nothing when field types are off. With FieldsFlaggedForExport it keeps fields
        /// whose type IsExportable, and with any other filter value only those whose type has
        /// InAllActivityFieldExport.
        /// </summary>
        private IEnumerable<ts_DataActivityProductionFieldData> GetActivityFieldData(IList<ts_DataActivity> activities, ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionFieldTypes)
            {
                return Enumerable.Empty<ts_DataActivityProductionFieldData>();
            }

            IEnumerable<ts_DataActivityProductionFieldData> fieldData = activities.SelectMany(p => p.ActivityProductionFields);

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
        /// The read-only flag is cleared first because FileInfo.Delete throws
        /// UnauthorizedAccessException on read-only files. A missing file is a no-op.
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
        /// Fields whose type has a KnownField value are always excluded. Unlike the activity
        /// variant, filter values other than FieldsFlaggedForExport keep all remaining fields.
        /// </summary>
        private IEnumerable<ts_DataProductionFieldData> GetProductionFieldData(IList<ts_DataProduction> productions, ExportDataSettings dataSettings)
        {
            if (!dataSettings.ExportProductionFieldTypes)
            {
                return Enumerable.Empty<ts_DataProductionFieldData>();
            }

            IEnumerable<ts_DataProductionFieldData> fieldData = productions.SelectMany(p => p.ProductionFields)
                                                                           .Where(n => !n.ProductionFieldType.KnownField
                                                                                           .HasValue);

            if (dataSettings.ProductionFieldTypesExportFilter == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
            {
                fieldData = fieldData.Where(f => f.ProductionFieldType.IsExportable);
            }

            return fieldData;
        }

        /// <summary>
        /// Deletes the files first, clearing read-only as in DeleteExistingFile, then empties and
        /// deletes each subdirectory recursively. The parameterless DirectoryInfo.Delete only
        /// removes an empty directory, and the directory passed in is left in place, empty.
        /// </summary>
        private static void ClearDirectory(DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles())
            {
                file.IsReadOnly = false;
                file.Delete();
            }

            foreach (DirectoryInfo dir in directory.GetDirectories())
            {
                ClearDirectory(dir);
                dir.Delete();
            }
        }

        /// <summary>
        /// Removes the whole directory tree, and does nothing when the directory does not exist.
        /// Refresh updates the cached state of the DirectoryInfo after deletion.
        /// </summary>
        public void CleanUpAttachments(string targetDirectoryPath)
        {
            var directoryInfo = new DirectoryInfo(targetDirectoryPath);
            if (directoryInfo.Exists)
            {
                ClearDirectory(directoryInfo);
                directoryInfo.Delete();
                directoryInfo.Refresh();
            }
        }

        private void WriteAttachments(IEnumerable<IDataClassAttachment> attachments, int numAttachments,
            string targetDirectoryPath, List<string> exportedFiles)
        {
            // Returning early when the service is unconfigured or there are no attachments means
            // no empty attachment directory is created.
            if (!m_productionAttachmentToolsService.IsConfigured() || numAttachments == 0)
            {
                return;
            }

            var targetDirectory = new DirectoryInfo(targetDirectoryPath);
            // Creates the directory that CleanUpAttachments removed earlier. DirectoryInfo.Create
            // does nothing if it already exists.
            targetDirectory.Create();

            foreach (IDataClassAttachment attachment in attachments)
            {
                OperationResult<Stream> readResult = m_productionAttachmentToolsService.GetAttachmentData(attachment);
                // An attachment whose read fails is skipped without a file or an entry in
                // exportedFiles.
                if (readResult.Success)
                {
                    // The name is the attachment id plus the extension of the original name, with
                    // its dot and case kept. For example, id 42 and "poster.JPG" give "42.JPG".
                    string targetFileName = attachment.Id + Path.GetExtension(attachment.OriginalFileName);
                    string targetFilePath = Path.Combine(targetDirectoryPath, targetFileName);
                    using (Stream inputStream = readResult.ReturnValue)
                    {
                        // File.OpenWrite does not truncate an existing file. Here the directory
                        // was recreated empty by the cleanup in DoExport, so each target file is
                        // new.
                        using (FileStream outFile = File.OpenWrite(targetFilePath))
                        {
                            inputStream.CopyTo(outFile);
                            exportedFiles.Add(targetFilePath);
                        }
                    }
                }
            }
        }

        private IEnumerable<IProductionDataClassAttachment> GetProductionAttachments(IList<ts_DataProduction> productions, ExportDataSettings dataSettings)
        {
            // Yields nothing when attachments are disabled, the service is unconfigured or listing
            // fails. Otherwise only attachments flagged IsImage are returned.
            if (!dataSettings.ExportProductionAttachments || !m_productionAttachmentToolsService.IsConfigured())
            {
                return Enumerable.Empty<IProductionDataClassAttachment>();
            }

            OperationResult<IList<IProductionDataClassAttachment>> attachmentsResult =
                m_productionAttachmentToolsService.GetAttachments(productions);
            if (!attachmentsResult.Success)
            {
                return Enumerable.Empty<IProductionDataClassAttachment>();
            }

            return attachmentsResult.ReturnValue.Where(a => a.IsImage);
        }

        /// <summary>
        /// The file is overwritten on each run. ProgramInformation may be null, in which case "N/A"
        /// stands in the version field; the timestamp uses local time in the sortable "s" format.
        /// </summary>
        private void WriteExportSettingsFile(IPlanExport settings, CsvExportSettings csvExportSettings, string file, Encoding encoding)
        {
            using (var sw = new StreamWriter(file, false, encoding))
            {
                ProgramInformation programInformation = ProgramInformation.FromEntryAssembly();
                sw.WriteLine("Exported by Jalbeno v{0}, Provider {1}.{2}", programInformation?.GetVersionString() ?? "N/A", FullName, Revision);
                sw.WriteLine("Created on {0:s} by {1}", DateTime.Now, ts_evt.Security.User.FullUserName);
                sw.WriteLine(new string('-', 30));
                sw.WriteLine("ActivitiesExportPeriod: {0}", settings.ExportPeriod.ToString("yyyy-MM-dd"));
                // bool.ToString gives "True" or "False", so this prints "true" or "false".
                sw.WriteLine("WithCast: {0}", settings.ExportCastData.ToString(CultureInfo.InvariantCulture).ToLower());
                if (settings.ExportCastData)
                {
                    sw.WriteLine("CastExportPeriod: {0}", settings.CastExportPeriod.ToString("yyyy-MM-dd"));
                    // The cast period and understudy limit are written only with cast data, and
                    // "No limit" appears when no position is set.
                    sw.WriteLine("UpToUnderstudyPosition: {0}", csvExportSettings.FilterSettings.UpToUnderstudyPosition?.ToString() ?? "No limit");
                }

                if (csvExportSettings.FilterSettings.UseStagesFilter)
                {
                    // Each filter line is written only when its filter is active, listing the
                    // resolved entries with their ids.
                    sw.WriteLine("Stages: {0}", TreeViewHelper.GetStagesByNames(csvExportSettings.FilterSettings.Stages, false).JoinToString(", ", s => s.Name.AddWithBrackets(s.LocationId.ToString())));
                }

                if (csvExportSettings.FilterSettings.UseActivityStatusFilter)
                {
                    sw.WriteLine("ActivityStatuses: {0}", TreeViewHelper.GetActivityStatusByNames(csvExportSettings.FilterSettings.ActivityStatusNames, false).JoinToString(", ", s => s.Name.AddWithBrackets($"{s.ActivityStatusId} / type {s.Status:D}")));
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

                // Only flags that are set get a line, so a missing line means false.
                if (csvExportSettings.FilterSettings.EvaluateActivityNotInPress) sw.WriteLine("EvaluateActivityNotInPress: true");
                if (csvExportSettings.FilterSettings.EvaluateActivityPublishInSale) sw.WriteLine("EvaluateActivityPublishInSale: true");
                if (csvExportSettings.FilterSettings.EvaluateActivityPublishInWeb) sw.WriteLine("EvaluateActivityPublishInWeb: true");
                if (csvExportSettings.FilterSettings.EvaluateProductionPublishCast) sw.WriteLine("EvaluateProductionPublishCast: true");
                if (csvExportSettings.FilterSettings.EvaluateProductionPublishInWeb) sw.WriteLine("EvaluateProductionPublishInWeb: true");
                if (csvExportSettings.DataSettings.ExportProductionAttachments)sw.WriteLine("ExportProductionAttachments: true");
                // This separator was taken from the same csvExportSettings by DoExport before any
                // file was written.
                sw.WriteLine("ValueSeparator: {0}", m_exportDataSettings.ValueSeparator);
            }
        }

        /// <summary>
        /// Collects the cost units of all given productions and keeps those whose bookable period
        /// overlaps the period. There is no Distinct, so a cost unit shared by two productions
        /// appears twice.
        /// </summary>
        private IEnumerable<ts_DataCostUnit> GetCostUnits(IEnumerable<ts_DataProduction> productions, Zeitraum period)
        {
            return productions.SelectMany(n => n.CostUnits).Select(nn => nn.CostUnit)
                              .Where(nn => nn.BookablePeriod.OverlapsWith(period)).ToList();
        }

        private IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
        {
            return new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
        }

        /// <summary>
        /// The season ids go into a hash set for constant-time lookup. Every production-season
        /// entry whose season is in the set is kept.
        /// </summary>
        private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions,
                                                                                   IEnumerable<ts_DataSeason> seasons)
        {
            var seasonIds = seasons.Select(n => n.SeasonId).ToHashSet();

            return productions.SelectMany(n =>
                n.ProductionSeasons.Where(n3 => seasonIds.Contains(n3.SeasonId)));
        }

        /// <summary>
        /// Materialises the data once to get the count for progress: ReportProgress is called with
        /// 0 first and then once per row. For example, three rows report 0, 1, 2 and 3. The file is
        /// overwritten, and the header is always written, so empty data gives a header-only file.
        /// </summary>
        private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder,
                                                     string targetFile, Encoding encoding)
            where TBuilder : CsvDataBuilder<TData>
        {
            var dataList = data.ToList();
            int count = dataList.Count;
            var progress = 0;
            ReportProgress(progress, count);
            using (var sw = new StreamWriter(targetFile, false, encoding))
            {
                using (var actWriter = new CsvWriter(sw))
                {
                    actWriter.ValueSeparator = m_exportDataSettings.ValueSeparator;
                    // Values are always delimited unless the data settings ask for no quotes.
                    actWriter.ForceDelimit = !m_exportDataSettings.UseNoQuotes;
                    actWriter.WriteRecord(dataBuilder.GetHeader());

                    foreach (TData production in dataList)
                    {
                        ReportProgress(++progress, count);
                        actWriter.WriteRecord(dataBuilder.GetData(production));
                    }
                }
            }
        }

        /// <summary>
        /// With no ids, an empty list is returned without a query. Otherwise the ids are joined
        /// into one comma-separated string; for example [4,9,12] becomes "4,9,12".
        /// </summary>
        private static IList<ts_DataPerson> GetPersons(int[] personIds)
        {
            if (personIds.Length == 0) return new List<ts_DataPerson>(0);
            string persons = personIds.JoinToString(",", (p => p.ToString()));
            return new ts_DataPerson_C(ts_evt.aktConnection,
                new PersonFilter(persons) {PreLoading = PersonPreload.AllToIncludefilter});
        }

        /// <summary>
        /// The four sources are combined with Union, so each person id appears once. Casts and
        /// basic casts must have a Person set, since their PersonId is read directly.
        /// </summary>
        private static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts,
            IEnumerable<ts_DataBasicCast> basicCasts, List<ts_DataContract> bjbContracts, IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
        {
            IEnumerable<int> bjbContracIds = bjbContracts.Select(contract => contract.PersonId);
            IEnumerable<int> castPersonIds = casts.Select(cast => cast.Person.PersonId);
            IEnumerable<int> basicCastPersonIds = basicCasts.Select(cast => cast.Person.PersonId);
            return castPersonIds.Union(basicCastPersonIds).Union(bjbContracIds).Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
        }

        private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
        {
            return ts_DataSeason_C.GetOverlappingSeasons(period);
        }

        /// <summary>
        /// Seasons are queried again for the period. NoRehearsalSeason is true unless the category
        /// filter is on and names at least one non-public category: filter off gives true, only
        /// public ones give true, one non-public gives false. DoExport later reads
        /// ProductionSeasons, CostUnits and ProductionTimeFlows from the returned productions.
        /// </summary>
        private static ts_DataProduction_C GetProductionsData(Zeitraum period, ExtendedFilterSettings extendedFilterSettings)
        {
            IEnumerable<ts_DataSeason> seasons = ts_DataSeason_C.GetOverlappingSeasons(period);
            var productions = new ts_DataProduction_C(ts_evt.aktConnection,
                new ProductionFilter
                {
                    Seasons = seasons,
                    WithInactive = true,
                    NoRehearsalSeason = !extendedFilterSettings.UseActivityCategoriesFilter ||
                                        !TreeViewHelper
                                         .GetAuffTypesByNames(extendedFilterSettings.ActivityCategories, false)
                                         .Any(n => !n.IsPublic),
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
        /// Starts from all base categories, excludes locked activities and preloads everything. The
        /// extended filter settings are applied afterwards and can narrow this filter further.
        /// </summary>
        private static ts_DataActivity_C GetActivityData(Zeitraum period, ExtendedFilterSettings extendedSettings)
        {
            var activityFilter = new ActivityFilter(period)
            {
                BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.gesamt,
                WithLocked = false,
                Preload = ActivityFilter.PreLoading.all
            };
            ExportSettingsHelper.ApplyExtendedFilterSettingsToActivityFilter(activityFilter, extendedSettings);
            return new ts_DataActivity_C(ts_evt.aktConnection, activityFilter);
        }
    }
}
