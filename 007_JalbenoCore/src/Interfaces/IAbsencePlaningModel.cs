/*
 * Holds the absence-planning result for one contract id. It lists planned, new and blocking
 * ts_DataPersStatus entries plus ts_DataCast entries, over a settable Zeitraum period.
 */
using System.Collections.Generic;

namespace Jalbeno.Core.Interfaces
{
    public interface IAbsencePlaningModel
    {
        IList<DataClasses.Personal.ts_DataPersStatus> PlannedAbsences { get; }

        IList<DataClasses.Personal.ts_DataPersStatus> NewAbsences { get; }

        IList<DataClasses.Personal.ts_DataPersStatus> BlockingStatuses { get; }

        IList<DataClasses.Dispo.ts_DataCast> Casts { get; }

        Framework.Tools.Zeitraum Period { get; set; }

        int ContractId { get; }
    }
}
