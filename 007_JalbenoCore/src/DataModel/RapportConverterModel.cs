/*
 * Bundles a contract, a period and a delegate that yields cost-unit sums, holding plain settable
 * data with no logic.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.DataModel
{
    public class RapportConverterModel
    {
        /// <summary>
        /// The sums are produced only when a caller invokes this delegate, which stays null until
        /// set.
        /// </summary>
        public Func<IDictionary<ts_DataCostUnit, int>> CostUnitSumsFunc { get; set; }

        public ts_DataContract Contract { get; set; }

        public Zeitraum Period { get; set; }
    }
}
