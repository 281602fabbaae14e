/*
 * Defines a kind of project task, with category, display colour, milestone flag, module, sort
 * order, optional code and an optional link to an ActivityType, and lists the task templates and
 * project tasks of that kind.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

/// <summary>
/// Diese Aufgabenklasse entspricht einer Kostenartengruppe bei der Produktion.
/// </summary>
public class ProjectTaskType
{
    public int ProjectTaskTypeId { get; set; }

    public byte ProjectTaskCategory { get; set; }

    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    /// <summary>
    /// BackColor is a nullable int, so a task type may have no colour value at all.
    /// </summary>
    public int? BackColor { get; set; }

    public bool IsMileStone { get; set; }

    /// <summary>
    /// DayExceptionRules, like ContainsActivityTypes below, is a free string; this class does not
    /// parse or check its format.
    /// </summary>
    public string? DayExceptionRules { get; set; }

    public int? ActivityTypeId { get; set; }

    public byte Module { get; set; }

    public short Sort { get; set; }

    /// <summary>
    /// Kosten von verbundenen ActivityTypeIds mit einbeziehen
    /// </summary>
    public string? ContainsActivityTypes { get; set; }

    public string? Code { get; set; }

    public virtual ActivityType? ActivityType { get; set; }

    public virtual ICollection<ProductionTaskTemplate> ProductionTaskTemplates { get; set; } = new List<ProductionTaskTemplate>();

    public virtual ICollection<ProjectTask> ProjectTasks { get; set; } = new List<ProjectTask>();
}
