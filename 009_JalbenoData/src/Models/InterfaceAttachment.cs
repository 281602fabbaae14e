/*
 * Contracts for attachment links: each exposes its Attachment and id, and owners enumerate their
 * links.
 */
using System.Diagnostics.CodeAnalysis;

namespace Jalbeno.Data.Models;

public interface IAttachment
{
    public Attachment Attachment { get; set; }
    public int AttachmentId { get; set; }
}

public interface IHasAttachments<TAttachment> where TAttachment : IAttachment
{
    public IEnumerable<TAttachment> GetAttachments();
}
