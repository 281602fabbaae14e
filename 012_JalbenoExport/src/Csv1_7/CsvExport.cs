/*
 * Writes a fixed set of CSV files for one planning period into the export folder and returns their
 * paths in the order they were written. DoExport loads seasons, productions and activities once
 * and derives several files from them: production parts, press texts, activity subscriptions,
 * season productions, stages and price groups. Master data lists such as genres, branches and
 * categories are read separately. Roles must be loaded before casts and basic casts, and casts,
 * basic casts, contracts and publish-flag data must all exist before the persons file, whose ids
 * are the union of theirs. Every file goes through WriteDataToFile, which pairs a collection with
 * a builder that supplies the header and one row per item, and reports progress as rows are
 * written.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Jalbeno.Core.Export;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Csv2_0;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Csv;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Export.Csv1_7
{
    [ExportPage("Jalbeno.Export.Forms.Forms.ctrlGeneralSettings, SelteLor.Forms")]
    public class CsvExport : CsvActivityExportBase
    {
        public override string Version
        {
            get { return "1.7"; }
        }

        public override string Revision
        {
            get { return "7"; }
        }

        public override bool SupportsUtf8
        {
            get { return true; }
        }

        public override bool IsObsolete
        {
            get { return true; }
        }

        /// <summary>
        /// Runs top to bottom with no exception handling, so a failing query or write stops the
        /// export, leaves any files already written on disk and returns no ExportResult.
        /// </summary>
        public override ExportResult DoExport(IPlanExport settings)
        {
            // The encoding is picked once, so every file in the export shares it.
            var encoding = ExportHelper.GetFileEncoding(settings, this);
            var exportedFiles = new List<string>();
            var targetDir = settings.GetResolvedExportPath();
            // CreateDirectory also creates missing parent folders; files already in the folder are
            // not removed, only overwritten when a file of the same name is written.
            if (!Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
            }
            var period = settings.ExportPeriod;
            // ToList takes one snapshot of the seasons, because the same seasons are passed on to
            // season productions, season subscriptions, casts and the basic cast filter.
            var seasonsData = GetSeasonsData(period).ToList();
            var seasonsFile = Path.Combine(targetDir, "seasons.csv");
            WriteDataToFile(seasonsData, new SeasonDataBuilder(), seasonsFile, encoding);
            exportedFiles.Add(seasonsFile);

            var productionsData = GetProductionsData(period);
            var productionsFile = Path.Combine(targetDir, "productions.csv");
            WriteDataToFile(productionsData, new ProductionDataBuilder(), productionsFile, encoding);
            exportedFiles.Add(productionsFile);

            // Flattens the parts of every production and drops entries marked IsItself. The
            // orderby sits inside the per-production subquery, so parts are sorted by
            // ParentProductionId only within each production, while productions keep their own
            // order.
            var productionPartsData = from p in productionsData
                                      from n in (from c in p.ProductionParts where !c.IsItself orderby c.ParentProductionId select c)
                                      select n;
            var productionPartsFile = Path.Combine(targetDir, "productionparts.csv");
            WriteDataToFile(productionPartsData, new ProductionPartDataBuilder(), productionPartsFile, encoding);
            exportedFiles.Add(productionPartsFile);

            var activityData = GetActivityData(period);
            var activityFile = Path.Combine(targetDir, "activities.csv");
            WriteDataToFile(activityData, new ActivityDataBuilder(), activityFile, encoding);
            exportedFiles.Add(activityFile);

            var pressReleasesFile = Path.Combine(targetDir, "pressreleases.csv");
            // Keeps press texts that are neither flagged NotInPress nor empty; the activity in the
            // anonymous object is carried along, but only the press text is written.
            var pressReleasesData = from a in (from activity in activityData select new { activity, pressText = activity.Pressetext })
                                    where a.pressText.NotInPress == false && a.pressText.IsEmpty() == false
                                    select a.pressText;
            WriteDataToFile(pressReleasesData, new PressReleasesDataBuilder(), pressReleasesFile, encoding);
            exportedFiles.Add(pressReleasesFile);

            var activitySubscriptionsFile = Path.Combine(targetDir, "activitysubscriptions.csv");
            // One row per subscription of each activity; an activity without subscriptions adds no
            // rows.
            var activitySubscriptionsData = from activity in activityData from subscription in activity.Subscriptions select subscription;
            WriteDataToFile(activitySubscriptionsData, new ActivitySubscriptionDataBuilder(), activitySubscriptionsFile, encoding);
            exportedFiles.Add(activitySubscriptionsFile);

            // Must run after productions and seasons are loaded, since it filters the season
            // entries against both.
            var seasonProductions = GetSeasonProductions(productionsData, seasonsData);

            var seasonProductionsFile = Path.Combine(targetDir, "seasonproductions.csv");
            WriteDataToFile(seasonProductions, new SeasonProductionDataBuilder(), seasonProductionsFile, encoding);
            exportedFiles.Add(seasonProductionsFile);

            // Price category ids come from activity details and from season productions, with null
            // ids skipped on both sides. Union removes duplicates, so ids {3, 5} from activities
            // and {5, 7} from season productions load categories {3, 5, 7}.
            var priceGroups = new ts_DataPriceCategory_C(ts_evt.aktConnection, activityData.Where(n => n.AuffDetails != null && n.AuffDetails.PriceCategoryId != null).Select(n => n.AuffDetails.PriceCategoryId.Value).Union(seasonProductions.Where(n => n.PriceId != null).Select(n => n.PriceId.Value)));
            var priceGroupsFile = Path.Combine(targetDir, "pricegroups.csv");
            WriteDataToFile(priceGroups, new PriceGroupsDataBuilder(), priceGroupsFile, encoding);
            exportedFiles.Add(priceGroupsFile);

            // HasFlag is true only when every bit of Produktion is set in WorkTyp, so genres
            // carrying other work types as well are still exported.
            var genres = from n in ts_evt.DataCache.GetMasterDataList<ts_DataGenre_C, ts_DataGenre>()
                         where n.WorkTyp.HasFlag(ts_DataGenre.WorkTyps.Produktion)
                         select n;
            var genreFile = Path.Combine(targetDir, "genres.csv");
            WriteDataToFile(genres, new GenreDataBuilder(), genreFile, encoding);
            exportedFiles.Add(genreFile);

            var branches = new ts_DataMainGenre_C(ts_evt.aktConnection, filterNotAssociatedWithGenres: false);
            var branchFile = Path.Combine(targetDir, "branches.csv");
            WriteDataToFile(branches, new BranchDataBuilder(), branchFile, encoding);
            exportedFiles.Add(branchFile);

            // Distinct compares stages with their own Equals and GetHashCode, so a stage shared by
            // many activities is written once as long as those activities share an equal stage.
            var stages = activityData.Select(n => n.Stage).Distinct();
            var stageFile = Path.Combine(targetDir, "stages.csv");
            WriteDataToFile(stages, new StageDataBuilder(), stageFile, encoding);
            exportedFiles.Add(stageFile);

            var subscriptions = new ts_DataSubscriptionType_C(ts_evt.aktConnection);
            var subscriptionsFile = Path.Combine(targetDir, "subscriptions.csv");
            WriteDataToFile(subscriptions, new SubscriptionsDataBuilder(), subscriptionsFile, encoding);
            exportedFiles.Add(subscriptionsFile);

            var seasonSubscriptions = new ts_DataSubscription_C(ts_evt.aktConnection, seasonsData);
            var seasonSubscriptionsFile = Path.Combine(targetDir, "seasonsubscriptions.csv");
            WriteDataToFile(seasonSubscriptions, new SeasonSubscriptionsDataBuilder(), seasonSubscriptionsFile, encoding);
            exportedFiles.Add(seasonSubscriptionsFile);

            var rolesFile = Path.Combine(targetDir, "roles.csv");
            var roles = CastOrProductionTeamExportModel.GetRoles(ts_evt.aktConnection, productionsData);
            WriteDataToFile(roles, new RoleDataBuilder(), rolesFile, encoding);
            exportedFiles.Add(rolesFile);

            var castFile = Path.Combine(targetDir, "casts.csv");
            // Activities are narrowed to CastExportPeriod, which can differ from the export
            // period. The result is kept as a list because it is read again for the person ids.
            IList<CastOrProductionTeamExportModel> casts = CastOrProductionTeamExportModel.GetCast(ts_evt.aktConnection, activityData.Where(p => settings.CastExportPeriod.ContainsDate(p.Date)).ToList(), roles, seasonsData);

            WriteDataToFile(casts, new CastDataBuilder(), castFile, encoding);
            exportedFiles.Add(castFile);

            var roleCategories = from r in new ts_DataRoleType_C(ts_evt.aktConnection)
                                 where r.IsInternal == false
                                 select r;
            var roleCategoriesFile = Path.Combine(targetDir, "rolecategories.csv");
            WriteDataToFile(roleCategories, new RoleCategoryDataBuilder(), roleCategoriesFile, encoding);
            exportedFiles.Add(roleCategoriesFile);

            var activityCategories = from a in ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
                                     where a.IsPublic
                                     select a;
            var activityCategoriesFile = Path.Combine(targetDir, "activitycategories.csv");
            WriteDataToFile(activityCategories, new ActivityCategoryDataBuilder(), activityCategoriesFile, encoding);
            exportedFiles.Add(activityCategoriesFile);

            var contactCategories = ts_evt.DataCache.GetMasterDataList<ts_DataContactCategory_C, ts_DataContactCategory>();
            var contactCategoriesFile = Path.Combine(targetDir, "contactcategories.csv");
            WriteDataToFile(contactCategories, new ContactCategoriesDataBuilder(), contactCategoriesFile, encoding);
            exportedFiles.Add(contactCategoriesFile);

            var basicCastsFile = Path.Combine(targetDir, "basiccasts.csv");
            // The literal 4 appears both in this filter and in the GetRoleCasts call below.
            var basicCastsFilter = new BasicCastFilter
            {
                Roles = roles,
                Seasons = seasonsData,
                OnlyPublished = true,
                UpToUnderstudyPosition = 4
            };
            var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection, basicCastsFilter);

            // Each role cast group is flattened through BasicCastsByRoleGroupPosition, so one row
            // is written per entry in that collection, not per role.
            WriteDataToFile(from n in BasicCastsByRole.GetRoleCasts(basicCasts, seasonsData,4)
                            from t in n.BasicCastsByRoleGroupPosition
                            select t, new BasicCastDataBuilder(), basicCastsFile, encoding);
            exportedFiles.Add(basicCastsFile);

            var bjbDepartmentsFile = Path.Combine(targetDir, "bjbdepartments.csv");

            var bjbDepartments = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchDepartment_C, ts_DataBuehnenJahrbuchDepartment>();
            WriteDataToFile(bjbDepartments, new BuehnenJahrbuchDepartmentDataBuilder(), bjbDepartmentsFile, encoding);
            exportedFiles.Add(bjbDepartmentsFile);

            var bjbSubdivisionsFile = Path.Combine(targetDir, "bjbsubdevisions.csv");

            var bjbSubdivisions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchSubdivision_C, ts_DataBuehnenJahrbuchSubdivision>();
            WriteDataToFile(bjbSubdivisions, new BuehnenJahrbuchSubdivisionDataBuilder(), bjbSubdivisionsFile, encoding);
            exportedFiles.Add(bjbSubdivisionsFile);

            var bjbFunctionsFile = Path.Combine(targetDir, "bjbfunctions.csv");

            var bjbFunctions = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchFunction_C, ts_DataBuehnenJahrbuchFunction>();
            WriteDataToFile(bjbFunctions, new BuehnenJahrbuchFunctionDataBuilder(), bjbFunctionsFile, encoding);
            exportedFiles.Add(bjbFunctionsFile);

            var bjbFormsFile = Path.Combine(targetDir, "bjbforms.csv");

            var bjbForms = ts_evt.DataCache.GetMasterDataList<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>();
            WriteDataToFile(bjbForms, new BuehnenJahrbuchFormDataBuilder(), bjbFormsFile, encoding);
            exportedFiles.Add(bjbFormsFile);


            // Only active contracts within the export period are read, for companies and persons
            // alike.
            var contractFilter = new ContractFilter
            {
                CompanyOrPerson = PersonFilter.CompanyPerson.All,
                Period = period,
                ActiveInactiveFilter = FilterActiveInactivePersons.Active
            };

            // Contracts without a BJBAufgabeNr are dropped; the list is materialized because it
            // feeds both this file and the person ids.
            var bjbContracts = (from c in new ts_DataContract_C(ts_evt.aktConnection, contractFilter) where c.BJBAufgabeNr != null select c).ToList();
            var bjbContractsFile = Path.Combine(targetDir, "bjbpersonsfunctions.csv");
            WriteDataToFile(bjbContracts, new BuehnenJahrbuchPersonsFunctionsDataBuilder(), bjbContractsFile, encoding);
            exportedFiles.Add(bjbContractsFile);

            // Publish-Flag einblenden
            var personField = ts_DataPersonField_C.GetPublishField();
            // Every person that holds data for the publish field is added to the persons file,
            // even without a cast entry or contract.
            var personFieldData = new ts_DataPersonFieldData_C(ts_evt.aktConnection, personField);

            // Persons are loaded only after all four id sources exist, so this step cannot move
            // above the casts, basic casts or contracts.
            var persons = GetPersons(GetPersonIds(casts, basicCasts, bjbContracts, personFieldData));
            var personsFile = Path.Combine(targetDir, "persons.csv");
            WriteDataToFile(persons, new PersonDataBuilder(), personsFile, encoding);
            exportedFiles.Add(personsFile);

            var saleStates = ts_evt.DataCache.GetMasterDataList<ts_DataSaleState_C, ts_DataSaleState>();
            var saleStatesFile = Path.Combine(targetDir, "salestates.csv");
            WriteDataToFile(saleStates, new SaleStateDataBuilder(), saleStatesFile, encoding);
            exportedFiles.Add(saleStatesFile);

            var groups = GetModuleGroups();
            var groupsFile = Path.Combine(targetDir, "modulegroups.csv");
            WriteDataToFile(groups, new ModuleGroupDataBuilder(), groupsFile, encoding);
            exportedFiles.Add(groupsFile);

            // Paths appear in the order the files were written.
            return new ExportResult
            {
                ExportedFiles = exportedFiles.ToArray()
            };
        }

        private IEnumerable<ts_DataOwnerGroup> GetModuleGroups()
        {
            var moduleGroups = new ts_DataOwnerGroup_C(ts_evt.aktConnection, true);
            return moduleGroups;
        }

        /// <summary>
        /// Production ids go into a HashSet so each season entry is checked in constant time.
        /// Entries marked OnlyRehersals, and entries whose production is not among the exported
        /// productions, are dropped.
        /// </summary>
        private static IEnumerable<ts_DataProductionInSeason> GetSeasonProductions(IEnumerable<ts_DataProduction> productions, IEnumerable<ts_DataSeason> seasons)
        {
            var productionsLookup = new HashSet<int>(productions.Select(p => p.ProductionId));
            var seasonProductions = new ts_DataProductionInSeason_C(ts_evt.aktConnection, seasons);
            return seasonProductions.Where(ps => ps.OnlyRehersals == false && productionsLookup.Contains(ps.ProductionId));
        }

        private void WriteDataToFile<TData, TBuilder>(IEnumerable<TData> data, TBuilder dataBuilder, string targetFile, System.Text.Encoding encoding) where TBuilder : CsvDataBuilder<TData>
        {
            // Deferred queries built in DoExport run here for the first time; ToList also yields
            // the count used for progress.
            List<TData> listData = data.ToList();
            int progressCount = listData.Count, progress = 0;
            // Progress starts at 0 before the header and rises by one before each row, so three
            // rows report 0/3, 1/3, 2/3 and 3/3. An empty collection reports 0/0 and still writes
            // a file containing only the header.
            ReportProgress(progress, progressCount);

            // Opening with append set to false replaces any existing file. The CsvWriter is
            // disposed before the StreamWriter that it writes to.
            using (var t = new StreamWriter(targetFile, false, encoding)) 
            using (var csv = new CsvWriter(t) { ForceDelimit = true })
            {
                csv.WriteRecord(dataBuilder.GetHeader());
                foreach (var obj in listData)
                {
                    ReportProgress(++progress, progressCount);
                    csv.WriteRecord(dataBuilder.GetData(obj));
                }
            }
        }

        static IList<ts_DataPerson> GetPersons(int[] personIds)
        {
            // An empty id array returns an empty list without building a filter or querying.
            if (personIds.Length == 0)
            {
                return new List<ts_DataPerson>();
            }
            // Ids are joined into one comma-separated string, for example [12, 40] becomes
            // "12,40", and that string is the only input the PersonFilter receives.
            string personFilter = personIds.JoinToString(",", p => p.ToString());

            // Person, contract and address data are requested through PreLoading together with the
            // persons.
            var personModel = new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter(personFilter) { PreLoading = PersonPreload.Person | PersonPreload.Contract | PersonPreload.Address });

            return personModel;
        }

        static int[] GetPersonIds(IEnumerable<CastOrProductionTeamExportModel> casts, IEnumerable<ts_DataBasicCast> basicCasts, List<ts_DataContract> bjbContracts, IEnumerable<ts_DataPersonFieldData> personsWithWebFlag)
        {
            var bjbPersonIds = bjbContracts.Select(contract => contract.PersonId);
            var persIds = from cast in casts select cast.Person.PersonId;
            var personIds = from cast in basicCasts select cast.PersonId;

            // Union removes duplicates, so a person who appears in a cast, a basic cast and a
            // contract is listed once. Ids keep the order of their first appearance.
            return persIds.Union(personIds).Union(bjbPersonIds).Union(personsWithWebFlag.Select(p => p.PersonId)).ToArray();
        }

        private static IEnumerable<ts_DataSeason> GetSeasonsData(Zeitraum period)
        {
            var seasonsData = ts_DataSeason_C.GetOverlappingSeasons(period);
            return seasonsData;
        }

        private static ts_DataProduction_C GetProductionsData(Zeitraum period)
        {
            // The seasons are looked up again from the period instead of reusing DoExport's list,
            // so this method depends only on the period.
            var seasons = ts_DataSeason_C.GetOverlappingSeasons(period);

            var productionsData = new ts_DataProduction_C(ts_evt.aktConnection, new ProductionFilter
            {
                Seasons = seasons,
                WithInactive = true,
                NoRehearsalSeason = true,
                WithJoker = true
            });

            // Runs before the collection is returned, so DoExport only ever works with productions
            // after this call.
            productionsData.LoadStueckeDetails();
            return productionsData;
        }

        private static ts_DataActivity_C GetActivityData(Zeitraum period)
        {
            var activityData = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(period)
            {
                BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.All & ~(ts_DataActivityType_C.ts_BaseCategorys.EmptyTimeAlgo | ts_DataActivityType_C.ts_BaseCategorys.Allocation),
                WithLocked = false,
                Preload = ActivityFilter.PreLoading.Activity | ActivityFilter.PreLoading.ActivityDetails | ActivityFilter.PreLoading.ActivityType | ActivityFilter.PreLoading.Production | ActivityFilter.PreLoading.Stage | ActivityFilter.PreLoading.PressText | ActivityFilter.PreLoading.Subscriptions
            });
            return activityData;
        }
    }
}
