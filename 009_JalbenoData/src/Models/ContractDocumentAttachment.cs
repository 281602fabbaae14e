/*
 * Links one attachment to one contract document with an optional note, through
 * IHasAttachmentAndAttachmentId. The ContractDocument navigation has type ContractConfirmation and
 * pairs with ContractDocumentId.
 */
using System;


using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public class ContractDocumentAttachment : IHasAttachmentAndAttachmentId
{
    public int ContractDocumentAttachmentId { get; set; }

    public int ContractDocumentId { get; set; }

    public int AttachmentId { get; set; }

    public string Note { get; set; } 

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual Attachment Attachment { get; set; }

    public virtual ContractConfirmation ContractDocument { get; set; }
}
