/*
 * Registers scoped mailing services, choosing a no-op sender in development and an SMTP sender
 * elsewhere, plus a settings-driven mailer.
 */
using Microsoft.Extensions.DependencyInjection;
using Jalbeno.Mailing;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Settings;
using Jalbeno.Core.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace Jalbeno.AppServer.Startup;

public static class ConfigureMalingServices
{
    public static void AddMailing(this IServiceCollection services, IWebHostEnvironment environment)
    {
        // A null environment makes this false, so the SMTP implementation is registered instead of
        // the no-op one.
        if (environment?.IsDevelopment() ?? false)
        {
            services.AddScoped<Jalbeno.Mailing.MailingService, NoOpMailingService>();
        }
        else
        {
            services.AddScoped<Jalbeno.Mailing.MailingService, SmptMailingService>();
        }
        services.AddScoped<IMailingService, Jalbeno.Core.Mailing.MailingService>();
        // The factory runs once per scope, building the mailer from whatever ISettingsService the
        // container resolves.
        services.AddScoped<IMailerService, SmtpMailerService>(provider => SmtpMailerService.CreateForSystemNotifications(provider.GetService<ISettingsService>()));
    }
}
