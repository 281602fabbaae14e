using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Audit copy of an activity row plus the Xh* audit columns; it declares no navigations, so history
/// rows stay plain values.
/// </summary>
public class ActivityHistory
{
    public int ProductionId { get; set; }

    public DateOnly Date { get; set; }

    public TimeOnly StartTime { get; set; }

    public TimeOnly EndTime { get; set; }

    public int LocationId { get; set; }

    public int ActivityTypeId { get; set; }

    public string? ArtisticNote { get; set; }

    /// <summary>
    /// column to follow the relationship to tblActivityStatus and its ActivityStatusName column.
    /// this column replaces the former columns IsConfirmed, IsDateTimeOpen, IsBooked, IsLocationOpen, IsCasting, IsFinished, IsMoved and IsCanceled. These former columns were 'dis-used' (or filled with a dummy value) and deleted from date 08-07-2008
    /// </summary>
    public short ActivityStatusId { get; set; }

    /// <summary>
    /// No identifier of its own is declared here; the history row is located through ActivityId
    /// together with the audit columns.
    /// </summary>
    public int ActivityId { get; set; }

    /// <summary>
    /// Referenced by the TsAudit and TsEvent datamodel types.
    /// The audit table SHOULD hold the SQL-login in its XhwinUser column.
    /// The event table contains the AspNetUser user name in XhwinUser column. See TICKET 12964
    /// </summary>
    public string? XhwinUser { get; set; }

    /// <summary>
    /// Referenced by the TsAudit datamodel type.
    /// </summary>
    public byte Xhmode { get; set; }

    /// <summary>
    /// Referenced by the TsAudit datamodel type.
    /// </summary>
    public string? Xhdetails { get; set; }

    /// <summary>
    /// Referenced by the TsAudit and TsEvent datamodel types.
    /// </summary>
    public string? Xhbem { get; set; }

    /// <summary>
    /// Referenced by the TsAudit and TsEvent datamodel types.
    /// </summary>
    public bool Xhrelevant { get; set; }

    /// <summary>
    /// Referenced by the TsAudit and TsEvent datamodel types.
    /// </summary>
    public int Xhid { get; set; }

    /// <summary>
    /// Referenced by the TsAudit and TsEvent datamodel types.
    /// </summary>
    public string? Xhinfo { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int? Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int? Uc { get; set; }

    /// <summary>
    /// Non-nullable, so every history entry records a variant even where the activity has only one.
    /// </summary>
    public int VariantId { get; set; }

    /// <summary>
    /// defines if this activity should be relevant or not (for hiding something)
    /// </summary>
    public bool IsSecret { get; set; }

    /// <summary>
    /// if this id equals -1, than it's set to a trigger method to tblActivityOrCostUnitOwnerGroupRelation
    /// </summary>
    public int ProductionOwnerGroupId { get; set; }
}
