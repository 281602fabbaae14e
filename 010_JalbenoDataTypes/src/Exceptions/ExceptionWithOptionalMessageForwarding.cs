using System;

namespace Jalbeno.DataTypes.Exceptions; 



/// <summary>
/// Diese Exception gibt an, ob die ihr zugrunde liegende exception an den Client zurückgegeben werden kann
/// </summary>
public abstract class ExceptionWithOptionalMessageForwarding : Exception
{
    
    /// <summary>
    /// Gibt an, ob die Fehlernachricht an den Clienten weitergegeben werden kann oder zensiert werden soll.
    /// Wo die Exception geworfen wird, kann nicht immer vorab entschieden werden, ob die konkrete Nachricht
    /// einfach an den Clienten weitergegeben werden kann. Dafür dient dieses Flag. 
    /// </summary>
    public bool ForwardMessage { get; set; }

    /// <summary>
    /// Subclasses pass their own default here, so whether a message is forwarded depends on which
    /// subclass is thrown.
    /// </summary>
    public ExceptionWithOptionalMessageForwarding(string message, bool forwardMessage = false) : base(message)
    {
        // Settable after construction, so a catch block higher up can decide on forwarding once
        // the context is known.
        ForwardMessage = forwardMessage;
    }
}
