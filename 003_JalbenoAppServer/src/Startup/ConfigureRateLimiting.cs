/*
 * Registers three named rate limiting policies (login, plans-export and web-calendar-export), each
 * a fixed-window limiter whose limit and window come from the RateLimiting configuration section
 * or from built-in defaults. Login is partitioned by client IP alone, while the two export
 * policies are partitioned by client IP plus request path, so each distinct export URL gets its
 * own budget per client. A policy with Disabled set hands out a no-op limiter instead. Rejected
 * requests are logged and then thrown as a RateLimitExceededException carrying a localized retry
 * message.
 */
using Microsoft.AspNetCore.RateLimiting;
using System.Threading.RateLimiting;
using Jalbeno.Data;
using Jalbeno.DataTypes.Exceptions;
using static Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions;

namespace Jalbeno.AppServer.Startup;

public class RateLimittingOptions
{
    public RateLimittingOption? Login { get; set; }
    public RateLimittingOption? PlansExport { get; set; }
    public RateLimittingOption? WebCalendarExport { get; set; }
}

/// <summary>
/// Settings for one policy: PermitLimit requests per Window, for example 10 per 10 seconds.
/// Disabled turns off limiting for that policy only.
/// </summary>
public class RateLimittingOption
{
    public bool Disabled { get; set; }
    public int PermitLimit { get; set; }
    public TimeSpan Window { get; set; }
}

public static class ConfigureRateLimiting
{
    public static void AddRateLimiting(this IServiceCollection services, IConfiguration config)
    {
        // A missing section yields null options, and an absent policy entry stays null; either
        // case falls back to the defaults below.
        var options = config.GetSection("RateLimiting").Get<RateLimittingOptions>();

        var login = options?.Login ?? new RateLimittingOption { PermitLimit = 10, Window = TimeSpan.FromSeconds(10) };
        var plansExport = options?.PlansExport ?? new RateLimittingOption { PermitLimit = 10, Window = TimeSpan.FromSeconds(10) };
        // The web calendar default is far looser: 1,000 requests per minute, against 10 per 10
        // seconds for the other two.
        var webCalendarExport = options?.WebCalendarExport ?? new RateLimittingOption { PermitLimit = 1_000, Window = TimeSpan.FromMinutes(1) };

        services.AddRateLimiter(options =>
        {
            options.RejectionStatusCode = StatusCodes.Status429TooManyRequests;

            options.AddPolicy("login", httpContext =>
            {
                var ipAddress = httpContext.GetClientIPAddress();

                // QueueLimit 0 rejects excess requests at once instead of queuing them; with the
                // defaults, the 11th login from one IP inside a 10-second window is refused.
                if (!login.Disabled)
                    return RateLimitPartition.GetFixedWindowLimiter(ipAddress, partition => new FixedWindowRateLimiterOptions
                    {
                        Window = login.Window,
                        PermitLimit = login.PermitLimit,
                        QueueLimit = 0,
                        AutoReplenishment = true
                    });

                return RateLimitPartition.GetNoLimiter(ipAddress);
            });

            options.AddPolicy("plans-export", httpContext =>
            {
                var ipAddress = httpContext.GetClientIPAddress();
                var requestPath = httpContext.Request.Path;

                // Because the key joins IP, a dash and the path, one client calling two different
                // export paths is counted in two separate windows.
                var partitionKey = ipAddress + "-" + requestPath;

                if (!plansExport.Disabled)
                    return RateLimitPartition.GetFixedWindowLimiter(partitionKey, partition => new FixedWindowRateLimiterOptions
                    {
                        Window = plansExport.Window,
                        PermitLimit = plansExport.PermitLimit,
                        QueueLimit = 0,
                        AutoReplenishment = true
                    });

                return RateLimitPartition.GetNoLimiter(partitionKey);
            });

            options.AddPolicy("web-calendar-export", httpContext =>
            {
                var ipAddress = httpContext.GetClientIPAddress();
                var requestPath = httpContext.Request.Path;

                var partitionKey = ipAddress + "-" + requestPath;

                if (!webCalendarExport.Disabled)
                    return RateLimitPartition.GetFixedWindowLimiter(partitionKey, partition => new FixedWindowRateLimiterOptions
                    {
                        Window = webCalendarExport.Window,
                        PermitLimit = webCalendarExport.PermitLimit,
                        QueueLimit = 0,
                        AutoReplenishment = true
                    });

                return RateLimitPartition.GetNoLimiter(partitionKey);
            });


            // Rejections are logged with the client IP and then thrown, so the localized message
            // travels with the exception instead of being written to the response here.
            options.OnRejected = (context, _) =>
            {
                var logger = context.HttpContext.RequestServices
                    .GetRequiredService<ILoggerFactory>()
                    .CreateLogger("rate-limiting");

                logger.LogWarning("Rate limit exceeded. Request from {RemoteIpAddress} was rejected.",
                    context.HttpContext.GetClientIPAddress());

                // The retry delay is truncated to whole seconds, so 9.8 seconds is reported as 9.
                if (context.Lease.TryGetMetadata(MetadataName.RetryAfter, out var retryAfter))
                {
                    var message = Properties.Resources.TooManyRequestsRetryAfterX
                        .Replace("{{seconds}}", ((int)retryAfter.TotalSeconds).ToString());

                    throw new RateLimitExceededException(message, true);
                }

                var message2 = Properties.Resources.TooManyRequestsRetryLater;
                throw new RateLimitExceededException(message2, true);
            };
        });
    }
}
