/*
 * Sets up a daily schedule with the default layout. ConfigureSchedule overwrites the grouping,
 * date, font and border options, loads the sections and the activity-list template from the data
 * cache, and then builds five table layouts through one ActivityListCreator. The performance,
 * rehearsal and solo-rehearsal layouts each get three columns: stage, a main content column and a
 * leading-team column, all tagged with the same ColumnFunction. The collective layout has three
 * columns of the same widths, and the absence layout has one column spanning all three. Cast and
 * absence contents take their converter settings as strings: each settings helper builds a
 * settings object, fills role groups from the cache through GetRoleGroups, and serializes the
 * object with the injected serializer service.
 */
using System;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using static Jalbeno.DataClasses.Personal.PersonFilter;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataTypes.Enums;
using Jalbeno.Framework;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using static Jalbeno.Framework.Document.TsBorder;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;
using ts_Module = Jalbeno.DataClasses.ts_Module;

namespace Jalbeno.Dispo.DailyScheduleTemplates
{
    public partial class DefaultDailyScheduleTemplate
        : IDailyScheduleTemplate
    {
        /// <summary>
        /// Injected through the constructor and used by every settings helper to turn a settings
        /// object into the string assigned to a content's ConverterSettings, so ConfigureSchedule
        /// depends on it indirectly.
        /// </summary>
        private readonly IConverterFieldSettingsSerializerService m_converterFieldSettingsSerializerService;
        /// <summary>
        /// Widths of the three columns each activity table uses: stage, main content and leading
        /// team.
        /// </summary>
        private const int FirstColumnWidth = 35;
        private const int SecondColumnWidth = 110;
        /// <summary>
        /// The three widths add up to 35 + 110 + 40 = 185, which is the width of the absence
        /// table's single column.
        /// </summary>
        private const int ThirdColumnWidth = 40;

        /// <summary>
        /// Only stores the service; nothing else is prepared here, so every other member reads the
        /// data cache when it is called.
        /// </summary>
        public DefaultDailyScheduleTemplate(IConverterFieldSettingsSerializerService converterFieldSettingsSerializerService)
        {
            m_converterFieldSettingsSerializerService = converterFieldSettingsSerializerService;
        }

        /// <summary>
        /// Display name of the template, read from the resources.
        /// </summary>
        public string Name
        {
            get { return Properties.Resources.DefaultDailyScheduleTemplate_Name; }
        }

        /// <summary>
        /// Display text describing the template, read from the resources.
        /// </summary>
        public string Description
        {
            get { return Properties.Resources.DefaultDailyScheduleTemplate_Description; }
        }

        /// <summary>
        /// Overwrites the schedule's settings rather than merging with them, and dereferences
        /// plan.DailyScheduleSettings without a check, so that object must already exist. The
        /// schedule is passed on as a ts_DataPlanLayout to the layout builders.
        /// </summary>
        public void ConfigureSchedule(ts_DataDailySchedule plan)
        {
            plan.Name = Properties.Resources.DefaultDailyScheduleTemplate_ConigureSchedule_Name;
            // Rows are grouped first by date and location, then by stage group and division.
            plan.DailyScheduleSettings.BaseGrouping = BaseGrouping.Date_Location;
            plan.DailyScheduleSettings.SecondLevelGrouping = SecondLevelGrouping.StageGroup_Division;
            plan.DailyScheduleSettings.DateAboveTable = true;
            plan.DailyScheduleSettings.DateFormat = Properties.Resources.DefaultDailyScheduleTemplate_ConigureSchedule_DateFormat;
            plan.DailyScheduleSettings.HeaderFont = new FontInfo() { Size = "+2" };
            plan.DailyScheduleSettings.SectionHeaderAlign = HAlign.Left;
            plan.DailyScheduleSettings.SpecialTableBottom = true;
            plan.DailyScheduleSettings.SpecialTableBottomTableStyle = new TableStyle();
            plan.DailyScheduleSettings.TableBorderHorizStyle = TsBorderStyle.Single;
            plan.DailyScheduleSettings.TableBorderHorizWidth = 0.1;
            plan.DailyScheduleSettings.TableBorderVertStyle = TsBorderStyle.Single;
            plan.DailyScheduleSettings.TableBorderVertWidth = 0.1;
            plan.DailyScheduleSettings.CellBorderHorizStyle = TsBorderStyle.Single;
            plan.DailyScheduleSettings.CellBorderHorizWidth = 0.1;
            plan.DailyScheduleSettings.CellBorderVertStyle = TsBorderStyle.Single;
            plan.DailyScheduleSettings.CellBorderVertWidth = 0.1;
            plan.DailyScheduleSettings.BaseFont = new FontInfo() { Size = "10", FontFamily = "Arial" };
            // Keeps only cached sections whose ID is greater than zero and stores them as a new
            // list.
            plan.DailyScheduleSettings.Sections = ts_evt.DataCache.GetMasterDataList<ts_DataDailyScheduleSections_C, ts_DataDailyScheduleSections>().Where(n => n.DailyScheduleSectionId > 0).ToList();
            // Takes the first cached template whose report type is ActivityList. If none exists,
            // Template is set to null.
            plan.Template = ts_evt.DataCache.GetMasterDataList<ts_DataTemplate_C, ts_DataTemplate>().FirstOrDefault(n => n.ReportType == tsReportType.ActivityList);
            plan.DailyScheduleSettings.TableHeaderFont = new FontInfo() { Size = "+2", Bold = DefaultBoolean.True };

            // One creator is shared by all five builders. Each CreateColumn call receives the
            // plan, so columns are created in the order of the calls below.
            var creator = new ActivityListCreator();

            // Builds the performance, rehearsal, solo-rehearsal, collective and absence layouts,
            // in that order.
            CreatePerformanceLayout(creator, plan);
            CreateRehearsalLayout(creator, plan);
            CreateSoliRehearsalLayout(creator, plan);
            CreateCollectiveLayout(creator, plan);
            CreateAbsenceTableLayout(creator, plan);
        }

        /// <summary>
        /// Stage, main and leading-team columns are created in that order. All three carry
        /// ColumnFunction.Performance, which marks them as one table's columns.
        /// </summary>
        private void CreatePerformanceLayout(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            CreateStageColumn(creator, ColumnFunction.Performance, plan);
            CreatePerformanceColumn(creator, plan);
            CreateLeadingteamColumn(creator, ColumnFunction.Performance, plan);
        }

        private void CreateRehearsalLayout(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            CreateStageColumn(creator, ColumnFunction.Rehearsal, plan);
            CreateRehearsalColumn(creator, plan);
            CreateLeadingteamColumn(creator, ColumnFunction.Rehearsal, plan);
        }

        private void CreateSoliRehearsalLayout(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            CreateStageColumn(creator, ColumnFunction.SoloRehearsal, plan);
            CreateSoliRehearsalColumn(creator, plan);
            CreateLeadingteamColumn(creator, ColumnFunction.SoloRehearsal, plan);
        }

        /// <summary>
        /// Builds three columns with the same widths as the other tables. Only the middle one
        /// receives contents.
        /// </summary>
        private void CreateCollectiveLayout(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            // The first collective column gets a width and a function but no contents.
            var column = creator.CreateColumn(plan, string.Empty, FirstColumnWidth);
            column.Function = ColumnFunction.Collective;

            column = creator.CreateColumn(plan, string.Empty, SecondColumnWidth);
            // Shows the time range, followed by the literal \t kept by the verbatim string.
            var content = creator.CreateTimesContent(column, ts_TimeFormat.HH_mm___HH_mm);
            content.CharsNotContentAddicted = true;
            content.ContentFormat = @"[Value]\t";

            // The stage name follows the time in italics, unlike the bold stage column of the
            // other tables.
            var content2 = creator.CreateContent(column, "stage.name");
            content2.FontInfo = new FontInfo()
            {
                Italic = DefaultBoolean.True
            };
            column.Function = ColumnFunction.Collective;

            // The third collective column is left empty, like the first one.
            column = creator.CreateColumn(plan, string.Empty, ThirdColumnWidth);
            column.Function = ColumnFunction.Collective;
        }

        private void CreateAbsenceTableLayout(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            // A single column as wide as the three-column tables.
            var column = creator.CreateColumn(plan, string.Empty, FirstColumnWidth + SecondColumnWidth + ThirdColumnWidth);

            // The persStatusList content is rendered through the absence settings built by
            // GetAbsenceSettings.
            var content = creator.CreateContent(column, "persStatusList");
            content.ConverterSettings = GetAbsenceSettings();
            column.Function = ColumnFunction.Absencies;
        }

        /// <summary>
        /// Static because it uses no instance state. It is shared by the performance, rehearsal and
        /// solo-rehearsal layouts, and only the function tag differs between them.
        /// </summary>
        private static void CreateStageColumn(ActivityListCreator creator, ColumnFunction function, ts_DataPlanLayout plan)
        {
            var column = creator.CreateColumn(plan, string.Empty, FirstColumnWidth);
            column.Function = function;

            // Bold stage name with no format string set.
            var content = creator.CreateContent(column, "stage.name");
            content.FontInfo = new FontInfo()
            {
                Bold = DefaultBoolean.True
            };
        }

        /// <summary>
        /// Used for all three activity layouts. The cast settings it attaches come from
        /// GetLeadingteamCastSettings, whose module is Performance whichever function is passed.
        /// </summary>
        private void CreateLeadingteamColumn(ActivityListCreator creator, ColumnFunction function, ts_DataPlanLayout plan)
        {
            var column = creator.CreateColumn(plan, string.Empty, ThirdColumnWidth);
            column.Function = function;

            // Renders the cast filtered to the Leading role categories as names with their time
            // differences.
            var content = creator.CreateContent(column, "cast");
            content.ConverterSettings = GetLeadingteamCastSettings();
            content.ContentFormat = @"[Value]";
        }

        private void CreatePerformanceColumn(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            var column = creator.CreateColumn(plan, string.Empty, SecondColumnWidth);
            column.Function = ColumnFunction.Performance;

            // Time range followed by the literal \t.
            var content = creator.CreateTimesContent(column, ts_TimeFormat.HH_mm___HH_mm);
            content.ContentFormat = @"[Value]\t";
            content.CharsNotContentAddicted = true;

            // No format or font is set for typeLong.
            creator.CreateContent(column, "typeLong");

            // Bold original title closed by the literal \v.
            var content2 = creator.CreateContent(column, "OriginalTitle");
            content2.ContentFormat = @"[Value]\v";
            content2.FontInfo = new FontInfo()
            {
                Bold = DefaultBoolean.True
            };

            var content3 = creator.CreateContent(column, "noteLong");
            content3.ContentFormat = @"[Value]\v";

            // Cast appears twice in this column: first the soloists, ending with "; ", then the
            // collective cast with its own settings.
            var content4 = creator.CreateContent(column, "cast");
            content4.ConverterSettings = GetSoliCastSettings();
            content4.ContentFormat = @"[Value]; ";

            var content5 = creator.CreateContent(column, "cast");
            content5.ConverterSettings = GetCollectiveCastSettings();
            content5.ContentFormat = @"[Value]";

            // Note in italics, with a leading space separating it from the cast.
            var content6 = creator.CreateContent(column, "note");
            content6.ContentFormat = " [Value]";
            content6.FontInfo = new FontInfo()
            {
                Italic = DefaultBoolean.True
            };

            // Indention of the main column, the same as in the rehearsal and solo-rehearsal
            // columns.
            column.Indention = 20;
        }

        private void CreateRehearsalColumn(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            var column = creator.CreateColumn(plan, string.Empty, SecondColumnWidth);
            column.Function = ColumnFunction.Rehearsal;

            // This column holds three times contents. This first one shows the value itself.
            var contentF = creator.CreateTimesContent(column, ts_TimeFormat.HH_mm___HH_mm);
            contentF.ContentFormat = @"[Value]";

            // The format of this second times content has no [Value] placeholder, so it carries
            // only the literal \t.
            var content = creator.CreateTimesContent(column, ts_TimeFormat.HH_mm___HH_mm);
            content.ContentFormat = @"\t";
            content.CharsNotContentAddicted = true;

            // Short activity type with no format string set.
            creator.CreateContent(column, "typeShort");

            // Bold title closed by the literal \n.
            var content2 = creator.CreateContent(column, "title");
            content2.ContentFormat = @"[Value]\n";
            content2.FontInfo = new FontInfo()
            {
                Bold = DefaultBoolean.True
            };

            // Note between \t and \n.
            var content3 = creator.CreateContent(column, "note");
            content3.ContentFormat = @"\t[Value]\n";

            // Soloists grouped by time, using the GroupFormat from GetRehearsalSoliCastSettings.
            var content4 = creator.CreateContent(column, "cast");
            content4.ConverterSettings = GetRehearsalSoliCastSettings();
            content4.ContentFormat = @"[Value]\n";

            // Collective cast in italics, preceded by \t.
            var content5 = creator.CreateContent(column, "cast");
            content5.ConverterSettings = GetCollectiveCastSettings();
            content5.ContentFormat = @"\t[Value]";
            content5.FontInfo = new FontInfo()
            {
                Italic = DefaultBoolean.True
            };

            // The third times content has only the literal \n as its format, with no [Value]
            // placeholder.
            var contentE = creator.CreateTimesContent(column, ts_TimeFormat.HH_mm___HH_mm);
            contentE.ContentFormat = @"\n";

            column.Indention = 20;
        }

        private void CreateSoliRehearsalColumn(ActivityListCreator creator, ts_DataPlanLayout plan)
        {
            var column = creator.CreateColumn(plan, string.Empty, SecondColumnWidth);
            column.Function = ColumnFunction.SoloRehearsal;

            // Time range followed by \t, as in the performance column.
            var content = creator.CreateTimesContent(column, ts_TimeFormat.HH_mm___HH_mm);
            content.ContentFormat = @"[Value]\t";
            content.CharsNotContentAddicted = true;

            creator.CreateContent(column, "typeShort");

            // Bold original title with no trailing separator; the note below starts with \v
            // instead.
            var content2 = creator.CreateContent(column, "OriginalTitle");
            content2.ContentFormat = @"[Value]";
            content2.FontInfo = new FontInfo()
            {
                Bold = DefaultBoolean.True
            };

            var content3 = creator.CreateContent(column, "note");
            content3.ContentFormat = @"\v[Value]";

            // Soloists with their times and roles. Each cast block is preceded by \n\t and closed
            // by "; ".
            var content4 = creator.CreateContent(column, "cast");
            content4.ConverterSettings = GetSoliRehearsalSoliCastSettings();
            content4.ContentFormat = @"\n\t[Value]; ";

            column.Indention = 20;
        }

        /// <summary>
        /// Absence list: people with status absent, shown as short
        /// first name, last name and times, separated by ", ".
        /// </summary>
        private string GetAbsenceSettings()
        {
            // Includes both collectives and persons.
            var settings = new PersStatusListConverterFieldSettings
            {
                XmlSettings =
                {
                    CollectiveOrPersonFilter = CollectivesOrPersonsFilter.Both
                }
            };

            // The status filter holds only eStatusStatus.absent.
            settings.XmlSettings.Status = new CollectionWithFunctions<eStatusStatus>
            {
                eStatusStatus.absent
            };
            settings.Seperator = ", ";
            settings.ListSettings = new System.Collections.Generic.List<ConverterFieldContentSetting>()
            {
                new ConverterFieldContentSetting()
                {
                    // Order fixes the sequence of the parts: first name, last name, then times.
                    Order = 1,
                    OutputFormat = "[value] ",
                    OutputPath = "person.firstNameShort"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 2,
                    OutputFormat = "[value]",
                    OutputPath = "person.lastname"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 3,
                    OutputFormat = " [value]",
                    OutputPath = "times"
                }
            };

            // Serialized as PersStatusListConverterFieldSettings. The returned string is assigned
            // to the absence content.
            return m_converterFieldSettingsSerializerService.GetSettingsString(settings, typeof(PersStatusListConverterFieldSettings));
        }

        /// <summary>
        /// Each soloist is written as times, first name, last name and role. For example, times
        /// "10:00", first name "P.", last name "Q" and role "R" give "10:00: P. Q - R". Entries are
        /// separated by the literal \n kept by the verbatim string.
        /// </summary>
        private string GetSoliRehearsalSoliCastSettings()
        {
            var settingssoli = new CastConverterFieldSetting();
            settingssoli.XmlSetting.RoleGroups = GetRoleGroups(RoleTypeCategory.Solist);
            // Sorted by start time and filtered to both sexes. OnlyCoach is set to false here.
            settingssoli.XmlSetting.Sortings = new CollectionWithFunctions<Sort> { Sort.StartTime };
            settingssoli.XmlSetting.SexFilter = Sex.Both;
            settingssoli.XmlSetting.Modul = ts_Module.Performance;
            settingssoli.XmlSetting.OnlyCoach = false;
            settingssoli.Seperator = @"\n";
            settingssoli.ListSettings = new System.Collections.Generic.List<ConverterFieldContentSetting>()
            {
                new ConverterFieldContentSetting()
                {
                    Order = 1,
                    OutputFormat = "[Value]: ",
                    OutputPath = "times"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 2,
                    OutputFormat = "[Value] ",
                    OutputPath = "person.firstNameShort"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 3,
                    OutputFormat = "[Value]",
                    OutputPath = "person.lastName"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 4,
                    OutputFormat = " - [Value]",
                    OutputPath = "role.name"
                }
            };

            return m_converterFieldSettingsSerializerService.GetSettingsString(settingssoli, typeof(CastConverterFieldSetting));
        }

        /// <summary>
        /// Groups the soloists by time. Persons within a group are joined with ", ", and groups are
        /// joined with the literal \n. Each group is rendered through GroupFormat, which is passed
        /// on as written.
        /// </summary>
        private string GetRehearsalSoliCastSettings()
        {
            var setting = new CastConverterFieldSetting();
            setting.XmlSetting.RoleGroups = GetRoleGroups(RoleTypeCategory.Solist);
            setting.XmlSetting.Grouping = CastGrouping.Time;
            setting.XmlSetting.GroupSeperator = @"\n";
            setting.XmlSetting.GroupFormat = @"[times]\t[instructions§f_ ][isInAddition§Format_dz.|f.§f_ ][cast]";
            // Within each group, persons are sorted by instrument. The module is Rehearsal, unlike
            // the other cast settings.
            setting.XmlSetting.Sortings = new CollectionWithFunctions<Sort> { Sort.Instruments };
            setting.XmlSetting.Modul = ts_Module.Rehearsal;
            setting.Seperator = ", ";
            setting.ListSettings = new System.Collections.Generic.List<ConverterFieldContentSetting>()
            {
                new ConverterFieldContentSetting()
                {
                    // Each person is written as short first name, last name and the DiffSectionEnd
                    // part.
                    Order = 1,
                    OutputFormat = "[Value] ",
                    OutputPath = "person.firstNameShort"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 2,
                    OutputFormat = "[Value]",
                    OutputPath = "person.lastname"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 3,
                    OutputFormat = " bis [Value]",
                    OutputPath = "DiffSectionEnd",
                    XmlSetting = ts_Serialization.SerializeToXmlString(new DynamicDateTimeConverterFieldSetting
                    {
                        XmlSetting =
                        {
                            DateTimeFormat = "HH:mm"
                        }
                    })
                }
            };

            return m_converterFieldSettingsSerializerService.GetSettingsString(setting, typeof(CastConverterFieldSetting));
        }

        /// <summary>
        /// Leading team: names followed by DiffTimes, sorted by start time first and instrument
        /// second, and joined with ", ".
        /// </summary>
        private string GetLeadingteamCastSettings()
        {
            var settings = new CastConverterFieldSetting();
            settings.XmlSetting.RoleGroups = GetRoleGroups(RoleTypeCategory.Leading);
            settings.XmlSetting.Sortings = new CollectionWithFunctions<Sort> { Sort.StartTime, Sort.Instruments };
            settings.XmlSetting.SexFilter = Sex.Both;
            settings.XmlSetting.Modul = ts_Module.Performance;
            settings.Seperator = ", ";
            settings.ListSettings = new System.Collections.Generic.List<ConverterFieldContentSetting>()
            {
                new ConverterFieldContentSetting()
                {
                    // With first name "P.", last name "Q" and DiffTimes "T", the parts give "P. Q
                    // T".
                    Order = 1,
                    OutputFormat = "[Value] ",
                    OutputPath = "person.firstNameShort"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 2,
                    OutputFormat = "[Value]",
                    OutputPath = "person.lastName"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 3,
                    OutputFormat = " [Value]",
                    OutputPath = "DiffTimes"
                }
            };          

            return m_converterFieldSettingsSerializerService.GetSettingsString(settings, typeof(CastConverterFieldSetting));
        }

        /// <summary>
        /// Reads every cached role type category, keeps those whose category equals any of the
        /// given values, and returns their IDs. If nothing matches, the collection is empty. The
        /// cache is read on every call.
        /// </summary>
        private CollectionWithFunctions<int> GetRoleGroups(params RoleTypeCategory[] cat)
        {
            var group = new CollectionWithFunctions<int>();
            // The IDs are collected with ToList before AddRange copies them into the new
            // collection.
            group.AddRange(ts_evt.DataCache.GetMasterDataList<ts_DataRoleTypeCategory_C, ts_DataRoleTypeCategory>().Where(n => n.RoleTypeCategory.EqualsAny(cat)).Select(n => n.RoleTypeCategoryId).ToList());
            return group;
        }

        /// <summary>
        /// Soloists for the performance column: short first name and last name, sorted by
        /// instrument and joined with ", ".
        /// </summary>
        private string GetSoliCastSettings()
        {
            var settings = new CastConverterFieldSetting();
            settings.XmlSetting.RoleGroups = GetRoleGroups(RoleTypeCategory.Solist);
            settings.XmlSetting.Sortings = new CollectionWithFunctions<Sort> { Sort.Instruments };
            settings.XmlSetting.Modul = ts_Module.Performance;
            settings.Seperator = ", ";
            settings.ListSettings = new System.Collections.Generic.List<ConverterFieldContentSetting>()
            {
                new ConverterFieldContentSetting()
                {
                    Order = 1,
                    OutputFormat = "[Value] ",
                    OutputPath = "person.firstNameShort"
                },
                new ConverterFieldContentSetting()
                {
                    Order = 2,
                    OutputFormat = "[Value]",
                    OutputPath = "person.lastName"
                },
            };            

            // Serialized as CastConverterFieldSetting, like the other cast settings.
            return m_converterFieldSettingsSerializerService.GetSettingsString(settings, typeof(CastConverterFieldSetting));
        }
    }
}
