/*
 * Names a group of departments and lists both the departments in it and the shift types linked to
 * it.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class DepartmentGroup
{
    public int DepartmentGroupId { get; set; }

    public string Name { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// A new instance starts with empty lists for both collections.
    /// </summary>
    public virtual ICollection<Department> Departments { get; set; } = new List<Department>();

    public virtual ICollection<ShiftType> ShiftTypes { get; set; } = new List<ShiftType>();
}
