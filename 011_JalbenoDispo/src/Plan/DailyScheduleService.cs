/*
 * Builds daily schedule documents with Aspose.Words from a DailySchedulePlanConfiguration.
 * Activities, cast and personnel statuses are loaded for the configured period, split per date
 * into the configured sections, and written through a DocumentBuilder as one table per section. A
 * delegate chosen from the base grouping walks the sections either day by day or section by
 * section. Each table row is filled cell by cell from a converter, and per-column layouts,
 * conditions and tab stops format the values. The finished content is merged into a Word template
 * and either saved to a path or returned as a stream; an alphabetical mode instead mail-merges
 * each day's cast per person into the template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using Aspose.Words;
using Aspose.Words.Tables;
using DocumentBuilder = Aspose.Words.DocumentBuilder;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter.Converter.SpecialPlanConverter;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Plan.DailySchedule;
using Jalbeno.Dispo.Plan.DailySchedule.Models;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
	public partial class DailyScheduleService : Jalbeno.Core.IDailyScheduleService
	{
		/// <summary>
		/// Turns a layout's stored condition text into ICondition objects for WriteText.
		/// </summary>
		private readonly Jalbeno.Framework.Converter.Interfaces.IConverterConditionSerializerService m_conditionSerializerService;
		/// <summary>
		/// Turns stored converter field settings into the settings object used when reading the
		/// personnel status text.
		/// </summary>
		private readonly Jalbeno.Framework.Converter.Interfaces.IConverterFieldSettingsSerializerService m_settingsSerializerService;
		private readonly Jalbeno.Core.IColorService m_colorService;
		private readonly Jalbeno.Core.Settings.ISettingsService m_settingsService;
		private readonly Jalbeno.Core.Interfaces.IActivityService m_activityService;
		/// <summary>
		/// May be null; only GetFileName uses it, to show a save dialog when no target path is
		/// configured.
		/// </summary>
		[CanBeNull]
		private readonly Jalbeno.Core.Services.IFileService m_fileService;
		/// <summary>
		/// Supplies the compatibility mode, which selects .dot or .dotm and the doc or docx
		/// default, and supplies the template streams.
		/// </summary>
		private readonly Jalbeno.Core.Documents.IDocumentOutputService m_documentOutputService;

		/// <summary>
		/// Macro templates attached to saved documents are looked up in the folder of this
		/// assembly. The 2003 template is used only in Office 97–2003 compatibility mode.
		/// </summary>
		private const string DailyScheduleTemplateName2003 = "Dailyschedule.dot";
		private const string DailyScheduleTemplateName2010 = "Dailyschedule.dotm";

		public DailyScheduleService(Jalbeno.Framework.Converter.Interfaces.IConverterConditionSerializerService conditionSerializerService, IColorService colorService, Jalbeno.Framework.Converter.Interfaces.IConverterFieldSettingsSerializerService settingsSerializerService,
			Jalbeno.Core.Settings.ISettingsService settingsService,
			Jalbeno.Core.Interfaces.IActivityService activityService,
			[CanBeNull] IFileService fileService,
			IDocumentOutputService documentOutputService)
		{
			// The Aspose license is loaded before this instance creates any document.
			AsposeTools.LoadLicense();
			m_conditionSerializerService = conditionSerializerService;
			m_colorService = colorService;
			m_settingsSerializerService = settingsSerializerService;
			m_settingsService = settingsService;
			m_activityService = activityService;
			m_fileService = fileService;
			m_documentOutputService = documentOutputService;
		}

		public ts_DataDailySchedule CreateNewDailySchedule()
		{
			// The new layout is requested as a daily schedule events layout and then cast to
			// ts_DataDailySchedule, so any other concrete type from GetNew throws
			// InvalidCastException here.
			return (ts_DataDailySchedule)new ts_DataPlanLayout_C(ts_evt.aktConnection, -100).GetNew(ts_DataPlanLayout.PlanLayoutType.DailyScheduleEvents);
		}

		/// <summary>
		/// Loads the activities of the schedule period that match the configured genres, owner
		/// groups, stages and activity types. Productions, activity types and participants are
		/// preloaded. Cast data limited to the configured role and person groups is then attached.
		/// The method is public and static, so other callers get the same activity set that the
		/// document uses.
		/// </summary>
		public static IEnumerable<ts_DataActivity> LoadActivities(DailySchedulePlanConfiguration config)
		{
			var actFilter = new ActivityFilter
			{
				Period = new Zeitraum(config.Date, config.Days),
				Genre = TreeViewHelper.GetGenresByNames(config.DailySchedule.DailyScheduleSettings.Genres),
				OwnerGroups = TreeViewHelper.GetGroupsByNames(config.DailySchedule.DailyScheduleSettings.OwnerGroups),
				Stages = TreeViewHelper.GetStagesByNames(config.DailySchedule.DailyScheduleSettings.Stages, false, false),
				Categories = TreeViewHelper.GetAuffTypesByNames(config.DailySchedule.DailyScheduleSettings.ActivityTypes, false, false),
				WithGenreZero = true,
				NotLinkedTypes = TreeViewHelper.GetAuffTypesByNames(config.DailySchedule.DailyScheduleSettings.NotLinkedActivityCategories, false, false),
                Preload = ActivityFilter.PreLoading.Production | ActivityFilter.PreLoading.ActivityType | ActivityFilter.PreLoading.Participants
			};
			// Clearing Status removes the filter's status restriction, so canceled activities are
			// included as well.
			if (config.DailySchedule.DailyScheduleSettings.WithCanceled)
				actFilter.Status = null;


			var activities = new ts_DataActivity_C(ts_evt.aktConnection, actFilter);
			var filter = new CastFilter()
			{
				Groups = TreeViewHelper.GetGroupsByNames(config.DailySchedule.DailyScheduleSettings.OwnerGroupsRoles),
				ContactGroups = TreeViewHelper.GetGroupsByNames(config.DailySchedule.DailyScheduleSettings.OwnerGroupsPersons)
			};
			// Cast is attached with its own filter, so roles and persons outside the configured
			// groups are left off the activities that the sections and rows read.
			activities.LoadBesetzungData(filter);
			return activities;
		}

		/// <summary>
		/// Loads the cast of a single day, filtered like the activities plus the role and person
		/// groups. It is sorted by start, so the alphabetical mail merge lists each person's
		/// entries in time order.
		/// </summary>
		private static IEnumerable<ts_DataCast> LoadCast(DailySchedulePlanConfiguration config, DateTime date)
		{
			var activityCasts = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter
			                                                            {
				                                                            Period = new Zeitraum(date, date),
																			ContactGroups = TreeViewHelper.GetGroupsByNames(config.DailySchedule.DailyScheduleSettings.OwnerGroupsPersons),
																			Groups = TreeViewHelper.GetGroupsByNames(config.DailySchedule.DailyScheduleSettings.OwnerGroupsRoles),
																			ProductionGroups = TreeViewHelper.GetGroupsByNames(config.DailySchedule.DailyScheduleSettings.OwnerGroups),
																			Stages = TreeViewHelper.GetStagesByNames(config.DailySchedule.DailyScheduleSettings.Stages, false, false),
																			ActivityTypes = TreeViewHelper.GetAuffTypesByNames(config.DailySchedule.DailyScheduleSettings.ActivityTypes, false, true)
			                                                            });
			return activityCasts.OrderBy(c => c.Start);
		}

		/// <summary>
		/// Picks the activities for a section's collective block. Each option from First to Fourth
		/// maps to one RoleTypeCategory, and an activity qualifies when any of its non-canceled
		/// cast holds a role of that category. Any other option value yields an empty list, so such
		/// sections print no collective table content.
		/// </summary>
		private IEnumerable<ts_DataActivity> GetCollectivActivities(DailyScheduleSectionCollective dailyScheduleSectionCollective, IList<ts_DataActivity> allActivities)
		{
			RoleTypeCategory lead;
			switch (dailyScheduleSectionCollective)
			{
				case DailyScheduleSectionCollective.First:
					lead = RoleTypeCategory.SoloistAriaGroup;
					break;
				case DailyScheduleSectionCollective.Second:
					lead = RoleTypeCategory.SoloistDuettGroup;
					break;
				case DailyScheduleSectionCollective.Third:
					lead = RoleTypeCategory.SoloistUberLarger;
					break;
				case DailyScheduleSectionCollective.Fourth:
					lead = RoleTypeCategory.SoloistArioso;
					break;
				default:
					return new List<ts_DataActivity>();
			}
			// Example: with Second, an activity whose active cast includes a role of category
			// SoloistDuettGroup is returned, whatever its other roles are.
			return allActivities.Where(a => a.GetCastWithoutCanceled()
					.Select(c => c.Role.RoleType.RoleTypeCategory.RoleTypeCategory).Contains(lead));
		}

		/// <summary>
		/// Loads all personnel statuses touching the period in one query; GetScheduleData then
		/// slices them per day.
		/// </summary>
		private static IList<ts_DataPersStatus> LoadPersStatus(Zeitraum period)
		{
			var filter = new PersStatusFilter
						 {
							 Period = period
						 };
			return new ts_DataPersStatus_C(ts_evt.aktConnection, filter);
		}

		/// <summary>
		/// Produces one ScheduleData per day of the period, holding that day's calendar entry and
		/// the statuses overlapping it. The result drives the info tables and the status text in
		/// performance headers, and supplies the per-day slices passed to the section tables.
		/// </summary>
		private static IList<ScheduleData> GetScheduleData(IList<ts_DataPersStatus> allPersS, Zeitraum period)
		{
			var data = new List<ScheduleData>();
			foreach (var day in period.Days)
			{
				Zeitraum checkPeriod;
				var dayInfo = ts_evt.BasicCache.GetCalenderDay(day);
				var dayPeriod = new Zeitraum(day);

				// The check window runs from the day to the next day. A status that starts or ends
				// within the day counts, and so does one spanning the whole day.
				checkPeriod = new Zeitraum(day, day.AddDays(1));
				var persStatusList = allPersS.Where(ps => ps.Period.OverlapsWith(checkPeriod, PeriodComparisonType.Normal));

				data.Add(new ScheduleData(day, dayPeriod, dayInfo, persStatusList.ToList()));
			}
			return data;
		}

		/// <summary>
		/// Expands the configured sections for every date of the period, one date after the other.
		/// The list is therefore ordered by date and, within a date, by section sort. Example: 2
		/// days and 3 sections give 6 DailyScheduleSection entries.
		/// </summary>
		private IEnumerable<DailyScheduleSection> GetSections(IEnumerable<ts_DataActivity> activities, DailySchedulePlanConfiguration scheduleConfig)
		{
			List<DailyScheduleSection> sections = new List<DailyScheduleSection>();
			foreach (var date in new Zeitraum(scheduleConfig.Date, scheduleConfig.Days).Days)
			{
				var dateDics = GetDict(date, activities, scheduleConfig.DailySchedule.DailyScheduleSettings.Sections, scheduleConfig.DailySchedule.PlanCols);
				sections.AddRange(dateDics);
			}
			return sections;
		}

		/// <summary>
		/// Builds one DailyScheduleSection per configured section for a single date, choosing the
		/// activities and plan columns by section type. Performance sections take the NoFunction
		/// columns and Collective sections take the SoliRehearsal columns. Every other type takes
		/// the CollectiveRehearsal columns.
		/// </summary>
		private List<DailyScheduleSection> GetDict(DateTime date, IEnumerable<ts_DataActivity> activities, List<ts_DataDailyScheduleSections> sectionList, IEnumerable<ts_DataPlanColumn> columns)
		{
			var dict = new List<DailyScheduleSection>();
			// Activities are narrowed to the date once, and every section of that date selects
			// from this list.
			var activitiesByDate = activities.Where(n => n.Date == date).ToList();
			// Non-public activities that are not solo rehearsals feed only the default (rehearsal)
			// branch.
			var activitiesOnlyRehearsal = activitiesByDate.Where(a => !a.ActivityType.IsPublic && a.ActivityType.Category != Jalbeno.DataTypes.Enums.ActivityTypeCategory.SoloRehearsal);
			var mainPlanColumns = columns.Where(pc => pc.Function == ColumnFunction.NoFunction).ToList();
			var collectiveRehersalPlanColumns = columns.Where(pc => pc.Function == ColumnFunction.CollectiveRehearsal).ToList();
			var soliRehearsalPlanColumns = columns.Where(pc => pc.Function == ColumnFunction.SoliRehearsal).ToList();
			foreach (var sec in sectionList.OrderBy(s => s.Sort))
			{
				List<ts_DataActivity> secActivities;
				List<ts_DataPlanColumn> planCols;
				DailyScheduleSectionType type;
				switch (sec.Type)
				{
					case SectionType.Performance:
						// A performance section takes every public activity of the day plus the
						// activities whose production is assigned to this section for rehearsals.
						secActivities = activitiesByDate.Where(a => a.ActivityType.IsPublic || a.Production.DailyScheduleRehearsalSection == sec).ToList();
						planCols = mainPlanColumns;
						type = DailyScheduleSectionType.PerformanceSection;
						break;
					case SectionType.Collective:
						// Collective sections hold the day's solo rehearsals and are built as
						// SoliSection.
						secActivities = activitiesByDate.Where(a => a.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.SoloRehearsal && a.Date == date).ToList();
						planCols = soliRehearsalPlanColumns;
						type = DailyScheduleSectionType.SoliSection;
						break;
					default:
						// Other sections take the rehearsal activities whose production points at
						// exactly this section. A production therefore lands in at most one
						// rehearsal section.
						secActivities = activitiesOnlyRehearsal.Where(a => a.Production.DailyScheduleRehearsalSection == sec).ToList();
						planCols = collectiveRehersalPlanColumns;
						type = DailyScheduleSectionType.RehearsalSection;
						break;
				}
				// Collective activities that are already listed in the section itself are removed,
				// so no activity appears in both tables of the same section.
				var collective = GetCollectivActivities(sec.PrintCollective, activitiesByDate).Except(secActivities);
				dict.Add(new DailyScheduleSection(sec, planCols, collective.ToList(), secActivities, date, type));
			}
			return dict;
		}

		/// <summary>
		/// Sorts a section's activities by the second-level grouping, with start time as the last
		/// key so that entries of equal groups read in time order. Example with Title: (B 10:00, A
		/// 12:00, A 9:00) becomes A 9:00, A 12:00, B 10:00. Other grouping values keep the input
		/// order.
		/// </summary>
		[NotNull]
		public static IList<ts_DataActivity> OrderActivities(SecondLevelGrouping secondLevelGrouping, [NotNull] IEnumerable<ts_DataActivity> activities)
		{
			switch (secondLevelGrouping)
			{
				case SecondLevelGrouping.Stage:
				case SecondLevelGrouping.StageAndTitle:
					return activities.OrderBy(a => a.Stage.Sort).ThenBy(a => a.Start).ToList();
				case SecondLevelGrouping.Title:
					return activities.OrderBy(a => a.Title).ThenBy(a => a.Start).ToList();
				case SecondLevelGrouping.TitleAndStage:
					return activities.OrderBy(a => a.Title).ThenBy(a => a.Stage.Sort).ThenBy(a => a.Start).ToList();
				default:
					return activities.ToList();
			}
		}


		/// <summary>
		/// Returns the second-level grouping for a configured section type. The rehearsal or
		/// solo-rehearsal override applies only when its Use flag is set and the type matches;
		/// otherwise the general setting applies. Rehearsal is checked before Collective.
		/// </summary>
		public static SecondLevelGrouping GetGrouping(DailyScheduleSettings dailyScheduleSettings, SectionType sectionType)
		{
			var grouping = dailyScheduleSettings.SecondLevelGrouping;
			if (dailyScheduleSettings.UseSecondLevelGroupingRehearsal && sectionType == SectionType.Rehearsal)
			{
					grouping = dailyScheduleSettings.SecondLevelGroupingRehearsal;
			}
			else if (dailyScheduleSettings.UseSecondLevelGroupingSoliRehearsal && sectionType == SectionType.Collective)
			{
					grouping = dailyScheduleSettings.SecondLevelGroupingSoliRehearsal;
			}

			return grouping;
		}


		/// <summary>
		/// Creates the schedule document, resolves the output file name and saves the document. It
		/// returns the saved path, or null when no file name is obtained. The configured target
		/// path takes precedence; without it, the file service asks for a name.
		/// </summary>
		public string CreateDocument(DailySchedulePlanConfiguration config)
		{
			var converter = new DailySchedulePlanConfigurationConverter(config);
			var doc = CreateScheduleDocument(config, converter);
			string fileName = config.DailySchedule.DailyScheduleSettings.TargetPath;
			if (string.IsNullOrEmpty(fileName))
			{
				fileName = GetFileName(config.DailySchedule.Template.FileName);
			}
			if (string.IsNullOrEmpty(fileName)) return null;
			// The converter is rewound and moved to its first entry, so EvaluateString resolves
			// the fields in the file name against that entry.
			converter.Reset();
			converter.MoveNext();
			fileName = converter.EvaluateString(fileName);
			// The template is attached before saving because SaveDocument may derive a missing
			// extension from the attached template.
			AttachDailyScheduleMacroTemplate(doc, fileName);
			return SaveDocument(doc, fileName);
		}

		/// <summary>
		/// Attaches a macro template to the aspose Document
		/// </summary>
		/// <param name="doc">The Document</param>
		/// <param name="fileName">The Filename of the document</param>
		private void AttachDailyScheduleMacroTemplate(Document doc, string fileName)
		{
			// Only .docx, .docm and .doc targets get a template. Other extensions, such as pdf,
			// leave templateName null and return without attaching anything.
			string templateName = null;
			string extension = Path.GetExtension(fileName).ToLowerInvariant();
			if (extension == ".docx" || extension == ".docm" || extension == ".doc")
			{
				// Office 97–2003 mode gets the .dot template; any other mode gets the
				// macro-enabled .dotm.
				if (m_documentOutputService.GetCurrentCompatibilityMode() is Office97To2003CompatibilityMode)
				{
					templateName = DailyScheduleTemplateName2003;
				}
				else
				{
					templateName = DailyScheduleTemplateName2010;
				}
			}
			
			if (String.IsNullOrEmpty(templateName))
				return;

			// ReSharper disable once AssignNullToNotNullAttribute
			string templatePath = Path.Combine(Path.GetDirectoryName(new System.Uri(this.GetType().Assembly.CodeBase).LocalPath), templateName);
			// The template path points at the file beside the assembly, taken from the assembly's
			// CodeBase URI.
			doc.AttachedTemplate = templatePath;
		}

		/// <summary>
		/// Shows a save dialog offering doc, docx, docm, OpenDocument text, PDF and XPS. Returns
		/// the chosen name, or an empty string when the callback is not invoked.
		/// </summary>
		string GetFileName(string template)
		{
			IDocumentCompatibilityMode mode = m_documentOutputService.GetCurrentCompatibilityMode();
			var listExporters = new ITsDocumentExporter[]
			                    {
					                    new Framework.Aspose.Word.TsDocumentExporter.TsDocumentToDocExporter(),
					                    new Framework.Aspose.Word.TsDocumentExporter.TsDocumentToDocxExporter(),
					                    new Framework.Aspose.Word.TsDocumentExporter.TsDocumentToDocmExporter(),
					                    new Framework.Aspose.Word.TsDocumentExporter.TsDocumentToOpenDocumentTextExporter(),
					                    new Framework.Aspose.Word.TsDocumentExporter.TsDocumentToAsposeWordsPdfExporter(),
					                    new Framework.Aspose.Word.TsDocumentExporter.TsDocumentToAsposeWordsXpsExporter()
			                    };
			int defaultFilter;
			// The default filter values 1 and 2 follow the exporter order above and stand for the
			// doc and docx entries. In 97–2003 mode doc is preselected. Otherwise a .dot template
			// preselects doc, and any other template extension, for example .dotm, preselects
			// docx.
			if (mode is Office97To2003CompatibilityMode)
			{
				defaultFilter = 1;
			}
			else
			{
				// entscheidung ob doc oder docx auf basis der template-endung
				var extension = Path.GetExtension(template);
				defaultFilter = (".dot".EqualsIC(extension)) ? 1 : 2;
			}

			var filter = listExporters.ToFileFilter();
			
			string fileName = String.Empty;
			// The name arrives only through the callback. If the callback is not invoked, fileName
			// stays empty and CreateDocument returns null.
			m_fileService.SaveAs(String.Empty,
			                     (string name) => {
				                     fileName = name;
			                     },
			                     FileErrorAction.None, filter,
			                     true, defaultFilter);
			return fileName;
		}

		/// <summary>
		/// Renders one activity as a single-row table in a fresh document, saves it under a file
		/// name from ts_FileTools and returns that path. Returns an empty string when no configured
		/// section fits the activity.
		/// </summary>
		public string CreateDocument(ts_DataActivity activity, DailySchedulePlanConfiguration config)
		{
			var doc = new Document();
			var builder = new DocumentBuilder(doc);
			builder.StartTable();

			// Aktivitäts- und Bereichsaufbau arbeiten gegeneinander, es kann nur einen bestimmten Bereich für die Aktivität geben
			var section = GetSectionByActivity(activity, config);
			// GetSectionByActivity returns null for a public activity without a Performance
			// section and for a solo rehearsal without a Collective section.
			if (section == null) return String.Empty;
			var bookmarkName = CreateActivityBookmarkName(activity.ActivityId);
			// The row is drawn as first and last of its group but as neither first nor last table
			// row, so its top and bottom use the cell border settings. The bookmark is "A" plus
			// the activity id.
			CreateActivityRow(activity, section.PlanColumns, section.Type, builder, config, true, true, false, false, section, activity.Date, null, bookmarkName);
			var table = builder.EndTable();
			// Autofit is switched off and column widths are fixed, so the millimetre widths set
			// per cell are kept.
			table.AllowAutoFit = false;
			table.AutoFit(AutoFitBehavior.FixedColumnWidths);
			string fileName = ts_FileTools.GetTemplateFileName("doc", "jalbeno", "row");
			doc.Save(fileName);
			return fileName;
		}


		/// <summary>
		/// Builds the schedule as CreateDocument does, but without resolving a file name, attaching
		/// a template or saving to disk. The result comes back as PDF or DOCX in a new MemoryStream
		/// that the caller owns.
		/// </summary>
		public MemoryStream CreateDocumentForVelmetraWeb(DailySchedulePlanConfiguration config, Boolean asPdf)
		{
			var converter = new DailySchedulePlanConfigurationConverter(config);
			var doc = CreateScheduleDocument(config, converter);

			var ms = new MemoryStream();
			doc.Save(ms, asPdf ? SaveFormat.Pdf : SaveFormat.Docx);

			return ms;
		}

		#region Private

		/// <summary>
		/// Produces the final document. The alphabetical layout comes straight from mail merge.
		/// Otherwise the schedule tables are built in a blank document and then written into a copy
		/// of the configured template through the converter.
		/// </summary>
		private Document CreateScheduleDocument(DailySchedulePlanConfiguration config, DailySchedulePlanConfigurationConverter converter)
		{
			if (config.DailySchedule.DailyScheduleSettings.IsAlphabetical)
				return CreateAlphabetical(config, m_documentOutputService);

			var doc = CreateDailySchedule(config);
			
			// temp file with daily schedule template
			var fileName = Path.Combine(Path.GetTempPath(), config.DailySchedule.Template.FileName);
			// FileMode.Create overwrites an earlier temp file of the same template name. Both
			// streams are closed before the template file is opened below.
			using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			using (Stream templateStream = m_documentOutputService.GetTemplateStream(config.DailySchedule.Template))
				templateStream.CopyTo(fileStream);

			var newDoc = WordTools.GetNewDocumentFromTemplate(fileName, forMailMerge: false);
			// WriteToTemplate places the built tables into the template document, and that
			// document, not doc, is returned.
			WordTools.WriteToTemplate(doc, newDoc, converter);
			return newDoc;
		}

		/// <summary>
		/// For each day, builds a document from the template and mail-merges the period plus a cast
		/// list grouped per person and sorted by the person's KeyName. Each later day is appended
		/// to the first day's document. A period with no days returns null; a missing template
		/// throws as soon as a day is processed.
		/// </summary>
		private static Document CreateAlphabetical(DailySchedulePlanConfiguration config, IDocumentOutputService documentOutputService)
		{
			var period = new Zeitraum(config.Date, config.Days);
			Document document = null;
			foreach (var date in period.Days)
			{
				var allCasts = LoadCast(config, date);
				var template = config.DailySchedule.Template;
				if (template == null)
					throw new Exception("No Template");
				// Each tuple pairs a person with all of that person's cast entries for the day,
				// still in start order, because GroupBy keeps the element order from LoadCast.
				var data = allCasts.GroupBy(n => n.Person).OrderBy(n => n.Key.KeyName).Select(n => Tuple.Create(n.Key, (IEnumerable<ts_DataCast>)n));
				Document doc = null;
				using (Stream templateStream = documentOutputService.GetTemplateStream(template))
				{
					doc = WordTools.CreateNewDocumentFromTemplate(templateStream, createDocumentFromTemplate: false);
				}
				// A period converter for the single day fills the plain merge fields before the
				// castlist region is merged.
				WordTools.ExecuteMailMerge(doc, new FieldConverterDataSource(new Core.FieldConverter.PeriodConverter(new Zeitraum(date)), "period"), null);
				WordTools.MailMergeWithRegions(doc, "castlist", () => new FieldConverterDataSource(new Core.FieldConverter.PersonCastConverter(data), "castlist"));
				if (document == null)
				{
					document = doc;
				}
				else
				{
					// With KeepDifferentStyles, styles of later days that differ from the first
					// day's styles are kept rather than replaced.
					document.AppendDocument(doc, ImportFormatMode.KeepDifferentStyles);
				}
			}
			return document;
		}

		/// <summary>
		/// Loads all data for the period, prepares a blank document and lets the delegate from
		/// GetFunc write the section tables through a builder positioned in that document. Both
		/// grouping methods return true, so the prepared document is returned; a false result would
		/// give an empty Document.
		/// </summary>
		private Document CreateDailySchedule(DailySchedulePlanConfiguration config)
		{
			var period = new Zeitraum(config.Date, config.Days);
			var activities = LoadActivities(config);
			var persStatuses = LoadPersStatus(period);
			var scheduleData = GetScheduleData(persStatuses, period);
			var dailySections = GetSections(activities, config);
			var doc = PrepareDocument(config, period);
			var builder = new DocumentBuilder(doc);
			// The builder's font locale follows the application language, matching the document
			// default set in PrepareDocument.
			builder.Font.LocaleId = WordLanguageHelper.GetLanguageId();
			var func = GetFunc(config);
			return !func(new DailyScheduleModel { Config = config, Sections = dailySections, ScheduleDatas = scheduleData, Builder = builder }) ? new Document() : doc;
		}

		/// <summary>
		/// Finds the section an activity would print in and wraps the activity in a
		/// DailyScheduleSection that holds only it. Public activities go to the first Performance
		/// section, solo rehearsals to the first Collective section, and all others to their
		/// production's rehearsal section. Returns null only when the needed Performance or
		/// Collective section is not configured.
		/// </summary>
		[CanBeNull]
		private static DailyScheduleSection GetSectionByActivity(ts_DataActivity activity, DailySchedulePlanConfiguration config)
		{
			if (activity.ActivityType.IsPublic)
			{
				var performanceSection = config.DailySchedule.DailyScheduleSettings.Sections.FirstOrDefault(s => s.Type == SectionType.Performance);
				if (performanceSection != null)
					return new DailyScheduleSection(performanceSection, config.DailySchedule.PlanCols.Where(pc => pc.Function == ColumnFunction.NoFunction).ToList(), new List<ts_DataActivity>(), new[] { activity }, activity.Date, DailyScheduleSectionType.PerformanceSection);
			}
			else if (activity.ActivityType.Category == Jalbeno.DataTypes.Enums.ActivityTypeCategory.SoloRehearsal)
			{
				var collectiveSection = config.DailySchedule.DailyScheduleSettings.Sections.FirstOrDefault(s => s.Type == SectionType.Collective);
				if (collectiveSection != null)
					return new DailyScheduleSection(collectiveSection, config.DailySchedule.PlanCols.Where(pc => pc.Function == ColumnFunction.SoliRehearsal).ToList(), new List<ts_DataActivity>(), new[] { activity }, activity.Date, DailyScheduleSectionType.SoliSection);
			}
			else
			{
				return new DailyScheduleSection(activity.Production.DailyScheduleRehearsalSection, config.DailySchedule.PlanCols.Where(pc => pc.Function == ColumnFunction.CollectiveRehearsal).ToList(), new List<ts_DataActivity>(), new[] { activity }, activity.Date, DailyScheduleSectionType.RehearsalSection);
			}
			return null;
		}

		/// <summary>
		/// erstellt eine Aspose-Tabelle (+ Gruppierung bei kollektiven Aktivitäten)
		/// im Dokument des Builders
		/// </summary>
		private void CreateActivitySectionTable(DailyScheduleSection section, DocumentBuilder builder, DailySchedulePlanConfiguration config, IList<ScheduleData> scheduleData, DateTime date)
		{
			// Writes a section's header row and activity rows as one table in the builder's
			// document. When the section has a collective type, a second table follows with its
			// collective activities in the NoGrouping columns.
			var table = builder.StartTable();
			Paragraph edgePreservation = null;

			// When the new table directly follows another table, a 1-point paragraph is placed
			// between them while this table is built and laid out. It is removed again after
			// UpdatePageLayout.
			if (table.PreviousSibling != null && table.PreviousSibling.NodeType == NodeType.Table)
			{
				edgePreservation = new Paragraph(builder.Document);
				edgePreservation.ParagraphBreakFont.Size = 1;
				table.ParentNode.InsertBefore(edgePreservation, table);
			}

			CreateTableHeader(section, builder, config, scheduleData);
			// Activities are sorted by the section's grouping before the rows are written, because
			// FillActivityTable detects group changes only between neighbouring rows.
			var orderedActivities = OrderActivities(GetGrouping(config.DailySchedule.DailyScheduleSettings, section.Sect.Type), section.Activities.ToList());
			FillActivityTable(section.PlanColumns, builder, config, orderedActivities, section, date, false);

			if (edgePreservation != null)
			{
				builder.Document.UpdatePageLayout();
				edgePreservation.Remove();
			}

			//kollektiv
			if (section.CollectiveType != null)
			{
				var collectiveTable = builder.StartTable();
				// The collective table always follows the main table, so the spacer paragraph is
				// inserted without checking.
				var collectEdgePreservation = new Paragraph(builder.Document);
				collectEdgePreservation.ParagraphBreakFont.Size = 1;
				collectiveTable.ParentNode.InsertBefore(collectEdgePreservation, collectiveTable);

				FillActivityTable(config.DailySchedule.PlanCols.Where(pc => pc.Function.HasValue && pc.Function.Value == ColumnFunction.NoGrouping).ToList(),
					builder, config, section.CollectiveActivities.ToList(), section, date, true);

				builder.Document.UpdatePageLayout();
				collectEdgePreservation.Remove();
			}
		}

		/// <summary>
		/// Gitb die Aktivitätenzellen in einer Tabelle (des Builders) aus
		/// 
		/// Dabei wird die Gruppierung anhand der zweiten Gruppierungsebene vorgenommen
		/// </summary>
		private void FillActivityTable(IEnumerable<ts_DataPlanColumn> columns, DocumentBuilder builder, DailySchedulePlanConfiguration config,
			IList<ts_DataActivity> orderedactivities, DailyScheduleSection section, DateTime date, bool areActivitiesCollectiveActivities)
		{
			// Writes one row per activity and then closes the table. Group flags come from
			// comparing each activity with its neighbours, and SetCellBorders draws borders from
			// them. In solo-rehearsal sections that show RepetitorActivities, each row also
			// receives the coach's other activities of the day. An extra converter row is added
			// for an empty section or for a collective personnel-status column.
			ts_DataActivity prevActivity = null;
			bool firstRow = true;
			int i = 0;
			int max = orderedactivities.Count - 1;
			Dictionary<ts_DataPerson, List<ts_DataActivity>> dicCoachToActivities = null;
			if (section.Type == DailyScheduleSectionType.SoliSection)
			{
				if (columns.SelectMany(c => c.Layout.Select(l => l.ContentPath)).Any(l => l.Equals("RepetitorActivities", StringComparison.OrdinalIgnoreCase)))
				{
					// Each configured coach maps to the activities of the day they are cast in,
					// excluding solo rehearsals. Distinct stops ToDictionary from meeting the same
					// coach twice.
					var allCoaches = m_settingsService.GetGlobalSettingOrNew<SoliRehearsalSettings>().CoachEntries.Where(ce => ce.Coach != null).Select(ce => ce.Coach);
					var activitiesOfCoaches = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter()
																	  {
																		  Period = new Zeitraum(date)
																	  });
					dicCoachToActivities = allCoaches.Distinct().ToDictionary(a => a,
						a => activitiesOfCoaches.Where(c => c.PersonId == a.PersonId).Select(c => c.Activity).Where(act => act.ActivityType.Category != Jalbeno.DataTypes.Enums.ActivityTypeCategory.SoloRehearsal).ToList());
				}
			}

			foreach (var activity in orderedactivities)
			{
				// Example with Title grouping and titles A, A, B: row 1 is first but not last in
				// its group, row 2 is last but not first, and row 3 is both. orderedactivities[i +
				// 1] is read only when last is false, so the index stays in range.
				bool last = i == max;
				var grouping = GetGroupingBySection(config, section.Type);
				bool firstInGroup = !IsSameGroupingValue(activity, prevActivity, grouping);
				bool lastInGroup = last || !IsSameGroupingValue(activity, orderedactivities[i + 1], grouping);
				List<ts_DataActivity> furtheractivities = null;

				// The person of the cast entry with RoleId -1 is looked up among the coaches. Rows
				// without such an entry, or whose person is not a coach, get no further
				// activities.
				var soliLead = activity.GetCastWithoutCanceled().FirstOrDefault(c => c.RoleId == -1);
				if (dicCoachToActivities != null && soliLead != null)
				{
					dicCoachToActivities.TryGetValue(soliLead.Person, out furtheractivities);
				}

				// Collective rows get no bookmark, so the "A" plus id bookmarks mark only rows of
				// the main section tables.
				var bookmarkName = areActivitiesCollectiveActivities ? string.Empty : this.CreateActivityBookmarkName(activity.ActivityId);
				CreateActivityRow(activity, columns, section.Type, builder, config, firstInGroup, lastInGroup, firstRow, last, section, activity.Date, furtheractivities, bookmarkName);

				firstRow = false;
				i++;
				prevActivity = activity;
			}

			// hier den zusätzlichen Konverter hinzufügen
			DailyScheduleConverter converter = null;
			var convRow = false;
			// generalGeneratingReason is false only for a main table whose section has neither
			// activities nor collective activities. In that case a single converter row without an
			// activity is written, so the section still shows a row.
			var generalGeneratingReason = areActivitiesCollectiveActivities
				|| section.Activities.Any()
				|| section.CollectiveActivities.Any();

			bool hasCollectivePersStatus = areActivitiesCollectiveActivities
				&& columns.Any(pc => pc.Layout.Any(l => l.ContentPath.Equals("CollectivePersStatus", StringComparison.OrdinalIgnoreCase)));
			if (hasCollectivePersStatus || !generalGeneratingReason)
			{
				converter = CreateDailyScheduleConverter(null, section, date, null);
				convRow = true;
			}
			// For a collective table with a CollectivePersStatus column, the extra row is written
			// only when the day's status text is not blank.
			if (hasCollectivePersStatus)
			{
				string colPersList;
				converter.GetValue("collectivePersStatus", out colPersList, null, (dynamic)null);
				convRow = !string.IsNullOrWhiteSpace(colPersList);
			}
			if (convRow)
			{
				CreateRow(columns, section.Type, builder, config, true, true, true, true, converter);
			}
			var table = builder.EndTable();
			// Wenn eine leere Tabelle erzeugt wurde kommt es hier zu einem Fehler
			if (table.Rows.Count == 0)
				return;

			// Autofit errors are caught, so the table keeps the widths already set on its cells.
			try
			{
				table.AllowAutoFit = false;
				table.AutoFit(AutoFitBehavior.FixedColumnWidths);
			}
			catch (Exception)
			{

				
			}

		}

		/// <summary>
		/// Makes the same choice as GetGrouping, keyed by the built section type. RehearsalSection
		/// and SoliSection may use their override settings; PerformanceSection always uses the
		/// general grouping.
		/// </summary>
		private SecondLevelGrouping GetGroupingBySection(DailySchedulePlanConfiguration config, DailyScheduleSectionType type)
		{
			var grouping = config.DailySchedule.DailyScheduleSettings.SecondLevelGrouping;
			if (type == DailyScheduleSectionType.RehearsalSection && config.DailySchedule.DailyScheduleSettings.UseSecondLevelGroupingRehearsal)
			{
				grouping = config.DailySchedule.DailyScheduleSettings.SecondLevelGroupingRehearsal;
			}
			else if (type == DailyScheduleSectionType.SoliSection && config.DailySchedule.DailyScheduleSettings.UseSecondLevelGroupingSoliRehearsal)
			{
				grouping = config.DailySchedule.DailyScheduleSettings.SecondLevelGroupingSoliRehearsal;
			}
			return grouping;
		}

		/// <summary>
		/// Compares two activities on the grouping's key. A null on either side counts as
		/// different, which makes the first row of every table start a group. Title, TitleAndStage
		/// and any other value compare the title only.
		/// </summary>
		private bool IsSameGroupingValue(ts_DataActivity a, ts_DataActivity b, SecondLevelGrouping grouping)
		{
			switch (grouping)
			{
				case SecondLevelGrouping.Stage:
					return (a != null && b != null && a.Stage == b.Stage);
				case SecondLevelGrouping.StageAndTitle:
					return (a != null && b != null && (a.Stage == b.Stage && a.Title == b.Title));
				default:
					return (a != null && b != null && a.Title == b.Title);
			}
		}

		/// <summary>
		/// erstellt eine Aspose-Tabelle im Dokument des Builders
		/// </summary>
		/// <param name="builder">Der Aspose-Builder des zu benutzenden Dokuments</param>
		/// <param name="config">Das in diesem Fall relevante DailyScheduleSettings-Objekt</param>
		/// <param name="function">Regeln des Anzuwendenden Infobereichs</param>
		private void CreateSpecialTable(DocumentBuilder builder, DailySchedulePlanConfiguration config, ColumnFunction function, IList<ScheduleData> scheduleData)
		{
			// Writes a header or footer info table with one row per entry yielded by
			// DateInfoConverter, using the plan columns of that function. Any other function
			// returns without writing anything.
			if (function != ColumnFunction.TableHeaderFunction && function != ColumnFunction.TableFooterFunction)
				return;
			var table = builder.StartTable();
			Paragraph edgePreservation = null;
			//Clean iwelche SHT Probleme
			if (table.PreviousSibling != null && table.PreviousSibling.NodeType == NodeType.Table)
			{
				edgePreservation = new Paragraph(builder.Document);
				edgePreservation.ParagraphBreakFont.Size = 1;
				table.ParentNode.InsertBefore(edgePreservation, table);
			}

			var converter = new DateInfoConverter(scheduleData);

			var planColumns = config.DailySchedule.PlanCols.Where(pc => pc.Function == function).ToList();
			int max = planColumns.Count - 1;
			int j = 0;
			int maxRows = scheduleData.Count - 1;
			while (converter.MoveNext())
			{
				bool firstCol = true;
				int i = 0;
				foreach (ts_DataPlanColumn planColumn in planColumns)
				{
					// Zelle
					Cell cell = builder.InsertCell();
					cell.CellFormat.Width = ts_Convert.MillimetersToPoint(planColumn.ColumnWidth);
					cell.CellFormat.PreferredWidth = PreferredWidth.FromPoints(ts_Convert.MillimetersToPoint(planColumn.ColumnWidth));
					// Every row gets the table border on top. The row whose count reaches the last
					// ScheduleData index also gets it at the bottom, and the outer columns get the
					// vertical table border.
					SetCellBorders(cell, true, j == maxRows, firstCol, i == max, false, false, config);

					InsertTabStops(builder, planColumn);

					i++;
					firstCol = false;

					// Inhalte
					foreach (ts_DataPlanColumnContent layout in planColumn.Layout)
					{
						WriteText(converter, layout, builder, config.DailySchedule.DailyScheduleSettings.BaseFont);
					}
				}
				j++;
				builder.EndRow();
			}
			// Fixed column widths keep the millimetre widths given to each cell.
			var table2 = builder.EndTable();
			table2.AllowAutoFit = false;
			table2.AutoFit(AutoFitBehavior.FixedColumnWidths);
			if (edgePreservation != null)
			{
				builder.Document.UpdatePageLayout();
				edgePreservation.Remove();
			}
		}

		/// <summary>
		/// erstellt die Headerzeile und begrenzt die Tabellenspalten auf die gewünschte Größe
		/// </summary>
		/// <param name="section">Bereichraster (für Breite als auch Titel)</param>
		/// <param name="builder">Der Aspose-Builder des zu benutzenden Dokuments</param>
		/// <param name="config">Das in diesem Fall relevante DailyScheduleSettings-Objekt</param>
		private void CreateTableHeader(DailyScheduleSection section, DocumentBuilder builder, DailySchedulePlanConfiguration config, IList<ScheduleData> scheduleData)
		{
			// Writes one cell whose width is the sum of the section's column widths, so it spans
			// the table below. Example: columns of 20, 30 and 50 mm give a 100 mm cell, converted
			// to points.
			Cell cell = builder.InsertCell();
			SetCellBorders(cell, true, true, true, true, false, false, config);

			// Schriftart setzen
			FontFormat formatHeader = new FontFormat();
			formatHeader.Font = config.DailySchedule.DailyScheduleSettings.BaseFont.CreateInfo(config.DailySchedule.DailyScheduleSettings.TableHeaderFont);

			WordTools.SetWordFont(builder.Font, formatHeader);
			// Breite der Spalte in points
			double width = ts_Convert.MillimetersToPoint(section.PlanColumns.Sum(pc => pc.ColumnWidth));
			cell.CellFormat.Width = width;
			cell.CellFormat.PreferredWidth = PreferredWidth.FromPoints(width);
			// Zellenabstand
			cell.CellFormat.TopPadding = ts_Convert.MillimetersToPoint(config.DailySchedule.DailyScheduleSettings.CellMargins.Top);
			cell.CellFormat.BottomPadding = ts_Convert.MillimetersToPoint(config.DailySchedule.DailyScheduleSettings.CellMargins.Bottom);
			cell.CellFormat.LeftPadding = ts_Convert.MillimetersToPoint(config.DailySchedule.DailyScheduleSettings.CellMargins.Left);
			cell.CellFormat.RightPadding = ts_Convert.MillimetersToPoint(config.DailySchedule.DailyScheduleSettings.CellMargins.Right);
			cell.CellFormat.WrapText = true;

			// Formatierungen vornehmen
			builder.ParagraphFormat.Alignment = config.DailySchedule.DailyScheduleSettings.SectionHeaderAlign.TSFormatAlignToParagraphAlign();
			builder.Write(section.Caption);
			// With several days and no date line above the table, the section's date is appended
			// to the caption, so sections of different days are told apart.
			if (config.Days > 1 && !config.DailySchedule.DailyScheduleSettings.DateAboveTable)
			{
                builder.Write(" " + section.Date.ToString(config.DailySchedule.DailyScheduleSettings.DateFormat));
			}
			if (section.Sect.Type == SectionType.Performance && config.DailySchedule.DailyScheduleSettings.ShowPersStatusInHeader)
			{
				// When enabled, the personnel statuses of the section's date appear under the
				// caption of performance sections.
				WritePersStatus(builder, config, scheduleData.Where(sd => sd.BaseDate == section.Date).ToList());
			}
			builder.EndRow();

			// The shading is set after EndRow, but the cell variable still refers to the header
			// cell, so the colour applies to it.
			cell.CellFormat.Shading.BackgroundPatternColor = m_colorService.GetSystemColor(SystemColorType.GroupHeaderPrint);
		}

		/// <summary>
		/// Writes the persStatusList value of each ScheduleData entry on its own line in the
		/// current cell. The first MoveNext confirms there is an entry and lets FindField locate
		/// the field before the settings object is built. Reset then restarts enumeration, so the
		/// first entry is written too.
		/// </summary>
		private void WritePersStatus(DocumentBuilder builder, DailySchedulePlanConfiguration config, IList<ScheduleData> scheduleData)
		{
			WordTools.SetWordFont(builder.Font, GetPersStatusFormat(config));
			var converter = new DateInfoConverter(scheduleData);
			// To ensure that converter is valid
			if (!converter.MoveNext())
				return;
			var converterField = converter.FindField("persStatusList");
			if (converterField == null)
				return;
			var settingsObject = m_settingsSerializerService.GetSettingsObject(config.DailySchedule.DailyScheduleSettings.PersStatusSettings, converterField);
			converter.Reset();
			
			while (converter.MoveNext())
			{
				builder.Write("\n");
				string text;
				if (converter.GetValue("persStatusList", out text, string.Empty, settingsObject))
				{
					builder.Write(text);
				}
			}
		}

		/// <summary>
		/// Creates the converter for one activity and writes its row; furtheractivities and
		/// bookmarkName pass through unchanged.
		/// </summary>
		private void CreateActivityRow(ts_DataActivity activity, IEnumerable<ts_DataPlanColumn> columns, DailyScheduleSectionType type, DocumentBuilder builder, DailySchedulePlanConfiguration config,
			bool firstInGroup, bool lastInGroup, bool firstRow, bool lastRow, DailyScheduleSection section, DateTime date, IList<ts_DataActivity> furtheractivities, string bookmarkName = null)
		{
			var converter = CreateDailyScheduleConverter(activity, section, date, furtheractivities);
			CreateRow(columns, type, builder, config, firstInGroup, lastInGroup, firstRow, lastRow, converter, bookmarkName);
		}

		/// <summary>
		/// Example: activity 57 gives "A57". CreateDocument for a single activity uses the same
		/// name.
		/// </summary>
		private string CreateActivityBookmarkName(int activityId)
		{
			return "A" + activityId;
		}

		/// <summary>
		/// Maps a column tabulator to a Tabstop; a tabulator marked OnCellEnd is measured back from
		/// the column's right edge. Example: column width 40 and position 5 give 35. Alignment
		/// stays left for values other than Right, Center or Left.
		/// </summary>
		private Tabstop CreateTabStop(PlanColumnTabulator tabulator, ts_DataPlanColumn planCol)
		{
			TabstopAlignment alignment = TabstopAlignment.Left;
			switch (tabulator.Alignment)
			{
				case System.Windows.Forms.HorizontalAlignment.Right:
					alignment = TabstopAlignment.Right;
					break;
				case System.Windows.Forms.HorizontalAlignment.Center:
					alignment = TabstopAlignment.Center;
					break;
				case System.Windows.Forms.HorizontalAlignment.Left:
					alignment = TabstopAlignment.Left;
					break;
			}
			double pos = tabulator.Position;
			if (tabulator.OnCellEnd)
			{
				pos = planCol.ColumnWidth - tabulator.Position;
			}
			return new Tabstop(pos, alignment, tabulator.FillCharacter);
		}

		/// <summary>
		/// Writes one table row with a cell per plan column. Each cell gets its width, padding, tab
		/// stops and borders, then the text of each layout entry from the converter. A non-empty
		/// bookmarkName is opened in the first cell and closed after the last cell, so it covers
		/// the whole row.
		/// </summary>
		private void CreateRow<T>(IEnumerable<ts_DataPlanColumn> columns, DailyScheduleSectionType type,
			DocumentBuilder builder, DailySchedulePlanConfiguration config,
			bool firstInGroup, bool lastInGroup, bool firstRow, bool lastRow, IConverter<T> conv, string bookmarkName = null)
		{
			bool firstCol = true;
			int i = 0;
			int max = columns.Count() - 1;
			foreach (var planCol in columns)
			{
				// die Zelle generieren
				Cell cell = builder.InsertCell();
				cell.CellFormat.WrapText = true;
				// Breite der Spalte in points
				cell.CellFormat.Width = ts_Convert.MillimetersToPoint(planCol.ColumnWidth);
				cell.CellFormat.PreferredWidth = PreferredWidth.FromPoints(ts_Convert.MillimetersToPoint(planCol.ColumnWidth));

				// Zellenabstand
				cell.CellFormat.TopPadding = ts_Convert.MillimetersToPoint(config.DailySchedule.DailyScheduleSettings.CellMargins.Top);
				cell.CellFormat.BottomPadding = ts_Convert.MillimetersToPoint(config.DailySchedule.DailyScheduleSettings.CellMargins.Bottom);
				cell.CellFormat.LeftPadding = ts_Convert.MillimetersToPoint(config.DailySchedule.DailyScheduleSettings.CellMargins.Left);
				cell.CellFormat.RightPadding = ts_Convert.MillimetersToPoint(config.DailySchedule.DailyScheduleSettings.CellMargins.Right);

				InsertTabStops(builder, planCol);

				// Rows may not break across pages, so an activity row stays on one page; the
				// setting is applied again before EndRow.
				builder.RowFormat.AllowBreakAcrossPages = false;

				// Zellenräder setzen
				SetCellBorders(cell, firstRow, lastRow, firstCol, i == max, firstInGroup, lastInGroup, config);

				if (firstCol && !string.IsNullOrEmpty(bookmarkName))
				{
					builder.StartBookmark(bookmarkName);
				}

				// Alignment dieser Zelle setzen
				builder.ParagraphFormat.Alignment = planCol.HAlign.TSFormatAlignToParagraphAlign();

				// A column without layout entries still gets the base font, because builder
				// formatting otherwise carries over from the previous cell.
				if (planCol.Layout.Count == 0)
				{
					WordTools.SetWordFont(builder.Font, new FontFormat() { Font = config.DailySchedule.DailyScheduleSettings.BaseFont });
				}
				else
				{
					// die Inhalte der Zelle generieren
					foreach (var layout in planCol.Layout)
					{
						CreateActivityText(conv, layout, builder, config, firstInGroup, type);
					}
				}
				i++;
				firstCol = false;
			}
			if (!string.IsNullOrEmpty(bookmarkName))
			{
				builder.EndBookmark(bookmarkName);
			}
			builder.RowFormat.AllowBreakAcrossPages = false;
			builder.EndRow();
		}

		/// <summary>
		/// Builder paragraph formatting carries over between cells, so the tab stops are cleared
		/// first and then rebuilt from this column's tabulators.
		/// </summary>
		private void InsertTabStops(DocumentBuilder builder, ts_DataPlanColumn col)
		{
			// reset tabstops
			builder.ParagraphFormat.TabStops.Clear();
			// add tabstops
			foreach (var tab in col.Tabulators)
			{
				var ts = WordTools.CreateTabStop(CreateTabStop(tab, col));
				builder.ParagraphFormat.TabStops.Add(ts);
			}
		}

		/// <summary>
		/// generiert den Text in die jeweilige Zelle
		/// 
		/// Dabei wird zusätzlich evaluiert, ob die gefundenen Felder mit deren Inhalten in den zweiten bzw dritten Gruppierungsebenen verbreitet werden sollen
		/// </summary>
		private void CreateActivityText<T>(Framework.Converter.Interfaces.IConverter<T> converter, ts_DataPlanColumnContent layout, DocumentBuilder builder,
			DailySchedulePlanConfiguration config, bool firstInGroup, DailyScheduleSectionType sectionType)
		{
			// On rows that continue a group, layout entries holding the group key write no text
			// and only set their font, so the key is printed once per group. Example: grouped by
			// Title, the second row with the same title leaves the title out. All other entries
			// are written normally.
			var grouping = GetGroupingBySection(config, sectionType);
			if (!firstInGroup && IsGroupKeyValue(layout, grouping))
			{
				var font = config.DailySchedule.DailyScheduleSettings.BaseFont.CreateInfo(layout.FontInfo);
				var format = GetTextFormat(new ICondition[] { } , converter.CurrentItem, font);
				WordTools.SetWordFont(builder.Font, format);
			}
			else
			{
				WriteText(converter, layout, builder, config.DailySchedule.DailyScheduleSettings.BaseFont);
			}
		}

		/// <summary>
		/// Runs a substring test on the lowercased ContentPath. Any path containing "stage" or
		/// "title" counts as the key, so a path such as "SubTitle" matches title grouping too.
		/// </summary>
		private bool IsGroupKeyValue(ts_DataPlanColumnContent layout, SecondLevelGrouping grouping)
		{
			switch (grouping)
			{
				case SecondLevelGrouping.Stage:
					return layout.ContentPath.ToLower().Contains("stage");
				case SecondLevelGrouping.StageAndTitle:
					return (layout.ContentPath.ToLower().Contains("stage")) || (layout.ContentPath.ToLower().Contains("title"));
				default:
					return (layout.ContentPath.ToLower().Contains("title"));
			}
		}

		/// <summary>
		/// Reads the layout's value from the converter, sets alignment, hanging indent and font,
		/// then writes the formatted text. Conditions, the activity status style and any HTML
		/// markup decide the final formatting.
		/// </summary>
		private void WriteText<T>(Framework.Converter.Interfaces.IConverter<T> converter, ts_DataPlanColumnContent layout, DocumentBuilder builder, FontInfo baseFont)
		{
			string str;
			converter.GetValue(layout.ContentPath, out str, string.Empty, (dynamic)layout.ConverterSettings);

			// Hanging indent: LeftIndent moves every line by the indent, and the negative
			// FirstLineIndent brings the first line back. Example: 5 mm puts the first line at 0
			// and the wrapped lines at 5 mm.
			double indent = layout.Column.Indention.MillimetersToPoint();
			// Positionierung innerhalb der Zelle
			builder.ParagraphFormat.Alignment = layout.Column.HAlign.TSFormatAlignToParagraphAlign();
			// Einzug für alle Absatzzeilen
			builder.ParagraphFormat.FirstLineIndent = -indent;
			// Einzug für alle les Umbrüchen
			builder.ParagraphFormat.LeftIndent = indent;

			var conditions = m_conditionSerializerService.GetSettingsObject(layout.Condition, converter.GetConditionType(layout.ContentPath));
			var f = baseFont.CreateInfo(layout.FontInfo);
			// Rows that carry an activity add the style for its status on top of the layout font.
			var contentObject = converter.CurrentItem as DailyScheduleConverterEntry;
			if (contentObject != null && contentObject.Activity != null)
			{
				f = f.AddStyle(m_activityService.GetStatusStyle(contentObject.Activity.ActivityStatus));
			}
			var fontFormat = GetTextFormat(conditions, converter.CurrentItem, f);
			WordTools.SetWordFont(builder.Font, fontFormat);
			// es muss NUR eine gesetzt sein
			if (string.IsNullOrEmpty(str) && !layout.CharsNotContentAddicted) return;

			// Example: ContentFormat "Stage: [Value]" with the value "Hall" gives "Stage: Hall".
			// The literal sequences \v, \n and \t typed in settings become a vertical tab (a line
			// break in Word), a line feed and a tab.
			var text = layout.ContentFormat.Replace("[Value]", str);
			text = ExecuteConditionsOnText(text, conditions, converter.CurrentItem);
			text = text.Replace("\\v", "\u000B");
			text = text.Replace("\\n", "\n");
			text = text.Replace("\\t", "\t");
			// HTML content is split into text elements. Each run starts from the condition font
			// and can only switch bold, italic, underline or strikeout on, never off. Colours
			// always come from the condition format.
			if (layout.ContainsHtml)
			{
				TsDocument document = new TsDocument();
				TsFormat defaultFormat = new TsFormat();
				defaultFormat.Font = f.GetFont();
				var textElements = TextElement.GetTextElementFromHtlm(document, defaultFormat, text);
				foreach (var textElement in textElements)
				{
					FontInfo info = new FontInfo()
					{
						Size = fontFormat.Font.Size,
						Bold = fontFormat.Font.Bold,
						Italic = fontFormat.Font.Italic,
						Underline = fontFormat.Font.Underline,
						Strikeout = fontFormat.Font.Strikeout
					};
					if (textElement.Format.Font.Bold)
						info.Bold = Framework.Enums.DefaultBoolean.True;
					if (textElement.Format.Font.Italic)
						info.Italic = Framework.Enums.DefaultBoolean.True;
					if (textElement.Format.Font.Underline)
						info.Underline = Framework.Enums.DefaultBoolean.True;
					if (textElement.Format.Font.Strikeout)
						info.Strikeout = Framework.Enums.DefaultBoolean.True;
					var textFormat = new FontFormat
					{
						Font = info,
						BackColor = fontFormat.BackColor,
						ForeColor = fontFormat.ForeColor
					};
					WordTools.SetWordFont(builder.Font, textFormat);
					builder.Write(textElement.Text);
				}
			}
			else
			{
				builder.Write(text);
			}
		}

		/// <summary>
		/// Applies text conditions. The first condition whose rule matches and that hides returns
		/// an empty string, which ends evaluation. Every condition with AlternateText replaces its
		/// SearchText in the text, whether or not its rule matched. Null conditions and items
		/// without an activity leave the text unchanged.
		/// </summary>
		private string ExecuteConditionsOnText(string text, IEnumerable<ICondition> conditions, object objectToCheck)
		{
			if (conditions == null)
				return text;
			var activityToCheck = objectToCheck as DailyScheduleConverterEntry;
			if (activityToCheck == null || activityToCheck.Activity == null)
				return text;

			foreach (ICondition condition in conditions)
			{
				if (condition.ObjectRuleFunc(activityToCheck.Activity) && condition.Hide)
				{
					return string.Empty;
				}
				if (!string.IsNullOrEmpty(condition.AlternateText))
				{
					text = text.Replace(condition.Rule.SearchText, condition.AlternateText);
				}
			}
			return text;
		}

		/// <summary>
		/// Starts from the given font and applies each matching, non-hiding condition in order.
		/// Later conditions override earlier colours and layer their fonts on top. Items that are
		/// not a DailyScheduleConverterEntry get the base font only.
		/// </summary>
		private FontFormat GetTextFormat(IEnumerable<ICondition> conditions, object objectToCheck, FontInfo baseFont)
		{
			FontFormat format = new FontFormat();
			format.Font = baseFont;
			var activityToCheck = objectToCheck as DailyScheduleConverterEntry;
			if (activityToCheck == null)
				return format;
			if (conditions != null)
			{
				foreach (ICondition condition in conditions)
				{
					if (condition.ObjectRuleFunc(activityToCheck.Activity))
					{
						if (condition.Hide)
							continue;
						if (condition.UseBackColor)
							format.BackColor = condition.BackColor;
						if (condition.UseForeColor)
							format.ForeColor = condition.ForeColor;
						format.Font = format.Font.CreateInfo(condition.Font);
					}
				}
			}
			return format;
		}

		/// <summary>
		/// The personnel status font is the base font with PersStatusFont layered on top.
		/// </summary>
		private FontFormat GetPersStatusFormat(DailySchedulePlanConfiguration config)
		{
			var format = new FontFormat { Font = config.DailySchedule.DailyScheduleSettings.BaseFont };
			format.Font = format.Font.CreateInfo(config.DailySchedule.DailyScheduleSettings.PersStatusFont);
			return format;
		}

		/// <summary>
		/// Chooses a border style and width for each side. Top: the table border on the first row,
		/// the cell border on a group's first row, and the group border inside a group. Bottom
		/// mirrors this with lastRow and lastInGroup. Left and right use the vertical table border
		/// on the outer columns and the vertical cell border inside. Example: the middle row of a
		/// three-row group gets group borders at top and bottom.
		/// </summary>
		private void SetCellBorders(Cell cell, bool firstRow, bool lastRow, bool firstCol, bool lastCol, bool firstInGroup, bool lastInGroup, DailySchedulePlanConfiguration config)
		{
			TsBorder.TsBorderStyle styleTop, styleBottom, styleLeft, styleRight;
			double widthTop, widthBottom;
			if (firstRow)
			{
				styleTop = config.DailySchedule.DailyScheduleSettings.TableBorderHorizStyle;
				widthTop = config.DailySchedule.DailyScheduleSettings.TableBorderHorizWidth;
			}
			else if (firstInGroup)
			{
				styleTop = config.DailySchedule.DailyScheduleSettings.CellBorderHorizStyle;
				widthTop = config.DailySchedule.DailyScheduleSettings.CellBorderHorizWidth;
			}
			else
			{
				styleTop = config.DailySchedule.DailyScheduleSettings.GroupBorderStyle;
				widthTop = config.DailySchedule.DailyScheduleSettings.GroupBorderWidth;
			}
			if (lastRow)
			{
				styleBottom = config.DailySchedule.DailyScheduleSettings.TableBorderHorizStyle;
				widthBottom = config.DailySchedule.DailyScheduleSettings.TableBorderHorizWidth;
			}
			else if (lastInGroup)
			{
				styleBottom = config.DailySchedule.DailyScheduleSettings.CellBorderHorizStyle;
				widthBottom = config.DailySchedule.DailyScheduleSettings.CellBorderHorizWidth;
			}
			else
			{
				styleBottom = config.DailySchedule.DailyScheduleSettings.GroupBorderStyle;
				widthBottom = config.DailySchedule.DailyScheduleSettings.GroupBorderWidth;
			}
			double widthLeft, widthRight;
			if (firstCol)
			{
				styleLeft = config.DailySchedule.DailyScheduleSettings.TableBorderVertStyle;
				widthLeft = config.DailySchedule.DailyScheduleSettings.TableBorderVertWidth;
			}
			else
			{
				styleLeft = config.DailySchedule.DailyScheduleSettings.CellBorderVertStyle;
				widthLeft = config.DailySchedule.DailyScheduleSettings.CellBorderVertWidth;
			}
			if (lastCol)
			{
				styleRight = config.DailySchedule.DailyScheduleSettings.TableBorderVertStyle;
				widthRight = config.DailySchedule.DailyScheduleSettings.TableBorderVertWidth;
			}
			else
			{
				styleRight = config.DailySchedule.DailyScheduleSettings.CellBorderVertStyle;
				widthRight = config.DailySchedule.DailyScheduleSettings.CellBorderVertWidth;
			}

			SetCellBorders(cell, styleTop, widthTop, styleBottom, widthBottom, styleLeft, widthLeft, styleRight, widthRight);
		}


		/// <summary>
		/// Converts the chosen styles to Aspose line styles and the widths from millimetres to
		/// points, then sets all four cell borders.
		/// </summary>
		private void SetCellBorders(Cell cell, TsBorder.TsBorderStyle styleTop, double widthTop,
							  TsBorder.TsBorderStyle styleBottom, double widthBottom,
							  TsBorder.TsBorderStyle styleLeft, double widthLeft,
							  TsBorder.TsBorderStyle styleRight, double widthRight)
		{

			var tsLineStyleTop = styleTop.ConvertTsBorderStyleToLineStyle();
			var tsLineWidthTop = widthTop.MillimetersToPoint();

			var tsLineStyleBottom = styleBottom.ConvertTsBorderStyleToLineStyle();
			var tsLineWidthBottom = widthBottom.MillimetersToPoint();

			var tsLineStyleLeft = styleLeft.ConvertTsBorderStyleToLineStyle();
			var tsLineWidthLeft = widthLeft.MillimetersToPoint();

			var tsLineStyleRight = styleRight.ConvertTsBorderStyleToLineStyle();
			var tsLineWidthRight = widthRight.MillimetersToPoint();


			//fill borders
			cell.CellFormat.Borders.Bottom.LineStyle = tsLineStyleBottom;
			cell.CellFormat.Borders.Bottom.LineWidth = tsLineWidthBottom;
			cell.CellFormat.Borders.Top.LineStyle = tsLineStyleTop;
			cell.CellFormat.Borders.Top.LineWidth = tsLineWidthTop;
			cell.CellFormat.Borders.Left.LineStyle = tsLineStyleLeft;
			cell.CellFormat.Borders.Left.LineWidth = tsLineWidthLeft;
			cell.CellFormat.Borders.Right.LineStyle = tsLineStyleRight;
			cell.CellFormat.Borders.Right.LineWidth = tsLineWidthRight;
		}
		/// <summary>
		/// Auswahl der Erstellung der Tabelle anhand des Docuemntformates, BaseDocumentRastering wird zum aufschlüsselnden 
		/// </summary>
		/// <param name="config"></param>
		/// <returns></returns>
		private Func<DailyScheduleModel, bool> GetFunc(DailySchedulePlanConfiguration config)
		{
			// Returns the layout method. Date grouping writes day by day; DailyScheduleSection
			// grouping writes section by section across the days. Any other BaseGrouping throws.
			switch (config.DailySchedule.DailyScheduleSettings.BaseGrouping)
			{
				case BaseGrouping.Date:
					return CreateDailyScheduleGroupedByDays;
				case BaseGrouping.DailyScheduleSection:
					return CreateDailyScheduleGroupedBySections;
			}
			throw UnexpectedEnumValueException.Build(config.DailySchedule.DailyScheduleSettings.BaseGrouping);
		}

		/// <summary>
		/// Creates a blank document with the application locale and custom properties holding the
		/// period bounds and the plan layout id.
		/// </summary>
		private static Document PrepareDocument(DailySchedulePlanConfiguration config, Zeitraum period)
		{
			var doc = new Document();
			doc.Styles.DefaultFont.LocaleId = WordLanguageHelper.GetLanguageId();

			doc.CustomDocumentProperties.Add("periodStart", period.Start);
			doc.CustomDocumentProperties.Add("periodEnd", period.End);
			doc.CustomDocumentProperties.Add("planId", config.DailySchedule.PlanLayoutId);
			return doc;
		}

		/// <summary>
		/// Writes the sections grouped by date. Each date gets an optional page break, the date
		/// header, an optional header info table, the section tables and an optional footer info
		/// table. A page break goes before a date that is not the first when its first section asks
		/// for one, and before a later section of the same date that asks for one.
		/// </summary>
		private bool CreateDailyScheduleGroupedByDays(DailyScheduleModel model)
		{
			var sections = model.Sections;
			var scheduleData = model.ScheduleDatas;
			var builder = model.Builder;

			// GroupBy keeps the order of first appearance, which is the date order from
			// GetSections.
			var secGroups = sections.GroupBy(a => a.Date);
			bool firstSection = true;
			foreach (var secGroup in secGroups)
			{
				var date = secGroup.Key;

				if (!firstSection && secGroup.Count() > 0 && secGroup.First().PageBreak)
				{
					builder.InsertBreak(BreakType.PageBreak);
				}
				CreateDayHeader(date, model.Config, builder);
				var scheduleDataForDate = scheduleData.Where(sd => sd.BaseDate == date).ToList();
				if (model.Config.DailySchedule.DailyScheduleSettings.SpecialTableTop)
					CreateInfoSection(scheduleDataForDate, model.Config, builder, ColumnFunction.TableHeaderFunction);
				bool createdFirstSection = true;
				foreach (var section in secGroup)
				{
					// createdFirstSection stops the first section of a date from adding a second
					// break after the one already inserted before the date.
					if (section.PageBreak && !firstSection && !createdFirstSection)
					{
						builder.InsertBreak(BreakType.PageBreak);
					}
					createdFirstSection = false;
					firstSection = false;
					CreateActivitySectionTable(section, builder, model.Config, scheduleDataForDate, date);
				}
				if (model.Config.DailySchedule.DailyScheduleSettings.SpecialTableBottom)
					CreateInfoSection(scheduleDataForDate, model.Config, builder, ColumnFunction.TableFooterFunction);
			}
			return true;
		}


		/// <summary>
		/// Writes the sections grouped by configured section, so each section's tables for all
		/// dates follow one another, each preceded by its date header. Header and footer info
		/// tables are written once for the whole period. The first table never gets a page break;
		/// any later section with PageBreak starts a new page.
		/// </summary>
		private bool CreateDailyScheduleGroupedBySections(DailyScheduleModel model)
		{
			var sections = model.Sections;
			var scheduleData = model.ScheduleDatas;
			var builder = model.Builder;
			var secGroups = sections.GroupBy(a => a.Sect);
			if (model.Config.DailySchedule.DailyScheduleSettings.SpecialTableTop)
				CreateInfoSection(scheduleData.ToList(), model.Config, builder, ColumnFunction.TableHeaderFunction);
			var dayGroups = scheduleData.GroupBy(sd => sd.BaseDate);
			bool firstSection = true;
			foreach (var secGroup in secGroups)
			{
				foreach (var section in secGroup)
				{
					if (section.PageBreak && !firstSection)
					{
						builder.InsertBreak(BreakType.PageBreak);
					}
					else
					{
						firstSection = false;
					}
					// Each section receives only the ScheduleData of its own date, so its header
					// shows that day's statuses.
					CreateDayHeader(section.Date, model.Config, builder);
					CreateActivitySectionTable(section, builder, model.Config,
						dayGroups.Where(a => a.Key == section.Date).SelectMany(a => a).ToList(), section.Date);
				}
			}
			if (model.Config.DailySchedule.DailyScheduleSettings.SpecialTableBottom)
				CreateInfoSection(scheduleData.ToList(), model.Config, builder, ColumnFunction.TableFooterFunction);
			return true;
		}

		private void CreateInfoSection(IList<ScheduleData> scheduleData, DailySchedulePlanConfiguration config, DocumentBuilder builder, ColumnFunction function)
		{
			// The function argument decides whether a header or a footer table is written.
			CreateSpecialTable(builder, config, function, scheduleData);
		}

		/// <summary>
		/// Writes the date line above a table only when DateAboveTable is set, with the base, table
		/// header and header fonts layered. A literal \n in DateFormat becomes a line break; for
		/// example "dddd\nd.M." puts the weekday and the date on two lines.
		/// </summary>
		private static void CreateDayHeader(DateTime date, DailySchedulePlanConfiguration config, DocumentBuilder builder)
		{
			if (!config.DailySchedule.DailyScheduleSettings.DateAboveTable)
				return;
			builder.ParagraphFormat.Alignment = config.DailySchedule.DailyScheduleSettings.SectionHeaderAlign.TSFormatAlignToParagraphAlign();

			var headerFormat = new FontFormat { Font = config.DailySchedule.DailyScheduleSettings.BaseFont.CreateInfo(config.DailySchedule.DailyScheduleSettings.TableHeaderFont).CreateInfo(config.DailySchedule.DailyScheduleSettings.HeaderFont) };
			WordTools.SetWordFont(builder.Font, headerFormat);
			builder.Write(date.ToString(config.DailySchedule.DailyScheduleSettings.DateFormat.Replace("\\n", Environment.NewLine)));
		}

		/// <summary>
		/// Saves under the given name. When Word does not support the given extension, an extension
		/// is appended: the document extension for the attached template's type, or .doc when none
		/// is found. Example: "plan" with no template mapping becomes "plan.doc". The name actually
		/// written comes from GetNextPossibleFileName and is returned.
		/// </summary>
		private static string SaveDocument(Document doc, string fileName)
		{
			string extension = Path.GetExtension(fileName);
			if (!ts_FileTools.IsExtensionSupportedByWord(extension))
			{
				extension = ts_FileTools.GetDocumentExtensionForTemplateExtension(Path.GetExtension(doc.AttachedTemplate));
				if (string.IsNullOrEmpty(extension)) extension = ".doc";
				fileName += extension;
			}

			string outputName = ts_FileTools.GetNextPossibleFileName(fileName);
			doc.Save(outputName);
			return outputName;
		}
		#endregion
	}
}
