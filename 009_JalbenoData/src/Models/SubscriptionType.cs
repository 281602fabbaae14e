/*
 * Defines a subscription type: names, seven nullable day flags, rule bytes, school-holiday and
 * region settings, and format strings. Types can be grouped through SubscriptionGroup and placed
 * under a main type, and subscriptions refer to their type.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Data.Models;

public partial class SubscriptionType
{
    public int SubscriptionTypeId { get; set; }

    public short Sort { get; set; }

    public string? Name { get; set; }

    public string? ShortName { get; set; }

    /// <summary>
    /// The seven day flags from Mon to Son are bool?, so each can be true, false or null, while
    /// NotOnBankHolidays is a plain bool.
    /// </summary>
    public bool? Mon { get; set; }

    public bool? Die { get; set; }

    public bool? Mit { get; set; }

    public bool? Don { get; set; }

    public bool? Fre { get; set; }

    public bool? Sam { get; set; }

    public bool? Son { get; set; }

    public bool NotOnBankHolidays { get; set; }

    public byte TimeOfDayRule { get; set; }

    public byte PremiereRule { get; set; }

    public byte DaysBetweenRule { get; set; }

    public string? LongName { get; set; }

    /// <summary>
    /// MainSubscriptionTypeId is a self-reference. MainSubscriptionType is the parent, or null when
    /// the id is null, and InverseMainSubscriptionType lists the types that name this one as their
    /// main type.
    /// </summary>
    public int? MainSubscriptionTypeId { get; set; }

    public DateTime Lm { get; set; }

    public int? Um { get; set; }

    public DateTime Lc { get; set; }

    public int? Uc { get; set; }

    public byte? AnzVst { get; set; }

    public bool IsChoiceSubscription { get; set; }

    public bool XNotInSchoolHoliday { get; set; }

    public string? FormatSettings { get; set; }

    public byte CheckSeasonsCount { get; set; }

    public int? SubscriptionGroupId { get; set; }

    public bool IsProductionsChoiceSubscription { get; set; }

    public string? RegionCodes { get; set; }

    public string? NumberOfPerformancesRules { get; set; }

    public string? WeekdayCheckText { get; set; }

    public byte NumberInSchoolHoliday { get; set; }

    public virtual SubscriptionType? MainSubscriptionType { get; set; }

    public virtual SubscriptionGroup? SubscriptionGroup { get; set; }

    public virtual ICollection<SubscriptionType> InverseMainSubscriptionType { get; set; } = new List<SubscriptionType>();

    public virtual ICollection<Subscription> Subscriptions { get; set; } = new List<Subscription>();
}
