/*
 * Holds a user name, an address, a byte counter ranging 0 to 255 and an optional LockedUntil time,
 * besides its creation time and stamp fields.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class LoginLog
{
    public int LoginLogId { get; set; }

    public string UserName { get; set; }

    public string Ipaddresse { get; set; }

    public byte FaildLoginCounter { get; set; }

    public DateTime? LockedUntil { get; set; }

    public DateTime CreatedAt { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }
}
