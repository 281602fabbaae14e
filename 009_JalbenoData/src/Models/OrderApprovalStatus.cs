/*
 * Names an order approval status with a CheckBudget flag, and holds Order and
 * OrderValidationApprovalStatus collections, both empty by default. Unlike several sibling tables,
 * Um and Uc here are non-nullable ints.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class OrderApprovalStatus
{
    public int OrderApprovalStatusId { get; set; }

    public string Name { get; set; } = null!;

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public bool CheckBudget { get; set; }

    public virtual ICollection<OrderValidationApprovalStatus> OrderValidationApprovalStatuses { get; set; } = new List<OrderValidationApprovalStatus>();

    public virtual ICollection<Order> Orders { get; set; } = new List<Order>();
}
