/*
 * Stores a nullable license text of one JalbenoLicenseType for one JalbenoProduct for a user; both
 * enum types come from Jalbeno.DataClasses.Security.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Data.Models;

public class UserLicense
{
    public int UserLicenseId { get; set; }

    public int UserId { get; set; }

    public JalbenoLicenseType LicenseType { get; set; }

    public JalbenoProduct Product { get; set; }

    public string? License { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual User User { get; set; } = null!;
}
