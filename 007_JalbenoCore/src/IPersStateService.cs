using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core
{
    /// <summary>Balances of person statuses (absences) against their yearly entitlement.</summary>
    public interface IPersStateService
    {
        /// <summary>The entitlement and the days taken of the status's category, from the statuses given, for the period.</summary>
        PersStatusEntitlement GetStatusEntitlementByStatus(IEnumerable<ts_DataPersStatus> allPersStatus, ts_DataPersStatus persStatus, Zeitraum period);

        /// <summary>The days of the statuses of the same person and category scheduled up to the date.</summary>
        double GetScheduledDayUntilByCategory(IEnumerable<ts_DataPersStatus> allPersStatus, ts_DataPersStatus persStatus, DateTime until);
    }
}
