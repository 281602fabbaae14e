/*
 * Turns a contract entity into a DTO listing its type name, dates, work area names and part-time
 * percentages.
 */
using Jalbeno.Users;

namespace Jalbeno.Users;

public class ContractDto
{
	public int ContractId { get; set; }

	public string? ContractType { get; set; }

	/// <summary>
	/// In which departments the person works
	/// </summary>
	public List<string>? WorkAreas { get; set; }

	public DateOnly? StartDate { get; set; }
	public DateOnly? EndDate { get; set; }

	public List<float> WorkPercentages { get; set; } = null!;

	/// <summary>
	/// ContractType and each department's WorkArea are dereferenced, so they must be loaded before
	/// mapping; both lists keep the order in which the entity collections enumerate.
	/// </summary>
	public static ContractDto MapContract(Data.Models.Contract contract)
	{
		return new ContractDto()
		{
			ContractId = contract.ContractId,
			ContractType = contract.ContractType.Name,
			WorkAreas = contract
				.ContractDepartments.Select(v => v.WorkArea.Name)
				.ToList(),
			StartDate = contract.StartDate,
			EndDate = contract.EndDate,
			WorkPercentages = contract
				.ContractPartTimePeriods.Select(v => v.WorkPercent)
				.ToList(),
		};
	}
}
