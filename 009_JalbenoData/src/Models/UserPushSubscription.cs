/*
 * Stores one push subscription of a user: the endpoint plus the P256dh and Auth strings, linked to
 * its User through the required UserId.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class UserPushSubscription
{
    public int UserPushSubscriptionId { get; set; }

    public int UserId { get; set; }

    public string Endpoint { get; set; }

    public string P256dh { get; set; }

    public string Auth { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public virtual User User { get; set; }
}
