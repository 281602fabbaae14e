namespace Jalbeno.Framework
{
    /// <summary>
    /// Kind of a check message, from a plain information up to a fatal error.
    /// </summary>
    public enum MessageType
    {
        Information = 0,
        Recommended = 1,
        Question = 2,
        Warning = 3,
        RequiredFieldsMissing = 4,
        Error = 5,
        FatalError = 6,
    }
}
