/*
 * Serializable enum naming whether an attachment was added, modified or deleted.
 */
using System;

namespace Jalbeno.Core.Events
{
    [Serializable]
    public enum AttachmentChangeType
    {
        Added,
        Modified,
        Deleted
    }
}
