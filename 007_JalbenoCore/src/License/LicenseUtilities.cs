/*
 * Signs license XML with an enveloped XML digital signature, and verifies signed license text
 * before deserializing it into LicenseData. Export serializes the data, signs it with the given
 * key and saves the file. Reading always verifies first, so text that is unsigned or altered never
 * yields LicenseData.
 */
namespace Jalbeno.Core.License
{
    #region Using Statements

    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using System.Text;
    using System.Xml;
    using Framework.Tools;

    #endregion

    public static class LicenseUtilities
    {
        public static void SignDocument(XmlDocument doc, AsymmetricAlgorithm provider)
        {
            var signedXml = new SignedXml(doc);
            signedXml.SigningKey = provider;

            // An empty URI references the whole document, and the enveloped transform leaves the
            // Signature element out of the digest, so appending it afterwards keeps the signature
            // valid.
            var reference = new Reference(string.Empty);
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());

            signedXml.AddReference(reference);
            signedXml.ComputeSignature();

            var xmlDigitalSignature = signedXml.GetXml();
            doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
        }

        public static void ExportLicenseDataToFile(LicenseData data, string licenseFile, RSACryptoServiceProvider provider)
        {
            var licenseString = ts_Serialization.SerializeToXmlString(data, Encoding.UTF8);

            // Whitespace is preserved so that the saved bytes match what was signed.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(licenseString);

            SignDocument(doc, provider);

            doc.Save(licenseFile);
        }

        public static LicenseData GetLicenseDataFromFile(string fileName, RSACryptoServiceProvider provider)
        {
            return GetLicenseDataFromString(File.ReadAllText(fileName), provider);
        }

        public static LicenseData GetLicenseDataFromString(string licenseData, RSACryptoServiceProvider provider)
        {
            // A failed check raises LicenseValidationException instead of returning null.
            if (!VerifyLicenseData(licenseData, provider))
            {
                throw new LicenseValidationException(Properties.Resources.LicenseUtilities_InvalidLicenseSignature);
            }

            return ts_Serialization.DeserializeFromXmlString<LicenseData>(licenseData);
        }

        public static bool VerifyLicenseData(string licenseData, RSACryptoServiceProvider provider)
        {
            // Whitespace must be preserved as it was during signing, or the digest would differ.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(licenseData);
            return VerifyDocument(doc, provider);
        }

        private static bool VerifyDocument(XmlDocument doc, RSACryptoServiceProvider provider)
        {
            // Only the first Signature element is checked; a document without one is rejected.
            var nodeList = doc.GetElementsByTagName("Signature");

            if (nodeList.Count == 0)
            {
                return false;
            }

            var signedXml = new SignedXml(doc);
            signedXml.LoadXml((XmlElement)nodeList[0]);

            return signedXml.CheckSignature(provider);
        }
    }
}
