using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces;

/// <summary>
/// Methoden extra für Rechnungen
/// </summary>
public interface IInvoiceService
{
    /// <summary>
    /// Druckt eine Rechnung
    /// </summary>
    /// <param name="invoice">Rechnung</param>
    /// <returns>Fehlermeldung falls alles funktioniert hat ist der WErt null, ansonsten wird der Fehler zurück gegeben</returns>        
    string PrintInvoice(ts_DataInvoice invoice);

    /// <summary>
    /// Sendet die Rechnung per Mail.
    /// </summary>
    /// <param name="invoice">Rechnung.</param>
    /// <returns>Erfolgsreuslt wenn alles geklappt hat, ansonsten wird der Fehler zurück gegeben</returns>
    OperationResult SendMail(ts_DataInvoice invoice);

    /// <summary>
    /// Listet die Eigentümer Gruppen
    /// </summary>
    /// <returns>Liste mit Eigentümergruppen</returns>
    IList<ts_DataOwnerGroup> GetOwnerGroups();

    /// <summary>
    /// Speichert die Rechnung
    /// </summary>
    /// <param name="invoice">Rechnung</param>
    /// <param name="message">Hier kommt die Fehlermeldung wenn es nicht funktioniert hat</param>
    /// <param name="skipChangeRules">Wenn true werden die Regeln bei bestimmen Änderungen nicht angewendet
    /// Es wurde z.B. eine Stornorechnung abgespeichert und dabei die Berechnung der MWST neu nachzurechnen mit der falschen Adresse und das ganze ist natürlich schief gegangen
    /// </param>
    /// <returns>True wenn alles funktioniert hat</returns>
    bool SaveInvoice([NotNull] ts_DataInvoice invoice, out string message, bool skipChangeRules = false);

    /// <summary>
    /// Speichert eine Rechnungsposition.
    /// </summary>
    /// <param name="position">Rechnungsposition</param>
    /// <param name="message">Hier kommt die Fehlermeldung wenn es nicht funktioniert hat</param>
    /// <returns>True wenn alles funktioniert hat</returns>
    bool SaveInvoicePosition(ts_DataInvoicePosition position, out string message);

    /// <summary>
    /// Zeigt die Rechnung Posten zum edtieren an
    /// </summary>
    /// <param name="invoicePosition">Die Rechnungsposition</param>
    /// <returns>True wenn die Rechnungsposition zum bearbeiten offen ist, ansonsten false, weil z.b. wurde dies in diesem Beispiel kopierte Rechnungspositionen nicht verändert werden persitent</returns>
    bool ShowInvoicePositionDetailView(ts_DataInvoicePosition invoicePosition);

    /// <summary>
    /// Legt fest ob eine Rechnungsposition editiert werden kann durch
    /// den Benutzer
    /// </summary>
    /// <returns>True wenn es editiert werden kann, es ist nicht gesetzt oder nicht eingestellt wird false geliefert</returns>
    bool CanEditInvoicePosition();

    /// <summary>
    /// Erzeugt eine neue Rechnungsposition in einer bestimmten Rechnung.
    /// </summary>
    /// <param name="invoice">Rechnung</param>
    /// <param name="reducedTax">True = reduzierte Steuer</param>
    /// <returns>Errzeugte Rechnungsposition.</returns>
    [CanBeNull]
    ts_DataInvoicePosition AddNewInvoicePosition(ts_DataInvoice invoice, bool reducedTax);

    /// <summary>
    /// Fügt ein Unterkunftseintrag eine neue Inhaberrechnung hinzu.
    /// </summary>
    /// <param name="invoice">Rechnung</param>
    /// <param name="accomodation">Übernachtungseintrag.</param>
    /// <param name="reducedTax">True = reduzierte Steuer, in den anderen Fällen immer mit 22% berechnen.</param>
    void AddAccomodationToExistingInvoice(ts_DataInvoice invoice, ts_DataTravelStep accomodation, bool reducedTax);

    /// <summary>
    /// Erzeugt eine Inhaberrechnung anhand eines Übernachtungseintrags.
    /// </summary>
    /// <param name="accomodation">Übernachtungseintrag.</param>
    /// <param name="reduceTax">True = reduzierte Steuer, in den anderen Fällen immer mit 22% berechnen.</param>
    void CreateInvoiceFromAccomodation(ts_DataTravelStep accomodation, bool reduceTax);

    /// <summary>
    /// Erstellt eine Rechnung aus einem Lieferschein
    /// </summary>
    /// <param name="borrowSet">Lieferschein</param>
    void CreateInvoiceFromDeliverySlip(DataClasses.Dispo.ts_DataResourceObjectBorrowSet borrowSet);

    /// <summary>
    /// Liefert alle aktiven Steuern, die bei der Position angewendet werden dürfen in sortierter Reihenfolge
    /// nach dem anzuwendenden Wert sortiert.
    /// </summary>
    /// <returns>Steuern.</returns>
    IList<ts_DataTaxes> Taxes(ts_DataInvoicePosition invoicePosition);

    /// <summary>
    /// Liefert alle aktiven Steuern sortierter Reihenfolge
    /// nach dem anzuwendenden Wert sortiert.
    /// </summary>
    /// <returns>Steuern.</returns>
    IList<ts_DataTaxes> Taxes();

    /// <summary>
    /// Liefert alle offenen Rechnungen.
    /// </summary>
    /// <returns>Liste mit offenen Rechnungen.</returns>
    IList<ts_DataInvoice> GetAllOpenInvoices();

    /// <summary>
    /// Liefert die Personen für die Personen Suggestselektoren
    /// </summary>
    /// <returns>Personen</returns>
    IList<Jalbeno.DataClasses.Personal.ts_DataPerson> AllPersons();

    /// <summary>
    /// Liefert eine neue Rechnung.
    /// </summary>
    /// <returns>Rechnung.</returns>
    [CanBeNull]
    ts_DataInvoice GetNewInvoice();

    /// <summary>
    /// Liefert eine neue Rechnung für eine Eigentümer Gruppe
    /// </summary>
    /// <param name="ownergroup">Eigentümer Gruppe</param>
    /// <returns>Rechnung.</returns>
    [CanBeNull]
    ts_DataInvoice GetNewInvoice(ts_DataOwnerGroup ownergroup);

    /// <summary>
    /// Löscht eine Rechnung.
    /// </summary>
    /// <param name="invoice">Rechnung.</param>
    /// <returns>Falls Löschung erfolgreich wird true zurück gegeben, soimnst false.</returns>
    bool DeleteInvoice(ts_DataInvoice invoice);

    /// <summary>
    /// Löscht einen Rechnungsposten.
    /// </summary>
    /// <param name="invoicePosition">Rechnungsposten</param>
    /// <returns>Falls Löschung erfolgreich wird true zurück gegeben, soimnst false.</returns>
    bool DeleteInvoicePosition(ts_DataInvoicePosition invoicePosition);

    /// <summary>
    /// Opens the detail view for the given invoice model. Unlike the other members here it takes an
    /// IInvoiceModel rather than a ts_DataInvoice, so callers must already have built the model. It
    /// returns nothing, so success or cancellation is not reported back through this call; any
    /// saving or error reporting has to happen inside the view or through the model itself. Note
    /// the mixed result styles in this interface: PrintInvoice returns an error string that is null
    /// on success, SendMail returns an OperationResult, and the save and delete methods return bool
    /// with an out message.
    /// </summary>
    void ExecuteDetailView(IInvoiceModel im);
}
