using System.Drawing;
using Jalbeno.Framework;
using Jalbeno.Framework.Conditions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses
{
    /// <summary>A category (row) of a department's daily notes (table DayNoteCategories).</summary>
    [ts_Table("DayNoteCategoryId", "DayNoteCategories", "DayNoteCategory")]
    public class ts_DataDayNoteCategory : ts_DataBase
    {
        /// <summary>Who may write notes of the category (DayNoteCategories.PermissionStatus): its department, or every user.</summary>
        public enum DayNotePermissionStatusType : byte
        {
            Department = 0,
            User = 1
        }

        public int DayNoteCategoryId => Get<int>("DayNoteCategoryId");
        public int DepartmentId { get => Get<int>("DepartmentId"); set => Set("DepartmentId", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public short Sort { get => Get<short>("Sort"); set => Set("Sort", value); }
        public DayNotePermissionStatusType PermissionStatus { get => Get<DayNotePermissionStatusType>("PermissionStatus"); set => Set("PermissionStatus", (byte)value); }
        public Perso.ts_DataDepartment Department => Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<Perso.ts_DataDepartment_C, Perso.ts_DataDepartment>(DepartmentId);
        public bool IssueOnRosterPrint { get => Get<bool>("IssueOnRosterPrint"); set => Set("IssueOnRosterPrint", value); }
        /// <summary>The height of the category's row on printed rosters (0: as its content needs).</summary>
        public int RowHigh { get => Get<byte?>("RowHigh") ?? 0; set => Set("RowHigh", (byte)value); }

        public string DefaultContentFontFormatXml { get => Get<string>("DefaultContentFontFormatXml"); set => Set("DefaultContentFontFormatXml", value); }
        /// <summary>The font and colours the category's notes are written with (DefaultContentFontFormatXml; plain when unset).</summary>
        public FontFormat DefaultContentFontFormat =>
            !string.IsNullOrEmpty(DefaultContentFontFormatXml) && ts_Serialization.TryDeserializeFromXmlString(typeof(FontFormat), DefaultContentFontFormatXml, out var format)
                ? (FontFormat)format : new FontFormat { Font = new FontInfo() };
        /// <summary>The back colour of the category's note cells (empty: none).</summary>
        public Color BackColor => DefaultContentFontFormat.BackColor ?? Color.Empty;

        public override string ToString() => Name;
    }
}
