/*
 * Describes one department with an optional Name, links to seven other tables through ids paired
 * with navigation properties, and nine collections of related rows such as shift types, work areas
 * and roster periods.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class Department
{
    public int DepartmentId { get; set; }

    public int? DutyRosterPrintLayoutId { get; set; }

    public int? DepartmentGroupId { get; set; }

    public int? PersonId { get; set; }

    /// <summary>
    /// OwnerGroupId is the only non-nullable id here; the other six link ids may be null, so code
    /// reading their navigations must expect missing targets.
    /// </summary>
    public int OwnerGroupId { get; set; }

    public int? AllocationGroupId { get; set; }

    public int? CostCenterId { get; set; }

    public int? DutyRosterReleaseModelId { get; set; }

    /// <summary>
    /// Name is a nullable string, so a department may exist without one.
    /// </summary>
    public string? Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public virtual DutyRosterPrintLayout DutyRosterPrintLayout { get; set; }

    public virtual DepartmentGroup DepartmentGroup { get; set; }

    public virtual Person Person { get; set; }

    public virtual OwnerGroup OwnerGroup { get; set; }

    public virtual AllocationGroup AllocationGroup { get; set; }

    public virtual CostCenter CostCenter { get; set; }

    public virtual DutyRosterReleaseModel DutyRosterReleaseModel { get; set; }

    /// <summary>
    /// Each collection starts as an empty List, so a new Department can be filled or looped over
    /// without a null check; rows appear only when something adds or loads them.
    /// </summary>
    public virtual ICollection<ActivityDepartmentDatum> ActivityDepartmentData { get; set; } = new List<ActivityDepartmentDatum>();

    public virtual ICollection<BonusInDepartment> BonusInDepartments { get; set; } = new List<BonusInDepartment>();

    public virtual ICollection<DayNoteCategory> DayNoteCategories { get; set; } = new List<DayNoteCategory>();

    public virtual ICollection<DepartmentMailingList> DepartmentMailingLists { get; set; } = new List<DepartmentMailingList>();

    public virtual ICollection<DepartmentRequiredMeasureType> DepartmentRequiredMeasureTypes { get; set; } = new List<DepartmentRequiredMeasureType>();

    public virtual ICollection<DutyRosterPeriod> DutyRosterPeriods { get; set; } = new List<DutyRosterPeriod>();

    public virtual ICollection<ShiftType> ShiftTypes { get; set; } = new List<ShiftType>();

    public virtual ICollection<WorkArea> WorkAreas { get; set; } = new List<WorkArea>();

    public virtual ICollection<YearClosePeriod> YearClosePeriods { get; set; } = new List<YearClosePeriod>();
}
