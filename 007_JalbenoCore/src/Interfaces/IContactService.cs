using System.Collections.Generic;
using System.Drawing;
using System.IO;

using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
  /// <summary>
  /// Service for contacts: lookup, notes, vCard output, search names and write protection.
  /// </summary>
  public interface IContactService
  {
    /// <summary>
    /// Never null; an empty sequence when nothing matches the match code.
    /// </summary>
    [NotNull]

    IEnumerable<ts_DataPerson> GetContactByMatchCode(string matchCode);


    /// <summary>
    /// Fügt eine neue KomEintrag-Notiz hinzu.
    /// </summary>
    /// <param name="person">Je nach Aufruf wird ein temporär verfügbares Personenobjekt oder von der entsprechenden View bereitgestelltes Personenobjekt übergeben.</param>
    /// <param name="type">Der Kom-Typ.</param>
    /// <param name="subject">Der Betreff.</param>
    /// <param name="body">Der Text.</param>
    /// <returns>Gibt im Fehlerfall unter <see cref="OperationResult.Message"/> auftretende Fehler mit aus.</returns>
    OperationResult<ts_DataPersonMemo> AddContactNote(ts_DataPerson person, ts_dataMemoType type, string subject, string body);

    /// <summary>
    /// Overload taking a stored note type instead of the enum; noteType may be null.
    /// </summary>
    OperationResult<ts_DataPersonMemo> AddContactNote(ts_DataPerson person, [CanBeNull] ts_DataPersonMemoType noteType, string subject, string body);


    /// <summary>
    /// Writes the person as a vCard into the stream; withDetails adds further data, and the stream
    /// belongs to the caller.
    /// </summary>
    void WriteVCardToStream([NotNull] ts_DataPerson person, [NotNull] Stream stream, bool withDetails = false);

    /// <summary>
    /// Parst den Titelstring und gibt eine Anrede zurück. Die zurückgegebene Anrede ist Teil der
    /// von der Datenhaltung gelieferten Liste.
    /// </summary>
    /// <param name="prefix">Der Titel, der zu parsende Text.</param>
    /// <returns>Die entsprechende Anrede oder null im Fehlerfall.</returns>
    [CanBeNull]
    ts_DataSalutation ParseTitle(string prefix);

    /// <summary>
    /// Baut den Suchcode nach den in
    /// Zusammenarbeit ermittelten Regeln auf. <br/>
    /// <br/>
    /// <b>ALTES Suchcodeschema</b> <br/>
    /// <b>Person, Verein, etc...</b> <br/>
    /// Nachname_<b>Firmenbezeichnung</b> <br/>
    /// <b>Firma ohne Personenname: Firmenname_frei</b> <br/>
    /// <b>Person: Nachname_Vorname</b> <br/>
    /// <b>Firmenausschüttung:</b> <br/>
    /// Branche_
    /// <b>Ort(z.B.Bad Homburg)_</b>
    /// <b>100er Staffelung nach a/m/u/n/l (Albert-Mannheim-Unbekannt-Null-Leerfeld </b> <br/>
    /// <b>Bank, Kundennummer,etc:</b> <br/>
    /// <b>Firmenbezeichnung</b>
    /// _ <b>Vertragsnummer</b> <br/>
    /// <br/>
    /// <b>TMS/ODI-Kontaktdaten</b> <br/>
    /// <b>Person,Firma/Verein,etc:</b> <br/>
    /// <b>Nachname</b> oder <b>Firmenbezeichnung</b> <br/>
    /// <br/>
    /// <b>Firmenausschüttung:</b> <br/>
    /// <b>Branche_Ort(z.B.Bad Homburg)</b> <br/>
    /// </summary>
    /// 
    string CreateSearchName(ts_DataContactCategory.CompanyPerson contactType, string name, string firstName);
    /// <summary>
    /// Whether the person's communication data may not be edited; addressIsSecret is passed in and
    /// may change the result.
    /// </summary>
    bool IsKomDataWriteProtected([NotNull] ts_DataPerson person, bool addressIsSecret);
    /// <summary>
    /// Same check for a single communication entry.
    /// </summary>
    bool IsKomDataEntryWriteProtected([NotNull] ts_DataKom kom);


    /// <summary>
    /// Modules in which users may not create contacts; never null.
    /// </summary>
    [NotNull]
    IList<ts_Module> NotCreatableByUserModulList { get; }
    /// <summary>
    /// Whether the person's address data may not be edited; addressIsSecret is taken into account.
    /// </summary>
    bool IsAddressDataWriteProtected([NotNull] ts_DataPerson person, bool addressIsSecret);

    /// <summary>
    /// Connects a ComEntry with the existing on in subject.
    /// The first positive phone number from subject is used.
    /// </summary>
    /// <param name="comEntry">ComEntry to connect</param>
    /// <param name="subject">Subject with maybe matching person phone</param>
    void AutoConnectWithComEntry(ts_DataKom comEntry, string subject);

    /// <summary>
    /// Connects a ComEntry to a give person.
    /// If no person is given, the person's phone number will be matched to a person from the subject.
    /// </summary>
    /// <param name="comEntry">ComEntry to connect</param>
    /// <param name="person">Person that the ComEntry will be connected with</param>
    /// <param name="subject">Keep Subject, because this method's functionality is::
    /// If a person only works with local Personal and calls not 'AutoconnectComEntry'
    /// </param>
    void AutoConnectWithComEntry(ts_DataKom comEntry, ts_DataPerson person, string subject);
    /// <summary>
    /// Icon for a communication type.
    /// </summary>
    Image GetImageForKontaktNewTyp(ts_DataCommunicationType.KomTyp contactTypeId);
    /// <summary>
    /// Icon for a note type.
    /// </summary>
    Image GetImageForKontaktNewTyp(ts_dataMemoType contactTypeId);
  }
}
