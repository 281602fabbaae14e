/*
 * Builds Giraffe handlers for absence API endpoints and turns AbsenceError values into
 * problem-details JSON responses. Each endpoint factory binds its input, which is a JSON body for
 * POST, the query string for GET, or nothing at all. It then calls the supplied handler with the
 * HttpContext and that input. An Ok result is written as JSON, while an error goes through
 * handleError, which sets a status derived from errorToProblemDetails and writes the details as
 * JSON. Every factory returns the Tuple produced by TinyTypeGen.Giraffe.endpoint, pairing an
 * ApiEndpoint with the handler.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Giraffe;
using Microsoft.FSharp.Core;
using TsGen;
using Absents;
using ErrorDetails = Microsoft.AspNetCore.Mvc.ProblemDetails;
using HttpFunc = Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>;
using HttpHandler = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>, Microsoft.FSharp.Core.FSharpFunc<Microsoft.AspNetCore.Http.HttpContext, System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpOption<Microsoft.AspNetCore.Http.HttpContext>>>>;

namespace Jalbeno.Absences;

public static partial class ApiUtils
{
    public static ErrorDetails errorToProblemDetails(AbsenceError x)
    {
        // The title uses the runtime type name of the error value, and the detail comes from its
        // GetMessage.
        string title = $"Error: {x.GetType().Name}";
        string details = x.GetMessage();
        HttpStatusCode code;
        // Cases are tested in order, and any error matching none of them becomes 403 Forbidden.
        // Both WorkflowConfigurationProblem and DomainRuleViolation map to 422, so a NotFound
        // error yields 404 while a domain rule violation yields 422.
        switch (x)
        {
            case var _ when x.IsWorkflowConfigurationProblem:
                code = HttpStatusCode.UnprocessableEntity;
                break;
            case var _ when x.IsNotFound:
                code = HttpStatusCode.NotFound;
                break;
            case var _ when x.IsDomainRuleViolation:
                code = HttpStatusCode.UnprocessableEntity;
                break;
            case var _ when x.IsInternalError:
                code = HttpStatusCode.InternalServerError;
                break;
            case var _ when x.IsBadRequest:
                code = HttpStatusCode.BadRequest;
                break;
            default:
                code = HttpStatusCode.Forbidden;
                break;
        }
        return new ErrorDetails()
        {
            Title = title,
            Detail = details,
            Status = (int)code
        };
    }
    public static HttpHandler handleError(AbsenceError error)
    {
        ErrorDetails details = errorToProblemDetails(error);
        // The status code is computed once per handleError call, when the handler is built, and
        // not on each invocation.
        int statusCode = getStatusCode(details);
        // Sets the response status and then passes control on to the next handler.
        HttpHandler setStatusCode = FuncConvert.FromFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>((next, ctx) =>
            {
                ctx.Response.StatusCode = statusCode;
                return next.Invoke(ctx);
            });
        // Ignores next and ends the chain by writing the problem details as JSON.
        HttpHandler writeDetails = FuncConvert.FromFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>((next, ctx) => ctx.WriteJsonAsync(details));
        // Composes the two handlers with Giraffe's >=> so the status is set before the body is
        // written. The status must be in place before the response starts.
        return FSharpFunc<HttpHandler, HttpHandler>.InvokeFast(Giraffe.Core.op_GreaterEqualsGreater, setStatusCode, writeDetails);
    }

    public static Tuple<ApiEndpoint, HttpHandler> mutationEndpoint<request, response>(string url, FSharpFunc<HttpContext, FSharpFunc<request, Task<FSharpResult<response, AbsenceError>>>> handler)
    {
        // POST endpoint whose request is bound from the JSON body.
        return TinyTypeGen.Giraffe.endpoint<request, response>(url, HttpVerb.POST, FuncConvert.FromFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>(async (next, ctx) =>
        {
            request input = await ctx.BindJsonAsync<request>();
            // The handler is curried: it is applied first to the context and then to the bound
            // input.
            var res = await handler.Invoke(ctx).Invoke(input);
            if (res.IsOk)
            {
                response value = res.ResultValue;
                return await ctx.WriteJsonAsync(value);
            }
            else
            {
                AbsenceError error = res.ErrorValue;
                // The error handler runs with the same next and ctx, so the error response
                // replaces the success path.
                return await handleError(error).Invoke(next).Invoke(ctx);
            }
        }));
    }
    public static Tuple<ApiEndpoint, HttpHandler> queryEndpoint<request, response>(string url, FSharpFunc<HttpContext, FSharpFunc<request, Task<FSharpResult<response, AbsenceError>>>> handler)
    {
        return TinyTypeGen.Giraffe.endpoint<request, response>(url, HttpVerb.GET, FuncConvert.FromFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>(async (next, ctx) =>
        {
            // Binds the request from the query string; null is passed for the optional culture
            // argument.
            var input = ctx.BindQueryString<request>(null);
            var res = await handler.Invoke(ctx).Invoke(input);
            if (res.IsOk)
            {
                response value = res.ResultValue;
                return await ctx.WriteJsonAsync(value);
            }
            else
            {
                AbsenceError error = res.ErrorValue;
                return await handleError(error).Invoke(next).Invoke(ctx);
            }
        }));
    }
    public static Tuple<ApiEndpoint, HttpHandler> queryEndpointWithoutInput<response>(string url, FSharpFunc<HttpContext, FSharpFunc<Unit, Task<FSharpResult<response, AbsenceError>>>> handler)
    {
        // GET endpoint typed with a Unit request, so no input is read from the request.
        return TinyTypeGen.Giraffe.endpoint<Unit, response>(url, HttpVerb.GET, FuncConvert.FromFunc<HttpFunc, HttpContext, Task<FSharpOption<HttpContext>>>(async (next, ctx) =>
        {
            // F# represents the unit value as null, so this passes unit to the handler.
            var input = (Unit)null;
            var res = await handler.Invoke(ctx).Invoke(input);
            if (res.IsOk)
            {
                response value = res.ResultValue;
                return await ctx.WriteJsonAsync(value);
            }
            else
            {
                AbsenceError error = res.ErrorValue;
                return await handleError(error).Invoke(next).Invoke(ctx);
            }
        }));
    }
}
