using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// table to store body measurements for each person on a defined date
/// </summary>
public class BodyMeasurement
{
    /// <summary>
    /// Header row of one measuring session; the single values hang off BodyMeasurementData.
    /// </summary>
    public int BodyMeasurementId { get; set; }

    public int PersonId { get; set; }

    /// <summary>
    /// DateTime, not DateOnly, so several measurements on the same day stay distinct by time.
    /// </summary>
    public DateTime MeasuredAt { get; set; }

    /// <summary>
    /// additional note for this measurement made at the given date
    /// </summary>
    public string? Note { get; set; }

    /// <summary>
    /// last modified on
    /// </summary>
    public DateTime Lm { get; set; }

    /// <summary>
    /// last modified by user
    /// </summary>
    public int Um { get; set; }

    /// <summary>
    /// last created on
    /// </summary>
    public DateTime Lc { get; set; }

    /// <summary>
    /// last created by user
    /// </summary>
    public int Uc { get; set; }

    public virtual ICollection<BodyMeasurementData> BodyMeasurementData { get; set; } = new List<BodyMeasurementData>();

    public virtual Person Person { get; set; } = null!;
}
