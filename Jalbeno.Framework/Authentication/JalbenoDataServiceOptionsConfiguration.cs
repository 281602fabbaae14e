namespace Jalbeno.Framework.Authentication
{
    /// <summary>Which checks a data-service token must pass, and whether the user's credentials go along.</summary>
    public class JalbenoDataServiceOptionsConfiguration
    {
        public bool ValidateAudience { get; set; }
        public bool ValidateIssuer { get; set; }
        public bool ValidateLifetime { get; set; }
        public bool ForwardUserCredentials { get; set; }
    }
}
