/*
 * Holds one post by one user in one chat, its attachment links and an optional reply to another
 * post, and hands the attachments out through IHasGetAttachments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Data.Models;

public partial class ChatPost : Interfaces.IHasGetAttachments<ChatPostAttachment>
{
    public int ChatPostId { get; set; }

    public int ChatId { get; set; }

    public int UserId { get; set; }

    public string Content { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    /// <summary>
    /// Nullable, so a post need not reply to another; pairs with ReplyToChatPost.
    /// </summary>
    public int? ReplyToChatPostId { get; set; }

    public virtual Chat Chat { get; set; }

    public virtual ICollection<ChatMember> ChatMembers { get; set; } = new List<ChatMember>();

    public virtual ICollection<ChatPostAttachment> ChatPostAttachments { get; set; } = new List<ChatPostAttachment>();

    public virtual ICollection<ChatPost> InverseReplyToChatPost { get; set; } = new List<ChatPost>();

    public virtual ChatPost ReplyToChatPost { get; set; }

    public virtual User User { get; set; }
    
    /// <summary>
    /// ToList copies the collection, so callers get a snapshot they can change without changing
    /// ChatPostAttachments.
    /// </summary>
    public IEnumerable<ChatPostAttachment> GetAttachments() => ChatPostAttachments.ToList();
}
