/*
 * Loads the Aspose Words and Cells licenses from resources embedded in this assembly, and does so
 * only once. LoadLicense checks a flag, takes a lock and checks the flag again, so concurrent
 * first callers run the loading a single time and later calls return at once.
 */
using System.IO;
using System.Reflection;

namespace Jalbeno.Framework.Aspose
{
    public static class AsposeTools
    {
        #region static mambers

        private const string WordsLicenseResourceName = "Jalbeno.Framework.Aspose.Aspose.Words.lic";
        private const string CellsLicenseResourceName = "Jalbeno.Framework.Aspose.Aspose.Cells.lic";
        
        /// <summary>
        /// Set only after both licenses were applied; if InternalLoadLicense throws, the flag stays
        /// false and the next call tries again.
        /// </summary>
        private static bool m_licenseLoaded;
        private static readonly object LockObject = new object();

        /// <summary>
        /// to avoid license issues from multiple calls of Load License/Load Metered License
        /// </summary>
        public static void LoadLicense()
        {
            // double check locking
            if (m_licenseLoaded)
            {
                return;
            }
            lock (LockObject)
            {
                if (!m_licenseLoaded)
                {
                    InternalLoadLicense();
                    m_licenseLoaded = true;
                }
            }
        }

        private static void InternalLoadLicense()
        {
            // Both streams are read from the assembly that holds this class, by full manifest
            // resource name.
            var asm = Assembly.GetAssembly(typeof (AsposeTools));
            using (Stream licenseStream = asm.GetManifestResourceStream(WordsLicenseResourceName))
            {
                var license = new global::Aspose.Words.License();
                license.SetLicense(licenseStream);
            }
            using (Stream licenseStream = asm.GetManifestResourceStream(CellsLicenseResourceName))
            {
                var license = new global::Aspose.Cells.License();
                license.SetLicense(licenseStream);
            }
        }

        #endregion
    }
}
