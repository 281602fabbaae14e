/*
 * Writes one indented XML file describing the seasons, productions, activities, stages and role
 * types of an export period, optionally with tours, cast and a person list, and stores its own
 * filter and data settings on the export definition. DoExport drives the whole run: it reads the
 * stored settings or defaults, loads the top-level activities, their sub-activities, the
 * productions behind them plus further productions of the including seasons, and, when cast export
 * is on, the public roles and the published cast per activity. These results are parked in
 * m_withCast, m_roles, m_casts and the static m_exportDataSettings, which the write methods read
 * later, so they must be filled before WriteSeasons runs. The writers then descend Seasons,
 * Productions, Activities and SubActivities, adding each person written as default cast to a
 * shared set that is read only when the closing person list is written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Tours;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataTypes;
using Jalbeno.Framework;
using Jalbeno.Export.Csv;
using Jalbeno.Export.Xml;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Export.XmlProductionRoot
{
	/// <summary>
	/// Diese Klasse enthält die Implementierung für den Jalbeno-XML-Export.
	/// </summary>
	[ExportPage("Jalbeno.Export.Forms.Forms.ExtendedGeneralSettingsPage, SelteLor.Forms", 0)]
	[ExportPage("Jalbeno.Export.Forms.Forms.ExtendedFilterSettingsPage, SelteLor.Forms", 10)]
	[ExportPage("Jalbeno.Export.Forms.Forms.ExportDataSettingsPage, SelteLor.Forms", 20)]
	[ExportPage("Jalbeno.Export.Forms.Forms.ctrlFtpSettings, SelteLor.Forms", 30)]
	public partial class JalbenoExportProductionRoot11 : ActivityExportBase
	{
		/// <summary>
		/// Static, so one value is shared by every instance; DoExport assigns it before writing,
		/// and the static WriteProductionPart reads it to decide whether time-flow durations are
		/// written regardless of the production's PublicEndTime.
		/// </summary>
		private static ExportDataSettings m_exportDataSettings;
		/// <summary>
		/// Published cast entries grouped by activity id, assigned in DoExport only when cast
		/// export is on; WriteActivity checks m_withCast and null before indexing it.
		/// </summary>
		private ILookup<int, ts_DataCast> m_casts;
		/// <summary>
		/// Public roles of the cast productions, or an empty list when cast export is off, so the
		/// per-production Where filters over it yield nothing instead of failing.
		/// </summary>
		private IList<ts_DataRole> m_roles;
		/// <summary>
		/// Copy of settings.ExportCastData for the current run; LoadBasicCast, WriteActivity and
		/// the cast-list writers all branch on it.
		/// </summary>
		private bool m_withCast;

		[LocalizationRequired(false)]
		public override string Name
		{
			// Also written as the Format attribute of the root Jalbeno element.
			get { return "Jalbeno XML"; }
		}

		public override string Version
		{
			// Written as the Version attribute of the root element.
			get { return "11.0RC"; }
		}

		public override string Revision
		{
			// Appended after FullName in the XML comment at the top of each exported file.
			get { return "2"; }
		}

		public override bool SupportsDisablingCastDataExport
		{
			get { return true; }
		}
		
		public override bool IsObsolete
		{
			get { return true; }
		}

		public override ExportDataFilters SupportedDataFilters
		{
			get
			{
				// Flag combination: this export offers tour, person and production-field-type
				// filters.
				return ExportDataFilters.Tour | ExportDataFilters.Persons | ExportDataFilters.ProductionFieldTypes;
			}
		}

		public override void SaveExtendedFilterSettings(ts_DataPlanExport export, ExtendedFilterSettings filterSettings)
		{
			// Reads the whole stored settings object first, or fresh defaults if none are stored,
			// so replacing the filter part keeps the stored data settings.
			JalbenoExportProductionRootSettings exportSettings = ExportSettingsHelper.GetJalbenoExportProductionRootSettings(export) ?? GetNewExportSettings();
			exportSettings.FilterSettings = filterSettings;
			ExportSettingsHelper.SetJalbenoExportProductionRootSettings(export, exportSettings);
		}

		public override ExtendedFilterSettings LoadExtendedFilterSettings(ts_DataPlanExport export)
		{
			// Without stored settings the defaults from GetNewExportSettings are returned, never a
			// null reference from this method.
			JalbenoExportProductionRootSettings exportSettings = ExportSettingsHelper.GetJalbenoExportProductionRootSettings(export) ?? GetNewExportSettings();
			return exportSettings.FilterSettings;
		}

		private static JalbenoExportProductionRootSettings GetNewExportSettings()
		{
			JalbenoExportProductionRootSettings jalbenoExportProductionRootSettings = new JalbenoExportProductionRootSettings();
			// The default caps understudy positions at KnownUnderstudyPositions.FourthBasicCast;
			// LoadBasicCast passes this cap to the basic-cast query and WriteSettings echoes it.
			jalbenoExportProductionRootSettings.FilterSettings.UpToUnderstudyPosition = KnownUnderstudyPositions.FourthBasicCast;

			return jalbenoExportProductionRootSettings;
		}
		
		public override ExportDataSettings LoadExportDataSettings(ts_DataPlanExport export)
		{
			// Same fallback as for filter settings: defaults when the export has no stored
			// settings.
			JalbenoExportProductionRootSettings exportSettings = ExportSettingsHelper.GetJalbenoExportProductionRootSettings(export) ?? GetNewExportSettings();
			return exportSettings.DataSettings;
		}

		public override void SaveExportDataSettings(ts_DataPlanExport export, ExportDataSettings dataSettings)
		{
			// Loading the full object before assigning keeps the stored filter settings unchanged
			// when only data settings are saved.
			JalbenoExportProductionRootSettings exportSettings = ExportSettingsHelper.GetJalbenoExportProductionRootSettings(export) ?? GetNewExportSettings();
			exportSettings.DataSettings = dataSettings;
			ExportSettingsHelper.SetJalbenoExportProductionRootSettings(export, exportSettings);
		}

		public override ExportResult DoExport(IPlanExport settings)
		{
			// The file name is the export name plus ".xml" inside the resolved export path;
			// XmlWriter.Create replaces an existing file of that name.
			string fileName = Path.Combine(settings.GetResolvedExportPath(), settings.Name + ".xml");

			// The ExportResult is built only after this using block disposes the writer, so the
			// reported file is complete and flushed.
			using(XmlWriter writer = GetNewWriter(fileName))
			{
				// Must be set before any loading or writing below, because LoadBasicCast and every
				// cast writer read it.
				m_withCast = settings.ExportCastData;
				ProgramInformation program = ProgramInformation.FromEntryAssembly();
				// When no program information exists for the entry assembly the version part reads
				// "N/A".
				writer.WriteComment("Export by Jalbeno v" + (program?.GetVersionString() ?? "N/A") + ", Provider " + FullName + "." + Revision);
				writer.WriteStartElement("Jalbeno");
				writer.WriteAttributeString("Format", Name);
				writer.WriteAttributeString("Version", Version);
				// Local time in the sortable "s" pattern, yyyy-MM-ddTHH:mm:ss, without any
				// time-zone offset.
				writer.WriteAttributeString("CreatedOn", System.DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
				writer.WriteAttributeString("CreatedBy", ts_evt.Security.User.FullUserName);
				// Stored settings of this export, or defaults when none are stored.
				JalbenoExportProductionRootSettings exportSettings = ExportSettingsHelper.GetJalbenoExportProductionRootSettings(settings) ?? GetNewExportSettings();
				// Assigned here, before WriteSeasons, so WriteProductionPart sees the data
				// settings of this run rather than those of an earlier export.
				m_exportDataSettings = exportSettings.DataSettings;

				WriteSettings(writer, settings, exportSettings);
				// The activity filter combines the export period with the extended filter settings
				// such as stages, statuses, categories and owner groups.
				ActivityFilter filter = GetActivityFilter(settings.ExportPeriod, exportSettings.FilterSettings);
				// GetActivityData forces WithSubActivities to false and sets preloading on the
				// shared filter, so this loads top-level activities only.
				ts_DataActivity_C myActivities = GetActivityData(filter);
				// The same filter object is reused for sub-activities; these two assignments have
				// to follow GetActivityData, which would otherwise reset WithSubActivities to
				// false.
				filter.WithSubActivities = true;
				filter.ParentActivities = myActivities;
				// Maps each parent activity to the list of its sub-activities; parents without
				// sub-activities have no key.
				IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities = GetSubActivities(filter);
				// Productions behind the loaded activities; cost units and time flows are loaded
				// up front because WriteCostUnits and WriteProductionPart read them for every
				// production.
				ts_DataProduction_C productions = myActivities.LoadStuecke(true, true, true);
				productions.LoadCostUnits();
				productions.LoadTimeFlows();
				// The same collection seen as IList, so AddRange appends the season productions to
				// it and all later steps treat both kinds alike.
				IList<ts_DataProduction> seasonProductions = productions;
				// GetSeasonProductions receives the activity productions to exclude their child
				// parts from the extra query.
				seasonProductions.AddRange(GetSeasonProductions(settings, seasonProductions, exportSettings));

				if (m_withCast)
				{
					// Stays null when the role owner group filter is off; it is passed as Owners
					// of the role filter either way.
					List<ts_DataOwnerGroup> roleOwnerGroups = exportSettings.FilterSettings.UseRoleOwnerGroupsFilter
						? ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(exportSettings.FilterSettings.RoleOwnerGroups).ToList()
						: null;

					IList<ts_DataProduction> castProductions;
					// With publish-cast evaluation only productions that publish soloist or team
					// cast keep their roles.
					if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
					{
						castProductions = seasonProductions.Where(n => n.WebPublishSoli || n.WebPublishTeam).ToList();
					}
					else
					{
						castProductions = seasonProductions;
					}

					// Only public roles of the chosen productions are loaded; the result feeds the
					// role lists, the basic-cast query and the cast query.
					m_roles = new ts_DataRole_C(ts_evt.aktConnection, new RoleFilter { Productions = castProductions, OnlyPublic = true, Owners = roleOwnerGroups });
					if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
					{
						// Team roles (role type not IsSoli) need WebPublishTeam and soloist roles
						// need WebPublishSoli on their production; for example, a production with
						// WebPublishSoli true and WebPublishTeam false keeps only its IsSoli
						// roles.
						m_roles = m_roles.Where(n => (n.Production.WebPublishTeam && !n.RoleType.IsSoli) || (n.Production.WebPublishSoli && n.RoleType.IsSoli)).ToList();
					}

					// Union merges top-level and sub-activities without duplicates, then only
					// those dated inside the cast export period keep cast data.
					IEnumerable<ts_DataActivity> castActivities = myActivities
						.Union(subactivities.SelectMany(n => n.Value))
						.Where(m => settings.CastExportPeriod.ContainsDate(m.Date, false));

					// Production team roles are excluded here; their people come from basic cast
					// in WriteProductionPart instead of per-activity cast.
					ts_DataCast_C casts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter(castActivities) { OnlyPublished = true, Roles = m_roles.Where(n => !n.IsProductionTeam) });
					// Persons are attached without extra preloading, since the cast writers need
					// only the person objects themselves.
					casts.LoadPersons(PersonPreload.None);

					if (exportSettings.FilterSettings.EvaluateProductionPublishCast)
					{
						// The same soloist/team publishing rule as for roles, applied to each cast
						// entry's role, then grouped by ActivityId for lookup in WriteActivity.
						m_casts = casts.Where(c => (c.Role.Production.WebPublishTeam && !c.Role.RoleType.IsSoli) || (c.Role.Production.WebPublishSoli && c.Role.RoleType.IsSoli)).ToLookup(n => n.ActivityId);
					}
					else
					{
						// Indexing a lookup with an unknown activity id yields an empty sequence,
						// so activities without cast need no special case.
						m_casts = casts.ToLookup(n => n.ActivityId);
					}
				}
				else
				{
					// m_casts is not assigned in this branch; WriteActivity skips it because
					// m_withCast is false.
					m_roles = new List<ts_DataRole>(0);
				}

				// Filled while WriteSeasons writes default cast and read only afterwards for the
				// person list, which is why the persons section comes last.
				HashSet<ts_DataPerson> usedPersons = new HashSet<ts_DataPerson>();

				// Empty when tour export is disabled, which also keeps the progress total in
				// WriteSeasons from counting tours.
				IList<ts_DataTour> tours = LoadTours(settings, exportSettings);
				// Stages of top-level and sub-activities without duplicates, for the extended
				// Stages section.
				List<ts_DataLocation> loadedStages = LoadStages(myActivities, subactivities);

				// Seasons are written before stages, role types and persons because this call
				// fills usedPersons.
				this.WriteSeasons(writer, seasonProductions, myActivities, subactivities, settings, tours, exportSettings, usedPersons);

				this.WriteStages(writer, loadedStages);
				// Every role type from the master data cache is written, not only those used by
				// exported roles.
				WriteRoleTypes(writer, ts_evt.DataCache.GetMasterDataList<ts_DataRoleType_C, ts_DataRoleType>());

				if (exportSettings.DataSettings.ExportPersonList)
				{
					// Persons are written sorted by KeyName; LoadPersonData adds further active
					// persons that have publish field data.
					this.WritePersons(writer, LoadPersonData(usedPersons).OrderBy((n) => n.Person.KeyName));
				}

				// Closes the root Jalbeno element opened above.
				writer.WriteEndElement();
			}

			ExportResult result = new ExportResult();
			// One XML file per run, so exactly one name is reported.
			result.ExportedFiles = new[] { fileName };

			return result;
		}

		/// <summary>
		/// Loads further productions of the seasons that include the export period, excluding the
		/// child parts of the productions already loaded, with cost units and time flows preloaded
		/// like the others; returns an empty list when no season includes the period.
		/// </summary>
		private static IList<ts_DataProduction> GetSeasonProductions(IPlanExport settings, IList<ts_DataProduction> productions, JalbenoExportProductionRootSettings exportSettings)
		{
			List<ts_DataSeason> seasons = ts_DataSeason_C.GetIncludingSeasons(DatePeriod.GetDatePeriodFromDateTimePeriod(settings.ExportPeriod)).ToList();

			// Without an including season there is nothing to add, and no production query is
			// made.
			if (seasons.Count <= 0)
			{
				return new List<ts_DataProduction>(0);
			}
			
			// ExcludeProductionIds is a joined id string built from ChildProductionId of every
			// part of the loaded productions; rehearsal seasons are left out and the web-publish
			// check follows EvaluateProductionPublishInWeb.
			ProductionFilter filter = new ProductionFilter()
				{
					Seasons = seasons,
					ExcludeProductionIds = productions.SelectMany(n => n.ProductionParts).JoinIdString(n => n.ChildProductionId),
					NoRehearsalSeason = true,
					FilterByPublishInWeb = exportSettings.FilterSettings.EvaluateProductionPublishInWeb
				};

			// Owner groups restrict the query only when their filter is enabled.
			if (exportSettings.FilterSettings.UseOwnerGroupsFilter)
			{
				filter.OwnerGroups = ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(exportSettings.FilterSettings.OwnerGroups);
			}

			ts_DataProduction_C childProductions = new ts_DataProduction_C(ts_evt.aktConnection, filter);
			// Preloaded for the same reason as in DoExport: the writers read cost units and time
			// flows of every production.
			childProductions.LoadCostUnits();
			childProductions.LoadTimeFlows();
			return childProductions;
		}

		/// <summary>
		/// Yields one PersonData per person in the union of the given persons and every active
		/// person having data in the publish field; as an iterator it queries the database only
		/// when enumerated, which happens inside WritePersons.
		/// </summary>
		private IEnumerable<PersonData> LoadPersonData(IEnumerable<ts_DataPerson> persons)
		{
			// Field data of the publish field, whose person ids are joined into the person filter
			// below.
			ts_DataPersonFieldData_C exportFields = new ts_DataPersonFieldData_C(ts_evt.aktConnection, ts_DataPersonField_C.GetPublishField());
			ts_DataPerson_C datapersons = new ts_DataPerson_C(ts_evt.aktConnection, new PersonFilter(exportFields.JoinIdString(n => n.PersonId)){ActiveInactiveFilter = FilterActiveInactivePersons.Activ, PreLoading = PersonPreload.noPersonAddress});
			// Union keeps the given persons first and drops later duplicates by the equality of
			// ts_DataPerson.
			foreach(ts_DataPerson person in persons.Union(datapersons))
			{
				yield return new PersonData(person);
			}
		}

		/// <summary>
		/// Stage of each top-level activity followed by those of the sub-activities, with
		/// duplicates removed by Union.
		/// </summary>
		private static List<ts_DataLocation> LoadStages(ts_DataActivity_C activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities)
		{
			return
				activities.Select(a => a.Stage)
				.Union(
					subactivities.SelectMany(
						sa => sa.Value.Select(a => a.Stage)))
						.ToList();
		}

		private static IList<ts_DataTour> LoadTours(IPlanExport settings, JalbenoExportProductionRootSettings exportSettings)
		{
			// Tours are loaded only when tour data is exported; the empty list keeps callers free
			// of null checks.
			if(! exportSettings.DataSettings.ExportTourData)
			{
				return new List<ts_DataTour>(0);
			}

			// Tours are selected by the start and end of the export period; WriteTours later
			// assigns them to seasons.
			TourFilter filter = new TourFilter { Start = settings.ExportPeriod.Start, End = settings.ExportPeriod.End };
			return new ts_DataTour_C(ts_evt.aktConnection, filter);
		}

		/// <summary>
		/// Unlike stage references inside activities, this top-level section writes the extended
		/// stage form with sort, seats and address.
		/// </summary>
		private void WriteStages(XmlWriter writer, IList<ts_DataLocation> stages)
		{
			writer.WriteStartElement("Stages");
			foreach(ts_DataLocation stage in stages)
			{
				WriteStageElement(writer, stage, true);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Always writes the ProjectsFestivals wrapper, even with no items, and one ProjectFestival
		/// child per item's ProductionSet.
		/// </summary>
		private void WriteProductionSets(XmlWriter writer, IList<ts_DataProductionSetItem> productionSetItems)
		{
			writer.WriteStartElement("ProjectsFestivals");

			foreach(ts_DataProductionSetItem productionSetItem in productionSetItems)
			{
				WriteProductionSet(writer, productionSetItem.ProductionSet);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// One RoleType element per entry inside a RoleTypes wrapper.
		/// </summary>
		private void WriteRoleTypes(XmlWriter writer, IList<ts_DataRoleType> roleTypes)
		{
			writer.WriteStartElement("RoleTypes");

			foreach (ts_DataRoleType roleType in roleTypes)
			{
				WriteRoleTypeElement(writer, roleType);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// XML names are case-sensitive, so the lowercase persons wrapper differs from the
		/// capitalised names used elsewhere in the file.
		/// </summary>
		private void WritePersons(XmlWriter writer, IEnumerable<PersonData> persons)
		{
			writer.WriteStartElement("persons");

			foreach (PersonData person in persons)
			{
				WritePersonElement(writer, person);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Loads the activities matching the filter prepared in DoExport and groups them by
		/// ParentActivity; lookups in WriteSubActivities rely on the equality of ts_DataActivity
		/// keys.
		/// </summary>
		private IDictionary<ts_DataActivity, List<ts_DataActivity>> GetSubActivities(ActivityFilter filter)
		{
			var myActivities = new ts_DataActivity_C(ts_evt.aktConnection, filter);
			return
			    myActivities
					.GroupBy(n => n.ParentActivity)
			          .ToDictionary(
			                        a => a.Key,
			                        a => a.ToList());
		}

		/// <summary>
		/// Echoes the export period, cast options and enabled filters in an ExportSettings element
		/// so the file records how it was produced.
		/// </summary>
		private static void WriteSettings(XmlWriter writer, IPlanExport settings, JalbenoExportProductionRootSettings exportSettings)
		{
			writer.WriteStartElement("ExportSettings");

			writer.WriteStartElement("ActivitiesExportPeriod");
			writer.WriteAttributeString("Start", settings.ExportPeriod.Start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			writer.WriteAttributeString("End", settings.ExportPeriod.End.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			writer.WriteEndElement();

			// bool.ToString gives "True" or "False"; ToLower turns this into the XML-style "true"
			// or "false", the pattern used for every boolean in this export.
			writer.WriteElementString("WithCast", settings.ExportCastData.ToString(CultureInfo.InvariantCulture).ToLower());
			// The cast period and understudy limit are written only when cast data is exported.
			if(settings.ExportCastData)
			{
				writer.WriteStartElement("CastExportPeriod");
				writer.WriteAttributeString("Start", settings.CastExportPeriod.Start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
				writer.WriteAttributeString("End", settings.CastExportPeriod.End.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
				writer.WriteEndElement();

				// A null limit is written as the text "No limit" instead of a number.
				writer.WriteElementString("UpToUnderstudyPosition", exportSettings.FilterSettings.UpToUnderstudyPosition?.ToString(CultureInfo.InvariantCulture) ?? "No limit");
			}

			WriteExtendedFilterSettings(writer, exportSettings.FilterSettings);
			WriteExportDataSettings(writer, exportSettings.DataSettings);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Only enabled flags produce an element with "true"; disabled flags leave no element at
		/// all.
		/// </summary>
		private static void WriteExportDataSettings(XmlWriter writer, ExportDataSettings dateSettings)
		{
			if(dateSettings.ExportTourData)
			{
				writer.WriteElementString("ExportTourData", "true");
			}

			if(dateSettings.ExportPersonList)
			{
				writer.WriteElementString("ExportPersonList", "true");
			}
		}

		/// <summary>
		/// Writes one element or section per enabled filter; disabled filters are omitted, so
		/// absence means no restriction.
		/// </summary>
		private static void WriteExtendedFilterSettings(XmlWriter writer, ExtendedFilterSettings extendedFilterSettings)
		{
			if(extendedFilterSettings.UseStagesFilter)
			{
				// Stored stage names are resolved back to locations so the reference elements
				// carry ids as well as names.
				var stages = TreeViewHelper.GetStagesByNames(extendedFilterSettings.Stages, false, false);
				writer.WriteStartElement("Stages");
				foreach(var stage in stages)
				{
					WriteStageElement(writer, stage);
				}
				writer.WriteEndElement();
			}

			if (extendedFilterSettings.UseActivityStatusFilter)
			{
				IList<ts_DataActivityStatus> activityStatus = TreeViewHelper.GetActivityStatusByNames(extendedFilterSettings.ActivityStatusNames, false);
				writer.WriteStartElement("ActivityStatuses");
				foreach(ts_DataActivityStatus stat in activityStatus)
				{
					WriteActivityStatusElement(writer, stat);
				}
				writer.WriteEndElement();
			}

			if (extendedFilterSettings.UseActivityCategoriesFilter)
			{
				// Activity categories are written as a single caption string rather than as child
				// elements.
				writer.WriteElementString("ActivityCategories", TreeViewHelper.GetActivityTypesCaptions(extendedFilterSettings.ActivityCategories));
			}

			if (extendedFilterSettings.UseOwnerGroupsFilter)
			{
				writer.WriteStartElement("OwnerGroups");
				// Owner groups are looked up by their stored primary keys in the data cache.
				foreach(ts_DataOwnerGroup ownerGroup in ts_evt.DataCache.GetDataByPrimaryKeys<ts_DataOwnerGroup_C, ts_DataOwnerGroup>(extendedFilterSettings.OwnerGroups))
				{
					WriteOwnerGroupElement(writer, ownerGroup);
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

		/// <summary>
		/// Shared by the filter echo and by WriteTour.
		/// </summary>
		private static void WriteOwnerGroupElement(XmlWriter writer, ts_DataOwnerGroup group)
		{
			writer.WriteStartElement("OwnerGroup");
			writer.WriteAttributeString("OwnerGroupId", group.OwnerGroupId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("OwnerGroupName", group.Name);
			writer.WriteEndElement();
		}

		private static void WriteActivityStatusElement(XmlWriter writer, ts_DataActivityStatus activityStatus)
		{
			writer.WriteStartElement("ActivityStatus");
			writer.WriteAttributeString("ActivityStatusId", activityStatus.ActivityStatusId.ToString());
			writer.WriteAttributeString("ActivityStatusName", activityStatus.Name);
			// The status type is written by its enum name.
			writer.WriteAttributeString("ActivityStatusTypeName", activityStatus.Status.ToString());
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one Season element per season overlapping the export period, each holding its
		/// productions and, if enabled, its tours; the progress counter is passed through
		/// WriteProductions and WriteTours, each returning the updated count.
		/// </summary>
		private void WriteSeasons(XmlWriter writer, IList<ts_DataProduction> productions, IList<ts_DataActivity> activities, IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities, IPlanExport settings, IList<ts_DataTour> tours, JalbenoExportProductionRootSettings exportSettings, HashSet<ts_DataPerson> persons)
		{
			// For example, 12 productions and 3 tours give a total of 15, with progress starting
			// at 0 of 15.
			int total = productions.Count + tours.Count;
			int reported = 0;

			ReportProgress(reported, total);

			// Basic cast is loaded once for all seasons and filtered per production and season in
			// WriteProductions.
			IList<ts_DataBasicCast> basicCast = LoadBasicCast(settings, exportSettings.FilterSettings);

			writer.WriteStartElement("Seasons");
			// Overlapping seasons are used here, whereas GetSeasonProductions queries with the
			// seasons that include the period.
			IList<ts_DataSeason> seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod);

			foreach (ts_DataSeason season in seasons)
			{
				writer.WriteStartElement("Season");
				writer.WriteAttributeString("SeasonName", season.Name);

				ExportDataSettings dataSettings = exportSettings.DataSettings;

				// A production listed in several overlapping seasons is written under each of
				// them.
				reported = this.WriteProductions(writer, productions, activities, subactivities, season, reported, total, basicCast, dataSettings, persons);
				// The Tours wrapper is written only when tour data is exported.
				if(dataSettings.ExportTourData)
				{
				reported = this.WriteTours(writer, tours, season, reported, total);
				}

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the tours whose period overlaps the season by bounds, so a tour spanning two
		/// seasons appears in both, and returns the advanced progress count.
		/// </summary>
		private int WriteTours(XmlWriter writer, IList<ts_DataTour> tours, ts_DataSeason season, int totalSoFar, int total)
		{
			writer.WriteStartElement("Tours");

			foreach(ts_DataTour tour in tours.Where(t => t.Period.OverlapsWith(season.Period, PeriodComparisonType.Bounds)))
				{
					// Pre-increment: the first tour reports totalSoFar + 1.
					ReportProgress(++ totalSoFar, total);
					WriteTour(writer, tour);
				}

			writer.WriteEndElement();

			return totalSoFar;
		}

		/// <summary>
		/// Writes a Tour element with dates, optional times as empty strings when missing, texts,
		/// type, status, cost unit, host and owner group.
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
			// Tours write their cost unit without the bookable period.
			WriteCostUnitElement(writer, tour.CostUnit, false);
			WriteTourHost(writer, tour.Contact);
			WriteOwnerGroupElement(writer, tour.OwnerGroup);

			// Last modification time in the sortable "s" pattern.
			writer.WriteElementStringIfNotEmpty("ModifiedOn", tour.LastModified.ToString("s", CultureInfo.InvariantCulture));

			writer.WriteEndElement();
		}

		private void WriteTourType(XmlWriter writer, ts_DataTour tour)
		{
			writer.WriteStartElement("TourType");
			// "D" gives the enum's numeric value and "G" its name, so both id and name come from
			// the same TourType value.
			writer.WriteAttributeString("TourTypeId", ((int)tour.TourType).ToString("D"));
			writer.WriteAttributeString("Name", tour.TourType.ToString("G"));
			writer.WriteEndElement();
		}

		private void WriteTourHost(XmlWriter writer, ts_DataPerson host)
		{
			// The TourHost element is always written and stays without attributes when the tour
			// has no contact.
			writer.WriteStartElement("TourHost");

			if (host != null)
			{
				writer.WriteAttributeString("TourHostId", host.PersonId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("Name", host.Fullname);
			}

			writer.WriteEndElement();
		}

		private static void WriteTourStatus(XmlWriter writer, ts_DataTour tour)
		{
			// TourStatus is always written, with attributes only when a status exists.
			writer.WriteStartElement("TourStatus");

			if(tour.Status != null)
			{
				writer.WriteAttributeString("TourStatusId", tour.Status.TourStatusId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("Name", tour.Status.Name);
				writer.WriteAttributeString("ShortName", tour.Status.ShortName);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Returns the published, non-secret basic cast of the overlapping seasons for the roles in
		/// m_roles, or an empty list without cast export; m_roles must already be set by DoExport.
		/// </summary>
		private IList<ts_DataBasicCast> LoadBasicCast(IPlanExport settings, ExtendedFilterSettings filterSettings)
		{
			if(! m_withCast)
			{
				return new List<ts_DataBasicCast>(0);
			}

			// Persons are preloaded because WriteBasicCast reads names and ids of every entry; the
			// understudy cap comes from the filter settings.
			ts_DataBasicCast_C dataBasicCasts = new ts_DataBasicCast_C(ts_evt.aktConnection,
			              new BasicCastFilter
			              {
			                  Seasons = ts_DataSeason_C.GetOverlappingSeasons(settings.ExportPeriod),
			                  OnlyPublished = true,
			                  Roles = m_roles,
			                  PreLoadPersons = true,
			                  BasicCasts = null,
							  UpToUnderstudyPosition = filterSettings.UpToUnderstudyPosition
			              });
			
			// Secret entries are dropped here, before any per-production filtering.
			return dataBasicCasts.Where(aa => ! aa.IsSecret).ToList();
		}

		/// <summary>
		/// Writes the Productions of one season, each with genre, role and default cast lists,
		/// parts, activities dated in the season, cost units and production sets, and returns the
		/// advanced progress count.
		/// </summary>
		private int WriteProductions
		(XmlWriter writer, 
			IList<ts_DataProduction> productions, 
			IList<ts_DataActivity> activities,
			IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities,
			ts_DataSeason season, 
			int totalSoFar, 
			int total, 
			IList<ts_DataBasicCast> basicCast,
			ExportDataSettings dataSettings,
			HashSet<ts_DataPerson> persons)
		{			
			writer.WriteStartElement("Productions");
			// Season membership comes from each production's Seasons collection, not from its
			// activities.
			foreach (ts_DataProduction production in productions.Where(n => n.Seasons.Contains(season)))
			{
				ReportProgress(++ totalSoFar, total);
				writer.WriteStartElement("Production");
				writer.WriteAttributeString("ProductionId", production.ProductionId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("Title", production.OriginalTitle);
				writer.WriteAttributeString("IsPublished", production.WebPublishProduction.ToString(CultureInfo.InvariantCulture).ToLower());
				// IsInactive appears only when Abgespielt is true, so its absence means false.
				if(production.Abgespielt)
				{
					writer.WriteAttributeString("IsInactive", production.Abgespielt.ToString(CultureInfo.InvariantCulture).ToLower());
				}
				// DefaultPerformanceDuration is written as hours and minutes only when the
				// production publishes its end time.
				if (production.PublicEndTime)
				{
					writer.WriteAttributeString("DefaultPerformanceDuration", production.DefaultPerformanceDuration.ToString("HH:mm", CultureInfo.InvariantCulture));
				}

				writer.WriteStartElement("Genre");
				writer.WriteAttributeString("GenreId", production.Genre.GenreId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("GenreName", production.Genre.Name);
				writer.WriteEndElement();
				
				// Basic cast belonging to this production in this season, as decided by
				// ExportTools.IsBasicCastOfProductionInSeason.
				List<ts_DataBasicCast> productionBasicCasts = basicCast
					.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, production.ProductionId, season))
					.ToList();

				// The production's own roles are picked from m_roles by ProductionId; when cast
				// export is off this list is empty.
				WriteProductionPart(writer, production, m_roles.Where(n => n.ProductionId == production.ProductionId).ToList(), productionBasicCasts, m_withCast, persons, dataSettings);

				// Parts pointing to the production itself are skipped and the rest follow Sort;
				// for example parts with Sort 2 and 1 are written as 1 then 2.
				List<ProductionChild> productionParts = production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId).OrderBy(n => n.Sort).ToList();
				if(productionParts.Count > 0)
				{
					writer.WriteStartElement("ProductionParts");
					foreach(ProductionChild part in productionParts)
					{
						writer.WriteStartElement("Production");
						writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString(CultureInfo.InvariantCulture));
						writer.WriteAttributeString("ProductionTitle", part.ChildProduction.OriginalTitle);
						writer.WriteAttributeString("Sort", part.Sort.ToString(CultureInfo.InvariantCulture));

						// Each part gets its own basic cast, filtered by the part's
						// ChildProductionId.
						List<ts_DataBasicCast> partBasicCasts = basicCast
							.Where(n => ExportTools.IsBasicCastOfProductionInSeason(n, part.ChildProductionId, season))
							.ToList();
							
						WriteProductionPart(writer, part.ChildProduction, m_roles.Where(n => n.ProductionId == part.ChildProduction.ProductionId).ToList(), partBasicCasts, m_withCast, persons, dataSettings);

						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}

				// Only activities of this production whose date falls inside the season period; an
				// activity near a season boundary therefore appears under one season only if just
				// one period contains its date.
				IEnumerable<ts_DataActivity> activitysOfProduction = activities.Where(n => n.ProductionId == production.ProductionId && season.Period.ContainsDate(n.Date, false));

				WriteActivities(writer, activitysOfProduction, subactivities, dataSettings, persons);
				
				// The CostUnits wrapper is skipped when the production has none.
				WriteCostUnits(writer, production);
				WriteProductionSets(writer, production.ProductionSetItems);

				// Uses the modification time of the whole production.
				writer.WriteElementStringIfNotEmpty("ModifiedOn", production.LastModifiedOnWholeProduction.ToString("s", CultureInfo.InvariantCulture));

				writer.WriteEndElement();
			}

			writer.WriteEndElement();

			return totalSoFar;
		}

		/// <summary>
		/// Writes a CostUnits section with one CostUnit per assignment, or nothing when the
		/// production has no cost units.
		/// </summary>
		private void WriteCostUnits(XmlWriter writer, ts_DataProduction production)
		{
			if (production.CostUnits.Count == 0)
			{
				return;
			}

			writer.WriteStartElement("CostUnits");

			foreach (ts_DataCostUnitProduction costUnitProduction in production.CostUnits)
			{
				ts_DataCostUnit costUnit = costUnitProduction.CostUnit;
				WriteCostUnitElement(writer, costUnit);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Bookable dates are written only when requested and present; the quoted hyphens in the
		/// format are literal separators, giving yyyy-MM-dd.
		/// </summary>
		private static void WriteCostUnitElement(XmlWriter writer, ts_DataCostUnit costUnit, bool addBookablePeriod = true)
		{
			writer.WriteStartElement("CostUnit");
			writer.WriteAttributeString("CostUnitId", costUnit.CostUnitId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Number", costUnit.Number);
			writer.WriteAttributeString("Description", costUnit.Description);

			if (addBookablePeriod)
			{
				if (costUnit.BookableFrom.HasValue)
				{
					writer.WriteAttributeString("BookableFrom", costUnit.BookableFrom.Value.ToString("yyyy'-'MM'-'dd", CultureInfo.InvariantCulture));
				}
				if (costUnit.BookableTo.HasValue)
				{
					writer.WriteAttributeString("BookableTo", costUnit.BookableTo.Value.ToString("yyyy'-'MM'-'dd", CultureInfo.InvariantCulture));
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Shared by productions and their parts: writes language and writer, then either custom
		/// field elements or the plain description, then team and default cast lists when cast is
		/// exported, then the production's own time flows; the time-flow part reads the static
		/// m_exportDataSettings.
		/// </summary>
		private static void WriteProductionPart(XmlWriter writer, ts_DataProduction production, IList<ts_DataRole> roles, IList<ts_DataBasicCast> team, bool withCast, HashSet<ts_DataPerson> persons, ExportDataSettings dataSettings)
		{
			writer.WriteElementStringIfNotEmpty("Language", production.Language);
			writer.WriteElementStringIfNotEmpty("Writer", production.Creator);
			// With production field types exported, the field elements replace the plain
			// Description element.
			if(dataSettings.ExportProductionFieldTypes)
			{
				WriteProductionFieldData(writer, production, dataSettings.ProductionFieldTypesExportFilter);
			}
			else
			{
				writer.WriteElementStringIfNotEmpty("Description", production.Description);
			}

			if (withCast)
			{
				writer.WriteStartElement("ProductionTeamCastList");
				// Team basic cast grouped by role, entries ordered by GroupPosition, then
				// UnderstudyPosition, then BasicCastId; output order follows the roles list below,
				// the dictionary serves only lookups.
				var casts = team.Where(n => n.Role.IsProductionTeam)
				                .GroupBy(n => n.Role)
				                .OrderBy(n => n.Key.Pos)
				                .ThenBy(n => n.Key.RoleId)
					            .ToDictionary(
						          n => n.Key,
						          n => n.OrderBy(gs => gs.GroupPosition)
							            .ThenBy(gs => gs.UnderstudyPosition)
							            .ThenBy(gs => gs.BasicCastId)
							            .ToList());
				// Every team role is written, even without cast entries; TryGetValue then leaves
				// castEntries null, which WriteProductionTeam accepts.
				foreach(ts_DataRole role in roles.Where(n => n.IsProductionTeam))
				{
					List<ts_DataBasicCast> castEntries;
					casts.TryGetValue(role, out castEntries);
					WriteProductionTeam(writer, role, castEntries, persons);
				}
				writer.WriteEndElement();

				writer.WriteStartElement("DefaultCastList");
				// Same grouping and ordering for non-team roles.
				Dictionary<ts_DataRole, List<ts_DataBasicCast>> roleBasicCasts = team.Where(n => ! n.Role.IsProductionTeam).GroupBy(n => n.Role).OrderBy(n => n.Key.Pos).ThenBy(n => n.Key.RoleId).ToDictionary(n => n.Key, n => n.OrderBy(gs => gs.GroupPosition).ThenBy(gs => gs.UnderstudyPosition).ThenBy(gs => gs.BasicCastId).ToList());
				// Each non-team role gets a Role element; DefaultCast children appear only when
				// the role has entries.
				foreach(ts_DataRole role in roles.Where(r => !r.IsProductionTeam))
				{
					List<ts_DataBasicCast> castEntries;
					roleBasicCasts.TryGetValue(role, out castEntries);
					WriteBasicCastAll(writer, role, castEntries, persons);
				}
				writer.WriteEndElement();
			}

			// Time flows with a ChildProductionId belong to a part and are excluded from the
			// parent's list.
			List<ts_DataProductionTimeFlow> productionTimeFlows = production.ProductionTimeFlows.Where(n => ! n.ChildProductionId.HasValue).ToList();

			if(productionTimeFlows.Count > 0)
			{
				writer.WriteStartElement("ProductionTimeFlows");
				foreach(ts_DataProductionTimeFlow productionTimeFlow in productionTimeFlows)
				{
					// Duration is written when the data setting demands it always or when the
					// production publishes its end time.
					WriteProductionTimeFlow(writer, productionTimeFlow, m_exportDataSettings.ExportTimeFlowDurationAlways);
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Returns an empty string for a missing field, returns null or empty text as it is, and
		/// for Memo fields replaces every line break with "&lt;br&gt;"; "\r\n" is replaced first so
		/// a CRLF becomes one "&lt;br&gt;", for example "a\r\nb\nc" becomes
		/// "a&lt;br&gt;b&lt;br&gt;c".
		/// </summary>
		public static string ConvertLineBreaksByFieldType(ts_DataPersonFieldData pf)
		{
			if (pf == null)
			{
				return string.Empty;
			}

			string content = pf.TextValue;

			if (string.IsNullOrEmpty(content))
			{
				return content;
			}

			if (pf.PersDataCategory.DataType == FieldDataType.Memo)
			{
				return content
					.Replace("\r\n", "<br>")
					.Replace("\r", "<br>")
					.Replace("\n", "<br>");
			}

			return content;
		}

		/// <summary>
		/// Writes main-page person fields as elements named by the field code with spaces removed;
		/// Stage and Remark fields first get their text converted by ConvertLineBreaksByFieldType
		/// and stored back into DataValue, which changes the loaded field data object.
		/// </summary>
		private static void WritePersonFieldData(XmlWriter writer, PersonData personData)
		{
			foreach(ts_DataPersonFieldData fieldData in personData.Person.PersonFieldData)
			{
				if(fieldData.PersDataCategory.ShowOnPage == ts_DataPersonField.ShowOnPersonFieldPage.Main)
				{
					string name = fieldData.PersDataCategory.Code.Replace(" ", string.Empty);

					if (fieldData.PersDataCategory.KnownField == ts_DataPersonField.KnownPersonFields.Stage)
					{
						var content = ConvertLineBreaksByFieldType(personData.Person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.Stage));
						// The converted text is stored in DataValue so
						// GetPersonFieldDataExportValue writes the "<br>" form.
						fieldData.DataValue = content;
					}
					else if (fieldData.PersDataCategory.KnownField == ts_DataPersonField.KnownPersonFields.Remark)
					{
						var content = ConvertLineBreaksByFieldType(personData.Person.GetPersonKnownField(ts_DataPersonField.KnownPersonFields.Remark));
						fieldData.DataValue = content;
					}

					// The category's Name is overwritten with the spaceless code; the change
					// remains on that category object after the export.
					fieldData.PersDataCategory.Name = name;

					// The field code with its spaces removed is used as the element name.
					// Empty values produce no element.
					writer.WriteElementStringIfNotEmpty(name, GetPersonFieldDataExportValue(fieldData));
				}
			}
		}

		/// <summary>
		/// Writes only custom production fields (no KnownField), limited to IsExportable ones when
		/// the filter asks for flagged fields, skipping empty DisplayText; each element is named by
		/// the field type's Code as it stands.
		/// </summary>
		private static void WriteProductionFieldData(XmlWriter writer, ts_DataProduction production, ProductionFieldTypesExportFilter filterSettings)
		{
			IEnumerable<ts_DataProductionFieldData> productionFields = production.ProductionFields.Where(n => n.ProductionFieldType.KnownField == null);

			if (filterSettings == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
			{
				productionFields = productionFields.Where(f => f.ProductionFieldType.IsExportable);
			}

			productionFields = productionFields.Where(f => !string.IsNullOrEmpty(f.DisplayText));
			
			foreach(ts_DataProductionFieldData productionField in productionFields.ToList())
			{
				writer.WriteElementStringIfNotEmpty(productionField.ProductionFieldType.Code, GetProductionFieldDataExportValue(productionField));
			}
		}

		/// <summary>
		/// Activity fields are either those flagged IsExportable or, for the other filter value,
		/// those marked InAllActivityFieldExport; empty DisplayText is skipped.
		/// </summary>
		private static void WriteActivityProductionFieldData(XmlWriter writer, ts_DataActivity activity, ProductionFieldTypesExportFilter filterSettings)
		{
			IEnumerable<ts_DataActivityProductionFieldData> activityFields;

			if (filterSettings == ProductionFieldTypesExportFilter.FieldsFlaggedForExport)
			{
				activityFields = activity.ActivityProductionFields.Where(f => f.ProductionFieldType.IsExportable);
			}
			else
			{
				activityFields = activity.ActivityProductionFields.Where(n => n.ProductionFieldType.InAllActivityFieldExport);
			}

			activityFields = activityFields.Where(f => !string.IsNullOrEmpty(f.DisplayText));

			List<ts_DataActivityProductionFieldData> allActivityFieldExport = activityFields.ToList();

			if(allActivityFieldExport.Count == 0)
			{
				return;
			}

			foreach(ts_DataActivityProductionFieldData activityField in allActivityFieldExport)
			{
				writer.WriteElementStringIfNotEmpty(activityField.ProductionFieldType.Code, GetProductionFieldDataExportValue(activityField));
			}
		}

		/// <summary>
		/// Turns a person field value into text by data type: string types as they are, arrays
		/// joined with ", ", doubles in "F" format, booleans lowercase, dates as yyyy-MM-dd; a null
		/// value gives an empty string so the element is omitted.
		/// </summary>
		private static string GetPersonFieldDataExportValue(ts_DataPersonFieldData fieldData)
		{
			if (fieldData.DataValue == null)
			{
				return string.Empty;
			}

			switch(fieldData.PersDataCategory.DataType)
			{
				case FieldDataType.Text:
				case FieldDataType.Memo:
				case FieldDataType.User:
				case FieldDataType.Owner:
				case FieldDataType.HTMLMemo:
				case FieldDataType.Folder:
					return (string)fieldData.DataValue;

				case FieldDataType.StringArray:
					// For example an array of "a" and "b" becomes "a, b".
					return ((string[]) fieldData.DataValue).JoinToString(", ", n => n);

				case FieldDataType.Int:
					return fieldData.DataValue.ToString();
				
				case FieldDataType.Double:
					// Invariant "F" uses two decimals and a point, so 3.14159 becomes "3.14".
					return ((double)fieldData.DataValue).ToString("F", CultureInfo.InvariantCulture);

				case FieldDataType.Boolean:
					return ((bool)fieldData.DataValue).ToString(CultureInfo.InvariantCulture).ToLower();

				case FieldDataType.DateTime:
					return ((DateTime) fieldData.DataValue).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

				default:
					// Any data type not listed throws, stopping the export.
					throw UnexpectedEnumValueException.Build(fieldData.PersDataCategory.DataType);
			}
		}

		/// <summary>
		/// Same conversion rules as for person fields, applied to production and activity field
		/// data through IProductionFieldData.
		/// </summary>
		private static string GetProductionFieldDataExportValue(IProductionFieldData fieldData)
		{
			if (fieldData.DataValue == null)
			{
				return string.Empty;
			}

			switch (fieldData.ProductionFieldType.DataType)
			{
				case FieldDataType.Text:
				case FieldDataType.Memo:
				case FieldDataType.User:
				case FieldDataType.Owner:
				case FieldDataType.HTMLMemo:
				case FieldDataType.Folder:
					return (string)fieldData.DataValue;

				case FieldDataType.StringArray:
					return ((string[])fieldData.DataValue).JoinToString(", ", n => n);

				case FieldDataType.Int:
					return fieldData.DataValue.ToString();

				case FieldDataType.Double:
					return ((double)fieldData.DataValue).ToString("F", CultureInfo.InvariantCulture);

				case FieldDataType.Boolean:
					return ((bool)fieldData.DataValue).ToString(CultureInfo.InvariantCulture).ToLower();

				case FieldDataType.DateTime:
					return ((DateTime)fieldData.DataValue).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

				default:
					throw UnexpectedEnumValueException.Build(fieldData.ProductionFieldType.DataType);
			}
		}

		/// <summary>
		/// IsPause is written only when true; Duration follows the always flag or the production's
		/// PublicEndTime.
		/// </summary>
		private static void WriteProductionTimeFlow(XmlWriter writer, ts_DataProductionTimeFlow productionTimeFlow, bool exportDurationAlways)
		{
			writer.WriteStartElement("ProductionTimeFlow");
			writer.WriteAttributeString("ProductionTimeFlowId", productionTimeFlow.ProductionTimeFlowId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Name", productionTimeFlow.NameOrContent);
			if (productionTimeFlow.IsPause)
			{
				writer.WriteAttributeString("IsPause", productionTimeFlow.IsPause.ToString(CultureInfo.InvariantCulture).ToLower());
			}
			writer.WriteAttributeString("Position", productionTimeFlow.Position.ToString(CultureInfo.InvariantCulture));
			if (exportDurationAlways || productionTimeFlow.Production.PublicEndTime)
			{
				writer.WriteAttributeString("Duration", productionTimeFlow.Duration.ToString(CultureInfo.InvariantCulture));
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Wraps the given activities in an Activities element, skipping null entries.
		/// </summary>
		private void WriteActivities
		([NotNull] XmlWriter writer, 
        [NotNull] IEnumerable<ts_DataActivity> activities,
        [CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities,
		ExportDataSettings dataSettings,
		HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("Activities");

			foreach(ts_DataActivity activity in activities.Where(activity => activity != null))
			{
				WriteActivity(writer, activity, subactivities, dataSettings, persons);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one Activity with times, publishing flags, title and writer, stage, booking and
		/// activity status, type, price group, subscriptions, field data, cast, scenes, parts and
		/// nested sub-activities, then notes, counts, cost unit and tour reference.
		/// </summary>
		private void WriteActivity
		(
			[NotNull] XmlWriter writer,
			[NotNull] ts_DataActivity activity,
			[CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities,
			ExportDataSettings dataSettings,
			HashSet<ts_DataPerson> persons
		)
		{
			writer.WriteStartElement("Activity");
			writer.WriteAttributeString("ActivityId", activity.ActivityId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Start", activity.Start.ToString("s", CultureInfo.InvariantCulture));

			ts_DataPressetext presstext = activity.Pressetext;
			// When the pressetext is empty or marked NotInPress the production's PublicStartTime
			// decides; otherwise the pressetext's own flag does.
			bool useActivityForStartTimeEvaluation = presstext.IsEmpty() || presstext.NotInPress;
			writer.WriteAttributeString("PublishStartTime", (useActivityForStartTimeEvaluation ? activity.Production.PublicStartTime : presstext.PublicStartTime).ToString(CultureInfo.InvariantCulture).ToLower());

			writer.WriteAttributeString("PrintStartTime", activity.PrintStart.ToString().ToLower());
			writer.WriteAttributeString("End", activity.End.ToString("s", CultureInfo.InvariantCulture));

			// The same pressetext rule decides PublishEndTime.
			bool useActivityForEndTimeEvaluation = presstext.IsEmpty() || presstext.NotInPress;
			writer.WriteAttributeString("PublishEndTime", (useActivityForEndTimeEvaluation ? activity.Production.PublicEndTime : presstext.PublicEndTime).ToString(CultureInfo.InvariantCulture).ToLower());

			writer.WriteAttributeString("PrintEndTime", activity.PrintEnd.ToString(CultureInfo.InvariantCulture).ToLower());
			// IsBookable comes from PublishVK and IsPublished from PublishWeb.
			writer.WriteAttributeString("IsBookable", activity.PublishVK.ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteAttributeString("IsPublished", activity.PublishWeb.ToString(CultureInfo.InvariantCulture).ToLower());

			// ExActivityId appears only when an external id is present.
			if(activity.AuffDetails != null  &&  !string.IsNullOrEmpty(activity.AuffDetails.ExterneSpielplanID))
			{
				writer.WriteAttributeString("ExActivityId", activity.AuffDetails.ExterneSpielplanID);
			}

			// A known Title field wins; only when it is null, not merely empty, do KulTour
			// productions fall back to ArtisticNote.
			string knownProductionTitle = activity.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.Title);
			if(knownProductionTitle != null)
			{
			writer.WriteElementStringIfNotEmpty("Title", knownProductionTitle);
			}
			else if (activity.Production.ProductionType == ProductionType.KulTour)
			{
				writer.WriteElementStringIfNotEmpty("Title", activity.ArtisticNote);
			}

			string knownProductionWriter = activity.GetKnownFieldData(ts_DataProductionFieldTypes.KnownFields.Writer);

			if(knownProductionWriter != null)
			{
				writer.WriteElementStringIfNotEmpty("Writer", knownProductionWriter);
			}
			
			// Inside activities the stage is a short reference without the extended attributes.
			WriteStageElement(writer, activity.Stage);

			// BookingStatus is written only when a sale state is attached.
			if(activity.AuffDetails != null  &&  activity.AuffDetails.SaleState != null)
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
			// IsPerformance is true exactly when the activity type's category is Performance.
			writer.WriteAttributeString("IsPerformance", (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance).ToString(CultureInfo.InvariantCulture).ToLower());
			writer.WriteEndElement();

			// No PriceGroup element when the effective price category is null.
			WritePriceGroup(writer, activity.EffectivPriceCategory);
			WriteSubscriptions(writer, activity.Subscriptions);
			WriteActivityProductionFieldData(writer, activity, dataSettings.ProductionFieldTypesExportFilter);

			// Starts empty so WriteProductionParts always gets a sequence, even when cast export
			// is off.
			IEnumerable<ts_DataCast> activityCasts = Enumerable.Empty<ts_DataCast>();
			if (m_withCast && m_casts != null)
			activityCasts = m_casts[activity.ActivityId];
			// Only cast of roles of the activity's own production goes here; cast of part roles is
			// written under ProductionParts.
			WriteCastList(writer, activityCasts.Where(n => n.Role.ProductionId == activity.ProductionId), m_withCast, persons);
			WriteCastedScenesData(writer, activity.CastedScenes);
			this.WriteProductionParts(writer, activityCasts, activity, persons);

			// Sub-activities are written with a null dictionary, so nesting stops one level below
			// a top-level activity.
			this.WriteSubActivities(writer, activity, subactivities, dataSettings, persons);

			if(activity.AuffDetails != null)
			{
				writer.WriteElementStringIfNotEmpty("ChangeNote", activity.AuffDetails.PublicChangeNote);
			}

			writer.WriteElementStringIfNotEmpty("Note", activity.BemerkungOnly);
			// Both counts come from GetProductionNo, called with true and with false.
			writer.WriteElementStringIfNotEmpty("NumberOfPerformance", activity.GetProductionNo(true));
			writer.WriteElementStringIfNotEmpty("NumberOfPerformanceAllSeasons", activity.GetProductionNo(false));
			if(activity.CostUnit != null)
			{
				WriteCostUnitElement(writer, activity.CostUnit, false);
			}
			// Only the tour id is written here; the full tour appears in the season's Tours
			// section.
			if(dataSettings.ExportTourData && activity.AuffDetails != null)
			{
				if(activity.AuffDetails.TourId.HasValue)
				{
					writer.WriteStartElement("Tour");
					writer.WriteAttributeString("TourId", activity.AuffDetails.TourId.Value.ToString(CultureInfo.InvariantCulture));
					writer.WriteEndElement();
				}
			}

			// Uses the modification time of the whole activity.
			writer.WriteElementStringIfNotEmpty("ModifiedOn", activity.LastModifiedOnWholeActivity.ToString("s", CultureInfo.InvariantCulture));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes id and name; the extended form used by the top-level Stages section adds sort,
		/// seats, an optional tour flag and, with a linked person, address and contact data.
		/// </summary>
		private static void WriteStageElement(XmlWriter writer, ts_DataLocation stage, bool extended = false)
		{
			writer.WriteStartElement("Stage");
			writer.WriteAttributeString("StageId", stage.LocationId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("StageName", stage.Name);
			
			if(extended)
			{
				writer.WriteIntAttributeString("Sort", stage.Sort);
				// ExternalStageId is written as 0 for every stage.
				writer.WriteIntAttributeString("ExternalStageId", 0);
				writer.WriteIntAttributeString("Seats", stage.Plaeze);
				
				// IsTourPerformanceStage appears only when true.
				if(stage.IsTourPerformanceStage)
				{
				writer.WriteBooleanAttributeString("IsTourPerformanceStage", stage.IsTourPerformanceStage);
				}

				// Address, contact id, homepage and phone come only from a stage with a linked
				// person.
				if (stage.Person != null)
				{
					WriteAddressElement(writer, stage.Person);

					writer.WriteElementStringIfNotEmpty("AddressContactId", stage.Person.PersonId.ToString(CultureInfo.InvariantCulture));
					writer.WriteElementStringIfNotEmpty("Homepage", ExportHelper.GetCommunicationData(stage, ts_DataCommunicationType.KomTyp.HomePage));
					writer.WriteElementStringIfNotEmpty("Phone", ExportHelper.GetCommunicationData(stage, ts_DataCommunicationType.KomTyp.Telephone));
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Start and end dates are written only when present, as yyyy-MM-dd.
		/// </summary>
		private static void WriteProductionSet(XmlWriter writer, ts_DataProductionSet productionSet)
		{
			writer.WriteStartElement("ProjectFestival");
			writer.WriteAttributeString("ProjectFestivalId", productionSet.ProductionSetId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("ProjectFestivalName", productionSet.Name);

			if (productionSet.StartDate.HasValue)
			{
				writer.WriteAttributeString("ProjectFestivalStartDate", productionSet.StartDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			}

			if (productionSet.EndDate.HasValue)
			{
				writer.WriteAttributeString("ProjectFestivalEndDate", productionSet.EndDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes role type id and name together with its category id, name and category type.
		/// </summary>
		private static void WriteRoleTypeElement(XmlWriter writer, ts_DataRoleType roleType)
		{
			writer.WriteStartElement("RoleType");
			writer.WriteAttributeString("RoleTypeId", roleType.RoleTypeId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleTypeName", roleType.Name);
			writer.WriteAttributeString("RoleTypCategoryId", roleType.RoleTypeCategoryId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleTypCategoryName", roleType.RoleTypeCategory.Name);
			writer.WriteAttributeString("RoleTypeCategoryType", roleType.RoleTypeCategory.RoleTypeCategory.ToString());
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the person's name attributes and gender from DataAnrede.Sex, then the main-page
		/// field data as child elements.
		/// </summary>
		private static void WritePersonElement([NotNull] XmlWriter writer, [NotNull] PersonData personData)
		{
			writer.WriteStartElement("Person");
			ts_DataPerson person = personData.Person;
			writer.WriteAttributeString("PersonId", person.PersonId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("PersonName", person.LastName);
			writer.WriteAttributeString("PersonFirstname", person.FirstName);
			writer.WriteAttributeString("PersonSearchname", person.KeyName);
			writer.WriteAttributeString("Gender", person.DataAnrede.Sex);
			writer.WriteElementStringIfNotEmpty("AcademicTitle", person.Title);

			WritePersonFieldData(writer, personData);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Only the first address of the person is written; its street line breaks become ", ", so
		/// "line1\r\nline2" is written as "line1, line2".
		/// </summary>
		private static void WriteAddressElement(XmlWriter writer, ts_DataPerson person)
		{
			writer.WriteStartElement("Address");
			writer.WriteAttributeString("AddressName", person.Fullname);
			if(person.Adressen.Count > 0)
			{
				ts_DataPersonAddress adress = person.Adressen[0];

				if (!string.IsNullOrEmpty(adress.Co))
				{
                    writer.WriteAttributeString("CareOf", adress.Co);
                }
				writer.WriteAttributeString("Street", adress.Street.Replace("\r\n", ", "));
				writer.WriteAttributeString("Zip", adress.PostCode);
				writer.WriteAttributeString("City", adress.City);
				// Country is written as its code, or empty when no country is set.
				writer.WriteAttributeString("Country", adress.Country == null ? string.Empty : adress.Country.Code);
			}
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Looks up the activity's sub-activities and writes them; nothing is written when the
		/// dictionary is null, has no key for the activity or holds a null list.
		/// </summary>
		private void WriteSubActivities
		(
			[NotNull] XmlWriter writer,
			[NotNull] ts_DataActivity activity,
			[CanBeNull] IDictionary<ts_DataActivity, List<ts_DataActivity>> subactivities,
			ExportDataSettings dataSettings,
			HashSet<ts_DataPerson> persons
		)
		{
			if(subactivities == null)
			{
				return;
			}

			List<ts_DataActivity> activities;

			if (! subactivities.TryGetValue(activity, out activities))
			{
				return;
			}

			if (activities != null)
			{
				WriteSubActivities(writer, activities, dataSettings, persons);
			}
		}

		/// <summary>
		/// For each part of the activity's production other than itself, ordered by Sort, writes a
		/// Production element with the cast whose role belongs to that part; without cast export
		/// these elements carry only id and title.
		/// </summary>
		private void WriteProductionParts(XmlWriter writer, IEnumerable<ts_DataCast> casts, ts_DataActivity activity, HashSet<ts_DataPerson> persons)
		{
			List<ProductionChild> activityParts = activity.Production.ProductionParts.Where(n => n.ChildProductionId != n.ParentProductionId).OrderBy(n => n.Sort).ToList();
			if(activityParts.Count > 0)
			{
				writer.WriteStartElement("ProductionParts");
				foreach(ProductionChild part in activityParts)
				{
					writer.WriteStartElement("Production");
					writer.WriteAttributeString("ProductionId", part.ChildProduction.ProductionId.ToString(CultureInfo.InvariantCulture));
					writer.WriteAttributeString("Title", part.ChildProduction.OriginalTitle);

					WriteCastList(writer, casts.Where(n => n.Role.ProductionId == part.ChildProductionId), m_withCast, persons);

					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes a Subscriptions section with id and long name per subscription, or nothing when
		/// the list is empty.
		/// </summary>
		private static void WriteSubscriptions
		(
			[NotNull] XmlWriter writer,
			[NotNull] IList<ts_DataActivitySubscription> activitySubscriptions
		)
		{
			if(activitySubscriptions.Count == 0)
			{
				return;
			}

			writer.WriteStartElement("Subscriptions");
			foreach(ts_DataActivitySubscription activitySubscription in activitySubscriptions)
			{
				writer.WriteStartElement("Subscription");
				// The subscription id is taken from zuAboNr.
				writer.WriteAttributeString("SubscriptionId", activitySubscription.zuAboNr.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("Name", activitySubscription.Subscription.LongName);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the price category with ShortName as Code and Name as Range; a null category
		/// writes nothing.
		/// </summary>
		private static void WritePriceGroup([NotNull] XmlWriter writer, [CanBeNull] ts_DataPriceCategory pricegroup)
		{
			if(pricegroup == null)
			{
				return;
			}

			writer.WriteStartElement("PriceGroup");
			writer.WriteAttributeString("PriceGroupId", pricegroup.PriceCategoryId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Code", pricegroup.ShortName);
			writer.WriteAttributeString("Range", pricegroup.Name);
			writer.WriteEndElement();
		}

		
		/// <summary>
		/// Wraps sub-activities in SubActivities, skipping nulls and passing a null dictionary so
		/// no deeper level is written.
		/// </summary>
		private void WriteSubActivities
		(
			[NotNull] XmlWriter writer,
			[NotNull] IEnumerable<ts_DataActivity> activities,
			ExportDataSettings dataSettings,
			HashSet<ts_DataPerson> persons
		)
		{
			writer.WriteStartElement("SubActivities");

			foreach(ts_DataActivity activity in activities.Where(a => a != null))
			{
				WriteActivity(writer, activity, null, dataSettings, persons);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Keeps scenes that have at least one ScenePart or a ScheduledBasicCastFlag and writes
		/// them in a CastedScenes section, which is omitted when none remain.
		/// </summary>
		public static void WriteCastedScenesData(XmlWriter writer, IEnumerable<ts_DataActivityScene> castedScenes)
		{
			var validCastedScenes = castedScenes
				.Where((c) => c.Content.Parts.OfType<ScenePart>().Any() || c.ScheduledBasicCastFlag != null)
				.ToList();
			
			if (validCastedScenes.Count == 0)
			{
				return;
			}

			writer.WriteStartElement("CastedScenes");
			foreach (var castedScene in validCastedScenes)
			{
				WriteCastedSceneData(writer, castedScene);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one element per combination of basic-cast position and scene part; for example 2
		/// positions and 3 parts give 6 elements, no positions with 3 parts give 3 without
		/// position, and 2 positions without parts give 2 without scene.
		/// </summary>
		private static void WriteCastedSceneData(XmlWriter writer, ts_DataActivityScene castedScene)
		{
			var positions = castedScene.GetBasicCastPosition().ToList();
			var sceneParts = castedScene.Content.Parts.OfType<ScenePart>().ToList();
			if(positions.Count == 0)
			{
				foreach (ScenePart sceneData in sceneParts)
				{
					WriteCastSceneDataElements(writer, sceneData.Scene, null);
				}
			}
			else
			{
				foreach (var cliPosition in positions)
				{
					if (sceneParts.Count == 0)
					{
						WriteCastSceneDataElements(writer, null, cliPosition);
					}
					else
					{
						foreach (ScenePart sceneData in sceneParts)
						{
							WriteCastSceneDataElements(writer, sceneData.Scene, cliPosition);
						}
					}
				}
			}
		}

		/// <summary>
		/// Scene attributes appear only with a scene and position attributes only with a position;
		/// the position is written as its number from GetVal and as its name.
		/// </summary>
		private static void WriteCastSceneDataElements(XmlWriter writer, [CanBeNull] ts_DataScene scene, BasicCastPosition? position)
		{
			writer.WriteStartElement("CastedScene");
			if (scene != null)
			{
				writer.WriteAttributeString("SceneId", scene.SceneId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("SceneName", scene.Name);
			}
			if (position != null)
			{
				writer.WriteAttributeString("ScheduledBasicCastId", position.Value.GetVal().ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeString("ScheduledBasicCast", position.Value.ToString());
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes published, non-team cast grouped by role; GroupBy keeps the order of first
		/// appearance, so roles follow Pos and entries inside a role keep CastOrderIndex order;
		/// nothing at all is written without cast export.
		/// </summary>
		private static void WriteCastList(XmlWriter writer, IEnumerable<ts_DataCast> casts, bool withCast, HashSet<ts_DataPerson> persons)
		{
			if(! withCast)
			{
				return;
			}

			writer.WriteStartElement("CastList");

			foreach(var castGroup in casts.Where(n => ! n.Role.IsProductionTeam && n.Role.Publish).OrderBy(n => n.Role.Pos).ThenBy(n => n.CastOrderIndex).GroupBy(n => n.Role))
			{
				WriteCast(writer, castGroup, persons);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Skips roles without role type; WriteRole leaves the Role element open, so this method
		/// closes it after writing the persons, skipping entries without a person.
		/// </summary>
		private static void WriteCast(XmlWriter writer, IGrouping<ts_DataRole, ts_DataCast> castGroup, HashSet<ts_DataPerson> persons)
		{
			ts_DataRole role = castGroup.Key;
			if(role == null  ||  role.RoleType == null)
			{
				return;
			}

			WriteRole(writer, role);

			foreach(ts_DataCast cast in castGroup)
			{
				if(cast.Person != null)
				{
					WriteCast(writer, cast.Person, cast.CastOrderIndex, persons);
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Opens a Role element and writes its attributes but leaves it open; every caller must
		/// write the matching end element after the role's persons.
		/// </summary>
		private static void WriteRole(XmlWriter writer, ts_DataRole role)
		{
			writer.WriteStartElement("Role");
			writer.WriteAttributeString("Sort", role.Pos.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleId", role.RoleId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleName", role.RoleExport);
			// EnglishName is omitted when EffektiveNameEN equals the empty string.
			if (role.EffektiveNameEN != string.Empty)
			{
				writer.WriteAttributeString("EnglishName", role.EffektiveNameEN);
			}
			if (role.IsStarRole)
			{
				writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString(CultureInfo.InvariantCulture).ToLower());
			}
			writer.WriteAttributeString("RoleTypeId", role.RoleTypeId.ToString(CultureInfo.InvariantCulture));
			if (role.RoleCategory != null)
			{
				writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
			}
		}

		/// <summary>
		/// Writes a team role with its non-secret entries at understudy position 1 only, ordered by
		/// GroupPosition, and closes the Role element opened by WriteRole.
		/// </summary>
		private static void WriteProductionTeam(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> castEntries, HashSet<ts_DataPerson> persons)
		{
			WriteRole(writer, role);

			if(castEntries != null)
			{
				foreach(ts_DataBasicCast exportData in castEntries.Where(n => ! n.IsSecret  &&  n.UnderstudyPosition == 1).OrderBy(c => c.GroupPosition))
				{
					WriteCast(writer, exportData.Person, exportData.GroupPosition, persons);
				}
			}		

			writer.WriteEndElement();
		}

		/// <summary>
		/// Besides the DefaultCast element, each person written here is added to the shared set
		/// that later feeds the person list.
		/// </summary>
		private static void WriteBasicCast(XmlWriter writer, ts_DataBasicCast exportData, HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("DefaultCast");
			writer.WriteAttributeString("Position", exportData.GroupPosition.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("UnderstudyRank", exportData.UnderstudyPosition.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("PersonId", exportData.Person.PersonId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("PersonName", exportData.Person.LastName);
			writer.WriteAttributeString("PersonFirstname", exportData.Person.FirstName);
			writer.WriteEndElement();
			persons.Add(exportData.Person);
		}

		/// <summary>
		/// Writes the same Role attributes as WriteRole but closes the element itself, with
		/// DefaultCast children in the order given; null entries produce an empty role.
		/// </summary>
		private static void WriteBasicCastAll(XmlWriter writer, ts_DataRole role, [CanBeNull] IEnumerable<ts_DataBasicCast> basicCastEntries, HashSet<ts_DataPerson> persons)
		{
			writer.WriteStartElement("Role");
			writer.WriteAttributeString("Sort", role.Pos.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleId", role.RoleId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("RoleName", role.RoleExport);
			if(role.EffektiveNameEN != string.Empty)
			{
				writer.WriteAttributeString("EnglishName", role.EffektiveNameEN);
			}
			if(role.IsStarRole)
			{
				writer.WriteAttributeString("IsStarRole", role.IsStarRole.ToString(CultureInfo.InvariantCulture).ToLower());
			}
			writer.WriteAttributeString("RoleTypeId", role.RoleTypeId.ToString(CultureInfo.InvariantCulture));
			if(role.RoleCategory != null)
			{
				writer.WriteAttributeString("RoleCategory", role.RoleCategory.Name);
			}
			if(basicCastEntries != null)
			{
				foreach(ts_DataBasicCast exportData in basicCastEntries)
				{
					WriteBasicCast(writer, exportData, persons);
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Changes the passed filter in place, turning sub-activities off and setting preload
		/// flags, which is why DoExport switches sub-activities on again afterwards.
		/// </summary>
		private static ts_DataActivity_C GetActivityData([NotNull] ActivityFilter filter)
		{
			filter.WithSubActivities = false;
			filter.Preload = ActivityFilter.PreLoading.SaleState | ActivityFilter.PreLoading.InformationTiming | ActivityFilter.PreLoading.ActivityType | ActivityFilter.PreLoading.Location | ActivityFilter.PreLoading.SubscriptionState | ActivityFilter.PreLoading.PriceCategory;

			return new ts_DataActivity_C(ts_evt.aktConnection, filter);
		}

		[NotNull]
		private static ActivityFilter GetActivityFilter(Zeitraum period, ExtendedFilterSettings extendedFilterSettings)
		{
			// Starts with all base categories, no status restriction and locked activities
			// excluded; ApplyExtendedFilterSettingsToActivityFilter then adds the user's filters.
			ActivityFilter filter = new ActivityFilter(period)
										{
											BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.AlleKategorien,
											Status = null, // no status
											WithLocked = false
										};

			ExportSettingsHelper.ApplyExtendedFilterSettingsToActivityFilter(filter, extendedFilterSettings);

			return filter;
		}

		/// <summary>
		/// Creates the target directory if needed and returns a writer indenting with four spaces.
		/// </summary>
		private static XmlWriter GetNewWriter(string fileName)
		{
			ts_FileTools.EnsureDirectoryExists(Path.GetDirectoryName(fileName));
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "    ";
			return XmlWriter.Create(fileName, settings);
		}

		/// <summary>
		/// A new array with the single XML file format is returned on every read.
		/// </summary>
		public override IExportFileFormat[] SupportedExportFormats
		{
			get { return new IExportFileFormat[] { new JalbenoXmlExportFileFormat() }; }
		}

		/// <summary>
		/// Wraps one person for the person list; PersonData is what LoadPersonData yields and
		/// WritePersonElement writes.
		/// </summary>
		private class PersonData
		{
			public PersonData([NotNull] ts_DataPerson person)
			{
				this.Person = person;
			}

			[NotNull]
			public ts_DataPerson Person
			{
				get; set;
			}
		}
	}
}
