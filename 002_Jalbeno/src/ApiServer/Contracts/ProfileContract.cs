/*
 * Flat result for one current contract, holding names and computed figures filled by
 * ContractApplicationService.
 */
namespace Jalbeno.ApiServer.Contracts;

public class ProfileContract
{
    public string ContractType { get; set; }
    /// <summary>
    /// Null when the contract has no current main work area.
    /// </summary>
    public string DepartmentWorkArea { get; set; }
    public decimal WorkingTime { get; set; }
    public decimal ServicesPerWeek { get; set; }
    public decimal ServicesPerMonth { get; set; }
    public decimal ServicesPerSeason { get; set; }
    public string Owner { get; set; }
    public decimal WorkPercent { get; set; }
}
