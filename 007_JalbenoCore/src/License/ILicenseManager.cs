using System;
using System.Collections.Generic;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.License
{
    /// <summary>
    /// User-based checks take either a ts_DataUser or a user id. The ...InFile and
    /// GetLicensedProducts members work from the license file alone.
    /// </summary>
    public interface ILicenseManager
	{
		/// <summary>
		/// Marked NotNull, so a user without licenses yields an empty list, not null.
		/// </summary>
		[NotNull]
        IList<JalbenoProduct> GetUserLicensedProducts([NotNull] ts_DataUser user);

		/// <summary>
		/// Reports validity only as a bool. ImportLicense returns an OperationResult instead.
		/// </summary>
		bool VerifyLicenseFile(string licenseFile);

        OperationResult ImportLicense(string licenseFile);

		string GetLicenseChecksum();

		bool IsAdditionalLicensePossible(JalbenoProduct product, JalbenoLicenseType licenseType);

		bool IsHouseLicense(JalbenoProduct product);

		/// <summary>
		/// Checks if the user has a permission for the correct product. Use this within the components
		/// (plug-ins)
		/// </summary>
		/// <param name="user">the current user</param>
		/// <param name="product">the product to check</param>
		/// <returns>true if the user has license for the given product otherwise false</returns>
		bool HasLicenseForProduct(ts_DataUser user, JalbenoProduct product);

		/// <summary>
		/// Checks if the user has a permission for the correct product. Use this within the components
		/// (plug-ins)
		/// </summary>
		/// <param name="userId">the user ID</param>
		/// <param name="licenseTypes">the products to check</param>
		/// <returns>true if the user has license for the given product otherwise false</returns>
		bool HasLicenseForProduct(int userId, params JalbenoProduct[] licenseTypes);

		/// <summary>
		/// Checks counter in licensed modules. Should use this method inside any module (plugin)
		/// </summary>
        /// <returns></returns>
		bool HasLicenseForModule(ts_DataUser user, ts_Module module, params JalbenoLicenseType[] licenseTypes);

		[NotNull]
		IEnumerable<JalbenoProduct> GetUserAssignedProducts([NotNull] ts_DataUser user);

		/// <summary>
		/// Returns the created ts_DataUserLicense, which UpdateLicense later takes to change its
		/// license type.
		/// </summary>
		ts_DataUserLicense AddLicence([NotNull] ts_DataUser ts_DataUser, JalbenoProduct jalbenoProduct, JalbenoLicenseType licenseType);
		void UpdateLicense([NotNull] ts_DataUserLicense userData, JalbenoLicenseType licenseType);
		IList<ts_DataOwnerGroup> GetGroupsWithLicenses();
		/// <summary>
		/// Loads licenses for several users in one call. RemoveFromCache drops them again one user
		/// id at a time.
		/// </summary>
		void PreLoadLicenses(IList<ts_DataUser> users);
		void RemoveFromCache(int usersId);
        /// <summary>
        /// Returns a single ts_Module value, not a list.
        /// </summary>
        ts_Module GetAssignedModules([NotNull] ts_DataUser user);

		/// <summary>
		/// expirationReferenceDate is optional and defaults to null.
		/// </summary>
		List<ProductLicenseSummary> GetProductLicenseSummaries(DateTime? expirationReferenceDate = null);
		ProductLicenseSummary? GetProductLicenseSummary(JalbenoProduct product);

        string GetCustomerName();
	    string GetCustomerId();

		/// <summary>
		/// Marked NotNull, so the result is an empty sequence rather than null. user is optional
		/// and defaults to null.
		/// </summary>
		[NotNull]
		IEnumerable<ProductLicenseData> GetExpiredLicenses(Zeitraum referencePeriod, [CanBeNull] ts_DataUser user = null);

        /// <summary>
        /// gibt Liste der zugelassenen Produkt aus Lizenzdatei aus
        /// </summary>
        /// <returns></returns>
        IEnumerable<JalbenoProduct> GetLicensedProducts();
        /// <summary>
        /// Checks the license file only. HasLicenseForProduct also requires a user or user id.
        /// </summary>
        bool HasLicenseForProductInFile(params JalbenoProduct[] licenseTypes);

        /// <summary>
        /// returns a text message about License provided by file
        /// </summary>
        /// <returns></returns>
        string GetLicenseSummary();
    }
}
