/*
 * Sets up a new line-per-day plan laid out as a production plan, with a date, production,
 * overlapping-activities and absence column built in that order through ProductionListCreator.
 * Each column's ProductionPlanFilter chooses which activities it shows. The date and absence
 * columns take all activities, merge rows and are marked as columns without activities.
 * SetPlanValues runs before AddColumns and sets the day split, fonts, header fields and the
 * production filter.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows.Forms;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;


namespace Jalbeno.Dispo.Plan.LinePerDayPlanTempülate
{
	[UsedImplicitly]
	public class ProductionTemplate : ILinePerDayPlanTemplate
	{
		public string Name
		{
			get { return Resources.ProductionPlanTemplate_Name; }
		}

		public string Description
		{
			get { return string.Empty; }
		}

		public void CreateNewLinePerDayPlan(ts_DataMasterPlan plan)
		{
			SetPlanValues(plan);
			AddColumns(plan);
		}

		private static void AddColumns (ts_DataMasterPlan plan)
		{
			var creator = new Jalbeno.Core.ProductionListCreator();
			var time = creator.CreateColumn(plan, Resources.OverlappedActivityTemplate_Caption_Date, 20);
			time.MergeRows = true;
			time.IsColumnWithoutActivities = true;
			time.FontInfo = new FontInfo{Bold = DefaultBoolean.True};
			time.ProductionPlanFilter = ProductionPlanFilter.AllActivities;
			var dayOfWeek = creator.CreateDateContent(time, "ddd");
			// In this string "\\n" is a backslash followed by n, not a newline character; the same
			// holds for every "\\n" below.
			dayOfWeek.ContentFormat = "[Value]\\n";
			dayOfWeek.FontInfo = new FontInfo{Size = "10"};
			var day = creator.CreateDateContent(time, "d");
			day.ContentFormat = "[Value]";
			day.FontInfo = new FontInfo{Size = "10"};

			var content = creator.CreateColumn(plan, Resources.OverlappedActivityTemplate_Caption_Production, 50);
			content.ProductionPlanFilter = ProductionPlanFilter.Production;
			content.FontInfo = new FontInfo{Bold = DefaultBoolean.True};
			// Appointments in this column are separated by the same backslash-n text, and each
			// shows its times, long type name and note.
			content.AppointmentSeperator = "\\n";
			creator.CreateContent(content, "times", false);
			creator.CreateContent(content, "typeNameLong", false).ContentFormat= " [Value]";
			creator.CreateContent(content, "note", false).ContentFormat= " [Value]";

			content = creator.CreateColumn(plan, Resources.OverlappedActivityTemplate_Caption_Overlapping, 70);
			content.Tabulators = new List<PlanColumnTabulator>{new PlanColumnTabulator{ Alignment = HorizontalAlignment.Left, Position = 20}};
			content.ProductionPlanFilter = ProductionPlanFilter.Overlapping;
			content.FontInfo = new FontInfo{Bold = DefaultBoolean.True};
			content.AppointmentSeperator = "\\n";
			creator.CreateContent(content, "times", false).ContentFormat = "[Value] ";
			creator.CreateContent(content, "typeNameShort", false).ContentFormat = "[Value] ";
			creator.CreateContent(content, "title", false).ContentFormat = "[Value]";
			// The overlapping cast comes after the title, behind backslash-n text, with its font
			// size set to "-2".
			var cast = creator.CreateContent(content, "overlappingCast", false);
			cast.ContentFormat = "\\n[Value]";
			cast.FontInfo = new FontInfo{Size = "-2"};

			var absence = creator.CreateColumn(plan, Resources.OverlappedActivityTemplate_Caption_Absent, 50);
			absence.MergeRows = true;
			absence.IsColumnWithoutActivities = true;
			absence.ProductionPlanFilter = ProductionPlanFilter.AllActivities;
			absence.FontInfo = new FontInfo{Bold = DefaultBoolean.True};
			// The absence column has a single content item, read from
			// "dateinfo.productionPlanAbsenceList".
			creator.CreateContent(absence, "dateinfo.productionPlanAbsenceList", false).ContentFormat= "[Value]";
		}

		private static void SetPlanValues(ts_DataMasterPlan plan)
		{
			var planSettings = new MasterPlanSettings();
			// The day is split into two ranges: 00:00 to 14:00, and 14:00 to midnight of the next
			// day.
			planSettings.Times = new List<MasterPlanTimes>{
					new MasterPlanTimes{TimeStart = ts_DateTime.GetTime(0, 0), TimeTypeStart = MasterPlanTimeType.Time, TimeEnd = ts_DateTime.GetTime(14, 0), TimeTypeEnd = MasterPlanTimeType.Time},
					new MasterPlanTimes{TimeStart = ts_DateTime.GetTime(14, 0), TimeTypeStart = MasterPlanTimeType.Time, TimeEnd = ts_DateTime.GetTime(0, 0), TimeTypeEnd = MasterPlanTimeType.NextDay},
				};
			planSettings.Font = new FontInfo{Size = "9"};
			planSettings.PublicCategoryFont = new FontInfo{Bold = DefaultBoolean.True};
			planSettings.DisableCastCheck = false;
			planSettings.HighlightChanges = true;
			planSettings.ShowVariantFilter = false;
			planSettings.WithProductionFilter = true;
			planSettings.DisableCastCheck = false;
			planSettings.Grouping = MasterplanGrouping.ActivityType;
			planSettings.TableStyle.TableBorderStyle = Framework.Document.TsBorder.TsBorderStyle.Single;
			planSettings.ShowMultiProductionFilter = false;
			// One settings object serves all three properties, so the font assignments through
			// plan.PlanSettings below also change planSettings and the other two properties.
			plan.PlanSettings = planSettings;
			plan.MasterPlanSettings = planSettings;
			plan.DayBasedActivityPlanSettings = planSettings;
			// Field1 fills the localized production-plan title format with the
			// "[production.OriginalTitle]" placeholder. Field3 holds the "[period.period]"
			// placeholder, and Field2 is left empty.
			plan.Field1 = string.Format(Resources.OverlappedActivityTemplate_ProductionPlan, "[production.OriginalTitle]");
			plan.Field2 = "";
			plan.Field3 = "[period.period]";
			plan.PlanSettings.TitleFont = new FontInfo{Bold = DefaultBoolean.True};
			plan.PlanSettings.HeaderFont = new FontInfo{Size = "+2", Bold = DefaultBoolean.True};
			plan.PlanSettings.Font = new FontInfo{Size = "9"};
			plan.PlanSettings.PublicCategoryFont = new FontInfo{Bold = DefaultBoolean.True};
		}
	}
}
