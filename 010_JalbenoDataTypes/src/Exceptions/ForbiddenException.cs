namespace Jalbeno.DataTypes.Exceptions; 



/// <summary>
/// Diese Exception wird geworfen, wenn der ausführende eine bestimmte Nutzeraktion nicht ausführen darf.
/// </summary>
public class ForbiddenException : ExceptionWithOptionalMessageForwarding
{
    /// <summary>
    /// Message may be null, which gives the exception the base Exception default text.
    /// </summary>
    public ForbiddenException(string message = null, bool forwardMessage = false) : base(message, forwardMessage){}
}
