/*
 * Ties a PersContractValidationType, at a sort position, to a contract approval status and a
 * UserGroupId. It also holds an optional mailing list, an optional attachment document type, and
 * flags for CanChangeContractData and NotifyContractCreator.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class PersContractValidationStatus
{
    public int PersContractValidationStatusId { get; set; }

    public int PersContractValidationTypeId { get; set; }

    public int Sort { get; set; }

    public int PersContractStatusId { get; set; }

    public int UserGroupId { get; set; }

    public int? MailingListId { get; set; }

    public bool CanChangeContractData { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public int? AttachmentDocumentType { get; set; }

    public bool NotifyContractCreator { get; set; }

    public virtual MailingList? MailingList { get; set; }

    public virtual ContractApprovalStatus PersContractStatus { get; set; } = null!;

    public virtual PersContractValidationType PersContractValidationType { get; set; } = null!;

    /// <summary>
    /// Typed as User, not as a group class, and paired with the non-nullable UserGroupId. Like the
    /// other required navigations here, it starts as null!.
    /// </summary>
    public virtual User UserGroup { get; set; } = null!;
}
