using ErrorDetails = Microsoft.AspNetCore.Mvc.ProblemDetails;

namespace Jalbeno.Absences;

public static partial class ApiUtils
{
    /// <summary>The HTTP status a problem response is sent with; one without a status is an internal error.</summary>
    public static int getStatusCode(ErrorDetails details) => details.Status ?? 500;
}
