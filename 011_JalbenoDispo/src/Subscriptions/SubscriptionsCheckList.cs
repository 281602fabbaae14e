/*
 * Holds the selections for the subscription check list printout: which season, subscriptions and
 * variants to include, the performance limit, and which optional checks to run.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Subscriptions;

public class SubscriptionsCheckList
{
    /// <summary>
    /// Subscriptions with more performances than this value are listed in the note instead of the
    /// table.
    /// </summary>
    public int MaxPerformances { get; set; }
    public bool CheckDoubleProductions { get; set; }

    public bool WithCanceled { get; set; }

    public ts_DataSeason Season { get; set; }

    [NotNull]
    public IList<ts_DataSubscription> Subscriptions { get; set; }

    [CanBeNull]
    public IList<ts_DataOwnerGroup> OwnerGroups { get; set; }
    
    /// <summary>
    /// When null, no variant filtering is applied.
    /// </summary>
    [CanBeNull]
    public IList<ts_DataVariant> Variants { get; set; }
}
