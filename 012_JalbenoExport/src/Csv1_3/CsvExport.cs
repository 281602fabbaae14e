/*
 * Exports plan data as a set of CSV files in the 1.3 layout into the folder resolved from the
 * export settings. DoExport loads seasons, productions and activities for the export period once,
 * and derives most other files from them: production parts, press releases, activity
 * subscriptions, season productions, price groups, stages, roles and casts. Master data comes from
 * ts_evt.DataCache or from collections built on ts_evt.aktConnection. Every file passes through
 * WriteDataToFile, which pairs the rows with a CsvDataBuilder for the header and fields and
 * reports progress. Persons are written late because their ids are collected from the casts, basic
 * casts and contracts gathered before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
using Jalbeno.Framework.Localization;

namespace Jalbeno.Export.Csv1_3
{
	[ExportPage("Jalbeno.Export.Forms.Forms.ctrlGeneralSettings, TS_Export.Forms", 0)]
	public class CsvExport : CsvActivityExportBase
	{
		public override string Version => "1.3";

		public override string Revision => "10";

		public override bool IsObsolete => true;

	    public override ExportResult DoExport(IPlanExport settings)
		{
			var exportedFiles = new List<String>();
			// The folder is created when missing, so the first StreamWriter below can open its
			// file; existing CSV files of the same name are overwritten, not appended.
			var exportPath = settings.GetResolvedExportPath();

			if (!Directory.Exists(exportPath))
			{
				Directory.CreateDirectory(exportPath);
			}

			var exportTimeSpan = settings.ExportPeriod;
			// Materialized because the seasons are reused several times: season productions,
			// season subscriptions, cast lookup and the basic cast filter.
			var seasons = GetSeasonsData(exportTimeSpan).ToList();
			var seasonsFile = Path.Combine(exportPath, "seasons.csv");
			WriteDataToFile(seasons, new SeasonDataBuilder(), seasonsFile);
			exportedFiles.Add(seasonsFile);

			var productions = GetProductionsData(exportTimeSpan);
			var productionsFile = Path.Combine(exportPath, "productions.csv");
			WriteDataToFile(productions, new ProductionDataBuilder(),
				productionsFile);
			exportedFiles.Add(productionsFile);

			// Parts come from the already loaded productions, so no extra query is made; a
			// production without parts adds no rows.
			var productionsParts = productions.SelectMany(p => p.ProductionParts);
			var productionPartsFile = Path.Combine(exportPath, "productionparts.csv");
			WriteDataToFile(productionsParts,
				new ProductionPartDataBuilder(), productionPartsFile);
			exportedFiles.Add(productionPartsFile);

			var activities = GetActivityData(exportTimeSpan);
			var activitiesFile = Path.Combine(exportPath, "activities.csv");
			WriteDataToFile(activities, new ActivityDataBuilder(), activitiesFile);
			exportedFiles.Add(activitiesFile);

			// An activity gets a press release row only if its press text is not marked NotInPress
			// and is not empty.
			var pressReleticesSource = activities.Select(
				activity => new {activity, pressText = activity.Pressetext})
				.Where(a => !a.pressText.NotInPress && !a.pressText.IsEmpty())
				.Select(a => a.pressText);
			var pressReleticesFile = Path.Combine(exportPath,
				"pressreleases.csv");
			WriteDataToFile(pressReleticesSource,
				new PressReleasesDataBuilder(), pressReleticesFile);
			exportedFiles.Add(pressReleticesFile);

			// Flattens all subscriptions of all activities into one list with no parent activity
			// attached; the builder must read what it needs from the subscription itself.
			var subscriptionsSource = activities.SelectMany(activity =>
				activity.Subscriptions,
				(activity, subscription) => subscription);
			var subscriptionsFile = Path.Combine(exportPath,
				"activitysubscriptions.csv");
			WriteDataToFile(subscriptionsSource,
				new ActivitySubscriptionDataBuilder(), subscriptionsFile);
			exportedFiles.Add(subscriptionsFile);

			var productionInSeasonsSource =
				GetSeasonProductions(productions, seasons);
			var productionInSeasonsFile = Path.Combine(exportPath,
				"seasonproductions.csv");
			WriteDataToFile(productionInSeasonsSource,
				new SeasonProductionDataBuilder(), productionInSeasonsFile);
			exportedFiles.Add(productionInSeasonsFile);

			// Price group ids come from two sources, the activities' AuffDetails and the season
			// productions, and Union drops duplicates. Example: activities give {4, 7} and season
			// productions give {7, 9}, so price groups 4, 7 and 9 are loaded.
			var priceIds =
				(from activity in activities
					where activity.AuffDetails != null && activity.AuffDetails.PriceCategoryId != null
					select activity.AuffDetails.PriceCategoryId.Value).Union(
					from ps in productionInSeasonsSource
					where ps.PriceId != null
					select ps.PriceId.Value);
			var priceCategories = new ts_DataPriceCategory_C(ts_evt.aktConnection,
				priceIds);
			var priceCategoriesFile = Path.Combine(exportPath, "pricegroups.csv");
			WriteDataToFile(priceCategories, new PriceGroupsDataBuilder(),
				priceCategoriesFile);
			exportedFiles.Add(priceCategoriesFile);

			var genresSource = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>()
				.Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Stuecke));
			var genresFile = Path.Combine(exportPath, "genres.csv");
			WriteDataToFile(genresSource, new GenreDataBuilder(), genresFile);
			exportedFiles.Add(genresFile);

			var branchesSource = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
			var branchesFile = Path.Combine(exportPath, "branches.csv");
			WriteDataToFile(branchesSource, new BranchDataBuilder(), branchesFile);
			exportedFiles.Add(branchesFile);

			// Distinct keeps each stage once, judged by the equality of the stage type, because
			// many activities share a stage.
			var stagesSource =
				activities.Select(n => n.Stage).Distinct();
			var stagesFile = Path.Combine(exportPath, "stages.csv");
			WriteDataToFile(stagesSource, new StageDataBuilder(), stagesFile);
			exportedFiles.Add(stagesFile);

			var subscriptionSource = new ts_DataSubscriptionType_C(ts_evt.aktConnection);
			var subscriptionsFile2 = Path.Combine(exportPath, "subscriptions.csv");
			WriteDataToFile(subscriptionSource, new SubscriptionsDataBuilder(),
				subscriptionsFile2);
			exportedFiles.Add(subscriptionsFile2);

			var seasonSubscriptionSource =
				new ts_DataSubscription_C(ts_evt.aktConnection, seasons);
			var seasonSubscriptionFile = Path.Combine(exportPath,
				"seasonsubscriptions.csv");
			WriteDataToFile(seasonSubscriptionSource,
				new SeasonSubscriptionsDataBuilder(), seasonSubscriptionFile);
			exportedFiles.Add(seasonSubscriptionFile);

			var rolesFile = Path.Combine(exportPath, "roles.csv");
			// The roles are kept in allRoles because the cast export and the basic cast filter
			// below both need the same role set.
			var allRoles = CastOrProductionTeamExportModel.GetRoles(
				ts_evt.aktConnection, productions, null);

			WriteDataToFile(allRoles, new RoleDataBuilder(), rolesFile);
			exportedFiles.Add(rolesFile);

			var castFile = Path.Combine(exportPath, "casts.csv");
			// Casts use their own period from the settings, so only activities whose date falls
			// inside CastExportPeriod contribute cast rows, even though activities.csv covers the
			// full export period.
			var castPeriod = settings.CastExportPeriod;

			var allCasts = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection,
				activities.Where(n => castPeriod.ContainsDate(n.Date, false)).ToList(), allRoles,
				seasons);

			WriteDataToFile(allCasts, new CastDataBuilder(), castFile);
			exportedFiles.Add(castFile);

			var castCategoryFile = Path.Combine(exportPath, "rolecategories.csv");
			// Internal role types are left out of rolecategories.csv.
			var roleCategories =
				new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
			WriteDataToFile(roleCategories, new LeadingTeamDataBuilder(),
				castCategoryFile);
			exportedFiles.Add(castCategoryFile);

			var activityCategoryFile = Path.Combine(exportPath,
				"activitycategories.csv");

			// Only public activity types are exported as activity categories.
			var activityCategories = ts_evt.DataCache
				.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
				.Where(a => a.IsPublic);
			WriteDataToFile(activityCategories, new ActivityCategoryDataBuilder(),
				activityCategoryFile);
			exportedFiles.Add(activityCategoryFile);

			var lanFile = Path.Combine(exportPath, "contactcategories.csv");
			var lanSource = ts_evt.DataCache
				.GetMasterDataList<ts_DataContactCategory_C
				, ts_DataContactCategory>();
			WriteDataToFile(lanSource, new ContactCategoriesDataBuilder(),
				lanFile);
			exportedFiles.Add(lanFile);

			var basicCastFile = Path.Combine(exportPath, "basiccasts.csv");
			// OnlyPublished limits basic casts to published ones, and UpToUnderstudyPosition 4
			// caps the understudy depth; the same 4 is passed to GetRoleCasts below, and both
			// values must change together or the grouping and the loaded data disagree.
			var basicCastFilter = new BasicCastFilter
			{
				Roles = allRoles, Seasons = seasons, OnlyPublished = true,
				UpToUnderstudyPosition = 4
			};
			ts_DataBasicCast_C allBasicCasts =
				new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter, null);
			var roleCasts = BasicCastsByRole.GetRoleCasts(allBasicCasts,seasons, 4);
			// Each role cast is flattened into its per-position groups, and each group becomes one
			// row in basiccasts.csv.
			var positions =
				roleCasts.SelectMany(n => n.BasicCastsByRoleGroupPosition);

			WriteDataToFile(positions, new BasicCastDataBuilder(), basicCastFile);

			exportedFiles.Add(basicCastFile);

			var bjbDepartmentFile = Path.Combine(exportPath, "bjbdepartments.csv");
			var bjbDepartments = ts_evt.DataCache
			.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C,
				ts_DataBuehnenJahrbuchDepartment>();
			WriteDataToFile(bjbDepartments, new BuehnenJahrbuchDepartmentDataBuilder(),
				bjbDepartmentFile);
			exportedFiles.Add(bjbDepartmentFile);

			var bjbSubDevisionsFile = Path.Combine(exportPath, "bjbsubdevisions.csv");
			var bjbSubDevisions = ts_evt.DataCache
				.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C,
					ts_DataBuehnenJahrbuchSubdivision>();
			WriteDataToFile(bjbSubDevisions,
				new BuehnenJahrbuchSubdivisionDataBuilder(), bjbSubDevisionsFile);
			exportedFiles.Add(bjbSubDevisionsFile);

			var bjbFunctionsFile = Path.Combine(exportPath, "bjbfunctions.csv");
			var bjbFunctions = ts_evt.DataCache
				.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C,
					ts_DataBuehnenJahrbuchFunction>();
			WriteDataToFile(bjbFunctions,
				new BuehnenJahrbuchFunctionDataBuilder(), bjbFunctionsFile);
			exportedFiles.Add(bjbFunctionsFile);

			var bJbFormsFile = Path.Combine(exportPath, "bjbforms.csv");
			var bJbForms = ts_evt.DataCache
				.GetMasterDataList<ts_DataBuehnenJahrbuchForm_C,
					ts_DataBuehnenJahrbuchForm>();
			WriteDataToFile(bJbForms,
				new BuehnenJahrbuchFormDataBuilder(), bJbFormsFile);
			exportedFiles.Add(bJbFormsFile);

			// Contracts are loaded for companies and persons alike, for the export period, and
			// only for active persons.
			var contractFilter = new ContractFilter
			{
				CompanyOrPerson = PersonFilter.CompanyPerson.All, Period = exportTimeSpan,
				ActiveInactiveFilter =
					FilterActiveInactivePersons.AllowActive
			};
			var bjbContractSource = new ts_DataContract_C(ts_evt.aktConnection,
				contractFilter, null);
			// Only contracts that carry a BJBAufgabeNr are kept; ToList is needed because the list
			// is both written here and scanned again for person ids.
			var bjbContracts = bjbContractSource.Where(c => c.BJBAufgabeNr != null)
				.ToList();
			var bjbPersonsFunctionsFile =
				Path.Combine(exportPath, "bjbpersonsfunctions.csv");
			WriteDataToFile(bjbContracts,
				new BuehnenJahrbuchPersonsFunctionsDataBuilder(),
				bjbPersonsFunctionsFile);
			exportedFiles.Add(bjbPersonsFunctionsFile);


			// Here the web published flag has to be handled differently
			// to the other fields in the persons table. This is because it is a field
			// that is stored in 2 tables and to retrieve it correctly the 
			// field type of the field has to specified.
			// For performance reasons we read ALL active persons with the
			// web published flag at once because we iterated again to write the
			// persons. 
			var webPublishedFieldData = new ts_DataPersonFieldData_C(ts_evt.aktConnection,
				ts_DataPersonField_C.GetPublishField());

			// A person is exported if they appear in an exported cast, a basic cast, a kept
			// contract or the web-published field data; Union in GetPersonIds removes duplicate
			// ids.
			var personIds = GetPersonIds(allCasts, allBasicCasts, bjbContracts,
				webPublishedFieldData);
			var personsSource = GetPersons(personIds);
			var personsFile = Path.Combine(exportPath, "persons.csv");

			WriteDataToFile(personsSource, new PersonDataBuilder(),
				personsFile);
			exportedFiles.Add(personsFile);

			var saleStateSource = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C,ts_DataSaleState>();

			var saleStatesFile = Path.Combine(exportPath, "salestates.csv");
			WriteDataToFile(saleStateSource, new SaleStateDataBuilder(), saleStatesFile);
			exportedFiles.Add(saleStatesFile);

			var moduleGroups = GetModuleGroups();
			var moduleGroupFile = Path.Combine(exportPath, "modulegroups.csv");
			WriteDataToFile(moduleGroups, new ModuleGroupDataBuilder(),
				moduleGroupFile);
			exportedFiles.Add(moduleGroupFile);

			// The returned paths follow the write order above, one entry per CSV file.
			return new ExportResult { ExportedFiles = exportedFiles.ToArray() };
		}

		private IEnumerable<ts_DataOwnerGroup> GetModuleGroups() =>
			new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);

		/// <summary>
		/// Returns the season productions of the given seasons that belong to an exported
		/// production and are not rehearsal-only. The production ids go into a HashSet so that each
		/// lookup is constant time rather than a scan of the production list.
		/// </summary>
		private static IEnumerable<ts_DataProductionInSeason>
			GetSeasonProductions(IEnumerable<ts_DataProduction> productions,
				IEnumerable<ts_DataSeason> seasons)
		{
			var productionsLookup =
				new HashSet<int>(productions.Select(p => p.ProductionId));

			return new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons)
				.Where(ps => !ps.OnlyRehersals &&
							 productionsLookup.Contains(ps.ProductionId));
		}

		/// <summary>
		/// Writes one CSV file, with the header from dataBuilder.GetHeader followed by one record
		/// per item from GetData. The data is materialized first to obtain the count for progress;
		/// progress is reported as 0 of count before writing and then once per item. Example: three
		/// items give the calls (0,3), (1,3), (2,3), (3,3). An empty sequence still produces a file
		/// that holds only the header.
		/// </summary>
		private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data,
			TBuilder dataBuilder, String targetFile)
			where TBuilder : CsvDataBuilder<TData>
		{
			var result = data.ToList();
			var count = result.Count;
			var currentCount = 0;

			ReportProgress(currentCount, count, null);

			// The file is overwritten and written in the system default encoding; ForceDelimit is
			// set on the CsvWriter for every field.
			using (var stream = new StreamWriter(targetFile, false, System.Text.Encoding.Default))
			using (var writer = new CsvWriter(stream) {ForceDelimit = true})
			{
				writer.WriteRecord(dataBuilder.GetHeader());

				foreach (var dataItem in result)
				{
					ReportProgress(++currentCount, count, null);
					writer.WriteRecord(dataBuilder.GetData(dataItem));
				}
			}
		}


		/// <summary>
		/// Loads the persons for the given ids, with contacts, fields, functions and
		/// responsibilities preloaded for the person builder.
		/// </summary>
		private static IList<ts_DataPerson> GetPersons(int[] personIds)
		{
			// With no ids, an empty list is returned at once and no filter string or query is
			// built.
			if (personIds.Length == 0)
			{
				return new List<ts_DataPerson>(0);
			}

			// The ids become one comma-separated filter string, e.g. [3, 7, 9] becomes "3,7,9".
			var personIdsFilter = personIds.JoinToString(",", p => p.ToString());

			var personFilter = new PersonFilter(personIdsFilter)
			{
				PreLoading = PersonPreload.Contacts | PersonPreload.Fields | PersonPreload.Functions | PersonPreload.Responsibilities
			};

			return new ts_DataPerson_C(ts_evt.aktConnection, personFilter, null);
		}

		/// <summary>
		/// Merges the person ids of all four sources into one array without duplicates. Example:
		/// casts {1, 2}, basic casts {2, 5}, contracts {5} and web flag {8} give {1, 2, 5, 8}.
		/// </summary>
		private static int[] GetPersonIds(
			IEnumerable<CastOrProductionTeamExportModel> casts,
			IEnumerable<ts_DataBasicCast> basicCasts,
			List<ts_DataContract> bjbContracts,
			IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
		{
			var contractIds = bjbContracts.Select(contract => contract.PersonId);
			var castPersonIds = casts.Select(cast => cast.Person.PersonId);
			var basicCastPersonIds = basicCasts.Select(cast => cast.PersonId);

			//order is not important
			var ids = castPersonIds.Union(basicCastPersonIds).Union(contractIds).Union(
				personsWithWebFlag.Select(p => p.PersonId));

			return ids.ToArray();
		}

		/// <summary>
		/// Seasons are those that overlap the period, so a season that only partly lies inside it
		/// is still included.
		/// </summary>
		private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period) =>
			ts_DataSeason_C.GetOverlappingSeasons(period);

		/// <summary>
		/// Loads the productions of all seasons that overlap the period, including inactive and
		/// joker productions, and applies NoRehearsalSeason. The overlapping seasons are looked up
		/// again here instead of reusing the list from GetSeasonsData.
		/// </summary>
		private static ts_DataProduction_C GetProductionsData(Zeitraum period)
		{
			var seasonsList = ts_DataSeason_C.GetOverlappingSeasons(period);

			var productionFilter = new ProductionFilter
			{
				Seasons = seasonsList, WithInactive = true,
				NoRehearsalSeason = true, WithJoker = true
			};

			var data = new ts_DataProduction_C(ts_evt.aktConnection,
				productionFilter, null);

			// The play details are loaded after the collection is built and before it is returned,
			// so callers receive productions that already carry them.
			data.LoadStueckeDetails();

			return data;
		}

		/// <summary>
		/// Loads the activities of the period from the listed base categories, leaving out locked
		/// ones. The Preload flags ask for address, Aufforderung, Pressetext and Zusage data to be
		/// fetched together with the activities; DoExport later reads Pressetext, AuffDetails,
		/// Subscriptions and Stage from them.
		/// </summary>
		private static ts_DataActivity_C GetActivityData(Zeitraum period)
		{
			var activityFilter = new ActivityFilter(period)
			{
				BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.AF |
				    ts_DataActivityType_C.ts_BaseCategorys.BE |
				    ts_DataActivityType_C.ts_BaseCategorys.PR |
				    ts_DataActivityType_C.ts_BaseCategorys.WS |
				    ts_DataActivityType_C.ts_BaseCategorys.SD |
				    ts_DataActivityType_C.ts_BaseCategorys.GR |
				    ts_DataActivityType_C.ts_BaseCategorys.TE |
				    ts_DataActivityType_C.ts_BaseCategorys.TR |
				    ts_DataActivityType_C.ts_BaseCategorys.PP |
				    ts_DataActivityType_C.ts_BaseCategorys.INF,
				WithLocked = false,
				Preload = ActivityFilter.PreLoading.Adress |
				          ActivityFilter.PreLoading.Aufforderung |
				          ActivityFilter.PreLoading.Pressetext |
				          ActivityFilter.PreLoading.Zusage
			};

			return new ts_DataActivity_C(ts_evt.aktConnection, activityFilter, null);
		}
	}
}
