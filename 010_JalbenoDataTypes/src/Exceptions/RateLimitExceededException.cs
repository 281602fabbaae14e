namespace Jalbeno.DataTypes.Exceptions;

/// <summary>
/// Diese Exception oder ein Subtyp davon kann geworfen werden, wenn ein Ratenlimit überschritten wurde,
/// zum Beispiel wenn eine REST-Schnittstelle nur X mal pro Sekunde kontaktiert werden kann. ForwardMessage
/// ist standardmäßig true.
/// </summary>
public class RateLimitExceededException : ExceptionWithOptionalMessageForwarding
{
    /// <summary>
    /// Unlike the other exceptions here, the default is true, so the message reaches the client
    /// unless it is turned off.
    /// </summary>
    public RateLimitExceededException(string message, bool forwardMessage = true) : base(message, forwardMessage) { }
}
