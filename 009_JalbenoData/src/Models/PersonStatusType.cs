/*
 * Defines a person status with a name, optional code and print variants, format and general
 * settings, approval and counting values, and a required TimeAccount link.
 */
using System;

namespace Jalbeno.Data.Models;

public partial class PersonStatusType
{
    public int PersonStatusTypeId { get; set; }

    /// <summary>
    /// Sort is a nullable short here, unlike most sibling classes, so a row may have no sort value.
    /// </summary>
    public short? Sort { get; set; }

    public string Name { get; set; } = null!;

    public string? Code { get; set; }

    public short? StatusArt { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    /// <summary>
    /// A TimeOnly? holds a time of day with no date. TemplateStartTime and TemplateEndTime may each
    /// be null independently.
    /// </summary>
    public TimeOnly? TemplateStartTime { get; set; }

    public TimeOnly? TemplateEndTime { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public int TimeAccountId { get; set; }

    public string? FormatSettings { get; set; }

    public byte DefaultApproveStatus { get; set; }

    public string? Settings { get; set; }

    public int CountingType { get; set; }

    public string? PrintName { get; set; }

    public string? PrintCode { get; set; }

    public bool IsCollectiveStatus { get; set; }

    public bool CountOnlyFullDays { get; set; }

    public virtual TimeAccount TimeAccount { get; set; } = null!;
}
