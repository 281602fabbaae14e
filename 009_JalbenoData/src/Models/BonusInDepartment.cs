using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// Makes a bonus available in a department, with display ordering.
/// </summary>
public class BonusInDepartment
{
    /// <summary>
    /// identifier and primary key
    /// </summary>
    public int BonusInDepartmentId { get; set; }

    /// <summary>
    /// network: foreign key pointing to tblBonus.BonusId
    /// </summary>
    public int BonusId { get; set; }

    /// <summary>
    /// network: foreign key to tblRelDepartment.DepartmentId
    /// </summary>
    public int DepartmentId { get; set; }

    /// <summary>
    /// sort order for display if the bonus by multiple criteria in the same department
    /// </summary>
    public int Sort { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int? Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int? Uc { get; set; }

    /// <summary>
    /// Plain int code; its meaning is not defined in this class.
    /// </summary>
    public int ShowBonusIn { get; set; }

    public virtual Bonus Bonus { get; set; } = null!;

    /// <summary>
    /// Both navigations are required, so a row needs both an existing bonus and an existing
    /// department.
    /// </summary>
    public virtual Department Department { get; set; } = null!;
}
