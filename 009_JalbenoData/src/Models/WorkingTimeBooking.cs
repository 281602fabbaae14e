/*
 * Holds one time stamp booked for a person under a booking type, with a note, a source and a byte
 * import status.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class WorkingTimeBooking
{
    public int WorkingTimeBookingId { get; set; }

    public DateTime TimeStamp { get; set; }

    public int PersonId { get; set; }

    public int WorkingTimeBookingTypeId { get; set; }

    public string Note { get; set; }

    public byte ImportStatus { get; set; }

    /// <summary>
    /// Nullable, so a booking may carry no error code.
    /// </summary>
    public int? ErrorCode { get; set; }

    public string Source { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public virtual Person Person { get; set; }

    public virtual WorkingTimeBookingType WorkingTimeBookingType { get; set; }
}
