/*
 * Stores a secret string against a user name, not a user key, together with its creation time.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class UserSecret
{
    public int UserSecretId { get; set; }

    public string UserName { get; set; }

    public string SecretKey { get; set; }

    public DateTime CreatedAt { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }
}
