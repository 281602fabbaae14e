using System;

namespace Jalbeno.DataTypes.Exceptions; 



/// <summary>
/// Diese exception kann verwendet werden, wenn die Anwendung aus einem nicht vorhersagbaren, internen Grund sich in einem inkorrekten 
/// Zustand befindet
/// </summary>
public class InternalServerErrorException : SystemException
{
    /// <summary>
    /// Derives from SystemException, not the forwarding base, so it carries no ForwardMessage flag.
    /// </summary>
    public InternalServerErrorException(string message) : base(message)
    {
    }

    /// <summary>
    /// Keeps the original exception as InnerException for diagnosis.
    /// </summary>
    public InternalServerErrorException(string message, Exception innerException) : base(message, innerException)
    {
    }

}
