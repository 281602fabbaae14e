/*
 * Resolves a user's permissions and keeps them in the app cache under a per-user key, building
 * them through UserPermissions.GetUserPermissions on first request. A null user id falls back to
 * the active account named public. RemoveFromCache drops an entry so that the next request
 * rebuilds it.
 */
using LazyCache;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Jalbeno.Data.Models;
using UserPermissions = Jalbeno.Data.Permissions.UserPermissions;

namespace Jalbeno.Data.Permissions
{
    public class UserPermissionsManager
    {
      private JalbenoContext m_context;
      private IAppCache m_cache;
      private ILoggerFactory m_loggerFactory;
      private readonly ILogger<UserPermissionsManager> m_log;


      public UserPermissionsManager(JalbenoContext context, IAppCache userCache, ILoggerFactory logger)
      {
        this.m_context = context;
        this.m_cache = userCache;
        this.m_loggerFactory = logger;
        this.m_log = m_loggerFactory.CreateLogger<UserPermissionsManager>();
      }


      private static string GetKey(int userId) => $"UserPermissions:{userId}";

      public async Task<UserPermissions> GetUserPermissions(int? userId)
      {
        if (userId == null)
        {
          // A missing or inactive public account returns fresh empty permissions that are not
          // cached, so each anonymous call repeats this query.
          var res = await m_context.Users.FirstOrDefaultAsync(n => n.UserName == "public");
          if (res == null)
          {
            m_log.LogDebug("No user is logged in, no public-user. Empty permissions used.");
            return new UserPermissions();
          }

          if (res.IsInactive)
          {
            m_log.LogDebug("No user is logged in, the public-user is inactive. Empty permissions used.");
            return new UserPermissions();
          }
          m_log.LogDebug("No user is logged in, the permissions of 'public-user' (userId: {userId}) used.", res.UserId);
          userId = res.UserId;
        }

        // GetOrAdd runs the factory only when the key is absent. For example, user 7 is stored
        // under UserPermissions:7, and later calls get that same cached object until the entry is
        // removed or evicted.
        UserPermissions a = m_cache.GetOrAdd(GetKey(userId!.Value), GetDefault(userId!.Value));
        return a;
      }

      /// <summary>
      /// Removes the cached UserPermissions.
      /// </summary>
      /// <param name="userId"></param>
      public static async void RemoveFromCache(IAppCache memoryCache, int userId)
      {
        memoryCache.Remove(GetKey(userId));
      }

        private Func<UserPermissions> GetDefault(int userid)
        {
            // The factory captures this manager's context, so the permissions are loaded through
            // whichever context instance first fills the cache entry.
            return () => UserPermissions.GetUserPermissions(m_context, m_loggerFactory.CreateLogger<UserPermissions>(), userid);
        }
    }

}
