namespace Jalbeno.DataTypes.Exceptions; 



/// <summary>
/// Fehlt das Authentifizierungstoken oder ist es abgelaufen, muss diese Exception geworfen werden.
/// </summary>
public class NotAuthenticatedException : ExceptionWithOptionalMessageForwarding
{
    /// <summary>
    /// Always passes false to the base, so ForwardMessage starts false whatever forwardMessage
    /// says.
    /// </summary>
    public NotAuthenticatedException(string message = "", bool forwardMessage = false) : base(message, false) {}
}
