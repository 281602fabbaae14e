/*
 * Builds Entity Framework contexts that connect to PostgreSQL through Npgsql and carry the
 * signed-in user's permissions. CreateContext reads a numeric user id from the current request's
 * NameIdentifier claim through GetUserIdFromHttpContext. It then loads that user's permissions
 * from UserPermissionsManager, or uses a default UserPermissions when no id is found.
 * CreateDbContext instead builds a context from the connection string alone.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using Jalbeno.Data.Permissions;

namespace Jalbeno.Data
{
    public class JalbenoContextFactory
    {
        public JalbenoContextFactory(IHttpContextAccessor httpContextAccessor, UserPermissionsManager userPermissionsManager,
            ILogger<JalbenoContextFactory> logger, string connectionString)
        {
            _httpContextAccessor = httpContextAccessor;
            _userPermissionsManager = userPermissionsManager;
            _logger = logger;
            _connectionString = connectionString;
        }
        public JalbenoContext CreateContext()
        {
            var userId = GetUserIdFromHttpContext(_httpContextAccessor.HttpContext);
            UserPermissions userPermissions;
            if (userId is not null)
                userPermissions = _userPermissionsManager.GetUserPermissions(userId).Result;
            else
            {
                _logger.LogDebug("'signedInUserId' in null, the minimum permissions are used");
                // This fallback covers every case where no id resolves: no HttpContext, no
                // NameIdentifier claim, or a claim value that is not an integer.
                userPermissions = new UserPermissions();
            }

            return new JalbenoContext(GetOptions(_connectionString).Options, userPermissions, _httpContextAccessor);
        }

        /// <summary>
        /// The context gets only the options, with no user permissions and no HTTP context
        /// accessor.
        /// </summary>
        public JalbenoContext CreateDbContext(string[] args)
        {
            return new JalbenoContext(GetOptions(_connectionString).Options);
        }

        /// <summary>
        /// Static, so options can be built from a connection string without a factory instance;
        /// each call returns a new builder.
        /// </summary>
        public static DbContextOptionsBuilder<JalbenoContext> GetOptions(string connectionString)
        {
            return new DbContextOptionsBuilder<JalbenoContext>()
                .UseNpgsql(connectionString);
        }

        /// <summary>
        /// Example: a claim value of "42" returns 42, while "abc" logs an error and returns null.
        /// </summary>
        public int? GetUserIdFromHttpContext(HttpContext? context)
        {
            if (context is null)
            {
                _logger.LogDebug("HttpContext is null.");
                return null;
            }

            // When several NameIdentifier claims exist, only the first one is used.
            var claim = context.User.Claims.FirstOrDefault(n => n.Type == ClaimTypes.NameIdentifier);
            if (claim is null)
            {
                _logger.LogError("Cant't find claim of Type '{ClaimTypes.NameIdentifier}' in Claims.", ClaimTypes.NameIdentifier);
                return null;
            }

            if (int.TryParse(claim.Value, out var value))
                return value;

            _logger.LogError("'{ClaimTypes.NameIdentifier}' value '{usd.Value}' is not numeric.", ClaimTypes.NameIdentifier, claim.Value);
            return null;
        }

        private IHttpContextAccessor _httpContextAccessor;
        private UserPermissionsManager _userPermissionsManager;
        private ILogger<JalbenoContextFactory> _logger;
        private string _connectionString;
    }
}
