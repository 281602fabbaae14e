// ExchangeConnectionData.cs
#nullable enable

namespace Jalbeno.Framework.ExchangeWebService.Authentication;

using System;

using ts = Jalbeno.Framework.Tools;

using Microsoft.Exchange.WebServices.Data;




/// <summary>
/// Declared as a record so WithEncryptedPasswords can build a modified copy with a with expression,
/// leaving the original instance unchanged.
/// </summary>
public record ExchangeConnectionData
{
    public ExchangeVersion Version { get; set; }

    public string? UserName { get; set; }

    public string? EmailAddress { get; set; }

    public string? Password { get; set; }
    /// <summary>
    /// Tells WithEncryptedPasswords whether Password goes through ts_Crypto.Decrypt.
    /// ClientSecretIsEncrypted plays the same role for ClientSecret.
    /// </summary>
    public bool PasswordIsEncrypted { get; set; }

    public Uri? ServiceUrl { get; set; }

    public bool UseDefaultCredentials { get; set; }

    public bool UseOAuth { get; set; }

    public string? TenantId { get; set; }
    public string? AppId { get; set; }
    public string? ClientSecret { get; set; }
    public bool ClientSecretIsEncrypted { get; set; }

    public bool EnableTracing { get; set; }
    /// <summary>
    /// Read only when EnableTracing is set. It must then hold names of the Exchange TraceFlags enum
    /// for parsing to succeed.
    /// </summary>
    public string? TraceFlags { get; set; }


    /// <summary>
    /// Returns a copy in which each value whose flag is set is replaced by its decrypted form.
    /// Unflagged values and both flags are copied unchanged.
    /// </summary>
    public ExchangeConnectionData WithEncryptedPasswords()
    {
        return this with
        {
            Password = this.PasswordIsEncrypted ? ts.ts_Crypto.Decrypt(this.Password) : this.Password,
            ClientSecret = this.ClientSecretIsEncrypted ? ts.ts_Crypto.Decrypt(this.ClientSecret) : this.ClientSecret,
        };
    }
}
