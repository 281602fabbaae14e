namespace Jalbeno.Core.ExceptionReporting;

/// <summary>What is reported of an exception: its full text for logs.</summary>
public class ExceptionInfo
{
    public ExceptionInfo(string fullText)
    {
        FullText = fullText;
    }

    /// <summary>Type, message and stack trace of the exception and of each inner exception.</summary>
    public string FullText { get; }
}
