/*
 * Loads the license text stored in a global setting, checks its XML signature against an RSA key
 * embedded in the assembly, and keeps the parsed LicenseData for queries about products, expiry
 * and house licenses. Initialize must finish before any query, since the product methods read
 * m_license. ImportLicense replaces that object and the stored setting together, but only after a
 * new file passes verification. A CRC32 checksum of the raw license text is kept alongside it so
 * callers can tell when the license changed. Per-user license rows are cached in a dictionary
 * keyed by user id; PreLoadLicenses fills it, and RemoveFromCache or a reset event clears it.
 */
namespace Jalbeno.Core.License
{
    #region Using Statements

    using Commands;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using System.Text;
    using DataClasses;
    using DataClasses.Security;
    using Events;
    using Framework;
    using Framework.Annotations;
    using Framework.Composite.Events;
    using Framework.Extensions;
    using Framework.Tools;

    #endregion

    public partial class LicenseManager : ILicenseManager
    {
        #region Variables

        /// <summary>
        /// Created lazily by GetNew and reused for every later new row.
        /// </summary>
        private ts_DataUserLicense_C m_userLicenseDal;
        private ISecurityService m_securityService;
        private IEventAggregator m_eventAggregator;
        private LicenseData m_license;
        /// <summary>
        /// XML key text read once in Initialize and reused for every signature check done by this
        /// instance.
        /// </summary>
        private string m_publicKey;
        /// <summary>
        /// Hex CRC32 of the raw UTF-8 license text, not of the parsed data; refreshed on each
        /// successful import.
        /// </summary>
        private string m_checksum;
        /// <summary>
        /// Cached license rows per user id; when filled by PreLoadLicenses, an entry holds the
        /// user's own rows plus those of the user's groups.
        /// </summary>
        private readonly IDictionary<int, IList<ts_DataUserLicense>> m_userLicenseDictionary = new Dictionary<int, IList<ts_DataUserLicense>>();
        private readonly object m_userLicenseDictionaryLock = new object();

        #endregion

        public LicenseManager(ISecurityService securityService)
        {
            // No event aggregator is passed here, so Initialize subscribes to no cache reset
            // event.
            Initialize(securityService, null);
        }

        private void Initialize(ISecurityService securityService, IEventAggregator eventAggregator)
        {
            m_securityService = securityService;
            m_eventAggregator = eventAggregator;

            var licenseData = ts_DataSetting_C.GetGlobalSetting("Application", "License", (string)null);
            if (licenseData == null)
            {
                // A missing setting is fatal, because the manager cannot work without license
                // text.
                throw new LicenseNotFoundException();
            }

            // The checksum is taken from the raw text before its signature is checked.
            var crc = new CRC32();
            var checksumBytes = crc.ComputeHash(Encoding.UTF8.GetBytes(licenseData));
            m_checksum = checksumBytes.ToHexString();

            m_publicKey = GetPublicKey();
            var provider = GetCryptoServiceProvider(m_publicKey);
            // Throws LicenseValidationException when the signature does not verify, so
            // construction fails rather than leaving unverified data.
            m_license = LicenseUtilities.GetLicenseDataFromString(licenseData, provider);

            if (m_eventAggregator != null)
            {
                // ResetCache runs on a background thread, which is why it clears the cache under
                // the lock.
                m_eventAggregator.GetEvent<ResetCacheEvent>().Subscribe(ResetCache, ThreadOption.BackgroundThread);
            }
        }

        /// <summary>
        /// Reads the embedded resource as UTF-8 text, which GetCryptoServiceProvider then loads
        /// with FromXmlString; a missing resource throws.
        /// </summary>
        public static string GetPublicKey()
        {
            string publicKey;
            const string resourceName = "Jalbeno.Core.License.PublicKey";
            using (var pkStream = typeof(LicenseManager).Assembly.GetManifestResourceStream(resourceName))
            {
                if (pkStream == null)
                {
                    throw new Exception(Properties.Resources.LicenseManager_PublicKeyNotFound);
                }

                using (var reader = new StreamReader(pkStream, Encoding.UTF8))
                {
                    publicKey = reader.ReadToEnd();
                }
            }

            return publicKey;
        }

        /// <summary>
        /// Static variant that verifies and parses license text with the embedded key, needing no
        /// instance and no stored setting.
        /// </summary>
        public static LicenseData GetLicenseData(string licenseData)
        {
            var provider = GetCryptoServiceProvider(GetPublicKey());
            return LicenseUtilities.GetLicenseDataFromString(licenseData, provider);
        }

        private void ResetCache(object obj)
        {
            lock (m_userLicenseDictionaryLock)
            {
                m_userLicenseDictionary.Clear();
            }
        }

        /// <summary>
        /// Drops the cached rows for one user; an id that is not cached is ignored.
        /// </summary>
        public void RemoveFromCache(int usersId)
        {
            if (!m_userLicenseDictionary.ContainsKey(usersId))
            {
                return;
            }

            lock (m_userLicenseDictionaryLock)
            {
                m_userLicenseDictionary.Remove(usersId);
                m_userLicenseDictionary.Remove(usersId);
            }
        }

        /// <summary>
        /// Hands out a new row from a DAL opened on the current connection.
        /// </summary>
        private ts_DataUserLicense GetNew()
        {
            if (m_userLicenseDal == null)
            {
                m_userLicenseDal = new ts_DataUserLicense_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, -1);
            }

            return m_userLicenseDal.GetNew();
        }

        public IList<ts_DataOwnerGroup> GetGroupsWithLicenses()
        {
            // Only groups with OwnerGroupId above -1 are considered.
            var groups = Jalbeno.DataClasses.Global.ts_evt.DataCache.GetMasterDataList<ts_DataOwnerGroup_C, ts_DataOwnerGroup>()
                .Where(n => n.OwnerGroupId > -1);

            // Known products in the license are mapped to modules, and a group qualifies when its
            // module is in that set; two products mapping to one module keep every group of that
            // module.
            var moduls = new HashSet<ts_Module>(m_license.ProductLicenses
                .Where(l => !l.IsUnknownProduct)
                .Select(n => Jalbeno.DataClasses.Global.ts_evt.ConvertProductToModule(n.Product)));

            return groups.Where(n => moduls.Contains(n.Modul)).ToList();
        }

        public void PreLoadLicenses(IList<ts_DataUser> users)
        {
            // One query loads the rows for all given users, and grouping by UserId lets each
            // owner's rows be looked up by id.
            var dict = new ts_DataUserLicense_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, users)
                .GroupBy(n => n.UserId)
                .ToDictionary(n => n.Key, n => n.ToList());

            foreach (var user in users)
            {
                var licenses = new List<ts_DataUserLicense>();

                if (dict.ContainsKey(user.UserID))
                {
                    licenses.AddRange(dict[user.UserID]);
                }

                // Groups are keyed by their UserID too: with rows 5→[A] and 9→[B], user 5 in group
                // 9 is cached as [A, B].
                foreach (var group in user.MemberOfGroups)
                {
                    if (dict.ContainsKey(group.UserID))
                    {
                        licenses.AddRange(dict[group.UserID]);
                    }
                }

                // Overwrites any earlier entry; a user with no rows of their own or from their
                // groups is cached with an empty list.
                m_userLicenseDictionary[user.UserID] = licenses;
            }
        }

        /// <summary>
        /// Checks only the file's signature; nothing is parsed or stored.
        /// </summary>
        public bool VerifyLicenseFile(string licenseFile)
        {
            var provider = GetCryptoServiceProvider(m_publicKey);
            return LicenseUtilities.VerifyLicenseData(File.ReadAllText(licenseFile), provider);
        }

        public OperationResult ImportLicense(string licenseFile)
        {
            // Only SecurityAdmin members may replace the license; anyone else gets a failed result
            // and nothing changes.
            if (!m_securityService.IsMemberOf("SecurityAdmin"))
            {
                return OperationResult.Failed(Properties.Resources.LicenseManager_ImportLicense_InsufficientPermissions);
            }

            string licenseData;
            try
            {
                licenseData = File.ReadAllText(licenseFile);
            }
            catch (Exception e)
            {
                return OperationResult.Failed(Properties.Resources.LicenseManager_ImportLicense_ReadDataFailed, e);
            }

            var provider = GetCryptoServiceProvider(m_publicKey);
            LicenseData license;
            try
            {
                license = LicenseUtilities.GetLicenseDataFromString(licenseData, provider);
            }
            catch (LicenseValidationException lve)
            {
                return OperationResult.Failed(Properties.Resources.LicenseManager_ImportLicense_VerificationFailed, lve);
            }

            // The setting is written only after verification, followed by the checksum and the
            // in-memory license, so all three describe the same file.
            ts_DataSetting_C.SetGlobalSetting("Application", "License", licenseData);

            var crc = new CRC32();
            var checksumBytes = crc.ComputeHash(Encoding.UTF8.GetBytes(licenseData));
            m_checksum = checksumBytes.ToHexString();

            m_license = license;

            return OperationResult.Succeeded();
        }

        public string GetLicenseChecksum()
        {
            return m_checksum;
        }

        public bool IsHouseLicense(JalbenoProduct product)
        {
            // A product missing from the license or already expired counts as no house license.
            var licenseSummary = GetProductLicenseSummary(product);
            if (licenseSummary == null)
            {
                return false;
            }

            if (licenseSummary.Value.IsProductExpired)
            {
                return false;
            }

            return licenseSummary.Value.IsHouseLicense;
        }

        private static RSACryptoServiceProvider GetCryptoServiceProvider(string publicKey)
        {
            // Each call builds a new provider from the XML key text.
            var provider = new RSACryptoServiceProvider();
            provider.FromXmlString(publicKey);
            return provider;
        }

        [NotNull]
        public ts_DataUserLicense AddLicence([NotNull] ts_DataUser ts_DataUser, JalbenoProduct jalbenoProduct, JalbenoLicenseType licenseType)
        {
            var ts_DataUserLicense = GetNew();
            ts_DataUserLicense.Product = jalbenoProduct;
            ts_DataUserLicense.User = ts_DataUser;
            ts_DataUserLicense.LicenseType = licenseType;
            ts_DataUserLicense.Save();

            // The saved row is also added to the list that GetUserAssignedLicenses returns for
            // this user.
            GetUserAssignedLicenses(ts_DataUser).Add(ts_DataUserLicense);

            return ts_DataUserLicense;
        }

        public void UpdateLicense([NotNull] ts_DataUserLicense userData, JalbenoLicenseType licenseType)
        {
            // Entries in the user's assigned list that equal userData by == get the new type too,
            // before the row itself is changed and saved.
            GetUserAssignedLicenses(userData.User)
                .Where(n => n == userData)
                .ForEach(n => n.LicenseType = licenseType);

            userData.LicenseType = licenseType;
            userData.Save();
        }

        /// <summary>
        /// The optional date is passed on as the reference point for expiry.
        /// </summary>
        public List<ProductLicenseSummary> GetProductLicenseSummaries(DateTime? expirationReferenceDate = null)
        {
            return m_license.GetProductLicenseSummaries(expirationReferenceDate);
        }

        public ProductLicenseSummary? GetProductLicenseSummary(JalbenoProduct product)
        {
            return m_license.GetProductLicenseSummary(product);
        }

        public string GetCustomerName()
        {
            return m_license.CustomerName;
        }

        public string GetCustomerId()
        {
            return m_license.CustomerId;
        }

        [NotNull]
        public IEnumerable<ProductLicenseData> GetExpiredLicenses(Zeitraum referencePeriod, [CanBeNull] ts_DataUser user = null)
        {
            // Known products whose license will expire within the reference period; the query is
            // lazy and runs again each time it is enumerated.
            var productLicensesToConsider = m_license.ProductLicenses
                .Where(l => !l.IsUnknownProduct && l.WillExpireIn(referencePeriod));

            HashSet<JalbenoProduct> productFilter;

            if (user != null)
            {
                // With a user, only products assigned to that user are reported.
                productFilter = GetUserAssignedProducts(user).ToHashSet();
            }
            else
            {
                // Without a user, a product is reported when any user license row exists for it in
                // the database.
                productFilter = new ts_DataUserLicense_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, productLicensesToConsider.Select(n => n.Product))
                    .Select(ul => ul.Product)
                    .ToHashSet();
            }

            return productLicensesToConsider.Where(l => productFilter.Contains(l.Product));
        }

        public IEnumerable<JalbenoProduct> GetLicensedProducts()
        {
            // Expired and unknown products are left out; Distinct removes products listed in more
            // than one license entry.
            return m_license.ProductLicenses
                .Where(l => !l.IsUnknownProduct && !l.IsExpired)
                .Select(l => l.Product)
                .Distinct();
        }

        public bool HasLicenseForProductInFile(params JalbenoProduct[] licenseTypes)
        {
            // True when any listed product has a known, unexpired entry; an empty argument list
            // gives false.
            return m_license.ProductLicenses
                .Any(l => !l.IsUnknownProduct && !l.IsExpired && licenseTypes.Contains(l.Product));
        }

        public string GetLicenseSummary()
        {
            // One line per product entry, sorted by product name.
            return m_license.ProductLicenses.OrderBy(pl => pl.ProductName)
                .JoinToString(Environment.NewLine, pl => pl.GetSummary(true));
        }
    }

    /// <summary>
    /// Shortcuts that pass the currently logged-in user from the global security context to the
    /// ILicenseManager overloads that take a user.
    /// </summary>
    public static class LicenseManagerExtensions
    {
        public static IList<JalbenoProduct> GetUserLicensedProducts(this ILicenseManager licenseManager)
        {
            return licenseManager.GetUserLicensedProducts(Jalbeno.DataClasses.Global.ts_evt.Security.User);
        }

        public static bool HasLicenseForProduct(this ILicenseManager licenseManager, JalbenoProduct product)
        {
            return licenseManager.HasLicenseForProduct(Jalbeno.DataClasses.Global.ts_evt.Security.User, product);
        }

        public static bool HasLicenseForModule(this ILicenseManager licenseManager, ts_Module module, params JalbenoLicenseType[] licenseTypes)
        {
            return licenseManager.HasLicenseForModule(Jalbeno.DataClasses.Global.ts_evt.Security.User, module, licenseTypes);
        }
    }
}
