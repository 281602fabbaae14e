using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// Print ExtraFeesSettings
    /// </summary>
    public class PrintExtraFeeSettings
    {
        #region Properties

        /// <summary>
        /// Season
        /// </summary>
        public ts_DataSeason Season { get; set; }

        /// <summary>
        /// OwnerGroups
        /// </summary>
        [CanBeNull]
        public IList<ts_DataOwnerGroup> OwnerGroups { get; set; }

        /// <summary>
        /// OwnerGroups Caption
        /// </summary>
        public string OwnerGroupsCaption { get; set; }

        /// <summary>
        /// ContractTypes
        /// </summary>
        [CanBeNull]
        public IList<ts_DataContractType> ContractTypes { get; set; }
        #endregion

    }
}
