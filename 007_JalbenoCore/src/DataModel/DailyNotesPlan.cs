/*
 * Stores day notes in a grid whose rows are categories and whose columns are the days of the given
 * period. Notes are read or written either by an explicit day and category or by the note's own
 * Category and Day. Both emptiness checks treat a null entry and a note with empty Note text the
 * same, as no note.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.DataModel;

/// <summary>
///     Erkennungsbeschreibung von DailyNotesPlan.
/// </summary>
public class DailyNotesPlan
{
    private readonly Zeitplan<ts_DataDayNoteCategory, ts_DataDayNote> m_data;

    public DailyNotesPlan(Zeitraum period, ICollection<ts_DataDayNoteCategory> categories)
    {
        m_data = new Zeitplan<ts_DataDayNoteCategory, ts_DataDayNote>(period, categories);
    }

    public ICollection<ts_DataDayNoteCategory> Categories => m_data.RowKeys;

    [CanBeNull]
    public ts_DataDayNote GetNote(DateTime day, ts_DataDayNoteCategory category)
    {
        return m_data[category, day];
    }

    public void SetNote(DateTime day, ts_DataDayNoteCategory category, ts_DataDayNote note)
    {
        m_data[category, day] = note;
    }

    public bool HasNotesForCategory(ts_DataDayNoteCategory category)
    {
        var row = m_data.GetRow(category);
        // Walks the category's row by column index and returns at the first note with non-empty
        // text.
        for (var i = 0; i < row.NumColumns; i++)
        {
            var value = row.GetDataByIndex(i);
            if (value != null && !string.IsNullOrEmpty(value.Note))
            {
                return true;
            }
        }

        return false;
    }

    public void AddNote(ts_DataDayNote note)
    {
        // Keys come from the note itself, so this overwrites any note already stored for that
        // category and day, just as SetNote does.
        m_data[note.Category, note.Day] = note;
    }

    public bool HasData()
    {
        foreach (var row in m_data.Rows)
        {
            foreach (var day in row)
            {
                if (day != null && !string.IsNullOrEmpty(day.Note))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
