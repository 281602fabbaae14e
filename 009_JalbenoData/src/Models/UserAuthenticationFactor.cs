/*
 * Holds one authentication factor of a user, linked to its User through UserId: its type as an
 * AuthenticationFactorType value, a secret, a name and contact value, and nullable confirmation
 * and inactive dates.
 */
using System;
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.Data.Models;

public partial class UserAuthenticationFactor
{
    public int UserAuthenticationFactorId { get; set; }

    public int UserId { get; set; }

    public AuthenticationFactorType AuthenticationFactorType { get; set; }

    public string SecretKey { get; set; }

    public DateTime? ConfirmedAt { get; set; }

    public DateTime? InactiveDate { get; set; }

    public string Name { get; set; }

    public string ContactValue { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public virtual User User { get; set; }
}
