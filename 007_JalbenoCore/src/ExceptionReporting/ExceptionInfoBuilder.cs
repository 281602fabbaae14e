using System;

namespace Jalbeno.Core.ExceptionReporting;

public static class ExceptionInfoBuilder
{
    /// <summary>The report of an exception (empty for none).</summary>
    public static ExceptionInfo BuildInfo(Exception exception)
    {
        return new ExceptionInfo(exception?.ToString() ?? string.Empty);
    }
}
