/*
 * Lets a type expose a settable attachment that may be null.
 */
using Jalbeno.Data.Models;

namespace Jalbeno.Data.Interfaces
{
    public interface IHasAttachment
    {
        public Attachment? Attachment { get; set; }
    }
}
