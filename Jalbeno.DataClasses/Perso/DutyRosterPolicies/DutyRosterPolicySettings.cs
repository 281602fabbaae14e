using System.Collections.Generic;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>The policies a parameter set's duty rosters are checked against (PersoParameters.PolicySettings, XML).</summary>
    public class DutyRosterPolicySettings
    {
        public List<DutyRosterPolicy> Policies { get; set; } = new List<DutyRosterPolicy>();
    }
}
