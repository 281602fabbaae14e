/*
 * Writes one indented XML file that describes a season plan: the export settings, then each season
 * with its productions, production parts, activities, sub-activities, cast and tours, then the
 * stages used and, if enabled, a person list. DoExport drives the run. It loads activities,
 * sub-activities and productions, and when cast export is on it also loads roles and casts into
 * instance fields, which the Write methods read as they walk season, production and activity.
 * Settings come from the plan export, or from fresh defaults when none are stored. WriteBasicCast
 * adds each person it writes to a set that DoExport creates, so the seasons must be written before
 * the person list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Collections;
using System.Xml;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Tours;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Xml;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.XmlProductionRoot
{
	[ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, TS_Export.Forms", 0)]
	[ExportPage("Jalbeno.Export.Forms.Forms.ExtendedFilterSettingsPage, TS_Export.Forms", 10)]
	[ExportPage("Jalbeno.Export.Forms.Forms.ExportDataSettingsPage, TS_Export.Forms", 20)]
	[ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, TS_Export.Forms", 30)]
	public partial class JalbenoExportProductionRoot10 : ActivityExportBase
	{
		/// <summary>
		/// Static, so every instance shares it. DoExport assigns it from the current export's data
		/// settings before writing, because the static WriteProductionPart reads
		/// ExportTimeFlowDurationAlways from here rather than from a parameter.
		/// </summary>
		private static ExportDataSettings m_exportDataSettings;
		/// <summary>
		/// Casts of the exported activities, keyed by ActivityId. DoExport only assigns it when
		/// cast export is on, and WriteActivity checks both m_withCast and null before indexing. A
		/// missing key yields an empty sequence.
		/// </summary>
		private ILookup<int, ts_DataCast> m_casts;
		/// <summary>
		/// Public roles of the productions in scope, including production-team roles. It holds an
		/// empty list when cast export is off, so the per-production Where filters in
		/// WriteProductions yield nothing.
		/// </summary>
		private IList<ts_DataRole> m_roles;
		/// <summary>
		/// The current run's ExportCastData flag. It gates role and cast loading in DoExport, basic
		/// cast loading in LoadBasicCast, and every cast section that is written.
		/// </summary>
		private bool m_withCast;

		/// <summary>
		/// Name becomes the root Format attribute and Version its Version attribute. Revision is
		/// appended after FullName in the leading XML comment.
		/// </summary>
		[LocalizationRequired(false)]
		public override string Name
		{
			get { return "Jalbeno XML"; }
		}
		public override string Version
		{
			get { return "10.0"; }
		}
		public override string Revision
		{
			get { return "7"; }
		}

		public override bool SupportsDisablingCastDataExport => true;
		public override ExportDataFilters SupportedDataFilters => 
			ExportDataFilters.Tour | ExportDataFilters.Persons | ExportDataFilters.ProductionFieldTypes;

		/// <summary>
		/// The save methods read, modify and write back: they load the stored settings or fresh
		/// defaults, replace one part, and store the whole object. Saving filter settings therefore
		/// keeps the stored data settings, and saving data settings keeps the filter settings.
		/// </summary>
		public override void SaveExtendedFilterSettings(ts_DataPlanExport export, ExtendedFilterSettings filterSettings)
		{
			var settings = export.GetJalbenoExportProductionRootSettings()
				?? GetNewExportSettings();
			settings.FilterSettings = filterSettings;
			export.SetJalbenoExportProductionRootSettings(settings);
		}

		/// <summary>
		/// Falls back to the default settings when nothing is stored, so a new export starts with
		/// the understudy limit FourthBasicCast.
		/// </summary>
		public override ExtendedFilterSettings LoadExtendedFilterSettings(ts_DataPlanExport export)
		{
			var settings = export.GetJalbenoExportProductionRootSettings()
				?? GetNewExportSettings();
			return settings.FilterSettings;
		}

		/// <summary>
		/// The nested initializer sets UpToUnderstudyPosition on the FilterSettings object that the
		/// settings constructor creates rather than assigning a new one. That constructor must
		/// therefore leave FilterSettings non-null, or this throws NullReferenceException.
		/// </summary>
		private static JalbenoExportProductionRootSettings GetNewExportSettings() =>
			new JalbenoExportProductionRootSettings
			{
				FilterSettings =
				{
					UpToUnderstudyPosition = KnownUnderstudyPositions.FourthBasicCast
				}
			};

		public override ExportDataSettings LoadExportDataSettings(ts_DataPlanExport export)
		{
			var settings = export.GetJalbenoExportProductionRootSettings()
				?? GetNewExportSettings();
			return settings.DataSettings;
		}

		/// <summary>
		/// Same read-modify-write as SaveExtendedFilterSettings, but it replaces only DataSettings.
		/// </summary>
		public override void SaveExportDataSettings(ts_DataPlanExport export, ExportDataSettings dataSettings)
		{
			var settings = export.GetJalbenoExportProductionRootSettings()
				?? GetNewExportSettings();
			settings.DataSettings = dataSettings;
			export.SetJalbenoExportProductionRootSettings(settings);
		}

		/// <summary>
		/// Writes the whole document inside one using block, so the writer is disposed and the file
		/// completed before the result names the file. The order is: header comment, root element,
		/// ExportSettings, Seasons, Stages, then the optional persons list.
		/// </summary>
		public override ExportResult DoExport(IPlanExport settings)
		{
			// The file name is the export name plus ".xml" in the resolved export directory, so an
			// export named Plan produces Plan.xml there. GetNewWriter creates the directory if it
			// is missing.
			string fileName = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");

			using (var writer = GetNewWriter(fileName))
			{
				// Must be set before LoadBasicCast, WriteProductionPart and WriteActivity run,
				// since they all branch on it.
				m_withCast = settings.ExportCastData;

				var ownProgramVersion = ProgramInformation.FromEntryAssembly();
				// When the entry assembly gives no program information, the version part of the
				// comment reads "N/A".
				writer.WriteComment("Export by Jalbeno v" + (ownProgramVersion?.GetVersionString() ?? "N/A") + ", Provider " + FullName + "." + Revision);
				writer.WriteStartElement("Jalbeno");
				writer.WriteAttributeString("Format", Name);
				writer.WriteAttributeString("Version", Version);
				// Local time in the sortable "s" pattern, which has no offset or fractions,
				// formatted with the invariant culture.
				writer.WriteAttributeString("CreatedOn", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
				writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);

				var exportSettings = settings.GetJalbenoExportProductionRootSettings()
					?? GetNewExportSettings();
				// Assigned here, before WriteSeasons, so that WriteProductionPart sees this run's
				// time-flow setting in the static field.
				m_exportDataSettings = exportSettings.DataSettings;

				WriteSettings(writer, settings, exportSettings);

				// GetActivityData forces WithSubActivities to false on the shared filter object.
				// Only after that call is the same filter switched to sub-activity mode, with the
				// loaded activities as parents, so the second query returns the children. Changing
				// this order would make the first query include sub-activities.
				var activityFilter = GetActivityFilter(settings.ExportPeriod, exportSettings.FilterSettings);
				var activities = GetActivityData(activityFilter);
				activityFilter.WithSubActivities = true;
				activityFilter.ParentActivities = activities;
				var subActivities = GetSubActivities(activityFilter);

				// Cost units and time flows are loaded on this collection just as
				// GetSeasonProductions does for its own, because WriteCostUnits and
				// WriteProductionPart read both.
				var activityProductions = activities.LoadStuecke(true, true, true);
				activityProductions.LoadCostUnits();
				activityProductions.LoadTimeFlows();
				// productions refers to the same collection as activityProductions, so AddRange
				// appends the season-only productions to it. Later steps see both sets.
				IList<ts_DataProduction> productions = activityProductions;
				productions.AddRange(GetSeasonProductions(settings, productions, exportSettings));

				HashSet<ts_DataPerson> persons;
				IList<ts_DataTour> tours;
				List<ts_DataLocation> stages;
				if (m_withCast)
				{
					// Owner groups are resolved from the cache only when the role owner-group
					// filter is on; otherwise Owners is passed as null.
					List<ts_DataOwnerGroup> castOwnerGroups = exportSettings.FilterSettings.UseRoleOwnerGroupsFilter ?
						ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(exportSettings.FilterSettings.RoleOwnerGroups).ToList() : null;

					IList<ts_DataProduction> prods;
					// With cast publishing evaluated, roles are only requested for productions
					// that publish either Soli or team cast.
					if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
					{
						prods = productions.Where(n => n.WebPublishSoli || n.WebPublishTeam).ToList();
					}
					else
					{
						prods = productions;
					}

					var roleFilter = new RoleFilter
					{
						Productions = prods,
						OnlyPublic = true,
						Owners = castOwnerGroups
					};
					m_roles = new ts_DataRole_C(ts_evt.aktConnection, roleFilter);

					// Each role is then checked on its own. Non-Soli roles need WebPublishTeam,
					// and Soli roles need WebPublishSoli. For example, a production with
					// WebPublishTeam true and WebPublishSoli false keeps its non-Soli roles and
					// loses its Soli roles.
					if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
					{
						m_roles = m_roles
							.Where(n => (n.Production.WebPublishTeam && !n.RoleType.IsSoli)
									 || (n.Production.WebPublishSoli && n.RoleType.IsSoli))
							.ToList();
					}

					// Casts are requested for main activities and sub-activities whose Date lies
					// in CastExportPeriod, which can differ from the activity period. Union drops
					// activities that appear in both lists. Only non-team roles are requested,
					// because production-team members come from basic cast in WriteProductionPart.
					var castFilter = new CastFilter(activities.Union(subActivities.SelectMany(n => n.Value))
													.Where(m => settings.CastExportPeriod.ContainsDate(m.Date, false)))
					{
						OnlyPublished = true,
						Roles = from n in m_roles where !n.IsProductionTeam select n
					};
					ts_DataCast_C casts = new ts_DataCast_C(ts_evt.aktConnection, castFilter, null);
					casts.LoadPersons(PersonPreload.None);

					// The same Soli and team rule is applied to each cast through its role. The
					// result is grouped by ActivityId so that WriteActivity can fetch an
					// activity's casts by id.
					if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
					{
						m_casts = casts.Where(c => (c.Role.Production.WebPublishTeam && !c.Role.RoleType.IsSoli)
												|| (c.Role.Production.WebPublishSoli && c.Role.RoleType.IsSoli))
										.ToLookup(n => n.ActivityId);
					}
					else
					{
						m_casts = casts.ToLookup(n => n.ActivityId);
					}
				}
				else
				{
					// m_casts is left as it is here. WriteActivity ignores it because m_withCast
					// is false.
					m_roles = new List<ts_DataRole>(0);
				}

				// Starts empty and is filled while WriteSeasons writes basic cast. It is only read
				// when the person list is exported.
				persons = new HashSet<ts_DataPerson>();
				tours = LoadTours(settings, exportSettings);
				// Stages come from all main activities and sub-activities, with duplicates removed
				// by Union.
				stages = LoadStages(activities, subActivities);

				// Seasons are written before the person list on purpose, because writing the
				// seasons is what fills persons.
				WriteSeasons(writer, productions, activities, subActivities, settings, tours, exportSettings, persons);
				WriteStages(writer, stages);

				if (exportSettings.DataSettings.ExportPersonList)
				{
					// LoadPersonData runs lazily inside OrderBy, so its database queries happen
					// here. The list is sorted by the person's KeyName.
					WritePersons(writer, LoadPersonData(persons).OrderBy(n => n.Person.KeyName));
				}

				writer.WriteEndElement();
			}

			return new ExportResult()
			{
				ExportedFiles = new[] { fileName }
			};
		}

		/// <summary>
		/// Adds productions that belong to the seasons around the export period but may have no
		/// activity in it. When no season includes the period, an empty list is returned and
		/// nothing is added.
		/// </summary>
		private static IList<ts_DataProduction> GetSeasonProductions(IPlanExport settings, IList<ts_DataProduction> productions, JalbenoExportProductionRootSettings exportSettings)
		{
			// Seasons here come from GetIncludingSeasons on the date period, while WriteSeasons
			// iterates GetOverlappingSeasons. A production is only written under seasons that it
			// contains and that the latter returns.
			var seasons = ts_DataSeason_C.GetIncludingSeasons(DatePeriod.GetDatePeriodFromDateTimePeriod(settings.ExportPeriod)).ToList();
			if (seasons.Count <= 0)
				return new List<ts_DataProduction>(0);

			var productionFilter = new ProductionFilter
			{
				Seasons = seasons,
				ExcludeProductionIds = productions.SelectMany(n => n.ProductionParts).JoinIdString(n => n.ChildProductionId),
				NoRehearsalSeason = true,
				FilterByPublishInWeb = exportSettings.FilterSettings.EvaluateProductionPublishInWeb
			};
			// The owner-group restriction applies only when its filter flag is set; otherwise the
			// production filter has no owner groups.
			if (exportSettings.FilterSettings.UseOwnerGroupsFilter)
			{
				productionFilter.OwnerGroups = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(exportSettings.FilterSettings.OwnerGroups);
			}

			var seasonProductions = new ts_DataProduction_C(ts_evt.aktConnection, productionFilter, null);
			seasonProductions.LoadCostUnits();
			seasonProductions.LoadTimeFlows();
			return seasonProductions;
		}

		/// <summary>
		/// Yields one wrapper per person from the cast set plus every person who has data in the
		/// publish person field. Those extra persons are loaded as both active and inactive, with
		/// field data preloaded. Union removes duplicates according to the person type's equality.
		/// Because this is an iterator, both queries run when enumeration starts.
		/// </summary>
		private IEnumerable<PersonData> LoadPersonData(IEnumerable<ts_DataPerson> persons)
		{
			var publishTagsPersonFieldData =
				new ts_DataPersonFieldData_C(ts_evt.aktConnection,
											 ts_DataPersonField_C.GetPublishField());

			var personsWithPublishTags =
				new ts_DataPerson_C(ts_evt.aktConnection,
									   new PersonFilter(publishTagsPersonFieldData.JoinIdString(n => n.PersonId))
									   {
										   ActiveInactiveFilter = FilterActiveInactivePersons.Both,
										   PreLoading = PersonPreload.PersonFieldData
									   });

			foreach (var person in persons.Union(personsWithPublishTags))
			{
				yield return new PersonData(person);
			}
		}

		/// <summary>
		/// Returns the stage of every main activity and sub-activity in first-seen order, with
		/// duplicates removed by Union.
		/// </summary>
		private static List<ts_DataLocation> LoadStages(ts_DataActivity_C activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
		{
			return
			(
				from a in activities select a.Stage
				).Union(
				from sa in subactivities
				from a in sa.Value
				select a.Stage
				).ToList();
		}

		/// <summary>
		/// Returns an empty list when tour data is off, so WriteSeasons counts no tours. Otherwise
		/// it loads tours between the export period's start and end.
		/// </summary>
		private static IList<ts_DataTour> LoadTours(IPlanExport settings, JalbenoExportProductionRootSettings exportSettings)
		{
			if (!exportSettings.DataSettings.ExportTourData) return new List<ts_DataTour>(0);

			var filter = new TourFilter()
			{
				Start = settings.ExportPeriod.Start,
				End = settings.ExportPeriod.End
			};

			return new ts_DataTour_C(ts_evt.aktConnection, filter);
		}

		/// <summary>
		/// Root-level stage list written in extended form. It is distinct from the filter's Stages
		/// element inside ExportSettings, which uses the short form.
		/// </summary>
		private void WriteStages(XmlWriter writer, IList<ts_DataLocation> stages)
		{
			writer.WriteStartElement("Stages");
			foreach (var stage in stages)
			{
				WriteStageElement(writer, stage, extended: true);
			}
			writer.WriteEndElement();
		}

		private void WritePersons(XmlWriter writer, IEnumerable<PersonData> persons)
		{
			writer.WriteStartElement("persons");
			foreach (var person in persons)
			{
				WritePersonElement(writer, person);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Groups the loaded sub-activities by their ParentActivity object. WriteSubActivities
		/// looks children up using the activity from the main list, so a lookup only succeeds when
		/// ParentActivity equals that instance under the activity type's equality.
		/// </summary>
		private IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter)
		{
			return new ts_DataActivity_C(ts_evt.aktConnection, filter)
					.GroupBy(a => a.ParentActivity)
					.ToDictionary(a => a.Key, a => a.ToList());
		}

		/// <summary>
		/// Echoes the settings used into the file. Dates are written as yyyy-MM-dd, and booleans as
		/// lowercase "true" or "false".
		/// </summary>
		private static void WriteSettings(XmlWriter writer, IPlanExport settings, JalbenoExportProductionRootSettings exportSettings)
		{
			writer.WriteStartElement("ExportSettings");
			writer.WriteStartElement("ActivitiesExportPeriod");
			writer.WriteAttributeString("Start", settings.ExportPeriod.Start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			writer.WriteAttributeString("End", settings.ExportPeriod.End.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			writer.WriteEndElement();

			writer.WriteElementString("WithCast", settings.ExportCastData.ToString(CultureInfo.InvariantCulture).ToLower());
			// The cast period and understudy limit are written only when cast export is on. A null
			// limit is written as "No limit".
			if (settings.ExportCastData)
			{
				writer.WriteStartElement("CastExportPeriod");
				writer.WriteAttributeString("Start", settings.CastExportPeriod.Start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
				writer.WriteAttributeString("End", settings.CastExportPeriod.End.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
				writer.WriteEndElement();

				writer.WriteElementString("UpToUnderstudyPosition",
										  exportSettings.FilterSettings.UpToUnderstudyPosition?.ToString(CultureInfo.InvariantCulture) ?? "No limit");
			}

			WriteExtendedFilterSettings(writer, exportSettings.FilterSettings);
			WriteExportDataSettings(writer, exportSettings.DataSettings);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes only the flags that are on, so a missing element means false.
		/// </summary>
		private static void WriteExportDataSettings(XmlWriter writer, ExportDataSettings dateSettings)
		{
			if (dateSettings.ExportTourData)
			{
				writer.WriteElementString("ExportTourData", "true");
			}

			if (dateSettings.ExportPersonList)
			{
				writer.WriteElementString("ExportPersonList", "true");
			}
		}

		/// <summary>
		/// Each filter is echoed only when enabled. Stages and activity statuses are resolved back
		/// from their stored names through TreeViewHelper, and activity categories are written as
		/// one caption string.
		/// </summary>
		private static void WriteExtendedFilterSettings(XmlWriter writer, ExtendedFilterSettings extendedFilterSettings)
		{
			if (extendedFilterSettings.UseStagesFilter)
			{
				writer.WriteStartElement("Stages");
				var stages = TreeViewHelper.GetStagesByNames(extendedFilterSettings.Stages);
				foreach (var stage in stages)
				{
					WriteStageElement(writer, stage);
				}
				writer.WriteEndElement();
			}

			if (extendedFilterSettings.UseActivityStatusFilter)
			{
				writer.WriteStartElement("ActivityStatuses");
				var activityStatuses = TreeViewHelper.GetActivityStatusByNames(extendedFilterSettings.ActivityStatusNames);
				foreach (var activityStatus in activityStatuses)
				{
					WriteActivityStatusElement(writer, activityStatus);
				}
				writer.WriteEndElement();
			}

			if (extendedFilterSettings.UseActivityCategoriesFilter)
			{
				writer.WriteElementString("ActivityCategories", TreeViewHelper.GetActivityTypesCaptions(extendedFilterSettings.ActivityCategories));
			}

			if (extendedFilterSettings.UseOwnerGroupsFilter)
			{
				writer.WriteStartElement("OwnerGroups");
				// The owner groups are resolved through the data cache by their stored keys.
				foreach (var group in ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(extendedFilterSettings.OwnerGroups))
				{
					WriteOwnerGroupElement(writer, group);
				}
				writer.WriteEndElement();
			}

			if (extendedFilterSettings.EvaluateActivityNotInPress)
			{
				writer.WriteElementString("EvaluateActivityNotInPress", "true");
			}
			if (extendedFilterSettings.EvaluateActivityPublishInSale)
			{
				writer.WriteElementString("EvaluateActivityPublishInSale", "true");
			}
			if (extendedFilterSettings.EvaluateActivityPublishInWeb)
			{
				writer.WriteElementString("EvaluateActivityPublishInWeb", "true");
			}
			if (extendedFilterSettings.EvaluateProductionPublishCast)
			{
				writer.WriteElementString("EvaluateProductionPublishCast", "true");
			}
			if (extendedFilterSettings.EvaluateProductionPublishInWeb)
			{
				writer.WriteElementString("EvaluateProductionPublishInWeb", "true");
			}
		}

		private static void WriteOwnerGroupElement(XmlWriter writer, ts_DataOwnerGroup group)
		{
			writer.WriteStartElement("OwnerGroup");
			writer.WriteAttributeString("OwnerGroupId", group.OwnerGroupId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("OwnerGroupName", group.Name);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The status enum is written twice: "D" gives its numeric value and ToString its name.
		/// </summary>
		private static void WriteActivityStatusElement(XmlWriter writer, ts_DataActivityStatus activityStatus)
		{
			writer.WriteStartElement("ActivityStatus");
			writer.WriteAttributeString("ActivityStatusId", activityStatus.ActivityStatusId.ToString());
			writer.WriteAttributeString("ActivityStatusName", activityStatus.Name);
			writer.WriteAttributeString("ActivityStatusTypeId", activityStatus.Status.ToString("D"));
			writer.WriteAttributeString("ActivityStatusTypeName", activityStatus.Status.ToString());
			writer.WriteEndElement();
		}

		/// <summary>
		/// Progress runs from 0 up to the number of productions plus tours, and WriteProductions
		/// and WriteTours advance it as they write.
		/// </summary>
		private void WriteSeasons(XmlWriter writer, IList<ts_DataProduction> productions, IList<ts_DataActivity> activities,
			IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings, IList<ts_DataTour> tours, JalbenoExportProductionRootSettings exportSettings,
			HashSet<ts_DataPerson> persons)
		{
			int total = productions.Count + tours.Count;
			int totalSoFar = 0;
			ReportProgress(totalSoFar, total);
			// load basic cast before writing any xml
			IList<ts_DataBasicCast> loadedBasicCast = LoadBasicCast(settings, exportSettings.FilterSettings);
			writer.WriteStartElement("Seasons");
			// Every overlapping season gets its own element. The full production and tour lists
			// are filtered again for each one.
			foreach (var season in ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod))
			{
				writer.WriteStartElement("Season");
				writer.WriteAttributeString("SeasonName", season.Name);
				var dataSettings = exportSettings.DataSettings;

				totalSoFar = WriteProductions(writer, productions, activities, subactivities, season, totalSoFar, total, loadedBasicCast, dataSettings, persons);
				if (dataSettings.ExportTourData)
				{
					totalSoFar = WriteTours(writer, tours, season, totalSoFar, total);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the tours whose period overlaps the season. A tour that spans two seasons is
		/// written under both.
		/// </summary>
		private int WriteTours(XmlWriter writer, IList<ts_DataTour> tours, ts_DataSeason season, int totalSoFar, int total)
		{
			writer.WriteStartElement("Tours");
			foreach (var tour in tours.Where(t => t.Period.OverlapsWith(season.Period)))
			{
				ReportProgress(++totalSoFar, total);
				WriteTour(writer, tour);
			}
			writer.WriteEndElement();
			return totalSoFar;
		}

		/// <summary>
		/// A missing departure or return time is written as an empty attribute rather than omitted.
		/// The cost unit is written without its bookable period.
		/// </summary>
		private void WriteTour(XmlWriter writer, ts_DataTour tour)
		{
			writer.WriteStartElement("Tour");
			writer.WriteAttributeString("TourId", tour.TourId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Title", tour.Title);
			writer.WriteAttributeString("DepartureDate", tour.StartDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			writer.WriteAttributeString("DepartureTime", tour.StartTime.HasValue ? tour.StartTime.Value.ToString("HH:mm", CultureInfo.InvariantCulture) : string.Empty);
			writer.WriteAttributeString("ReturnDate", tour.EndDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			writer.WriteAttributeString("ReturnTime", tour.EndTime.HasValue ? tour.EndTime.Value.ToString("HH:mm", CultureInfo.InvariantCulture) : string.Empty);
			writer.WriteElementStringIfNotEmpty("Description", tour.Description);
			writer.WriteElementStringIfNotEmpty("Note", tour.Note);
			WriteTourType(writer, tour);
			WriteTourStatus(writer, tour);
			WriteCostUnitElement(writer, tour.CostUnit, addBookablePeriod: false);
			WriteTourHost(writer, tour.Contact);
			WriteOwnerGroupElement(writer, tour.OwnerGroup);
			writer.WriteElementStringIfNotEmpty("ModifiedOn", tour.LastModified.ToString("s", CultureInfo.InvariantCulture));
			writer.WriteEndElement();
		}

		/// <summary>
		/// "D" writes the tour type's numeric value and "G" its name.
		/// </summary>
		private void WriteTourType(XmlWriter writer, ts_DataTour tour)
		{
			writer.WriteStartElement("TourType");
			writer.WriteAttributeString("TourTypeId", tour.TourType.ToString("D"));
			writer.WriteAttributeString("Name", tour.TourType.ToString("G"));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Always writes the element; the id and name are added only when a contact is set.
		/// </summary>
		private void WriteTourHost(XmlWriter writer, ts_DataPerson host)
		{
			writer.WriteStartElement("TourHost");
			if (host != null)
			{
				writer.WriteAttributeString("TourHostId", host.PersonId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("Name", host.Fullname);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Like TourHost, the element is always written, with attributes only when a status exists.
		/// </summary>
		private static void WriteTourStatus(XmlWriter writer, ts_DataTour tour)
		{
			writer.WriteStartElement("TourStatus");
			if (tour.Status != null)
			{
				writer.WriteAttributeString("TourStatusId", tour.Status.TourStatusId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("Name", tour.Status.Name);
				writer.WriteAttributeString("ShortName", tour.Status.ShortName);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Loads basic cast for all overlapping seasons, limited to published entries, to the roles
		/// in m_roles and to the configured understudy limit, with persons preloaded. Secret
		/// entries are then dropped, so later code sees only non-secret ones. Returns an empty list
		/// when cast export is off.
		/// </summary>
		private IList<ts_DataBasicCast> LoadBasicCast(IPlanExport settings, ExtendedFilterSettings filterSettings)
		{
			IList<ts_DataBasicCast> loadedBasicCast;
			if (m_withCast)
			{
				var basicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection,
												 new BasicCastFilter
												 {
													 Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod),
													 OnlyPublished = true,
													 Roles = m_roles,
													 PreLoadPersons = true,
													 BasicCasts = null,
													 UpToUnderstudyPosition = filterSettings.UpToUnderstudyPosition
												 });
				loadedBasicCast = basicCasts.Where(aa => !aa.IsSecret).ToList();
			}
			else
			{
				loadedBasicCast = new List<ts_DataBasicCast>(0);
			}

			return loadedBasicCast;
		}

		/// <summary>
		/// Writes the productions that list this season in their Seasons. Each one gets its own
		/// basic cast and roles, its non-self parts, its activities dated within the season, and
		/// its cost units. The running progress count is returned so WriteSeasons can pass it on to
		/// WriteTours.
		/// </summary>
		private int WriteProductions(XmlWriter writer, IList<ts_DataProduction> productions, IList<ts_DataActivity> activities,
			IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, ts_DataSeason season, int totalSoFar, int total, IList<ts_DataBasicCast> basicCast, ExportDataSettings dataSettings,
			HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("Productions");
			foreach (var production in from n in productions where n.Seasons.Contains(season) select n)
			{
				ReportProgress(++totalSoFar, total);
				writer.WriteStartElement("Production");
				writer.WriteAttributeString("ProductionId", production.ProductionId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("Title", production.OriginalTitle);
				writer.WriteAttributeString("IsPublished", production.WebPublishProduction.ToString(CultureInfo.InvariantCulture).ToLower());
				writer.WriteAttributeString("IsInactive", production.Abgespielt.ToString(CultureInfo.InvariantCulture).ToLower());
				// DefaultPerformanceDuration is formatted with the "HH:mm" pattern, which gives
				// the hours and minutes of its value.
				writer.WriteAttributeString("DefaultPerformanceDuration", production.DefaultPerformanceDuration.ToString("HH:mm", CultureInfo.InvariantCulture));
				writer.WriteStartElement("Genre");
				writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("GenreName", production.Genre.Name);
				writer.WriteEndElement();

				// ExportTools decides which basic-cast entries belong to this production in this
				// season. The same test is repeated for each part's child production below.
				var seasonBasicCast = basicCast.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, production.ProductionId, season)).ToList();

				WriteProductionPart(writer,
					production,
					m_roles.Where(n => n.ProductionId == production.ProductionId).ToList(),
					seasonBasicCast,
					m_withCast,
					persons,
					dataSettings);

				// Self-referencing parts, where child and parent ids match, are skipped, and the
				// rest are ordered by Sort. A production with only a self part gets no
				// ProductionParts element.
				var parts = production.ProductionParts.Where((n) => n.ChildProductionId != n.ParentProductionId)
														.OrderBy(n => n.Sort).ToList();
				if (parts.Count > 0)
				{
					writer.WriteStartElement("ProductionParts");

					foreach (var part in parts)
					{
						writer.WriteStartElement("Production");
						writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString(CultureInfo.InvariantCulture));
						writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
						writer.WriteAttributeString("Sort", part.Sort.ToString(CultureInfo.InvariantCulture));

						var seasonBasicCast2 = basicCast.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, part.ChildProductionId, season)).ToList();

						WriteProductionPart(writer,
							part.ChildProduction,
							m_roles.Where(n => n.ProductionId == part.ChildProduction.ProductionId).ToList(),
							seasonBasicCast2,
							m_withCast,
							persons,
							dataSettings);

						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}

				// Only activities of this production whose Date falls within the season period are
				// included. A production written under two seasons therefore splits its activities
				// between them.
				var productionActivities = from n in activities where n.ProductionId == production.ProductionId && season.Period.ContainsDate(n.Date, false) select n;
				WriteActivities(writer, productionActivities, subactivities, dataSettings, persons);

				WriteCostUnits(writer, production);

				writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModifiedOnWholeProduction.ToString("s", CultureInfo.InvariantCulture));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			return totalSoFar;
		}

		/// <summary>
		/// Writes nothing when the production has no cost units.
		/// </summary>
		private void WriteCostUnits(XmlWriter writer, ts_DataProduction production)
		{
			if (production.CostUnits.Count == 0)
				return;

			writer.WriteStartElement("CostUnits");
			foreach (var costUnit in production.CostUnits.Select(n => n.CostUnit))
			{
				WriteCostUnitElement(writer, costUnit);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Tours and activities pass addBookablePeriod false. When it is true, each bound is
		/// written only if set, as year-month-day.
		/// </summary>
		private static void WriteCostUnitElement(XmlWriter writer, ts_DataCostUnit costUnit, bool addBookablePeriod = true)
		{
			writer.WriteStartElement("CostUnit");
			writer.WriteAttributeString("CostUnitId", costUnit.CostUnitId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Number", costUnit.Number);
			writer.WriteAttributeString("Description", costUnit.Description);

			if (addBookablePeriod)
			{
				if (costUnit.BookableFrom != null)
					writer.WriteAttributeString("BookableFrom", costUnit.BookableFrom.Value.ToString("yyyy'-'MM'-'dd", CultureInfo.InvariantCulture));
				if (costUnit.BookableTo != null)
					writer.WriteAttributeString("BookableTo", costUnit.BookableTo.Value.ToString("yyyy'-'MM'-'dd", CultureInfo.InvariantCulture));
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the descriptive data of one production or production part. Texts come either from
		/// configured field data or from the fixed text properties. When cast export is on, the
		/// production team and default cast lists follow, and the top-level time flows come last.
		/// </summary>
		private static void WriteProductionPart(XmlWriter writer, ts_DataProduction production, IList<ts_DataRole> roles, IList<ts_DataBasicCast> team, bool withCast,
			HashSet<ts_DataPerson> persons, ExportDataSettings dataSettings)
		{
			writer.WriteElementStringIfNotEmpty("Language", production.Language);
			writer.WriteElementStringIfNotEmpty("Writer", production.Creator);
			// The field-data branch replaces all of the fixed ShortText, Text and Description
			// elements. They are never both written.
			if (dataSettings.ExportProductionFieldTypes)
			{
				WriteProductionFieldData(writer, production, dataSettings.ProductionFieldTypesExportFilter);
			}
			else
			{
				writer.WriteElementStringIfNotEmpty("ShortText1", production.K10);
				writer.WriteElementStringIfNotEmpty("ShortText2", production.K20);
				writer.WriteElementStringIfNotEmpty("ShortText3", production.K30);
				writer.WriteElementStringIfNotEmpty("ShortText4", production.K40);
				writer.WriteElementStringIfNotEmpty("ShortText5", production.K50);
				writer.WriteElementStringIfNotEmpty("Text1", production.L10);
				writer.WriteElementStringIfNotEmpty("Text2", production.L20);
				writer.WriteElementStringIfNotEmpty("Text3", production.L30);
				writer.WriteElementStringIfNotEmpty("Text4", production.L40);
				writer.WriteElementStringIfNotEmpty("Text5", production.L50);
				writer.WriteElementStringIfNotEmpty("Text6", production.L60);
				writer.WriteElementStringIfNotEmpty("Text7", production.L70);
				writer.WriteElementStringIfNotEmpty("Text8", production.L80);
				writer.WriteElementStringIfNotEmpty("Text9", production.L90);
				writer.WriteElementStringIfNotEmpty("Text10", production.L100);
				writer.WriteElementStringIfNotEmpty("Text11", production.L110);
				writer.WriteElementStringIfNotEmpty("Text12", production.L120);
				writer.WriteElementStringIfNotEmpty("Text13", production.L130);
				writer.WriteElementStringIfNotEmpty("Text14", production.L140);
				writer.WriteElementStringIfNotEmpty("Text15", production.L150);
				writer.WriteElementStringIfNotEmpty("Description", production.Description);
			}

			if (withCast)
			{
				writer.WriteStartElement("ProductionTeamCastList");
				// Groups the production-team basic cast by role and sorts each role's entries by
				// group position, understudy position and id. Output order follows the roles list,
				// not the dictionary, so every team role is written even when it has no entries.
				var tmCast = (from c in team
							  where c.Role.IsProductionTeam
							  group c by c.Role
								  into g
								  orderby g.Key.Pos, g.Key.RoleId
								  select new { Role = g.Key, Cast = (from gs in g orderby gs.GroupPosition, gs.UnderstudyPosition, gs.BasicCastId select gs).ToList() })
					.ToDictionary(n => n.Role, n => n.Cast);
				foreach (var role in roles.Where(role => role.IsProductionTeam))
				{
					List<ts_DataBasicCast> castEntries;
					// On a miss castEntries stays null, which WriteProductionTeam accepts and then
					// writes the role with no persons.
					tmCast.TryGetValue(role, out castEntries);
					WriteProductionTeam(writer, role, castEntries, persons);
				}
				writer.WriteEndElement();

				writer.WriteStartElement("DefaultCastList");
				// Same grouping for non-team roles. WriteBasicCastAll writes every entry up to the
				// understudy limit applied in LoadBasicCast, not only the first cast.
				var cast = (from c in team
							where !c.Role.IsProductionTeam
							group c by c.Role
								into g
								orderby g.Key.Pos, g.Key.RoleId
								select new { Role = g.Key, Cast = (from gs in g orderby gs.GroupPosition, gs.UnderstudyPosition, gs.BasicCastId select gs).ToList() })
					.ToDictionary(n => n.Role, n => n.Cast);
				foreach (var role in roles.Where(r => !r.IsProductionTeam))
				{
					List<ts_DataBasicCast> castEntries;
					cast.TryGetValue(role, out castEntries);
					WriteBasicCastAll(writer, role, castEntries, persons);
				}
				writer.WriteEndElement();
			}

			// Only time flows without a ChildProductionId are exported here.
			var productionTimeFlows = production.ProductionTimeFlows.Where(n => !n.ChildProductionId.HasValue).ToList();
			if (productionTimeFlows.Count > 0)
			{
				writer.WriteStartElement("ProductionTimeFlows");
				foreach (var productionTimeFlow in productionTimeFlows)
				{
					// Reads the static setting that DoExport stored for this run.
					WriteProductionTimeFlow(writer, productionTimeFlow, m_exportDataSettings.ExportTimeFlowDurationAlways);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Exports production fields that are not known fields. When the filter asks for flagged
		/// fields only, the field type must be exportable. Fields whose DisplayText is empty are
		/// dropped, and no element is written when nothing remains.
		/// </summary>
		private static void WriteProductionFieldData(XmlWriter writer, ts_DataProduction production, ProductionFieldTypesExportFilter filterSettings)
		{
			var productionFieldData = production.ProductionFields
				.Where(n => !n.ProductionFieldType.KnownField.HasValue);
			if (filterSettings == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
			{
				productionFieldData = productionFieldData.Where(f => f.ProductionFieldType.IsExportable);
			}
			productionFieldData = productionFieldData.Where(f => !string.IsNullOrEmpty(f.DisplayText));
			var filteredProductionFieldsData = productionFieldData.ToList();
			if (filteredProductionFieldsData.Count == 0)
				return;

			writer.WriteStartElement("ProductionFields");
			foreach (var fieldData in filteredProductionFieldsData)
			{
				WriteProductionFieldData(writer, "ProductionField", fieldData);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Unlike production fields, known fields are not excluded. Without the flagged-only
		/// filter, a field type must be marked InAllActivityFieldExport. Empty DisplayText is
		/// dropped here too.
		/// </summary>
		private static void WriteActivityProductionFieldData(XmlWriter writer, ts_DataActivity activity, ProductionFieldTypesExportFilter filterSettings)
		{
			IEnumerable<ts_DataActivityProductionFieldData> activityFieldData;
			if (filterSettings == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
			{
				activityFieldData =
					activity.ActivityProductionFields.Where(f => f.ProductionFieldType.IsExportable);
			}
			else
			{
				activityFieldData =
					activity.ActivityProductionFields.Where(n => n.ProductionFieldType.InAllActivityFieldExport);
			}
			activityFieldData = activityFieldData.Where(f => !string.IsNullOrEmpty(f.DisplayText));
			var filteredActivityFieldData = activityFieldData.ToList();
			if (filteredActivityFieldData.Count == 0)
				return;

			writer.WriteStartElement("ActivityProductionFields");
			foreach (var fieldData in filteredActivityFieldData)
			{
				WriteProductionFieldData(writer, "ActivityProductionField", fieldData);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// The element text comes from DataValue, converted by GetProductionFieldDataExportValue,
		/// while the filters above only check DisplayText.
		/// </summary>
		private static void WriteProductionFieldData(XmlWriter writer, string elementName, IProductionFieldData fieldData)
		{
			var dataValue = GetProductionFieldDataExportValue(fieldData);

			writer.WriteStartElement(elementName);
			writer.WriteAttributeString("Code", fieldData.ProductionFieldType.Code);
			writer.WriteAttributeString("Name", fieldData.ProductionFieldType.Name);
			writer.WriteString(dataValue);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Converts the stored value by the field's data type. A null value gives an empty string.
		/// The casts assume the value has the matching CLR type and throw InvalidCastException
		/// otherwise. An unknown data type throws.
		/// </summary>
		private static string GetProductionFieldDataExportValue(IProductionFieldData fieldData)
		{
			string dataValue;
			if (fieldData.DataValue == null)
			{
				dataValue = string.Empty;
			}
			else
			{
				switch (fieldData.ProductionFieldType.DataType)
				{
					case FieldDataType.Text:
					case FieldDataType.AutoCompleteOnly:
					case FieldDataType.AutoCompleteCombobox:
					case FieldDataType.IntegerList:
					case FieldDataType.Memo:
					case FieldDataType.Password:
						dataValue = (string)fieldData.DataValue;
						break;
					case FieldDataType.PickOnlyList:
						// Pick-list selections are joined with ", ", so the values A and B become
						// "A, B".
						dataValue = ((string[])fieldData.DataValue).JoinToString(", ", n => n);
						break;
					case FieldDataType.Number:
						// Number uses ToString with the current culture, unlike the other cases.
						dataValue = fieldData.DataValue.ToString();
						break;
					case FieldDataType.Decimal:
						// "F" with the invariant culture gives two decimals, so 3.14159 becomes
						// "3.14" and 2.5 becomes "2.50".
						dataValue = ((double)fieldData.DataValue).ToString("F", CultureInfo.InvariantCulture);
						break;
					case FieldDataType.IncludeFlag:
						dataValue = ((bool)fieldData.DataValue).ToString(CultureInfo.InvariantCulture).ToLower();
						break;
					case FieldDataType.WithLimitation:
						// Date-typed values keep only the date part, as yyyy-MM-dd.
						dataValue = ((DateTime)fieldData.DataValue).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
						break;
					default:
						throw UnexpectedEnumValueException.Build(fieldData.ProductionFieldType.DataType);
				}
			}
			return dataValue;
		}

		private static void WriteProductionTimeFlow(XmlWriter writer, ts_DataProductionTimeFlow productionTimeFlow, bool exportDurationAlways)
		{
			writer.WriteStartElement("ProductionTimeFlow");
			writer.WriteAttributeString("ProductionTimeFlowId", productionTimeFlow.ProductionTimeFlowId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Name", productionTimeFlow.NameOrContent);
			writer.WriteAttributeString("IsPause", productionTimeFlow.IsPause.ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteAttributeString("Position", productionTimeFlow.Position.ToString(CultureInfo.InvariantCulture));
			// Duration is written when the export asks for it always, or when the owning
			// production publishes its end time.
			if (exportDurationAlways || productionTimeFlow.Production.PublicEndTime)
			{
				writer.WriteAttributeString("Duration", productionTimeFlow.Duration.ToString(CultureInfo.InvariantCulture));
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Null entries in the sequence are skipped rather than written.
		/// </summary>
		private void WriteActivities([NotNull]XmlWriter writer, 
									 [NotNull]IEnumerable<ts_DataActivity> activities, 
									 [CanBeNull]IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, 
									 ExportDataSettings dataSettings, 
									 HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("Activities");

			foreach (var activity in
				from activity in activities
				where activity != null
				select activity)
			{
				WriteActivity(writer, activity, subactivities, dataSettings, persons);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one activity with its timing, publication flags, stage, statuses, type, price
		/// group, subscriptions, texts or field data, cast, casted scenes and part casts.
		/// Sub-activities come next when a map is given. Main activities pass the map and
		/// sub-activities pass null, so nesting stops after one level.
		/// </summary>
		private void WriteActivity([NotNull]XmlWriter writer, 
								   [NotNull]ts_DataActivity activity, 
								   [CanBeNull]IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, 
								   ExportDataSettings dataSettings, 
								   HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("Activity");
			writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Start", activity.Start.ToString("s", CultureInfo.InvariantCulture));

			var pressetext = activity.Pressetext;
			// When the press text is empty or not in press, the production's PublicStartTime is
			// published; otherwise the press text's own flag is used. For example, a NotInPress
			// text with production PublicStartTime true yields "true". PublishEndTime below
			// follows the same rule.
			writer.WriteAttributeString("PublishStartTime", (pressetext.IsEmpty() || pressetext.NotInPress ? activity.Production.PublicStartTime : pressetext.PublicStartTime).ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteAttributeString("PrintStartTime", activity.PrintStart.ToString().ToLower());
			writer.WriteAttributeString("End", activity.End.ToString("s"));
			writer.WriteAttributeString("PublishEndTime", (pressetext.IsEmpty() || pressetext.NotInPress ? activity.Production.PublicEndTime : pressetext.PublicEndTime).ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteAttributeString("PrintEndTime", activity.PrintEnd.ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteAttributeString("PlanningStatus", activity.ActivityStatus.Status.ToString());
			writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString(CultureInfo.InvariantCulture).ToLower());
			if (activity.AuffDetails != null && !string.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID))
				writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);

			// A non-null title takes the first branch even when empty, so the ArtisticNote
			// fallback applies only to KonzertMusical productions with no title data at all.
			var title = activity.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.Title);
			if (title != null)
			{
				writer.WriteElementStringIfNotEmpty("Title", title);
			}
			else if (activity.Production.ProductionType == ProductionType.KonzertMusical)
			{
				writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
			}

			var prodWriter = activity.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.KeyPerson1);
			if (prodWriter != null)
			{
				writer.WriteElementStringIfNotEmpty("Writer", prodWriter);
			}

			WriteStageElement(writer, activity.Stage);

			// BookingStatus is written only when sale details with a sale state exist.
			if (activity.AuffDetails != null && activity.AuffDetails.SaleState != null)
			{
				writer.WriteStartElement("BookingStatus");
				writer.WriteAttributeString("BookingStatusId", activity.AuffDetails.SaleStateId.ToString());
				writer.WriteAttributeString("BookingStatusName", activity.AuffDetails.SaleState.Name);
				writer.WriteEndElement();
			}

			WriteActivityStatusElement(writer, activity.ActivityStatus);

			writer.WriteStartElement("ActivityType");
			writer.WriteAttributeString("ActivityTypeId", activity.ActivityTypeId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Name", activity.ActivityType.Name);
			writer.WriteAttributeString("PublishName", activity.ActivityType.PrintName);
			// IsPerformance is true only for activity types in the Performance category.
			writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteEndElement();

			WritePriceGroup(writer, activity.EffectivPriceCategory);
			WriteSubscriptions(writer, activity.Subscriptions);

			// Mirrors the production choice: activity field data when field types are exported,
			// otherwise press text.
			if (dataSettings.ExportProductionFieldTypes)
			{
				WriteActivityProductionFieldData(writer, activity, dataSettings.ProductionFieldTypesExportFilter);
			}
			else
			{
				WritePresstext(writer, activity);
			}

			// Stays empty when cast export is off or no casts were loaded. An activity id missing
			// from the lookup also yields an empty sequence.
			var casts = Enumerable.Empty<ts_DataCast>();
			if (m_withCast && m_casts != null)
			{
				casts = m_casts[activity.ActivityId];
			}

			// The main CastList only gets casts whose role belongs to the activity's own
			// production. Casts of part productions are written per part in WriteProductionParts
			// from the same unfiltered sequence.
			WriteCastList(writer, from n
								  in
									  casts
								  where n.Role.ProductionId == activity.ProductionId
								  select n, m_withCast, persons);

			WriteCastedScenesData(writer, activity.CastedScenes);

			WriteProductionParts(writer, casts, activity, persons);
			WriteSubActivities(writer, activity, subactivities, dataSettings, persons);

			if (activity.AuffDetails != null)
				writer.WriteElementStringIfNotEmpty("ChangeNote", activity.AuffDetails.PublicChangeNote);

			writer.WriteElementStringIfNotEmpty("Note", activity.BemerkungOnly);
			writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
			writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons", activity.GetProductionNo(false));


			if (activity.CostUnit != null)
				WriteCostUnitElement(writer, activity.CostUnit, addBookablePeriod: false);

			// A tour reference is written only when tour data is exported and the activity's sale
			// details carry a TourId.
			if (dataSettings.ExportTourData && activity.AuffDetails != null)
			{
				if (activity.AuffDetails.TourId != null)
				{
					writer.WriteStartElement("Tour");
					writer.WriteAttributeString("TourId", activity.AuffDetails.TourId.Value.ToString(CultureInfo.InvariantCulture));
					writer.WriteEndElement();
				}
			}

			writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModifiedOnWholeActivity.ToString("s", CultureInfo.InvariantCulture));
			writer.WriteEndElement();
		}

		/// <summary>
		/// The short form writes only id and name, for filters and activities. The extended form,
		/// used for the root Stages list, adds sort, seats, the tour flag and, when the stage has a
		/// contact person, address, contact id, homepage and phone.
		/// </summary>
		private static void WriteStageElement(XmlWriter writer, ts_DataLocation stage, bool extended = false)
		{
			writer.WriteStartElement("Stage");
			writer.WriteAttributeString("StageId", stage.LocationId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("StageName", stage.Name);
			if (extended)
			{
				writer.WriteIntAttributeString("Sort", stage.Sort);
				writer.WriteIntAttributeString("ExternalStageId", 0);
				writer.WriteIntAttributeString("Seats", stage.Plaeze);
				writer.WriteBooleanAttributeString("IsTourPerformanceStage", stage.IsTourPerformanceStage);
				if (stage.Person != null)
				{
					WriteAddressElement(writer, stage.Person);
					writer.WriteElementStringIfNotEmpty("AddressContactId", stage.Person.PersonId.ToString(CultureInfo.InvariantCulture));
					writer.WriteElementStringIfNotEmpty("Homepage", ExportHelper.GetCommunicationData(stage, ts_DataCommunicationType.KomTyp.WWW));
					writer.WriteElementStringIfNotEmpty("Phone", ExportHelper.GetCommunicationData(stage, ts_DataCommunicationType.KomTyp.Telefon));
				}
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Returns an empty string for a missing field, and null or empty text unchanged. For Memo
		/// fields each line break becomes "&lt;br&gt;". CRLF is replaced first so it turns into one
		/// break, not two; for example, "a\r\nb\nc" becomes "a&lt;br&gt;b&lt;br&gt;c". Other field
		/// types are returned as stored.
		/// </summary>
		public static string ConvertLineBreaksByFieldType(ts_DataPersonFieldData pf)
		{
			if (pf == null)
			{
				return string.Empty;
			}
			string bemerkung = pf.TextValue;
			if (string.IsNullOrEmpty(bemerkung))
			{
				return bemerkung;
			}
			if (pf.PersDataCategory.DataType == FieldDataType.Memo)
			{
				return bemerkung.Replace("\r\n", "<br>").Replace("\r", "<br>").Replace("\n", "<br>");
			}

			return bemerkung;
		}

		/// <summary>
		/// Writes the name attributes and gender, then the biography fields, which pass through the
		/// Memo line-break conversion.
		/// </summary>
		private static void WritePersonElement([NotNull]XmlWriter writer, [NotNull]PersonData personData)
		{
			writer.WriteStartElement("Person");
			ts_DataPerson person = personData.Person;
			writer.WriteAttributeString("PersonId", person.PersonId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("PersonName", person.LastName);
			writer.WriteAttributeString("PersonFirstname", person.FirstName);
			writer.WriteAttributeString("PersonSearchname", person.KeyName);
			writer.WriteAttributeString("Gender", person.DataAnrede.Sex);
			writer.WriteElementStringIfNotEmpty("AcademicTitle", person.Title);
			writer.WriteElementStringIfNotEmpty("Biography", ConvertLineBreaksByFieldType(personData.Person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.GermanBiography)));
			writer.WriteElementStringIfNotEmpty("EnglishBiography", ConvertLineBreaksByFieldType(personData.Person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.EnglishBiography)));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Only the first stored address is written. Street line breaks become ", ", CareOf appears
		/// only when set, and Country is empty when no country is set. With no address, only
		/// AddressName is written.
		/// </summary>
		private static void WriteAddressElement(XmlWriter writer, ts_DataPerson person)
		{
			writer.WriteStartElement("Address");
			writer.WriteAttributeString("AddressName", person.Fullname);
			if (person.Adressen.Count > 0)
			{
				ts_DataPersonAddress address = person.Adressen[0];
				if (!string.IsNullOrEmpty(address.Co))
				{
					writer.WriteAttributeString("CareOf", address.Co);
				}
				writer.WriteAttributeString("Street", address.Street.Replace("\r\n", ", "));
				writer.WriteAttributeString("Zip", address.PostCode);
				writer.WriteAttributeString("City", address.City);
				writer.WriteAttributeString("Country", address.Country == null ? string.Empty : address.Country.Code);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes nothing, not even an empty SubActivities element, when there is no map, the
		/// activity has no entry, or its entry is null.
		/// </summary>
		private void WriteSubActivities([NotNull]XmlWriter writer, 
										[NotNull]ts_DataActivity activity, 
										[CanBeNull]IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, 
										ExportDataSettings dataSettings,
										HashSet<ts_DataPerson> persons)
		{
			if (subactivities == null)
				return;
			List<ts_DataActivity> childActivities;
			if (!subactivities.TryGetValue(activity, out childActivities))
				return;
			if (childActivities != null)
			{
				WriteSubActivities(writer, childActivities, dataSettings, persons);
			}
		}


		/// <summary>
		/// For each non-self part in Sort order, writes the part production with the casts whose
		/// role belongs to that child production. The Production elements are written even when
		/// cast export is off, but WriteCastList then adds nothing inside them.
		/// </summary>
		private void WriteProductionParts([NotNull]XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity, HashSet<ts_DataPerson> persons)
		{
			var parts = activity.Production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId)
															.OrderBy(n => n.Sort)
															.ToList();
			if (parts.Count <= 0)
				return;

			writer.WriteStartElement("ProductionParts");

			foreach (var part in parts)
			{
				writer.WriteStartElement("Production");
				writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("Title", part.ChildProduction.OriginalTitle);

				WriteCastList(writer, casts.Where(n => n.Role.ProductionId == part.ChildProductionId), m_withCast, persons);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Nothing is written for empty or not-in-press text. Only the seven long text slots are
		/// exported here.
		/// </summary>
		private static void WritePresstext([NotNull]XmlWriter writer, [NotNull]ts_DataActivity activity)
		{
			var pressetext = activity.Pressetext;
			if (pressetext.IsEmpty() || pressetext.NotInPress) return;

			writer.WriteElementStringIfNotEmpty("Text1", pressetext.L10);
			writer.WriteElementStringIfNotEmpty("Text2", pressetext.L20);
			writer.WriteElementStringIfNotEmpty("Text3", pressetext.L30);
			writer.WriteElementStringIfNotEmpty("Text4", pressetext.L40);
			writer.WriteElementStringIfNotEmpty("Text5", pressetext.L50);
			writer.WriteElementStringIfNotEmpty("Text6", pressetext.L60);
			writer.WriteElementStringIfNotEmpty("Text7", pressetext.L70);
		}

		/// <summary>
		/// Writes nothing when the activity has no subscriptions.
		/// </summary>
		private static void WriteSubscriptions([NotNull]XmlWriter writer, [NotNull]IList<ts_DataActivitySubscription> activitySubscriptions)
		{
			if (activitySubscriptions.Count == 0) return;

			writer.WriteStartElement("Subscriptions");
			foreach (var activitySubscription in activitySubscriptions)
			{
				writer.WriteStartElement("Subscription");
				writer.WriteAttributeString("SubscriptionId", activitySubscription.zuAboNr.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("Name", activitySubscription.Subscription.LongName);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes nothing when the activity has no effective price category.
		/// </summary>
		private static void WritePriceGroup([NotNull]XmlWriter writer, [CanBeNull]ts_DataPriceCategory pricegroup)
		{
			if (pricegroup == null) return;

			writer.WriteStartElement("PriceGroup");
			writer.WriteAttributeString("PriceGroupId", pricegroup.PriceCategoryId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Code", pricegroup.ShortName);
			writer.WriteAttributeString("Range", pricegroup.Name);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Children are written with a null map, so their own sub-activities are not looked up.
		/// </summary>
		private void WriteSubActivities([NotNull]XmlWriter writer, [NotNull]IEnumerable<ts_DataActivity> activities, ExportDataSettings dataSettings, HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("SubActivities");
			foreach (var subActivity in
				from activity in activities
				where activity != null
				select activity)
			{
				WriteActivity(writer, subActivity, null, dataSettings, persons);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Keeps only scenes that contain scene parts or have a scheduled basic cast flag. Writes
		/// no element when none remain.
		/// </summary>
		public static void WriteCastedScenesData(XmlWriter writer, IEnumerable<ts_DataActivityScene> castedScenes)
		{
			var csList =
				castedScenes.Where(
								  c => c.Content.Parts.OfType<ScenePart>().Any() || c.ScheduledBasicCastFlag.HasValue)
							.ToList();
			if (csList.Count == 0)
				return;

			writer.WriteStartElement("CastedScenes");
			foreach (var castedScene in csList)
			{
				WriteCastedSceneData(writer, castedScene);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one CastedScene per combination of basic-cast position and scene. Two positions
		/// and three scenes give six elements. With no positions, one element is written per scene
		/// without a position. With positions but no scenes, one element is written per position
		/// without a scene.
		/// </summary>
		private static void WriteCastedSceneData(XmlWriter writer, ts_DataActivityScene castedScene)
		{
			var basicCastPosition = castedScene.GetBasicCastPosition().ToList();
			var scenes = castedScene.Content.Parts.OfType<ScenePart>().ToList();

			if (basicCastPosition.Count == 0)
			{
				foreach (var part in scenes)
				{
					WriteCastSceneDataElements(writer, part.Scene, null);
				}
			}
			else
			{
				foreach (var position in basicCastPosition)
				{
					if (scenes.Count == 0)
					{
						WriteCastSceneDataElements(writer, null, position);
					}
					else
					{
						foreach (var part in scenes)
						{
							WriteCastSceneDataElements(writer, part.Scene, position);
						}
					}
				}
			}
		}

		/// <summary>
		/// The position is written twice: GetVal gives its numeric value and ToString its name.
		/// </summary>
		private static void WriteCastSceneDataElements(XmlWriter writer, [CanBeNull]ts_DataScene scene, BasicCastPosition? position)
		{
			writer.WriteStartElement("CastedScene");
			if (scene != null)
			{
				writer.WriteAttributeString("SceneId", scene.SceneId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("SceneName", scene.Name);
			}
			if (position.HasValue)
			{
				writer.WriteAttributeString("ScheduledBasicCastId", position.Value.GetVal().ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("ScheduledBasicCast", position.Value.ToString());
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Only published, non-team roles are written. Sorting by role Pos and CastOrderIndex
		/// before grouping keeps that order, because LINQ GroupBy preserves first-occurrence order.
		/// Roles appear by Pos, and casts within a role by CastOrderIndex.
		/// </summary>
		private static void WriteCastList([NotNull]XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast, HashSet<ts_DataPerson> persons)
		{
			if (!withCast)
				return;

			writer.WriteStartElement("CastList");
			foreach (var castGroup in
				from n in casts
				where !n.Role.IsProductionTeam && n.Role.Publish
				orderby n.Role.Pos, n.CastOrderIndex
				group n by n.Role)
			{
				WriteCast(writer, castGroup, persons);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Roles without a role type are skipped entirely, and casts without a person are skipped
		/// inside a written role.
		/// </summary>
		private static void WriteCast(XmlWriter writer, IGrouping<ts_DataRole, ts_DataCast> castGroup, HashSet<ts_DataPerson> persons)
		{
			var role = castGroup.Key;
			if (role == null || role.RoleType == null)
				return;

			writer.WriteStartElement("Role");
			writer.WriteAttributeString("Sort", role.Pos.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("GroupSort", role.Plakat.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleId", role.RoleId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleName", role.RoleExport);
			if (role.EffektiveNameEN != String.Empty)
			{
				writer.WriteAttributeString("EnglishName", role.EffektiveNameEN);
			}
			writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString(CultureInfo.InvariantCulture));
			if (role.RoleCategory != null)
			{
				writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
			}

			foreach (var cast in castGroup)
			{
				if (cast.Person == null) continue;

				WriteCast(writer, cast.Person, cast.CastOrderIndex, persons);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the team role's attributes, then only the non-secret entries at understudy
		/// position 1, ordered by group position. A null castEntries gives a role element with no
		/// persons.
		/// </summary>
		private static void WriteProductionTeam(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> castEntries, HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("Role");
			writer.WriteAttributeString("Sort", role.Pos.ToString());
			writer.WriteAttributeString("GroupSort", role.Plakat.ToString());
			writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString());
			writer.WriteAttributeString("RoleId", role.RoleId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleName", role.RoleExport);
			if (role.EffektiveNameEN != String.Empty)
			{
				writer.WriteAttributeString("EnglishName", role.EffektiveNameEN);
			}
			writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString(CultureInfo.InvariantCulture));
			if (role.RoleCategory != null)
			{
				writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
			}

			if (castEntries != null)
			{
				foreach (ts_DataBasicCast castGroup in
					from n in castEntries
					where !n.IsSecret && n.UnderstudyPosition == 1
					orderby n.GroupPosition
					select n)
				{
					WriteCast(writer, castGroup.Person, castGroup.GroupPosition, persons);
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// AlternateNo and UnderstudyRank both carry UnderstudyPosition. Adding the person here is
		/// what puts basic-cast members into the exported person list.
		/// </summary>
		private static void WriteBasicCast(XmlWriter writer, ts_DataBasicCast exportData, HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("DefaultCast");
			writer.WriteAttributeString("Position", exportData.GroupPosition.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("AlternateNo", exportData.UnderstudyPosition.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("UnderstudyRank", exportData.UnderstudyPosition.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("PersonId", exportData.Person.PersonId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("PersonName", exportData.Person.LastName);
			writer.WriteAttributeString("PersonFirstname", exportData.Person.FirstName);
			writer.WriteAttributeString("PersonSearchname", exportData.Person.KeyName);
			writer.WriteEndElement();

			persons.Add(exportData.Person);
		}

		/// <summary>
		/// Writes the role attributes, then every entry in the order passed in, which
		/// WriteProductionPart sorts by group position, understudy position and id.
		/// </summary>
		private static void WriteBasicCastAll(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> basicCastEntries, HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("Role");
			writer.WriteAttributeString("Sort", role.Pos.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("GroupSort", role.Plakat.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("AlternateGroupSort", role.Leporello.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleId", role.RoleId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleName", role.RoleExport);
			if (role.EffektiveNameEN != String.Empty)
			{
				writer.WriteAttributeString("EnglishName", role.EffektiveNameEN);
			}
			writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteAttributeString("CategoryId", role.RoleTypeId.ToString(CultureInfo.InvariantCulture));
			if (role.RoleCategory != null)
			{
				writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
			}

			if (basicCastEntries != null)
			{
				foreach (ts_DataBasicCast exportData in
					basicCastEntries)
				{
					WriteBasicCast(writer, exportData, persons);
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Mutates the caller's filter by switching sub-activities off and setting the preloads.
		/// DoExport relies on this, changing WithSubActivities only after this call.
		/// </summary>
		private static ts_DataActivity_C GetActivityData([NotNull] ActivityFilter filter)
		{
			filter.WithSubActivities = false;
			filter.Preload = ActivityFilter.PreLoading.TourEvent 
				| ActivityFilter.PreLoading.TicketData 
				| ActivityFilter.PreLoading.StageData 
				| ActivityFilter.PreLoading.ActivititySaleState; 

			return new ts_DataActivity_C(ts_evt.aktConnection, filter);
		}

		/// <summary>
		/// Starts from all base activity categories, no status restriction and no locked
		/// activities, then applies the extended filter settings on top.
		/// </summary>
		[NotNull]
		private static ActivityFilter GetActivityFilter(Zeitraum period, ExtendedFilterSettings extendedFilterSettings)
		{
			var filter = new ActivityFilter(period)
			{
				BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.AllActivitys,
				Status = null,
				WithLocked = false
			};
			filter.ApplyExtendedFilterSettingsToActivityFilter(extendedFilterSettings);
			return filter;
		}

		/// <summary>
		/// Creates the target directory if needed and writes indented XML with four spaces per
		/// level.
		/// </summary>
		private static XmlWriter GetNewWriter(string fileName)
		{
			ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
			return XmlWriter.Create(fileName, new XmlWriterSettings
			{
				Indent = true,
				IndentChars = "    "
			});
		}

		public override IExportFileFormat[] SupportedExportFormats => new IExportFileFormat[] { new JalbenoXmlExportFileFormat() };

		/// <summary>
		/// Wraps a person for the person list, which DoExport sorts by the wrapped person's
		/// KeyName.
		/// </summary>
		private class PersonData
		{
			public PersonData([NotNull] ts_DataPerson person)
			{
				Person = person;
			}

			[NotNull]
			public ts_DataPerson Person { get; set; }
		}
	}
}
