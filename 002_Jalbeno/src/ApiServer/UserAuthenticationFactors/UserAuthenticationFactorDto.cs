/*
 * Carries one authentication factor to and from clients: its owner, type, confirmation and
 * inactive timestamps, display name and contact value.
 */
using Jalbeno.DataTypes.Enums;

namespace Jalbeno.ApiServer.UserAuthenticationFactors
{
    public class UserAuthenticationFactorDto
    {
        public int UserAuthenticationFactorId { get; set;}

        public int UserId { get; set; }

        public AuthenticationFactorType AuthenticationFactorType { get; set; }

        public DateTime? ConfirmedAt { get; set; }
        
        public DateTime? InactiveDate { get; set; }

        public string Name { get; set; }

        public string ContactValue { get; set; }
    }
}
