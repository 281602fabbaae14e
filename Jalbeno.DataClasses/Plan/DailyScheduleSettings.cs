/*
 * Holds the settings of a daily schedule as plain properties, most of them with defaults set in
 * their initializers. Sections are stored as a list of keys, SectionIds, which the XML serializer
 * writes. The Sections property is ignored by the serializer and resolves those keys through the
 * data cache each time it is read. Filters are lists of strings, and each font starts as a new
 * FontInfo object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The settings of a daily schedule: its sections, grouping, filters (tree node names), fonts, table borders
    /// and the optional tables above and below.
    /// </summary>
    public class DailyScheduleSettings
    {
        /// <summary>The sections printed, in order; stored by their keys.</summary>
        [XmlIgnore]
        public List<ts_DataDailyScheduleSections> Sections
        {
            // Each read builds a new list: keys are looked up in order and any that yield null are
            // dropped. Editing the returned list therefore changes nothing, so assign the property
            // to store a change. Example: SectionIds 3, 7, 9 with 7 unresolved gives the sections
            // for 3 and 9.
            get => SectionIds.Select(id => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDailyScheduleSections_C, ts_DataDailyScheduleSections>(id)).Where(n => n != null).ToList();
            // Assigning null stores an empty key list, so this setter never leaves SectionIds
            // null; a section given twice keeps both keys.
            set => SectionIds = value?.Select(n => n.DailyScheduleSectionId).ToList() ?? new List<int>();
        }
        /// <summary>
        /// Sections reads this list without a null check, so it must not be null when Sections is
        /// read.
        /// </summary>
        public List<int> SectionIds { get; set; } = new List<int>();
        public BaseGrouping BaseGrouping { get; set; }
        public SecondLevelGrouping SecondLevelGrouping { get; set; }
        public bool UseSecondLevelGroupingRehearsal { get; set; }
        public SecondLevelGrouping SecondLevelGroupingRehearsal { get; set; }
        public bool UseSecondLevelGroupingSoliRehearsal { get; set; }
        public SecondLevelGrouping SecondLevelGroupingSoliRehearsal { get; set; }
        public bool IsAlphabetical { get; set; }
        public bool WithCanceled { get; set; }

        /// <summary>
        /// Unlike SectionIds, these filters store names rather than keys, and each starts as an
        /// empty list.
        /// </summary>
        public List<string> ActivityTypes { get; set; } = new List<string>();
        public List<string> NotLinkedActivityCategories { get; set; } = new List<string>();
        public List<string> Stages { get; set; } = new List<string>();
        public List<string> Genres { get; set; } = new List<string>();
        public List<string> OwnerGroups { get; set; } = new List<string>();
        public List<string> OwnerGroupsPersons { get; set; } = new List<string>();
        public List<string> OwnerGroupsRoles { get; set; } = new List<string>();

        /// <summary>
        /// Each font gets its own FontInfo instance, so changing one leaves the others as they are.
        /// </summary>
        public FontInfo BaseFont { get; set; } = new FontInfo();
        public FontInfo HeaderFont { get; set; } = new FontInfo();
        public FontInfo TableHeaderFont { get; set; } = new FontInfo();
        public FontInfo PersStatusFont { get; set; } = new FontInfo();
        public HAlign SectionHeaderAlign { get; set; }
        public bool DateAboveTable { get; set; }
        public string DateFormat { get; set; }
        /// <summary>The persons' absences of the day, in the header or listed by the settings of the "persStatusList" field (XML).</summary>
        public bool ShowPersStatusInHeader { get; set; }
        public string PersStatusSettings { get; set; }

        /// <summary>
        /// Table borders, cell borders and the group border are five separate style and width
        /// pairs, each starting as a single line of TsBorder.DefaultWidth.
        /// </summary>
        public TsBorder.TsBorderStyle TableBorderHorizStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double TableBorderHorizWidth { get; set; } = TsBorder.DefaultWidth;
        public TsBorder.TsBorderStyle TableBorderVertStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double TableBorderVertWidth { get; set; } = TsBorder.DefaultWidth;
        public TsBorder.TsBorderStyle CellBorderHorizStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double CellBorderHorizWidth { get; set; } = TsBorder.DefaultWidth;
        public TsBorder.TsBorderStyle CellBorderVertStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double CellBorderVertWidth { get; set; } = TsBorder.DefaultWidth;
        public TsBorder.TsBorderStyle GroupBorderStyle { get; set; } = TsBorder.TsBorderStyle.Single;
        public double GroupBorderWidth { get; set; } = TsBorder.DefaultWidth;
        public TsPageMargins CellMargins { get; set; } = new TsPageMargins { Top = -1, Bottom = -1, Left = -1, Right = -1 };

        public bool SpecialTableTop { get; set; }
        public bool SpecialTableBottom { get; set; }
        /// <summary>
        /// Only the bottom special table carries its own TableStyle; for the top one this class
        /// stores only the switch above.
        /// </summary>
        public TableStyle SpecialTableBottomTableStyle { get; set; } = new TableStyle();
        /// <summary>Where the generated schedule is stored.</summary>
        public string TargetPath { get; set; }
    }
}
