using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Nachrichten per Mail verschicken.
/// </summary>
public interface IMailerService
{
    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <value>The name.</value>
    string Name { get; }
        
    /// <summary>
    /// Verschickt eine Mail an die angegebenen Empfänger.
    /// </summary>
    /// <returns>Enthält den Wert true, wenn die Mail verschickt wurde, ansonsten false.</returns>
    bool SendMailTo([CanBeNull] IEnumerable<string> eMail, [CanBeNull] IEnumerable<string> eMailCC, [CanBeNull] IEnumerable<string> eMailBCC, [CanBeNull] string subject, [CanBeNull] string body, [CanBeNull] IEnumerable<AttachmentInfo> attachments, bool useHtml);

    /// <summary>
    /// Validates the mail settings so that the mail client can be used.
    /// </summary>
    ValidationResult ValidateSettings();

    /// <summary>
    /// Validiert, sodass eine exception geworfen wird falls die fehlenden mail settings nicht richtig gesetzt sind.
    /// </summary>
    void ValidateOrThrow();
}
