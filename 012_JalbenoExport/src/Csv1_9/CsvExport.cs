/*
 * Writes one export run as a directory of CSV files, plus a plain-text settings summary and a
 * metaData.xml describing every CSV. DoExport loads seasons, productions and activities first and
 * derives most later sets from them, so its steps must keep their order: time flows, parts, press
 * releases, subscriptions, season productions, price groups, roles, casts and persons all reuse
 * earlier results. Every CSV goes through WriteDataToFile with a matching CsvDataBuilder, and that
 * builder's GetMetaData for six cultures is appended to a shared list that is serialized last.
 * When ExportCastData is off, the cast, basic-cast and contract sets become empty lists, but their
 * files are still written with headers only. The returned ExportResult lists every file path in
 * the order it was written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Dispo.Ticketing;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Csv2_0;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Csv.MetaData;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.Csv1_9;

[ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)]
[ExportPage("Jalbeno.Export.Forms.Forms.ExtendedFilterSettingsPage, TS_Export.Forms", 10)]
public class CsvExport : CsvActivityExportBase
{
	/// <summary>
	/// Revision is printed after FullName in the first line of exportSettings.txt by
	/// WriteExportSettingsFile.
	/// </summary>
	public override string Version => "1.9";
	public override string Revision { get; } = "11";
	public override bool SupportsUtf8 => true;
	public override bool IsObsolete => true;
	public override bool SupportsDisablingCastDataExport => true;
	
	/// <summary>
	/// Runs the whole export in one pass. If no extended filter settings are stored, a new
	/// ExtendedFilterSettings is used with UpToUnderstudyPosition set to FourthBasicCast and its
	/// other properties left at their defaults. Each block below builds a data set, writes it,
	/// records the path and adds the builder's metadata. Several blocks pass lazy LINQ queries to
	/// WriteDataToFile, which evaluates each query once when it writes that file.
	/// </summary>
	public override ExportResult DoExport(IPlanExport settings)
	{
		// This encoding is used for every CSV and for exportSettings.txt; metaData.xml is written
		// as UTF-8 regardless.
		var exportEncoding = ExportHelper.GetFileEncoding(settings, this);
		var allExportedFiles = new List<string>();
		var resolvedExportPath = settings.GetResolvedExportPath();
		// Files are later opened with append set to false, so files left in an existing directory
		// by an earlier run are overwritten.
		if (!Directory.Exists(resolvedExportPath))
			Directory.CreateDirectory(resolvedExportPath);
		//init filter settings
		var extendedFilterSettings = ExportSettingsHelper.GetExtendedFilterSettings(settings) ?? new ExtendedFilterSettings
		{
			UpToUnderstudyPosition = KnownUnderstudyPositions.FourthBasicCast
		};
		// Holds one CsvFile entry per CSV, in the same order the files are written; it becomes the
		// CsvFiles array of metaData.xml.
		var metaData = new List<CsvFile>();
		// These six cultures are passed to every builder's GetMetaData call.
		var languages = new[]
		{
			new CultureInfo("de"),
			new CultureInfo("en"),
			new CultureInfo("fi"),
			new CultureInfo("fr"),
			new CultureInfo("nl"),
			new CultureInfo("cs"),
		};
		// The activity export period selects seasons, productions, activities and contracts; casts
		// are filtered by the separate CastExportPeriod instead.
		var period = settings.ExportPeriod;
		//seasons
		var seasons = GetSeasonsData(period).ToList();
		// seasons was materialized with ToList because it is reused for season productions, season
		// subscriptions, casts and basic casts.
		var seasonDataBuilder = new SeasonDataBuilder();
		var targetFileSeasons = Path.Combine(resolvedExportPath, "seasons.csv");
		WriteDataToFile(seasons, seasonDataBuilder, targetFileSeasons, exportEncoding);
		allExportedFiles.Add(targetFileSeasons);
		metaData.Add(seasonDataBuilder.GetMetaData(languages));
		//productions
		var productions = GetProductionsData(period, extendedFilterSettings);
		// productions comes back from GetProductionsData with its related collections loaded; the
		// time flow, part, season production, role and cost unit steps all read from it.
		var productionDataBuilder = new ProductionDataBuilder();
		var targetFileProductions = Path.Combine(resolvedExportPath, "productions.csv");
		WriteDataToFile(productions, productionDataBuilder, targetFileProductions, exportEncoding);
		allExportedFiles.Add(targetFileProductions);
		metaData.Add(productionDataBuilder.GetMetaData(languages));
		// production timeflows
		var productionTimeFlows = productions.SelectMany(p => p.ProductionTimeFlows)
			// only parents
			.Where(n => !n.ChildProductionId.HasValue);
		// Only time flows with no ChildProductionId are written; entries that carry a child
		// production id are dropped.
		var targetFileProductionTimeFlows = Path.Combine(resolvedExportPath, "productiontimeflows.csv");
		var productionTimeFlowDataBuilder = new ProductionTimeFlowDataBuilder();
		WriteDataToFile(productionTimeFlows, productionTimeFlowDataBuilder, targetFileProductionTimeFlows, exportEncoding);
		allExportedFiles.Add(targetFileProductionTimeFlows);
		metaData.Add(productionTimeFlowDataBuilder.GetMetaData(languages));
		//productionparts
		var productionParts = productions.SelectMany(p =>
			p.ProductionParts
				//ignore productionparts to itself 
				.Where(n => !n.IsItself)
				//they cannot be reordered so order matters!
				.OrderBy(n => n.ParentProductionId));
		// Sorting happens inside each production's parts, so the file is grouped by production in
		// collection order and, within each group, ordered by ParentProductionId. Parts where
		// IsItself is true are skipped.
		var targetFileProductionParts = Path.Combine(resolvedExportPath, "productionparts.csv");
		var productionPartDataBuilder = new ProductionPartDataBuilder();
		WriteDataToFile(productionParts, productionPartDataBuilder, targetFileProductionParts, exportEncoding);
		allExportedFiles.Add(targetFileProductionParts);
		metaData.Add(productionPartDataBuilder.GetMetaData(languages));
		//auffuehrungen
		var activities = GetActivityData(period, extendedFilterSettings);
		// activities feeds press releases, activity subscriptions, price groups, stages and casts
		// below.
		var targetFileActivities = Path.Combine(resolvedExportPath, "activities.csv");
		var activityDataBuilder = new ActivityDataBuilder();
		WriteDataToFile(activities, activityDataBuilder, targetFileActivities, exportEncoding);
		// Here the metadata is added before the path; the two lists are independent, so this order
		// has no effect on the output.
		metaData.Add(activityDataBuilder.GetMetaData(languages));
		allExportedFiles.Add(targetFileActivities);
		//pressreleases
		var targetFilePressReleases = Path.Combine(resolvedExportPath, "pressreleases.csv");
		// Each activity's Pressetext is written only when it is not marked NotInPress and is not
		// empty; activities failing either test add no row.
		var pressReleases = activities.Select(activity => new { activity, pressText = activity.Pressetext })
			.Where(a => !a.pressText.NotInPress && !a.pressText.IsEmpty())
			.Select(a => a.pressText);
		var pressReleaseDataBuilder = new PressReleasesDataBuilder();
		WriteDataToFile(pressReleases, pressReleaseDataBuilder, targetFilePressReleases, exportEncoding);
		allExportedFiles.Add(targetFilePressReleases);
		metaData.Add(pressReleaseDataBuilder.GetMetaData(languages));
		//activitysubscriptions
		var targetFileActivitySubscriptions = Path.Combine(resolvedExportPath, "activitysubscriptions.csv");
		// Subscriptions of all activities are flattened in activity order with no de-duplication.
		var activitySubscriptions = activities.SelectMany(activity => activity.Subscriptions,
			(activity, subscription) => subscription);
		var activitySubscriptionDataBuilder = new ActivitySubscriptionDataBuilder();
		WriteDataToFile(activitySubscriptions, activitySubscriptionDataBuilder, targetFileActivitySubscriptions,
			exportEncoding);
		allExportedFiles.Add(targetFileActivitySubscriptions);
		metaData.Add(activitySubscriptionDataBuilder.GetMetaData(languages));
		//initialize seasonProductions
		var seasonProductions = GetSeasonProductions(productions, seasons);
		// seasonProductions holds only entries for exported productions that are not
		// OnlyRehersals; their PriceId values feed the price groups next.
		var targetFileSeasonProductions = Path.Combine(resolvedExportPath, "seasonproductions.csv");
		var seasonProductionDataBuilder = new SeasonProductionDataBuilder();
		WriteDataToFile(seasonProductions, seasonProductionDataBuilder, targetFileSeasonProductions, exportEncoding);
		allExportedFiles.Add(targetFileSeasonProductions);
		metaData.Add(seasonProductionDataBuilder.GetMetaData(languages));
		//pricecategories
		var priceGroups = new ts_DataPriceCategory_C(ts_evt.aktConnection, activities
			.Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId.HasValue)
			.Select(n => n.AuffDetails.PriceCategoryId.Value)
			.Union(seasonProductions.Where(n => n.PriceId.HasValue).Select(n => n.PriceId.Value)));
		// Price group ids come from activity PriceCategoryId values and season production PriceId
		// values, merged by Union so each id appears once; for example 3 and 5 from activities
		// plus 5 and 7 from season productions give 3, 5, 7.
		var targetFilePriceGroups = Path.Combine(resolvedExportPath, "pricegroups.csv");
		var priceGroupDataBuilder = new PriceGroupsDataBuilder();
		WriteDataToFile(priceGroups, priceGroupDataBuilder, targetFilePriceGroups, exportEncoding);
		allExportedFiles.Add(targetFilePriceGroups);
		metaData.Add(priceGroupDataBuilder.GetMetaData(languages));
		//genres
		var genres = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>()
			.Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.EigenesStueck));
		// Only genres whose WorkTyp includes the EigenesStueck flag are written.
		var targetFileGenres = Path.Combine(resolvedExportPath, "genres.csv");
		var genreDataBuilder = new GenreDataBuilder();
		WriteDataToFile(genres, genreDataBuilder, targetFileGenres, exportEncoding);
		allExportedFiles.Add(targetFileGenres);
		metaData.Add(genreDataBuilder.GetMetaData(languages));
		//branches
		var branches = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
		var targetFileBranches = Path.Combine(resolvedExportPath, "branches.csv");
		var branchDataBuilder = new BranchDataBuilder();
		WriteDataToFile(branches, branchDataBuilder, targetFileBranches, exportEncoding);
		allExportedFiles.Add(targetFileBranches);
		metaData.Add(branchDataBuilder.GetMetaData(languages));
		//stages
		var stages = !extendedFilterSettings.UseStagesFilter
			? activities.Select(n => n.Stage).Distinct()
			: TreeViewHelper.GetStagesByNames(extendedFilterSettings.Stages);
		// Without the stages filter this is the distinct Stage of the exported activities, so
		// stages with no activity are absent; with the filter, the stages chosen by name are
		// written whether or not any activity uses them.
		var targetFileStages = Path.Combine(resolvedExportPath, "stages.csv");
		var stageDataBuilder = new StageDataBuilder();
		WriteDataToFile(stages, stageDataBuilder, targetFileStages, exportEncoding);
		allExportedFiles.Add(targetFileStages);
		metaData.Add(stageDataBuilder.GetMetaData(languages));
		//season subscriptions
		var seasonSubscriptions = new ts_DataSubscription_C(ts_evt.aktConnection, seasons);
		var targetFileSeasonSubscriptions = Path.Combine(resolvedExportPath, "seasonsubscriptions.csv");
		var seasonSubscriptionsDataBuilder = new SeasonSubscriptionsDataBuilder();
		WriteDataToFile(seasonSubscriptions, seasonSubscriptionsDataBuilder, targetFileSeasonSubscriptions, exportEncoding);
		allExportedFiles.Add(targetFileSeasonSubscriptions);
		metaData.Add(seasonSubscriptionsDataBuilder.GetMetaData(languages));
		//subscriptions
		var subscriptionTypes = seasonSubscriptions.Select(n => n.SubscriptionMain).Distinct();
		// Each SubscriptionMain is written once, even when several season subscriptions share it.
		var targetFileSubscriptions = Path.Combine(resolvedExportPath, "subscriptions.csv");
		var subscriptionDataBuilder = new SubscriptionsDataBuilder();
		WriteDataToFile(subscriptionTypes, subscriptionDataBuilder, targetFileSubscriptions, exportEncoding);
		allExportedFiles.Add(targetFileSubscriptions);
		metaData.Add(subscriptionDataBuilder.GetMetaData(languages));
		//roles
		var targetFileRoles = Path.Combine(resolvedExportPath, "roles.csv");
		// When the role owner group filter is off, null is passed on to GetRoles.
		var roleOwnerGroupFilter = extendedFilterSettings.UseRoleOwnerGroupsFilter
			? ts_evt.DataCache
				.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(
					extendedFilterSettings.RoleOwnerGroups).ToList()
			: null;
		// roles is reused for the cast query and for the basic cast filter below.
		var roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productions, roleOwnerGroupFilter);
		var roleDataBuilder = new RoleDataBuilder();
		WriteDataToFile(roles, roleDataBuilder, targetFileRoles, exportEncoding);
		allExportedFiles.Add(targetFileRoles);
		metaData.Add(roleDataBuilder.GetMetaData(languages));
		//casts
		var targetFileCasts = Path.Combine(resolvedExportPath, "casts.csv");
		IList<CastOrProductionTeamExportModel> casts;
		if (settings.ExportCastData)
		{
			// Only activities dated inside CastExportPeriod are used, and with
			// EvaluateProductionPublishCast set, only those whose production has WebPublishCast.
			var castPeriod = settings.CastExportPeriod;
			casts = CastOrProductionTeamExportModel
				.GetCast(ts_evt.aktConnection,
					activities.Where(n => castPeriod.ContainsDate(n.Date) && (!extendedFilterSettings.EvaluateProductionPublishCast || n.Production.WebPublishCast)).ToList(), roles,
					seasons);

			// With EvaluateProductionPublishCast, a cast row is kept when its production publishes
			// both team and soli, or when the role is soli and soli are published, or when the
			// role is not soli and team is published. Example: WebPublishTeam true and
			// WebPublishSoli false keeps non-soli roles and drops soli roles.
			if (extendedFilterSettings.EvaluateProductionPublishCast)
			{
				// issue 3373
				// export whole production if WebPublishCast is set
				casts = casts.Where(n =>
				{
					if(n.Role.Production.WebPublishTeam && n.Role.Production.WebPublishSoli)
						return true;
					if(n.Role.RoleType.IsSoli && n.Role.Production.WebPublishSoli)
						return true;
					if(!n.Role.RoleType.IsSoli && n.Role.Production.WebPublishTeam)
						return true;
					return false;
				}).ToList();
			}
		}
		else
		{
			// With cast export off, casts.csv still gets its header row, and GetPersonIds receives
			// no cast persons.
			casts = new List<CastOrProductionTeamExportModel>(0);
		}
		var castDataBuilder = new CastDataBuilder();
		WriteDataToFile(casts, castDataBuilder, targetFileCasts, exportEncoding);
		allExportedFiles.Add(targetFileCasts);
		metaData.Add(castDataBuilder.GetMetaData(languages));
		//rolecategories
		var roleCategories = (new ts_DataRoleType_C(ts_evt.aktConnection)).Where(r => !r.IsInternal);
		var targetFileRoleCategories = Path.Combine(resolvedExportPath, "rolecategories.csv");
		var roleCategoryDataBuilder = new RoleCategoryDataBuilder();
		WriteDataToFile(roleCategories, roleCategoryDataBuilder, targetFileRoleCategories, exportEncoding);
		allExportedFiles.Add(targetFileRoleCategories);
		metaData.Add(roleCategoryDataBuilder.GetMetaData(languages));
		//activitycategories
		var activityCategories = extendedFilterSettings.UseActivityCategoriesFilter
			? TreeViewHelper.GetAuffTypesByNames(extendedFilterSettings.ActivityCategories)
			: ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
				.Where(a => a.IsPublic);
		// With the categories filter, the categories chosen by name are written, including
		// non-public ones; without it, only public activity types from the cache are written.
		var targetFileActivityCategories = Path.Combine(resolvedExportPath, "activitycategories.csv");
		var activityCategoryDataBuilder = new ActivityCategoryDataBuilder();
		WriteDataToFile(activityCategories, activityCategoryDataBuilder, targetFileActivityCategories, exportEncoding);
		allExportedFiles.Add(targetFileActivityCategories);
		metaData.Add(activityCategoryDataBuilder.GetMetaData(languages));
		//personCategories
		var personCategories = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
		// Contact categories are written unfiltered to contactcategories.csv.
		var targetFilePersonCategories = Path.Combine(resolvedExportPath, "contactcategories.csv");
		var personCategoryDataBuilder = new ContactCategoriesDataBuilder();
		WriteDataToFile(personCategories, personCategoryDataBuilder, targetFilePersonCategories, exportEncoding);
		allExportedFiles.Add(targetFilePersonCategories);
		metaData.Add(personCategoryDataBuilder.GetMetaData(languages));
		//basiccasts
		var targetFileBasicCast = Path.Combine(resolvedExportPath, "basiccasts.csv");
		IList<ts_DataBasicCast> basicCasts;
		if (settings.ExportCastData)
		{
			// OnlyPublished is always set. Productions is restricted to those with WebPublishSoli
			// only when EvaluateProductionPublishCast is set; otherwise it is null.
			var basicCastFilter = new BasicCastFilter
			{
				Roles = roles,
				Seasons = seasons,
				OnlyPublished = true,
				Productions = extendedFilterSettings.EvaluateProductionPublishCast
					? productions.Where(n => n.WebPublishSoli)
					: null,
				UpToUnderstudyPosition = extendedFilterSettings.UpToUnderstudyPosition
			};
			basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter);
		}
		else
		{
			// An empty list still yields a header-only basiccasts.csv and adds no persons.
			basicCasts = new List<ts_DataBasicCast>(0);
		}

		// The grouped result is flattened with SelectMany, so each row written is one entry of
		// BasicCastsByRoleGroupPosition.
		var roleCasts = BasicCastsByRole.GetRoleCasts(basicCasts, seasons, 4);
		var basicCastDataBuilder = new BasicCastDataBuilder();
		WriteDataToFile(roleCasts.SelectMany(n => n.BasicCastsByRoleGroupPosition), basicCastDataBuilder,
			targetFileBasicCast, exportEncoding);
		allExportedFiles.Add(targetFileBasicCast);
		metaData.Add(basicCastDataBuilder.GetMetaData(languages));
		//bjb-department
		var targetFileBjbDepartment = Path.Combine(resolvedExportPath, "bjbdepartments.csv");
		// The four master data lists whose names start with bjb are written in full, with no
		// period or production filter.
		var bjbDepartments = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
		var bjbDepartmentDataBuilder = new BuehnenJahrbuchDepartmentDataBuilder();
		WriteDataToFile(bjbDepartments, bjbDepartmentDataBuilder, targetFileBjbDepartment, exportEncoding);
		allExportedFiles.Add(targetFileBjbDepartment);
		metaData.Add(bjbDepartmentDataBuilder.GetMetaData(languages));
		//bjb-subdivision
		var targetFileBjbSubDivisions = Path.Combine(resolvedExportPath, "bjbsubdevisions.csv");
		var bjbSubDevisions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
		var bjbSubDevisionDataBuilder = new BuehnenJahrbuchSubdivisionDataBuilder();
		WriteDataToFile(bjbSubDevisions, bjbSubDevisionDataBuilder, targetFileBjbSubDivisions, exportEncoding);
		allExportedFiles.Add(targetFileBjbSubDivisions);
		metaData.Add(bjbSubDevisionDataBuilder.GetMetaData(languages));
		//bjb-functions
		var targetFileBjbFunctions = Path.Combine(resolvedExportPath, "bjbfunctions.csv");
		var bjbFunctions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
		var bjbFunctionDataBuilder = new BuehnenJahrbuchFunctionDataBuilder();
		WriteDataToFile(bjbFunctions, bjbFunctionDataBuilder, targetFileBjbFunctions, exportEncoding);
		allExportedFiles.Add(targetFileBjbFunctions);
		metaData.Add(bjbFunctionDataBuilder.GetMetaData(languages));
		//bjb-forms
		var targetFileBjbForms = Path.Combine(resolvedExportPath, "bjbforms.csv");
		var bjbForms = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>();
		var bjbFormDataBuilder = new BuehnenJahrbuchFormDataBuilder();
		WriteDataToFile(bjbForms, bjbFormDataBuilder, targetFileBjbForms, exportEncoding);
		allExportedFiles.Add(targetFileBjbForms);
		metaData.Add(bjbFormDataBuilder.GetMetaData(languages));
		// bjb-personsfunctions
		List<ts_DataContract> bjbContracts;
		// Contracts are loaded for persons only, active and inactive, within the export period,
		// and only those with a BJBAufgabeNr are kept. The result is a list because GetPersonIds
		// reads it as well as the file writer.
		if (settings.ExportCastData)
		{
			bjbContracts = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter
			{
				CompanyOrPerson = PersonFilter.CompanyPerson.Person,
				Period = period,
				ActiveInactiveFilter = FilterActiveInactivePersons.Both
			}).Where(c => c.BJBAufgabeNr.HasValue).ToList();
		}
		else
		{
			bjbContracts = new List<ts_DataContract>(0);
		}
		var targetFileBJBPersonsFunctions = Path.Combine(resolvedExportPath, "bjbpersonsfunctions.csv");
		var bjbPersonsFunctionsDataBuilder = new BuehnenJahrbuchPersonsFunctionsDataBuilder();
		WriteDataToFile(bjbContracts, bjbPersonsFunctionsDataBuilder, targetFileBJBPersonsFunctions, exportEncoding);
		allExportedFiles.Add(targetFileBJBPersonsFunctions);
		metaData.Add(bjbPersonsFunctionsDataBuilder.GetMetaData(languages));
		//persons
		var personFieldPictureSQLData =
			new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());
		// This step must come after the casts, basic casts and contracts, because the person ids
		// are gathered from those sets and from the publish field data.
		var persons = GetPersons(GetPersonIds(casts, basicCasts, bjbContracts, personFieldPictureSQLData));
		var targetFilePersons = Path.Combine(resolvedExportPath, "persons.csv");
		var personDataBuilder = new PersonDataBuilder();
		WriteDataToFile(persons, personDataBuilder, targetFilePersons, exportEncoding);
		allExportedFiles.Add(targetFilePersons);
		metaData.Add(personDataBuilder.GetMetaData(languages));
		//sale-states
		var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
		var targetFileSaleStates = Path.Combine(resolvedExportPath, "salestates.csv");
		var saleStateDataBuilder = new SaleStateDataBuilder();
		WriteDataToFile(saleStates, saleStateDataBuilder, targetFileSaleStates, exportEncoding);
		allExportedFiles.Add(targetFileSaleStates);
		metaData.Add(saleStateDataBuilder.GetMetaData(languages));
		//seating-plans
		var seatingPlans = ts_evt.DataCache.GetMasterDataList<ts_DataSeatingPlan_C, ts_DataSeatingPlan>();
		var targetFileSeatingPlans = Path.Combine(resolvedExportPath, "seatingplans.csv");
		var seatingPlanDataBuilder = new SeatingPlansDataBuilder();
		WriteDataToFile(seatingPlans, seatingPlanDataBuilder, targetFileSeatingPlans, exportEncoding);
		allExportedFiles.Add(targetFileSeatingPlans);
		metaData.Add(seatingPlanDataBuilder.GetMetaData(languages));
		//seating-groups
		var seatingGroups = ts_evt.DataCache.GetMasterDataList<ts_DataSeatGroup_C, ts_DataSeatGroup>();
		var targetFileSeatingGroups = Path.Combine(resolvedExportPath, "seatinggroups.csv");
		var seatingGroupsDataBuilder = new SeatingGroupsDataBuilder();
		WriteDataToFile(seatingGroups, seatingGroupsDataBuilder, targetFileSeatingGroups, exportEncoding);
		allExportedFiles.Add(targetFileSeatingGroups);
		metaData.Add(seatingGroupsDataBuilder.GetMetaData(languages));
		//ticket-prices
		var ticketPrices = new ts_DataTicketPrice_C(ts_evt.aktConnection);
		var targetFileTicketPrices = Path.Combine(resolvedExportPath, "ticketprices.csv");
		var ticketPricesDataBuilder = new TicketPricesDataBuilder();
		WriteDataToFile(ticketPrices, ticketPricesDataBuilder, targetFileTicketPrices, exportEncoding);
		allExportedFiles.Add(targetFileTicketPrices);
		metaData.Add(ticketPricesDataBuilder.GetMetaData(languages));
		//costunits
		var costUnits = GetCostUnits(productions);
		var targetFileCostUnits = Path.Combine(resolvedExportPath, "costunits.csv");
		var costUnitDataBuilder = new CostUnitDataBuilder();
		WriteDataToFile(costUnits, costUnitDataBuilder, targetFileCostUnits, exportEncoding);
		allExportedFiles.Add(targetFileCostUnits);
		metaData.Add(costUnitDataBuilder.GetMetaData(languages));
		//modulegroups
		var moduleGroups = GetModuleGroups();
		var targetFileModuleGroups = Path.Combine(resolvedExportPath, "modulegroups.csv");
		var moduleGroupDataBuilder = new ModuleGroupDataBuilder();
		WriteDataToFile(moduleGroups, moduleGroupDataBuilder, targetFileModuleGroups, exportEncoding);
		allExportedFiles.Add(targetFileModuleGroups);
		metaData.Add(moduleGroupDataBuilder.GetMetaData(languages));
		// export settings
		var targetFileExportSettings = Path.Combine(resolvedExportPath, "exportSettings.txt");
		// The settings summary is written after every CSV, so it sits near the end of the returned
		// file list.
		WriteExportSettingsFile(settings, extendedFilterSettings, targetFileExportSettings, exportEncoding);
		allExportedFiles.Add(targetFileExportSettings);
		var targetFileMetaData = Path.Combine(resolvedExportPath, "metaData.xml");
		var metaDataModel = new CsvMetaData() { CsvFiles = metaData.ToArray() };
		// metaData.xml is always saved as UTF-8, whatever exportEncoding is.
		Framework.Tools.ts_Serialization.SaveObjectToFile(metaDataModel, targetFileMetaData, encoding: Encoding.UTF8);
		allExportedFiles.Add(targetFileMetaData);
			// ExportedFiles lists every path in write order, ending with the settings text file
			// and metaData.xml.
			return new ExportResult()
		{
			ExportedFiles = allExportedFiles.ToArray()
		};
	}

	/// <summary>
	/// Writes a human-readable record of the run: a program and provider header, creator and time,
	/// then the periods and only the filters that are switched on. A line that is missing means
	/// that filter or flag was off.
	/// </summary>
	private void WriteExportSettingsFile(IPlanExport settings, ExtendedFilterSettings extendedSettings, string file, Encoding encoding)
	{
		using var sw = new StreamWriter(file, false, encoding);
		// If no version information is found, "N/A" is written in its place.
		var version = ProgramInformation.FromEntryAssembly();
		sw.WriteLine("Exported by Jalbeno v{0}, Provider {1}.{2}", version?.GetVersionString() ?? "N/A", FullName, Revision);
		// The "s" format writes the local time as yyyy-MM-ddTHH:mm:ss without a time zone offset.
		sw.WriteLine("Created on {0:s} by {1}", DateTime.Now, ts_evt.Security.User.FullUserName);
		sw.WriteLine(new string('-', 30));
		sw.WriteLine("ActivitiesExportPeriod: {0}", settings.ExportPeriod.ToString("yyyy-MM-dd"));
		// Boolean formatting gives "True" or "False", lowercased here to "true" or "false".
		sw.WriteLine("WithCast: {0}", settings.ExportCastData.ToString(CultureInfo.InvariantCulture).ToLower());
		if (settings.ExportCastData)
		{
			sw.WriteLine("CastExportPeriod: {0}", settings.CastExportPeriod.ToString("yyyy-MM-dd"));
			// A null position is written as "No limit"; any other value uses its ToString.
			sw.WriteLine("UpToUnderstudyPosition: {0}", extendedSettings.UpToUnderstudyPosition switch { null => "No limit", _ => extendedSettings.UpToUnderstudyPosition.ToString() });
		}
		if (extendedSettings.UseStagesFilter)
			sw.WriteLine("Stages: {0}", TreeViewHelper.GetStagesByNames(extendedSettings.Stages).JoinToString(", ", s => s.Name.AddWithBrackets(s.LocationId.ToString())));
		if (extendedSettings.UseActivityStatusFilter)
			sw.WriteLine("ActivityStatuses: {0}", TreeViewHelper.GetActivityStatusByNames(extendedSettings.ActivityStatusNames).JoinToString(", ", s => s.Name.AddWithBrackets($"{s.ActivityStatusId} / type {s.Status:D}")));
		if (extendedSettings.UseActivityCategoriesFilter)
			sw.WriteLine("ActivityCategories: {0}", TreeViewHelper.GetActivityTypesCaptions(extendedSettings.ActivityCategories));
		if (extendedSettings.UseOwnerGroupsFilter)
			sw.WriteLine("OwnerGroups: {0}", ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(extendedSettings.OwnerGroups).JoinToString(", ", g => g.Name.AddWithBrackets(g.OwnerGroupId.ToString())));
		if (extendedSettings.UseRoleOwnerGroupsFilter)
			sw.WriteLine("CastOwnerGroups: {0}", ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(extendedSettings.RoleOwnerGroups).JoinToString(", ", g => g.Name.AddWithBrackets(g.OwnerGroupId.ToString())));
		// These five flags are written only when true, so a reader must treat an absent line as
		// false.
		if (extendedSettings.EvaluateActivityNotInPress)
			sw.WriteLine("EvaluateActivityNotInPress: true");
		if (extendedSettings.EvaluateActivityPublishInSale)
			sw.WriteLine("EvaluateActivityPublishInSale: true");
		if (extendedSettings.EvaluateActivityPublishInWeb)
			sw.WriteLine("EvaluateActivityPublishInWeb: true");
		if (extendedSettings.EvaluateProductionPublishCast)
			sw.WriteLine("EvaluateProductionPublishCast: true");
		if (extendedSettings.EvaluateProductionPublishInWeb)
			sw.WriteLine("EvaluateProductionPublishInWeb: true");
	}
	
	/// <summary>
	/// Puts the exported production ids into a HashSet and keeps cost units whose Productions share
	/// at least one id with it. Example: with ids {1, 2}, a cost unit linked to {2, 9} is kept, one
	/// linked to {9} is dropped, and one with no productions is dropped as well.
	/// </summary>
	private IEnumerable<ts_DataCostUnit> GetCostUnits(IEnumerable<ts_DataProduction> productions)
	{
		var productionIdsLookup = productions.Select(p => p.ProductionId).ToHashSet();
		return ts_evt.DataCache
			.GetMasterDataList<ts_DataCostUnit_C, ts_DataCostUnit>()
			.Where(c => productionIdsLookup.Overlaps(c.Productions.Select(n => n.ProductionId)));
	}

	/// <summary>
	/// Loads owner groups through the collection constructor with the flag set to true; the
	/// returned collection is used directly as the module group list.
	/// </summary>
	private IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
	{
		return new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
	}

	// gives you a joined set of productions
	private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
	{
		// A HashSet of production ids keeps the per-row Contains check cheap. Rows for productions
		// outside this export, or flagged OnlyRehersals, are dropped.
		var productionsLookup = new HashSet<int>(productions.Select(p => p.ProductionId));
		return new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons).Where(ps => !ps.OnlyRehersals && productionsLookup.Contains(ps.ProductionId));
	}

	/// <summary>
	/// Materializes data once, so a lazy query passed in is evaluated exactly once and its count is
	/// known before writing. ReportProgress is called with 0 first and then once per row with the
	/// incremented index, so the last call passes count and count. Empty input produces a file with
	/// only the header row and a single call with 0 and 0. The file is truncated, not appended, and
	/// ForceDelimit is set on every write.
	/// </summary>
	private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile, Encoding encoding)
			where TBuilder : CsvDataBuilder<TData>
	{
		var dataList = data.ToList();
		var count = dataList.Count;
		var currentIndex = 0;
		ReportProgress(currentIndex, count);
		// Both using declarations are disposed at method end in reverse order, so the CsvWriter is
		// disposed before the StreamWriter under it.
		using var outStream = new StreamWriter(targetFile, false, encoding );
		using var writer = new CsvWriter(outStream) { ForceDelimit = true };
		writer.WriteRecord(dataBuilder.GetHeader());
		foreach (var activity in dataList)
		{
			ReportProgress(++currentIndex, count);
			writer.WriteRecord(dataBuilder.GetData(activity));
		}
	}

	/// <summary>
	/// Returns an empty list without querying when there are no ids. Otherwise the ids are joined
	/// into one comma-separated string, such as 4 and 17 becoming "4,17", and passed to a
	/// PersonFilter with PreLoading set to All.
	/// </summary>
	private static IList<ts_DataPerson> GetPersons(int[] personIds)
	{
		if (personIds.Length == 0)
			return new List<ts_DataPerson>(0);
		var personList = personIds.JoinToString(",", p => p.ToString());
		return new ts_DataPerson_C(ts_evt.aktConnection,
		                           new PersonFilter(personList) {PreLoading = PersonPreload.All});
	}

	/// <summary>
	/// Union removes duplicates and keeps the first-seen order: cast persons, then basic-cast
	/// persons, then contract persons, then persons with publish field data. Example: cast ids 5
	/// and 8, basic-cast ids 8 and 3, and field ids 5 and 11 give 5, 8, 3, 11.
	/// </summary>
	private static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts, IEnumerable<ts_DataBasicCast> basicCasts, List<ts_DataContract> bjbContracts, IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
	{
		var bjbPersonIds = bjbContracts.Select(contract => contract.PersonId);
		// Person is read on every cast row to get its id.
		var castPersonIds = casts.Select(cast => cast.Person.PersonId);
		var basicCastPersonIds = basicCasts.Select(cast => cast.PersonId);
		return castPersonIds.Union(basicCastPersonIds).Union(bjbPersonIds).Union(personsWithWebFlag.Select(p => p.PersonId))
			.ToArray();
	}

	/// <summary>
	/// Seasons come from GetOverlappingSeasons for the activity export period.
	/// </summary>
	private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
	{
		return ts_DataSeason_C.GetOverlappingSeasons(period);
	}

	/// <summary>
	/// Builds the production query from the period's seasons, including inactive and joker
	/// productions. NoRehearsalSeason is true unless the activity categories filter is on and
	/// selects at least one non-public category. Example: selecting only public categories leaves
	/// it true, while adding one non-public category makes it false. FilterByPublishInWeb follows
	/// EvaluateProductionPublishInWeb.
	/// </summary>
	private static ts_DataProduction_C GetProductionsData(Zeitraum period, ExtendedFilterSettings extendedFilterSettings)
	{
		// GetOverlappingSeasons is called here as well as in GetSeasonsData; the productions are
		// filtered by this result.
		var seasonsQuery = ts_DataSeason_C.GetOverlappingSeasons(period);
		var productions = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter
		{
			Seasons = seasonsQuery,
			WithInactive = true,
			NoRehearsalSeason = !extendedFilterSettings.UseActivityCategoriesFilter || !TreeViewHelper.GetAuffTypesByNames(extendedFilterSettings.ActivityCategories).Any(n => !n.IsPublic),
			FilterByPublishInWeb = extendedFilterSettings.EvaluateProductionPublishInWeb,
			WithJoker = true
		});
		// These four loads run before the collection is returned, so DoExport works with
		// productions whose related data is already loaded.
		productions.LoadStueckeDetails();
		productions.LoadSeasons();
		productions.LoadCostUnits();
		productions.LoadTimeFlows();
		return productions;
	}

	/// <summary>
	/// Queries engagements, rehearsals, performances, visits and tours in the period, excluding
	/// locked activities and preloading custom fields, production links, contracts, ticket stats
	/// and billing flags. The extended filter settings are applied to the filter before the
	/// collection is built, so the query runs with both the base and the extended conditions.
	/// </summary>
	private static ts_DataActivity_C GetActivityData(Zeitraum period, ExtendedFilterSettings extendedSettings)
	{
		var auffFilter = new ActivityFilter(period)
		{
			BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Engagement
							 | ts_DataActivityType_C.ts_BaseCategorys.Rehearsal
							 | ts_DataActivityType_C.ts_BaseCategorys.Performance
							 | ts_DataActivityType_C.ts_BaseCategorys.Visit
							 | ts_DataActivityType_C.ts_BaseCategorys.Tours,
			WithLocked = false,
			Preload = ActivityFilter.PreLoading.CustomFieldData
					  | ActivityFilter.PreLoading.ProductionLink
					  | ActivityFilter.PreLoading.Contracts
					  | ActivityFilter.PreLoading.TicketStats
					  | ActivityFilter.PreLoading.BillingInfoExists
		};
		ExportSettingsHelper.ApplyExtendedFilterSettingsToActivityFilter(auffFilter, extendedSettings);
		return new ts_DataActivity_C(ts_evt.aktConnection, auffFilter);
	}
}
