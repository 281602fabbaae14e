using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// with each change of AlternateRadio the SQL-Trigger will write a new entry in this table
/// </summary>
public class BasicCastHistory
{
    /// <summary>
    /// the id of this (primary key)
    /// </summary>
    public int BasicCastHistoryId { get; set; }

    /// <summary>
    /// role id
    /// </summary>
    public int RoleId { get; set; }

    /// <summary>
    /// Nullable, so a change can be recorded without a season.
    /// </summary>
    public int? SeasonId { get; set; }

    public int? BasicCastId { get; set; }

    /// <summary>
    /// old person id
    /// </summary>
    public int? PersonOldId { get; set; }

    /// <summary>
    /// new person id
    /// </summary>
    public int? PersonNewId { get; set; }

    /// <summary>
    /// SMALLINT value to determine the change mode (e.g. 1 - considered change, 2 - this/next, 3 - until end, 4 - from beginning, 5 - from/until ChangeMode1, 6 - changed data)
    /// </summary>
    public byte ChangeMode { get; set; }

    /// <summary>
    /// comma seperated text to describe the change
    /// </summary>
    public string? ChangeText { get; set; }

    /// <summary>
    /// byte and short position fields; they identify which slot within the role changed.
    /// </summary>
    public byte UnderstudyPos { get; set; }

    public short PosInRole { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    /// <summary>
    /// Optional date range of the change; either end may be open.
    /// </summary>
    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    /// <summary>
    /// Old and new person are both optional, so the history can record adding or removing a holder
    /// as well as swapping one.
    /// </summary>
    public virtual Person? PersonNew { get; set; }

    public virtual Person? PersonOld { get; set; }

    public virtual Role Role { get; set; } = null!;

    public virtual Season? Season { get; set; }
}
