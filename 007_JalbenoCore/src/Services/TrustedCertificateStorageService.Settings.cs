using Jalbeno.Core.Settings;

namespace Jalbeno.Core.Services
{
	public partial class TrustedCertificateStorageService
	{
		/// <summary>
		/// One global setting per certificate: the key joins the fixed key and the certificate hash.
		/// </summary>
		private static SettingsInfo BuildIsTrustedCertificateSettingsInfo(string thumbprint)
		{
			return new SettingsInfo(c_trustedCertificateStorageSettingsSection, c_isTrustedCertificateSettingsKey + "_" + thumbprint);
		}
	}
}
