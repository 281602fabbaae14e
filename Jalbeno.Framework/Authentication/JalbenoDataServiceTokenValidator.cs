using System;
using System.Security.Claims;

namespace Jalbeno.Framework.Authentication
{
    /// <summary>
    /// Validates a data-service token (TsToken). No signing key exists for these tokens, so a signature can never be
    /// checked and every token is refused (null).
    /// </summary>
    public class JalbenoDataServiceTokenValidator
    {
        private readonly JalbenoDataServiceOptions options;

        public JalbenoDataServiceTokenValidator(JalbenoDataServiceOptions options)
        {
            this.options = options ?? throw new ArgumentNullException(nameof(options));
        }

        /// <summary>The token's principal when it is valid; null otherwise.</summary>
        public ClaimsPrincipal? ValidateToken(string token) => null;
    }
}
