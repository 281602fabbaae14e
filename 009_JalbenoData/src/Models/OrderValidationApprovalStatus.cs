/*
 * Ties an OrderApprovalStatusId to an OrderValidationTypeId at a sort position. It also holds an
 * optional mailing list id, flags for printing, creating a number and notifying the creator, and
 * the cancel settings.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class OrderValidationApprovalStatus
{
    public int OrderValidationApprovalStatusId { get; set; }

    public int OrderApprovalStatusId { get; set; }

    public int? MailingListId { get; set; }

    public int Sort { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public bool IsPrintable { get; set; }

    public bool CreateNumber { get; set; }

    public bool NotifyCreator { get; set; }

    /// <summary>
    /// May be null. The CancelOrderStatus navigation, typed as OrderApprovalStatus, is nullable to
    /// match.
    /// </summary>
    public int? CancelOrderStatusId { get; set; }

    public int CancelBehavior { get; set; }

    public bool CanEditCanceledMetaData { get; set; }

    public int OrderValidationTypeId { get; set; }

    public string? ChangeRulesSettingXml { get; set; }

    public virtual OrderApprovalStatus? CancelOrderStatus { get; set; }
}
