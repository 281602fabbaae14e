/*
 * Implementing types yield attachment metadata items of a type the caller chooses.
 */
using System.Collections.Generic;

namespace Jalbeno.Data.Interfaces
{
    public interface IHasGetAttachments<TAttachmentMetadata>
    {
        IEnumerable<TAttachmentMetadata> GetAttachments();
    }
}
