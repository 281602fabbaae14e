using System;
using System.Linq;
using System.Text;
using Jalbeno.DataClasses.Security;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// Lets each request of the server run as its caller in the legacy layer (ts_evt.Security.User): the signed-in
    /// user, or the external caller named by the X-API-Key ("user:password") or Basic header, whose filters check the
    /// credentials before any action runs.
    /// </summary>
    public class LegacyUserStartupFilter : IStartupFilter
    {
        public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app =>
        {
            app.Use(async (context, nextMiddleware) =>
            {
                var name = await GetUserName(context);
                using (string.IsNullOrEmpty(name) ? null : ts_Security.RunAs(() => new ts_DataUser_C(ts_evt.aktConnection, name).FirstOrDefault()))
                    await nextMiddleware();
            });
            next(app);
        };

        private static async System.Threading.Tasks.Task<string> GetUserName(HttpContext context)
        {
            // This runs before the program's own authentication middleware, so the signed-in user is read here. An API
            // key with a wrong password throws; the authentication middleware meets it again, where ExceptionMiddleware
            // answers 401 (as for the external API's key filter).
            AuthenticateResult signedIn;
            try
            {
                signedIn = await context.AuthenticateAsync();
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
            if (signedIn.Succeeded && signedIn.Principal.Identity?.Name is { Length: > 0 } userName) return userName;
            string key = context.Request.Headers["X-API-Key"];
            if (!string.IsNullOrEmpty(key) && key.Contains(':')) return key.Substring(0, key.IndexOf(':'));
            string auth = context.Request.Headers.Authorization;
            if (auth == null || !auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
            try
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim()));
                return pair.Contains(':') ? pair.Substring(0, pair.IndexOf(':')) : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
