using System;

namespace Jalbeno.Data.Models;

/// <summary>
/// One measured value for one measure within a session.
/// </summary>
public class BodyMeasurementData
{
    public int BodyMeasurementDataId { get; set; }

    public int BodyMeasurementId { get; set; }

    public int BodyMeasureId { get; set; }

    /// <summary>
    /// Stored as text, so units and number formats are not enforced here.
    /// </summary>
    public string? MeasuredValue { get; set; }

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

    public string? Note { get; set; }

    public virtual BodyMeasure BodyMeasure { get; set; } = null!;

    public virtual BodyMeasurement BodyMeasurement { get; set; } = null!;
}
