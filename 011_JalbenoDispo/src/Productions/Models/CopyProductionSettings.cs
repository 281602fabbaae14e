using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Dispo.Productions.Models
{
    /// <summary>
    /// Settings that are involved with copying a production
    /// </summary>
    public class CopyProductionSettings
    {
        /// <summary>
        /// The new title for the production
        /// </summary>
        public string NewTitle { get; set; }
        /// <summary>
        /// The new description for the production
        /// </summary>
        public string NewDescription { get; set; }
        /// <summary>
        /// Modules involved to copy
        /// </summary>
        public IList<ts_Module> Modules { get; set; }
        /// <summary>
        /// True, if costs have to be copied as well
        /// False, if not
        /// </summary>
        public bool CopyCosts { get; set; }
        /// <summary>
        /// Season for the copied production
        /// </summary>
        public ts_DataSeason Season { get; set; }
    }
}
