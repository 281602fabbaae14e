/*
 * Holds one chat with its name, description, type and flags, and links it to its members and
 * posts, whose collections start as empty lists rather than null.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class Chat
{
    public int ChatId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// A byte, so values range from 0 to 255.
    /// </summary>
    public byte ChatType { get; set; }

    public bool IsReadOnly { get; set; }

    public bool IsInactive { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public virtual ICollection<ChatMember> ChatMembers { get; set; } = new List<ChatMember>();

    public virtual ICollection<ChatPost> ChatPosts { get; set; } = new List<ChatPost>();
}
