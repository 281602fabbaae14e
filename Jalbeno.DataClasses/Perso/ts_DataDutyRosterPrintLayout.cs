/*
 * Stores a named duty-roster print layout whose settings live as XML in the LayoutSettings column.
 * Settings deserializes that XML on first read and keeps the object in m_settings. Its setter
 * replaces the cached object and writes freshly serialized XML back to the column. Editing
 * properties of the returned object never touches the column, so callers assign Settings again to
 * persist edits. The nested settings class is the serialized shape: plain values, ids and ARGB
 * numbers are stored, while fonts, Color values, the template and the role-type set are XmlIgnore
 * members rebuilt from those or from defaults.
 */
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>A print layout of duty rosters (table DutyRosterPrintLayouts): its name and the layout settings stored as XML.</summary>
    [ts_Table("DutyRosterPrintLayoutId", "DutyRosterPrintLayouts", "DutyRosterPrintLayout")]
    public class ts_DataDutyRosterPrintLayout : ts_DataBase
    {
        public int DutyRosterPrintLayoutId => Get<int>("DutyRosterPrintLayoutId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }

        /// <summary>
        /// Cache of the deserialized settings, filled by the first Settings read or by the setter;
        /// only the setter replaces it.
        /// </summary>
        private RosterPrintLayoutSettings m_settings;
        /// <summary>The layout settings (defaults when none are stored).</summary>
        public RosterPrintLayoutSettings Settings
        {
            // The column is read once. A null or empty string, or a null deserializer result,
            // falls back through ?? to a new default settings object. That object is cached but
            // not written to the column until Settings is assigned, so the getter never returns
            // null.
            get => m_settings ??= (string.IsNullOrEmpty(Get<string>("LayoutSettings")) ? null
                : ts_Serialization.DeserializeFromXmlString<RosterPrintLayoutSettings>(Get<string>("LayoutSettings"))) ?? new RosterPrintLayoutSettings();
            // Assigning null stores null in the column and clears the cache, so the next read
            // yields fresh defaults. Otherwise the given object becomes the cached instance and
            // its current state is serialized.
            set { m_settings = value; Set("LayoutSettings", value == null ? null : ts_Serialization.SerializeToXmlString(typeof(RosterPrintLayoutSettings), value)); }
        }

        /// <summary>The format of the file name of a roster printed with the layout (fields of the roster document's file name converter).</summary>
        public string FileNameFormat => Settings.FileNameFormat;
        /// <summary>The file name of a printed roster when its layout gives none.</summary>
        public const string DefaultFileNameFormat = "Dienstplan";
        /// <summary>
        /// These forwarding properties can read Settings directly because it never returns null;
        /// they show the cached object, including edits not yet saved.
        /// </summary>
        public bool HeaderAsHeader => Settings.HeaderAsHeader;
        public bool MultiSection => Settings.MultiSection;

        /// <summary>
        /// The display text is the name, which is null for a row without one.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// How a roster is printed with the layout: the period (a week or a month), the rows and columns of a day, the
        /// texts, colours, fonts and lines, the activity rows and the sum columns. Fonts are not stored: they are the
        /// report defaults; colours are stored as ARGB values.
        /// </summary>
        public class RosterPrintLayoutSettings
        {
            /// <summary>
            /// Null by default; the outer class's DefaultFileNameFormat constant is the name given
            /// for layouts without one.
            /// </summary>
            public string FileNameFormat { get; set; }

            // the period and the page
            public bool IsMonthPeriod { get; set; }
            public bool MultiSection { get; set; }
            public bool HeaderAsHeader { get; set; }
            /// <summary>
            /// XmlSerializer builds objects through the parameterless constructor. So these
            /// initializers (landscape A4, margins of 10) also apply to any element missing from
            /// stored XML.
            /// </summary>
            public bool IsLandscape { get; set; } = true;
            public System.Drawing.Printing.PaperKind PaperKind { get; set; } = System.Drawing.Printing.PaperKind.A4;
            public double MarginTop { get; set; } = 10;
            public double MarginBottom { get; set; } = 10;
            public double MarginLeft { get; set; } = 10;
            public double MarginRight { get; set; } = 10;
            public string DefaultPrinter { get; set; }
            public int? TemplateId { get; set; }
            /// <summary>
            /// Not serialized: resolved from TemplateId through the data cache on each read, and
            /// null when no id is set.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public Plan.ts_DataTemplate Template => TemplateId is int id ? Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Plan.ts_DataTemplate_C, Plan.ts_DataTemplate>(id) : null;
            public string HeaderText { get; set; }
            public string TextLeft { get; set; }
            public string TextCenter { get; set; }
            public string TextRight { get; set; }
            /// <summary>
            /// Composite format with {0}: by its custom specifiers, abbreviated weekday name, then
            /// two-digit day and month each followed by a dot. The weekday name follows the
            /// formatting culture.
            /// </summary>
            public string HeaderDateFormat { get; set; } = "{0:ddd dd.MM.}";
            public double DateHeaderRowHeight { get; set; }
            public bool PrintTableFooterRepeatedly { get; set; }

            // the rows and columns of the persons and days
            public bool DoNotIssueDuties { get; set; }
            public bool HideEmptyContractsRows { get; set; }
            public RosterPrintNameFormat NameFormat { get; set; }
            /// <summary>
            /// Counts per day and per employee start at 1, the smallest layout. ColumnWidthName
            /// starts at 35, while the other widths and row heights start at 0.
            /// </summary>
            public int ColDay { get; set; } = 1;
            public int ColsPerDay { get; set; } = 1;
            public int ShiftCols { get; set; } = 1;
            public int ShiftRows { get; set; } = 1;
            public int RowsPerEmployee { get; set; } = 1;
            public bool ShiftsInRows { get; set; }
            public bool SwapNoteAndShift { get; set; }
            public bool KeepWorkcellsTogether { get; set; }
            public bool PrintWorkCellCaption { get; set; }
            public double RowHeight1 { get; set; }
            public double RowHeight2 { get; set; }
            public double ColumnWidthName { get; set; } = 35;
            public double ColumnWidthShift { get; set; }
            public double ColumnWidthNote { get; set; }
            public double ColumnWidthWorkingTime { get; set; }
            /// <summary>
            /// Each settings instance gets its own table layout object, so settings objects never
            /// share one.
            /// </summary>
            public RosterTableLayoutSettings TableLayoutSettings { get; set; } = new RosterTableLayoutSettings();

            // the texts of a shift
            public string Shift1Format { get; set; }
            public string Shift2Format { get; set; }
            public string Note1Format { get; set; }
            public string Note2Format { get; set; }
            public string SeparatorSplit { get; set; } = "/";
            public string NoteSeparator { get; set; } = "/";
            public Jalbeno.Framework.Tools.ts_TimeFormat TimeFormat { get; set; }
            public Jalbeno.Framework.Enums.HAlign ShiftAligement { get; set; }
            public Jalbeno.Framework.Enums.HAlign NoteAlignment { get; set; }
            public bool AutoShiftAlignment { get; set; }
            public bool UseShiftName { get; set; }
            public bool IsOnlyShiftOneNoteVisible { get; set; }
            public PrintWorkingGroupTask PrintWorkingGroupTask { get; set; }
            /// <summary>
            /// Stored role type ids. WorkgroupHashSet builds a new set from the data cache on every
            /// read and treats a null list as empty.
            /// </summary>
            public System.Collections.Generic.List<int> WorkgroupIds { get; set; } = new System.Collections.Generic.List<int>();
            /// <summary>The working groups (role types) whose tasks are printed.</summary>
            [System.Xml.Serialization.XmlIgnore]
            public System.Collections.Generic.HashSet<Dispo.ts_DataRoleType> WorkgroupHashSet
                => new System.Collections.Generic.HashSet<Dispo.ts_DataRoleType>(Global.ts_evt.DataCache.GetDataByPrimaryKeys<Dispo.ts_DataRoleType_C, Dispo.ts_DataRoleType>(WorkgroupIds ?? new System.Collections.Generic.List<int>()));

            // colours
            public bool PrintWithoutColors { get; set; }
            public bool UseNoteColors { get; set; }
            /// <summary>
            /// Colours are stored as ARGB integers. 0 maps to Color.Empty and any other value goes
            /// through Color.FromArgb, so 0xFF0000FF gives opaque blue.
            /// </summary>
            public int NotesFontColorArgb { get; set; }
            [System.Xml.Serialization.XmlIgnore]
            public System.Drawing.Color NotesFontColor => NotesFontColorArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(NotesFontColorArgb);
            public int ForeColorHolidayArgb { get; set; }
            [System.Xml.Serialization.XmlIgnore]
            public System.Drawing.Color ForeColorHoliday => ForeColorHolidayArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(ForeColorHolidayArgb);
            public bool MarkRosterChanges { get; set; }
            /// <summary>
            /// Not serialized, so every settings object, including one read from XML, starts with
            /// the Bisque and Red pair unless code sets it.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public Jalbeno.Framework.BackAndForeColor RosterChangColors { get; set; } = new Jalbeno.Framework.BackAndForeColor(System.Drawing.Color.Bisque, System.Drawing.Color.Red);
            public System.Collections.Generic.List<TimeRangeColorRule> TimeRangeColorRules { get; set; } = new System.Collections.Generic.List<TimeRangeColorRule>();

            // fonts
            public string FontFamilyName { get; set; } = "Arial";
            /// <summary>
            /// FontFamilyName above is the one font value serialized. These Font properties start
            /// from DefaultReportFonts values: the table font for body text and header fonts for
            /// sums, dates, section headers and header text.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontName { get; set; } = Global.DefaultReportFonts.DefaultTableFont;
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontAZ { get; set; } = Global.DefaultReportFonts.DefaultTableFont;
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontZeiten { get; set; } = Global.DefaultReportFonts.DefaultTableFont;
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontNotes { get; set; } = Global.DefaultReportFonts.DefaultTableFont;
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontSumme { get; set; } = Global.DefaultReportFonts.DefaultTableHeaderFont;
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontDatum { get; set; } = Global.DefaultReportFonts.DefaultTableHeaderFont;
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontSectionHeaders { get; set; } = Global.DefaultReportFonts.DefaultTableHeaderFont;
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontDailyNotes { get; set; } = Global.DefaultReportFonts.DefaultTableFont;
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontOfActivities { get; set; } = Global.DefaultReportFonts.DefaultTableFont;
            [System.Xml.Serialization.XmlIgnore] public System.Drawing.Font FontOfHeaderText { get; set; } = Global.DefaultReportFonts.DefaultHeaderFont;

            // the activity rows and the sums
            public bool PrintActivities { get; set; }
            public bool PrintActivitiesColored { get; set; }
            public bool PrintActivitiesByProductionColor { get; set; }
            public bool TurnDispoHorizontal { get; set; }
            public bool ShrinkActivityFontSize { get; set; }
            public bool ShowDemandInHeader { get; set; }
            public double ActivityScheduleRowHeight { get; set; }
            public ActivityPrintFormatType HeaderActivityFormatType { get; set; }
            public string HeaderActivityFormat { get; set; }
            public bool PrintAttendanceSum { get; set; }
            public bool PrintHolidayBalanceDates { get; set; }
            public bool PrintNumberOfFreeDays { get; set; }
            /// <summary>
            /// Sum column settings as stored. RosterPrintColumnSettingsFiltered returns a new list
            /// on each read, treats a null list as empty and drops entries whose
            /// FormulaConfiguration is null, so three stored columns with one missing configuration
            /// give two.
            /// </summary>
            public System.Collections.Generic.List<RosterPrintColumnSetting> RosterPrintColumnSettings { get; set; } = new System.Collections.Generic.List<RosterPrintColumnSetting>();
            /// <summary>The sum columns whose formula configuration still exists.</summary>
            [System.Xml.Serialization.XmlIgnore]
            public System.Collections.Generic.IList<RosterPrintColumnSetting> RosterPrintColumnSettingsFiltered
                => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(RosterPrintColumnSettings ?? new System.Collections.Generic.List<RosterPrintColumnSetting>(), n => n.FormulaConfiguration != null));
        }
    }
}
