/*
 * Remembers whether a certificate is trusted by storing a nullable bool as a global setting keyed
 * by the certificate's hash string, and reads that value back.
 */
using System.Security.Cryptography.X509Certificates;
using Jalbeno.Core.Settings;

namespace Jalbeno.Core.Services
{
	public partial class TrustedCertificateStorageService : ITrustedCertificateStorageService
	{
		private const string c_trustedCertificateStorageSettingsSection = "TrustedCertificateStorage";
		private const string c_isTrustedCertificateSettingsKey = "IsTrustedCertificate";

		private readonly ISettingsService m_settingsService;

		public TrustedCertificateStorageService(ISettingsService settingsService)
		{
			m_settingsService = settingsService;
		}

		public bool? IsTrustedCertificate(X509Certificate2 certificate)
		{
			string thumbprint = certificate.GetCertHashString();
			// A null result means no trust decision has been stored for this certificate.
			var isTrustedCertificate = m_settingsService.GetGlobalSetting<bool?>(BuildIsTrustedCertificateSettingsInfo(thumbprint));
			return isTrustedCertificate;
		}

		public void AddCertificate(X509Certificate2 certificate, bool isTrusted)
		{
			string thumbprint = certificate.GetCertHashString();
			// Written as bool? so that it matches the type IsTrustedCertificate reads back.
			m_settingsService.SetGlobalSetting<bool?>(BuildIsTrustedCertificateSettingsInfo(thumbprint), isTrusted);
		}
	}
}
