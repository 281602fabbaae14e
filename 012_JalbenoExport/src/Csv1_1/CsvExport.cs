/*
 * Writes a fixed set of CSV files for one export period into the resolved export directory and
 * returns their paths. DoExport loads seasons, productions and activities first, then derives most
 * other files from them, so the order of sections matters: roles feed both the casts and the
 * basic-cast filter, and casts, basic casts and web-flagged persons together decide which persons
 * are written. Every file goes through WriteDataToFile, which pairs a collection with a
 * CsvDataBuilder for the header and row values and reports progress per record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalbeno.Core;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv2_0;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses;
using Jalbeno.Export.Csv;

namespace Jalbeno.Export.Csv1_1
{
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlGeneralSettings, TS_Export.Forms", 0)]
	public class CsvExport : CsvActivityExportBase
	{
		public override string Version { get { return "1.1"; } }
		public override string Revision { get { return "12"; } }
		public override bool IsObsolete { get { return true; } }

		public override ExportResult DoExport(IPlanExport settings)
		{
			// The directory is created when missing so that the StreamWriter in WriteDataToFile
			// can open files there.
			var targetDirectoryPath = settings.GetResolvedExportPath();
			if (!System.IO.Directory.Exists(targetDirectoryPath))
				System.IO.Directory.CreateDirectory(targetDirectoryPath);

            // This one period selects seasons, productions and activities; casts are narrowed
            // further by CastExportPeriod below.
            var overallExportPeriod = settings.ExportPeriod;

            // Create list for exported files
            var exportedFiles = new List<string>();

			#region BaseGeneration_1_0
			#region Seasons

				// Materialised once with ToList because the seasons are reused by season
				// productions, season subscriptions, casts and basic casts.
				var seasons = GetSeasonsData(overallExportPeriod).ToList();
				var seasonsExportPath = System.IO.Path.Combine(targetDirectoryPath, "seasons.csv");
                WriteDataToFile(seasons, new SeasonDataBuilder(), seasonsExportPath);
				exportedFiles.Add(seasonsExportPath);

			#endregion Seasons

			#region Productions

				var productions = GetProductionsData(overallExportPeriod);
				var productionsExportPath = System.IO.Path.Combine(targetDirectoryPath, "productions.csv");
                WriteDataToFile(productions, new ProductionDataBuilder(), productionsExportPath);
				exportedFiles.Add(productionsExportPath);

			#endregion Productions

			#region ProductionParts

				// Flattens the parts of every loaded production; the sequence stays lazy until
				// WriteDataToFile materialises it.
				var productionParts = productions.SelectMany(p => p.ProductionParts);
				var productionPartsExportPath = System.IO.Path.Combine(targetDirectoryPath, "productionparts.csv");
                WriteDataToFile(productionParts, new ProductionPartDataBuilder(), productionPartsExportPath);
				exportedFiles.Add(productionPartsExportPath);

			#endregion ProductionParts

			#region Activities

				var activities = GetActivityData(overallExportPeriod);
				var activitiesExportPath = System.IO.Path.Combine(targetDirectoryPath, "activities.csv");
                WriteDataToFile(activities, new ActivityDataBuilder(), activitiesExportPath);
				exportedFiles.Add(activitiesExportPath);

			#endregion Activities

			#region PressReleases

				var pressReleasesExportPath = System.IO.Path.Combine(targetDirectoryPath, "pressreleases.csv");
				// Only press texts that are not marked NotInPress and not empty get a row, so
				// activities without a usable text add nothing.
				var notEmptyPressReleases = activities.Select(activity => new { activity, pressText = activity.Pressetext })
						.Where(a => !a.pressText.NotInPress && !a.pressText.IsEmpty())
						.Select(a => a.pressText);

                WriteDataToFile(notEmptyPressReleases, new PressReleasesDataBuilder(), pressReleasesExportPath);
				exportedFiles.Add(pressReleasesExportPath);

			#endregion PressReleases

			#region ActivitySubscriptions

				var activitySubscriptionsExportPath = System.IO.Path.Combine(targetDirectoryPath, "activitysubscriptions.csv");

				// Each subscription of each activity becomes its own row; activities without
				// subscriptions add none.
				var activitySubscriptions = activities.SelectMany(activity => activity.Subscriptions, (activity, subscription) => subscription);

                WriteDataToFile(activitySubscriptions, new ActivitySubscriptionDataBuilder(), activitySubscriptionsExportPath);
                exportedFiles.Add(activitySubscriptionsExportPath);

            #endregion ActivitySubscriptions

            #region SeasonProductions

            // Keeps only season entries whose production is among the productions exported above.
            var seasonProductions = GetSeasonProductions(productions, seasons);
				var seasonProductionsExportPath = System.IO.Path.Combine(targetDirectoryPath, "seasonproductions.csv");
                WriteDataToFile(seasonProductions, new SeasonProductionDataBuilder(), seasonProductionsExportPath);
				exportedFiles.Add(seasonProductionsExportPath);

			#endregion SeasonProductions

			#region PriceGroups

				// Price category ids from activity details and from season productions are merged
				// with Union, which drops duplicates: activity ids {3, 5} and season-production
				// ids {5, 7} load categories {3, 5, 7}. Activities without details or without a
				// category id, and season productions without PriceId, contribute nothing.
				var priceGroups = new ts_DataPriceCategory_C(ts_evt.aktConnection, activities.Where(n => n.AuffDetails != null && 
                        n.AuffDetails.PriceCategoryId.HasValue).Select(n => n.AuffDetails.PriceCategoryId.Value).Union(
                        seasonProductions.Where(n => n.PriceId != null).Select(n => n.PriceId.Value)));
				var priceGroupsExportPath = System.IO.Path.Combine(targetDirectoryPath, "pricegroups.csv");
                WriteDataToFile(priceGroups, new PriceGroupsDataBuilder(), priceGroupsExportPath);
				exportedFiles.Add(priceGroupsExportPath);

			#endregion PriceGroups

			#region Genres

				// Only genres whose WorkTyp carries the workTyp0 flag are written.
				var genres = ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>()
                    .Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.workTyp0));
				var genresExportPath = System.IO.Path.Combine(targetDirectoryPath, "genres.csv");
                WriteDataToFile(genres, new GenreDataBuilder(), genresExportPath);
				exportedFiles.Add(genresExportPath);

			#endregion Genres

			#region Branches

				var branches = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
				var branchesExportPath = System.IO.Path.Combine(targetDirectoryPath, "branches.csv");
                WriteDataToFile(branches, new BranchDataBuilder(), branchesExportPath);
				exportedFiles.Add(branchesExportPath);

			#endregion Branches

			#region Stages

				// Distinct writes each stage once, by the stage type's equality, however many
				// activities use it.
				var stages = activities.Select(n => n.Stage).Distinct();
				var stagesExportPath = System.IO.Path.Combine(targetDirectoryPath, "stages.csv");
                WriteDataToFile(stages, new StageDataBuilder(), stagesExportPath);
				exportedFiles.Add(stagesExportPath);

			#endregion Stages

			#region Subscriptions

				var subscriptions = new ts_DataSubscriptionType_C(ts_evt.aktConnection);
				var subscriptionsExportPath = System.IO.Path.Combine(targetDirectoryPath, "subscriptions.csv");
                WriteDataToFile(subscriptions, new SubscriptionsDataBuilder(), subscriptionsExportPath);
				exportedFiles.Add(subscriptionsExportPath);
			#endregion Subscriptions

			#region Roles

				var rolesExportPath = System.IO.Path.Combine(targetDirectoryPath, "roles.csv");
				// Roles come from the exported productions and are needed again by the casts and
				// by the basic-cast filter.
				var roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productions);

                WriteDataToFile(roles, new RoleDataBuilder(), rolesExportPath);
				exportedFiles.Add(rolesExportPath);

			#endregion Roles

			#region SeasonSubscriptions

				var seasonSubscriptions = new ts_DataSubscription_C(ts_evt.aktConnection, seasons);
				var seasonSubscriptionsExportPath = System.IO.Path.Combine(targetDirectoryPath, "seasonsubscriptions.csv");
                WriteDataToFile(seasonSubscriptions, new SeasonSubscriptionsDataBuilder(), seasonSubscriptionsExportPath);
				exportedFiles.Add(seasonSubscriptionsExportPath);

			#endregion SeasonSubscriptions

			#region Casts

				var castsExportPath = System.IO.Path.Combine(targetDirectoryPath, "casts.csv");
				var castPeriod = settings.CastExportPeriod;
				// Casts use CastExportPeriod rather than ExportPeriod, so an activity present in
				// activities.csv gets no cast rows when its Date falls outside that period.
				var activitiesInSpecifiedPeriod = activities.Where(n => castPeriod.ContainsDate(n.Date)).ToList();
				var casts = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection, activitiesInSpecifiedPeriod, roles, seasons);

                WriteDataToFile(casts, new CastDataBuilder(), castsExportPath);
				exportedFiles.Add(castsExportPath);

			#endregion Casts

			#region RoleCategories

				// Role types with negative ids are left out.
				var roleTypes = new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => r.RoleTypeId >= 0);


				var roleCategoriesExportPath = System.IO.Path.Combine(targetDirectoryPath, "rolecategories.csv");
                WriteDataToFile(roleTypes, new LeadingTeamDataBuilder(), roleCategoriesExportPath);
				exportedFiles.Add(roleCategoriesExportPath);

			#endregion

			#region ActivityCategories

				// Only activity types flagged IsPublic are written.
				var publicTypes = ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>().Where(a => a.IsPublic);

				var activityTypesExportPath = System.IO.Path.Combine(targetDirectoryPath, "activitycategories.csv");
                WriteDataToFile(publicTypes, new ActivityCategoryDataBuilder(), activityTypesExportPath);
				exportedFiles.Add(activityTypesExportPath);

            #endregion

            #region ContactCategories

            var contactTypes = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();

            var contactTypesExportPath = System.IO.Path.Combine(targetDirectoryPath, "contactcategories.csv");
            WriteDataToFile(contactTypes, new ContactCategoriesDataBuilder(), contactTypesExportPath);
            exportedFiles.Add(contactTypesExportPath);

			#endregion
			#endregion BaseGeneration_1_0

			#region Persons

            var basicCastsExportPath = System.IO.Path.Combine(targetDirectoryPath, "basiccasts.csv");
            // Restricts basic casts to the exported roles and seasons, to published entries and to
            // understudy positions up to 4.
            var basicCastFilter = new BasicCastFilter
            {
				Roles = roles,
                Seasons = seasons,
				OnlyPublished = true,
				UpToUnderstudyPosition = 4
			};
			var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter);
            // Groups the basic casts by role with the same position limit of 4 that the filter
            // uses.
            var roleCasts = BasicCastsByRole.GetRoleCasts(basicCasts, seasons, 4);

            var webPublishField = ts_DataPersonField_C.GetPublishField();
			var personsWithWebFlag = new ts_DataPersonFieldData_C(ts_evt.aktConnection, webPublishField);

			// The rows come from the grouped entries, while person ids below are taken from every
			// loaded basic cast.
			WriteDataToFile(roleCasts.SelectMany(n => n.BasicCastsByRoleGroupPosition), new BasicCastDataBuilder(), basicCastsExportPath);
			exportedFiles.Add(basicCastsExportPath);

			// The persons file covers everyone appearing in a cast, a basic cast or the
			// web-publish field data.
			var personIds = GetPersonIds(casts, basicCasts, personsWithWebFlag);
            var persons = GetPersons(personIds);

			var personsExportPath = System.IO.Path.Combine(targetDirectoryPath, "persons.csv");
			WriteDataToFile(persons, new PersonDataBuilder(), personsExportPath);
			exportedFiles.Add(personsExportPath);

            #endregion Persons

            #region SaleState

			var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();

			var saleStatesExportPath = System.IO.Path.Combine(targetDirectoryPath, "salestates.csv");
			WriteDataToFile(saleStates, new SaleStateDataBuilder(), saleStatesExportPath);
			exportedFiles.Add(saleStatesExportPath);


			#endregion 

			// Paths are returned in the order their files were written.
			return new ExportResult
			{
				ExportedFiles = exportedFiles.ToArray()
            };
		}

		/// <summary>
		/// Loads the production-in-season entries for the given seasons and keeps those that are
		/// not rehearsal-only and whose production is in the given set.
		/// </summary>
		private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
		{
			// A HashSet gives a constant-time membership check for each season entry.
			var productionsLookup = new HashSet<int>(productions.Select(p => p.ProductionId));
			return new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons).Where(ps => !ps.OnlyRehersals && productionsLookup.Contains(ps.ProductionId));
		}

		private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile) where TBuilder : CsvDataBuilder<TData>
		{
            // Materialised so the item count is known for progress reporting and the source is
            // enumerated only once.
            List<TData> itemArray = data.ToList();
            int itemCount = itemArray.Count;
            int progress = 0;

            // Reports 0 of n before the header; each record then reports 1 to n before it is
            // written, so 3 records report 0, 1, 2, 3.
            this.ReportProgress(progress, itemCount, null);

            // Passing false overwrites an existing file; Encoding.Default depends on the platform
            // the export runs on.
            using (var writer = new System.IO.StreamWriter(targetFile, false, Encoding.Default))
			{
				using (var csvWriter = new CsvWriter(writer) { ForceDelimit = true })
				{
					// The header is always written, so an empty collection yields a header-only
					// file.
					csvWriter.WriteRecord(dataBuilder.GetHeader());

					foreach (var record in itemArray)
					{
                        this.ReportProgress(++progress, itemCount, null);
						csvWriter.WriteRecord(dataBuilder.GetData(record));
					}
				}
			}
		}

		/// <summary>
		/// Loads the persons for the given ids with favourites, emails and phones preloaded.
		/// </summary>
		private static IList<ts_DataPerson> GetPersons(int[] personIds)
		{
			// An empty id array returns an empty list without building a filter or querying.
			if (personIds.Length == 0) return new List<ts_DataPerson>(0);
			// The ids are joined with the comma separator into the filter text.
			var personFilterText = personIds.JoinToString(",", p => p.ToString());
			var personFilter = new PersonFilter(personFilterText) { PreLoading = PersonPreload.favorites | PersonPreload.emails | PersonPreload.phones };
			return new ts_DataPerson_C(ts_evt.aktConnection, personFilter);
		}

		/// <summary>
		/// Collects person ids from the three sources; Union removes duplicates, so casts {1, 2},
		/// basic casts {2, 3} and web flags {3, 4} give {1, 2, 3, 4}.
		/// </summary>
		private static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts, IEnumerable<ts_DataBasicCast> basicCasts, IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
		{
			var castPersonIds = casts.Select(cast => cast.Person.PersonId);
			var basicCastPersonIds = basicCasts.Select(cast => cast.PersonId);
			var personFieldPersonIds = personsWithWebFlag.Select(p => p.PersonId);
			return castPersonIds.Union(basicCastPersonIds).Union(personFieldPersonIds).ToArray();
		}

		/// <summary>
		/// Returns the seasons that overlap the period.
		/// </summary>
		private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
		{
			return ts_DataSeason_C.GetOverlappingSeasons(period);
		}

		private static ts_DataProduction_C GetProductionsData(Zeitraum period)
		{
			// Inactive productions and joker productions are included; NoRehearsalSeason is set on
			// the filter.
			var productions = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter { Period = period, WithInactive = true, NoRehearsalSeason = true, WithJoker = true });
			// LoadStueckeDetails runs on the collection before it is returned, so every later use
			// of the productions sees the collection after that load.
			productions.LoadStueckeDetails();
			return productions;
		}

		private static ts_DataActivity_C GetActivityData(Zeitraum period)
		{
			// Loads unlocked activities of the listed base categories within the period; the
			// Preload value is passed as a cast integer.
			return new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(period)
			{
				BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.PL | ts_DataActivityType_C.ts_BaseCategorys.BU | ts_DataActivityType_C.ts_BaseCategorys.AT |
								 ts_DataActivityType_C.ts_BaseCategorys.EX | ts_DataActivityType_C.ts_BaseCategorys.ST |
								 ts_DataActivityType_C.ts_BaseCategorys.TG | ts_DataActivityType_C.ts_BaseCategorys.TA | ts_DataActivityType_C.ts_BaseCategorys.TK,
				WithLocked = false,
				Preload = (ActivityFilter.PreLoading)2119
			});
		}
	}
}
