using System.Text.Json;
using System.Text.Json.Serialization;
using Giraffe;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.Authorization;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi;
using Jalbeno.ApiServer.Authentication;

namespace Jalbeno.AppServer.Startup;

public static class ConfigureHttpServices
{
    /// <summary>Scheme the external API's key filter signs its callers in with.</summary>
    public const string ExternalApiScheme = "external-api";

    public static void AddHttpServices(this IServiceCollection services)
    {
        services.AddHttpContextAccessor();
        services.AddResponseCaching();

        // Every controller action needs a signed-in user unless it says [AllowAnonymous].
        services.AddControllers(options =>
            {
                options.Filters.Add(new AuthorizeFilter());
                options.Conventions.Add(new SetActionGroupNames());
                // The projects' Nullable setting is not meant to make every non-nullable property required.
                options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true;
            })
            .AddJsonOptions(options =>
            {
                options.JsonSerializerOptions.ReferenceHandler = ReferenceHandler.IgnoreCycles;
                options.JsonSerializerOptions.Converters.Add(new JsonFSharpConverter());
            });
        // The serializer of the Giraffe (F#) endpoints, which some services use too.
        services.AddGiraffe();
        // The chat posts' hub (mapped by Program).
        services.AddSignalR();
        // The options the controllers write with, for whoever writes JSON itself (ExceptionMiddleware).
        services.AddSingleton<JsonSerializerOptions>(provider =>
            provider.GetRequiredService<IOptions<JsonOptions>>().Value.JsonSerializerOptions);

        services.AddAuthentication(AuthenticationDefaults.AuthenticationScheme)
            .AddCookie(AuthenticationDefaults.AuthenticationScheme, ConfigureApiCookie)
            .AddCookie(ExternalApiScheme, ConfigureApiCookie);
        services.AddAuthorization();

        services.AddEndpointsApiExplorer();
        services.TryAddEnumerable(ServiceDescriptor.Transient<IApiDescriptionProvider, FormFileApiDescriptionProvider>());
        services.AddSwaggerGen(options =>
        {
            options.SwaggerDoc("v2", new OpenApiInfo { Title = "Jalbeno API", Version = "v2" });
            options.SwaggerDoc("internal", new OpenApiInfo { Title = "Jalbeno internal API", Version = "internal" });
            options.DocInclusionPredicate((document, api) => api.GroupName == document);
            options.CustomSchemaIds(type => type.FullName?.Replace('+', '.'));
        });

        services.AddSpaStaticFiles(options => options.RootPath = "wwwroot");
    }

    /// <summary>An API answers 401/403 instead of redirecting to a login page.</summary>
    private static void ConfigureApiCookie(CookieAuthenticationOptions options)
    {
        options.Cookie.HttpOnly = true;
        options.Cookie.SameSite = SameSiteMode.Strict;
        options.SlidingExpiration = true;
        options.Events.OnRedirectToLogin = context =>
        {
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            return Task.CompletedTask;
        };
        options.Events.OnRedirectToAccessDenied = context =>
        {
            context.Response.StatusCode = StatusCodes.Status403Forbidden;
            return Task.CompletedTask;
        };
    }
}
