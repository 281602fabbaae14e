/*
 * Lets a type expose a settable, nullable PartialAttachment named Attachment.
 */
using Jalbeno.Data.Models;

namespace Jalbeno.Data.Interfaces
{
    public interface IHasPartialAttachment
    {
        public PartialAttachment? Attachment { get; set; }
    }
}
