/*
 * Describes one booking type with a name, a BookingCategories value and an external reference,
 * ties it to one TimeAccount through the required TimeAccountId, and lists its bookings.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class WorkingTimeBookingType
{
    public int WorkingTimeBookingTypeId { get; set; }

    public string Name { get; set; }

    public Jalbeno.DataClasses.BookingCategories BookingCategory { get; set; }

    public int TimeAccountId { get; set; }

    public string ExternalReference { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public virtual TimeAccount TimeAccount { get; set; }

    /// <summary>
    /// Starts as an empty list, not null.
    /// </summary>
    public virtual ICollection<WorkingTimeBooking> WorkingTimeBookings { get; set; } = new List<WorkingTimeBooking>();
}
