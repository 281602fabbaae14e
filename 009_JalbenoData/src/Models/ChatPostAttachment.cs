using System;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

/// <summary>
/// Represents an attachment associated with a chat post.
/// </summary>
public partial class ChatPostAttachment : IHasAttachmentAndAttachmentId
{
    /// <inheritdoc />
    public int ChatPostAttachmentId { get; set; }

    /// <inheritdoc />
    public int ChatPostId { get; set; }

    /// <inheritdoc />
    public int AttachmentId { get; set; }

    /// <inheritdoc />
    public DateTime Lc { get; set; }

    /// <inheritdoc />
    public int? Uc { get; set; }

    /// <inheritdoc />
    public DateTime Lm { get; set; }

    /// <inheritdoc />
    public int? Um { get; set; }

    /// <inheritdoc />
    public virtual Attachment Attachment { get; set; }

    /// <inheritdoc />
    public virtual ChatPost ChatPost { get; set; }
}
