/*
 * Stores one export profile for an owner group: an int area, a provider name, a default path and
 * separate settings strings for the area provider, the provider, zipping, transfer and mailing.
 */
using System;

namespace Jalbeno.Data.Models;

public class ExportProfile
{
    public int ExportProfileId { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public int ExportArea { get; set; }

    public string ExportProvider { get; set; }

    public string DefaultExportPath { get; set; }

    public string ExportAreaProviderSettings { get; set; }

    public string ExportProviderSettings { get; set; }

    public string ZipSettings { get; set; }

    public string TransferSettings { get; set; }

    public string MailingSettings { get; set; }

    /// <summary>
    /// Non-nullable, so each profile carries an owner group id, reachable as the OwnerGroup object.
    /// </summary>
    public int OwnerGroupId { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; }
}
