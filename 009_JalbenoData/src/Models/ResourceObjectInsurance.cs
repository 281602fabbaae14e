/*
 * Holds one insurance entry for a resource object: an optional insured value and deductible as
 * decimals, a note and a group name.
 */
namespace Jalbeno.Data.Models;

public partial class ResourceObjectInsurance
{
    public int ResourceObjectInsuranceId { get; set; }

    public int ResourceObjectId { get; set; }

    public decimal? InsuranceValue { get; set; }

    public decimal? Deductible { get; set; }

    public string? Note { get; set; }

    public string? GroupName { get; set; }

    public virtual ResourceObject ResourceObject { get; set; } = null!;
}
