using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The note of a category on a day (table DayNotes).</summary>
    [ts_Table("DayNoteId", "DayNotes", "DayNote")]
    public class ts_DataDayNote : ts_DataBase
    {
        public int DayNoteId => Get<int>("DayNoteId");
        public int DayNoteCategoryId { get => Get<int>("DayNoteCategoryId"); set => Set("DayNoteCategoryId", value); }
        public DateTime Date { get => Get<DateTime>("Date"); set => Set("Date", value.Date); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>The day of the note.</summary>
        public DateTime Day { get => Date; set => Date = value; }
        private ts_DataDayNoteCategory m_category;
        public ts_DataDayNoteCategory Category
        {
            get => m_category != null && m_category.DayNoteCategoryId == DayNoteCategoryId ? m_category
                : m_category = Global.ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataDayNoteCategory_C, ts_DataDayNoteCategory>(DayNoteCategoryId);
            set { m_category = value; DayNoteCategoryId = value?.DayNoteCategoryId ?? 0; }
        }

        /// <summary>The font and colours the note is written with: those of its category.</summary>
        public Jalbeno.Framework.Conditions.FontFormat EffectiveFontFormat => Category.DefaultContentFontFormat;

        public override string ToString() => Note;
    }
}
