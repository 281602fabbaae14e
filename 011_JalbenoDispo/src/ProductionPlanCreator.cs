/*
 * Builds the columns of a plan layout, each column showing production or activity data. Every
 * column method adds its column to plan.PlanCols with a caption and width, then adds one or more
 * layout contents bound to a data path such as "activities" or "originaltitle". For activity
 * contents it fills an ActivityConverterFieldSetting (which activities to pick, the output style,
 * the inner field to print) and stores it on the content only as a serialized XML string. Columns
 * appear in the order the methods are called, and contents within a column stack in the order they
 * are added. SetPageHeaderSettings sets the page header, fonts, borders and paper instead of
 * adding a column; two methods read master data from ts_evt.DataCache.
 */
namespace Jalbeno.Dispo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;
using FontInfo = Jalbeno.Framework.FontInfo;

/// <summary>
/// The class keeps no state of its own, so a caller decides which columns a plan gets, and in what
/// order, purely by which methods it calls.
/// </summary>
public class ProductionPlanCreator
{
    /// <summary>
    /// Adds a 38-wide column listing the dates of all activities in the BuildingRehearsal type
    /// category, each date printed through a plain "date" field.
    /// </summary>
    public static void CreateTechnicalCol(ts_DataPlanLayout plan)
    {
        const string path = "activities";
        var col = plan.PlanCols.Add(Resources.ProductionPlanSettings_ColTechnicalActivities_Caption);
        col.ColumnWidth = 38;

        // Technische Termine
        var content = col.Layout.Add(path);

        // The setting is serialized at the end, so every filter and list field must be set before
        // SerializeToXmlString; changes made afterwards never reach the content.
        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.BuildingRehearsal);
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.List;
        converterFieldActivitySetting.ListSettings.Add(CreateConverterFieldContentSetting("date"));
        content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();
    }


    /// <summary>
    /// Shared helper that points an inner list field at a sub-path of each activity. The format
    /// holds only the [value] placeholder, so nothing is printed around the value. The concrete
    /// object comes from the Dependency container, not from new.
    /// </summary>
    public static ConverterFieldContentSetting CreateConverterFieldContentSetting([Localizable(false)] string path)
    {
        var field = Dependency.Resolve<ConverterFieldContentSetting>();
        field.OutputPath = path;
        field.OutputFormat = "[value]";

        return field;
    }

    /// <summary>
    /// Uses the same filter as the technical column, but in a 15-wide column that prints a single
    /// date.
    /// </summary>
    public static void CreateMockUpSetRehearsal(ts_DataPlanLayout plan)
    {
        const string path = "activities";
        var col = plan.PlanCols.Add(Resources.ProductionPlanSettings_ColumnMockUpSetRehearsal_Caption);
        col.ColumnWidth = 15;


        var content = col.Layout.Add(path);
        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.BuildingRehearsal);
        // First instead of List is what limits the cell to one matching activity rather than all
        // of them.
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.First;
        converterFieldActivitySetting.ListSettings.Add(CreateConverterFieldContentSetting("date"));
        content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();
    }

    /// <summary>
    /// The column is bound straight to a path with no converter settings, so the value at that path
    /// is output as it is.
    /// </summary>
    public static void CreateActivityDate(ts_DataPlanLayout plan)
    {
        var col = plan.PlanCols.Add("Datum");
        col.ColumnWidth = 15;

        col.Layout.Add("production.activies.date");
    }

    /// <summary>
    /// A 55-wide column that shows the production's original title.
    /// </summary>
    public static void CreateProductionCol(ts_DataPlanLayout plan)
    {
        var col = plan.PlanCols.Add(Resources.ProductionPlanSettings_ProcuktionCaption);
        col.ColumnWidth = 55;

        col.Layout.Add("originaltitle");
    }

    /// <summary>
    /// Spacer column with an empty caption and no layout content, so its cells stay empty; the
    /// caller sets the width.
    /// </summary>
    public static void CreateEmptyCol(ts_DataPlanLayout plan, int width)
    {
        plan.PlanCols.Add(string.Empty).ColumnWidth = width;
    }

    /// <summary>
    /// Sets the header texts: Field1 gets the given name and Field3 a period placeholder. It also
    /// hides sums, makes the header font 2 steps larger ("+2" is a relative size string) and bold,
    /// makes group headers bold, draws borders on every cell and around the table, and sets A4
    /// paper.
    /// </summary>
    public static void SetPageHeaderSettings(ts_DataProductionPlan plan, string name)
    {
        plan.Field1 = name;
        plan.Field3 = "[period.period]";
        plan.HideSums = true;
        plan.PlanSettings.HeaderFont = new FontInfo
        {
            Size = "+2",
            Bold = DefaultBoolean.True
        };
        plan.PlanSettings.GroupHeaderFont = new FontInfo
        {
            Bold = DefaultBoolean.True
        };
        plan.PlanSettings.TableStyle.CellBorderStyle = Framework.Document.TsBorder.TsBorderStyle.All;
        plan.PlanSettings.TableStyle.TableBorderStyle = Framework.Document.TsBorder.TsBorderStyle.All;
        plan.PlanSettings.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
    }


    /// <summary>
    /// Builds one 190-wide column that stacks four contents: the bold title, the cast, a bold
    /// "Vorstellungen: " label and the performance dates grouped by month.
    /// </summary>
    public static void CreateMonthCastCol(ts_DataPlanLayout plan)
    {
        var col = plan.PlanCols.Add(string.Empty);
        col.ColumnWidth = 190;
        // The single tab stop at 75 is where the \t in RoleFormat below jumps to, so the text
        // after each role name lines up.
        col.Tabulators = new List<PlanColumnTabulator>
        {
            new()
            {
                Alignment = HorizontalAlignment.Left, Position = 75
            }
        };

        var titleContent = col.Layout.Add("originaltitle");
        titleContent.FontInfo = new FontInfo { Bold = DefaultBoolean.True, Size = "+2" };
        // In these C# strings \\n is the two characters backslash and n, not a newline character;
        // it is passed into the format as written.
        titleContent.ContentFormat = "\\n[value] ";

        var content = col.Layout.Add("ActivityCast");
        content.ContentFormat = "\\n[value] ";

        var converterFieldSetting = new ProductionCastConverterFieldSettings();
        converterFieldSetting.XmlSettings.Categories.Add(ActivityTypeCategory.Performance);
        converterFieldSetting.XmlSettings.RoleFormat = "[Name]\\t";
        // Filters the cast by the ids of the owner groups whose Modul is Dispo, read from the data
        // cache when the method runs; if none match, nothing is added.
        converterFieldSetting.XmlSettings.GroupIds.AddRange(
            ts_evt.DataCache.GetMasterDataList<ts_DataOwnerGroup_C, ts_DataOwnerGroup>().Where(n => n.Modul == ts_Module.Dispo)
                .Select(n => n.OwnerGroupId));

        content.ConverterSettings = converterFieldSetting.SerializeToXmlString();

        var coverioOfColumnDetails = col.Layout.Add("title");
        // This format has no [value] placeholder, so the content adds only the fixed label text,
        // even though it is bound to "title".
        coverioOfColumnDetails.ContentFormat = "\\n\\nVorstellungen: ";
        coverioOfColumnDetails.FontInfo = new FontInfo { Bold = DefaultBoolean.True };

        var innerContent = col.Layout.Add("activities");
        innerContent.ContentFormat = "[value]";

        // The settings group performance dates by month. For example, dates on 3 and 14 March and
        // 2 April would give a header per month from "[period.start:MMMM]: ", days joined by ", "
        // within a month and months joined by " / ", roughly "March: 3, 14 / April: 2".
        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        converterFieldActivitySetting.XmlSetting.Categories.Add(ActivityTypeCategory.Performance);
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.List;
        converterFieldActivitySetting.Seperator = ", ";
        converterFieldActivitySetting.XmlSetting.GroupHeaderFormat = "[period.start:MMMM]: ";
        converterFieldActivitySetting.XmlSetting.Grouping = nameof(ts_Layout_ActivityGrouping.AppintmentGroupingMonth);
        converterFieldActivitySetting.XmlSetting.GroupSeperator = " / ";

        // Built by hand with the same path and format that
        // CreateConverterFieldContentSetting("date") would give, plus a date format.
        var dateField = Dependency.Resolve<ConverterFieldContentSetting>();
        dateField.OutputPath = "date";
        dateField.OutputFormat = "[value]";

        // "%d" is the .NET custom format for the day of the month without a leading zero; the %
        // lets the single letter act as a custom rather than a standard format.
        var dynamicDateField = new DynamicDateTimeConverterFieldSetting
        {
            XmlSetting = new DynamicDateTimeConverterFieldInnerSetting { DateTimeFormat = "%d" }
        };
        // The date format is serialized into dateField first, and dateField is then serialized
        // again inside the outer setting, so this line must run before the last one.
        dateField.XmlSetting = dynamicDateField.SerializeToXmlString();

        converterFieldActivitySetting.ListSettings.Add(dateField);
        innerContent.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();
    }


    /// <summary>
    /// A 15-wide column that shows the short stage name of the first matching Premiere or
    /// EndRehearsal activity, with Distinct set.
    /// </summary>
    public static void CreatePremiereStageCol(ts_DataPlanLayout plan)
    {
        var col = plan.PlanCols.Add(Resources.ProductionPlanSettings_PremiereCaption);
        col.ColumnWidth = 15;

        var content = col.Layout.Add("activities");

        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        // Replaces the default category collection instead of adding to it. Both delegates turn
        // each category into its string form.
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories = new CollectionWithFunctions<ActivityTypeCategory>(a => a.ConvertToString(), a => a.ConvertToString())
        {
            ActivityTypeCategory.Premiere,
            ActivityTypeCategory.EndRehearsal
        };
        converterFieldActivitySetting.XmlSetting.Distinct = true;
        converterFieldActivitySetting.ListSettings.Add(CreateConverterFieldContentSetting("stage.nameshort"));
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.First;
        content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();
    }


    /// <summary>
    /// A 33-wide column that prints the first Premiere or EndRehearsal date, followed by that
    /// activity type's short name in parentheses.
    /// </summary>
    public static void CreatePremiereDateCol(ts_DataPlanLayout plan)
    {
        var col = plan.PlanCols.Add(Resources.ProductionPlanSettings_PremiereCaption);
        col.ColumnWidth = 33;

        var content = col.Layout.Add("activities");

        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories = new CollectionWithFunctions<ActivityTypeCategory>(a => a.ConvertToString(), a => a.ConvertToString())
        {
            ActivityTypeCategory.Premiere,
            ActivityTypeCategory.EndRehearsal
        };
        converterFieldActivitySetting.XmlSetting.Distinct = true;
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.First;
        converterFieldActivitySetting.ListSettings.Add(CreateConverterFieldContentSetting("date"));
        content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();

        // Premierenstufenname in Klammer
        var innerContent = col.Layout.Add("activities");
        innerContent.ContentFormat = " ([value])";

        var nameActivitySetting = new ActivityConverterFieldSetting();
        nameActivitySetting.XmlSetting.ActivityTypeCategories = new CollectionWithFunctions<ActivityTypeCategory>(a => a.ConvertToString(), a => a.ConvertToString())
        {
            ActivityTypeCategory.Premiere,
            ActivityTypeCategory.EndRehearsal
        };
        nameActivitySetting.XmlSetting.Distinct = true;
        nameActivitySetting.ListSettings.Add(CreateConverterFieldContentSetting("typeshort"));
        nameActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.First;
        innerContent.ConverterSettings = nameActivitySetting.SerializeToXmlString();
    }

    /// <summary>
    /// A 25-wide column that prints the first date of the RehearsalStart and Rehearsal categories.
    /// When withCount is true it adds a second content after the date that outputs a Count over the
    /// same categories.
    /// </summary>
    public static void CreateRehearsalStartCol(bool withCount, ts_DataPlanLayout plan)
    {
        var col = plan.PlanCols.Add(Resources.ProductionPlanSettings_RehearsalStartCaption);
        col.ColumnWidth = 25;

        var content = col.Layout.Add("activities");
        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.RehearsalStart);
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.Rehearsal);
        converterFieldActivitySetting.ListSettings.Add(CreateConverterFieldContentSetting("date"));
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.First;
        content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();

        // Without a count the column ends after the date content.
        if (!withCount)
            return;

        var innerContent = col.Layout.Add("activities");
        var contentSetting = new ActivityConverterFieldSetting();
        contentSetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.RehearsalStart);
        contentSetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.Rehearsal);
        contentSetting.XmlSetting.OutputStyle = ListOutputFunction.Count;
        var countField = Dependency.Resolve<ConverterFieldContentSetting>();
        countField.OutputPath = " ([value])";
        contentSetting.ListSettings.Add(countField);
        innerContent.ConverterSettings = contentSetting.SerializeToXmlString();
    }


    /// <summary>
    /// A 22-wide column that asks for the Period output style over the dates of the rehearsal-start
    /// and rehearsal activities.
    /// </summary>
    public static void CreateRehearsalPeriodCol(ts_DataPlanLayout plan)
    {
        var col = plan.PlanCols.Add(Resources.ProductionPlanSettings_RehearsalLengthCaption);
        col.ColumnWidth = 22;

        var content = col.Layout.Add("activities");
        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.RehearsalStart);
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.Rehearsal);
        converterFieldActivitySetting.ListSettings.Add(CreateConverterFieldContentSetting("date"));
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.Period;
        content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();
    }

    /// <summary>
    /// Prints the first stage-rehearsal date and then " (count)". Both contents set
    /// OnlyStageRehearsal, so the count covers the same activities as the date.
    /// </summary>
    public static void CreateStageRehearsalCol(ts_DataPlanLayout plan)
    {
        var col = plan.PlanCols.Add(Resources.ProductionPlanSettings_RehearsalStartCountCaption);
        col.ColumnWidth = 26;

        var content = col.Layout.Add("activities");
        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.RehearsalStart);
        converterFieldActivitySetting.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.Rehearsal);
        converterFieldActivitySetting.ListSettings.Add(CreateConverterFieldContentSetting("date"));
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.First;
        converterFieldActivitySetting.XmlSetting.OnlyStageRehearsal = true;
        content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();

        var innerContent = col.Layout.Add("activities");
        innerContent.ContentFormat = " ([value])";
        var contentSetting2 = new ActivityConverterFieldSetting();
        contentSetting2.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.RehearsalStart);
        contentSetting2.XmlSetting.ActivityTypeCategories.Add(ActivityTypeCategory.Rehearsal);
        contentSetting2.XmlSetting.OutputStyle = ListOutputFunction.Count;
        contentSetting2.XmlSetting.OnlyStageRehearsal = true;
        innerContent.ConverterSettings = contentSetting2.SerializeToXmlString();
    }


    /// <summary>
    /// Adds one 12-wide column for each activity type whose LfdNr flag is set, in the order the
    /// cache returns them, captioned with its ShortName. If no type has the flag, no column is
    /// added.
    /// </summary>
    public static void CreateColsForRunningNumbers(ts_DataPlanLayout plan)
    {
        foreach (var activityType in ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
                     .Where(aufft => aufft.LfdNr))
        {
            var col = plan.PlanCols.Add(activityType.ShortName);
            col.ColumnWidth = 12;

            var content = col.Layout.Add("activities");
            var converterFieldActivitySetting = new ActivityConverterFieldSetting();
            // This filters by a single activity type id, not by a category, so each column counts
            // only its own type.
            converterFieldActivitySetting.XmlSetting.ActivityTypes.Add(activityType.ActivityTypeId);
            converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.Count;
            content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();
        }
    }

    /// <summary>
    /// A 13-wide column that counts the activities in the Performance category.
    /// </summary>
    public static void CreatePerformanceCountCol(ts_DataPlanLayout plan)
    {
        var col = plan.PlanCols.Add(Resources.ProductionPlanSettings_CountCaption);
        col.ColumnWidth = 13;

        var content = col.Layout.Add("activities");
        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        converterFieldActivitySetting.XmlSetting.Categories.Add(ActivityTypeCategory.Performance);
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.Count;
        content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();
    }

    /// <summary>
    /// Adds an uncaptioned column of the given width that lists a category's activity days grouped
    /// by month. Each group header holds the year, the short month name and the group's [Count]
    /// placeholder, with \t steps in between. Groups are joined by the \\n sequence and days within
    /// a group by " / ".
    /// </summary>
    public static void CreateGroupedActivitiesColumn(ts_DataProductionPlan plan, int size, ActivityTypeCategory category)
    {
        var col = plan.PlanCols.Add(string.Empty);
        col.ColumnWidth = size;

        var content = col.Layout.Add("activities");
        var converterFieldActivitySetting = new ActivityConverterFieldSetting();
        converterFieldActivitySetting.XmlSetting.Categories.Add(category);
        converterFieldActivitySetting.XmlSetting.OutputStyle = ListOutputFunction.List;
        converterFieldActivitySetting.XmlSetting.Grouping = nameof(ts_Layout_ActivityGrouping.AppintmentGroupingMonth);
        converterFieldActivitySetting.XmlSetting.GroupSeperator = "\\n";
        converterFieldActivitySetting.XmlSetting.GroupHeaderFormat = "[period.start:yyyy MMM.]\\t([Count])\\t";
        converterFieldActivitySetting.Seperator = " / ";

        var dateField = CreateConverterFieldContentSetting("date");
        var dynamicDateField = new DynamicDateTimeConverterFieldSetting { XmlSetting = { DateTimeFormat = "%d" } };
        dateField.XmlSetting = dynamicDateField.SerializeToXmlString();
        converterFieldActivitySetting.ListSettings.Add(dateField);
        content.ConverterSettings = converterFieldActivitySetting.SerializeToXmlString();
    }
}
