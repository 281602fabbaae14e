/*
 * Request bodies for the factor actions; each names a factor by id, and validating or sending also
 * carries a code or a language.
 */
namespace Jalbeno.ApiServer.UserAuthenticationFactors
{
    public record ValidateTotpRequest(int UserAuthenticationFactorId, string Code);

    /// <summary>
    /// Language defaults to "en" when the caller leaves it out.
    /// </summary>
    public record SendTotpcodeRequest(int UserAuthenticationFactorId, string Language = "en");

    public record DeactivateUserAuthenticationFactorRequest(int UserAuthenticationFactorId);
    
    public record ActivateUserAuthenticationFactorRequest(int UserAuthenticationFactorId);

    public record DeleteUserAuthenticationFactorRequest(int UserAuthenticationFactorId);    
}
