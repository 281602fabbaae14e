using System.ComponentModel;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Interface für die Excel ähnliche Hauptansicht.
/// </summary>
public interface IMainWindow
{
    /// <summary>
    /// Tritt ein, wenn der Dialog angezeigt wird.
    /// </summary>
    event EventHandler WindowShown;

    /// <summary>
    /// Tritt ein, wenn der Dialog geschlossen wird.
    /// </summary>
    event CancelEventHandler WindowClosing;

    /// <summary>
    /// Tritt ein, wenn der Dialog geschlossen wird.
    /// </summary>
    event EventHandler WindowClosed;

    /// <summary>
    /// Gibt den Titeltext des Fensters an.
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// Returns the Handle of the MainWindow.
    /// </summary>
    nint Handle { get; }
        
    /// <summary>
    /// Initialisiert das Formular
    /// Erste Sachen die im Hauptfenster gemacht werden sollen
    /// </summary>
    void InitializeForm();

    /// <summary>
    /// Setzt alle angezeigen Einträge der Ansicht zurück ohne den ganz Prozess
    /// der Initialisierung wieder anzustoßen
    /// </summary>
    void ResetForm();

    /// <summary>
    /// Schließt das Fenster.
    /// </summary>
    /// <returns>True, wenn das Fenster geschlossen wird, ansonsten False.</returns>
    bool Close();

    /// <summary>
    /// Zeigt das Programmfenster an.
    /// </summary>
    void Show();
}
