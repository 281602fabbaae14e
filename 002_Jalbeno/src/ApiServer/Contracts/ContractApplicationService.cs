/*
 * Builds the profile view of a person's contracts that are in force today. One query loads the
 * person's contracts with their part-time periods, type periods, work areas with departments,
 * working time models and owner group. In memory, contracts outside their dates are dropped and
 * the rest are mapped to ProfileContract. Each figure prefers the part-time period current today
 * and falls back to the contract type's current period.
 */
using Microsoft.EntityFrameworkCore;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Contracts;
using Contract = Jalbeno.Data.Models.Contract;

public class ContractApplicationService
{
    private readonly JalbenoContext _context;

    public ContractApplicationService(JalbenoContext ctx)
    {
        _context = ctx;
    }

    public async Task<List<ProfileContract>> GetActiveContractByPersonIdAsync(
        int personId
    )
    {
        // AsSplitQuery sends each include as its own SQL query, so the several collections don't
        // multiply joined rows. Date filtering runs after loading because IsCurrentContract is a
        // plain C# method.
        var modelContracts = 
            await _context.Contracts
            .AsSplitQuery()
            .Where(v=>v.PersonId == personId)
            .Include(v=>v.ContractPartTimePeriods)
            .Include(v=>v.ContractType).ThenInclude(v=>v.ContractTypePeriods)
            .Include(v=>v.ContractDepartments).ThenInclude(v=>v.WorkArea).ThenInclude(v=>v.Department)
            .Include(v=>v.ContractWorkingTimeModels).ThenInclude(v=>v.WorkingTimeModel)
            .Include(v=>v.OwnerGroup)
            .ToListAsync();

        return modelContracts
            .Where(IsCurrentContract)
            .Select(v=>new ProfileContract{
                ContractType = v.ContractType.Name,
                DepartmentWorkArea = GetDepartmentAndWorkArea(v),
                WorkingTime = GetWorkingHours(v),
                ServicesPerWeek = GetServicesPerWeek(v),
                ServicesPerMonth = GetServicesPerMonth(v),
                ServicesPerSeason = GetServicesPerSeason(v),
                Owner = v.OwnerGroup.Name,
                WorkPercent = GetWorkPercent(v)
            })
            .ToList();
    }

    private static bool IsCurrentContract(Contract contract){
        return IsCurrentDate(contract.StartDate, contract.EndDate);
    }

    private static bool IsCurrentWorkArea(ContractDepartment contractDepartment){
        return IsCurrentDate(contractDepartment.StartDate, contractDepartment.EndDate);
    }

    /// <summary>
    /// A null bound counts as open-ended and always passes.
    /// </summary>
    private static bool IsAfterEqualOrNull(DateOnly? nullableDate, DateOnly date){
        if(nullableDate is null) return true;
        
        return nullableDate >= date;
    }

    private static bool IsBeforeEqualOrNull(DateOnly? nullableDate, DateOnly date){
        if(nullableDate is null) return true;
        
        return nullableDate <= date;
    }

    /// <summary>
    /// Both bounds are inclusive and use the server's local date. A period ending today is still
    /// current, and one with both bounds null is always current.
    /// </summary>
    private static bool IsCurrentDate(DateOnly? startDate, DateOnly? endDate){
        var now = DateOnly.FromDateTime(DateTime.Now);
        return 
            IsBeforeEqualOrNull(startDate, now) &&
            IsAfterEqualOrNull(endDate, now);
    }

    /// <summary>
    /// Adds the seven daily minute counts and divides by 60 as a decimal. For example, five days of
    /// 480 minutes give 2400 / 60 = 40 hours.
    /// </summary>
    private static decimal GetWorkingHours(Contract contract){
        var part = GetCurrentContractPartTimePeriod(contract);
        if(part is not null) 
            return (decimal)
                (part.WorkingMinutesDay0 +
                part.WorkingMinutesDay1 +
                part.WorkingMinutesDay2 +
                part.WorkingMinutesDay3 +
                part.WorkingMinutesDay4 +
                part.WorkingMinutesDay5 + 
                part.WorkingMinutesDay6) / 60;

        var main = GetCurrentContractTypePeriod(contract);
        if(main is not null)
            return (decimal)
            (main.MonMinutes +
            main.TueMinutes +
            main.WedMinutes +
            main.ThuMinutes +
            main.FriMinutes +
            main.SatMinutes +
            main.SunMinutes) / 60;

        return 0M;
    }

    /// <summary>
    /// The service counts follow the same order as working hours: the current part-time period,
    /// then the current contract type period, then 0.
    /// </summary>
    private static decimal GetServicesPerWeek(Contract contract){
        var part = GetCurrentContractPartTimePeriod(contract);
        if(part is not null) 
            return part.DebitServicesCountPerWeek;

        var main = GetCurrentContractTypePeriod(contract);
        if(main is not null)
            return (decimal)main.DebitServicesCount;

        return 0M;
    }

    private static decimal GetServicesPerMonth(Contract contract){
        var part = GetCurrentContractPartTimePeriod(contract);
        if(part is not null) 
            return part.DebitServicesCountPerMonth;

        var main = GetCurrentContractTypePeriod(contract);
        if(main is not null)
            return (decimal)main.DebitServicesCountPerMonth;

        return 0M;
    }

    private static decimal GetServicesPerSeason(Contract contract){
        var part = GetCurrentContractPartTimePeriod(contract);
        if(part is not null) 
            return part.DebitServicesCountPerSeason;

        var main = GetCurrentContractTypePeriod(contract);
        if(main is not null)
            return (decimal)main.DebitServicesCountPerSeason;

        return 0M;
    }

    /// <summary>
    /// Picks the main work area among the departments current today. If several qualify, the first
    /// in loaded order wins; if none does, the result is null.
    /// </summary>
    private static string GetDepartmentAndWorkArea(Contract contract){
        var main = contract.ContractDepartments
            .Where(IsCurrentWorkArea)
            .FirstOrDefault(v=>v.IsMainWorkArea)
            ?.WorkArea;

        if(main is null)
            return null;

        // The department prefix is dropped when the department is missing or has the same name.
        // Area A under department A gives "A", and under department B gives "B/A".
        if(main.Department is null || main.Name == main.Department.Name)
            return main.Name;

        return $"{main.Department.Name}/{main.Name}";
    }

    /// <summary>
    /// There is no zero fallback here: without a current part-time period, the contract type's own
    /// percent is used.
    /// </summary>
    private static decimal GetWorkPercent(Contract contract){
        var part = GetCurrentContractPartTimePeriod(contract);
        if(part is not null) 
            return (decimal)part.WorkPercent;

        return (decimal)contract.ContractType.WorkPercent;
    }

    /// <summary>
    /// If periods overlap today, the first in loaded order is used. If none covers today, the
    /// result is null.
    /// </summary>
    private static ContractPartTimePeriod GetCurrentContractPartTimePeriod(Contract contract)
    {
        return contract.ContractPartTimePeriods.FirstOrDefault(v=>IsCurrentDate(v.StartDate, v.EndDate));
    }

    private static ContractTypePeriod GetCurrentContractTypePeriod(Contract contract)
    {
        return contract.ContractType.ContractTypePeriods.FirstOrDefault(v=>IsCurrentDate(v.Start, v.End));
    }
}
