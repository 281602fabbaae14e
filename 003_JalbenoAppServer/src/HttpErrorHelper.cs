using System.ServiceModel.Security;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.WebUtilities;
using Jalbeno.DataTypes.Exceptions;

namespace Jalbeno.AppServer;

public static partial class HttpErrorHelper
{
    /// <summary>
    /// The answer to an exception that no one caught: its HTTP status by kind, and its message only where the
    /// exception allows it to reach the client (ForwardMessage); other messages stay in the log.
    /// </summary>
    public static ProblemDetails GetProblemDetailsForException(Exception ex)
    {
        var status = ex switch
        {
            BadRequestException or ArgumentException => StatusCodes.Status400BadRequest,
            NotAuthenticatedException or UnauthorizedAccessException => StatusCodes.Status401Unauthorized,
            ForbiddenException or SecurityAccessDeniedException => StatusCodes.Status403Forbidden,
            NotFoundException or KeyNotFoundException => StatusCodes.Status404NotFound,
            RateLimitExceededException => StatusCodes.Status429TooManyRequests,
            _ => StatusCodes.Status500InternalServerError
        };
        var forward = ex is ExceptionWithOptionalMessageForwarding { ForwardMessage: true };
        return new ProblemDetails
        {
            Status = status,
            Title = ReasonPhrases.GetReasonPhrase(status),
            Detail = forward ? ex.Message : null,
        };
    }
}
