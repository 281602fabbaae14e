using System.Security.Cryptography.X509Certificates;

namespace Jalbeno.Core.Services
{
  /// <summary>
  /// Marks certificates as trusted and stores the information obout it.
  /// </summary>
  public interface ITrustedCertificateStorageService
  {
    /// <summary>
    /// Checks if the specified certificate is trusted.
    /// </summary>
    /// <param name="certificate"></param>
    /// <returns></returns>
    bool? IsTrustedCertificate(X509Certificate2 certificate);

    /// <summary>
    /// Marks the given certificate as trusted or not.
    /// </summary>
    /// <param name="certificate"></param>
    /// <param name="isTrusted"></param>
    void AddCertificate(X509Certificate2 certificate, bool isTrusted);
  }
}
