/*
 * Holds the options for a cast mailing: flags for the agency and four cast groups, lists of role
 * types and role owners, and the address field, which defaults to private email.
 */
using Jalbeno.Core.Mailing;
using System.Collections.Generic;

namespace Jalbeno.Dispo.Mailing
{
    public class BasicCastMailingParameters
    {
        public bool SendToAgency { get; set; }
        public bool SendToFirstCast { get; set; }
        public bool SendToSecondCast { get; set; }
        public bool SendToThirdCast { get; set; }
        public bool SendToFourthCast { get; set; }
        public List<string> RoleTypes { get; set; }
        public List<string> RoleOwners { get; set; }
        public MailingDeliveryType AddressField { get; set; } = MailingDeliveryType.PrivateEmail;
    }
}
