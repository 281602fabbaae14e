using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.TimeAccountSettings
{
    /// <summary>Settings of the free-day account: the formulas whose accounts count as free days.</summary>
    [Serializable]
    public class FreeSettings
    {
        public List<ts_DataTimeAccount.eFormula> FormulasCountAsFree { get; set; } = new List<ts_DataTimeAccount.eFormula> { ts_DataTimeAccount.eFormula.FreeDays };
    }
}
