namespace Jalbeno.DataTypes.Exceptions; 


/// <summary>
/// Diese Exception wird geworfen, wenn beim Start oder zur Zeit der Nutzung festgestellt wird,
/// dass die Anwendung nicht vollständig oder nicht korrekt konfiguriert ist. Bitte keine 
/// interpretierbaren Serverfehlermeldungen zurückgeben.
/// </summary>
public class ConfigurationException : ExceptionWithOptionalMessageForwarding
{
    /// <summary>
    /// Defaults to not forwarding, so configuration details stay on the server unless a caller opts
    /// in explicitly.
    /// </summary>
    public ConfigurationException(string message, bool forwardMessage = false ) : base(message, forwardMessage){}
}
