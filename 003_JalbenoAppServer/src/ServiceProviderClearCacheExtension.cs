/*
 * Extension methods that empty the app's memory cache and the ts_evt cache, then report in German
 * how many memory cache entries were removed.
 */
namespace Jalbeno.AppServer
{
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Caching.Memory;
    using Jalbeno.DataClasses;
    using static Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions;

    public static class ServiceProviderClearCacheExtension
    {
        public static string ClearTsEvtCache(this IServiceProvider context)
        {
            // Count and Clear exist only on the concrete MemoryCache, so a different IMemoryCache
            // registration would make this cast throw InvalidCastException.
            MemoryCache cache = (MemoryCache)context.GetRequiredService<IMemoryCache>();
            // Count is read before Clear so the message reports the removed entries, not zero.
            int count = cache.Count;
            cache.Clear();
            DataClasses.Global.ts_evt.ClearCache();
            return $"Es wurden {count} Items aus dem MemoryCache entfernt.";
        }
        /// <summary>
        /// This overload drops the message and returns a completed task.
        /// </summary>
        public static Task ClearTsEvtCache(this HttpContext ctx)
        {
            ctx.RequestServices.ClearTsEvtCache();
            return Task.CompletedTask;
        }
    }
}
