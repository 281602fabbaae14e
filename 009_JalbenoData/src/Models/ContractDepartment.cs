/*
 * Assigns a contract to a work area for an optional date range, with colours, a sort order, an
 * optional primary role type and flags for the main work area and for using the working time model
 * debit.
 */
using System;


namespace Jalbeno.Data.Models;

public class ContractDepartment
{
    public int ContractDepartmentId { get; set; }

    public int ContractId { get; set; }

    public int WorkAreaId { get; set; }

    public DateOnly? StartDate { get; set; }

    public DateOnly? EndDate { get; set; }

    public int BackColor { get; set; }

    public int ForeColor { get; set; }

    public short Sort { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int? PrimaryRoleTypeId { get; set; }

    public bool? IsOnlyVisibeInDepartment { get; set; }

    public string Description { get; set; }

    public int? CopyShiftFromContractId { get; set; }

    public bool IsMainWorkArea { get; set; }

    public bool UseWorkTimeModelDebit { get; set; }

    public virtual Contract Contract { get; set; } = null!;

    public virtual RoleType? PrimaryRoleType { get; set; }

    public virtual WorkArea WorkArea { get; set; } = null!;


    /// <summary>
    /// NotMapped keeps Period out of the database mapping, so it has no column of its own.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public DateOnlyPeriod Period
    {
        get
        {
            // A new DateOnlyPeriod is built on every read, so it always reflects the current
            // StartDate and EndDate.
            return new DateOnlyPeriod(StartDate, EndDate);

        }
    }

}
