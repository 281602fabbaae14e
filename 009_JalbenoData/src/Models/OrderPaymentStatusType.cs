/*
 * Names an order payment status with an optional export code, an int sort order and an IsReadOnly
 * flag. Its Orders collection starts as an empty list.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class OrderPaymentStatusType
{
    public int OrderPaymentStatusTypeId { get; set; }

    public string Name { get; set; } = null!;

    public string? ExportCode { get; set; }

    public int Sort { get; set; }

    public bool IsReadOnly { get; set; }

    public DateTime Lc { get; set; }

    public int Uc { get; set; }

    public DateTime Lm { get; set; }

    public int Um { get; set; }

    public virtual ICollection<Order> Orders { get; set; } = new List<Order>();
}
