/*
 * Builds a line-per-day production plan with four columns: a date column, the production's own
 * activities, overlapping activities with their cast, and absences. CreateNewLinePerDayPlan sets
 * the plan settings first and then adds the columns through one ProductionListCreator. Each column
 * gets a ProductionPlanFilter (All, ProductionOnly or Overlapping) and a list of contents.
 * Contents are named by strings such as "times" or "dateinfo.productionPlanAbsenceList". Their
 * ContentFormat strings put text around a [Value] placeholder.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core
{
    [UsedImplicitly]
    public class ProductionTemplate : Jalbeno.Dispo.ILinePerDayPlanTemplate
    {
        public string Name => Resources.ProductionPlanTemplate_Name;

        public string Description => string.Empty;

        public void CreateNewLinePerDayPlan(ts_DataMasterPlan plan)
        {
            SetPlanValues(plan);

            AddColumns(plan);

        }

        private static void AddColumns(ts_DataMasterPlan plan)
        {
            var listCreator = new ProductionListCreator();
            var column = listCreator.CreateColumn(plan, Resources.OverlappedActivityTemplate_Caption_Date, 20);
            // MergeRows and IsColumnWithoutActivities are set only on the date and absence
            // columns, the two that use ProductionPlanFilter.All.
            column.MergeRows = true;
            column.IsColumnWithoutActivities = true;
            column.FontInfo = new FontInfo { Bold = DefaultBoolean.True };
            column.ProductionPlanFilter = ProductionPlanFilter.All;
            // Weekday ("ddd") and day number ("d") are two contents of one column. The weekday
            // format ends in "\\n", which in C# is a literal backslash followed by n, not a
            // newline character.
            var contentWeekday = listCreator.CreateDateContent(column, "ddd");
            contentWeekday.ContentFormat = "[Value]\\n";
            contentWeekday.FontInfo = new FontInfo { Size = "10" };
            var contentDay = listCreator.CreateDateContent(column, "d");
            contentDay.ContentFormat = "[Value]";
            contentDay.FontInfo = new FontInfo { Size = "10" };


            column = listCreator.CreateColumn(plan, Resources.OverlappedActivityTemplate_Caption_Production, 50);
            column.ProductionPlanFilter = ProductionPlanFilter.ProductionOnly;
            column.FontInfo = new FontInfo { Bold = DefaultBoolean.True };
            // The separator is the same literal backslash-n text. "times" keeps the creator's
            // default format, while the long type name and the note each get a leading space so
            // they do not run into the text before them.
            column.AppointmentSeperator = "\\n";
            listCreator.CreateContent(column, "times");
            listCreator.CreateContent(column, "typeNameLong").ContentFormat = " [Value]";
            listCreator.CreateContent(column, "note").ContentFormat = " [Value]";

            column = listCreator.CreateColumn(plan, Resources.OverlappedActivityTemplate_Caption_Overlapping, 70);
            // One left-aligned tab stop at position 20 is the only tabulator in the overlapping
            // column.
            column.Tabulators = new List<PlanColumnTabulator>()
            {
                new PlanColumnTabulator()
                {
                    Alignment = HorizontalAlignment.Left,
                    Position = 20
                }
            };
            column.ProductionPlanFilter = ProductionPlanFilter.Overlapping;
            column.FontInfo = new FontInfo { Bold = DefaultBoolean.True };
            column.AppointmentSeperator = "\\n";
            listCreator.CreateContent(column, "times").ContentFormat = "[Value] ";
            listCreator.CreateContent(column, "typeNameShort").ContentFormat = "[Value] ";
            listCreator.CreateContent(column, "title").ContentFormat = "[Value]";
            // Times and short type name end with a space, the title has none, and the overlapping
            // cast starts after a literal "\\n". It uses the size string "-2", written in the same
            // signed form as HeaderFont's "+2".
            var overlappingContent = listCreator.CreateContent(column, "overlappingCast");
            overlappingContent.ContentFormat = "\\n[Value]";
            overlappingContent.FontInfo = new FontInfo { Size = "-2" };

            

            column = listCreator.CreateColumn(plan, Resources.OverlappedActivityTemplate_Caption_Absent, 50);
            column.MergeRows = true;
            column.IsColumnWithoutActivities = true;
            column.ProductionPlanFilter = ProductionPlanFilter.All;
            column.FontInfo = new FontInfo { Bold = DefaultBoolean.True };
            var absenceList = listCreator.CreateContent(column, "dateinfo.productionPlanAbsenceList");
            absenceList.ContentFormat = "[Value]";

           

        }

        private static void SetPlanValues(ts_DataMasterPlan plan)
        {
            var settings = new MasterPlanSettings();
            // Times is replaced by a new list here, whereas EmptyTemplate adds to the list the
            // settings object already holds.
            settings.Times = new List<MasterPlanTimes>();
            // Two slots split the day at 14:00: a fixed midnight-to-14:00 slot, then 14:00 until
            // midnight of the next day.
            settings.Times.Add(new MasterPlanTimes() 
            { 
                TimeStart = ts_DateTime.GetTime(0, 0), 
                TimeTypeStart = MasterPlanTimeType.Fixed,
                TimeEnd = ts_DateTime.GetTime(14, 0), 
                TimeTypeEnd = MasterPlanTimeType.Fixed 
            });
            settings.Times.Add(new MasterPlanTimes()
            {
                TimeStart = ts_DateTime.GetTime(14, 0),
                TimeTypeStart = MasterPlanTimeType.Fixed,
                TimeEnd = ts_DateTime.GetTime(0, 0),
                TimeTypeEnd = MasterPlanTimeType.NextDay
            });
           
            settings.Font = new FontInfo { Size = "9" };
            settings.PublicCategoryFont = new FontInfo { Bold = DefaultBoolean.True };
            settings.DisableCastCheck = false;
            settings.HighlightChanges = true;
            settings.ShowVariantFilter = false;            
            settings.WithProductionFilter = true;
            settings.DisableCastCheck = false;
            settings.Grouping = MasterplanGrouping.Day;
            settings.TableStyle.TableBorderStyle = Framework.Document.TsBorder.TsBorderStyle.Single;
            settings.ShowMultiProductionFilter = false;

            // All three properties share this one object, so the font assignments below that go
            // through PlanSettings also change MasterPlanSettings and
            // DayBasedActivityPlanSettings. They replace the Font and PublicCategoryFont set above
            // with new objects of the same values.
            plan.PlanSettings = settings;
            plan.MasterPlanSettings = settings;
            plan.DayBasedActivityPlanSettings = settings;

            // The bracketed token "[production.OriginalTitle]" is passed as the format argument to
            // the resource string. Field2 is cleared, and Field3 stores the token
            // "[period.period]" as plain text.
            plan.Field1 = string.Format(Resources.OverlappedActivityTemplate_ProductionPlan, "[production.OriginalTitle]");
            plan.Field2 = "";
            plan.Field3 = "[period.period]";

            plan.PlanSettings.TitleFont = new FontInfo { Bold = DefaultBoolean.True };
            plan.PlanSettings.HeaderFont = new FontInfo { Size = "+2", Bold = DefaultBoolean.True };
            plan.PlanSettings.Font = new FontInfo { Size = "9" };
            plan.PlanSettings.PublicCategoryFont = new FontInfo { Bold = DefaultBoolean.True };
        }
    }
}
