/*
 * Turns database entities for casts, work areas, departments, activities, activity types and
 * contracts into the API's simpler records and DTOs. The methods keep no state. They dereference
 * navigation properties such as Activity, ActivityType, Stage, Role, Person and ContractType,
 * mostly without null checks, so those must be present. ToCastDto builds on ToDto, which builds on
 * ToActivityTypeDto.
 */
using Jalbeno.ApiServer.Activities.Casts;
using Jalbeno.ApiServer.Persons;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.WCF.MasterDataService.Implementations;

namespace Jalbeno.ApiServer.Orchestra;

public static class Mappings
{
    /// <summary>
    /// Expects a cast with a contract: ContractId.Value throws when it has no value, and Contract
    /// must be present for its type id.
    /// </summary>
    public static SimpleCastWithRequiredContract ToSimpleCast(this ts_DataCast c)
    {
        return new SimpleCastWithRequiredContract(
            c.CastId,
            c.ActivityId,
            c.RoleId,
            c.PersonId,
            c.ContractId.Value,
            c.Contract.ContractTypeId,
            c.IsCanceled
        );
    }

    public static SimpleWorkArea ToSimpleWorkarea(ts_DataWorkArea v)
    {
        return new SimpleWorkArea(v.WorkAreaId, v.Name);
    }

    public static SimpleDepartment ToSimpleDepartment(ts_DataDepartment department)
    {
        return new SimpleDepartment(department.DepartmentId, department.Name);
    }

    public static SimpleDepartmentWithWorkAreas ToSimpleDepartmentWithWorkAreas(ts_DataDepartment department,
        IList<ts_DataWorkArea> workAreaWithPermission)
    {
        return new SimpleDepartmentWithWorkAreas(department.DepartmentId, department.Name,
            workAreaWithPermission.Select(v => new SimpleWorkArea(v.WorkAreaId, v.Name)).ToList());
    }


    public static ActivityTypeDto ToActivityTypeDto(ts_DataActivityType activityType)
    {
        return new ActivityTypeDto(
            activityType.ActivityTypeId,
            activityType.Name,
            activityType.ShortName,
            activityType.Colors,
            activityType.IsPublic,
            activityType.IsPerformance
        );
    }

    public static ActivityDto ToDto(ts_DataActivity activity, int? departmentId = null)
    {
        // Start and End are copied only when PrintStartTime or PrintEndTime is set; otherwise they
        // stay null.
        var timePeriod = new Activities.TimePeriod()
        {
            Start = activity.PrintStartTime ? activity.Start : null,
            End = activity.PrintEndTime ? activity.End : null
        };

        // The description argument is always passed as an empty string.
        return new ActivityDto(activity.ActivityId, activity.Title,
            "",
            ToActivityTypeDto(activity.ActivityType),
            activity.ProbenNr(),
            timePeriod,
            activity.Stage.ShortName,
            activity.ArtisticNote,
            activity.TechnicalNote);
    }


    /// <summary>
    /// Contract may be null here, which gives a null contract type id. The last flag is true when
    /// the cast was created less than 30 minutes before the local current time. For example, a cast
    /// created at 10:00 and mapped at 10:20 gives true, and mapped at 10:31 gives false.
    /// </summary>
    public static CastDto ToCastDto(this ts_DataCast c)
    {
        return new CastDto(c.CastId, c.CastStatus.CastStatus, c.CastStatusID, c.PersonId, c.ActivityId, c.RoleId, c.ContractId, c.Contract?.ContractTypeId, c.IsCover, c.IsReplacement, c.IsSecret, c.IsCanceled, c.IsCreditableValue, c.CreditableValue, c.Role.Name, c.Note, ToDto(c.Activity),
            c.CreateAt > DateTime.Now.AddMinutes(-30));
    }

    public static DepartmentContractDto ToDepartmentContractDto(ts_DataContractDepartment contractDepartment)
    {
        var contract = contractDepartment.Contract;
        var sortkey = contractDepartment.SortKey.ToString();
        var workArea = new SimpleWorkArea(contractDepartment.WorkArea.WorkAreaId, contractDepartment.WorkArea.Name);
        // With an empty code the name is just the last name. With code "K" and last name "Lang"
        // the result is "K. Lang". With code "K." it is also "K. Lang", because no second dot is
        // added.
        var personFullName = (String.IsNullOrEmpty(contract.Person.FirstNameCode)
            ? String.Empty
            : contract.Person.FirstNameCode.EndsWith(".") ? (contract.Person.FirstNameCode + " ") : (contract.Person.FirstNameCode + ". ")) + contract.Person.LastName ;
        var person = new SimplePersonWithFirstAndLastName(
            contract.Person.PersonId,
            contract.Person.FirstName,
            contract.Person.LastName, 
            personFullName
        );
        var contractType = new SimpleContractType(contract.ContractType.ContractTypeId, contract.ContractType.Name);

        return new DepartmentContractDto(contractDepartment.ContractDepartmentId,
            new Period(contract.Period.Start, contract.Period.End),
            contract.ContractId, workArea, person, sortkey, contractType);
    }

    /// <summary>
    /// Unlike ToDepartmentContractDto, this uses the person's stored Fullname instead of building
    /// one from FirstNameCode.
    /// </summary>
    public static ContractDataDto ToContractDto(ts_DataContract contract)
    {
        var person = new SimplePersonWithFirstAndLastName(contract.Person.PersonId, contract.Person.FirstName,
            contract.Person.LastName, contract.Person.Fullname);
        var contractType = new SimpleContractType(contract.ContractType.ContractTypeId, contract.ContractType.Name);
        return new ContractDataDto(new Period(contract.Period.Start, contract.Period.End), contract.ContractId, person, contractType);
    }
}
