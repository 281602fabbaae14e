/*
 * Links one user to one chat by the required ChatId and UserId, with admin and inactive flags.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class ChatMember
{
    public int ChatMemberId { get; set; }

    public int ChatId { get; set; }

    public int UserId { get; set; }

    public bool IsAdmin { get; set; }

    public bool IsInactive { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    /// <summary>
    /// Nullable, so a member may have none; pairs with LastReadMessage, a ChatPost.
    /// </summary>
    public int? LastReadMessageId { get; set; }

    public virtual Chat Chat { get; set; }

    public virtual ChatPost LastReadMessage { get; set; }

    public virtual User User { get; set; }
}
