/*
 * Entity for an allocation group identified by AllocationGroupNo, with Settings text and three
 * one-to-many collections reaching cash commands, contracts and departments.
 */
using System;

using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public class AllocationGroup
{
    public int AllocationGroupId { get; set; }

    public string AllocationGroupNo { get; set; } = null!;

    public string AllocationGroupDescription { get; set; } 

    public string Settings { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    /// <summary>
    /// Each collection starts as an empty list, so a new instance can be added to before anything
    /// is loaded.
    /// </summary>
    public virtual ICollection<CashCommand> CashCommands { get; set; } = new List<CashCommand>();

    public virtual ICollection<Contract> Contracts { get; set; } = new List<Contract>();

    public virtual ICollection<Department> Departments { get; set; } = new List<Department>();
}
