using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>The statutory breaks of a parameter set (PersoParameters.BreakRules, XML): a break of a length after so many working minutes.</summary>
    public class BreakRules
    {
        public List<BreakRule> Break { get; set; } = new List<BreakRule>();
    }
}
