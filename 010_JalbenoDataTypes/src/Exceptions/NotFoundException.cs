namespace Jalbeno.DataTypes.Exceptions; 



/// <summary>
/// Diese Exception wird geworfen, wenn die angefragte Ressource nicht existiert.
/// </summary>
public class NotFoundException : ExceptionWithOptionalMessageForwarding
{
    /// <summary>
    /// The message is withheld unless forwarding is requested explicitly.
    /// </summary>
    public NotFoundException(string message, bool forwadMessage = false) : base(message, forwadMessage) { }
}
