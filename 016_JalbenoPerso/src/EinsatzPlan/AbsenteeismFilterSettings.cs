/*
 * A plain holder of display and filter options with no logic of its own. Every flag starts false
 * except ShowAllCastInEnsembleContract, which starts true.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class AbsenteeismFilterSettings
    {
        public bool ShowUncastedBasicCast { get; set; }
        public bool ShowCanceledCast { get; set; }
        public bool ShowNoFreeDayWarning { get; set; }
        public bool ShowOnlyEnsemble { get; set; }
        public bool ShowAllCastInEnsembleContract { get; set; } = true;
        /// <summary>
        /// This stays null until a caller assigns a set, because nothing here creates an empty one.
        /// </summary>
        public HashSet<int> WorkAreaIdSet { get; set; }
        public int DataColumnWidth { get; set; }
        public ts_DataProduction Production { get; set; }
        public bool ShowCompensatedWeeks { get; set; }
    }
}
