/*
 * The six metadata members shared by the activity, contract document and duty roster attachment
 * classes, so code can read them through one type.
 */
using System;

namespace Jalbeno.Shared.Contracts.AttachmentService
{
    public interface ICommonAttachmentInfo
    {
        string    Name             { get; set; }
        string    OriginalFileName { get; set; }
        long      FileLength       { get; set; }
        string    Note             { get; set; }
        DateTime? LastModifiedOn   { get; set; }
        DateTime? CreatedOn        { get; set; }
    }
}
