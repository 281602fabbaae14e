namespace Jalbeno.Core.License
{
    using System.Collections.Generic;
    using System.Linq;
    using DataClasses;
    using DataClasses.Security;
    using Framework.Annotations;
    using Commands;
    using Framework.Composite.Events;

    /// <summary>
    /// The user side of the licence check: what users and their groups have been assigned, limited to the
    /// products that the verified licence (m_license) holds and that have not expired.
    /// </summary>
    public partial class LicenseManager
    {
        /// <summary>Subscribes to ResetCacheEvent, so that the user cache is emptied with the other caches.</summary>
        public LicenseManager(ISecurityService securityService, IEventAggregator eventAggregator)
        {
            Initialize(securityService, eventAggregator);
        }

        [NotNull]
        public IList<JalbenoProduct> GetUserLicensedProducts([NotNull] ts_DataUser user)
        {
            return GetUserAssignedProducts(user).Where(p => HasLicenseForProductInFile(p)).ToList();
        }

        /// <summary>
        /// True for a house licence; otherwise while fewer licences of the kind (full or view) are assigned
        /// than the licence file grants.
        /// </summary>
        public bool IsAdditionalLicensePossible(JalbenoProduct product, JalbenoLicenseType licenseType)
        {
            var summary = GetProductLicenseSummary(product);
            if (summary == null || summary.Value.IsProductExpired)
            {
                return false;
            }

            if (summary.Value.IsHouseLicense)
            {
                return true;
            }

            var isView = licenseType == JalbenoLicenseType.ReadOnly;
            var granted = isView ? summary.Value.ViewLicenseCount : summary.Value.FullLicenseCount;
            var assigned = new ts_DataUserLicense_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, new[] { product })
                .Count(l => (l.LicenseType == JalbenoLicenseType.ReadOnly) == isView);
            return assigned < granted;
        }

        public bool HasLicenseForProduct(ts_DataUser user, JalbenoProduct product)
        {
            return user != null && GetUserLicensedProducts(user).Contains(product);
        }

        /// <summary>Licences assigned to the user id itself (group licences need the user, see the other overload).</summary>
        public bool HasLicenseForProduct(int userId, params JalbenoProduct[] licenseTypes)
        {
            return new ts_DataUserLicense_C(Jalbeno.DataClasses.Global.ts_evt.aktConnection, userId)
                .Any(l => licenseTypes.Contains(l.Product) && HasLicenseForProductInFile(l.Product));
        }

        /// <summary>A licence of the module's product; with license types given, one of these types.</summary>
        public bool HasLicenseForModule(ts_DataUser user, ts_Module module, params JalbenoLicenseType[] licenseTypes)
        {
            return user != null && GetUserAssignedLicenses(user).Any(l =>
                Jalbeno.DataClasses.Global.ts_evt.ConvertProductToModule(l.Product) == module
                && (licenseTypes.Length == 0 || licenseTypes.Contains(l.LicenseType))
                && HasLicenseForProductInFile(l.Product));
        }

        [NotNull]
        public IEnumerable<JalbenoProduct> GetUserAssignedProducts([NotNull] ts_DataUser user)
        {
            return GetUserAssignedLicenses(user).Select(l => l.Product).Distinct().ToList();
        }

        /// <summary>The modules of the user's licensed products, combined into one value.</summary>
        public ts_Module GetAssignedModules([NotNull] ts_DataUser user)
        {
            return GetUserLicensedProducts(user)
                .Select(p => Jalbeno.DataClasses.Global.ts_evt.ConvertProductToModule(p))
                .Aggregate(default(ts_Module), (all, module) => all | module);
        }

        /// <summary>The user's own licences and those of the user's groups, loaded once and then cached.</summary>
        private IList<ts_DataUserLicense> GetUserAssignedLicenses(ts_DataUser user)
        {
            lock (m_userLicenseDictionaryLock)
            {
                if (!m_userLicenseDictionary.TryGetValue(user.UserID, out var licenses))
                {
                    PreLoadLicenses(new List<ts_DataUser> { user });
                    licenses = m_userLicenseDictionary[user.UserID];
                }

                return licenses;
            }
        }
    }
}
