/*
 * Warns about product licenses that expired in the last two weeks or will count as expired within
 * the next two. Both lists come from FindExpiredLicenses. It keeps a license only if the product
 * summary at a reference date shows the product expired or shows the current license count as a
 * violation. The result is one info bar: a warning when something has already expired, otherwise
 * information. Users outside SecurityAdmin also get a hint to call the administrator.
 */
namespace Jalbeno.Core.SystemChecks;

using Events;
using Framework.Extensions;
using Framework.Tools;
using DataClasses;
using DataClasses.Security;
using InversionOfControl;
using License;
using System;
using System.Collections.Generic;
using System.Linq;

public class LicenseExpirationCheck : ISystemCheck
{
    private readonly ILicenseManager m_licenseManager;

    public LicenseExpirationCheck(ILicenseManager licenseManager)
    {
        m_licenseManager = licenseManager;
    }

    public bool Enabled => true;

    public bool RunCheck(out IInfoBarData? infoBarData)
    {
        // Members of SecurityAdmin query with a null user, and everyone else queries with their
        // own user.
        var user = !DataClasses.Global.ts_evt.Security.IsMemberInDatabaseRole("SecurityAdmin") ? DataClasses.Global.ts_evt.Security.User : null;

        // License counts per product, which FindExpiredLicenses uses to test for violations.
        var userLicenses = new ts_DataUserLicense_C(DataClasses.Global.ts_evt.aktConnection)
            .GroupBy(l => l.Product)
            .ToDictionary(g => g.Key, g => g.CountLicenses());

        // If a license has been expired for longer than two weeks, there's no need to warn the administrator about it
        var expirationPeriod = new Zeitraum(DateTime.Today.AddDays(-14), DateTime.Today.AddDays(-1));

        var includedLicenses = FindExpiredLicenses(expirationPeriod, DateTime.Today);

        var warningStart = DateTime.Today;
        var warningEnd = DateTime.Today.AddDays(14);
        var warningPeriod = new Zeitraum(warningStart, warningEnd);
        // Summaries are taken as of the end of the window, so a product that is fine today but
        // expired or violated in 14 days is included.
        var soonToBeExpired = FindExpiredLicenses(warningPeriod, warningEnd);

        // Despite the names, soonExpiredString lists the already-expired licenses and feeds the
        // LicenseExpired text, while expiredString holds the soon-expiring ones.
        var soonExpiredString =
            includedLicenses.JoinToString(", ", l => l.GetSummary(false), JoinToStringOptions.DefaultOptions);
        var expiredString =
            soonToBeExpired.JoinToString(", ", l => l.GetSummary(false), JoinToStringOptions.DefaultOptions);

        var infoText = string.Empty;
        var infoBarImportant = false;
        var infoType = InfoType.Information;
        // Already-expired licenses make the bar an important warning. Soon-expiring ones alone
        // leave it as information that is not important.
        if (!string.IsNullOrEmpty(soonExpiredString))
        {
            infoText = string.Format(Jalbeno.Core.Properties.Resources.LicenseExpirationCheck_LicenseExpired, soonExpiredString);
            infoType = InfoType.Warning;
            infoBarImportant = true;
        }

        if (!string.IsNullOrEmpty(expiredString))
        {
            infoText = infoText.Add(string.Format(Jalbeno.Core.Properties.Resources.LicenseExpirationCheck_LicenseSoonExpired, expiredString), " ");
        }

        if (!string.IsNullOrEmpty(infoText))
        {
            if (user != null)
            {
                infoText = infoText.AddWithSpace(Jalbeno.Core.Properties.Resources.LicenseExpirationCheck_CallAdmin);
            }

            var data = new InfoBarData
            {
                Text = infoText,
                Type = infoType,
                IsImportant = infoBarImportant
            };

            infoBarData = data;
            return false;
        }

        infoBarData = null;
        return true;

        List<ProductLicenseData> FindExpiredLicenses(Zeitraum expirationPeriod, DateTime summaryReferenceDate)
        {
            var summaries = m_licenseManager.GetProductLicenseSummaries(summaryReferenceDate)
                .ToDictionary(s => s.Product);

            // && binds before ||. A product-wide expiry always qualifies, while a violation counts
            // only where userLicenses has a count for that product. Licenses whose product has no
            // summary are dropped.
            return m_licenseManager.GetExpiredLicenses(expirationPeriod, user)
                .Where(l => summaries.TryGetValue(l.Product, out var s) &&
                            (s.IsProductExpired || userLicenses.ContainsKey(l.Product) &&
                                s.IsLicenseViolated(userLicenses[l.Product])))
                .ToList();
        }
    }

    public int OrderIndex => 1;
}
