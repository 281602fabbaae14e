/*
 * Describes a location with names in two languages, place count, sort, an optional group and
 * person, a type id, an inactive flag, travel minutes and a subscriber cap, and links it to
 * activities, productions, resources, seating plans and other scheduling records. It implements
 * IHasGetAttachments so shared code can read its attachments without knowing the concrete type.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models;

public class Location : IHasGetAttachments<LocationAttachment>
{
    /// <summary>
    /// Returns the LocationAttachments collection itself, not a copy, so it shows later changes to
    /// that list and returns null if null was assigned to it.
    /// </summary>
    public IEnumerable<LocationAttachment> GetAttachments() => LocationAttachments;

    public int LocationId { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// A short?, so at most 32767, with null meaning no count is stored.
    /// </summary>
    public short? Places { get; set; }

    public string ShortName { get; set; }

    public int Sort { get; set; }

    public int? LocationGroupId { get; set; }

    public byte Locality { get; set; }

    /// <summary>
    /// Nullable bool, so besides true and false a location can leave this unset; readers need a
    /// default for null.
    /// </summary>
    public bool? NoOverlapCheck { get; set; }

    public int? PersonId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public string ShortNameEn { get; set; }

    public string NameEn { get; set; }

    public string FontFormatString { get; set; }

    public int LocationTypeId { get; set; }

    public bool IsInactive { get; set; }

    public short TravelMinutes { get; set; }

    /// <summary>
    /// A byte?, so 0 to 255 or unset.
    /// </summary>
    public byte? MaxSubscribersPercent { get; set; }

    public virtual ICollection<Activity> Activities { get; set; } = new List<Activity>();

    public virtual ICollection<Cleaning> Cleanings { get; set; } = new List<Cleaning>();

    /// <summary>
    /// Two CountDown collections: one for countdowns held at this location, the other for those
    /// whose performance stage is this location, each tied to a different reference on CountDown.
    /// </summary>
    public virtual ICollection<CountDown> CountDownLocations { get; set; } = new List<CountDown>();

    public virtual ICollection<CountDown> CountDownRulePerformanceStages { get; set; } = new List<CountDown>();

    public virtual ICollection<LocationAttachment> LocationAttachments { get; set; } = new List<LocationAttachment>();

    public virtual ICollection<LocationRate> LocationRates { get; set; } = new List<LocationRate>();

    public virtual LocationGroup LocationGroup { get; set; }

    public virtual Person Person { get; set; }

    public virtual ICollection<ProductionTaskTemplate> ProductionTaskTemplates { get; set; } = new List<ProductionTaskTemplate>();

    public virtual ICollection<Production> Productions { get; set; } = new List<Production>();

    public virtual ICollection<ProjectTask> ProjectTasks { get; set; } = new List<ProjectTask>();

    public virtual ICollection<ResourceContainer> ResourceContainers { get; set; } = new List<ResourceContainer>();

    public virtual ICollection<Resource> Resources { get; set; } = new List<Resource>();

    public virtual ICollection<SeatingPlan> SeatingPlans { get; set; } = new List<SeatingPlan>();

    /// <summary>
    /// A single reference, not a collection, so a location has at most one StageDetail here.
    /// </summary>
    public virtual StageDetail StageDetail { get; set; }

    public virtual ICollection<TravelStep> TravelSteps { get; set; } = new List<TravelStep>();
}
