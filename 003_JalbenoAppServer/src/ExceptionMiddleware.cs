/*
 * Catches any exception thrown further down the ASP.NET Core pipeline, logs it, and replaces the
 * response with a JSON ProblemDetails body. ExceptionMiddleware wraps the next delegate, and
 * HttpErrorHelper maps the exception through GetProblemDetailsForException, then writes the status
 * and body with the injected JsonSerializerOptions.
 */
using Microsoft.AspNetCore.Mvc;

namespace Jalbeno.AppServer;

using System.Text.Json;

public class ExceptionMiddleware {

    private readonly RequestDelegate _next;
    private readonly ILogger<ExceptionMiddleware> _logger;
    private readonly JsonSerializerOptions _jsonOptions;

    public ExceptionMiddleware(RequestDelegate next, ILogger<ExceptionMiddleware> logger, JsonSerializerOptions jsonOptions) {
        _next = next;
        _logger = logger;
        _jsonOptions = jsonOptions;
    }

    public async Task InvokeAsync(HttpContext httpContext) {
        try {
            await _next(httpContext); // calling next middleware
        } catch (Exception ex) {
            // The message text is passed as a template argument, and the exception as the
            // exception parameter.
            _logger.LogError(ex, "{Message}", ex.Message);
            await HttpErrorHelper.WriteProblemDetailsForExceptionToHttpResponse(ex, httpContext.Response, _jsonOptions);
        }
    }
}

public static partial class HttpErrorHelper {
    public static async Task WriteProblemDetailsForExceptionToHttpResponse(Exception ex, HttpResponse response, JsonSerializerOptions jsonOptions) {
        ProblemDetails problem = GetProblemDetailsForException(ex);

        response.ContentType = "application/json";
        // Status is dereferenced with !, so GetProblemDetailsForException must always set it.
        // Content type and status are assigned before WriteAsync begins the body.
        response.StatusCode = problem.Status!.Value;

        await response.WriteAsync(JsonSerializer.Serialize(problem, jsonOptions));
    }
}
