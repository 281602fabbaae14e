using Jalbeno.DataTypes.Tools;

namespace Jalbeno.DataTypes.Enums;

/// <summary>
/// Diese Typen sind die im Sinne von NIST definierten Typen. 
/// siehe https://pages.nist.gov/800-63-3/sp800-63-3.html (Abschnitt 4.2.2) bzw.
/// https://pages.nist.gov/800-63-3/sp800-63b.html (Section 5)
/// </summary>
public enum AuthenticationFactorType : byte {

    /// <summary>
    /// Dies kann ein One-Time Password sein (zum Beispiel
    /// RSA SecurID Token) oder ganz allgemein eine MAC basiert
    /// auf einem symetrischen Key.
    /// </summary>
    AuthenticatorApp = 0x00,

    /// <summary>
    /// Ist die Email bestätigt, so kann das Konto über Passwort-Reset
    /// in die Email wiederhergestellt werden.
    /// </summary>
    Email = 0x01,
}
