using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Interface für das Anzeigen einer Mailansicht, die eine
/// Liste mit Einträgen hat.
/// </summary>
internal interface IListMailView
{
        
    /// <summary>
    /// Gibt die Betreffzeile zurück.
    /// </summary>
    /// <value>The subject.</value>
    string Subject { get; set; }

    /// <summary>
    /// Gibt den Mailtext zurück.
    /// </summary>
    /// <value>The body.</value>
    string Body { get; set; }

    /// <summary>
    /// Zeigt das Dialogfenster an.
    /// </summary>
    /// <returns>The show dialog.</returns>
    bool ShowDialog();

    /// <summary>
    /// Fügt einen Empfänger zur Liste hinzu.
    /// </summary>
    /// <param name="recipient">The recipient.</param>
    void AddRecipient(ts_DataPerson recipient);

    /// <summary>
    /// Fügt  mehrere Empfänger zu der Liste hinzu.
    /// </summary>
    /// <param name="recipients">Recipients.</param>
    void AddRecipients(IList<ts_DataPerson> recipients);
}
