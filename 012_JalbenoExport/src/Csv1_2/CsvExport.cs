/*
 * Writes a planning period's data as a set of CSV files into the resolved export directory and
 * returns the written paths. DoExport first loads seasons, productions and activities for the
 * period. Many later files are derived from those in-memory results, for example production parts,
 * press texts, subscriptions, season productions, price groups, stages, cast and persons, so the
 * steps depend on their order. Every file goes through WriteDataToFile, which pairs a collection
 * with a CsvDataBuilder that supplies the header and row values and reports progress per row.
 * Master data comes from ts_evt.DataCache or from collections built on ts_evt.aktConnection.
 */
#region

using System;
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
using Jalbeno.Framework;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

#endregion

namespace Jalbeno.Export.Csv1_2
{
    /// <summary>
    /// The attribute links this export to a settings page, given as a "Type, Assembly" string
    /// rather than a type reference.
    /// </summary>
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlGeneralSettings, SelteLor.Forms")]
    public class CsvExport : CsvActivityExportBase
    {
        public override String Version
        {
            get => "1.2";
        }

        public override string Revision
        {
            get => "10";
        }

        public override Boolean IsObsolete
        {
            get => true;
        }


        /// <summary>
        /// Each section resolves a file path, writes the data and records the path, so
        /// ExportedFiles lists the files in the order they were written.
        /// </summary>
        public override ExportResult DoExport(Jalbeno.DataClasses.Plan.IPlanExport settings)
        {
            var exportedFiles = new List<string>();

            var dataDir = settings.GetResolvedExportPath();

            // CreateDirectory also creates any missing parent folders; an existing directory is
            // reused and its files are overwritten per file.
            if (!Directory.Exists(dataDir))
                Directory.CreateDirectory(dataDir);

            // This period drives seasons, productions, activities and contracts; the cast section
            // below uses the separate CastExportPeriod instead.
            var period = settings.ExportPeriod;
            
            //seasons
            var seasons = GetSeasonsData(period).ToList();
            // Seasons are materialized with ToList because the same list is reused for season
            // productions, season subscriptions, cast, roles filtering and basic casts.
            var seasonFilePath = Path.Combine(dataDir, "seasons.csv");
            WriteDataToFile(seasons, new SeasonDataBuilder(), seasonFilePath);
            exportedFiles.Add(seasonFilePath);

            //productions
            var productions = GetProductionsData(period);
            var productionsFile = Path.Combine(dataDir, "productions.csv");
            WriteDataToFile(productions, new ProductionDataBuilder(), productionsFile);
            exportedFiles.Add(productionsFile);

            //production children
            var productionParts = productions.SelectMany(p => p.ProductionParts);
            // Parts are flattened from the already loaded productions, so only parts of exported
            // productions appear.
            var productionPartsFile = Path.Combine(dataDir, "productionparts.csv");
            WriteDataToFile(productionParts, new ProductionPartDataBuilder(), productionPartsFile);
            exportedFiles.Add(productionPartsFile);

            //activities
            var activities = GetActivityData(period);
            // The activity collection is preloaded with subscriptions, press texts and AuffDetails
            // (see GetActivityData), which the press, subscription and price group sections read
            // without further queries.
            var actFilePath = Path.Combine(dataDir, "activities.csv");
            WriteDataToFile(activities, new ActivityDataBuilder(), actFilePath);
            exportedFiles.Add(actFilePath);

            //pressreleases
            var pressReleasesFile = Path.Combine(dataDir, "pressreleases.csv");
            // Keeps only press texts not flagged NotInPress and not empty; the query is deferred
            // and runs when WriteDataToFile calls ToList.
            var pressReleases = activities.Select(activity => new {
                activity,
                pressText = activity.Pressetext
            }).Where(a =>
                                      !a.pressText.NotInPress && !a.pressText.IsEmpty()).Select(a => a.pressText);
            WriteDataToFile(pressReleases, new PressReleasesDataBuilder(), pressReleasesFile);
            exportedFiles.Add(pressReleasesFile);

            //subscriptions to activities
            var activitySubscriptionsFile = Path.Combine(dataDir, "activitysubscriptions.csv");
            // The result selector drops the activity and yields each subscription, giving one row
            // per subscription across all activities.
            var activitySubs = activities.SelectMany(activity => activity.Subscriptions, (activity,
                                            subscription) => subscription);
            WriteDataToFile(activitySubs, new ActivitySubscriptionDataBuilder(), activitySubscriptionsFile);
            exportedFiles.Add(activitySubscriptionsFile);


            //seasonprods
            var seasonProductions = GetSeasonProductions(productions, seasons);
            // The season production sequence is deferred and is enumerated twice: once here and
            // again in the price group union below.
            var spFile = Path.Combine(dataDir, "seasonproductions.csv");
            WriteDataToFile(seasonProductions, new SeasonProductionDataBuilder(), spFile);
            exportedFiles.Add(spFile);


            //pricecategories
            var priceCategories = new ts_DataPriceCategory_C(ts_evt.aktConnection,
                                                             activities.Where(n => n.AuffDetails != null &&
                                                                                   n.AuffDetails.PriceCategoryId.HasValue)
                                                                       .Select(n => n.AuffDetails.PriceCategoryId.Value)
                                                                       .Union(seasonProductions.Where(n => n.PriceId.HasValue)
                                                                                               .Select(
                                                                                                n => n.PriceId.Value)));
            // Price group ids are the union of activity AuffDetails.PriceCategoryId and season
            // production PriceId values, skipping nulls. Union removes duplicates, so ids 3 and 7
            // from activities and 7 and 9 from season productions give 3, 7, 9.
            var priceCategoriesFile = Path.Combine(dataDir, "pricegroups.csv");
            WriteDataToFile(priceCategories, new PriceGroupsDataBuilder(), priceCategoriesFile);
            exportedFiles.Add(priceCategoriesFile);


            //genres
            var genres =
                    ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>()
                          .Where(n => n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Stueck));
            // HasFlag is true only when every bit of Stueck is set in WorkTyp, so genres combining
            // Stueck with other work types are kept too.
            var genresFile = Path.Combine(dataDir, "genres.csv");
            WriteDataToFile(genres, new GenreDataBuilder(), genresFile);
            exportedFiles.Add(genresFile);

            //branches
            var branches = new ts_DataMainGenre_C(ts_evt.aktConnection, false);
            var branchesFile = Path.Combine(dataDir, "branches.csv");
            WriteDataToFile(branches, new BranchDataBuilder(), branchesFile);
            exportedFiles.Add(branchesFile);

            //stages
            var stages = activities.Select(n => n.Stage).Distinct();
            // Distinct relies on the Stage type's equality, so stages shared by several activities
            // collapse to one row only if they compare equal.
            var stagesFile = Path.Combine(dataDir, "stages.csv");
            WriteDataToFile(stages, new StageDataBuilder(), stagesFile);
            exportedFiles.Add(stagesFile);

            //subscriptionst
            var subscriptions = new ts_DataSubscriptionType_C(ts_evt.aktConnection);
            var subscriptionsFile = Path.Combine(dataDir, "subscriptions.csv");
            WriteDataToFile(subscriptions, new SubscriptionsDataBuilder(), subscriptionsFile);
            exportedFiles.Add(subscriptionsFile);

            //seasonsubscriptions
            var seasonsSubscriptions = new ts_DataSubscription_C(ts_evt.aktConnection, seasons);
            // Season subscriptions are limited to the seasons exported above.
            var seasonsSubscriptionsFile = Path.Combine(dataDir, "seasonsubscriptions.csv");
            WriteDataToFile(seasonsSubscriptions, new SeasonSubscriptionsDataBuilder(), seasonsSubscriptionsFile);
            exportedFiles.Add(seasonsSubscriptionsFile);

            //roles
            var rolesFile = Path.Combine(dataDir, "roles.csv");
            // Roles are derived from the exported productions and reused both for the cast lookup
            // and for the basic cast filter.
            var roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productions);
            WriteDataToFile(roles, new RoleDataBuilder(), rolesFile);
            exportedFiles.Add(rolesFile);

            //cast
            var castFile = Path.Combine(dataDir, "casts.csv");
            // Cast rows only cover activities whose date lies in CastExportPeriod, which may
            // differ from the main export period.
            var castPeriod = settings.CastExportPeriod;
            

            var cast = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection,
                                                               activities.Where(n => castPeriod.ContainsDate(n.Date, false))
                                                                         .ToList(), roles, seasons);
            WriteDataToFile(cast, new CastDataBuilder(), castFile);
            exportedFiles.Add(castFile);

            //role categories
            var roleCategoriesFile = Path.Combine(dataDir, "rolecategories.csv");
            // Internal role types are left out of the file.
            var roleCategories = new ts_DataRoleType_C(ts_evt.aktConnection).Where(r => !r.IsInternal);
            WriteDataToFile(roleCategories, new LeadingTeamDataBuilder(), roleCategoriesFile);
            exportedFiles.Add(roleCategoriesFile);

            //activity categories
            var activityCategoriesFile = Path.Combine(dataDir, "activitycategories.csv");
            // Only public activity types are exported.
            var activityCategories =
                    ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
                          .Where(a => a.IsPublic);
            WriteDataToFile(activityCategories, new ActivityCategoryDataBuilder(), activityCategoriesFile);
            exportedFiles.Add(activityCategoriesFile);

            //contact categories
            var contactCategories = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
            var contactCategoriesFile = Path.Combine(dataDir, "contactcategories.csv");
            WriteDataToFile(contactCategories, new ContactCategoriesDataBuilder(), contactCategoriesFile);
            exportedFiles.Add(contactCategoriesFile);


            //basic casts
            var basicCastsFile = Path.Combine(dataDir, "basiccasts.csv");
            // Restricts basic casts to published entries for the exported roles and seasons, up to
            // understudy position 4.
            var basicCastFilter = new BasicCastFilter
            {
                Roles = roles,
                Seasons = seasons,
                OnlyPublished = true,
                UpToUnderstudyPosition = 4
            };
            var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastFilter);

            // The same limit of 4 is passed to the grouping, and the file gets one row per role
            // group position after flattening.
            var basicCastsByRoles = BasicCastsByRole.GetRoleCasts(basicCasts, seasons, 4);
            
            WriteDataToFile(basicCastsByRoles.SelectMany(n => n.BasicCastsByRoleGroupPosition), new BasicCastDataBuilder(), basicCastsFile);
            exportedFiles.Add(basicCastsFile);
            

            //bjb departments
            var bjbFaelleFile = Path.Combine(dataDir, "bjbdepartments.csv");
            var bjbFaelle = ts_evt.DataCache
                                  .GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
            WriteDataToFile(bjbFaelle, new BuehnenJahrbuchDepartmentDataBuilder(), bjbFaelleFile);
            exportedFiles.Add(bjbFaelleFile);


            //bjb subdevisions

            var bjbFaelleSubdivisionFile = Path.Combine(dataDir, "bjbsubdevisions.csv");
            var bjbFaelleSubdivision = ts_evt.DataCache
                                             .GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C,
                                                     ts_DataBuehnenJahrbuchSubdivision>();
            WriteDataToFile(bjbFaelleSubdivision, new BuehnenJahrbuchSubdivisionDataBuilder(), bjbFaelleSubdivisionFile);
            exportedFiles.Add(bjbFaelleSubdivisionFile);


            //bjb functions
            var bjbFunctionFile = Path.Combine(dataDir, "bjbfunctions.csv");
            var bjbFunction = ts_evt.DataCache
                                    .GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction
                                    >();
            WriteDataToFile(bjbFunction, new BuehnenJahrbuchFunctionDataBuilder(), bjbFunctionFile);
            exportedFiles.Add(bjbFunctionFile);

            //bjb forms
            var bjbFormFile = Path.Combine(dataDir, "bjbforms.csv");
            var bjbForm = ts_evt.DataCache
                                .GetMasterDataList<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>();
            WriteDataToFile(bjbForm, new BuehnenJahrbuchFormDataBuilder(), bjbFormFile);
            exportedFiles.Add(bjbFormFile);

            //contract
            var allBjbContracts = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter()
            {
                CompanyOrPerson = PersonFilter.CompanyPerson.PersonOnly,
                Period = period,
                ActiveInactiveFilter = FilterActiveInactivePersons.ActiveOnly
            }); 
            // Only contracts with a BJBAufgabeNr are kept; ToList is needed because the list is
            // passed to GetPersonIds.
            var bjbContracts = allBjbContracts.Where(c => c.BJBAufgabeNr.HasValue).ToList();
            var bjbFile = Path.Combine(dataDir, "bjbpersonsfunctions.csv");
            WriteDataToFile(bjbContracts, new BuehnenJahrbuchPersonsFunctionsDataBuilder(), bjbFile);
            exportedFiles.Add(bjbFile);


            //person
            var personsWithWebFlag = new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());

            // persons.csv therefore holds only people referenced by cast, basic casts or
            // contracts, plus those with data in the publish field.
            var personIds = GetPersonIds(cast, basicCasts, bjbContracts, personsWithWebFlag);

            var persons = GetPersons(personIds);
            var personsFile = Path.Combine(dataDir, "persons.csv");
            WriteDataToFile(persons, new PersonDataBuilder(), personsFile);
            exportedFiles.Add(personsFile);

            // Sale states come from the master data cache without filtering.
            var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
            var saleStatesFile = Path.Combine(dataDir, "salestates.csv");
            WriteDataToFile(saleStates, new SaleStateDataBuilder(), saleStatesFile);
            exportedFiles.Add(saleStatesFile);
            // Paths are returned in write order.
            return new ExportResult
            {
                ExportedFiles = exportedFiles.ToArray()
            };
        }

        /// <summary>
        /// Returns a deferred query over season productions of the given seasons that excludes
        /// rehearsal-only entries and keeps only ids found in the exported productions. The HashSet
        /// gives constant-time lookups per entry.
        /// </summary>
        private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
        {
            var productionsLookup = new HashSet<int>(productions.Select(p => p.ProductionId));
            return new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons).Where(ps => !ps.OnlyRehersals && productionsLookup.Contains(ps.ProductionId));
        }

        /// <summary>
        /// Materializes the data first so the total row count is known for progress. Progress is
        /// reported as 0 of total before writing, then once per row before that row is written. The
        /// header is always written, so an empty collection yields a header-only file. The file is
        /// overwritten, not appended, and uses the platform's default encoding.
        /// </summary>
        private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile)
                where TBuilder : CsvDataBuilder<TData>
        {
            var list = data.ToList();
            var total = list.Count;
            var done = 0;
            ReportProgress(done, total);
            using (var sw = new StreamWriter(targetFile, false, Encoding.Default))
            {
                using (var writer = new CsvWriter(sw) { ForceDelimit = true })
                {
                    writer.WriteRecord(dataBuilder.GetHeader());
                    foreach (var d in list)
                    {
                        ReportProgress(++done, total);
                        writer.WriteRecord(dataBuilder.GetData(d));
                    }
                }
            }
        }

        /// <summary>
        /// Loads full person records for the given ids with extra data preloaded for the person
        /// builder.
        /// </summary>
        private static IList<ts_DataPerson> GetPersons(int[] personIds)
        {
            // An empty id array returns an empty list instead of building a filter from an empty
            // id string.
            if (personIds.Length == 0)
            {
                return new List<ts_DataPerson>(0);
            }

            // Ids are joined with commas and duplicates dropped, so [5, 3, 5] becomes "5,3".
            var idString = personIds.JoinToString(",", p => p.ToString(),JoinToStringOptions.RemoveDuplicates);
            var personFilter = new PersonFilter(idString)
            {
                    PreLoading =
                            PersonPreload.HobbysAndSkills | PersonPreload.KeyWords | PersonPreload.Portrait |
                            PersonPreload.Resultate | PersonPreload.Zeitungen | PersonPreload.FamilyData
            };
            var persons = new ts_DataPerson_C(ts_evt.aktConnection, personFilter);
            return persons;
        }

        /// <summary>
        /// Collects person ids from all four sources. Union removes duplicates and keeps first-seen
        /// order: cast {1, 2}, basic casts {2, 3}, no contracts and web-flagged {3, 4} give [1, 2,
        /// 3, 4].
        /// </summary>
        private static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts, IEnumerable<ts_DataBasicCast> basicCasts, List<ts_DataContract> bjbContracts, IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
        {
            var persons = casts.Select(cast => cast.Person.PersonId);
            var basicCasters = basicCasts.Select(cast => cast.PersonId);
            var bjbstuff = bjbContracts.Select(contract => contract.PersonId);

            return persons.Union(basicCasters).Union(bjbstuff).Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
        }


        /// <summary>
        /// Seasons overlapping the period, not only those wholly inside it.
        /// </summary>
        private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
        {
            return ts_DataSeason_C.GetOverlappingSeasons(period);
        }

        /// <summary>
        /// Queries the overlapping seasons again instead of taking the list from DoExport. The
        /// filter includes inactive productions and jokers and excludes the rehearsal season.
        /// </summary>
        private static ts_DataProduction_C GetProductionsData(Zeitraum period)
        {
            var seasons = ts_DataSeason_C.GetOverlappingSeasons(period);
            var productions = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter
            {
                Seasons = seasons,
                WithInactive = true,
                NoRehearsalSeason = true,
                WithJoker = true
            });
            // Play details are loaded before returning so the production builders and role lookup
            // can read them.
            productions.LoadStueckeDetails();

            return productions;
        }

        private static ts_DataActivity_C GetActivityData(Zeitraum period)
        {
            // All base categories except Anfangsreparatur and Relevante_Veranstaltung are
            // included, and locked activities are excluded. The preload flags match what DoExport
            // reads from each activity: subscriptions, press text and AuffDetails.
            var activityFilter = new ActivityFilter(period)
            {
                BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.All & ~ts_DataActivityType_C.ts_BaseCategorys.Anfangsreparatur & ~ts_DataActivityType_C.ts_BaseCategorys.Relevante_Veranstaltung,
                WithLocked = false,
                Preload = ActivityFilter.PreLoading.Subscriptions | ActivityFilter.PreLoading.Activities |
                          ActivityFilter.PreLoading.PressText | ActivityFilter.PreLoading.AuffDetails
            };

            var activities = new ts_DataActivity_C(ts_evt.aktConnection, activityFilter);

            return activities;
        }
    }
}
