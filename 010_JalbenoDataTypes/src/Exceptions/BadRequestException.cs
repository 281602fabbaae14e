namespace Jalbeno.DataTypes.Exceptions; 



    /// <summary>
    /// Diese Exception wird eingesetzt, wenn die Clientanwendung einen
    /// Request sendet, der serverseitig nicht geparsed werden kann,
    /// zum Beispiel weil ein Parameter an der falschen Stelle erwartet
    /// wird oder der Request unvollständig ist
    /// </summary>
    public class BadRequestException : ExceptionWithOptionalMessageForwarding
    {
        /// <summary>
        /// The message is passed to the client only when forwardMessage is true; by default it is
        /// withheld.
        /// </summary>
        public BadRequestException(string message, bool forwardMessage = false) : base(message, forwardMessage) { }
    }
